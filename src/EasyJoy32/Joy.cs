/*
 * Holds the device model that HID's threads fill: fixed-size lists of 8 axes, 128 buttons and 4
 * hats, built once in the constructor, plus device-wide settings whose defaults stand until the
 * matching reply arrives. It also computes screen rectangles that place the axis rows above a grid
 * of buttons.
 */
using SharpDX;
using System;
using System.Collections.Generic;

namespace EasyJoy32
{
    [Serializable]
    public class Joy
    {
        /// <summary>
        /// maxButton matches the 16 button bytes of eight bits each in a live input report.
        /// </summary>
        public const byte maxAxis = 8, maxButton = 8 * 16, maxHat = 4;

        public List<Axis> axisList { get; private set; }

        public List<Button> buttonList { get; private set; }

        public List<Hat> hatList { get; private set; }

        public String name = "EasyJoy32";

        public byte buttonDebounce = 3;

        public ushort PulseTime = 80;

        public ushort PulseLow = 800;

        public ushort PulseMid = 400;

        public ushort PulseHigh = 200;

        public BOOL KeyBoardSwitch;

        public BackLightMode BLM;

        public byte BackLightBrightness = 255;

        public RgbOrder ColorOrder;

        /// <summary>
        /// Each current index starts one past the last valid index of its list and keeps that value
        /// until a GetMapping reply sets it.
        /// </summary>
        public byte currentButton = maxButton;

        public byte currentAxis = maxAxis;

        public byte currentHat = maxHat;

        public Joy() {
            axisList = new List<Axis>();
            for (byte i = 0; i < maxAxis; i++) {
                axisList.Add(new Axis("Axis " + i, i));
            }
            buttonList = new List<Button>();
            for (byte i = 0; i < maxButton; i++) {
                buttonList.Add(new Button("Btn " + i, i));
            }
            hatList = new List<Hat>();
            for (byte i = 0; i < maxHat; i++) {
                hatList.Add(new Hat("Hat " + i));
            }
        }
        /// <summary>
        /// 添加轴
        /// </summary>
        /// <param name="index">添加到的轴的索引</param>
        /// <param name="data">数据</param>
        public void AddData(int index, float data) {
            // An out-of-range index is ignored and nothing is thrown.
            if (index >= 0 && index < maxAxis) {
                axisList[index].AddData(data);
            }
        }
        /// <summary>
        /// 获取指定按钮的范围
        /// </summary>
        /// <param name="start"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public Rectangle GetButtonRect(System.Drawing.Point start, int index) {
            float x = start.X;
            // Buttons start below all the axis rows plus a 30-pixel gap. The index fills rows of
            // Button.ColCount columns from left to right, and each cell is 32 by 32, inset by 2.
            float y = start.Y + maxAxis * Axis.tipH + 30;
            int row = index / Button.ColCount;
            int column = index % Button.ColCount;

            return new Rectangle((int)(x + column * Button.W + 2), (int)(y + row * Button.H + 2), 32, 32);
        }
        /// <summary>
        /// 获取指定轴的范围
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Rectangle GetAxisRect(System.Drawing.Point start, int index) {
            float x = start.X;
            float y = start.Y;
            // Axis rows stack downward from start, one per Axis.tipH, and each rectangle is 60 by
            // 21, inset by 2.
            return new Rectangle((int)(x) + 2, (int)(y + index * Axis.tipH + 2), 60, 21);
        }
    }
}
