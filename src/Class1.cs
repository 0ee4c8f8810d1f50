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
			ushort value = 0xFFFF;
			for (int i = 0; i < len; i++)
			{
				value ^= data[i];
				for (int j = 0; j < 8; j++)
				{
					value = (ushort)(((value & 1) != 0) ? (value >> 1 ^ 0xA001) : (value >> 1));
				}
			}
			crc[0] = (byte)value;
			crc[1] = (byte)(value >> 8);
		}
	}
}
