/*
 * Holds one axis's settings and a sliding window of float samples. The constructor stores the name
 * and mapping, and picks a fixed colour from the mapping index. AddData shifts the window toward
 * index 0 and writes each new sample at index count. GetData reads that newest sample back.
 * GetSourceData copies the count older samples that come before it.
 */
using System;
using SharpDX;

namespace EasyJoy32
{
    // 坐标
    [Serializable]
    public class Axis
    {
        // 定义参数
        public const byte maxAxis = 8;
        public const float tipW = 64.0f;
        public const float tipH = 25.6f;
        // 波形数据
        float[] Data = new float[256];
        // 波形点数值
        private const byte maxCount = 255;
        // Axis颜色 0--9
        public byte R;
        public byte G;
        public byte B;
        public string name;
        // Axis活跃状态 1--开 0--关
        public BOOL On = BOOL.开;
        // 数据个数 0--255
        public byte count = 128;
        // 映射值
        public byte mapping;
        // 自动识别状态
        public AxisAutoType AutoValue;
        // 坐标识别
        public AxisIdentification Identification;
        // 反向状态
        public BOOL reverse = BOOL.关;
        // 原始数据最大个数 0--255
        public byte maxPC = 5;
        // 开始平坦数据个数 0--128
        public byte maxCC = 5;
        // 递增递减数据个数 0--128 
        public byte maxCY = 5;
        // 最小值 0--2047
        public ushort minValue = 2046;
        // 中值点 0--2047
        public ushort midValue = 2047;
        // 最大值 0--2047
        public ushort maxValue = 2048;
        // 最小值死区 0--128
        public byte minDzone = 5;
        // 中值死区 0--128
        public byte midDzone = 5;
        // 最大值死区 0--128
        public byte maxDzone = 3;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_name"></param>
        public Axis(string _name, byte _mapping)
        {
            name = _name;
            mapping = _mapping;
            // 设置Axis颜色
            switch (_mapping)
            {
                // Mapping values 0 through 9 each get a fixed colour. Any other value falls to
                // default and leaves R, G and B at their zero defaults.
                case 0:
                    {
                        R = 0xff;
                        G = 0;
                        B = 0;
                        break;
                    }
                case 1:
                    {
                        R = 0xff;
                        G = 0x99;
                        B = 0;
                        break;
                    }
                case 2:
                    {
                        R = 0xff;
                        G = 0xcc;
                        B = 0;
                        break;
                    }
                case 3:
                    {
                        R = 0xff;
                        G = 0xff;
                        B = 0;
                        break;
                    }
                case 4:
                    {
                        R = 0xcc;
                        G = 0xff;
                        B = 0;
                        break;
                    }
                case 5:
                    {
                        R = 0x33;
                        G = 0xcc;
                        B = 0;
                        break;
                    }
                case 6:
                    {
                        R = 0x66;
                        G = 0xcc;
                        B = 0xcc;
                        break;
                    }
                case 7:
                    {
                        R = 0x00;
                        G = 0x99;
                        B = 0xcc;
                        break;
                    }
                case 8:
                    {
                        R = 0x33;
                        G = 0x00;
                        B = 0xcc;
                        break;
                    }
                case 9:
                    {
                        R = 0x66;
                        G = 0x00;
                        B = 0x66;
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        ///返回自己的颜色
        /// </summary>
        /// <returns></returns>
        public Color GetColor()
        {
            // Builds the colour from the three stored bytes, so a mapping outside 0 to 9 gives
            // zero for all three channels.
            return new Color(R, G, B);
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="data"></param>
        public void AddData(float data)
        {
            // Shifts the window one place toward index 0 and drops Data[0]. The read of Data[i +
            // 1] reaches Data[count], which stays inside the 256-element array because count is a
            // byte and is at most 255.
            for (int i = 0; i < count; i++)
            {
                Data[i] = Data[i + 1];
            }
            // The newest sample always sits at Data[count]. With count 3 and Data starting as [a,
            // b, c, d], AddData(e) gives [b, c, d, e]. With count 0 the loop is skipped and only
            // Data[0] is replaced.
            Data[count] = data;
        }
        /// <summary>
        /// 返回源数据
        /// </summary>
        /// <returns></returns>
        public float[] GetSourceData()
        {
            // Copies only indices 0 to count - 1, so the result leaves out the newest sample; in
            // the example above it is [b, c, d]. A count of 0 returns an empty array. The result
            // is a new array, so callers can change it without touching the window.
            float[] rst = new float[count];
            for (int i = 0; i < count; i++)
            {
                rst[i] = Data[i];
            }
            return rst;
        }
        /// <summary>
        /// 返回当前值
        /// </summary>
        /// <returns></returns>
        public float GetData()
        {
            // Reads the slot that AddData last wrote, e in the example above. Before any AddData
            // call, the array's default of 0 is returned.
            return Data[count];
        }
    }
}
