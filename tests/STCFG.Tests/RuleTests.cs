/*
 * Checks the lower-level rules that the jobs rely on: the CRC, the decoding of model codes, the
 * parsing of replies and the refusal and error paths. Private members are reached by reflection
 * through SetState and the Ui helpers. A reply is fed into the form by copying bytes into
 * ReceiveData and setting the static ReceivePtr, then calling ModbusResponseReceived. Because
 * ReceivePtr is static, the test that sets it resets it at the end.
 */
using System;
using System.Linq;
using System.Reflection;
using STCFG.Properties;
using Xunit;

namespace STCFG.Tests
{
    /// <summary>
    /// The rules and error branches that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Sets Form1's private QueryState field by parsing the given name into the field's own
        /// enum type, putting the form into a query step without sending anything.
        /// </summary>
        private static void SetState(Form1 form, string state)
        {
            FieldInfo field = typeof(Form1).GetField("QueryState", BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(form, Enum.Parse(field.FieldType, state));
        }

        [Fact]
        public void CrcIsModbusRtuLowByteFirstAndZeroOverAWholeFrame()
        {
            // The frame reads ten registers from address 1; only the first 6 bytes are hashed, and
            // the last two are left for the CRC.
            byte[] frame = { 1, 3, 0, 0, 0, 10, 0, 0 };
            byte[] crc = new byte[2];
            new Class1().GetCRC(frame, 6, ref crc);
            // The CRC comes out low byte first, 0xC5 then 0xCD.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, crc);
            frame[6] = crc[0];
            frame[7] = crc[1];
            // Running the CRC over the frame with its CRC appended gives zero, the usual Modbus
            // RTU check on a received frame.
            new Class1().GetCRC(frame, 8, ref crc);
            Assert.Equal(new byte[] { 0, 0 }, crc);
        }

        /// <summary>
        /// The high byte picks the family and the low byte is the appended letter, with 0x41 giving
        /// A and 0x42 giving B. An unknown high byte such as 0x91 gives Pxxxx with type 0.
        /// </summary>
        [Theory]
        [InlineData(0x1141, "MSP10-1A", 0)]
        [InlineData(0x1242, "MSP10-2B", 1)]
        [InlineData(0x2141, "MRP10-1A", 2)]
        [InlineData(0x3141, "PSP10-A", 3)]
        [InlineData(0x4141, "PSP10-A", 4)]
        [InlineData(0x5141, "PSP20-A", 5)]
        [InlineData(0x6141, "PSP20-A", 6)]
        [InlineData(0x7141, "PRP10-1A", 7)]
        [InlineData(0x8141, "PRP11-1A", 8)]
        [InlineData(0x9141, "Pxxxx-A", 0)]
        public void ModelCodeGivesNameAndType(int code, string name, int type)
        {
            // args carries the ushort code and a slot for the type, and the call writes the type
            // back into args[1].
            object[] args = { (ushort)code, 0 };
            Assert.Equal(name, Ui.Call(new Modbus(null), "GetSTType", args));
            Assert.Equal(type, args[1]);
        }

        [Fact]
        public void ReplyWithABadCrcIsDropped()
        {
            using (Ui ui = new Ui())
            {
                // 37 bytes make a function 4 reply: address, function, byte count 32, 32 data
                // bytes and 2 CRC bytes. The first data word, 0x1141, gives MSP10-1A.
                byte[] reply = new byte[37];
                reply[0] = 1;
                reply[1] = 4;
                reply[2] = 32;
                reply[3] = 0x11;
                reply[4] = 0x41;
                byte[] crc = new byte[2];
                new Class1().GetCRC(reply, 35, ref crc);
                reply[35] = crc[0];
                // Flipping one bit of the CRC's high byte makes the check fail.
                reply[36] = (byte)(crc[1] ^ 1);
                FieldInfo pointer = typeof(Form1).GetField("ReceivePtr", BindingFlags.Static | BindingFlags.NonPublic);
                SetState(ui.Form, "qUpload1");
                reply.CopyTo(ui.Form.ReceiveData, 0);
                pointer.SetValue(null, reply.Length);
                Ui.Call(ui.Form, "ModbusResponseReceived");
                // The bad reply is ignored: nothing is shown and the state stays at qUpload1.
                Assert.Equal("", ui.Form.textBox1.Text);
                Assert.Equal("qUpload1", Ui.Get<object>(ui.Form, "QueryState").ToString());

                // Restoring the correct byte lets the same buffer pass, so the model is shown and
                // the state moves to qUpload2.
                ui.Form.ReceiveData[36] = crc[1];
                Ui.Call(ui.Form, "ModbusResponseReceived");
                Assert.StartsWith("MSP10-1A", ui.Form.textBox1.Text);
                Assert.Equal("qUpload2", Ui.Get<object>(ui.Form, "QueryState").ToString());
                // The static ReceivePtr and the query state are reset, so later tests do not see a
                // pending reply or a form left partway through a query.
                pointer.SetValue(null, 0);
                SetState(ui.Form, "qNone");
            }
        }

        [Fact]
        public void RepliesDecodeSignedTenthsAndLowWordFirstCounters()
        {
            using (Ui ui = new Ui())
            {
                Modbus mod = new Modbus(ui.Form);
                byte[] data = ui.Form.ReceiveData;
                Array.Clear(data, 0, data.Length);
                // 0xFF9C read as a signed 16-bit word is -100, shown as -10.0 in tenths, and
                // 0x01F4 is 500, shown as 50.0.
                data[3] = 0xFF;
                data[4] = 0x9C;
                data[7] = 0x01;
                data[8] = 0xF4;
                mod.Response_MonStart();
                Assert.Equal(-10.0, ui.Form.dataGridView2[1, 0].Value);
                Assert.Equal(50.0, ui.Form.dataGridView2[1, 1].Value);

                Array.Clear(data, 0, data.Length);
                // Bytes 3-6 hold 0x0005 then 0x0001, and taking the first word as the low half
                // gives 0x00010005. Bytes 31-32 hold 0xFFFF, which is -1 signed and -0.1 in
                // tenths.
                data[4] = 5;
                data[6] = 1;
                data[31] = 0xFF;
                data[32] = 0xFF;
                mod.Response_DiagRead();
                Assert.Equal(0x00010005u, ui.Form.DiagData1[0]);
                Assert.Equal(-0.1, ui.Form.DiagData2[0]);
            }
        }

        /// <summary>
        /// Each device option leads to its own refusal message: a different model code, a device
        /// that is not ready, or writes that are refused.
        /// </summary>
        [Theory]
        [InlineData("--model 2141", "Str_Msg8")]
        [InlineData("--not-ready", "Str_Msg9")]
        [InlineData("--refuse-writes", "Str_Msg11")]
        public void DownloadIsRefused(string options, string message)
        {
            using (Device device = new Device(options))
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                ui.Click("buttonDownload");
                Assert.Equal(Resources.ResourceManager.GetString(message), ui.WaitMessage());
                ui.WaitIdle();
            }
        }

