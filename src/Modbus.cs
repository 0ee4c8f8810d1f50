/*
 * Builds Modbus requests for slave address 1 and decodes the matching replies for a device
 * configuration form. Each operation pairs a Command_ method, which fills the caller's buffer and
 * sets its length, with a Response_ method. The Response_ method reads the reply from the form's
 * ReceiveData and writes results into its grids, diagnostic arrays or message fields. Reads use
 * function 4 (input registers) and writes use function 16 (multiple registers), and no checksum is
 * written here. Order matters in the download sequence: Response_Download1 stores the model index
 * that Command_Download3 later uses.
 */
using System;
using System.Windows.Forms;
using STCFG.Properties;

namespace STCFG
{
	internal class Modbus
	{
		public Modbus(Form1 form)
		{
			form1 = form;
		}

		/// <summary>
		/// Sets textBox1 from any thread. Off the UI thread it calls itself again through
		/// form1.Invoke, which waits until the UI thread has run it; if FormExist is false, the
		/// text is dropped.
		/// </summary>
		private void textBox1_write(string s)
		{
			if (form1.InvokeRequired)
			{
				Callback1 callback = new Callback1(textBox1_write);
				if (form1.FormExist)
				{
					form1.Invoke(callback, new object[]
					{
						s
					});
					return;
				}
			}
			else
			{
				form1.textBox1.Text = s;
			}
		}

		/// <summary>
		/// Maps a device code word to a model string and a type index into ModelType. The top
		/// nibble picks the family and the low byte is appended as one character; e.g. 0x1141 gives
		/// type 0 and "MSP10-1A". Only the 0x1000 family takes its type from the second nibble
		/// (0x0100 gives 0, else 1). Families 0x2000 to 0x8000 return fixed types 2 to 8, and any
		/// other code returns "Pxxxx-" with type 0.
		/// </summary>
		private string GetSTType(ushort code, ref int type)
		{
			string text;
			if ((code & 0xF000) == 0x1000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "MSP10-";
				text += ((type == 0) ? "1" : "2");
				text += ((char)(code & 0xFF)).ToString();
			}
			else if ((code & 0xF000) == 0x2000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "MRP10-1";
				text += ((char)(code & 0xFF)).ToString();
				type = 2;
			}
			else if ((code & 0xF000) == 0x3000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "PSP10-";
				text += ((char)(code & 0xFF)).ToString();
				type = 3;
			}
			else if ((code & 0xF000) == 0x4000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "PSP10-";
				text += ((char)(code & 0xFF)).ToString();
				type = 4;
			}
			else if ((code & 0xF000) == 0x5000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "PSP20-";
				text += ((char)(code & 0xFF)).ToString();
				type = 5;
			}
			else if ((code & 0xF000) == 0x6000)
			{
				type = (((code & 0x0F00) == 0x0100) ? 0 : 1);
				text = "PSP20-";
				text += ((char)(code & 0xFF)).ToString();
				type = 6;
			}
			else if ((code & 0xF000) == 0x7000)
			{
				text = "PRP10-1";
				text += ((char)(code & 0xFF)).ToString();
				type = 7;
			}
			else if ((code & 0xF000) == 0x8000)
			{
				text = "PRP11-1";
				text += ((char)(code & 0xFF)).ToString();
				type = 8;
			}
			else
			{
				text = "Pxxxx-";
				text += ((char)(code & 0xFF)).ToString();
				type = 0;
			}
			return text;
		}

		/// <summary>
		/// Reads 16 input registers from address 0: the code, three version words, then twelve tag
		/// registers.
		/// </summary>
		public void Command_Upload1(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 0;
			dat[4] = 0;
			dat[5] = 16;
			size = 6;
		}

		public void Response_Upload1()
		{
			int type = 0;
			// Reply data starts at index 3, after the address, function and byte count, and each
			// register is big-endian.
			ushort code = (ushort)(form1.ReceiveData[3] << 8 | form1.ReceiveData[4]);
			ushort major = (ushort)(form1.ReceiveData[5] << 8 | form1.ReceiveData[6]);
			ushort minor = (ushort)(form1.ReceiveData[7] << 8 | form1.ReceiveData[8]);
			ushort revision = (ushort)(form1.ReceiveData[9] << 8 | form1.ReceiveData[10]);
			string text = this.GetSTType(code, ref type);
			// Guards the ModelType index; the version text is still shown when the type is at or
			// above TypeMax.
			if (type < form1.TypeMax)
			{
				form1.dataGridView1[1, 0].Value = form1.ModelType[type].sModel;
			}
			text += "  (V" + major + "." + minor + "." + revision + ")";
			textBox1_write(text);
			text = "";
			// Tag characters sit in the low byte of registers 4 to 15, so every second byte from
			// index 12 is taken.
			for (int i = 0; i < 12; i++)
			{
				text += ((char)form1.ReceiveData[12 + i * 2]).ToString();
			}
			form1.dataGridView1[1, 1].Value = text;
		}

