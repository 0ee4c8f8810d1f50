// Stand-in for the actuator: a Modbus RTU slave (unit 1) on standard input and output, which
// ../device.sh joins to a virtual serial port with socat. Every answer comes from its register table
// and its own state; the CRC is the program's own (src/Class1.cs).
//   --model CODE    model code in register 0 (default 0x1141)
//   --ai TENTHS     analog input in tenths of % (default 500); the position moves toward it
//   --not-ready     register 90 reads 0: settings are not accepted now
//   --as-fail       auto setup ends in 2 (failed)
//   --refuse-writes every write is answered with exception code 3
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Device
{
	internal class Program
	{
		private static ushort[] reg = new ushort[150];
		private static bool asFail;
		private static bool refuseWrites;
		private static int asTicks;
		private static int runDirection;
		private static int stoppedTicks = 1000;
		private static int lastDirection;
		private static Queue<bool> dutyWindow = new Queue<bool>();
		private static long[] counter = new long[7];
		private static long[] binTicks = new long[10];
		private static long movedTenths;
		private static int ticks;

		private static void Main(string[] args)
		{
			int ai = 500;
			reg[0] = 0x1141;
			reg[90] = 1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--model")
				{
					reg[0] = Convert.ToUInt16(args[++i], 16);
				}
				else if (args[i] == "--ai")
				{
					ai = int.Parse(args[++i]);
				}
				else if (args[i] == "--not-ready")
				{
					reg[90] = 0;
				}
				else if (args[i] == "--as-fail")
				{
					asFail = true;
				}
				else if (args[i] == "--refuse-writes")
				{
					refuseWrites = true;
				}
			}
			reg[1] = 1;
			reg[2] = 2;
			reg[3] = 0;
			for (int i = 4; i < 16; i++)
			{
				reg[i] = 32;
			}
			reg[16] = (ushort)ai;
			// The first model's defaults, scaled as Form1 scales them: registers 120..143.
			ushort[] defaults = { 0, 1, 0, 0, 1, 0, 0, 0, 0, 0, 0, 2000, 1, 1, 980, 20, 10, 0, 0, 0, 0, 1, 1, 200 };
			Array.Copy(defaults, 0, reg, 120, defaults.Length);
			new Thread(Tick) { IsBackground = true }.Start();
			Serve(Console.OpenStandardInput(), Console.OpenStandardOutput());
		}

		/// <summary>
		/// Frames a request by its length; bytes after a silence of more than 100 ms start a new one.
		/// </summary>
		private static void Serve(Stream input, Stream output)
		{
			STCFG.Class1 cls1 = new STCFG.Class1();
			byte[] frame = new byte[256];
			byte[] chunk = new byte[256];
			byte[] crc = new byte[2];
			int len = 0;
			Stopwatch silence = Stopwatch.StartNew();
			int n;
			while ((n = input.Read(chunk, 0, chunk.Length)) > 0)
			{
				if (silence.ElapsedMilliseconds > 100)
				{
					len = 0;
				}
				silence.Restart();
				n = Math.Min(n, frame.Length - len);
				Array.Copy(chunk, 0, frame, len, n);
				len += n;
				int need = (len >= 2 && frame[1] == 16) ? ((len >= 7) ? 9 + frame[6] : 7) : 8;
				if (len < need)
				{
					continue;
				}
				len = 0;
				cls1.GetCRC(frame, (ushort)need, ref crc);
				if (crc[0] != 0 || crc[1] != 0 || frame[0] != 1)
				{
					Console.Error.WriteLine("dropped a frame");
					continue;
				}
				byte[] reply = Answer(frame);
				cls1.GetCRC(reply, (ushort)(reply.Length - 2), ref crc);
				reply[reply.Length - 2] = crc[0];
				reply[reply.Length - 1] = crc[1];
				output.Write(reply, 0, reply.Length);
				output.Flush();
			}
		}

		private static bool Readable(int r)
		{
			return r <= 51 || r == 90 || (r >= 120 && r < 150);
		}

		private static bool Writable(int r)
		{
			return (r >= 4 && r <= 15) || r == 51 || (r >= 120 && r <= 144);
		}

		private static byte[] Answer(byte[] q)
		{
			int start = q[2] << 8 | q[3];
			int count = q[4] << 8 | q[5];
			Console.Error.WriteLine("function " + q[1] + ", registers " + start + " to " + (start + count - 1));
			lock (reg)
			{
				if (q[1] == 4)
				{
					for (int r = start; r < start + count; r++)
					{
						if (!Readable(r))
						{
							return Exception(q[1], 2);
						}
					}
					byte[] reply = new byte[5 + count * 2];
					reply[0] = 1;
					reply[1] = 4;
					reply[2] = (byte)(count * 2);
					for (int i = 0; i < count; i++)
					{
						reply[3 + i * 2] = (byte)(reg[start + i] >> 8);
						reply[4 + i * 2] = (byte)reg[start + i];
					}
					return reply;
				}
				if (q[1] == 16)
				{
					if (refuseWrites)
					{
						return Exception(q[1], 3);
					}
					for (int r = start; r < start + count; r++)
					{
						if (!Writable(r))
						{
							return Exception(q[1], 2);
						}
					}
					for (int i = 0; i < count; i++)
					{
						Write(start + i, (ushort)(q[7 + i * 2] << 8 | q[8 + i * 2]));
					}
					return new byte[] { 1, 16, q[2], q[3], q[4], q[5], 0, 0 };
				}
				return Exception(q[1], 1);
			}
		}

		private static byte[] Exception(byte function, byte code)
		{
			return new byte[] { 1, (byte)(function | 128), code, 0, 0 };
		}

		private static void Write(int r, ushort value)
		{
			if (r == 51)
			{
				if (value == 1)
				{
					Array.Clear(binTicks, 0, binTicks.Length);
				}
				return;
			}
			if (r == 144)
			{
				if (value == 1)
				{
					reg[149] = 1;
					asTicks = 0;
				}
				else if (value == 2)
				{
					reg[149] = 0;
				}
				return;
			}
			reg[r] = value;
		}

		/// <summary>
		/// Every 100 ms: the position moves 0.5 % toward the analog input, and the counters, the time
		/// ratio and auto setup advance.
		/// </summary>
		private static void Tick()
		{
			while (true)
			{
				Thread.Sleep(100);
				lock (reg)
				{
					ticks++;
					int position = (short)reg[18];
					int diff = (short)reg[16] - position;
					int direction = Math.Sign(diff);
					if (direction != 0 && runDirection == 0)
					{
						counter[3]++;
						// A start within the restart timer (register 133, tenths of s) of the last stop.
						if (stoppedTicks < reg[133])
						{
							counter[4]++;
						}
						if (lastDirection != 0 && direction != lastDirection)
						{
							counter[5]++;
						}
						lastDirection = direction;
					}
					runDirection = direction;
					stoppedTicks = (direction == 0) ? stoppedTicks + 1 : 0;
					int step = Math.Min(Math.Abs(diff), 5) * direction;
					position += step;
					movedTenths += Math.Abs(step);
					reg[18] = (ushort)position;
					dutyWindow.Enqueue(direction != 0);
					if (dutyWindow.Count > 100)
					{
						dutyWindow.Dequeue();
					}
					int moving = 0;
					foreach (bool b in dutyWindow)
					{
						moving += b ? 1 : 0;
					}
					if (moving * 2 > dutyWindow.Count && ticks % 10 == 0)
					{
						counter[6]++;
					}
					if (direction != 0 && ticks % 10 == 0)
					{
						counter[1]++;
					}
					counter[0] = ticks / 10;
					counter[2] = movedTenths / 10;
					binTicks[Math.Max(0, Math.Min(9, position / 100))]++;
					long total = 0;
					foreach (long t in binTicks)
					{
						total += t;
					}
					for (int i = 0; i < 7; i++)
					{
						reg[20 + i * 2] = (ushort)counter[i];
						reg[21 + i * 2] = (ushort)(counter[i] >> 16);
					}
					for (int i = 0; i < 10; i++)
					{
						reg[34 + i] = (ushort)((total == 0) ? 0 : binTicks[i] * 1000 / total);
					}
					// Auto setup runs 3 s, then finds the stop positions from the stroke (register 143).
					if (reg[149] == 1 && ++asTicks >= 30)
					{
						reg[149] = (ushort)(asFail ? 2 : 0);
						if (!asFail)
						{
							reg[130] = 25;
							reg[131] = (ushort)(reg[143] * 10 - 25);
						}
					}
				}
			}
		}
	}
}