        [Theory]
        [InlineData("--as-fail")]
        [InlineData("")]
        public void AutoSetupFailsOrIsCancelled(string options)
        {
            using (Device device = new Device(options))
            using (Ui ui = new Ui())
            {
                ui.ChoosePort("COM3");
                ui.Click("buttonASStart");
                Ui.WaitUntil(() => Ui.Get<System.Windows.Forms.Label>(ui.Form, "label1").Visible);
                // With no option the run would continue, so the test cancels it; with --as-fail
                // the device reports failure as two strings joined by a newline.
                if (options == "")
                {
                    ui.Click("buttonASCancel");
                }
                else
                {
                    Assert.Equal(Resources.Str_Msg13 + Environment.NewLine + Resources.Str_Msg19, ui.WaitMessage());
                }
                ui.WaitIdle();
                Assert.False(Ui.Get<System.Windows.Forms.Label>(ui.Form, "label1").Visible);
                // Cancelling shows no message, while a failure shows exactly one.
                Assert.Equal(options == "" ? 0 : 1, ui.Messages.Count);
                // The cancel leaves the stop positions as they were.
                ui.Click("buttonUpload");
                ui.WaitIdle();
                Assert.Equal(20.0, Convert.ToDouble(ui.Form.dataGridView1[1, 3].Value));
            }
        }

        /// <summary>
        /// The limits depend on the model: for MSP10-1x row 2 must lie from 0 to 19.99, and for
        /// MRP10-1x from 20.1 to 92.
        /// </summary>
        [Theory]
        [InlineData(1, "タグ", "Str_Msg14")]
        [InlineData(8, "2.5", "Str_Msg15")]
        [InlineData(4, "0.25", "Str_Msg16 1 Str_Msg17")]
        [InlineData(2, "25", "Str_Msg2 0 Str_Msg3 19.99 Str_Msg4")]
        [InlineData(2, "10", "Str_Msg2 20.1 Str_Msg3 92 Str_Msg4", "MRP10-1x")]
        public void EditRefusesWithItsMessage(int row, string text, string message, string model = "MSP10-1x")
        {
            using (Ui ui = new Ui())
            {
                ui.Form.dataGridView1[1, 0].Value = model;
                object before = ui.Form.dataGridView1[1, row].Value;
                ui.Type(row, text);
                // Words starting with Str_ are looked up as resource names and the rest are kept
                // as they are, all joined without spaces, so "Str_Msg2 0 Str_Msg3 19.99 Str_Msg4"
                // becomes Msg2 + "0" + Msg3 + "19.99" + Msg4.
                string expected = string.Concat(message.Split(' ').Select(w => w.StartsWith("Str_") ? Resources.ResourceManager.GetString(w) : w));
                Assert.Equal(expected, ui.WaitMessage());
                // A refused edit leaves the cell with its earlier value.
                Assert.Equal(before, ui.Form.dataGridView1[1, row].Value);
            }
        }

        [Fact]
        public void QueryWithThePortClosedReportsIt()
        {
            using (Ui ui = new Ui())
            {
                // With the form in a query step but no port open, two timer ticks driven by hand
                // lead to the port-closed message Str_Msg6.
                SetState(ui.Form, "qUpload1");
                Ui.Call(ui.Form, "OnElapsed_TimersTimer", null, null);
                Ui.Call(ui.Form, "OnElapsed_TimersTimer", null, null);
                Assert.Equal(Resources.Str_Msg6, ui.WaitMessage());
            }
        }

        [Fact]
        public void PortThatCannotBeOpenedIsReportedAndTheButtonsComeBack()
        {
            using (Ui ui = new Ui())
            {
                // The Device exists only while COM3 is chosen, so the port is gone by the time of
                // the click; the message names the port and Upload is enabled again.
                using (new Device())
                {
                    ui.ChoosePort("COM3");
                }
                ui.Click("buttonUpload");
                Assert.Contains("COM3", ui.WaitMessage());
                Assert.True(Ui.Get<System.Windows.Forms.Button>(ui.Form, "buttonUpload").Enabled);
            }
        }
    }
}