		/// <summary>
		/// Reads 24 registers from address 120, the same block that Command_Download5 writes back.
		/// </summary>
		public void Command_Upload2(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 120;
			dat[4] = 0;
			dat[5] = 24;
			size = 6;
		}

		public void Response_Upload2()
		{
			for (int i = 0; i < form1.ItemMax; i++)
			{
				// iModAddr is one above the register address: 121 maps to register 120 at byte
				// offset 0, and 125 maps to ReceiveData[11..12]. Only row 0 of DevTable supplies
				// addresses.
				int offset = (form1.DevTable[0, i].iModAddr - 121) * 2;
				form1.set_ival_to_view1(i, (short)(form1.ReceiveData[3 + offset] << 8 | form1.ReceiveData[4 + offset]));
			}
		}

		public void Command_Download1(ref byte[] dat, ref ushort size)
		{
			this.Command_Upload1(ref dat, ref size);
		}

		/// <summary>
		/// Fails when the device's model differs from the one shown in the grid. The matched index
		/// is kept in TypeIndex, so this must run before Command_Download3.
		/// </summary>
		public bool Response_Download1()
		{
			int type = 0;
			ushort code = (ushort)(form1.ReceiveData[3] << 8 | form1.ReceiveData[4]);
			this.GetSTType(code, ref type);
			if (type >= form1.TypeMax || (string)form1.dataGridView1[1, 0].Value != form1.ModelType[type].sModel)
			{
				form1.MessageReq = Resources.Str_Msg8;
				form1.MessageReqExist = 1;
				return false;
			}
			this.TypeIndex = type;
			return true;
		}

		public void Command_Download2(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 90;
			dat[4] = 0;
			dat[5] = 1;
			size = 6;
		}

		/// <summary>
		/// Register 90 must read 1; otherwise Str_Msg9 is queued and false is returned.
		/// Response_ASStart1 uses the same check.
		/// </summary>
		public bool Response_Download2()
		{
			if ((form1.ReceiveData[3] << 8 | form1.ReceiveData[4]) != 1)
			{
				form1.MessageReq = Resources.Str_Msg9;
				form1.MessageReqExist = 1;
				return false;
			}
			return true;
		}

		public void Command_Download3(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 131;
			dat[4] = 0;
			dat[5] = 1;
			dat[6] = 2;
			int value;
			// The value comes from DevTable row TypeIndex, column 1: dMax times 100 when iMotion
			// is 0, else dMin times 10. For example, dMax 12 gives 1200, sent as bytes 0x04, 0xB0.
			// Convert.ToInt16 rounds and throws outside the short range.
			if (form1.ModelType[this.TypeIndex].iMotion == 0)
			{
				value = Convert.ToInt16(form1.DevTable[this.TypeIndex, 1].dMax) * 100;
			}
			else
			{
				value = Convert.ToInt16(form1.DevTable[this.TypeIndex, 1].dMin) * 10;
			}
			dat[7] = (byte)(value >> 8);
			dat[8] = (byte)value;
			size = 9;
		}

		public void Response_Download3()
		{
		}

		public void Command_Download4(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 4;
			dat[4] = 0;
			dat[5] = 12;
			dat[6] = 24;
			// Pads all twelve tag registers with a space in the low byte, so a shorter tag leaves
			// trailing spaces on the device.
			for (int i = 0; i < 12; i++)
			{
				dat[7 + i * 2] = 0;
				dat[8 + i * 2] = 32;
			}
			if (form1.dataGridView1[1, 1].Value != null)
			{
				string tag = form1.dataGridView1[1, 1].Value.ToString();
				for (int i = 0; i < tag.Length; i++)
				{
					// Only the low 8 bits of each character are sent.
					dat[8 + i * 2] = (byte)tag[i];
				}
			}
			size = 31;
		}

		public void Response_Download4()
		{
		}

		public void Command_Download5(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 120;
			dat[4] = 0;
			dat[5] = 24;
			dat[6] = 48;
			// Zeroes the 48 data bytes so that registers with no DevTable entry are written as 0.
			for (int i = 7; i < 55; i++)
			{
				dat[i] = 0;
			}
			size = 55;
			// Uses the same iModAddr mapping as Response_Upload2, so a read, edit and write cycle
			// returns each value to its own register.
			for (int i = 0; i < form1.ItemMax; i++)
			{
				int offset = (form1.DevTable[0, i].iModAddr - 121) * 2;
				short value = form1.get_ival_from_view1(i);
				dat[7 + offset] = (byte)(value >> 8);
				dat[8 + offset] = (byte)value;
			}
		}

