using Microsoft.Win32;

namespace AnsurESA615Mini.Framework.Util
{
    /// <summary>
    /// 註冊表操作客戶端(Registry Helper)
    /// 設置註冊表：以設備的ANSURID和運營商標識鍵名，以封包檔名為值
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// 從註冊表中讀取指定的值
        /// </summary>
        /// <param name="KeyName">註冊表鍵名</param>
        /// <param name="ValueName">待讀值的名稱</param>
        /// <returns></returns>
        public static string GetRegistryValue(string KeyName, string ValueName)
        {
            string strValue = null;

            try
            {
                using (RegistryKey sKey = Registry.LocalMachine.OpenSubKey(KeyName))
                {
                    // A missing subkey or value makes this throw, which is swallowed, so the
                    // method returns null rather than failing.
                    strValue = sKey.GetValue(ValueName).ToString();
                }
            }
            catch
            { }

            return strValue;
        }

        /// <summary>
        /// 寫註冊表
        /// </summary>
        /// <param name="KeyName">註冊表鍵名</param>
        /// <param name="ValueName">待寫值的名稱</param>
        /// <returns></returns>
        public static bool WriteRegistryValue(string ParentKeyName, string KeyName, string ValueName, string strFilename)
        {
            bool bStatus = false;

            try
            {
                // Opening for writing under LocalMachine may throw without elevated rights; any
                // exception leaves the result false.
                using (RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(ParentKeyName, true))
                // A missing subkey is created, and the value is written under it either way.
                using (RegistryKey sKey = parentKey.OpenSubKey(KeyName, true) ?? parentKey.CreateSubKey(KeyName))
                {
                    // ValueName is the registry value name and the file name its data.
                    sKey.SetValue(ValueName, strFilename);

                    bStatus = true;
                }
            }
            catch
            { }

            return bStatus;
        }
    }
}
