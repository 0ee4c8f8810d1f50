using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace STCFG.Tests
{
    /// <summary>
    /// Drives Form1 as a user would: clicks its buttons, pumps its messages, and answers the dialogs
    /// it opens (on its own thread or the timer's).
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public string FileName;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Thread watcher;
        private volatile bool running = true;

        public Ui()
        {
            // Form1's communication state is static: a test that failed mid-exchange must not hand
            // it on to the next one.
            foreach (FieldInfo field in typeof(Form1).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
            Form = new Form1();
            Form.Show();
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
            // A user clicks on a window already drawn, not while it is still being drawn.
            Settle();
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public void Click(string button)
        {
            Get<Button>(Form, button).PerformClick();
        }

        public ComboBox Ports
        {
            get { return Get<ComboBox>(Form, "comboBox1"); }
        }

        /// <summary>Clicks the port selector and picks the port named.</summary>
        public void ChoosePort(string name)
        {
            Call(Form, "comboBox1_Click", Ports, EventArgs.Empty);
            Ports.SelectedItem = Ports.Items.Cast<string>().Single(s => s.Contains("(" + name + ")"));
        }

        /// <summary>Types text into a value cell of the settings grid and leaves it.</summary>
        public void Type(int row, string text)
        {
            var grid = Form.dataGridView1;
            grid.CurrentCell = grid[1, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        public static void WaitUntil(Func<bool> done, int ms = 8000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < ms, "timed out");
                // Form1's timer waits in Invoke for this thread; a slow answer lets its next tick
                // handle the same reply again.
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        /// <summary>Waits until the exchange is over and the port closed.</summary>
        public void WaitIdle()
        {
            object port = Get<object>(Form, "serialPort1");
            WaitUntil(() => !(bool)port.GetType().GetProperty("IsOpen").GetValue(port));
            Settle();
        }

        /// <summary>
        /// A user's next click comes later than the timer's ticks that were already under way when
        /// the port closed or a message box went.
        /// </summary>
        private static void Settle()
        {
            Stopwatch settle = Stopwatch.StartNew();
            WaitUntil(() => settle.ElapsedMilliseconds > 200);
        }

        /// <summary>Application.OpenForms, which the UI thread may change while the watcher reads it.</summary>
        private static Form[] OpenForms()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>Waits for the count-th message box to be answered and gone.</summary>
        public string WaitMessage(int count = 1)
        {
            WaitUntil(() => { lock (Messages) { return Messages.Count >= count; } });
            WaitUntil(() => !OpenForms().Any(f => f.GetType().Name == "MessageBoxForm"));
            Settle();
            lock (Messages)
            {
                return Messages[count - 1];
            }
        }

        /// <summary>
        /// Message boxes are answered with Answer; file dialogs get FileName typed in and accepted.
        /// </summary>
        private void Watch()
        {
            while (running)
            {
                Thread.Sleep(50);
                foreach (Form f in OpenForms().Where(f => f.Visible && !seen.Contains(f)))
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        seen.Add(f);
                        lock (Messages)
                        {
                            Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        }
                        f.BeginInvoke(new Action(() => f.DialogResult = Answer));
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        seen.Add(f);
                        f.BeginInvoke(new Action(() =>
                        {
                            ComboBox name = Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                            name.Text = FileName;
                            ((Button)f.AcceptButton).PerformClick();
                        }));
                    }
                }
            }
        }

        private static IEnumerable<Control> Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        public void Dispose()
        {
            foreach (Form1 f in OpenForms().OfType<Form1>())
            {
                Get<System.Timers.Timer>(f, "timer").Stop();
            }
            Settle();
            running = false;
            watcher.Join();
            foreach (Form f in OpenForms())
            {
                f.Dispose();
            }
        }
    }

    /// <summary>
    /// The actuator stand-in, started with stubs/device.sh on a virtual port in the working folder.
    /// </summary>
    public sealed class Device : IDisposable
    {
        public readonly string Name;
        private readonly Process socat;

        public Device(string options = "", string name = "COM3")
        {
            Name = name;
            string root = Path.GetFullPath(".");
            while (!File.Exists(Path.Combine(root, "stubs/device.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            socat = Process.Start(new ProcessStartInfo("sh", Path.Combine(root, "stubs/device.sh") + " --name " + name + " " + options) { UseShellExecute = false });
            Ui.WaitUntil(() => File.Exists(name), 20000);
        }

        /// <summary>SIGSTOP: the port stays, nothing answers.</summary>
        public void Signal(string signal)
        {
            Process.Start("kill", "-" + signal + " " + socat.Id).WaitForExit();
        }

        public void Dispose()
        {
            Signal("CONT");
            Signal("TERM");
            socat.WaitForExit(5000);
            Ui.WaitUntil(() => !File.Exists(Name));
        }
    }
}
