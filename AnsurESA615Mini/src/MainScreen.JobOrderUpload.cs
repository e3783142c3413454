/*
 * Lists files held on the connected device and uploads job order files to it, for the test result
 * and job order tabs of the main form. The refresh links clear a list and call Downloadtestresults
 * or Sendjoborder, which connect, switch the device into remote mode, send GETDIR and hand the
 * reply to UpdateList. An upload starts in btnBrowseJO_Click, which puts a ';'-joined selection
 * from BrowseFile into txtJO1. btnUploadJO_Click then rebuilds full paths and checks every name
 * and file, and UploadJobOrder reads each job order into a table, adjusts some entries and streams
 * it with OPENFILE, data lines and CLOSEFILE over the wireless or the USB link. Every path that
 * turns remote mode on turns it off again in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Ansur_Wifi_Utility;

using AnsurESA615Mini.Framework;

using FTD2XX_NET;

namespace AnsurESA615Mini
{
    public partial class MainScreen : Form
    {
        //Methods

        private void Downloadtestresults()
        {
            // Remote mode is turned off in finally only if this call turned it on, so a failed
            // RemoteON never gets a matching RemoteOFF.
            bool openedRemote = false;
            // Reads the device's file directory into the test result list, but only when that list
            // is empty; a filled list is left as it is. All four result buttons are disabled first
            // and rebuilt in finally from the list's item and check counts, so their final state
            // follows whatever the list holds afterwards.
            try
            {
                btndeleteTR.Enabled = false;
                btnGetTR.Enabled = false;
                btnPrintTR.Enabled = false;
                btnPLTR.Enabled = false;

                // The device is read only when the list is empty; callers clear the list first so
                // that a refresh always reaches the device.
                if (lvwtestResName.Items.Count == 0)
                {
                    this.ConnectWithDevice();

                    // Both flags must be true after ConnectWithDevice before any command is sent;
                    // otherwise the else branch leaves the list empty and sets the controls for
                    // work without a device.
                    if (_boolESA615Connected && _boolIsESA615)
                    {
                        // The wait message stays up through the whole GETDIR exchange and is
                        // hidden in finally, whether or not the read succeeded.
                        DisplayHelpWindow(Translate("27101::Getting files from ESA615, please wait..."), true);
                        string sReceiveData = string.Empty;

                        // If RemoteON returns false nothing is read and the list stays empty, so
                        // finally turns Get, Delete and PL off because both counts are zero.
                        if (this.RemoteON())
                        {
                            openedRemote = true;

                            if (!_isWireless)
                            {
                                // On USB, stale bytes are discarded so the GETDIR reply is not
                                // mixed with earlier traffic; the wireless path has no such
                                // buffer.
                                _ftdiDevice.DiscardInputBuffer();
                            }

                            // The whole directory reply is fetched as one string and passed on
                            // unparsed; the same GETDIR and UpdateList pair is used by
                            // Sendjoborder and after each successful upload in UploadJobOrder.
                            sReceiveData = GetFileContentFromDevice("GETDIR");

                            //Split filenames from string.
                            UpdateList(sReceiveData);
                        }
                    }
                    else
                    {
                        // With no usable device, Get and Delete stay off, the select-all box is
                        // hidden, and the MTR format option is unchecked and then locked so it
                        // cannot be turned back on.
                        btndeleteTR.Enabled = false;
                        btnGetTR.Enabled = false;

                        chkslaTR.Visible = false;

                        if (chkMTRFormat.Checked)
                        {
                            chkMTRFormat.Checked = false;
                        }

                        chkMTRFormat.Enabled = false;

                        // Print is the one action left available here, and only while
                        // txtPrintFileName holds a name.
                        if (txtPrintFileName.Text.Length > 0)
                        {
                            btnPrintTR.Enabled = true;
                        }
                        else
                        {
                            btnPrintTR.Enabled = false;
                        }

                        btnPLTR.Enabled = false;
                    }

                }
            }
            catch (Exception Ex)
            {
                // Exceptions are only logged with their message text; the finally block still
                // hides the wait message, rebuilds the buttons and releases remote mode.
                AnsurESA615Mini.Framework.Application.LogData.WriteLog("  Exception :: " + Ex.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);

                // Button states are rebuilt from the list contents even after an exception, so the
                // buttons never stay in the disabled state set at the start.
                if (_boolESA615Connected)
                {
                    // Get and Delete act on checked entries, so they need at least one checked
                    // item, while PL needs only a non-empty list. None of this runs when the
                    // connection flag is false, which keeps the states set in the no-device
                    // branch.
                    if (lvwtestResName.CheckedItems.Count > 0)
                    {
                        btnGetTR.Enabled = true;
                        btndeleteTR.Enabled = true;
                    }
                    else
                    {
                        btnGetTR.Enabled = false;
                        btndeleteTR.Enabled = false;
                    }

                    if (lvwtestResName.Items.Count > 0)
                    {
                        btnPLTR.Enabled = true;
                    }
                    else
                    {
                        btnPLTR.Enabled = false;
                    }
                }

                if (openedRemote)
                {
                    this.RemoteOFF();
                }
            }
        } // End Downloadtestresults


        private void Sendjoborder()
        {
            // Follows the same flow as Downloadtestresults for the job order list and reads the
            // device only when lvwJOName is empty. The job order buttons disabled at the start are
            // not restored in this method; in the refresh path RefreshControls runs right after
            // it.
            bool openedRemote = false;
            try
            {
                btnDeleteJO.Enabled = false;
                btnPrintJO.Enabled = false;
                btnPLJO.Enabled = false;

                if (lvwJOName.Items.Count == 0)
                {
                    this.ConnectWithDevice();

                    if (_boolESA615Connected && _boolIsESA615)
                    {
                        DisplayHelpWindow(Translate("27101::Getting files from ESA615, please wait..."), true);
                        string sReceiveData = string.Empty;

                        if (this.RemoteON())
                        {
                            openedRemote = true;

                            if (!_isWireless)
                            {
                                // As for test results, old USB input is dropped so the GETDIR
                                // reply starts clean.
                                _ftdiDevice.DiscardInputBuffer();
                            }

                            sReceiveData = GetFileContentFromDevice("GETDIR");

                            //Split filenames from string.
                            UpdateList(sReceiveData);
                        }
                    }
                    else
                    {
                        // Without a usable device only the select-all box is hidden, and the list
                        // stays empty.
                        chkslaJO.Visible = false;

                    }

                }

            }
            catch (Exception Ex)
            {
                // Errors are logged only; finally hides the wait message and ends remote mode if
                // this call started it.
                AnsurESA615Mini.Framework.Application.LogData.WriteLog("  Exception :: " + Ex.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);
                if (openedRemote)
                {

                    this.RemoteOFF();

                }
            }
        } // End Sendjoborder


        /// <summary>
        /// Handles Ctrl shortcuts on the tab control: Ctrl+T, A, P and R select tabs 0 to 3, and
        /// Ctrl+U hands the device link over to an external process. Each handled key sets
        /// e.Handled and returns at once; keys pressed without Ctrl, and Ctrl with any other key,
        /// fall through untouched.
        /// </summary>
        private void tabESA615MiniPlugIn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                // In job-order mode only the Job Order tab is left, so the tab shortcuts do nothing.
                if (tabESA615MiniPlugIn.TabCount == 1 && e.KeyCode != Keys.U)
                {
                    return;
                }
                if (e.KeyCode == Keys.T)
                {
                    tabESA615MiniPlugIn.SelectTab(0);
                    e.Handled = true;
                    return;
                }
                else if (e.KeyCode == Keys.A)
                {
                    tabESA615MiniPlugIn.SelectTab(1);
                    e.Handled = true;
                    return;
                }
                else if (e.KeyCode == Keys.P)
                {
                    tabESA615MiniPlugIn.SelectTab(2);
                    e.Handled = true;
                    return;
                }
                else if (e.KeyCode == Keys.R)
                {
                    tabESA615MiniPlugIn.SelectTab(3);
                    e.Handled = true;
                    return;
                }
                else if (e.KeyCode == Keys.U)
                {
                    // The analyser link is released before the external firmware tool starts, and
                    // reopened afterwards only if it was connected before.
                    if (_boolESA615Connected)
                    {
                        _ftdiDevice.DisConnect();
                    }

                    // DoEvents lets the form repaint before and after the external process runs on
                    // the UI thread.
                    System.Windows.Forms.Application.DoEvents();

                    // StartProcess gets a process name, an argument and an empty third value; the
                    // connection flag checked below is the one read before this call, since
                    // nothing in between changes it.
                    StartProcess("AnsurMLC", "/fwuProSim", string.Empty);

                    System.Windows.Forms.Application.DoEvents();

                    if (_boolESA615Connected)
                    {
                        // The flag is cleared before reconnecting, so ConnectWithDevice does not
                        // see the old true value from before the disconnect.
                        _boolESA615Connected = false;
                        ConnectWithDevice();
                    }

                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Refreshes the test sequence list. The link and the whole tab control are disabled for
        /// the length of the refresh, so no second refresh or tab action can start while the device
        /// is being read.
        /// </summary>
        private void llbRefreshTS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            llbRefreshTS.Enabled = false;
            tabESA615MiniPlugIn.Enabled = false;
            // ListView.Clear removes the columns as well as the items, so the list is rebuilt from
            // nothing by the read that follows.
            lvwtestseqName.Clear();
            // The PL buttons of the other two tabs are turned off during the refresh;
            // RefreshControls sets their final state at the end.
            btnPLJO.Enabled = false;
            btnPLTR.Enabled = false;

            UpdateTestSeqNames();

            // When the first read finds no connection, one connect attempt is made and the names
            // are read a second time.
            if (!_boolESA615Connected)
            {
                this.ConnectWithDevice();
                UpdateTestSeqNames();
            }

            tabESA615MiniPlugIn.Enabled = true;
            this.RefreshControls();
            llbRefreshTS.Enabled = true;
        }

        /// <summary>
        /// Clearing lvwtestResName sets its item count to zero, which is the condition
        /// Downloadtestresults needs before it reads the device; without the clear the old entries
        /// would stay and no read would happen.
        /// </summary>
        private void llbRefreshTR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            llbRefreshTR.Enabled = false;
            tabESA615MiniPlugIn.Enabled = false;
            lvwtestResName.Clear();
            btnPLJO.Enabled = false;
            btnPLTS.Enabled = false;

            this.Downloadtestresults();
            this.RefreshControls();
            tabESA615MiniPlugIn.Enabled = true;
            llbRefreshTR.Enabled = true;
        }

        /// <summary>
        /// Same pattern for job orders: clearing lvwJOName lets Sendjoborder pass its empty-list
        /// check and fetch the directory again.
        /// </summary>
        private void llbRefJO_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            llbRefJO.Enabled = false;
            tabESA615MiniPlugIn.Enabled = false;
            lvwJOName.Clear();
            btnPLTS.Enabled = false;
            btnPLTR.Enabled = false;

            this.Sendjoborder();
            this.RefreshControls();
            tabESA615MiniPlugIn.Enabled = true;
            llbRefJO.Enabled = true;
        }

        /// <summary>
        /// Select-all for test sequences: the box's state is copied onto every item, and any
        /// exception raised while items change is caught and dropped.
        /// </summary>
        private void chkslaTS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // _boolInit stops the select-all box from changing item checks while the form is
                // still being set up.
                if (!_boolInit)
                {
                    // Setting Checked on each item raises the list's item check events once per
                    // item, so other handlers run for every entry changed here.
                    foreach (ListViewItem oItem in lvwtestseqName.Items)
                    {
                        oItem.Checked = chkslaTS.Checked;
                    }
                }
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Copies the state of chkslaJO onto every job order item, with the same _boolInit guard as
        /// the test sequence box.
        /// </summary>
        private void chkSelectJO_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_boolInit)
                {
                    foreach (ListViewItem oItem in lvwJOName.Items)
                    {
                        oItem.Checked = chkslaJO.Checked;
                    }
                }
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Copies the state of chkslaTR onto every test result item, with the same _boolInit guard,
        /// so Get and Delete can act on all results at once.
        /// </summary>
        private void chkslaTR_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_boolInit)
                {
                    foreach (ListViewItem oItem in lvwtestResName.Items)
                    {
                        oItem.Checked = chkslaTR.Checked;
                    }
                }
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Lets the user pick one or more job order files, shows the selection in txtJO1 and loads
        /// standard values from the template named in the first file. getFileExtentionCaseSensitive
        /// is applied to the whole ';'-joined string that BrowseFile returns.
        /// </summary>
        private void btnBrowseJO_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnBrowseJO.Enabled = false;
                // An empty string means the dialog was cancelled or failed; then only the Upload
                // button state changes in finally.
                string srtFileName = getFileExtentionCaseSensitive(BrowseFile("*.mjo", false));
                if (srtFileName.Length > 0)
                {
                    txtJO1.Text = srtFileName;
                    txtJO1.Select(txtJO1.Text.Length, 0);

                    XmlDocument doc = new XmlDocument();
                    // Only the first path of the ';' list is loaded; the other selected files are
                    // not opened here.
                    doc.Load(srtFileName.Split(';')[0]);

                    // The template path in the Setup node is taken as absolute when it contains a
                    // backslash, otherwise as relative to the folder of the job order.
                    XmlNode node = doc.DocumentElement.SelectSingleNode("Setup");
                    // A missing Setup node or Template attribute raises an exception that ends the
                    // method before InitializeStandardValue, while txtJO1 keeps the new text.
                    string sTemplateName = node.Attributes["Template"].Value;

                    if (sTemplateName.Contains("\\"))
                    {
                        srtFileName = sTemplateName;
                    }
                    else
                    {
                        // srtFileName still holds the whole ';' list, but later entries are bare
                        // names from BrowseFile, so the last backslash lies in the first path.
                        // Example: "C:\J\a.mjo;b.mjo" with template "t.mtt" gives "C:\J\t.mtt".
                        srtFileName = srtFileName.Substring(0, srtFileName.LastIndexOf("\\")) + "\\" + sTemplateName;
                    }

                    this.InitializeStandardValue(srtFileName, 3);
                }
            }
            catch (System.Exception Ex)
            {
            }
            finally
            {
                this.btnBrowseJO.Enabled = true;

                // Upload is enabled whenever txtJO1 has text, which includes text left from an
                // earlier pick when this browse was cancelled.
                if (txtJO1.Text.Length > 0)
                {
                    btnUploadJO.Enabled = true;
                }
                else
                {
                    btnUploadJO.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shows an open-file dialog set up from sFileFormat and returns the selection as one
        /// ';'-joined string, or an empty string on cancel or error. Only the three formats tested
        /// below get a start folder and a filter; any other value keeps the dialog's defaults.
        /// </summary>
        private string BrowseFile(string sFileFormat, bool blnMultiSelect)
        {
            OpenFileDialog openFile = null;
            try
            {
                string[] sFileName;
                string[] sSafeFileName = null;
                string strFiles = string.Empty;

                openFile = new OpenFileDialog();
                openFile.Multiselect = blnMultiSelect;
                // With both checks on, the dialog refuses names of files or folders that do not
                // exist, so every returned name pointed at a file present when the dialog closed.
                openFile.CheckFileExists = true;
                openFile.CheckPathExists = true;
                openFile.DefaultExt = sFileFormat;
                // This line always turns on Multiselect, whatever blnMultiSelect asks for.
                openFile.Multiselect = true;

                // Filter text comes in pairs of description and pattern split by '|'; the first
                // pair here matches both extensions and the other two narrow the choice to one.
                if (sFileFormat == "*.csv|*.dta")
                {
                    openFile.InitialDirectory = ESA615_HOME_DIRECTORY;
                    openFile.Filter = "ESA615 Result Files (*.csv,*.dta)|*.csv;*.dta|ESA615 Result Files (*.csv)|*.csv|ESA615 Result Files (*.dta)|*.dta";
                }
                else if (sFileFormat == "*.mjo")
                {
                    openFile.InitialDirectory = ESA615_HOME_DIRECTORY;
                    // The pattern part is sFileFormat itself, so the filter holds a single *.mjo
                    // entry, selected by FilterIndex 1.
                    openFile.Filter = "ESA615 Job Order(*.mjo) |" + sFileFormat;
                    openFile.FilterIndex = 1;
                }
                else if (sFileFormat == "*.mtt")
                {
                    openFile.InitialDirectory = ESA615_HOME_DIRECTORY;
                    openFile.Filter = "ESA615 Test Template(*.mtt) |" + sFileFormat;


                }

                // ShowDialog blocks until the dialog closes, and only OK produces names; any other
                // result returns an empty string.
                DialogResult result = openFile.ShowDialog();

                if (result == DialogResult.OK)
                {
                    sFileName = openFile.FileNames;
                    sSafeFileName = openFile.SafeFileNames;
                    // The first entry keeps its full path and the rest are bare names joined with
                    // ';'. Two picks in C:\J give "C:\J\a.mjo;b.mjo", which btnUploadJO_Click
                    // turns back into full paths.
                    strFiles = sFileName[0];

                    // The loop starts at 1 because entry 0 was already added with its full path.
                    if (sSafeFileName.Length > 0)
                    {
                        for (int i = 1; i < sSafeFileName.Length; i++)
                        {
                            strFiles += ";" + sSafeFileName[i];
                        }
                    }


                    return strFiles;
                }
                else
                {
                    return string.Empty;
                }


            }
            catch (Exception Ex)
            {
                // Any exception from the dialog becomes an empty string, which callers treat the
                // same as a cancel.
                return string.Empty;
            }
            finally
            {
                if (openFile != null)
                {
                    // finally runs after every return inside try, so the dialog is disposed on
                    // each exit path.
                    openFile.Dispose();
                }
            }
        } // End BrowseFile


        /// <summary>
        /// Checks the job order selection and passes full paths to UploadJobOrder. With an empty
        /// text box the browse dialog opens first, and the upload goes on only if a file was picked
        /// there.
        /// </summary>
        private void btnUploadJO_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnUploadJO.Enabled = false;
                string[] strFileName;
                bool fileLengthExceeded = false;
                string strFilesName = string.Empty;

                if (this.txtJO1.Text.Length == 0)
                {
                    // The browse handler is called directly with null event args; its body never
                    // reads e, and it refills txtJO1 and loads the template as a click would.
                    this.btnBrowseJO_Click(this, null);
                }

                if (this.txtJO1.Text.Length > 0)
                {
                    string strFilePath = string.Empty;
                    // Example: "C:\J\a.mjo;b.mjo" splits into "C:\J\a.mjo" and "b.mjo"; the folder
                    // loop joins all segments but the last into "C:\J\", and "b.mjo" becomes
                    // "C:\J\b.mjo".
                    strFileName = this.txtJO1.Text.Split(';');

                    // The folder of the first file, ending in a backslash, is put in front of
                    // every later bare name.
                    string[] arrTemp = strFileName[0].Split('\\');

                    for (int i = 0; i < arrTemp.Length - 1; i++)
                    {
                        strFilePath += arrTemp[i] + "\\";
                    }

                    for (int i = 1; i < strFileName.Length; i++)
                    {
                        strFileName[i] = strFilePath + strFileName[i];
                    }

                    for (int i = 0; i < strFileName.Length; i++)
                    {
                        // The length test uses only the file name with its extension, since that
                        // is what is stored on the device.
                        string fullFileName = Path.GetFileName(strFileName[i]);

                        // Names longer than 50 characters are all gathered first, so one message
                        // lists every name that is too long, and nothing is sent.
                        if (fullFileName.Length > 50)
                        {
                            strFilesName = strFilesName + fullFileName + ",";
                            fileLengthExceeded = true;
                        }
                    }

                    // strFilesName is non-empty exactly when fileLengthExceeded is true, so both
                    // tests agree; Substring drops the trailing comma, giving for example
                    // "longname1.mjo,longname2.mjo" after the translated text.
                    if (strFilesName != string.Empty)
                    {
                        if (fileLengthExceeded == true)
                        {
                            MessageBox.Show(Translate("27189::File name exceeded 50 characters. Failed to send the ") + Translate("22107::Job Order") + strFilesName.Substring(0, strFilesName.Length - 1),
                                                                        Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Error,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                            strFileName = null;
                            return;
                        }
                    }

                    // Every file is checked to exist and to be non-empty before any upload begins,
                    // so a bad entry stops the whole batch.
                    for (int i = 0; i < strFileName.Length; i++)
                    {
                        try
                        {
                            // A malformed path makes FileInfo throw; the catch below reports such
                            // an entry as having no data and ends the batch.
                            FileInfo oFileInfo = new FileInfo(strFileName[i]);

                            if (!oFileInfo.Exists)
                            {
                                MessageBox.Show(strFileName[i] + Translate("27143:: does not exists"),
                                                                        Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Information,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }

                            // A zero-byte file also stops the batch before any device traffic.
                            if (oFileInfo.Length == 0)
                            {
                                MessageBox.Show(Translate("27146::Data is not available in the selected file"),
                                                                        Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Information,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }
                        }
                        catch
                        {
                            MessageBox.Show(Translate("27146::Data is not available in the selected file"),
                                                                        Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Information,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                            return;
                        }
                    }

                    // Reached only when every name is short enough and every file exists with
                    // content; the array now holds full paths for every entry.
                    UploadJobOrder(strFileName);
                }
            }
            catch (Exception oEx)
            {
                // Errors here are logged only, and the message box checks above have already
                // returned on their own.
                AnsurESA615Mini.Framework.Application.LogData.WriteLog("  Exception :: " + oEx.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);
                // The Upload button is enabled again on every exit, including the early returns
                // after a message box.
                this.btnUploadJO.Enabled = true;
            }
        } // End btnUploadJO_Click



        /// <summary>
        /// Sends each job order to the device in turn within one remote session. For each file it
        /// reads the job order into a CustomHashTable, sets fixed entries and the mode, speed and
        /// applied-part type from the form, checks the device for a file of the same name and
        /// deletes it if the user agrees, then writes the table line by line between OPENFILE and
        /// CLOSEFILE. The result strings feed the summary shown after the loop.
        /// </summary>
        private void UploadJobOrder(string[] strFileName)
        {
            bool openedRemote = false;
            string message = string.Empty;
            string strApTypeToESA615 = string.Empty;
            string strStandardFromESA615 = string.Empty;
            // strFileNameFail collects failed device names, each followed by a comma, and
            // strFileNamePass holds "Pass" or "Fail" for the file handled last.
            string strFileNameFail = string.Empty;
            string strFileNamePass = string.Empty;
            string strFileNamePassAll = string.Empty;
            try
            {

                // ConnectWithDevice is called again even when a list refresh has already
                // connected; the two flags tested next decide whether any file is sent.
                this.ConnectWithDevice();
                if (_boolESA615Connected && _boolIsESA615)
                {
                    if (this.RemoteON())
                    {
                        openedRemote = true;

                        for (int i = 0; i < strFileName.Length; i++)
                        {
                            // The wait message is shown again at the start of every file in the
                            // batch.
                            DisplayHelpWindow(Translate("27132::Sending Job order(s) to ESA615, please wait..."), true);
                            CustomHashTable hashT = null;
                            // A fresh reader is made for each file, so flags such as IsWarning and
                            // IsJOTemplateExists describe only the current job order.
                            ReaderXMLData oXmlReader = new ReaderXMLData(1);
                            oXmlReader.Standard = cboJobStandard.Text;
                            // Templates named inside the job order are looked for in the job
                            // order's own folder.
                            oXmlReader.JOTemplateFilePath = strFileName[i].Substring(0, strFileName[i].LastIndexOf("\\"));
                            hashT = oXmlReader.ReadFile(strFileName[i]);

                            // A missing template ends the whole batch, not just this file; files
                            // already sent stay on the device, no summary is shown, and finally
                            // still turns remote mode off.
                            if (!oXmlReader.IsJOTemplateExists)
                            {
                                MessageBox.Show(Translate("27140::Template does not exist in ") + oXmlReader.JOTemplateFilePath,
                                              Translate("22107::Job Order"),
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error,
                                              MessageBoxDefaultButton.Button1,
                                              MessageBoxOptions.DefaultDesktopOnly);
                                RefreshControls();
                                return;
                            }

                            // Any of these reader flags, or more than one standard, prepares the
                            // list of discarded items; it is shown as an OK/Cancel prompt only
                            // after the table has been adjusted below.
                            if ((oXmlReader.IsValidNotTest == true) ||
                                (oXmlReader.IsWarning == true) ||
                                (oXmlReader.IsBothUApSelected == true) ||
                                (oXmlReader.StandardCount > 1))
                            {
                                message = Translate("27150::The ESA615 cannot accept following items from the template (or Test Sequence)\n" +
                                                    "\n" +
                                                    "1. Procedure text of any test elements are discarded except User message- plain format" +
                                                    "\n" +
                                                    "2. User message test element with RTF, HTML, Link formats and special characters like !@$ %^&()_+<>" +
                                                    "\"?\'{}|\\ are discarded" +
                                                    "\n" +
                                                    "3. Any test elements other than ESA615 Plug-In are discarded except Checklist and User message" +
                                                    "\n" +
                                                    "4. ESA615 test elements - Point to Point Voltage, Point to Point Leakage, Point to Point Resistance and ECG and performance waveform selection" +
                                                    "\n" +
                                                    "5. 'Floating' option is sent to device, if 'Both' option of Unused Applied Part is selected in the custom setup of ESA615 test elements" +
                                                    "\n" +
                                                    "6. High and Low limits of first standard selected in Apply when tab is only accepted, other standards if selected are discarded" +
                                                    "\n" +
                                                    "7.User message text exceed 100 character are discarded" +
                                                    "\n\n" +
                                                    "Click 'OK' to discard and send.");
                            }
                            else
                            {
                                message = string.Empty;
                            } //END IF   

                            // These entries are overwritten whatever the file held. Each value is
                            // the whole "KEY=value" line that SendFileData later sends, so the key
                            // appears in both the index and the text.
                            hashT[XTAG_STANDARD] = "STANDARD=CUSTOM";
                            hashT["JOBORDERPATH"] = "JOBORDERPATH=" + oXmlReader.JOTemplateFilePath;
                            hashT["MULTIENCLTEST"] = "MULTIENCLTEST=YES";

                            // Mode and speed follow the radio buttons: rdoJboAuto unchecked means
                            // step by step, and rdoJboNormal unchecked means rapid.
                            if (rdoJboAuto.Checked)
                                hashT[XTAG_TMODE] = "TMODE=AUTO";
                            else
                                hashT[XTAG_TMODE] = "TMODE=STEP BY STEP";

                            if (rdoJboNormal.Checked)
                                hashT[XTAG_TSPEED] = "TSPEED=NORMAL";
                            else
                                hashT[XTAG_TSPEED] = "TSPEED=RAPID";

                            // From here on strFileName[i] holds only the lower-cased device file
                            // name, with the .mjo extension swapped for .jbo, for example
                            // "C:\Jobs\Pump.MJO" becomes "pump.jbo". Every later OPENFILE, DELFILE
                            // and status message uses this short name.
                            strFileName[i] = strFileName[i].Substring(strFileName[i].LastIndexOf("\\") + 1).ToLower().Replace(".mjo", ".jbo");

                            // The type string is read before any rewrite, and the standard that
                            // picks the conversion is the combo box text, not a value read from
                            // the device.
                            strApTypeToESA615 = hashT["APTYPE"].ToString();
                            strStandardFromESA615 = cboJobStandard.Text;
                            string updatedApType = string.Empty;

                            // "Isol" also matches "Non Isol", so the first test adds nothing, and
                            // any string containing "Isol" is converted when one of the IEC or
                            // AS/NZS standards is chosen.
                            if (strApTypeToESA615.Contains("Non Isol") || strApTypeToESA615.Contains("Isol"))
                            {
                                if (strStandardFromESA615 == "IEC60601-1-2nd Ed" ||
                                   strStandardFromESA615 == "IEC60601-1-3rd Ed" ||
                                   strStandardFromESA615 == "AS/NZS 3551" ||
                                   strStandardFromESA615 == "IEC62353-Alternative" ||
                                   strStandardFromESA615 == "IEC62353-Direct" ||
                                   strStandardFromESA615 == "IEC62353-Differential")
                                {
                                    updatedApType = ReplaceAAMIToIECApType(strApTypeToESA615);
                                    hashT["APTYPE"] = updatedApType;
                                }
                            }

                            // The "B" test also matches "BF", so any type string containing a B
                            // goes through the conversion when an AAMI or NFPA standard is chosen.
                            // Both checks read the original strApTypeToESA615, so a value
                            // converted by the block above can be converted again here from the
                            // original text if it also matches.
                            if (strApTypeToESA615.Contains("BF") || strApTypeToESA615.Contains("CF") || strApTypeToESA615.Contains("B"))
                            {
                                if (strStandardFromESA615 == "AAMI/ANSI ES-1:1993" ||
                                   strStandardFromESA615 == "NFPA99")
                                {
                                    updatedApType = ReplaceIECToAAMIApType(strApTypeToESA615);
                                    hashT["APTYPE"] = updatedApType;
                                }
                            }

                            // Cancel on the discard warning ends the whole batch, with remote mode
                            // turned off in finally; earlier files stay sent and no summary
                            // appears.
                            if (message != string.Empty)
                            {
                                if (MessageBox.Show(message,
                                               Translate("22094::Test Sequence"),
                                               MessageBoxButtons.OKCancel,
                                               MessageBoxIcon.Warning,
                                               MessageBoxDefaultButton.Button1,
                                               MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }

                            // This prompt is skipped whenever IsWarning is set, because the
                            // discard warning has then already been shown for this file.
                            if ((oXmlReader.IsWarning == false) && (oXmlReader.IsElementBodyNotExists == true))
                            {
                                if (MessageBox.Show(Translate("27141::There are no test elements in the template. Would you like to send any way?\n Clik 'OK' to send the template and 'Cancel' to modify the template."),
                                                                                Translate("22094::Test Sequence"),
                                                                                MessageBoxButtons.OKCancel,
                                                                                MessageBoxIcon.Warning,
                                                                                MessageBoxDefaultButton.Button1,
                                                                                MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }

                            // The reader is released only after its warning and empty-body flags
                            // have been read.
                            oXmlReader = null;
                            // overwirteFile starts true, so a file that is absent or could not be
                            // opened for reading goes straight to the write path.
                            bool overwirteFile = true;
                            string strMessage = string.Empty;

                            if (this._isWireless)
                            {
                                // Every command has a wireless form through _config.SendCommand
                                // with _waitTime and a USB form through SendReceiveCommand with 1;
                                // both return reply text that is tested for "*".
                                strMessage = this._config.SendCommand("OPENFILE=" + strFileName[i] + ",R", this._waitTime);
                            }
                            else
                            {
                                strMessage = _ftdiDevice.SendReceiveCommand("OPENFILE=" + strFileName[i] + ",R", 1);
                            }

                            // A reply containing "*" is the device's acknowledgement. If the file
                            // opens for reading, GETFILE is used to see whether real content
                            // already exists: a "<HEADER>" with no "!03" in the reply counts as an
                            // existing job order.
                            if (strMessage.Contains("*"))
                            {
                                if (this._isWireless)
                                {
                                    strMessage = this._config.SendCommand("GETFILE", this._waitTime);
                                }
                                else
                                {
                                    strMessage = _ftdiDevice.SendReceiveCommand("GETFILE", 1);
                                }

                                if (!strMessage.Contains("!03") && strMessage.Contains("<HEADER>"))
                                {
                                    DialogResult result =
                                    MessageBox.Show(strFileName[i] + Translate("27145:: already exists. Would you like to replace the existing file?"),
                                                                                Translate("22107::Job Order"),
                                                                                MessageBoxButtons.YesNo,
                                                                                MessageBoxIcon.Question);

                                    if (result == DialogResult.Yes)
                                    {
                                        if (this._isWireless)
                                        {
                                            strMessage = this._config.SendCommand("CLOSEFILE", this._waitTime);
                                        }
                                        else
                                        {
                                            strMessage = _ftdiDevice.SendReceiveCommand("CLOSEFILE", 1);
                                        }

                                        // DELFILE is sent only after the read handle is closed
                                        // with an acknowledgement; if CLOSEFILE is not
                                        // acknowledged, strMessage keeps that reply, and the test
                                        // below marks the file as not replaceable.
                                        if (strMessage.Contains("*"))
                                        {
                                            if (this._isWireless)
                                            {
                                                strMessage = this._config.SendCommand("DELFILE=" + strFileName[i], this._waitTime);
                                            }
                                            else
                                            {
                                                strMessage = _ftdiDevice.SendReceiveCommand("DELFILE=" + strFileName[i], 1);
                                            }
                                        }

                                        if (!strMessage.Contains("*"))
                                        {
                                            overwirteFile = false;
                                        }
                                    }
                                    else
                                    {
                                        // Declining to replace skips to the next file; on the
                                        // last file it leaves the loop, so the summary message
                                        // below still covers files already sent in this call.
                                        if (i != (strFileName.Length - 1))
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                }
                            }

                            // overwirteFile stays true both when no file exists and when the
                            // delete succeeded, so the write path is reached in either case; it is
                            // false only when the close or delete of an existing file was not
                            // acknowledged.
                            if (overwirteFile)
                            {
                                strMessage = string.Empty;
                                // The pause gives the device time after the read, close or delete
                                // before the file is reopened for writing, and the shorter pause
                                // below comes before the data lines are streamed.
                                System.Threading.Thread.Sleep(500);

                                if (this._isWireless)
                                {
                                    strMessage = this._config.SendCommand("OPENFILE=" + strFileName[i] + ",W", this._waitTime);
                                }
                                else
                                {
                                    strMessage = _ftdiDevice.SendReceiveCommand("OPENFILE=" + strFileName[i] + ",W",
                                                              1);
                                }

                                // A failed open for writing records the name and leaves the loop
                                // at once, so no later file in the batch is attempted; the failure
                                // summary below names it, and the finally block still turns remote
                                // mode off.
                                if (!strMessage.Contains("*"))
                                {
                                    strFileNameFail = strFileNameFail + strFileName[i] + ",";
                                    strFileNamePass = "Fail";
                                    break;
                                }

                                // iCount walks the table from 0, and the loop stops at the first
                                // line SendFileData reports as not sent, so the remaining lines
                                // are skipped but CLOSEFILE is still sent.
                                int iCount = 0;
                                System.Threading.Thread.Sleep(100);

                                // hashT is read by integer index here, so CustomHashTable is
                                // expected to keep an insertion order in which the keys
                                // overwritten above stay in their original places.
                                bool boolDataSent = true;
                                for (; iCount < hashT.Count && boolDataSent; iCount++)
                                {
                                    boolDataSent = SendFileData(hashT[iCount].ToString());
                                }

                                hashT = null;

                                if (this._isWireless)
                                {
                                    strMessage = this._config.SendCommand("CLOSEFILE", this._waitTime);
                                }
                                else
                                {
                                    strMessage = _ftdiDevice.SendReceiveCommand("CLOSEFILE", 1);
                                }
                                // A chunk not acknowledged fails the file.
                                if (!boolDataSent)
                                {
                                    // Clearing strMessage makes the "*" test below fail even when
                                    // CLOSEFILE itself was acknowledged.
                                    strMessage = string.Empty;
                                }
                            }

                            // strMessage here is the CLOSEFILE reply after a write, or the last
                            // reply from the existence check when nothing was written. After each
                            // file sent, the device directory is read again so the list shows the
                            // new file.
                            if (strMessage.Contains("*"))
                            {
                                // The success list records the .mjo form of the device name, so
                                // "pump.jbo" is added as "pump.mjo,".
                                strFileNamePassAll = strFileNamePassAll + Path.GetFileNameWithoutExtension(strFileName[i]) + ".mjo" + ',';
                                strFileNamePass = "Pass";

                                string strFiles = string.Empty;
                                
                                if (!this._isWireless)
                                {
                                    _ftdiDevice.DiscardInputBuffer();
                                }

                                strFiles = GetFileContentFromDevice("GETDIR");
                                UpdateList(strFiles);
                            }
                            else
                            {
                                // A failed file hides the wait message, reports the failure and
                                // ends the batch; later files are not tried and the summary below
                                // is skipped.
                                this.DisplayHelpWindow("", false);
                                MessageBox.Show(Translate("27134::Failed to send Job Order to ESA615"),
                                                                            Translate("22107::Job Order"),
                                                                            MessageBoxButtons.OK,
                                                                            MessageBoxIcon.Error,
                                                                            MessageBoxDefaultButton.Button1,
                                                                            MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }
                        }                        
                    }
                    else if(!_boolESA615Connected || !_boolIsESA615)
                    {
                        // While _ftdiDevice.IsCanceled is true the not-found box is suppressed,
                        // and the method goes on to finally without a message.
                        if (!_ftdiDevice.IsCanceled)
                        {
                            MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."),
                                     Translate("22107::Job Order"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.DefaultDesktopOnly);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Translate("27134::Failed to send Job Order to ESA615"),
                                                                         Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Error,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                }
                else
                {
                    // The outer else covers the case where either flag is false after
                    // ConnectWithDevice; no remote session was opened, so finally sends no
                    // RemoteOFF.
                    DisplayHelpWindow("", false);
                    if (!_ftdiDevice.IsCanceled)
                    {
                        MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."),
                                 Translate("22107::Job Order"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.DefaultDesktopOnly);
                    }
                }

                // strFileNamePass holds only the result of the last file handled, so "Pass" means
                // that the last file sent was acknowledged.
                if (strFileNamePass == "Pass")
                {
                    DisplayHelpWindow("", true);
                    MessageBox.Show(Translate("27133::Job Order(s) sent successfully to ESA615"),
                                                                       Translate("22107::Job Order"),
                                                                       MessageBoxButtons.OK,
                                                                       MessageBoxIcon.Information,
                                                                       MessageBoxDefaultButton.Button1,
                                                                       MessageBoxOptions.DefaultDesktopOnly);
                }

                // "Fail" is set only by a failed OPENFILE for writing, so this box shows that one
                // device name with a trailing comma in front of the translated text.
                if (strFileNamePass == "Fail")
                {
                    DisplayHelpWindow("", false);
                    MessageBox.Show(strFileNameFail + Translate("27134::Failed to send Job Order to ESA615"),
                                                                         Translate("22107::Job Order"),
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Error,
                                                                        MessageBoxDefaultButton.Button1,
                                                                        MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception e)
            {
                // The exception text is passed through Translate before it is shown, and finally
                // still hides the wait message and ends remote mode.
                MessageBox.Show(Translate(e.Message),
                                             Translate("22107::Job Order"),
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error,
                                             MessageBoxDefaultButton.Button1,
                                             MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                DisplayHelpWindow("", false);

                if (openedRemote)
                {

                    this.RemoteOFF();

                }
            }
        } // End UploadJobOrder
    }
}
