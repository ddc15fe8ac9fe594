/*
 * Builds outgoing HID reports for the device. A constructor fills only the fields a given
 * ReportMode uses, then getReport lays them into a byte array: first byte HID.reportIDout, second
 * byte a command code chosen by the mode. The constructor and the mode must agree, because
 * getReport reads fields by mode alone and any field left untouched goes out as its initial 0.
 * Modes with no case show a message box and still return the array.
 */
using System;
using System.Windows.Forms;

namespace EasyJoy32
{
    /// <summary>
    /// A plain field holder with no validation. Byte fields are reused across modes, so maxButton,
    /// maxAxis and maxHat also carry the three payload bytes of SetKeyBoard and of the axis Min,
    /// Mid and Max modes.
    /// </summary>
    public class Report
    {      
        /// <summary>
        /// Goes to byte 2 in the per-item modes such as the axis, button, backlight and light link
        /// commands.
        /// </summary>
        public byte index=0;
        /// <summary>
        /// Goes to byte 3 in the per-item modes, or to byte 2 in single-value modes such as
        /// Debounce.
        /// </summary>
        public byte data=0;
        /// <summary>
        /// Sent only for ReportMode.ButtonMode, cast to its enum ordinal, so 连击 goes out as 2;
        /// reordering ButtonMode changes what the device receives.
        /// </summary>
        public ButtonMode mode = 0;
        public int keyCount = 0;
        /// <summary>
        /// Colour bytes for BackLight, sent at bytes 3, 4 and 5 in this fixed R, G, B order
        /// whatever RgbOrder setting is in use.
        /// </summary>
        public byte R = 0;
        public byte G = 0;
        public byte B = 0;
        public byte maxButton = 0;
        public byte maxAxis = 0;
        public byte maxHat = 0;
        /// <summary>
        /// Eight bytes for PulseCount, sent in field order timeH, timeL, lowH, lowL, midH, midL,
        /// highH, highL at bytes 2 to 9; getReport neither splits nor combines them.
        /// </summary>
        public byte timeH = 0;
        public byte timeL = 0;
        public byte lowH = 0;
        public byte lowL = 0;
        public byte midH = 0;
        public byte midL = 0;
        public byte highH = 0;
        public byte highL = 0;

