/*
 * Maps key codes to display names through one static ordered list, searched by name or by code
 * with linear scans, and offers those names as a fixed drop-down for a property grid. Lookups
 * return the first match, or null or -1 when nothing matches, and a list position can be turned
 * back into a code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace EasyJoy32
{
    /// <summary>
    /// 键盘虚拟码
    /// </summary>
    public class keyID
    {
        /// <summary>
        /// The code byte and the name are set once by the constructor and read only through the
        /// getters.
        /// </summary>
        private byte Hex;
        private String Name;
        public keyID(byte _Hex,String _Name) {
            Hex = _Hex;
            Name = _Name;
        }
        public byte getHex() {
            return Hex;
        }
        public String getName() {
            return Name;
        }
    }

    /// <summary>
    /// 键盘虚拟码列表
    /// </summary>
    public static class KeyList
    {
        public const float keyH = 48f;

        /// <summary>
        /// 参考html esc v4 键盘虚拟码
        /// </summary>
        private static List<keyID> _keyList = new List<keyID>{
            new keyID(0x04, "A"),
            new keyID(0x05, "B"),
            new keyID(0x06, "C"),
            new keyID(0x07, "D"),
            new keyID(0x08, "E"),
            new keyID(0x09, "F"),
            new keyID(0x0A, "G"),
            new keyID(0x0B, "H"),
            new keyID(0x0C, "I"),
            new keyID(0x0D, "J"),
            new keyID(0x0E, "K"),
            new keyID(0x0F, "L"),
            new keyID(0x10, "M"),
            new keyID(0x11, "N"),
            new keyID(0x12, "O"),
            new keyID(0x13, "P"),
            new keyID(0x14, "Q"),
            new keyID(0x15, "R"),
            new keyID(0x16, "S"),
            new keyID(0x17, "T"),
            new keyID(0x18, "U"),
            new keyID(0x19, "V"),
            new keyID(0x1A, "W"),
            new keyID(0x1B, "X"),
            new keyID(0x1C, "Y"),
            new keyID(0x1D, "Z"),

            new keyID(0x1E, "1"),
            new keyID(0x1F, "2"),
            new keyID(0x20, "3"),
            new keyID(0x21, "4"),
            new keyID(0x22, "5"),
            new keyID(0x23, "6"),
            new keyID(0x24, "7"),
            new keyID(0x25, "8"),
            new keyID(0x26, "9"),
            new keyID(0x27, "0"),

            new keyID(0x28, "Enter"),
            new keyID(0x29, "Esc"),
            new keyID(0x2A, "Back"),
            new keyID(0x2B, "Tab"),
            new keyID(0x2C, "Spacebar"),
            new keyID(0x2D, "-"),
            new keyID(0x2E, "="),
            new keyID(0x2F, "["),
            new keyID(0x30, "]"),
            new keyID(0x31, "\\"),

            new keyID(0x33, ";"),
            new keyID(0x34, "'"),
            new keyID(0x35, "`"),
            new keyID(0x36, ","),
            new keyID(0x37, "."),
            new keyID(0x38, "/"),

            new keyID(0x39, "Cap"),

            new keyID(0x3A, "F1"),
            new keyID(0x3B, "F2"),
            new keyID(0x3C, "F3"),
            new keyID(0x3D, "F4"),
            new keyID(0x3E, "F5"),
            new keyID(0x3F, "F6"),
            new keyID(0x40, "F7"),
            new keyID(0x41, "F8"),
            new keyID(0x42, "F9"),
            new keyID(0x43, "F10"),
            new keyID(0x44, "F11"),
            new keyID(0x45, "F12"),

            new keyID(0x46, "Print Screen"),
            new keyID(0x47, "Scroll Lock"),
            new keyID(0x48, "Pause"),
            new keyID(0x49, "Insert"),
            new keyID(0x4A, "Home"),
            new keyID(0x4B, "Page Up"),
            new keyID(0x4C, "Delete"),
            new keyID(0x4D, "End"),
            new keyID(0x4E, "Page Down"),

            new keyID(0x4F, "→"),
            new keyID(0x50, "←"),
            new keyID(0x51, "↓"),
            new keyID(0x52, "↑"),

            new keyID(0x53, "Num Lock"),
            new keyID(0x54, "KP /"),
            new keyID(0x55, "KP *"),
            new keyID(0x56, "KP -"),
            new keyID(0x57, "KP +"),
            new keyID(0x58, "KP Enter"),
            new keyID(0x59, "KP 1"),
            new keyID(0x5A, "KP 2"),
            new keyID(0x5B, "KP 3"),
            new keyID(0x5C, "KP 4"),
            new keyID(0x5D, "KP 5"),
            new keyID(0x5E, "KP 6"),
            new keyID(0x5F, "KP 7"),
            new keyID(0x60, "KP 8"),
            new keyID(0x61, "KP 9"),
            new keyID(0x62, "KP 0"),
            new keyID(0x63, "KP ."),

            new keyID(0xFF,"—"),

        };
        /// <summary>
        /// 方法参数 名称 得到 类实例
        /// </summary>
        /// <param name="name">键名</param>
        /// <returns>类实例</returns>
        public static keyID getKey(String name) {
            // Names are compared with case-sensitive String.Equals, so "a" finds nothing and a
            // null name matches nothing; the first matching entry wins.
            foreach (keyID key in _keyList) {
                if (key.getName().Equals(name)) {
                    return key;
                }
            }
            return null;
        }
        /// <summary>
        /// 方法参数 虚拟码 得到 类实例
        /// </summary>
        /// <param name="_Hex">虚拟码</param>
        /// <returns>类实例</returns>
        public static keyID getKey( byte _Hex) {
            // Returns the first entry with this code, or null when the code is not listed.
            foreach (keyID key in _keyList) {
                if (key.getHex() == _Hex) {
                    return key;
                }
            }
            return null;
        }
        /// <summary>
        /// 方法参数 名称 得到 编号数
        /// </summary>
        /// <param name="name">键名</param>
        /// <returns>int</returns>
        public static int getKeyCount(string name) {
            // The result is the entry's list position, the one getKeyHex turns back into a code:
            // getKeyHex(getKeyCount("Esc")) returns the code stored with "Esc".
            for (int i = 0; i < _keyList.Count; i++) {
                if (_keyList[i].getName().Equals(name)) {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 方法参数 虚拟码 得到 编号数
        /// </summary>
        /// <param name="_Hex">虚拟码</param>
        /// <returns>int</returns>
        public static int getKeyCount(UInt16 _Hex) {
            // The parameter is 16 bits wide while stored codes are bytes, so any value above 255
            // matches nothing and gives -1.
            for (int i = 0; i < _keyList.Count; i++) {
                if (_keyList[i].getHex() == _Hex) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取指定index的虚拟码
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static byte getKeyHex(int index) {
            // An out-of-range index, such as the -1 that getKeyCount returns for a miss, yields
            // 0xFF, the code of the final "—" entry.
            if (index >= 0 && index < _keyList.Count) {
                return _keyList[index].getHex();
            }
            return 0xFF;
        }

        public static List<keyID> getKeyList() {
            // Returns the list itself and not a copy, so a change made by a caller affects every
            // lookup.
            return _keyList;
        }
        public static String[] getKeyStringList() {
            // Names come out in list order, so position i here pairs with getKeyHex(i).
            String[] temp = new string[_keyList.Count];
            for (int i = 0; i < _keyList.Count; i++) {
                temp[i] = _keyList[i].getName();
            }
            return temp;
        }
    }
    /// <summary>
    /// 键值 转换器
    /// 实现基类到类 或从类到基类的 自定义转换。 为此，您实现 System.ComponentModel.TypeConverter。
    ///重写GetStandardValuesExclusive、GetStandardValues 、GetStandardValuesSupported方法，以便在属性网格中调用转换类型为组合框提供控件。
    /// </summary>
    public class keyString : StringConverter
    {
        /// <summary>
        /// Builds the drop-down from the same list, in list order, on every call.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            List<keyID> keyIDs= KeyList.getKeyList();
            String[] names = new string[keyIDs.Count];
            for (int i = 0; i < keyIDs.Count; i++) {
                names[i] = keyIDs[i].getName();
            }
            return new StandardValuesCollection(names);
        }
        /// <summary>
        /// Returning true limits the property to the listed names; free text is not accepted.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return true;
        }
        /// <summary>
        /// Returning true makes the grid offer the names as a drop-down list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
    }

    /// <summary>
    /// 键盘连发
    /// </summary>
    public class keyBoard {

    }
}
