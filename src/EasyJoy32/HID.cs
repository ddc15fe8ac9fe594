/*
 * Finds the device's three HID channels, then runs three background polling threads over them.
 * OnJoy decodes live input reports into the shared joy object, OnHidOut sends queued request
 * reports from reportList, and OnHidIn reads reply reports and either stores the settings they
 * carry in joy or raises ReportEvent. Init must run before any other member, since it creates the
 * log that addReport, GetJoy and the threads write to. The threads stay idle until selectedIndex
 * is set in range, which sets devReady. Any thread error closes every channel and raises
 * "ReGetJoy" so the handler can search again.
 */
using System;
using System.Collections.Generic;
using FoxH.HID;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Text;

namespace EasyJoy32
{
    /// <summary>
    /// 监测设备
    /// 接收设备
    /// 回报设备
    /// </summary>
    public static class HID
    {

        /// <summary>
        /// Each thread is a background thread, so it ends with the process; nothing here stops or
        /// joins them.
        /// </summary>
        private static Thread threadJoy = null;
        private static Thread threadIn = null;
        private static Thread threadOut = null;

        public static string messageInfo;
        public static string message;
        /// <summary>
        /// Gate for all three threads: only the selectedIndex setter sets it true, and only with an
        /// in-range index; DisposeJoy or an out-of-range index sets it false.
        /// </summary>
        private static bool devReady = false;

        /// <summary>
        /// Pending output reports, sent one at a time from the head by OnHidOut; the list itself is
        /// also the lock object.
        /// </summary>
        private static List<Report> reportList = new List<Report>();

        /// <summary>
        /// GetJoy fills all three lists from one device search, sorted by serial number; the one
        /// selectedIndex picks a channel from each list, so the same position is used in all three.
        /// </summary>
        public static List<HIDDev> JoyList = new List<HIDDev>();
        public static List<HIDDev> HidInList = new List<HIDDev>();
        public static List<HIDDev> HidOutList = new List<HIDDev>();
        public static Joy joy = new Joy();

        /// <summary>
        /// The first argument is an event name or an error message; only the "Report" and "License"
        /// events fill the four bytes, and every other call passes zeros.
        /// </summary>
        public delegate void ReportEventHandler(string type, byte key1, byte key2, byte key3, byte key4);

        public static event ReportEventHandler ReportEvent;

        public static string LicenseKey;

        /// <summary>
        /// Counter passed with each "Report" event. It cycles 0 to 6 because the post-increment
        /// passes the old value and 7 is reset to 0.
        /// </summary>
        private static byte reportLog = 0;

        /// <summary>
        /// Backing field for selectedIndex; -1 is out of every range, so the threads stay idle
        /// until an index is set.
        /// </summary>
        private static int Index = -1;


        public static int selectedIndex {
            get {
                return Index;
            }
            set {
                try {
                    // The range check uses HidInList only; each thread checks its own list again
                    // before use. A new in-range index queues a GetInfo request so the device's
                    // settings are read back, while setting the same index again only turns
                    // devReady back on, for example after DisposeJoy cleared it.
                    if (value >= 0 && value < HidInList.Count) {
                        if (value != Index) {
                            addReport(new Report(ReportMode.GetInfo));
                        }
                        devReady = true;
                    }
                    else {
                        devReady = false;
                    }
                    // The index is stored even when out of range, so reading selectedIndex can
                    // return a value that no list holds.
                    Index = value;
                }
                catch (Exception ex) {
                    // A failure in the setter shows a message box and is not thrown to the caller.
                    MessageBox.Show(ex.Message + ex.StackTrace);
                }
            }
        }

        #region HID
        /// <summary>
        /// 报告数据大小
        /// </summary>
        public const byte reportIDout = 3;
        /// <summary>
        /// OnHidIn accepts only replies that start with reportIDin; live input reports start with 1
        /// instead (see OnJoy).
        /// </summary>
        public const byte reportIDin = 2;
        /// <summary>
        /// Read buffers have this size: byte 0 is the ID and bytes 1 to 34 carry 16 button bytes, 8
        /// two-byte axes and 2 hat bytes.
        /// </summary>
        public const byte reportLength = 35;

        private static Log log;

