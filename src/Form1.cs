/*
 * Runs a serial-port configuration window for a family of device models. The window holds a grid
 * of per-model settings that can be uploaded from or downloaded to a device, and saved to or
 * loaded from a text file; it also offers a live position monitor, an AS run with cancel and a
 * diagnostic window. Each button only sets QueryState and calls ComOpen, which opens the chosen
 * COM port and starts a 10 ms System.Timers.Timer. OnElapsed_TimersTimer then walks the state
 * machine on a pool thread: it sends one frame per state through ModbusQuerySend, and hands each
 * reply that UpdateData has gathered to ModbusResponseReceived, which picks the next state. When
 * the state returns to qNone, the next tick shows any queued message and calls ComClose, which
 * stops the timer and restores the controls.
 */
using System; //String
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Management;
using System.Data;
using System.IO.Ports;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Collections; //ArrayList

namespace STCFG
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Only used for GetCRC, which supplies the two check bytes appended to each sent frame and
        /// tests each received frame.
        /// </summary>
        Class1 cls1 = new Class1();

        /// <summary>
        /// Set false in Form1_FormClosing; the Invoke helpers below test it, so calls from the
        /// timer thread stop marshalling to a form that is closing.
        /// </summary>
        public bool FormExist = true; //main form

        /// <summary>
        /// Ticks every 10 ms once ComOpen starts it. Without a SynchronizingObject its Elapsed
        /// handler runs on a thread-pool thread, which is why every control write from there goes
        /// through Invoke.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// True from the moment a frame is sent until its reply is judged complete or the 60-tick
        /// timeout fires; while true the timer only watches for those two events and sends nothing
        /// new.
        /// </summary>
        private static bool OnCommunication;
        /// <summary>
        /// Reply bytes gathered by UpdateData from index 0 up to ReceivePtr; a reply that would
        /// pass 256 bytes is discarded.
        /// </summary>
        public byte[] ReceiveData = new Byte[256];
        /// <summary>
        /// Set by UpdateData when any reply byte arrives; tells the timer to start timing the quiet
        /// gap after the last chunk.
        /// </summary>
        private static bool OnReceive;
        /// <summary>
        /// Count of timer ticks. Every delay below is an unsigned difference from it, so the checks
        /// still work after it wraps past uint.MaxValue: tick 3 minus a stamp of 4294967294 gives
        /// 5.
        /// </summary>
        private static uint tick10ms;
        /// <summary>
        /// Tick stamp of the latest received chunk, used for the end-of-reply gap.
        /// </summary>
        private static uint RcvTimer;
        /// <summary>
        /// Tick stamp of the latest send, used for the 60-tick reply timeout.
        /// </summary>
        private static uint TimeoutTimer;
        /// <summary>
        /// Tick stamp of the latest monitor reply; the next monitor query follows 40 ticks later.
        /// </summary>
        private static uint MonTimer;
        /// <summary>
        /// Tick stamp of the latest AS start or check reply; the next AS check follows 40 ticks
        /// later.
        /// </summary>
        private static uint ASTimer;
        /// <summary>
        /// Set by the stop button and read only in the qMonWait pause, so a monitor query already
        /// on the line finishes first.
        /// </summary>
        private static bool MonStopFlg;
        /// <summary>
        /// Set by the cancel button and read only in the qASWait pause, so a start or check already
        /// on the line finishes before the cancel frame is sent.
        /// </summary>
        private static bool ASCancelFlg;
        /// <summary>
        /// Count of valid bytes in ReceiveData and the next write index; reset to 0 after each
        /// reply, timeout or overflow.
        /// </summary>
        private static int ReceivePtr;
        /// <summary>
        /// 1 while the timer thread has a blocking MessageBox open for code 2 or 3; this keeps
        /// later ticks out of the idle branch until OK is pressed.
        /// </summary>
        private static int MessageResultWaiting;

        /// <summary>
        /// Message code read in the idle branch of the timer: 0 means none and the port is closed,
        /// 1 shows MessageReq and then closes, 2 shows it and continues with qUpload2, 3 shows it
        /// as a warning and then sends qASCancel.
        /// </summary>
        public int MessageReqExist;
        /// <summary>
        /// Text shown for the pending MessageReqExist code.
        /// </summary>
        public string MessageReq;

        /// <summary>
        /// Set when the diagnostic window is opened; while true, ComClose leaves the main controls
        /// disabled.
        /// </summary>
        public bool DiagWindow;
        /// <summary>
        /// Seven values that disp_diag_data writes into rows 0 to 6 of form2's grid.
        /// </summary>
        public uint[] DiagData1     = new uint[7];
        /// <summary>
        /// Ten values that disp_diag_data redraws as the points of form2's first chart series.
        /// </summary>
        public double[] DiagData2   = new double[10];

        /// <summary>
        /// Builds each outgoing frame through its Command_ methods and handles each reply through
        /// its Response_ methods; it is constructed with this form.
        /// </summary>
        private Modbus mod;
        /// <summary>
        /// Diagnostic window, created anew by each click on buttonDiagInfo; disp_diag_data writes
        /// into the latest one.
        /// </summary>
        private Form2 form2;

        /// <summary>
        /// Each value names the frame ModbusQuerySend sends next, except qNone (idle) and qMonWait
        /// and qASWait (timed pauses between polls). The sequences are Upload1 then Upload2;
        /// Download1 through Download5; ASStart1, ASStart2, then ASWait alternating with ASCheck;
        /// and MonStart alternating with MonWait.
        /// </summary>
        private enum QueryNo {
            qNone,
            qUpload1,
            qUpload2,
            qDownload1,
            qDownload2,
            qDownload3,
            qDownload4,
            qDownload5,
            qMonStart,
            qMonWait,
            qMonStop,
            qASStart1,
            qASStart2,
            qASCheck,
            qASWait,
            qASCancel,
            qDiagRead,
            qClearTimeRatio
        }
        /// <summary>
        /// Set by the buttons on the UI thread and advanced by the timer thread; reaching qNone
        /// makes the next idle tick close the port.
        /// </summary>
        private QueryNo QueryState;

        /// <summary>
        /// Last port list shown in comboBox1, kept so Combobox1_Update can tell whether devices
        /// changed.
        /// </summary>
        private string[] NowPorts;

        /// <summary>
        /// Number of numbered settings, equal to the second dimension of DevTable. Item i sits in
        /// grid row i+2, because rows 0 and 1 hold the model and the tag.
        /// </summary>
        public int ItemMax = 18;
        /// <summary>
        /// One setting for one model. digit is the count of decimal places, used both as the
        /// display format and as the power of ten that scales the value to an integer for the
        /// device (digit 2 turns 19.99 into 1999). dMin and dMax bound what CellValidating accepts,
        /// dInit is the default put in the grid, and sItem is the row label.
        /// </summary>
        public struct SteptopTable {
            public int iModAddr;
            public int digit;
            public double dMin;
            public double dMax;
            public double dInit;
            public string sItem;
            public SteptopTable(int p1, int p2, double p3, double p4, double p5, string p6) {
                iModAddr = p1;
                digit = p2;
                dMin = p3;
                dMax = p4;
                dInit = p5;
                sItem = p6;
            }
        }
        /// <summary>
        /// Pairs a model name listed in the grid's first drop-down with iMotion, which is 0 for
        /// linear and 1 for rotary. iMotion decides the stop-position rules in CellValidating and
        /// whether rows 9 to 12 and groupBox3 are shown.
        /// </summary>
        public struct ModelTypeTable {
            public string sModel;
            public int iMotion;
            public ModelTypeTable(string p1, int p2) {
                sModel =p1;
                iMotion = p2;
            }
        }
        /// <summary>
        /// Indexed as [model, item]. The first index must match the model's position in ModelType,
        /// because every lookup finds that position by name and uses it here. The rotary blocks
        /// hold 0-to-0 ranges for items 7 to 10, whose rows are hidden for those models.
        /// </summary>
        public SteptopTable[,] DevTable = new SteptopTable[,] {
            // speed  60,  80, 100, 120, 140, 160, 180
            {new SteptopTable(0x83, 2,   0, 20,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 20, 20, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,  10, 10, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1, 1.2,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1, 1.2,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  20, 20, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
            // speed  40,  50,  60,  70,  80,  90, 100
            {new SteptopTable(0x83, 2,   0, 40,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 40, 40, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,  10, 10, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1, 1.2,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1, 1.2,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  40, 40, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
            // MSR
            {new SteptopTable(0x83, 1,  -2,  92, 90, Properties.Resources.Str_OpenPos),
             new SteptopTable(0x84, 1,  -2,  92,  0, Properties.Resources.Str_ClosePos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_OpenSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_CloseSig),
             new SteptopTable(0x89, 0,   1,  10, 10, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   0,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 0,   0,   0,  0, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 0,   0,   0,  0, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 0,   0,   0,  0, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},

            // speed  60,  80, 100 LSR 緩衝式 10kN
            {new SteptopTable(0x83, 2,   0, 40,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 40, 40, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,   4,  4, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1, 0.5,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1, 0.5,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  40, 40, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
            // speed  60,  80, 100 LSR 緩衝式 30kN
            {new SteptopTable(0x83, 2,   0, 40,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 40, 40, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,   4,  4, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1,   1,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1,   1,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  40, 40, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
            // speed  60 LSR 緩衝式 60kN
            {new SteptopTable(0x83, 2,   0, 60,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 60, 60, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.2, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.6, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,   3,  3, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1,   1,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1,   1,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  60, 60, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
            // speed  30 LSR 緩衝式(JIS) 250kN
            {new SteptopTable(0x83, 2,   0, 60,  0, Properties.Resources.Str_UpperPos),
             new SteptopTable(0x84, 2,   0, 60, 60, Properties.Resources.Str_LowerPos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.2, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.6, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_UpperSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_LowerSig),
             new SteptopTable(0x89, 0,   1,   3,  3, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   4,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 1, 0.1,   1,0.1, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 1, 0.1,   1,0.1, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 1,   5,  60, 60, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
             // speed  30 PSR
            {new SteptopTable(0x83, 1,  -2,  92, 90, Properties.Resources.Str_OpenPos),
             new SteptopTable(0x84, 1,  -2,  92,  0, Properties.Resources.Str_ClosePos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_OpenSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_CloseSig),
             new SteptopTable(0x89, 0,   1,   3,  3, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   0,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 0,   0,   0,  0, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 0,   0,   0,  0, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 0,   0,   0,  0, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )},
             // speed  30 PSR 高荷重
            {new SteptopTable(0x83, 1,  -2,  92, 90, Properties.Resources.Str_OpenPos),
             new SteptopTable(0x84, 1,  -2,  92,  0, Properties.Resources.Str_ClosePos),
             new SteptopTable(0x85, 1, 0.1, 0.5,0.1, Properties.Resources.Str_Deadband),
             new SteptopTable(0x86, 1, 0.1,   5,0.1, Properties.Resources.Str_RestartTimer),
             new SteptopTable(0x87, 1,  75, 100, 98, Properties.Resources.Str_OpenSig),
             new SteptopTable(0x88, 1,   0,  25,  2, Properties.Resources.Str_CloseSig),
             new SteptopTable(0x89, 0,   1,   3,  3, Properties.Resources.Str_Speed),
             new SteptopTable(0x8D, 0,   0,   0,  0, Properties.Resources.Str_ASType),
             new SteptopTable(0x8E, 0,   0,   0,  0, Properties.Resources.Str_LowerSealAmount),
             new SteptopTable(0x8F, 0,   0,   0,  0, Properties.Resources.Str_UpperSealAmount),
             new SteptopTable(0x90, 0,   0,   0,  0, Properties.Resources.Str_StrokeDistance ),
             new SteptopTable(0x79, 0,   0,   1,  0, Properties.Resources.Str_MInputSel ),
             new SteptopTable(0x7A, 0,   1, 247,  1, Properties.Resources.Str_MAddr ),
             new SteptopTable(0x7B, 0,   0,   3,  0, Properties.Resources.Str_MBaud ),
             new SteptopTable(0x7C, 0,   0,   2,  0, Properties.Resources.Str_MParity ),
             new SteptopTable(0x7D, 0,   1,   2,  1, Properties.Resources.Str_MStopbit ),
             new SteptopTable(0x7E, 0,   0,   1,  0, Properties.Resources.Str_MTerm ),
             new SteptopTable(0x7F, 0,   0, 300,  0, Properties.Resources.Str_MTimeout )}
        };

        /// <summary>
        /// Must equal the length of ModelType and the first dimension of DevTable, which are both
        /// 9.
        /// </summary>
        public int TypeMax = 9;
        /// <summary>
        /// The position in this list is the model index used throughout; the trailing numbers do
        /// not enter the code.
        /// </summary>
        public ModelTypeTable[] ModelType = {
            new ModelTypeTable("MSP10-1x", 0),        //0
            new ModelTypeTable("MSP10-2x", 0),        //1
            new ModelTypeTable("MRP10-1x", 1),        //2
            new ModelTypeTable("PSP10-x (1500N)", 0), //9
            new ModelTypeTable("PSP10-x (3000N)", 0), //10
            new ModelTypeTable("PSP20-x (3000N)", 0), //3
            new ModelTypeTable("PSP20-x (5000N)", 0), //4
            new ModelTypeTable("PRP10-1x", 1),        //7
            new ModelTypeTable("PRP11-1x", 1)         //8
        };

        //as_type define
        public string[] ASTypeStr = new string[] {
            Properties.Resources.Str_LowerSeal,
            Properties.Resources.Str_LowerSealStroke,
            Properties.Resources.Str_UpperSeal,
            Properties.Resources.Str_UpperSealStroke,
            Properties.Resources.Str_LowerUpperSeal
        };
        /// <summary>
        /// Item index of the AS type setting, shown in grid row 9. Its stored value is the position
        /// of the chosen text in ASTypeStr, from 0 to AsTypePattern-1, which matches the 0 to 4
        /// range in DevTable.
        /// </summary>
        public int AsTypeItem = 7;
        public int AsTypePattern = 5;

        //m_input_sel define
        public string[] MInputSelStr = new string[] {
            Properties.Resources.Str_InputAnalog,
            Properties.Resources.Str_InputModbus
        };
        /// <summary>
        /// Item index of the input selection, shown in grid row 13; the value is 0 or 1, the
        /// position in MInputSelStr.
        /// </summary>
        public int MInputSelItem = 11;
        public int MInputSelPattern = 2;

        //m_baud define
        public string[] MBaudStr = new string[] {
            "38400 bps",
            "19200 bps",
            "9600 bps",
            "4800 bps"
        };
        /// <summary>
        /// Item index of the baud setting, shown in grid row 15. Value 0 means 38400 bps and 3
        /// means 4800 bps, matching the 0 to 3 range in DevTable.
        /// </summary>
        public int MBaudItem = 13;
        public int MBaudPattern = 4;

        //m_parity define
        public string[] MParityStr = new string[] {
            Properties.Resources.Str_ParityNone,
            Properties.Resources.Str_ParityOdd,
            Properties.Resources.Str_ParityEven
        };
        /// <summary>
        /// Item index of the parity setting, shown in grid row 16; the value is the position in
        /// MParityStr, from 0 to 2.
        /// </summary>
        public int MParityItem = 14;
        public int MParityPattern = 3;

        //m_term define
        public string[] MTermStr = new string[] {
            "Off",
            "On"
        };
        /// <summary>
        /// Item index of the termination setting, shown in grid row 18; 0 is Off and 1 is On.
        /// </summary>
        public int MTermItem = 16;
        public int MTermPattern = 2;

        /// <summary>
        /// The UI culture of this form. The timer copies it onto its pool thread on every tick, so
        /// resource strings read there match the form's language.
        /// </summary>
        System.Globalization.CultureInfo NowCulture;

        private delegate void Callback1();
        /// <summary>
        /// Grid rows are filled in Form1_Load, not here. SetTimer only wires the handler; the timer
        /// does not run until ComOpen. NowCulture is read after InitializeComponent, so a form
        /// built by comboBox2_SelectedIndexChanged keeps the culture set just before it was
        /// created.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            Combobox1_Init();
            Combobox2_Init();
            SetTimer();
            buttonMonStop.Enabled = false;
            mod = new Modbus(this);
            NowCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Entry 0 is always the prompt text. ComOpen ignores it, because only entries containing
        /// COMn can be opened.
        /// </summary>
        private void Combobox1_Init() {
            comboBox1.Items.Add(Properties.Resources.Str_SelectCOM);
            // Null when no COM device is found, which leaves just the prompt in the list.
            String[] ports = GetDeviceNames();
            NowPorts = ports;
            if (ports != null) {
                foreach (string port in ports) {
                    comboBox1.Items.Add(port);
                }
            }
            comboBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// Called on each click of the port drop-down, so devices plugged in after start-up show
        /// up.
        /// </summary>
        private void Combobox1_Update() {
            String[] ports = GetDeviceNames();
            // GetDeviceNames returns either a new array or null, so the names are compared. The
            // list is rebuilt and reset to the prompt only when a port appears or goes away.
            if ((ports == null) != (NowPorts == null) || (ports != null && !ports.SequenceEqual(NowPorts))) {
                NowPorts = ports;
                comboBox1.Items.Clear();
                comboBox1.Items.Add(Properties.Resources.Str_SelectCOM);
                if (ports != null) {
                    foreach (string port in ports) {
                        comboBox1.Items.Add(port);
                    }
                }
                comboBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Index 0 is a prompt; comboBox2_SelectedIndexChanged acts only on 1 (English) and 2
        /// (Japanese). Setting index 0 here raises that handler too, but it then does nothing.
        /// </summary>
        private void Combobox2_Init() {
            comboBox2.Items.Add(STCFG.Properties.Resources.Str_Language);
            comboBox2.Items.Add(STCFG.Properties.Resources.Str_LangEn);
            comboBox2.Items.Add(STCFG.Properties.Resources.Str_LangJa);
            comboBox2.SelectedIndex = 0;
        }

        //使用可能な通信ポートの取得
        public static String[] GetDeviceNames()
        {
            // Lists the Name of every Plug and Play device from the WMI class Win32_PnPEntity
            // whose name contains COM1 to COM99, giving full names such as "USB Serial Port
            // (COM3)"; ComOpen later cuts out the COMn part.
            ArrayList values = new ArrayList();
            Regex regex = new Regex(@"(COM[1-9][0-9]?)"); //COMx(1-99)
            ManagementClass mc = new ManagementClass("Win32_PnPEntity");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                object o = mo.GetPropertyValue("Name");
                if (o != null)
                {
                    string s = o.ToString();
                    if (regex.IsMatch(s)) {
                        values.Add(s);
                    }
                }
            }
            // Returns null rather than an empty array when nothing matches; otherwise the
            // ArrayList is copied into a string array in enumeration order.
            if (values.Count > 0) {
                var ar = new String[values.Count];
                int i = 0;
                foreach (object value in values) {
                    ar[i++] = value.ToString();
                }
                return ar;
            }
            return null;
        }

        /// <summary>
        /// The 10 ms interval is the unit of every tick count in OnElapsed_TimersTimer: a 60-tick
        /// timeout, a 5-tick quiet gap and a 40-tick poll interval.
        /// </summary>
        private void SetTimer()
        {
            timer.Elapsed += new System.Timers.ElapsedEventHandler(OnElapsed_TimersTimer);
            timer.Interval = 10; // 10ms ごと に 処理
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The settings grid is built before the monitor grid; both need the designer columns
            // that InitializeComponent created.
            dataGridView1_init();
            dataGridView2_init();
        }

        /// <summary>
        /// Builds the settings grid for model 0: row 0 is the model drop-down, row 1 the tag, and
        /// rows 2 to 19 the 18 items with the labels and defaults of DevTable[0, i].
        /// </summary>
        private void dataGridView1_init() {
            dataGridView1.Rows.Add(Properties.Resources.Str_SteptopType);
            dataGridView1.Rows.Add(Properties.Resources.Str_Tag);
            for (int i=0; i<this.ItemMax; i++) {
                dataGridView1.Rows.Add(DevTable[0, i].sItem, DevTable[0, i].dInit);
            }
            // Limits typed text in the value column to 12 characters, the same cap CellValidating
            // checks for the tag.
            DataGridViewTextBoxColumn dt2 = (DataGridViewTextBoxColumn)dataGridView1.Columns[1];
            dt2.MaxInputLength = 12;

            // Numeric rows hold decimals shown with as many decimal places as the item's digit; N1
            // shows the deadband as 0.1.
            for (int i=0; i<this.ItemMax; i++) {
                dataGridView1[1, i+2].ValueType = typeof(decimal);
                //decimal number format
                if (DevTable[0, i].digit == 0) {
                    dataGridView1[1, i+2].Style.Format = "N0";
                }else if (DevTable[0, i].digit == 1) {
                    dataGridView1[1, i+2].Style.Format = "N1";
                }else if (DevTable[0, i].digit == 2) {
                    dataGridView1[1, i+2].Style.Format = "N2";
                }
            }

            // Row 0 becomes a drop-down of every model name. Its text is what each method matches
            // against ModelType to find the model index.
            dataGridView1[1, 0] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 0]).FlatStyle = FlatStyle.Flat;//セルの見栄えを変更
            for (int i=0; i<TypeMax; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 0]).Items.Add(ModelType[i].sModel);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 0]).Value = ModelType[0].sModel;
            //as_type list
            dataGridView1[1, 2+AsTypeItem] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+AsTypeItem]).FlatStyle = FlatStyle.Flat;
            // Items whose values are choices get drop-down cells. get_ival_from_view1 turns the
            // chosen text back into its list index.
            for (int i = 0; i < AsTypePattern; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 2+AsTypeItem]).Items.Add(ASTypeStr[i]);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+AsTypeItem]).Value = ASTypeStr[0];
            dataGridView1[1, 2 + MInputSelItem] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MInputSelItem]).FlatStyle = FlatStyle.Flat;
            for (int i = 0; i < MInputSelPattern; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 2+MInputSelItem]).Items.Add(MInputSelStr[i]);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MInputSelItem]).Value =  MInputSelStr[0];
            dataGridView1[1, 2 + MBaudItem] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MBaudItem]).FlatStyle = FlatStyle.Flat;
            for (int i = 0; i < MBaudPattern; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 2+MBaudItem]).Items.Add(MBaudStr[i]);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MBaudItem]).Value = MBaudStr[0];
            dataGridView1[1, 2 + MParityItem] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MParityItem]).FlatStyle = FlatStyle.Flat;
            for (int i = 0; i < MParityPattern; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 2+MParityItem]).Items.Add(MParityStr[i]);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MParityItem]).Value = MParityStr[0];
            dataGridView1[1, 2 + MTermItem] = new DataGridViewComboBoxCell();
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MTermItem]).FlatStyle = FlatStyle.Flat;
            for (int i = 0; i < MTermPattern; i++) {
                ((DataGridViewComboBoxCell)dataGridView1[1, 2+MTermItem]).Items.Add(MTermStr[i]);
            }
            ((DataGridViewComboBoxCell)dataGridView1[1, 2+MTermItem]).Value = MTermStr[0];

            //ソートモード禁止
            foreach (DataGridViewColumn clm in dataGridView1.Columns) {
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // No cell is selected when the form first shows.
            dataGridView1.CurrentCell = null;
            dataGridView1.Rows[1].DividerHeight = 1;  // Steptop Setting after line add
            dataGridView1.Rows[8].DividerHeight = 1;  // Protocol Setting after line add
            dataGridView1.Rows[12].DividerHeight = 1; // Monitor Setting after line add
        }

        /// <summary>
        /// Counts the decimal places in the value's default text after trailing zeros are cut. 0.25
        /// gives "0.25" and 2; 1.50 gives "1.5" and 1; 20 gives "2" with no point and 0. Cutting
        /// zeros from a whole number does no harm, because no point is left.
        /// </summary>
        private int GetPrecision1(double price) {
            var strPrice = price.ToString().TrimEnd('0');
            int pot = strPrice.IndexOf('.');
            if (pot == -1) {
                return 0;
            }
            return strPrice.Substring(pot+1).Length;
        }
        /// <summary>
        /// Runs before an edited value is committed. Setting e.Cancel together with CancelEdit puts
        /// the old value back and keeps the cell current, while a warning states the limits.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            double dt, mlim, LowerLimit, UpperLimit;

            DataGridView dgv = (DataGridView)sender;
            // Unchanged cells are not checked, so just leaving a cell never raises a warning.
            if (e.RowIndex == dgv.NewRowIndex || !dgv.IsCurrentCellDirty) {
                return;
            }
            int row = e.RowIndex;
            int NewCancel = 0;
            LowerLimit = 0.0;
            UpperLimit = 0.0;
            if (row == 1) {
                // The tag may be empty. Otherwise it must have at most 12 characters, all from
                // space to tilde (the printable ASCII range), so non-ASCII text is refused.
                if (e.FormattedValue.ToString().Length >0 && (e.FormattedValue.ToString().Length >12 || !System.Text.RegularExpressions.Regex.IsMatch(e.FormattedValue.ToString(), @"^[ -~]+$"))) {
                    dgv.CancelEdit();
                    e.Cancel = true;
                    MessageBox.Show(Properties.Resources.Str_Msg14, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            } else {
                // The model index comes from the row-0 text; if it matches no ModelType entry,
                // model 0's table is used.
                int model = 0;
                for (int i=0; i<TypeMax; i++) {
                    if (dataGridView1[1, 0].Value.ToString() == ModelType[i].sModel) {
                        model = i;
                        break;
                    }
                }
                // Drop-down rows can only hold listed choices, so they are accepted as they are.
                if (row == 0 || row == 2+AsTypeItem || row == 2+MInputSelItem || row == 2+MBaudItem || row == 2+MParityItem || row == 2+MTermItem) {
                    NewCancel = 1;
                } else {
                    int fValid = 1;
                    // A value that does not parse, or has too many decimals, leaves both limits at
                    // 0.0; that later selects the decimal-places message instead of the range
                    // message.
                    if (double.TryParse(e.FormattedValue.ToString(), out dt)) {
                        // 0.15 for the deadband (digit 1) has precision 2 and is refused.
                        if (GetPrecision1(dt) > DevTable[model, row-2].digit) {
                            fValid = 0;
                        }
                        if (fValid == 1) {
                            LowerLimit = DevTable[model, row-2].dMin;
                            UpperLimit = DevTable[model, row-2].dMax;
                            // For linear models the upper stop must stay at least 0.01 below the
                            // lower stop, and the other row's current value replaces one bound of
                            // the table range. With the lower stop at 20, 19.99 is accepted and 20
                            // is refused with the range 0 to 19.99.
                            if (ModelType[model].iMotion == 0) {
                                //linear
                                if (row == 2) { //upper steptop
                                    double.TryParse(dataGridView1[1, 3].Value.ToString(), out mlim); //lower steptop
                                    UpperLimit = mlim - 0.01;
                                }else if (row == 3) { //lower steptop
                                    double.TryParse(dataGridView1[1, 2].Value.ToString(), out mlim); //upper steptop
                                    LowerLimit = mlim + 0.01;
                                }
                            }else {
                                //rotary
                                if (row == 2) { //open steptop
                                    // For rotary models the open position must be at least 0.1
                                    // above the close position. With close at 0 and a table range
                                    // of -2 to 92, open must lie from 0.1 to 92.
                                    double.TryParse(dataGridView1[1, 3].Value.ToString(), out mlim); //close steptop
                                    LowerLimit = mlim + 0.1;
                                }
                                else if (row == 3) { //close steptop
                                    double.TryParse(dataGridView1[1, 2].Value.ToString(), out mlim); //open steptop
                                    UpperLimit = mlim - 0.1;
                                }
                            }
                            // Both bounds are inclusive.
                            if (dt >= LowerLimit && dt <= UpperLimit) {
                                NewCancel = 1;
                            }
                        }
                    }
                }
                if (NewCancel == 0) {
                    dgv.CancelEdit();
                    e.Cancel = true;
                    // Both limits still at 0.0 marks a parse or precision failure, so the message
                    // names the allowed decimal places instead of a range.
                    if (LowerLimit == 0.0 && UpperLimit == 0 ) {
                        if (DevTable[model, row-2].digit == 0) {
                            MessageBox.Show(Properties.Resources.Str_Msg15, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else {
                            MessageBox.Show(Properties.Resources.Str_Msg16 + DevTable[model, row-2].digit.ToString() + Properties.Resources.Str_Msg17, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else {
                        MessageBox.Show(Properties.Resources.Str_Msg2 + LowerLimit.ToString() + Properties.Resources.Str_Msg3 + UpperLimit.ToString() + Properties.Resources.Str_Msg4, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// A left click on any drop-down cell enters edit mode at once, so the list can be used
        /// without a separate click to select the cell first.
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            //左クリックかどうかを調べる
            if (e.Button != MouseButtons.Left) {
                return;
            }
            //ヘッダでないかを調べる
            if (e.ColumnIndex < 0 || e.RowIndex < 0) {
                return;
            }
            //DataGridViewComboBoxCellでないかを調べる
            if (dataGridView1[e.ColumnIndex, e.RowIndex].GetType().Equals(typeof(DataGridViewComboBoxCell))) {
                dataGridView1.BeginEdit(false);
            }
        }

        /// <summary>
        /// The editing control now hooked for the model row, or null.
        /// </summary>
        DataGridViewComboBoxEditingControl dataGridViewComboBox;
        /// <summary>
        /// The grid reuses one editing control for all drop-down cells. The model-change handler is
        /// therefore attached only while row 0 is edited, and CellEndEdit removes it; otherwise
        /// picking a baud rate would also run the model reset, and each edit would add another
        /// subscription.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                var dataGridView = (DataGridView)sender;
                if (dataGridView.CurrentCell.RowIndex == 0)
                {
                    dataGridViewComboBox = (DataGridViewComboBoxEditingControl)e.Control;
                    dataGridViewComboBox.SelectedIndexChanged += dataGridViewComboBox_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// Detaches the model handler as soon as any edit ends, so only the row-0 drop-down ever
        /// triggers it.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewComboBox != null)
            {
                dataGridViewComboBox.SelectedIndexChanged -= dataGridViewComboBox_SelectedIndexChanged;
                dataGridViewComboBox = null;
            }
        }

        /// <summary>
        /// Runs each time a different model is picked in row 0 and resets the grid to that model:
        /// it relabels and reformats items 0 to 6, blanks the tag, shows or hides the seal rows and
        /// the AS group, and loads every default value.
        /// </summary>
        private void dataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var dataGridViewComboBox = (DataGridViewComboBoxEditingControl)sender;
            Console.WriteLine(dataGridViewComboBox.SelectedItem);
            int model = 0;
            for (int i=0; i<TypeMax; i++) {
                if (dataGridViewComboBox.SelectedItem.ToString() == ModelType[i].sModel) {
                    model = i;
                    break;
                }
            }
            // Items 0 to 6 are the ones whose labels or decimal places change between models, such
            // as the open and close labels of rotary models.
            for (int i=0; i<=6; i++) {
                dataGridView1[0, i+2].Value = DevTable[model, i].sItem;
                if (DevTable[model, i].digit == 0) {
                    dataGridView1[1, i+2].Style.Format = "N0";
                }else if (DevTable[model, i].digit == 1) {
                    dataGridView1[1, i+2].Style.Format = "N1";
                }else if (DevTable[model, i].digit == 2) {
                    dataGridView1[1, i+2].Style.Format = "N2";
                }
            }
            // The tag becomes a single space, not an empty string.
            dataGridView1[1, 1].Value = " ";
            // Rows 9 to 12 are items 7 to 10 (AS type, both seal amounts and stroke distance),
            // which have no range for rotary models.
            if (ModelType[model].iMotion == 0) {
                //linear
                for (int i=9; i<=12; i++) {
                    dataGridView1.Rows[i].Visible = true;
                }
                groupBox3.Visible = true;

            }else {
                //rotary
                for (int i=9; i<=12; i++) {
                    dataGridView1.Rows[i].Visible = false;
                }
                groupBox3.Visible = false;
            }
            // Drop-down items get their first choice; numeric items get the dInit of the new
            // model.
            for (int i=0; i<this.ItemMax; i++) {
                if (i == AsTypeItem) {
                    dataGridView1[1, i+2].Value = ASTypeStr[0];
                }else if (i == MInputSelItem) {
                    dataGridView1[1, i+2].Value = MInputSelStr[0];
                }else if (i == MBaudItem) {
                    dataGridView1[1, i+2].Value = MBaudStr[0];
                }else if (i == MParityItem) {
                    dataGridView1[1, i+2].Value = MParityStr[0];
                }else if (i == MTermItem) {
                    dataGridView1[1, i+2].Value = MTermStr[0];
                }else {
                    dataGridView1[1, i+2].Value = DevTable[model, i].dInit;
                }
            }
        }

        /// <summary>
        /// Read-only monitor grid: row 0 is the analog input and row 1 the position, both shown
        /// with one decimal and starting at 0.
        /// </summary>
        private void dataGridView2_init() {
            dataGridView2.Rows.Add(Properties.Resources.Str_AnalogInput, 0);
            dataGridView2.Rows.Add(Properties.Resources.Str_Position, 0);
            dataGridView2[1,0].ValueType = typeof(decimal);
            dataGridView2[1,0].Style.Format = "N1";
            dataGridView2[1,1].ValueType = typeof(decimal);
            dataGridView2[1,1].Style.Format = "N1";

            foreach (DataGridViewColumn clm in dataGridView2.Columns) {
                clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dataGridView2.CurrentCell = null;
        }

        /// <summary>
        /// Callable from any thread. Off the UI thread it runs itself again there through Invoke,
        /// unless the form is closing.
        /// </summary>
        private void ComOpen() {
            if (this.InvokeRequired) {
                Callback1 cb = new Callback1(ComOpen);
                if (FormExist) {
                    Invoke(cb);
                }
            } else {
                // Does nothing if the port is already open or the selection holds no COMn, as with
                // the prompt entry. The state the caller set then waits, because only this method
                // starts the timer.
                if (!serialPort1.IsOpen && Regex.IsMatch(comboBox1.Text, @"COM[1-9][0-9]?")) {
                    ButtonInvalid();
                    // Cuts the port name out of the device description: "USB Serial Port (COM12)"
                    // gives COM12.
                    Match m = Regex.Match(comboBox1.Text, @"COM[1-9][0-9]?");
                    serialPort1.PortName = m.Value;
                    // Fixed link settings: 38400 baud, odd parity, 8 data bits and 1 stop bit.
                    serialPort1.BaudRate = 38400;
                    serialPort1.Parity = Parity.Odd;
                    serialPort1.DataBits = 8;
                    serialPort1.StopBits = StopBits.One;
                    serialPort1.ReadTimeout = 500; //カスタムVersionで変更
                    try {
                        serialPort1.Open();
                    }
                    catch (Exception ex) {
                        // When the port cannot be opened, the error text is shown, the controls
                        // are restored and the timer is not started.
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        ButtonValid();
                        return;
                    }
                    // Bytes left over from earlier sessions are dropped before the first query, so
                    // they cannot be joined to its reply.
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Ends a session. It is called from the timer's idle branch once QueryState is qNone, so
        /// it normally marshals itself to the UI thread.
        /// </summary>
        private void ComClose() {
            if (this.InvokeRequired) {
                Callback1 cb = new Callback1(ComClose);
                if (FormExist) {
                    Invoke(cb);
                }
            } else {
                serialPort1.Close();
                // While the diagnostic window is open, the main controls stay disabled.
                if (!DiagWindow) {
                    ButtonValid();
                }
                timer.Stop();
                textBox1.Select(textBox1.Text.Length,0);
                // Clearing the current cells commits any pending edit. set_view_for_type then
                // relabels rows for the model, which an upload may have changed.
                dataGridView1.CurrentCell = null;
                dataGridView2.CurrentCell = null;
                set_view_for_type();
            }
        }

        private delegate void Callback2(bool b);
        /// <summary>
        /// Disables the AS cancel button on the UI thread. The timer thread calls it just before it
        /// shows the message box for code 2 or 3.
        /// </summary>
        private void ASCancelButtonFalse() {
            if (this.InvokeRequired) {
                Callback1 cb = new Callback1(ASCancelButtonFalse);
                if (FormExist) {
                    Invoke(cb);
                }
            } else {
                buttonASCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the AS-running label from the qASStart2 reply until qASCheck reports the run
        /// finished or the qASCancel reply arrives.
        /// </summary>
        private void label1_visible(bool b) {
            if (this.InvokeRequired) {
                Callback2 cb = new Callback2(label1_visible);
                if (FormExist) {
                    Invoke(cb, new object[] { b } );
                }
            } else {
                label1.Visible = b;
            }
        }

        /// <summary>
        /// Copies DiagData1 and DiagData2 into form2 on the UI thread after a diagnostic read or
        /// clear reply.
        /// </summary>
        private void disp_diag_data () {
            if (this.InvokeRequired) {
                Callback1 cb = new Callback1(disp_diag_data);
                if (FormExist) {
                    Invoke(cb);
                }
            } else {
                for (int i=0; i<7; i++) {
                    form2.dataGridView1[1,i].Value = DiagData1[i];
                }
                //グラフ：ヒストグラム
                form2.chart1.Series[0].Points.Clear();
                // The points are cleared first, so each read replaces the ten bars instead of
                // adding to them.
                for(int i = 0; i < 10; i++){
                    form2.chart1.Series[0].Points.AddY(DiagData2[i]);
                }
            }
        }

        /// <summary>
        /// The idle state of the controls: everything is enabled except monitor stop and AS cancel,
        /// which only their start buttons enable.
        /// </summary>
        public void ButtonValid() {
            comboBox1.Enabled = true;
            comboBox2.Enabled = true;
            buttonUpload.Enabled = true;
            buttonDownload.Enabled = true;
            buttonMonStart.Enabled = true;
            buttonMonStop.Enabled = false;
            buttonASStart.Enabled = true;
            buttonASCancel.Enabled = false;
            buttonDiagInfo.Enabled =true;
            buttonSaveFile.Enabled = true;
            buttonOpenFile.Enabled = true;
        }

        /// <summary>
        /// Locks every control during a session, including the port and language drop-downs, so
        /// neither can change while the port is in use.
        /// </summary>
        private void ButtonInvalid() {
            comboBox1.Enabled = false;
            comboBox2.Enabled =false;
            buttonUpload.Enabled = false;
            buttonDownload.Enabled = false;
            buttonMonStart.Enabled = false;
            buttonMonStop.Enabled = false;
            buttonASStart.Enabled = false;
            buttonASCancel.Enabled = false;
            buttonDiagInfo.Enabled = false;
            buttonSaveFile.Enabled = false;
            buttonOpenFile.Enabled = false;
        }

        /// <summary>
        /// Called from the timer with OnCommunication already true. The Command_ method for
        /// QueryState writes its frame into SendData from index 0 and advances SendPtr; then the
        /// two GetCRC bytes are appended and the whole frame is written at once.
        /// </summary>
        private void ModbusQuerySend() {
            byte[] SendData = new Byte[256];
            byte[] CRC = new Byte[2];
            UInt16 SendPtr = 0;

            switch (QueryState) {
            case QueryNo.qUpload1:
                mod.Command_Upload1(ref SendData, ref SendPtr);
                break;
            case QueryNo.qUpload2:
                mod.Command_Upload2(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDownload1:
                mod.Command_Download1(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDownload2:
                mod.Command_Download2(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDownload3:
                mod.Command_Download3(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDownload4:
                mod.Command_Download4(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDownload5:
                mod.Command_Download5(ref SendData, ref SendPtr);
                break;
            case QueryNo.qMonStart:
                mod.Command_MonStart(ref SendData, ref SendPtr);
                break;
            case QueryNo.qASStart1:
                mod.Command_ASStart1(ref SendData, ref SendPtr);
                break;
            case QueryNo.qASStart2:
                mod.Command_ASStart2(ref SendData, ref SendPtr);
                break;
            case QueryNo.qASCheck:
                mod.Command_ASCheck(ref SendData, ref SendPtr);
                break;
            case QueryNo.qASCancel:
                mod.Command_ASCancel(ref SendData, ref SendPtr);
                break;
            case QueryNo.qDiagRead:
                mod.Command_DiagRead(ref SendData, ref SendPtr);
                break;
            case QueryNo.qClearTimeRatio:
                mod.Command_ClearTimeRatio(ref SendData, ref SendPtr);
                break;
            }
            // A 6-byte command thus becomes an 8-byte frame.
            cls1.GetCRC(SendData, SendPtr, ref CRC);
            SendData[SendPtr++] = CRC[0];
            SendData[SendPtr++] = CRC[1];
            serialPort1.Write(SendData, 0, SendPtr);
            // Starts the 60-tick timeout for this frame.
            TimeoutTimer = tick10ms;
        }

        /// <summary>
        /// Runs on the timer thread once a reply has gone quiet. Replies shorter than 4 bytes, or
        /// failing the check, are ignored and QueryState stays as it was; OnCommunication is then
        /// cleared, so the same query is sent again on the next tick.
        /// </summary>
        private void ModbusResponseReceived() {
            if (ReceivePtr >= 4) {
                byte[] crc = new byte[2];
                cls1.GetCRC(ReceiveData, (UInt16)ReceivePtr, ref crc);
                // GetCRC over the whole reply, its own two check bytes included, must give two
                // zero bytes.
                if (crc[0] == 0 && crc[1] == 0) {
                    switch (QueryState) {
                    case QueryNo.qUpload1:
                        // The replies that fill the grids run on the UI thread, which owns them, as
                        // every other control write from this timer thread does.
                        Invoke(new Callback1(mod.Response_Upload1));
                        QueryState = QueryNo.qUpload2;
                        break;
                    case QueryNo.qUpload2:
                        Invoke(new Callback1(mod.Response_Upload2));
                        QueryState =  QueryNo.qNone;
                        break;
                    case QueryNo.qDownload1:
                        // Response_Download1 and Response_Download2 return false to stop the
                        // sequence at qNone; otherwise the next step follows.
                        QueryState = mod.Response_Download1() ? QueryNo.qDownload2 : QueryNo.qNone;
                        break;
                    case QueryNo.qDownload2:
                        QueryState = mod.Response_Download2() ? QueryNo.qDownload3 : QueryNo.qNone;
                        break;
                    case QueryNo.qDownload3:
                        mod.Response_Download3();
                        QueryState = QueryNo.qDownload4;
                        break;
                    case QueryNo.qDownload4:
                        mod.Response_Download4();
                        QueryState =  QueryNo.qDownload5;
                        break;
                    case QueryNo.qDownload5:
                        mod.Response_Download5();
                        QueryState =  QueryNo.qNone;
                        break;
                    case QueryNo.qMonStart:
                        // After a monitor reply the state pauses in qMonWait; the timer starts
                        // qMonStart again after 40 more ticks.
                        Invoke(new Callback1(mod.Response_MonStart));
                        QueryState =  QueryNo.qMonWait;
                        MonTimer = tick10ms;
                        break;
                    case QueryNo.qASStart1:
                        // A false result from Response_ASStart1 ends the run before the second
                        // start frame.
                        QueryState = mod.Response_ASStart1() ? QueryNo.qASStart2 : QueryNo.qNone;
                        break;
                    case QueryNo.qASStart2:
                        mod.Response_ASStart2();
                        QueryState = QueryNo. qASWait;
                        ASTimer = tick10ms;
                        label1_visible(true);
                        break;
                    case QueryNo.qASCheck:
                        // True means the AS run has finished. False pauses in qASWait, and another
                        // check follows 40 ticks later.
                        if (mod.Response_ASCheck()) {
                            QueryState = QueryNo.qNone;
                            label1_visible(false);
                        }
                        else {
                            QueryState = QueryNo. qASWait;
                            ASTimer = tick10ms;
                        }
                        break;
                    case QueryNo.qASCancel:
                        mod.Response_ASCancel();
                        QueryState = QueryNo. qNone;
                        label1_visible(false);
                        break;
                    case QueryNo.qDiagRead:
                        mod.Response_DiagRead();
                        disp_diag_data();
                        QueryState = QueryNo. qNone;
                        break;
                    case QueryNo.qClearTimeRatio:
                        mod.Response_ClearTimeRatio();
                        disp_diag_data();
                        QueryState = QueryNo. qNone;
                        break;
                    // A reply arriving in any other state ends the sequence.
                    default:
                        QueryState =  QueryNo.qNone;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The core of the state machine, run every 10 ms on a pool thread. While a frame is
        /// outstanding it only watches for the timeout or the end of the reply. Otherwise it counts
        /// down a poll pause, sends the frame for the current state, or, when idle, shows any
        /// queued message and closes the port.
        /// </summary>
        private void OnElapsed_TimersTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Pool threads do not take on the form's UI culture, so it is set again on each tick.
            Thread.CurrentThread.CurrentUICulture = NowCulture;
            tick10ms++;
            if (OnCommunication) {
                // More than 60 ticks (about 600 ms) after the send, the timeout message is queued
                // as code 1 and the sequence is dropped; the next tick shows it and closes the
                // port.
                if (tick10ms - TimeoutTimer > 60) { // Timeout 60 x 10ms
                    MessageReq = Properties.Resources.Str_Msg5;
                    MessageReqExist = 1;
                    QueryState = QueryNo.qNone;
                    ReceivePtr = 0;
                    OnReceive = false;
                    OnCommunication = false;
                }
                if (OnReceive) {
                    // A reply counts as complete after more than 5 ticks (about 50 ms) without new
                    // bytes, because RcvTimer is restamped on each chunk.
                    if (tick10ms - RcvTimer > 5) { // Receive Complete 5 x 10ms
                        ModbusResponseReceived();
                        ReceivePtr = 0;
                        OnReceive = false;
                        OnCommunication = false;
                    }
                }
            } else {
                // Pauses are handled only between exchanges, never while a frame is outstanding.
                if (QueryState == QueryNo.qMonWait) {
                    if (MonStopFlg) {
                        QueryState =  QueryNo.qNone;
                        MonStopFlg = false;
                    } else {
                        // With MonTimer stamped at tick 1000, the next monitor query is sent at
                        // tick 1041.
                        if (tick10ms - MonTimer > 40) { // Monitor Interval 40 x 10ms
                            QueryState = QueryNo.qMonStart;
                        }
                        TimeoutTimer = tick10ms;
                    }
                } else if (QueryState == QueryNo.qASWait) {
                    if (ASCancelFlg) {
                        // Cancel is acted on here, between checks, by making qASCancel the next
                        // frame.
                        QueryState = QueryNo.qASCancel;
                        ASCancelFlg = false;
                    } else {
                        if (tick10ms - ASTimer > 40) { // AS check Interval 40 x 10ms
                            QueryState = QueryNo.qASCheck;
                        }
                        TimeoutTimer = tick10ms;
                    }
                } else if (QueryState != QueryNo.qNone) {
                    // If the port was closed under a running sequence, code 1 is queued instead of
                    // a send.
                    if (!serialPort1.IsOpen) {
                        MessageReq = Properties.Resources.Str_Msg6;
                        MessageReqExist = 1;
                        QueryState = QueryNo.qNone;
                    } else {
                        // OnCommunication is set before the send, so the next tick waits for the
                        // reply.
                        OnCommunication = true;
                        ModbusQuerySend();
                    }
                } else {
                    // Idle branch, skipped while a box for code 2 or 3 is still open.
                    if (MessageResultWaiting == 0) {
                        if (MessageReqExist == 1) {// General Errors
                            // The code is cleared before the blocking box, so ticks that fire
                            // while it is open do not show it again.
                            MessageReqExist = 0;
                            MessageBox.Show(MessageReq);
                            ComClose();
                        }
                        else if (MessageReqExist == 2) {// Upload Changed
                            MessageResultWaiting = 1;
                            ASCancelButtonFalse();
                            // MessageBox blocks this pool thread until OK is pressed. The timer
                            // keeps firing on other threads, and MessageResultWaiting keeps them
                            // out of this branch. OK resumes the upload with its second query.
                            if (MessageBox.Show(MessageReq, Properties.Resources.Str_Msg7, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK) {
                                MessageResultWaiting = 0;
                                MessageReqExist = 0;
                                QueryState = QueryNo.qUpload2;
                            }
                        }
                        else if (MessageReqExist == 3) { // AS Check Error
                            MessageResultWaiting = 1;
                            ASCancelButtonFalse();
                            // After OK, the AS run is cancelled on the device.
                            if (MessageBox.Show(MessageReq, Properties.Resources.Str_Msg7, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) {
                                MessageResultWaiting = 0;
                                MessageReqExist = 0;
                                QueryState = QueryNo.qASCancel;
                            }
                        }
                        else {
                            // No message: the sequence finished normally, so the port is closed
                            // and the controls are restored.
                            MessageReqExist = 0;
                            ComClose();
                        }
                    }
                }
            }
        }

        private delegate void myDelegate(byte[] data, int len);
        /// <summary>
        /// Runs on the serial port's own thread. It reads whatever is waiting, which may be only
        /// part of a reply, and hands a copy to UpdateData on the UI thread; Invoke waits until
        /// UpdateData has run.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            myDelegate mydelegate = new myDelegate(UpdateData);
            byte[] data = new byte[256];
            int DataNum = serialPort1.BytesToRead;
            serialPort1.Read(data, 0, DataNum);
            this.Invoke(mydelegate, data, DataNum);
        }

        /// <summary>
        /// Appends one chunk at ReceivePtr and restamps RcvTimer, which restarts the quiet-gap
        /// count.
        /// </summary>
        private void UpdateData(byte[] data, int len)
        {
            OnReceive = true;
            RcvTimer = tick10ms;
            // With 250 bytes held, a 10-byte chunk would reach 260, so everything held is dropped
            // and the chunk is not kept. The partial reply then fails the length or check test.
            if ((ReceivePtr + len) <= 256) {
                Buffer.BlockCopy(data, 0, ReceiveData, ReceivePtr, len);
                ReceivePtr += len;
            }
            else {
                ReceivePtr = 0; // overflow, clear data
            }
        }

        /// <summary>
        /// FormExist goes false first so the Invoke helpers stop marshalling. DoEvents lets pending
        /// work on the UI thread run before the port closes, and Application.Exit also ends forms
        /// hidden by a language switch.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormExist = false;
            Application.DoEvents();
            serialPort1.Close();
            Application.Exit();
        }

        /// <summary>
        /// Converts item i of the grid into the integer the device uses. For drop-down items it is
        /// the index of the chosen text in its list; for numeric items it is the value times 10 to
        /// the power digit. 0.3 with digit 1 gives 3, and 19.99 with digit 2 gives 1999.
        /// Convert.ToInt16 rounds to the nearest integer, so floating error such as 1998.9999 still
        /// yields 1999.
        /// </summary>
        public short get_ival_from_view1(int i) {
            short ival = 0;
            double dt;
            int model = 0;
            for (int j=0; j<TypeMax; j++) {
                if (dataGridView1[1, 0].Value.ToString() == ModelType[j].sModel) {
                    model = j;
                    break;
                }
            }
            if (i == AsTypeItem) {
                // If no text matches, the loop ends with ival equal to the pattern count, one past
                // the last valid index.
                for (ival = 0; ival < AsTypePattern; ival++) {
                    if (dataGridView1[1, i+2].Value.ToString() == ASTypeStr[ival])
                        break;
                }
            }else if (i == MInputSelItem) {
                for (ival = 0; ival < MInputSelPattern; ival++) {
                    if (dataGridView1[1, i+2].Value.ToString() == MInputSelStr[ival])
                        break;
                }
            }else if (i == MBaudItem) {
                for (ival = 0; ival < MBaudPattern; ival++) {
                    if (dataGridView1[1, i+2].Value.ToString() == MBaudStr[ival])
                        break;
                }
            }else if (i == MParityItem) {
                for (ival = 0; ival < MParityPattern; ival++) {
                    if (dataGridView1[1, i+2].Value.ToString() == MParityStr[ival])
                        break;
                }
            }else if (i == MTermItem) {
                for (ival = 0; ival < MTermPattern; ival++) {
                    if (dataGridView1[1, i+2].Value.ToString() == MTermStr[ival])
                        break;
                }
            } else {
                double decimalx = 1;
                if (DevTable[model, i].digit == 1) {
                    decimalx = 10;
                }
                else if (DevTable[model, i].digit == 2 ) {
                    decimalx = 100;
                }
                // An unparsable cell leaves dt at 0 and gives 0. The scale comes from the current
                // model's digit, so the model row must be set before values are read.
                double.TryParse(dataGridView1[1, i+2].Value.ToString(), out dt);
                ival = Convert.ToInt16(dt*decimalx);
            }
            return ival;
        }

        /// <summary>
        /// The reverse of get_ival_from_view1. A drop-down index outside its list leaves the cell
        /// unchanged, and a numeric value is divided by 10 to the power digit: 1999 with digit 2
        /// shows as 19.99.
        /// </summary>
        public void set_ival_to_view1(int i, short ival) {
            double dMod;
            int model = 0;
            for (int j=0; j<TypeMax; j++) {
                if (dataGridView1[1, 0].Value.ToString() == ModelType[j].sModel) {
                    model = j;
                    break;
                }
            }
            if (i == AsTypeItem) {
                if (ival >= 0 && ival < AsTypePattern) {
                    dataGridView1[1, i+2].Value = ASTypeStr[ival];
                }
            }else if (i == MInputSelItem) {
                if (ival >= 0 && ival < MInputSelPattern) {
                    dataGridView1[1, i+2].Value = MInputSelStr[ival];
                }
            }else if (i == MBaudItem) {
                if (ival >= 0 && ival < MBaudPattern) {
                    dataGridView1[1, i+2].Value = MBaudStr[ival];
                }
            }else if (i == MParityItem) {
                if (ival >= 0 && ival < MParityPattern) {
                    dataGridView1[1, i+2].Value = MParityStr[ival];
                }
            }else if (i == MTermItem) {
                if (ival >= 0 && ival < MTermPattern) {
                    dataGridView1[1, i+2].Value = MTermStr[ival];
                }
            }else {
                double decimalx = 1;
                if (DevTable[model, i].digit == 1) {
                    decimalx = 10;
                }
                else if (DevTable[model, i].digit == 2 ) {
                    decimalx = 100;
                }
                dMod = ival;
                dataGridView1[1, i+2].Value = (dMod /decimalx );
            }
        }

        /// <summary>
        /// Applies the model in row 0 to labels, formats and visible rows without touching any
        /// value, unlike the model-change handler. It is used after a session and after a file is
        /// loaded.
        /// </summary>
        public void set_view_for_type() {
            int model = 0;
            for (int i=0; i<TypeMax; i++) {
                if (dataGridView1[1, 0].Value.ToString() == ModelType[i].sModel) {
                    model = i;
                    break;
                }
            }
            for (int i=0; i<=6; i++) {
                dataGridView1[0, i+2].Value = DevTable[model, i].sItem;
                if (DevTable[model, i].digit == 0) {
                    dataGridView1[1, i+2].Style.Format = "N0";
                }else if (DevTable[model, i].digit == 1) {
                    dataGridView1[1, i+2].Style.Format = "N1";
                }else if (DevTable[model, i].digit == 2) {
                    dataGridView1[1, i+2].Style.Format = "N2";
                }
            }
            if (ModelType[model].iMotion == 0) {
                //linear
                for (int i=9; i<=12; i++) {
                    dataGridView1.Rows[i].Visible = true;
                }
                groupBox3.Visible = true;
            }else {
                //rotary
                for (int i=9; i<=12; i++) {
                    dataGridView1.Rows[i].Visible = false;
                }
                groupBox3.Visible = false;
            }
        }

        /// <summary>
        /// The list is refreshed on each click, before it drops down.
        /// </summary>
        private void comboBox1_Click(object sender, EventArgs e) {
            Combobox1_Update();
         }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            // Each action button only sets the first state and opens the port; the timer sends
            // that state's frame on its next tick.
            QueryState = QueryNo.qUpload1;
            ComOpen();
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            QueryState = QueryNo.qDownload1;
            ComOpen();
        }

        private void buttonMonStart_Click(object sender, EventArgs e)
        {
            // MonStopFlg is cleared, so a stop pressed in an earlier session does not end this one
            // at once.
            QueryState = QueryNo.qMonStart;
            MonStopFlg = false;
            ComOpen();
            // Stop is enabled after ComOpen, which has just disabled every button.
            buttonMonStop.Enabled = true;

            //セル編集確定
            dataGridView1.CurrentCell = null;
            dataGridView2.CurrentCell = null;
        }

        private void buttonMonStop_Click(object sender, EventArgs e) {
            // The monitor loop ends at its next pause, which then closes the port.
            MonStopFlg = true;
        }

        private void buttonASStart_Click(object sender, EventArgs e) {
            QueryState = QueryNo.qASStart1;
            // ASCancelFlg is cleared, so an earlier cancel does not end this run at once.
            ASCancelFlg = false;
            ComOpen();
            buttonASCancel.Enabled = true;

            //セル編集確定
            dataGridView1.CurrentCell = null;
            dataGridView2.CurrentCell = null;
        }

        private void buttonASCancel_Click(object sender, EventArgs e) {
            // The run is cancelled at its next pause between checks.
            ASCancelFlg = true;
        }

        private void buttonDiagInfo_Click(object sender, EventArgs e) {
            // Opens a new diagnostic window and keeps the main controls locked through DiagWindow
            // while it is open.
            form2 = new Form2(this);
            form2.Show();
            DiagWindow = true;
            ButtonInvalid();
            QueryState = QueryNo.qDiagRead;
            ComOpen();
        }
        /// <summary>
        /// Public entry point that starts another diagnostic read in the same way as the buttons.
        /// </summary>
        public void form2ButtonReload() {
            QueryState = QueryNo.qDiagRead;
            ComOpen();
        }

        /// <summary>
        /// Public entry point that sends the clear frame; its reply is shown through disp_diag_data
        /// like a read.
        /// </summary>
        public void form2ButtonClearTimeRatio() {
            QueryState = QueryNo.qClearTimeRatio;
            ComOpen();
        }

        /// <summary>
        /// Index 1 picks English and 2 Japanese. A new Form1 is built under the new UI culture, so
        /// its localized resources load in that language, and then this form is hidden; values in
        /// this form's grid are not carried over.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBox2.SelectedIndex>0) {
                String selectedCulture = comboBox2.SelectedIndex == 1? "en":"ja";
                NowCulture = System.Globalization.CultureInfo.GetCultureInfo(selectedCulture);
                Thread.CurrentThread.CurrentUICulture = NowCulture;
                Form1 form =new Form1();
                form.Show();
                this.Hide();
             }
        }

        /// <summary>
        /// Writes a plain text file: the model name, the tag, then one line per item with the
        /// integer from get_ival_from_view1, 20 lines in all.
        /// </summary>
        private void buttonSaveFile_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "STCFG.cfg";
            sfd.AddExtension = true;//"拡張子を自動で付ける"ようにする
            sfd.Filter = "(*.cfg)|*.cfg";
            if (sfd.ShowDialog() == DialogResult.OK) {
                System.IO.Stream stream;
                stream = sfd.OpenFile();
                if (stream != null)
                {
                    short ival;
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(stream);
                    for (int i=0; i<2 ;i++ ) {   //type, tag
                        sw.WriteLine(dataGridView1[1, i].Value);
                    }
                    for (int i=0; i<this.ItemMax; i++) {
                        ival = get_ival_from_view1(i);
                        sw.WriteLine(ival);
                    }
                    sw.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the same 20-line layout. The model line is applied through set_view_for_type
        /// before any value, so the right decimal scaling is used; a missing or non-numeric line
        /// becomes 0.
        /// </summary>
        private void buttonOpenFile_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "(*.cfg)|*.cfg";
            if (ofd.ShowDialog() == DialogResult.OK) {
                System.IO.Stream stream;
                stream = ofd.OpenFile();
                if (stream != null) {
                    string srec;
                    short ival;
                    System.IO.StreamReader sr = new System.IO.StreamReader(stream);
                    for (int i=0; i<2 ;i++ ) {   //type, tag
                        srec = sr.ReadLine();
                        dataGridView1[1, i].Value = srec;
                       }
                    set_view_for_type();
                    for (int i=0; i<this.ItemMax; i++) {
                        srec = sr.ReadLine();
                        Int16.TryParse(srec, out ival);
                        set_ival_to_view1(i, ival);
                    }
                    sr.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Handling this event stops the grid from showing its default error dialog; the value cell
        /// of the failing row is blanked instead.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            dataGridView1[1, e.RowIndex].Value = "";
        }
    }
}
