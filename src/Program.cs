/*
 * Starts the Windows Forms application with visual styles, running Form1 on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace STCFG
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
