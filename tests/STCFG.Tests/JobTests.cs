/*
 * Drives each job of Form1 through the Ui helper: clicking named buttons, typing into grid cells
 * and choosing a port, then checking the grids, text box, messages and files that result. Tests
 * that talk to the device create a Device before the Ui and choose COM3 before starting a job. The
 * work finishes after the click returns, so these tests wait with WaitIdle, WaitUntil or
 * WaitMessage before asserting. Grid cells are addressed as [column, row], with column 0 holding
 * the label and column 1 the value. The using blocks dispose both objects at the end of every
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using STCFG.Properties;
using Xunit;

namespace STCFG.Tests
{
    /// <summary>
    /// One test for each job of the program, run as a user runs it, against the device stand-in.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheFirstModelsDefaults()
        {
            using (Ui ui = new Ui())
            {
                var grid = ui.Form.dataGridView1;
                // The parameter grid has 20 rows, the same count as the lines a saved file holds.
                Assert.Equal(20, grid.RowCount);
                Assert.Equal("MSP10-1x", grid[1, 0].Value);
                Assert.Equal(Resources.Str_LowerPos, grid[0, 3].Value);
                Assert.Equal(20.0, Convert.ToDouble(grid[1, 3].Value));
                Assert.Equal(Resources.Str_LowerSeal, grid[1, 9].Value);
                // The monitor grid lists exactly two rows, analog input then position, in that
                // order.
                Assert.Equal(new object[] { Resources.Str_AnalogInput, Resources.Str_Position }, ui.Form.dataGridView2.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Assert.True(Ui.Get<Button>(ui.Form, "buttonUpload").Enabled);
                // Before any job runs, Upload is enabled, the monitor Stop button is disabled and
                // label1 is hidden.
                Assert.False(Ui.Get<Button>(ui.Form, "buttonMonStop").Enabled);
                Assert.False(Ui.Get<Label>(ui.Form, "label1").Visible);
            }
        }

        [Fact]
        public void UploadReadsModelVersionTagAndSettings()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                // Putting 5.0 in the lower stop position first shows that the upload overwrites
                // it, since the device's 20.0 must replace it.
                ui.Form.dataGridView1[1, 3].Value = 5.0;
                ui.Click("buttonUpload");
                ui.WaitIdle();
                // The text box shows the reported model name with the version in brackets, while
                // row 0 keeps the family name ending in x and the tag row comes back as 12 spaces.
                Assert.Equal("MSP10-1A  (V1.2.0)", ui.Form.textBox1.Text);
                Assert.Equal("MSP10-1x", ui.Form.dataGridView1[1, 0].Value);
                Assert.Equal(new string(' ', 12), ui.Form.dataGridView1[1, 1].Value);
                Assert.Equal(20.0, Convert.ToDouble(ui.Form.dataGridView1[1, 3].Value));
                // A successful upload must not show any message box.
                Assert.Empty(ui.Messages);
            }
        }
    
        [Fact]
        public void PortSelectorListsPortsAndKeepsTheChoice()
        {
            using (Ui ui = new Ui())
            {
                using (new Device())
                {
                    ui.ChoosePort("COM3");
                    // While the Device exists, opening the list keeps the chosen port, shown by
                    // its full description.
                    Ui.Call(ui.Form, "comboBox1_Click", ui.Ports, EventArgs.Empty);
                    Assert.Equal("Communications Port (COM3)", ui.Ports.Text);
                }
                // Once the Device is disposed the port is gone, so the list falls back to the
                // single select prompt.
                Ui.Call(ui.Form, "comboBox1_Click", ui.Ports, EventArgs.Empty);
                Assert.Equal(new[] { Resources.Str_SelectCOM }, ui.Ports.Items.Cast<string>());
            }
        }

        [Fact]
        public void DownloadWritesTagAndSettings()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                var grid = ui.Form.dataGridView1;
                ui.ChoosePort("COM3");
                grid[1, 1].Value = "VALVE-7";
                grid[1, 8].Value = 5m;
                // The baud row is found as 2 plus the form's MBaudItem index rather than by a
                // fixed row number.
                grid[1, 2 + ui.Form.MBaudItem].Value = "9600 bps";
                ui.Click("buttonDownload");
                // The download ends in the Str_Msg10 message, which is awaited before waiting for
                // the form to go idle.
                Assert.Equal(Resources.Str_Msg10, ui.WaitMessage());
                ui.WaitIdle();
                // Overwriting the tag, row 8 and the baud before uploading makes the later asserts
                // prove a round trip through the device rather than leftover grid values.
                grid[1, 1].Value = "";
                grid[1, 8].Value = 1m;
                grid[1, 2 + ui.Form.MBaudItem].Value = "38400 bps";
                ui.Click("buttonUpload");
                ui.WaitIdle();
                // The tag returns padded to 12 characters: "VALVE-7" is 7 characters followed by 5
                // spaces.
                Assert.Equal("VALVE-7     ", grid[1, 1].Value);
                Assert.Equal(5.0, Convert.ToDouble(grid[1, 8].Value));
                Assert.Equal("9600 bps", grid[1, 2 + ui.Form.MBaudItem].Value);
            }
        }

        [Fact]
        public void MonitorPollsUntilStopped()
        {
            // The --ai 50 option sets what the device reports, and the test expects both monitor
            // rows to read 5.0.
            using (Device device = new Device("--ai 50"))
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                ui.Click("buttonMonStart");
                // Polling runs in the background, so the test waits for the position row instead
                // of reading it at once.
                Ui.WaitUntil(() => Convert.ToDouble(ui.Form.dataGridView2[1, 1].Value) == 5.0);
                Assert.Equal(5.0, Convert.ToDouble(ui.Form.dataGridView2[1, 0].Value));
                ui.Click("buttonMonStop");
                // After Stop the form must go idle without showing any message.
                ui.WaitIdle();
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void AutoSetupReportsDoneAndReadsTheSettingsAgain()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                ui.Click("buttonASStart");
                // label1 is shown while auto-setup runs, so waiting for it shows that the job has
                // started.
                Ui.WaitUntil(() => Ui.Get<Label>(ui.Form, "label1").Visible);
                // Success is reported as two resource strings joined by a newline.
                Assert.Equal(Resources.Str_Msg12 + Environment.NewLine + Resources.Str_Msg18, ui.WaitMessage());
                ui.WaitIdle();
                Assert.False(Ui.Get<Label>(ui.Form, "label1").Visible);
                // After the job the settings are read again, so rows 2 and 3 show the device's new
                // values 0.25 and 19.75 instead of the defaults.
                Assert.Equal(0.25, Convert.ToDouble(ui.Form.dataGridView1[1, 2].Value));
                Assert.Equal(19.75, Convert.ToDouble(ui.Form.dataGridView1[1, 3].Value));
            }
        }

        [Fact]
        public void DiagnosticsShowReloadAndClearTheTimeRatio()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                // The pause lets the device run for a while, so the first diagnostic counter reads
                // at least 1.
                Thread.Sleep(1500);
                ui.Click("buttonDiagInfo");
                // Ui.Get fetches the Form2 instance held in the main form's form2 member.
                Form2 form2 = Ui.Get<Form2>(ui.Form, "form2");
                ui.WaitIdle();
                Assert.True(Convert.ToUInt32(form2.dataGridView1[1, 0].Value) >= 1);
                Assert.Equal(Resources.Str_Duty50, form2.dataGridView1[0, 6].Value);
                Assert.Equal(10, form2.chart1.Series[0].Points.Count);
                // The ten chart points must add up to between 99 and 100.
                Assert.InRange(form2.chart1.Series[0].Points.Sum(), 99.0, 100.0);
                // While Form2 is open, Upload on the main form is disabled; closing Form2 enables
                // it again.
                Assert.False(Ui.Get<Button>(ui.Form, "buttonUpload").Enabled);

                // ui.Answer sets the reply given to the confirmation. With Cancel, Str_Msg20 is
                // the only message shown and the ratios stay as they were.
                ui.Answer = DialogResult.Cancel;
                Ui.Get<Button>(form2, "buttonClearTimeRatio").PerformClick();
                Assert.Equal(Resources.Str_Msg20, ui.Messages.Single());
                Assert.InRange(form2.chart1.Series[0].Points.Sum(), 99.0, 100.0);
                // With OK the clear goes ahead, and once the form is idle every chart point is 0.
                ui.Answer = DialogResult.OK;
                Ui.Get<Button>(form2, "buttonClearTimeRatio").PerformClick();
                ui.WaitIdle();
                Assert.All(form2.chart1.Series[0].Points, p => Assert.Equal(0.0, p));
                // A short pause before Reload gives the device time again, and the test expects
                // the reloaded ratios to add up to about 100.
                Thread.Sleep(300);
                Ui.Get<Button>(form2, "buttonReload").PerformClick();
                ui.WaitIdle();
                Assert.InRange(form2.chart1.Series[0].Points.Sum(), 99.0, 100.0);

                form2.Close();
                Assert.True(Ui.Get<Button>(ui.Form, "buttonUpload").Enabled);
            }
        }

        [Fact]
        public void SaveWritesModelTagAndScaledValues()
        {
            using (Ui ui = new Ui())
            {
                // The file dialog is answered with this full path, and deleting the file first
                // ensures the lines read later come from this save.
                ui.FileName = Path.GetFullPath("saved.cfg");
                File.Delete(ui.FileName);
                ui.Form.dataGridView1[1, 1].Value = "TAG-1";
                ui.Form.dataGridView1[1, 4].Value = 0.3m;
                ui.Click("buttonSaveFile");
                string[] lines = File.ReadAllLines(ui.FileName);
                Assert.Equal(20, lines.Length);
                // The first five lines show the stored layout for MSP10-1x: model, tag, then
                // values scaled to integers, with 20.0 in row 3 saved as 2000 and 0.3 in row 4
                // saved as 3.
                Assert.Equal(new[] { "MSP10-1x", "TAG-1", "0", "2000", "3" }, lines.Take(5));
                // The baud row is saved as the number 0 rather than as its text.
                Assert.Equal("0", lines[2 + ui.Form.MBaudItem]);
            }
        }

        [Fact]
        public void OpenLoadsAFileForItsModel()
        {
            using (Ui ui = new Ui())
            {
                ui.FileName = Path.GetFullPath("open.cfg");
                // A 20-line file for a PRP model, where the stop positions are stored in tenths:
                // 905 loads as 90.5 and -15 as -1.5.
                File.WriteAllLines(ui.FileName, new[] { "PRP10-1x", "ROT", "905", "-15", "2", "1", "980", "20", "3", "0", "0", "0", "0", "1", "7", "2", "1", "2", "1", "30" });
                ui.Click("buttonOpenFile");
                var grid = ui.Form.dataGridView1;
                Assert.Equal("PRP10-1x", grid[1, 0].Value);
                Assert.Equal("ROT", grid[1, 1].Value);
                // Loading a PRP file relabels row 2 as the open position.
                Assert.Equal(Resources.Str_OpenPos, grid[0, 2].Value);
                Assert.Equal(90.5, Convert.ToDouble(grid[1, 2].Value));
                Assert.Equal(-1.5, Convert.ToDouble(grid[1, 3].Value));
                Assert.Equal(Resources.Str_InputModbus, grid[1, 2 + ui.Form.MInputSelItem].Value);
                Assert.Equal(Resources.Str_ParityOdd, grid[1, 2 + ui.Form.MParityItem].Value);
                // Row 9 and groupBox3 are hidden for this model.
                Assert.False(grid.Rows[9].Visible);
                Assert.False(Ui.Get<GroupBox>(ui.Form, "groupBox3").Visible);
            }
        }
    
        [Fact]
        public void EditChecksValuesAndAModelChangeRelabelsAndResets()
        {
            using (Ui ui = new Ui())
            {
                var grid = ui.Form.dataGridView1;
                // 120 lies outside the range 75 to 100 for row 6, so the message names that range
                // and the cell keeps 98.0.
                ui.Type(6, "120");
                Assert.Equal(Resources.Str_Msg2 + "75" + Resources.Str_Msg3 + "100" + Resources.Str_Msg4, ui.WaitMessage());
                Assert.Equal(98.0, Convert.ToDouble(grid[1, 6].Value));
                ui.Type(6, "90.5");
                Assert.Equal(90.5, Convert.ToDouble(grid[1, 6].Value));

                // The model is changed through the cell's combo box editor between BeginEdit and
                // EndEdit, the way a user would change it.
                grid.CurrentCell = grid[1, 0];
                grid.BeginEdit(true);
                ((ComboBox)grid.EditingControl).SelectedItem = "MRP10-1x";
                grid.EndEdit();
                // Switching to MRP10-1x relabels row 2 and sets it to 90.0, resets the tag to a
                // single space and hides row 9 and groupBox3. Row 6 goes back to 98.0 after having
                // been set to 90.5.
                Assert.Equal(Resources.Str_OpenPos, grid[0, 2].Value);
                Assert.Equal(90.0, Convert.ToDouble(grid[1, 2].Value));
                Assert.Equal(98.0, Convert.ToDouble(grid[1, 6].Value));
                Assert.Equal(" ", grid[1, 1].Value);
                Assert.False(grid.Rows[9].Visible);
                Assert.False(Ui.Get<GroupBox>(ui.Form, "groupBox3").Visible);
            }
        }
    
        [Fact]
        public void LanguageSwitchOpensTheWindowInJapaneseAndBack()
        {
            // The UI culture is saved here and restored in finally, so a culture set by the
            // language switch does not carry into later tests on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (Ui ui = new Ui())
                {
                    // Choosing index 2 opens a new Form1 and hides the old one, and the new window
                    // is found as the last open Form1.
                    Ui.Get<ComboBox>(ui.Form, "comboBox2").SelectedIndex = 2;
                    Form1 japanese = Application.OpenForms.OfType<Form1>().Last();
                    Assert.False(ui.Form.Visible);
                    Assert.Equal("下限停止位置 (mm)", japanese.dataGridView1[0, 3].Value);
                    Assert.Equal("読込", Ui.Get<Button>(japanese, "buttonUpload").Text);

                    // Index 1 switches back, and the English labels are checked on the newest
                    // Form1.
                    Ui.Get<ComboBox>(japanese, "comboBox2").SelectedIndex = 1;
                    Form1 english = Application.OpenForms.OfType<Form1>().Last();
                    Assert.Equal("Lower stop position (mm)", english.dataGridView1[0, 3].Value);
                    Assert.Equal("Upload", Ui.Get<Button>(english, "buttonUpload").Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void NoAnswerEndsInTheTimeoutMessage()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                // STOP makes the device stop answering, so the upload ends in the timeout message
                // Str_Msg5 and the text box stays empty.
                device.Signal("STOP");
                ui.Click("buttonUpload");
                Assert.Equal(Resources.Str_Msg5, ui.WaitMessage());
                ui.WaitIdle();
                Assert.Equal("", ui.Form.textBox1.Text);
            }
        }
    }
}