		public void Response_Download5()
		{
			// A set high bit in the function code marks a Modbus exception reply.
			if ((form1.ReceiveData[1] & 0x80) != 0)
			{
				form1.MessageReq = Resources.Str_Msg11;
				form1.MessageReqExist = 1;
				return;
			}
			form1.MessageReq = Resources.Str_Msg10;
			form1.MessageReqExist = 1;
		}

		public void Command_MonStart(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 16;
			dat[4] = 0;
			dat[5] = 3;
			size = 6;
		}

		public void Response_MonStart()
		{
			// Casting the high byte to sbyte sign-extends it, so bytes 0xFF, 0xF6 give -10, shown
			// as -1.0. Register 1 (bytes 5 and 6) is skipped.
			form1.dataGridView2[1, 0].Value = ((sbyte)form1.ReceiveData[3] << 8 | form1.ReceiveData[4]) / 10.0;
			form1.dataGridView2[1, 1].Value = ((sbyte)form1.ReceiveData[7] << 8 | form1.ReceiveData[8]) / 10.0;
		}

		public void Command_ASStart1(ref byte[] dat, ref ushort size)
		{
			this.Command_Download2(ref dat, ref size);
		}

		public bool Response_ASStart1()
		{
			return this.Response_Download2();
		}

		public void Command_ASStart2(ref byte[] dat, ref ushort size)
		{
			// Writes 1 to register 144; Command_ASCancel writes 2 to the same register.
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 144;
			dat[4] = 0;
			dat[5] = 1;
			dat[6] = 2;
			dat[7] = 0;
			dat[8] = 1;
			size = 9;
		}

		public void Response_ASStart2()
		{
		}

		public void Command_ASCheck(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 149;
			dat[4] = 0;
			dat[5] = 1;
			size = 6;
		}

		public bool Response_ASCheck()
		{
			// A status of 0 queues a message at level 2, and any value other than 0 or 1 queues
			// one at level 3; both return true. A status of 1 returns false with no message.
			int status = form1.ReceiveData[3] << 8 | form1.ReceiveData[4];
			if (status == 0)
			{
				form1.MessageReq = Resources.Str_Msg12 + Environment.NewLine + Resources.Str_Msg18;
				form1.MessageReqExist = 2;
				return true;
			}
			else if (status != 1)
			{
				form1.MessageReq = Resources.Str_Msg13 + Environment.NewLine + Resources.Str_Msg19;
				form1.MessageReqExist = 3;
				return true;
			}
			return false;
		}

		public void Command_ASCancel(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 144;
			dat[4] = 0;
			dat[5] = 1;
			dat[6] = 2;
			dat[7] = 0;
			dat[8] = 2;
			size = 9;
		}

		public void Response_ASCancel()
		{
		}

		public void Command_DiagRead(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 4;
			dat[2] = 0;
			dat[3] = 20;
			dat[4] = 0;
			dat[5] = 26;
			size = 6;
		}

		public void Response_DiagRead()
		{
			for (int i = 0; i < 7; i++)
			{
				// Each counter spans two registers, low word first: bytes 00 05 00 01 give
				// 0x00010005, i.e. 65541. Of the 26 registers read, 24 are decoded.
				ushort low = (ushort)(form1.ReceiveData[3 + i * 4] << 8 | form1.ReceiveData[4 + i * 4]);
				form1.DiagData1[i] = (uint)(form1.ReceiveData[5 + i * 4] << 8 | form1.ReceiveData[6 + i * 4]) << 16 | low;
			}
			for (int i = 0; i < 10; i++)
			{
				// Ten signed tenths follow the 28 counter bytes, starting at offset 31.
				form1.DiagData2[i] = ((sbyte)form1.ReceiveData[31 + i * 2] << 8 | form1.ReceiveData[32 + i * 2]) / 10.0;
			}
		}

		public void Command_ClearTimeRatio(ref byte[] dat, ref ushort size)
		{
			dat[0] = 1;
			dat[1] = 16;
			dat[2] = 0;
			dat[3] = 51;
			dat[4] = 0;
			dat[5] = 1;
			dat[6] = 2;
			dat[7] = 0;
			dat[8] = 1;
			size = 9;
		}

		public void Response_ClearTimeRatio()
		{
			// Clears only the local copy; the device is not read again.
			for (int i = 0; i < 10; i++)
			{
				form1.DiagData2[i] = 0.0;
			}
		}

		/// <summary>
		/// Shared form whose ReceiveData every Response_ method reads and whose grids and message
		/// fields they write.
		/// </summary>
		private Form1 form1;

		/// <summary>
		/// Model index stored by Response_Download1 and read by Command_Download3.
		/// </summary>
		private int TypeIndex;

		private delegate void Callback1(string s);
	}
}