        /// <summary>
        /// Every constructor overwrites this default.
        /// </summary>
        public ReportMode reportMode = ReportMode.ReportTest;
        /// <summary>
        /// Always 32 bytes, so the key constructor holds at most 31 input bytes plus its newline;
        /// LicenseKey sends only key[0..15], while Name sends all 32.
        /// </summary>
        public byte[] key = new byte[32];
        /// <summary>
        /// For command-only modes such as GetInfo, ReportTest, Save and SetOK, which read no
        /// payload fields.
        /// </summary>
        public Report(ReportMode _reportMode)
        {
            reportMode = _reportMode;

        }
        /// <summary>
        /// Matches the modes that send index at byte 2 and data at byte 3, e.g. AxisOn,
        /// ButtonIndex, AxisMapping or LightLink.
        /// </summary>
        public Report(ReportMode _reportMode,byte _index, byte _data)
        {
            reportMode = _reportMode;
            index = _index;
            data = _data;
        }
        /// <summary>
        /// Only for ReportMode.ButtonMode; data stays 0 and is not sent there.
        /// </summary>
        public Report(ReportMode _reportMode, byte _index, ButtonMode _mode)
        {
            reportMode = _reportMode;
            index = _index;
            mode = _mode;
        }
        /// <summary>
        /// Matches the single-byte modes that put data at byte 2: Debounce, KeyBoardOn,
        /// BackLightMode, BlackLightBrightness and ColorOrder.
        /// </summary>
        public Report(ReportMode _reportMode,  byte _data)
        {
            reportMode = _reportMode;

            data = _data;
        }
        public Report(ReportMode _reportMode, byte _timeH,byte _timeL,byte _lowH, byte _lowL, byte _midH, byte _midL, byte _highH, byte _highL)
        {
            reportMode = _reportMode;
            timeH= _timeH;
            timeL = _timeL;
            lowH = _lowH;
            lowL = _lowL;
            midH = _midH;
            midL = _midL;
            highH = _highH;
            highL = _highL;
        }
        /// <summary>
        /// For BackLight; index goes to byte 2, ahead of the three colour bytes.
        /// </summary>
        public Report(ReportMode _reportMode, byte _index, byte _R, byte _G, byte _B)
        {
            reportMode = _reportMode;
            index = _index;
            R = _R;
            G = _G;
            B = _B;
        }
        /// <summary>
        /// Used for HIDInfo, SetKeyBoard, AxisMin, AxisMid and AxisMax, which all send these three
        /// fields at bytes 2 to 4 whatever the field names say.
        /// </summary>
        public Report(ReportMode _reportMode,byte _maxButton,byte _maxAxis,byte _maxHat)
        {
            reportMode = _reportMode;
            maxButton = _maxButton;
            maxAxis = _maxAxis;
            maxHat = _maxHat;
        }
        /// <summary>
        /// For LicenseKey and Name: copies the input into key and writes '\n' (0x0A) right after
        /// it, e.g. a 3-byte input fills key[0..2] and sets key[3] to 0x0A. A null array throws at
        /// the Length check.
        /// </summary>
        public Report(ReportMode _reportMode,byte[] _key)
        {
            reportMode = _reportMode;
            // The strict bound keeps key[_key.Length] inside the 32-byte array: 31 input bytes put
            // the newline at key[31].
            if (_key.Length < 32)
            {
                for (int i = 0; i < _key.Length; i++)
                {

                    key[i] = _key[i];
                }
                key[_key.Length] = Convert.ToByte('\n');
            }
            else
            {
                // With 32 or more bytes, only a blocking message box appears. No exception is
                // thrown, and the object is still built with reportMode set and key left
                // untouched.
                MessageBox.Show("注册码不正确！！！");
            }

        }
        /// <summary>
        /// Allocates a fresh array of HID.reportLength bytes on each call, so any byte a case does
        /// not write is 0. The codes 0x01 to 0x21 are fixed per case and do not follow ReportMode
        /// declaration order; HIDInfo is declared first but sends 0x0F.
        /// </summary>
        public byte[] getReport()
        {
            byte[] report = new byte[HID.reportLength];
            report[0] = HID.reportIDout;
            switch (reportMode)
            {
                case ReportMode.GetInfo:
                    report[1] = 0x01;
                    break;
                // Sends only key bytes 0 to 15, at report bytes 2 to 17. A newline written at
                // key[16] or later is not sent, e.g. a 20-byte key goes out as its first 16 bytes
                // with no terminator.
                case ReportMode.LicenseKey:
                    report[1] = 0x02;
                    report[2] = key[0];
                    report[3] = key[1];
                    report[4] = key[2];
                    report[5] = key[3];
                    report[6] = key[4];
                    report[7] = key[5];
                    report[8] = key[6];
                    report[9] = key[7];
                    report[10] = key[8];
                    report[11] = key[9];
                    report[12] = key[10];
                    report[13] = key[11];
                    report[14] = key[12];
                    report[15] = key[13];
                    report[16] = key[14];
                    report[17] = key[15];
                    break;
                case ReportMode.ReportTest:
                    report[1] = 0x03;
                    break;
                case ReportMode.AxisOn:
                    report[1] = 0x04;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisPC:
                    report[1] = 0x05;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisCC:
                    report[1] = 0x06;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisCY:
                    report[1] = 0x07;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.ButtonOn:
                    report[1] = 0x08;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.ButtonMode:
                    report[1] = 0x09;
                    report[2] = index;
                    report[3] = (byte)mode;
                    break;
                case ReportMode.ButtonIndex:
                    report[1] = 0x0A;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.Debounce:
                    report[1] = 0x0B;
                    report[2] = data;
                    break;
                case ReportMode.PulseCount:
                    report[1] = 0x0C;
                    report[2] = timeH;
                    report[3] = timeL;
                    report[4] = lowH;
                    report[5] = lowL;
                    report[6] = midH;
                    report[7] = midL;
                    report[8] = highH;
                    report[9] = highL;
                    break;
                case ReportMode.Save:
                    report[1] = 0x0D;
                    
                    break;
                case ReportMode.BackLight:
                    report[1] = 0x0E;
                    report[2] = index;
                    report[3] = R;
                    report[4] = G;
                    report[5] = B;
                    break;
                case ReportMode.HIDInfo:
                    report[1] = 0x0F;
                    report[2] = maxButton;
                    report[3] = maxAxis;
                    report[4] = maxHat;
                    break;
                case ReportMode.KeyBoardOn:
                    report[1] = 0x10;
                    report[2] = data;
                    break;
                // Reuses maxButton, maxAxis and maxHat as its three payload bytes, so build it
                // with the three-byte constructor.
                case ReportMode.SetKeyBoard:
                    report[1] = 0x11;
                    report[2] = maxButton;
                    report[3] = maxAxis;
                    report[4] = maxHat;
                    break;
                case ReportMode.AxisMapping:
                    report[1] = 0x12;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisReverse:
                    report[1] = 0x13;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.BackLightMode:
                    report[1] = 0x14;
                    report[2] = data;
                    break;
                case ReportMode.BlackLightBrightness:
                    report[1] = 0x15;
                    report[2] = data;
                    break;
                // AxisMin, AxisMid and AxisMax send the same three fields as HIDInfo and differ
                // only in the command byte: 0x16, 0x17 and 0x18.
                case ReportMode.AxisMin:
                    report[1] = 0x16;
                    report[2] = maxButton;
                    report[3] = maxAxis;
                    report[4] = maxHat;
                    break;
                case ReportMode.AxisMid:
                    report[1] = 0x17;
                    report[2] = maxButton;
                    report[3] = maxAxis;
                    report[4] = maxHat;
                    break;
                case ReportMode.AxisMax:
                    report[1] = 0x18;
                    report[2] = maxButton;
                    report[3] = maxAxis;
                    report[4] = maxHat;
                    break;
                case ReportMode.AxisMinDZone:
                    report[1] = 0x19;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisMidDZone:
                    report[1] = 0x1A;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisMaxDZone:
                    report[1] = 0x1B;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.AxisAutoVlaue:
                    report[1] = 0x1C;
                    report[2] = index;
                    report[3] = data;
                    break;
                // Copies all 32 key bytes to report bytes 2 to 33, so HID.reportLength must be at
                // least 34 or the loop throws IndexOutOfRangeException. Bytes after the newline
                // are sent as whatever key holds.
                case ReportMode.Name:
                    report[1] = 0x1D;
                    for (int i = 0; i < 32; i++)
                    {
                        report[2 + i] = key[i];
                    }

                    break;
                case ReportMode.ColorOrder:
                    report[1] = 0x1E;
                    report[2] = data;
                    break;
                case ReportMode.LightLink:
                    report[1] = 0x1F;
                    report[2] = index;
                    report[3] = data;
                    break;
                case ReportMode.SetOK:
                    report[1] = 0x20;
                    break;
                case ReportMode.AxisIdentification:
                    report[1] = 0x21;
                    report[2] = index;
                    report[3] = data;
                    break;
                // Reached by modes with no case, such as GetLicense, GetAxis and Set. The message
                // box blocks the calling thread until dismissed, then the report is returned with
                // byte 1 still 0.
                default:
                    MessageBox.Show("信息未发出 ： "+ reportMode.ToString());
                    break;
            }
            return report;
        }
    }

}
