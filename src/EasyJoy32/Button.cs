/*
 * Holds the settings of one button, including eight on/off flags for the left and right Ctrl,
 * Shift, Alt and Win keys. The fun property packs those flags into one byte on read, through
 * GetFunction, and unpacks a byte back into them on write. A value set through fun therefore reads
 * back unchanged.
 */
using System;
using SharpDX;
using SharpDX.Direct2D1;

namespace EasyJoy32
{
    // 按键操作
    [Serializable]
    public class Button
    {
        public const float H = 36.0f;
        public const float W = 36.0f;
        public const int ColCount = 18;
        public string name;
        public byte State = 0;
        public byte Count;
        public byte R;
        public byte G;
        public byte B;
        // 全屏键盘激活
        public BOOL KeyBoardOn = BOOL.关;
        // 左ctrl功能状态
        public BOOL L_Ctrl = BOOL.关;
        // 左shift功能状态
        public BOOL L_Shift = BOOL.关;
        // 左alt功能状态
        public BOOL L_Alt = BOOL.关;
        // 左win功能状态
        public BOOL L_Win = BOOL.关;
        // 右ctrl功能状态
        public BOOL R_Ctrl = BOOL.关;
        // 右shift功能状态
        public BOOL R_Shift = BOOL.关;
        // 右alt功能状态
        public BOOL R_Alt = BOOL.关;
        // 右win功能状态
        public BOOL R_Win = BOOL.关;
        // 手柄按键激活
        public ButtonType On = ButtonType.手柄;
        // 按键模式
        public ButtonMode Mode;
        // 按键联动类型
        public LightLinkType lightLink = LightLinkType.常亮;
        public byte code = 0xff;
        public byte fun
        {
            set
            {
                // Each bit maps to one flag: bits 0 to 3 are left Ctrl, Shift, Alt and Win, and
                // bits 4 to 7 are the right ones. Every flag is overwritten, so setting 0 turns
                // all eight off. For example, 0x21 turns on L_Ctrl and R_Shift and clears the
                // rest.
                L_Ctrl = (value & 0x1) == 0x1 ? BOOL.开 : BOOL.关;
                L_Shift = (value & 0x2) == 0x2 ? BOOL.开 : BOOL.关;
                L_Alt = (value & 0x4) == 0x4 ? BOOL.开 : BOOL.关;
                L_Win = (value & 0x8) == 0x8 ? BOOL.开 : BOOL.关;
                R_Ctrl = (value & 0x10) == 0x10 ? BOOL.开 : BOOL.关;
                R_Shift = (value & 0x20) == 0x20 ? BOOL.开 : BOOL.关;
                R_Alt = (value & 0x40) == 0x40 ? BOOL.开 : BOOL.关;
                R_Win = (value & 0x80) == 0x80 ? BOOL.开 : BOOL.关;
            }
            get
            {
                // The getter keeps no stored byte and rebuilds one from the current flags, so
                // flags changed directly on the fields show up here.
                return GetFunction();
            }
        }
        // 构造函数
        public Button(string _name,byte count)
        {
            name = _name;
            Count = count;
        }
        // 功能键处理
        byte GetFunction()
        {
            // Starts from zero and ORs in one bit for each flag that is on, the reverse of the fun
            // setter. With L_Ctrl and R_Shift on, the result is 0x01 | 0x20 = 0x21.
            byte rst = 0;
            if(L_Ctrl == BOOL.开)
            {
                rst |= 0x01;
            }
            if(L_Shift == BOOL.开)
            {
                rst |= 0x02;
            }
            if(L_Alt == BOOL.开)
            {
                rst |= 0x04;
            }
            if(L_Win == BOOL.开)
            {
                rst |= 0x08;
            }
            if(R_Ctrl == BOOL.开)
            {
                rst |= 0x10;
            }
            if(R_Shift == BOOL.开)
            {
                rst |= 0x20;
            }
            if(R_Alt == BOOL.开)
            {
                rst |= 0x40;
            }
            if(R_Win == BOOL.开)
            {
                rst |= 0x80;
            }
            return rst;
        }
    }
}
