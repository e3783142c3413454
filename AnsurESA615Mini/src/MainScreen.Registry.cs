/*
 * The form lets the convert button's tooltip follow the chosen conversion, lowercases the
 * extensions in a semicolon-separated file list, and writes, reads and tests string values under
 * one fixed key in HKEY_LOCAL_MACHINE. Each registry helper opens that key itself and closes it
 * after use. Each one turns any exception into false or an empty string, so callers never see a
 * registry error and must rely on the return value. Dispose frees the form's components before the
 * base form.
 */
using FTD2XX_NET;
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Net.NetworkInformation;
namespace AnsurESA615Mini
{
    public partial class MainScreen : Form
    {

        #region Tooltips for Control


        /// <summary>
        /// The selected item is checked against three translated conversion texts, and the matching
        /// text becomes the tooltip. If none matches, the tooltip keeps whatever text it had
        /// before.
        /// </summary>
        private void btnConvert_MouseHover(object sender, EventArgs e)
        {
            if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27180::Convert *.csv to Ansur format(*.mtr)"))
            {                
                toolTip1.SetToolTip(this.btnConvert, Translate("27180::Convert *.csv to Ansur format(*.mtr)"));
            }
            if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27181::Convert *.dta to *.csv format"))
            {                
                toolTip1.SetToolTip(this.btnConvert, Translate("27181::Convert *.dta to *.csv format"));
            }
            if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27182::Convert *.dta to Ansur format(*.mtr)"))
            {                
                toolTip1.SetToolTip(this.btnConvert, Translate("27182::Convert *.dta to Ansur format(*.mtr)"));
            }
        }

       
        #endregion


        #region Common Methods

        /// <summary>
        /// Only the first entry keeps its directory, and every later entry is written as a bare
        /// name. For example, "C:\a\X.CSV;C:\b\Y.Dta" gives "C:\a\X.csv;Y.dta", so later files are
        /// assumed to share the first file's folder.
        /// </summary>
        private string getFileExtentionCaseSensitive(string strBrowsedFileNames)
        {
            string strFilePath = string.Empty;
            string strFileName = string.Empty;
            string strFileExtn = string.Empty;
            StringBuilder strTempFileNames = new StringBuilder();
            int count = 1;
            string[] arrBrowsedFileNames = strBrowsedFileNames.Split(';');
            if (arrBrowsedFileNames.Length > 0)
            {
                strFilePath = Path.GetDirectoryName(arrBrowsedFileNames[0]);
            }

            foreach (string tempBrowsedFileNames in arrBrowsedFileNames)
            {
                strFileName = Path.GetFileNameWithoutExtension(tempBrowsedFileNames);
                strFileExtn = Path.GetExtension(tempBrowsedFileNames);
                // The post-increment makes this true for the first entry only.
                if (count++ == 1)
                {
                    strTempFileNames.Append(string.Format("{0}\\{1}{2}", strFilePath, strFileName, strFileExtn.ToLower()));
                    strTempFileNames.Append(";");
                }
                else
                {
                    strTempFileNames.Append(string.Format("{0}{1}", strFileName, strFileExtn.ToLower()));
                    strTempFileNames.Append(";");
                }
            }

            // Each entry appends a separator, so the last trailing ';' is removed here.
            return strTempFileNames.ToString().TrimEnd(new char[] { ';' });
        }

        #endregion



        public bool WriteIntoRegistry(string valueName, string valueData)
        {
            bool blnResult = false;
            try
            {
                // CreateSubKey creates the key if it is missing, so writing needs write access to
                // HKEY_LOCAL_MACHINE. Lacking that access throws, and the catch turns it into
                // false.
                RegistryKey regkey = Registry.LocalMachine.CreateSubKey(@"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn");
                if (regkey != null)
                {
                    regkey.SetValue(valueName, valueData);
                    blnResult = true;
                    regkey.Close();
                }

                return blnResult;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public string ReadFromRegistry(string valueName)
        {
            string returnValue = string.Empty;
            try
            {
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn");
                if (regkey != null)
                {
                    // A missing value gives an empty string, so a missing value and an empty
                    // value look the same to callers.
                    returnValue = Convert.ToString(regkey.GetValue(valueName));
                    regkey.Close();
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                return returnValue;
            }
        }

        /// <summary>
        /// This only tells whether the key exists. It says nothing about whether any value is
        /// stored under it.
        /// </summary>
        public bool IsRegistryExists()
        {
            bool blnResult = false;
            try
            {
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn");
                if (regkey != null)
                {
                    blnResult = true;
                    regkey.Close();
                }

                return blnResult;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        public bool RegistryValueExists(string valueName)
        {
            bool blnResult = false;
            try
            {
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn");
                if (regkey != null)
                {
                    // The "as string" cast makes a non-string value count as absent, and an empty
                    // string counts as absent too. ReadFromRegistry instead converts any value
                    // type to text, so the two helpers can disagree about the same value.
                    if (!string.IsNullOrEmpty(regkey.GetValue(valueName) as string))
                    {
                        blnResult = true;
                    }
                    regkey.Close();
                }

                return blnResult;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not when the finalizer
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
