/*
 * Checks three start-up paths of the plug-in: starting the program twice, loading a language file,
 * and writing registry values. Each test sets machine-wide registry values before the code under
 * test reads them, and clears them again in a finally block so later tests start from the same
 * state. LoadLanguage is the shared step for the language tests. It puts a German file in a temp
 * folder, points the registry at it, loads the dictionary, and turns success or failure into one
 * integer code.
 */
using System;
using System.IO;
using AnsurESA615Mini.Framework.CustomException;
using AnsurESA615Mini.Framework.LanguageServer;
using AnsurESA615Mini.Framework.Util;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class StartPathTests
    {
        [Fact]
        public void StartReadsTheHostVersionAndRefusesASecondCopy()
        {
            string strLog = Path.Combine(TestPlugIn.ProgramFolder, "ESA615MiniDataLog.txt");
            // Deleting the log first means the header check below can only pass on a log written
            // by this run. File.Delete does not throw when the file is absent.
            File.Delete(strLog);
            // Set before Start so the started program sees it at launch, and cleared in the
            // finally block below.
            TestPlugIn.SetMachineValue(@"Software\Selmetra\Ansur", "ESA615MonitorData", "1");
            using (var first = TestPlugIn.Start())
            {
                try
                {
                    // The log header carries the version of the host stand-in two folders up.
                    Assert.True(TestPlugIn.WaitFor(() => File.Exists(strLog) && File.ReadAllText(strLog).Contains("Ansur Executive version- 3.2.4"), 60));
                    // A second copy started while the first is running must quit by itself within
                    // 30 seconds. The first copy must still be running afterwards.
                    using (var second = TestPlugIn.Start())
                    {
                        Assert.True(second.WaitForExit(30000));
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // Runs even when an assertion fails, so the started program never outlives the
                    // test.
                    first.Kill();
                    TestPlugIn.SetMachineValue(@"Software\Selmetra\Ansur", "ESA615MonitorData", null);
                }
            }
        }

        /// <summary>
        /// Returns 0 when loading succeeds, or the ExceptionCode of the FrameWorkException it
        /// throws. The file on disk is always the German one, whatever language is passed, so
        /// asking for "English" finds no English file.
        /// </summary>
        private static int LoadLanguage(string language, string fileText)
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "esa615-languages");
            Directory.CreateDirectory(strFolder);
            // Removed on every call, so a null fileText really leaves no file behind from an
            // earlier call.
            File.Delete(Path.Combine(strFolder, "ESA615 Mini_German.txt"));
            if (fileText != null)
                File.WriteAllText(Path.Combine(strFolder, "ESA615 Mini_German.txt"), fileText);
            TestPlugIn.SetMachineValue(RegistryConstants.RegistryParentKey, RegistryConstants.SelectedLanguageKey, language);
            TestPlugIn.SetMachineValue(RegistryConstants.RegistryParentKey, RegistryConstants.LanguageFileDirectoryPath, strFolder);
            // The German file written above is named from this plug-in name, an underscore and the
            // language.
            LanguageDictionary.Instance.PlugInName = "ESA615 Mini";
            try
            {
                LanguageDictionary.Instance.LoadDictionaryContent();
                return 0;
            }
            catch (FrameWorkException ex)
            {
                return ex.ExceptionCode;
            }
        }

        [Fact]
        public void LanguageFileTranslatesKeysAndFallsBackToEnglish()
        {
            try
            {
                // Two entries, each written as key, "::", then the translation.
                Assert.Equal(0, LoadLanguage("German", "22080::Testergebnis\n27135::ESA615 Mini Zusatzmodul\n"));
                Assert.Equal("Testergebnis", GTranslate2.Translate("22080::Test Result"));
                // Key 27186 is not in the German file, so the text after "::" comes back
                // unchanged. Text with no "::" at all, as on the next line, is also returned as it
                // is.
                Assert.Equal("Update Firmware", GTranslate2.Translate("27186::Update Firmware"));
                Assert.Equal("...", GTranslate2.Translate("..."));
            }
            finally
            {
                // The return code is ignored here. The reload only needs to leave the shared
                // dictionary without the German entries for the other tests.
                TestPlugIn.SetMachineValue(RegistryConstants.RegistryParentKey, RegistryConstants.SelectedLanguageKey, null);
                LoadLanguage(null, null);
            }
        }

        [Fact]
        public void RegistryValueIsWrittenUnderItsNameAlsoWhenItsKeyIsNew()
        {
            string strParent = @"Software\Selmetra\Ansur";
            // The six random hex characters give a key that does not exist yet. The first write
            // therefore has to create it, and the second write finds it already there.
            string strKey = "Test" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strParent).Close();
            try
            {
                Assert.True(RegistryHelper.WriteRegistryValue(strParent, strKey, "OP7", "pack1.zip"));
                Assert.True(RegistryHelper.WriteRegistryValue(strParent, strKey, "OP8", "pack2.zip"));
                Assert.Equal("pack1.zip", RegistryHelper.GetRegistryValue(strParent + "\\" + strKey, "OP7"));
                Assert.Equal("pack2.zip", RegistryHelper.GetRegistryValue(strParent + "\\" + strKey, "OP8"));
            }
            finally
            {
                // Passing false means no exception if the key was never created.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(strParent + "\\" + strKey, false);
            }
        }

        [Fact]
        public void LanguageErrorsCarryTheCodesStartUpHandles()
        {
            try
            {
                Assert.Equal(ErrorCode.IgnoreEnglishFileNotFoundException, LoadLanguage("English", null));
                Assert.Equal(ErrorCode.SelectedLanguageFileNotFound, LoadLanguage("German", null));
                // The second line has no "::" separator, so loading fails after the file has been
                // checked.
                Assert.Equal(ErrorCode.ErrorWhileLoadingAfterValidation, LoadLanguage("German", "22080::Testergebnis\nno separator here\n"));
                // After the failed load, translation falls back to the English text after "::".
                Assert.Equal("Test Result", GTranslate2.Translate("22080::Test Result"));
            }
            finally
            {
                TestPlugIn.SetMachineValue(RegistryConstants.RegistryParentKey, RegistryConstants.SelectedLanguageKey, null);
            }
        }
    }
}
