using System;
using System.Collections.Generic;
using System.IO;
using AnsurESA615Mini.Framework.CustomException;
using AnsurESA615Mini.Framework.Util;

namespace AnsurESA615Mini.Framework.LanguageServer
{
    /// <summary>
    /// Translations of the "NNNNN::English text" keys into the GUI language chosen in the registry
    /// (RegistryConstants). A language's file for this plug-in is "PlugInName_Language.txt" in the
    /// registry's language folder, one "NNNNN::translated text" line per key.
    /// </summary>
    public class LanguageDictionary
    {
        private static readonly LanguageDictionary _instance = new LanguageDictionary();

        private readonly Dictionary<string, string> _dicTranslations = new Dictionary<string, string>();

        public static LanguageDictionary Instance
        {
            get { return _instance; }
        }

        public string PlugInName { get; set; }

        /// <summary>
        /// Loads the selected language's file. English needs no file and throws code 4; a missing
        /// file throws code 101 and a file that can't be read throws code 3, leaving English.
        /// </summary>
        public void LoadDictionaryContent()
        {
            _dicTranslations.Clear();
            string strLanguage = RegistryHelper.GetRegistryValue(RegistryConstants.RegistryParentKey, RegistryConstants.SelectedLanguageKey);
            if (string.IsNullOrEmpty(strLanguage) || string.Equals(strLanguage, "English", StringComparison.OrdinalIgnoreCase))
            {
                throw new FrameWorkException(ErrorCode.IgnoreEnglishFileNotFoundException, "English needs no language file");
            }

            string strFile = Path.Combine(RegistryHelper.GetRegistryValue(RegistryConstants.RegistryParentKey, RegistryConstants.LanguageFileDirectoryPath) ?? string.Empty, PlugInName + "_" + strLanguage + ".txt");
            if (!File.Exists(strFile))
            {
                throw new FrameWorkException(ErrorCode.SelectedLanguageFileNotFound, "The " + strLanguage + " language file " + strFile + " was not found. Do you want to continue in English?");
            }

            try
            {
                foreach (string strLine in File.ReadAllLines(strFile))
                {
                    if (strLine.Trim().Length > 0)
                    {
                        int intSeparator = strLine.IndexOf("::");
                        _dicTranslations.Add(strLine.Substring(0, intSeparator), strLine.Substring(intSeparator + 2));
                    }
                }
            }
            catch (Exception ex)
            {
                _dicTranslations.Clear();
                throw new FrameWorkException(ErrorCode.ErrorWhileLoadingAfterValidation, "Failed to load the language file " + strFile + " (" + ex.Message + "). The texts are shown in English.");
            }
        }

        /// <summary>
        /// The translation of a "NNNNN::English text" key, or its English text when there is
        /// none; text that is not a key comes back as it is.
        /// </summary>
        public string GetLanguageTranslation(string strKey)
        {
            int intSeparator = strKey.IndexOf("::");
            if (intSeparator < 0)
            {
                return strKey;
            }
            string strTranslation;
            if (_dicTranslations.TryGetValue(strKey.Substring(0, intSeparator), out strTranslation))
            {
                return strTranslation;
            }
            return strKey.Substring(intSeparator + 2);
        }
    }
}
