// Stand-in for System.Windows.Forms.MessageBox: Mono's windows share one theme and its drawing
// resources, so a box that Form1's timer opens on a pool thread, painting while the main window
// paints, corrupts the native heap and ends the program (glibc: "double free or corruption").
// Windows has no such limit. Built only when not on Windows (see src/STCFG.csproj): a box asked for
// off the thread of the first open form is shown on that thread, and the caller waits for the
// answer, as on Windows; Mono's own box, reached through the alias MonoForms, is shown. Unlike on
// Windows, the main window takes no input while such a box is open.
extern alias MonoForms;

namespace System.Windows.Forms
{
	public static class MessageBox
	{
		public static DialogResult Show(string text)
		{
			return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
			if (main != null && main.InvokeRequired)
			{
				return (DialogResult)main.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons, icon)));
			}
			return MonoForms::System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
		}
	}
}