        /// <summary>
        /// Sleep in milliseconds before each pass of OnHidOut, OnJoy and OnHidIn respectively.
        /// </summary>
        private const int outTime = 11;
        private const int joyTime = 17;
        private const int inTime = 4;
        #endregion
        #region 初始化
        /// <summary>
        /// 初始化应用
        /// </summary>
        public static void Init(ReportEventHandler re) {
            // The log is created first because addReport, GetJoy and all three threads call addLog
            // on it.
            log = new Log(false);
            log.addLog("Debug is ready !", Color.LightPink);

            // Each call to Init adds the handler again and starts three more threads, so it is
            // meant to run once.
            ReportEvent += re;
            //摇杆输入
            threadJoy = new Thread(OnJoy);
            threadJoy.IsBackground = true;
            threadJoy.Start();
            //报告输出
            threadOut = new Thread(OnHidOut);
            threadOut.IsBackground = true;
            threadOut.Start();
            //报告输入
            threadIn = new Thread(OnHidIn);
            threadIn.IsBackground = true;
            threadIn.Start();

            // The first search runs on the calling thread after the threads start; they skip their
            // passes while devReady is false.
            GetJoy();
        }
        /// <summary>
        /// 请求报告
        /// </summary>
        /// <param name="report">报告</param>
        public static void addReport(Report report) {
            // The list is a FIFO queue. OnHidOut sends the head entry and removes it only after
            // the write returns, holding the list's lock, so an add waits for that send.
            lock (reportList) {
                reportList.Add(report);
            }
            log.addLog("添加报告 : " + report.reportMode.ToString(), Color.LightGreen);
        }
        #endregion
        #region 获取外设
        /// <summary>
        /// 断开设备监测连接
        /// </summary>
        /// <returns></returns>
        public static void DisposeJoy() {
            try {
                // devReady is cleared before any channel is closed, so the threads' next passes
                // skip, and their catch blocks ignore an error thrown by a channel closing under
                // them.
                devReady = false;
                for (int i = 0; i < JoyList.Count; i++) {
                    JoyList[i].Close();
                    JoyList[i].Dispose();
                }
                JoyList.Clear();
                for (int i = 0; i < HidInList.Count; i++) {
                    HidInList[i].Close();
                    HidInList[i].Dispose();
                }
                HidInList.Clear();
                for (int i = 0; i < HidOutList.Count; i++) {
                    HidOutList[i].Close();
                    HidOutList[i].Dispose();
                }
                HidOutList.Clear();
            }
            catch (Exception ex) {
                // An error while closing is logged and ends the loop, so the channels after the
                // failing one stay listed.
                log.addLog(ex.Message + "\n" + ex.StackTrace, Color.Red);
            }
        }

        /// <summary>
        /// 获取设备监测
        /// </summary>
        public static void GetJoy() {
            try {
                // Each search starts from empty lists, so channels from a previous search are
                // closed and never listed twice.
                DisposeJoy();
                HIDInfo[] all = HIDBrowse.Browse();
                foreach (var inf in all) {
                    // Only devices with this vendor and product ID pair are opened; all others are
                    // left untouched.
                    if (inf.Vid == 255 && inf.Pid == 322) {
                        HIDDev device = new HIDDev();
                        if (device.Open(inf)) {
                            // The serial number string decides which list a channel joins. A
                            // device that opens with any other serial is closed at once, and one
                            // that fails to open is only disposed.
                            switch (inf.SerialNumber) {
                                case "Joy":
                                    JoyList.Add(device);
                                    break;
                                case "Hid in":
                                    HidInList.Add(device);
                                    break;
                                case "Hid out":
                                    HidOutList.Add(device);
                                    break;
                                default:
                                    log.addLog("未知的设备序列号 ： " + inf.SerialNumber, Color.Red);
                                    device.Close();
                                    device.Dispose();
                                    break;
                            }
                        }
                        else {
                            device.Dispose();
                        }
                    }
                }
                // The device counts as connected only when every list holds at least one channel
                // and all three counts are equal. Then the old queue is dropped and a fresh
                // GetInfo request is queued; the lock is reentrant for the same thread, so
                // addReport taking it again does not block.
                if (JoyList.Count > 0 && JoyList.Count == HidInList.Count && JoyList.Count == HidOutList.Count) {
                    lock (reportList) {
                        reportList.Clear();
                        addReport(new Report(ReportMode.GetInfo));
                    }
                    log.addLog("O=O EasyJoy32 已连接", Color.LightGreen);
                }
                // "HIDCount" is raised after every search that does not throw, connected or not,
                // so the handler can set selectedIndex, which is what turns devReady on.
                ReportEvent.Invoke("HIDCount", 0,0,0,0);
            }
            catch (Exception e) {
                // On a failed search every channel found so far is closed, then the error message
                // and "ReGetJoy" are raised.
                DisposeJoy();
                messageInfo = "xXx EasyJoy32 搜索失败 : " + e.Message;
                log.addLog(messageInfo, Color.Red);
                ReportEvent.Invoke(messageInfo, 0, 0, 0, 0);
                ReportEvent.Invoke("ReGetJoy", 0, 0, 0, 0);
            } 
        }
        #endregion
        #region 收发数据

