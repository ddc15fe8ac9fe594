using System;
using System.Text;
using System.Runtime.InteropServices;

namespace EasyJoy32
{
    /// <summary>
    /// Thin wrapper over the Win32 private-profile API, with the section fixed when the object is
    /// built.
    /// </summary>
    public class iniString
    {
        private string Section;
        public iniString(string _section) {
            Section = _section;
        }

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 写入INI文件   
        /// </summary>
        /// <param name="Key">键</param>   
        /// <param name="Value">值</param>
        public void IniWriteValue(string Key, string Value, string path) {
            WritePrivateProfileString(Section, Key, Value, path);
        }
        /// <summary>   
        /// 读出INI文件
        /// </summary>   
        /// <param name="Key">键</param>   
        public string IniReadValue(string Key, string path) {
            // The buffer holds 500 characters including the terminator, so longer values come back
            // cut to 499.
            StringBuilder temp = new StringBuilder(500);
            // A missing key or file yields the "" default.
            GetPrivateProfileString(Section, Key, "", temp, 500, path);
            return temp.ToString();
        }
        /// <summary>
        /// 验证文件是否存在
        /// </summary>
        /// <param name="path">INI文件名</param>
        /// <returns>布尔值</returns>
        public bool ExistINIFile(string path) {
            // The path is appended directly to the current directory, so it needs a leading
            // separator. A missing file gives false and is not created.
            if (!System.IO.File.Exists(System.Environment.CurrentDirectory + path)) {
                return false;
            }
            using (System.IO.FileStream f = System.IO.File.Open(System.Environment.CurrentDirectory + path, System.IO.FileMode.Open)) {
                if (f != null) {
                    return true;
                }
            }
            return false;
        }
    }
}
