using System;

namespace STCFG
{
	/// <summary>
	/// Modbus RTU CRC-16 (polynomial 0xA001 reflected, start 0xFFFF).
	/// </summary>
	internal class Class1
	{
		/// <summary>
		/// CRC of the first len bytes, low byte in crc[0] and high byte in crc[1], the order in which
		/// it follows a frame. A whole frame with its own CRC gives 0, 0.
		/// </summary>
		public void GetCRC(byte[] data, UInt16 len, ref byte[] crc)
		{
			ushort num = 65535;
			for (int i = 0; i < len; i++)
			{
				num ^= data[i];
				for (int j = 0; j < 8; j++)
				{
					num = (ushort)(((num & 1) != 0) ? (num >> 1 ^ 40961) : (num >> 1));
				}
			}
			crc[0] = (byte)num;
			crc[1] = (byte)(num >> 8);
		}
	}
}
