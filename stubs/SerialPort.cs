// Stand-in for System.IO.Ports.SerialPort: Mono's own never raises DataReceived (mono/mono issue
// 14118), so every exchange would end in the program's timeout. Built only when not on Windows (see
// src/STCFG.csproj). PortName is taken as a path, so "COM3" opens the link of that name in the
// working folder, such as the one the device stand-in's socat makes (already raw). Baud rate,
// parity, data and stop bits are kept but not applied. A reader thread buffers what arrives and
// raises DataReceived, as Windows does. Parity, StopBits and the event's types are Mono's own.
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
	public class SerialPort : Component
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct PollFd
		{
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);

		[DllImport("libc")]
		private static extern int close(int fd);

		[DllImport("libc")]
		private static extern IntPtr read(int fd, byte[] buf, IntPtr count);

		[DllImport("libc")]
		private static extern IntPtr write(int fd, byte[] buf, IntPtr count);

		[DllImport("libc")]
		private static extern int poll(PollFd[] fds, uint nfds, int timeout);

		private const int O_RDWR = 2;
		private const int O_NOCTTY = 256;
		private const short POLLIN = 1;

		private int fd = -1;
		private List<byte> received = new List<byte>();

		public event SerialDataReceivedEventHandler DataReceived;

		public SerialPort(IContainer container)
		{
			container.Add(this);
		}

		public string PortName { get; set; }

		public int BaudRate { get; set; }

		public Parity Parity { get; set; }

		public int DataBits { get; set; }

		public StopBits StopBits { get; set; }

		public int ReadTimeout { get; set; }

		public bool IsOpen
		{
			get { return fd >= 0; }
		}

		public int BytesToRead
		{
			get
			{
				lock (received)
				{
					return received.Count;
				}
			}
		}

		public void Open()
		{
			if (IsOpen)
			{
				throw new InvalidOperationException("The port is already open.");
			}
			int handle = open(PortName, O_RDWR | O_NOCTTY);
			if (handle < 0)
			{
				throw new IOException("The port '" + PortName + "' cannot be opened (errno " + Marshal.GetLastWin32Error() + ").");
			}
			fd = handle;
			Thread reader = new Thread(() => ReadLoop(handle));
			reader.IsBackground = true;
			reader.Start();
		}

		/// <summary>
		/// The reader thread closes the handle itself once it sees the port closed, so that Close
		/// never waits for a DataReceived handler that waits for the caller's thread.
		/// </summary>
		public void Close()
		{
			fd = -1;
		}

		public void DiscardInBuffer()
		{
			lock (received)
			{
				received.Clear();
			}
		}

		/// <summary>
		/// Write sends at once, so nothing waits to be discarded.
		/// </summary>
		public void DiscardOutBuffer()
		{
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("The port is closed.");
			}
			byte[] data = new byte[count];
			Array.Copy(buffer, offset, data, 0, count);
			write(fd, data, (IntPtr)count);
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			lock (received)
			{
				count = Math.Min(count, received.Count);
				received.CopyTo(0, buffer, offset, count);
				received.RemoveRange(0, count);
				return count;
			}
		}

		private void ReadLoop(int handle)
		{
			PollFd[] fds = new PollFd[] { new PollFd { fd = handle, events = POLLIN } };
			byte[] chunk = new byte[256];
			while (fd == handle)
			{
				if (poll(fds, 1, 50) <= 0)
				{
					continue;
				}
				int n = (int)read(handle, chunk, (IntPtr)chunk.Length);
				if (n <= 0)
				{
					// The other end is gone; keep the port until it is closed.
					Thread.Sleep(50);
					continue;
				}
				lock (received)
				{
					received.AddRange(new ArraySegment<byte>(chunk, 0, n));
				}
				SerialDataReceivedEventHandler handler = DataReceived;
				if (handler != null && fd == handle)
				{
					handler(this, (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
						BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null));
				}
			}
			close(handle);
		}

		protected override void Dispose(bool disposing)
		{
			Close();
			base.Dispose(disposing);
		}
	}
}