        #region Set
        /// <summary>
        /// 监测设备输入的线程
        /// </summary>
        private static void OnJoy() {
            while (true) {
                Thread.Sleep(joyTime);
                try {
                    // Each pass reads one report from the selected Joy channel. It is skipped when
                    // not ready or when the index falls outside JoyList.
                    if (!devReady || selectedIndex < 0 || selectedIndex >= JoyList.Count) continue;
                    byte[] report = new byte[reportLength];
                    JoyList[selectedIndex].Read(report);
                    // Reports whose first byte is not 1 are dropped without decoding.
                    if (report[0] != 1) continue;
                    //普通键摇杆按钮数据
                    joy.axisList[0].AddData((report[18] << 8) + report[17]);
                    joy.axisList[1].AddData((report[20] << 8) + report[19]);
                    joy.axisList[2].AddData((report[22] << 8) + report[21]);
                    joy.axisList[3].AddData((report[24] << 8) + report[23]);
                    joy.axisList[4].AddData((report[26] << 8) + report[25]);
                    joy.axisList[5].AddData((report[28] << 8) + report[27]);
                    joy.axisList[6].AddData((report[30] << 8) + report[29]);
                    joy.axisList[7].AddData((report[32] << 8) + report[31]);
                    // Buttons are one bit each in bytes 1 to 16, eight per byte, lowest bit first:
                    // button 10 is bit 2 of report[2].
                    for (int b = 0; b < Joy.maxButton; b++) {
                        //report第几个byte
                        int a = b / 8;
                        //右移几位
                        int c = b % 8;
                        joy.buttonList[b].State = 0;
                        // State is cleared first and set to 1 only when its bit is set, so every
                        // button is rewritten on each report.
                        if ((report[1 + a] & (1 << c)) == (1 << c)) {
                            joy.buttonList[b].State = 1;
                        }
                    }
                    // Bytes 33 and 34 hold two hats each, high nibble first: 0x3A gives hat 0
                    // state 3 and hat 1 state 10.
                    joy.hatList[0].State = (byte)(report[33] >> 4);
                    // Setting the top four bits and then subtracting 0xF0 leaves only the low
                    // nibble: 0x3A becomes 0xFA, then 0x0A.
                    joy.hatList[1].State = (byte)((report[33] | 0xF0) - 0xF0);
                    joy.hatList[2].State = (byte)(report[34] >> 4);
                    joy.hatList[3].State = (byte)((report[34] | 0xF0) - 0xF0);
                }
                catch (Exception e) {
                    // Any read error closes every channel, and devReady stays false until a new
                    // search succeeds. An error met once devReady is already false comes from
                    // channels that another thread or a search is closing, so it is left to that.
                    if (!devReady) continue;
                    DisposeJoy();
                    message = "EasyJoy32 OnJoy ERROR : " + e.Message;
                    log.addLog("X=X" + message, Color.Red);
                    ReportEvent.Invoke(message, 0, 0, 0, 0);
                    ReportEvent.Invoke("ReGetJoy", 0, 0, 0, 0);
                }
            }
        }
        /// <summary>
        /// 发送报告
        /// </summary>
        private static void OnHidOut() {
            while (true) {
                Thread.Sleep(outTime);
                try {
                    // A pass is skipped while not ready, when there is no valid output channel, or
                    // when the queue is empty.
                    if (!devReady || selectedIndex < 0 || selectedIndex >= HidOutList.Count || reportList.Count <= 0) continue;
                    // RemoveAt runs only after Write returns. If Write throws, the report stays at
                    // the head of the queue. The lock keeps addReport and GetJoy off the queue
                    // meanwhile.
                    byte[] report;
                    lock (reportList) {
                        report = reportList[0].getReport();
                        HidOutList[selectedIndex].Write(report);
                        reportList.RemoveAt(0);
                    }
                    
                    string s = "";
                    // Each sent report is logged as comma-separated two-digit hex bytes.
                    for (int i = 0; i < report.Length; i++) s += report[i].ToString("X2") + ", ";
                    log.addLog("<<<EasyJoy32 发送 : " + s, Color.LightGreen);
                    // Handlers get the cycling counter in key1 with each sent report.
                    ReportEvent.Invoke("Report", reportLog++, 0, 0, 0);
                    if (reportLog > 6) reportLog = 0;
                }
                catch (Exception e) {
                    if (!devReady) continue;
                    DisposeJoy();
                    message = "EasyJoy32 OnHidOut ERROR : " + e.Message;
                    log.addLog("X=X" + message, Color.Red);
                    ReportEvent.Invoke(message, 0, 0, 0, 0);
                    ReportEvent.Invoke("ReGetJoy", 0, 0, 0, 0);
                }
            }
        }
        #endregion
        #region Get
        /// <summary>
        /// 接收报告
        /// </summary>
        private static void OnHidIn() {
            while (true) {
                Thread.Sleep(inTime);
                try {
                    if (!devReady || selectedIndex < 0 || selectedIndex >= HidInList.Count) continue;
                    byte[] report = new byte[reportLength];
                    HidInList[selectedIndex].Read(report);
                    // Replies that do not start with reportIDin are dropped. Byte 1 then names the
                    // ReportMode that the reply answers, and its payload starts at byte 2.
                    if (report[0] != reportIDin) continue;
                    switch (report[1]) {
                        case (byte)ReportMode.GetLicense:
                            // The twelve bytes at 2 to 13 become three groups of eight hex digits
                            // joined by " - ", the layout of the machine code box in the
                            // LicenseKey form.
                            LicenseKey = report[2].ToString("X2") + report[3].ToString("X2") + report[4].ToString("X2") + report[5].ToString("X2") + " - " +
                                report[6].ToString("X2") + report[7].ToString("X2") + report[8].ToString("X2") + report[9].ToString("X2") + " - " +
                                report[10].ToString("X2") + report[11].ToString("X2") + report[12].ToString("X2") + report[13].ToString("X2");
                            break;
                        case (byte)ReportMode.GetAxis:
                            // Byte 2 names the axis, and an index at or past the axis count leaves
                            // joy unchanged. Unlike live input, the three range values are
                            // big-endian: bytes 9=0x12 and 10=0x34 give minValue 0x1234.
                            if (report[2] >= 0 && report[2] < joy.axisList.Count) {
                                joy.axisList[report[2]].On = report[3] == 0 ? BOOL.关 : BOOL.开;
                                joy.axisList[report[2]].maxPC = report[4];
                                joy.axisList[report[2]].maxCC = report[5];
                                joy.axisList[report[2]].maxCY = report[6];
                                joy.axisList[report[2]].mapping = report[7];
                                joy.axisList[report[2]].reverse = report[8] == 0 ? BOOL.关 : BOOL.开;
                                joy.axisList[report[2]].minValue = (ushort)((report[9] << 8) + report[10]);
                                joy.axisList[report[2]].midValue = (ushort)((report[11] << 8) + report[12]);
                                joy.axisList[report[2]].maxValue = (ushort)((report[13] << 8) + report[14]);
                                joy.axisList[report[2]].minDzone = report[15];
                                joy.axisList[report[2]].midDzone = report[16];
                                joy.axisList[report[2]].maxDzone = report[17];
                                joy.axisList[report[2]].AutoValue = (AxisAutoType)(report[18]);
                            }
                            break;
                        case (byte)ReportMode.GetButton:
                            // Byte 2 names the button, and an index past the list is ignored; the
                            // following bytes map field by field, cast to their enum types.
                            if (report[2] >= 0 && report[2] < joy.buttonList.Count) {
                                joy.buttonList[report[2]].On = (ButtonType)report[3];
                                joy.buttonList[report[2]].Count = report[4];
                                joy.buttonList[report[2]].Mode = (ButtonMode)report[5];
                                joy.buttonList[report[2]].R = report[6];
                                joy.buttonList[report[2]].G = report[7];
                                joy.buttonList[report[2]].B = report[8];
                                joy.buttonList[report[2]].fun = report[9];
                                joy.buttonList[report[2]].code = report[10];
                                joy.buttonList[report[2]].lightLink = (LightLinkType)report[11];
                            }
                            break;
                        case (byte)ReportMode.GetButtonDebounce:
                            joy.buttonDebounce = report[2];
                            break;
                        case (byte)ReportMode.GetPulse:
                            // The four pulse values are big-endian byte pairs at bytes 2 to 9.
                            joy.PulseTime = (ushort)((report[2] << 8) + report[3]);
                            joy.PulseLow = (ushort)((report[4] << 8) + report[5]);
                            joy.PulseMid = (ushort)((report[6] << 8) + report[7]);
                            joy.PulseHigh = (ushort)((report[8] << 8) + report[9]);
                            break;
                        case (byte)ReportMode.Licenses:
                            // License and Save replies change nothing in joy; they are only passed
                            // on as events, and License carries its four payload bytes.
                            ReportEvent.Invoke("License", report[2], report[3], report[4], report[5]);
                            break;
                        case (byte)ReportMode.Save:
                            ReportEvent.Invoke("Save", 0, 0, 0, 0);
                            break;
                        case (byte)ReportMode.GetMapping:
                            joy.currentButton = report[2];
                            joy.currentAxis = report[3];
                            joy.currentHat = report[4];
                            // Bytes 5 to 12 give one identification per axis; each byte minus 48
                            // is cast to AxisIdentification, so 48 gives enum value 0 and 50 gives
                            // 2.
                            joy.axisList[0].Identification = (AxisIdentification)(report[5] - 48);
                            joy.axisList[1].Identification = (AxisIdentification)(report[6] - 48);
                            joy.axisList[2].Identification = (AxisIdentification)(report[7] - 48);
                            joy.axisList[3].Identification = (AxisIdentification)(report[8] - 48);
                            joy.axisList[4].Identification = (AxisIdentification)(report[9] - 48);
                            joy.axisList[5].Identification = (AxisIdentification)(report[10] - 48);
                            joy.axisList[6].Identification = (AxisIdentification)(report[11] - 48);
                            joy.axisList[7].Identification = (AxisIdentification)(report[12] - 48);
                            break;
                        case (byte)ReportMode.GetKeyBoardSwitch:
                            joy.KeyBoardSwitch = report[2] == 0 ? BOOL.关 : BOOL.开;
                            break;
                        case (byte)ReportMode.GetBLM:
                            joy.BLM = (BackLightMode)report[2];
                            joy.BackLightBrightness = report[3];
                            break;
                        case (byte)ReportMode.GetName:
                            // The name takes the 32 bytes at 2 to 33, the rest of the 35-byte
                            // report. It is decoded with the system ANSI code page, and the zero
                            // bytes that pad it are cut, so that it fits a Name report again.
                            byte[] temp = new byte[32];
                            for (int a = 0; a < 32; a++) {
                                temp[a] = report[2 + a];
                            }
                            joy.name = Encoding.Default.GetString(temp).TrimEnd('\0');
                            break;
                        case (byte)ReportMode.GetColorSort:
                            joy.ColorOrder = (RgbOrder)report[2];
                            break;
                        case (byte)ReportMode.Set:
                            ReportEvent.Invoke("Set", 0, 0, 0, 0);
                            break;
                        default:
                            // An unknown mode shows a message box from this background thread, and
                            // the reply is still logged below.
                            MessageBox.Show("信息未处理 ： " + report[1].ToString());
                            break;
                    }
                    // Every accepted reply is logged as hex, whichever case handled it.
                    string s = "";
                    for (int i = 0; i < report.Length; i++) s += report[i].ToString("X2") + ", ";
                    log.addLog(">>>EasyJoy32 Hid 接收 : " + s, Color.LightGreen);

                }
                catch (Exception e) {
                    if (!devReady) continue;
                    DisposeJoy();
                    message = "EasyJoy32 OnHidIn ERROR : " + e.Message;
                    log.addLog("X=X" + message, Color.Red);
                    ReportEvent.Invoke(message, 0, 0, 0, 0);
                    ReportEvent.Invoke("ReGetJoy", 0, 0, 0, 0);
                }
            }
            
        }
        #endregion

        #endregion
    }
}
