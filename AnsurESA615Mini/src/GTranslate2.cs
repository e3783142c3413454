/*
 * Looks up UI text in the shared language dictionary and starts the application. Translate returns
 * an empty string when the lookup throws. TranslateCtrls replaces each control's Text with its
 * translation, recursing into tab controls, group boxes and panels. Main, nested here, runs only
 * when SingleApplication.Run returns true and loads the dictionary before the main screen opens.
 * After most load failures it asks the user whether to continue.
 */
using AnsurESA615Mini.Framework.CustomException;
using AnsurESA615Mini.Framework.LanguageServer;
using SingleInstance;
using System;
using System.Windows.Forms;

namespace AnsurESA615Mini
{
    internal class GTranslate2
    {
        public static string Translate(string strName)
        {
            try
            {
                return LanguageDictionary.Instance.GetLanguageTranslation(strName);
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }
        public static void TranslateCtrls(Control.ControlCollection ccCollection)
        {
            // An exception stops the walk, so the controls after it keep their untranslated text.
            try
            {
                foreach (Control control in ccCollection)
                {
                    // If the lookup throws, Translate returns an empty string and the control's
                    // text is blanked.
                    control.Text = Translate(control.Text);

                    // TabPage derives from Panel, so tab page contents are reached through
                    // TabControl; children of other container types are not visited.
                    if (control is TabControl || control is GroupBox || control is Panel)
                        TranslateCtrls(control.Controls);
                }
            }
            catch (Exception ex)
            {
            }
        }



        static class Program
        {
            /// <summary>
            /// The main entry point for the application.
            /// </summary>
            [STAThread]
            static void Main()
            {
                try
                {
                    if (SingleInstance.SingleApplication.Run())
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Starts as Yes so the main screen opens when loading succeeds or ends in
                        // a warning or ignored error.
                        DialogResult _dialogResult = DialogResult.Yes;
                        AnsurESA615Mini.Framework.Application.OnApplicationStart();
                        try
                        {
                            LanguageDictionary.Instance.PlugInName = "ESA615 Mini";
                            LanguageDictionary.Instance.LoadDictionaryContent();
                        }
                        catch (FrameWorkException _framewEx)
                        {
                            switch (_framewEx.ExceptionCode)
                            {
                                case ErrorCode.ErrorWhileLoadingAfterValidation:
                                    MessageBox.Show(_framewEx.ExceptionMessage, "ESA615 Mini Plug-In", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                // A missing English file is ignored silently and startup
                                // continues.
                                case ErrorCode.IgnoreEnglishFileNotFoundException:
                                    break;

                                default:
                                    // Choosing No here ends Main without opening the main screen.
                                    _dialogResult = MessageBox.Show(_framewEx.ExceptionMessage, "ESA615 Mini Plug-In", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    break;
                            }
                        }

                        if (_dialogResult == DialogResult.Yes)
                        {
                            Application.Run(new MainScreen());
                        }
                    }
                }
                catch (Exception _Ex)
                {
                    // Outside monitoring mode the exception is swallowed and the application exits
                    // without notice.
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        AnsurESA615Mini.Framework.Application.LogData.WriteLog("Exception Message ::" + _Ex.StackTrace);
                    }
                }
            }
        }
    }
}
