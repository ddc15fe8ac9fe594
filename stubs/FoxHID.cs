// Stand-in for the FoxH.HID library and the EasyJoy32 board behind it. No board is attached
// here, so this plays the board's side of the protocol that HID.cs and Report.getReport define:
// "Joy" sends moving joystick reports, "Hid out" takes commands and "Hid in" returns the answers.
// EASYJOY32_BOARDS sets how many boards are plugged in (default 1, 0 for none).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FoxH.HID
{
    public class HIDInfo
    {
        public int Vid { get; private set; }
        public int Pid { get; private set; }
        public string SerialNumber { get; private set; }
        internal Board Board;

        internal HIDInfo(Board board, string serialNumber)
        {
            Vid = 0x00FF;
            Pid = 0x0142;
            SerialNumber = serialNumber;
            Board = board;
        }
    }

    public static class HIDBrowse
    {
        private static readonly List<Board> boards = new List<Board>();

        public static HIDInfo[] Browse()
        {
            string count = Environment.GetEnvironmentVariable("EASYJOY32_BOARDS");
            int n = string.IsNullOrEmpty(count) ? 1 : int.Parse(count);
            List<HIDInfo> all = new List<HIDInfo>();
            lock (boards) {
                // A board keeps its settings between searches, as a plugged-in board would.
                while (boards.Count < n) {
                    boards.Add(new Board(boards.Count));
                }
                for (int i = 0; i < n; i++) {
                    all.Add(new HIDInfo(boards[i], "Joy"));
                    all.Add(new HIDInfo(boards[i], "Hid in"));
                    all.Add(new HIDInfo(boards[i], "Hid out"));
                }
            }
            return all.ToArray();
        }
    }

    public class HIDDev : IDisposable
    {
        private HIDInfo info;

        public bool Open(HIDInfo _info)
        {
            info = _info;
            return true;
        }

        public void Read(byte[] report)
        {
            Board board = Check();
            if (info.SerialNumber == "Joy") {
                board.ReadJoy(report);
            }
            else if (info.SerialNumber == "Hid in") {
                board.ReadAnswer(report);
            }
        }

        public void Write(byte[] report)
        {
            Board board = Check();
            if (info.SerialNumber == "Hid out") {
                board.Command(report);
            }
        }

        public void Close()
        {
            info = null;
        }

        public void Dispose()
        {
            Close();
        }

        private Board Check()
        {
            HIDInfo i = info;
            if (i == null) {
                throw new IOException("The handle is invalid.");
            }
            return i.Board;
        }
    }

    /// <summary>
    /// The board's settings, kept as the answers that GetInfo sends, so a command only patches
    /// bytes of an answer. Answer codes are the ReportMode positions that HID.OnHidIn switches on.
    /// </summary>
    internal class Board
    {
        const byte Save = 31, GetLicense = 33, GetAxis = 34, GetButton = 35, GetButtonDebounce = 36, GetPulse = 37,
            Licenses = 38, GetMapping = 39, GetKeyBoardSwitch = 40, GetBLM = 41, GetName = 42, GetColorSort = 43, Set = 44;
        const int Length = 35;

        private readonly int number;
        private readonly byte[][] axes = new byte[8][];
        private readonly byte[][] buttons = new byte[128][];
        private readonly byte[] debounce = Answer(GetButtonDebounce, 3);
        private readonly byte[] pulse = Answer(GetPulse, 0, 80, 3, 32, 1, 144, 0, 200);
        private readonly byte[] mapping = Answer(GetMapping, 128, 8, 4, 48, 49, 50, 51, 52, 53, 54, 55);
        private readonly byte[] keyBoard = Answer(GetKeyBoardSwitch, 0);
        private readonly byte[] blm = Answer(GetBLM, 0, 255);
        private readonly byte[] name = Answer(GetName);
        private readonly byte[] colorSort = Answer(GetColorSort, 0);
        private readonly Queue<byte[]> answers = new Queue<byte[]>();
        private DateTime answerDue;

        public Board(int _number)
        {
            number = _number;
            for (byte i = 0; i < axes.Length; i++) {
                // on, filter 5/5/5, mapping, not reversed, min 0, mid 2047, max 4095, dead zones 5/5/3
                axes[i] = Answer(GetAxis, i, 1, 5, 5, 5, i, 0, 0, 0, 0x07, 0xFF, 0x0F, 0xFF, 5, 5, 3, 0);
            }
            for (byte i = 0; i < buttons.Length; i++) {
                // joystick button i, click mode, no colour, no modifiers, key code 0xFF, always lit
                buttons[i] = Answer(GetButton, i, 1, i, 0, 0, 0, 0, 0, 0xFF, 3);
            }
            Encoding.ASCII.GetBytes("EasyJoy32").CopyTo(name, 2);
        }

        private static byte[] Answer(byte code, params byte[] payload)
        {
            byte[] report = new byte[Length];
            report[0] = 2;
            report[1] = code;
            payload.CopyTo(report, 2);
            return report;
        }

        /// <summary>
        /// A joystick report: 8 axes sweeping over 0 to 4095, one button walking along the 128,
        /// and four hats turning through their 8 directions and the centre.
        /// </summary>
        public void ReadJoy(byte[] report)
        {
            Array.Clear(report, 0, report.Length);
            report[0] = 1;
            double t = Environment.TickCount / 1000.0;
            for (int i = 0; i < 8; i++) {
                int value = (int)(2047.5 + 2047.5 * Math.Sin(t * (0.5 + 0.15 * i) + i));
                report[17 + 2 * i] = (byte)value;
                report[18 + 2 * i] = (byte)(value >> 8);
            }
            int button = (int)(t * 4) % 128;
            report[1 + button / 8] = (byte)(1 << (button % 8));
            int step = (int)(t * 2);
            report[33] = (byte)((step % 9) << 4 | (step + 2) % 9);
            report[34] = (byte)((step + 4) % 9 << 4 | (step + 6) % 9);
        }

        public void ReadAnswer(byte[] report)
        {
            lock (answers) {
                Array.Clear(report, 0, report.Length);
                // With nothing queued the report carries no ID, and HID.OnHidIn skips it. Answers
                // come a few milliseconds after the command, as over USB.
                if (answers.Count > 0 && DateTime.UtcNow >= answerDue) {
                    answers.Dequeue().CopyTo(report, 0);
                }
            }
        }

        public void Command(byte[] report)
        {
            lock (answers) {
                answerDue = DateTime.UtcNow.AddMilliseconds(5);
                switch (report[1]) {
                    case 0x01:
                        foreach (byte[] a in axes) answers.Enqueue((byte[])a.Clone());
                        foreach (byte[] b in buttons) answers.Enqueue((byte[])b.Clone());
                        foreach (byte[] a in new byte[][] { debounce, pulse, mapping, keyBoard, blm, name, colorSort }) {
                            answers.Enqueue((byte[])a.Clone());
                        }
                        break;
                    case 0x03:
                        byte[] code = Answer(GetLicense);
                        for (int i = 0; i < 12; i++) {
                            code[2 + i] = (byte)(0x31 * (number + 1) + 0x17 * i);
                        }
                        answers.Enqueue(code);
                        answers.Enqueue(Answer(Licenses, 0, 1, 0, 0));
                        break;
                    case 0x02:
                        // The stand-in never registers: every key is refused.
                        answers.Enqueue(Answer(Licenses, 0, 1, 0, 0));
                        break;
                    case 0x0D:
                        answers.Enqueue(Answer(Save));
                        break;
                    case 0x20:
                        answers.Enqueue(Answer(Set));
                        break;
                    case 0x04: SetIndexed(axes, report, 3, 1); break;
                    case 0x05: SetIndexed(axes, report, 4, 1); break;
                    case 0x06: SetIndexed(axes, report, 5, 1); break;
                    case 0x07: SetIndexed(axes, report, 6, 1); break;
                    case 0x12: SetIndexed(axes, report, 7, 1); break;
                    case 0x13: SetIndexed(axes, report, 8, 1); break;
                    case 0x16: SetIndexed(axes, report, 9, 2); break;
                    case 0x17: SetIndexed(axes, report, 11, 2); break;
                    case 0x18: SetIndexed(axes, report, 13, 2); break;
                    case 0x19: SetIndexed(axes, report, 15, 1); break;
                    case 0x1A: SetIndexed(axes, report, 16, 1); break;
                    case 0x1B: SetIndexed(axes, report, 17, 1); break;
                    case 0x1C: SetIndexed(axes, report, 18, 1); break;
                    case 0x21:
                        if (report[2] < axes.Length) mapping[5 + report[2]] = (byte)(report[3] + 48);
                        break;
                    case 0x08: SetIndexed(buttons, report, 3, 1); break;
                    case 0x0A: SetIndexed(buttons, report, 4, 1); break;
                    case 0x09: SetIndexed(buttons, report, 5, 1); break;
                    case 0x0E: SetIndexed(buttons, report, 6, 3); break;
                    case 0x11: SetIndexed(buttons, report, 9, 2); break;
                    case 0x1F: SetIndexed(buttons, report, 11, 1); break;
                    case 0x0B: Array.Copy(report, 2, debounce, 2, 1); break;
                    case 0x0C: Array.Copy(report, 2, pulse, 2, 8); break;
                    case 0x0F: Array.Copy(report, 2, mapping, 2, 3); break;
                    case 0x10: Array.Copy(report, 2, keyBoard, 2, 1); break;
                    case 0x14: Array.Copy(report, 2, blm, 2, 1); break;
                    case 0x15: Array.Copy(report, 2, blm, 3, 1); break;
                    case 0x1E: Array.Copy(report, 2, colorSort, 2, 1); break;
                    case 0x1D:
                        // The name ends at the '\n' that Report puts after it.
                        Array.Clear(name, 2, 32);
                        for (int i = 2; i < Length - 1 && report[i] != '\n'; i++) name[i] = report[i];
                        break;
                }
            }
        }

        /// <summary>
        /// Copies count bytes from report[3] into the answer of the axis or button in report[2],
        /// at offset.
        /// </summary>
        private static void SetIndexed(byte[][] list, byte[] report, int offset, int count)
        {
            if (report[2] < list.Length) {
                Array.Copy(report, 3, list[report[2]], offset, count);
            }
        }
    }
}
