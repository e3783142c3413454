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
                RegistryKey rKey = Registry.LocalMachine;
                RegistryKey sKey = rKey.OpenSubKey(KeyName);

                // A missing subkey or value makes this throw, which is swallowed, so the method
                // returns null rather than failing.
                strValue = sKey.GetValue(ValueName).ToString();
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
                RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(ParentKeyName, true);

                // When the subkey is missing it is only created, no value is written, and false is
                // returned; a second call is needed to store the value.
                if (parentKey.OpenSubKey(KeyName) == null)
                {
                    parentKey.CreateSubKey(KeyName);
                }
                else
                {
                    RegistryKey sKey = parentKey.OpenSubKey(KeyName, true);
                    // The file name is used as the registry value name and ValueName as its data.
                    sKey.SetValue(strFilename, ValueName);

                    bStatus = true;
                }
            }
            catch
            { }

            return bStatus;
        }
    }
}
