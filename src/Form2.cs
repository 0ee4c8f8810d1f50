/*
 * Shows a read-only grid of seven rows labeled from resource strings and a chart whose series and
 * axis titles also come from resources, keeping the Form1 passed to the constructor. Each button
 * hands its action back to that Form1; the clear happens only after the user confirms with OK. On
 * closing, the form clears Form1's DiagWindow flag and then calls ButtonValid.
 */
using System;
using System.Windows.Forms;

namespace STCFG
{
    /// <summary>
    /// Diagnostics window. Form1.disp_diag_data fills the counters and the time-ratio chart; the
    /// buttons here hand their exchanges to Form1.
    /// </summary>
    public partial class Form2 : Form
    {
        private Form1 form1;

        public Form2(Form1 form)
        {
            InitializeComponent();
            form1 = form;
            dataGridView1.Rows.Add(Properties.Resources.Str_TotalPowerTime);
            dataGridView1.Rows.Add(Properties.Resources.Str_TotalOpeTime);
            dataGridView1.Rows.Add(Properties.Resources.Str_TotalDistance);
            dataGridView1.Rows.Add(Properties.Resources.Str_MotorStart);
            dataGridView1.Rows.Add(Properties.Resources.Str_MotorRetart);
            dataGridView1.Rows.Add(Properties.Resources.Str_MotorReverse);
            dataGridView1.Rows.Add(Properties.Resources.Str_Duty50);
            // With no current cell, no row shows as selected once the rows have been added.
            dataGridView1.CurrentCell = null;
            //時間比率 0-10% ... 90-100%
            chart1.Series[0].Name = Properties.Resources.Str_PosSetpoint;
            chart1.ChartAreas[0].AxisX.Title = Properties.Resources.Str_PositionX;
            chart1.ChartAreas[0].AxisY.Title = Properties.Resources.Str_TimeRatioY;
        }

        private void buttonReload_Click(object sender, EventArgs e)
        {
            form1.form2ButtonReload();
        }

        private void buttonClearTimeRatio_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.Str_Msg20, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                form1.form2ButtonClearTimeRatio();
            }
        }

        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The main window's buttons stay disabled while this window is open.
            form1.DiagWindow = false;
            // DiagWindow is already false by the time ButtonValid runs.
            form1.ButtonValid();
        }
    }
}
