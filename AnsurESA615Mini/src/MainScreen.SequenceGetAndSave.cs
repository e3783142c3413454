/*
 * Lets the main form print result files and device lists, close the instrument link on exit, and
 * copy test sequences from the ESA615 to disk as Ansur .mtt, .csv or .mtr files. Each print button
 * loads text into _srStringFileReader, assigns prnDoc to a maximized CoolPrintPreviewDialog, and
 * resets counters and flags once the modal preview closes. Get and Modify run the same steps: read
 * the checked list items, call RemoteON, call GetFile per item, ask for target names once, then
 * save _itdTemplateInfo through SaveToXML. Their finally blocks call RemoteOFF only when RemoteON
 * had succeeded, and set the upload button from whether txtTS holds a path.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using AnsurESA615Mini.Framework;
using AnsurESA615Mini.Framework.CustomException;
using System.Windows.Forms;
using static AnsurESA615Mini.Framework.Application;
using System.Collections.Generic;
using System.IO;
using CoolPrintPreview;

namespace AnsurESA615Mini
{
    #region Mainscreen Class
    /// <summary>
    /// Main Screen
    /// </summary>
    public partial class MainScreen : Form
    {
        #region Printing

        #region Button Events

        /// <summary>
        /// To print files with test results.
        /// Note that .CSV and .dta files can be printed along with test limits.
        /// And files from ESA615 only prints Results.  
        /// </summary>
        /// <param name="sender">object data</param>
        /// <param name="e">event data</param>
        /// 

        private void btnPrintTR_Click(object sender, EventArgs e)
        {
            try
            {
                // Print is turned off while a run is prepared; the finally block below turns
                // btnPrintTR back on whatever happens.
                btnPrint.Enabled = false;
                // The file counter and page flags are cleared on every click so state left by an
                // earlier preview does not carry into this run.
                _intFilesCounter = 0;
                _boolSamePage = false;
                _boolTestResults = false;
                if (txtPrintFileName.Text.Length > 0)
                {
                    // The box holds one full path, or a full path followed by bare names joined
                    // with ';'. For example "C:\r\a.csv;b.csv" splits into "C:\r\a.csv" and
                    // "b.csv", and only the first entry carries a directory.
                    _strFilesToPrint = txtPrintFileName.Text.Split(';');
                    // Only the first entry's folder is taken, so every later name is assumed to
                    // sit in that same folder.
                    String tmpFilePath = Path.GetDirectoryName(_strFilesToPrint[0]);
                    if (_strFilesToPrint.Length > 1)
                    {
                        //Appending the directory in which the actual file is located with the filename. 
                        for (int i = 1; i < _strFilesToPrint.Length; i++)
                        {
                            // Continuing the example, "b.csv" becomes "C:\r\b.csv", built with a
                            // literal backslash.
                            _strFilesToPrint[i] = tmpFilePath + '\\' + _strFilesToPrint[i];
                        }
                    }
                    StreamReader strReader = null;
                    // FileShare.ReadWrite lets a file that another program still holds open for
                    // writing be read. Only the first file is loaded here, all at once into a
                    // StringReader. A missing file makes FileStream throw, so control goes to the
                    // catch below and the error is only logged.
                    strReader = new StreamReader(new FileStream(_strFilesToPrint[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                    _srStringFileReader = new StringReader(strReader.ReadToEnd());
                    strReader.Close();

                    // A zero-byte first file takes the message branch instead of opening an empty
                    // preview.
                    FileInfo fileTest = new FileInfo(_strFilesToPrint[0]);
                    if (fileTest.Length > 0)
                    {
                        using (CoolPrintPreviewDialog dlg = new CoolPrintPreviewDialog())
                        {
                            // The dialog is also stored in _cppdPrintDialog so that other members
                            // can reach it while the preview is open.
                            dlg.ViewChanged += new EventHandler(dlg_ViewChanged);

                            _cppdPrintDialog = dlg;
                            dlg.Document = prnDoc;
                            dlg.WindowState = FormWindowState.Maximized;

                            // _boolPrintResults is true only while the modal preview is up,
                            // because ShowDialog blocks until the user closes it and the next
                            // lines then clear it.
                            _boolPrintResults = true;
                            dlg.ShowDialog(this);
                            // After the preview closes, the file list, the page counter and the
                            // view flag are reset so the next print starts from the first file and
                            // page.
                            _strFilesToPrint = null; // to clear the File name array.
                            _boolPrintResults = false;
                            _intCounter = 0;
                            _boolView = true; 
                        }
                    }
                    else
                    {
                        // The text shown is the whole box content, so a multi-file selection is
                        // listed in full.
                        MessageBox.Show(txtPrintFileName.Text + Translate("27143::" + " does not exists"), tabESA615MiniPlugIn.TabPages[tabESA615MiniPlugIn.SelectedIndex].Text, MessageBoxButtons.OK,
                         MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else
                {
                    // An empty box opens the file browser instead of printing, so the user can
                    // pick files first.
                    btnBrowseFile_Click(this, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the log and no message is shown; the finally block
                // still restores the button.
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                btnPrintTR.Enabled = true;
            }
        }
        /// <summary>
        /// Print the Test Result.
        /// </summary>
        /// <param name="sender">object data</param>
        /// <param name="e">event data</param>
        private void btnPLTR_Click(object sender, EventArgs e)
        {
            try
            {
                // _printList stays true only for this run, and the finally block resets it even if
                // the preview throws.
                _printList = true;
                btnPLTR.Enabled = false;
                _boolPLDate = false;
                string strToPrint = string.Empty;
                // Header line: seven empty comma fields put "Date:" and today's short date after
                // them, followed by a title line and a blank line.
                strToPrint += ",,,,,,," + "Date:";
                strToPrint += DateTime.Today.ToShortDateString() + "\r\n";
                strToPrint += "Test Results in ESA615" + "\r\n\r\n";
                foreach (ListViewItem lvwItem in lvwtestResName.Items)
                {
                    // Items are numbered from 1 in list order. For example a first item "Run A"
                    // prints as "1.  Run A".
                    strToPrint += (lvwItem.Index + 1).ToString() + ".  " + lvwItem.Text + "\r\n";
                }
                // The same text is kept both as _strPrintFileName and as the reader that prnDoc
                // prints through the preview.
                _strPrintFileName = strToPrint;
                _srStringFileReader = new StringReader(strToPrint);
                _boolDate = false;
               
                using (CoolPrintPreviewDialog dlg = new CoolPrintPreviewDialog())
                {
                    dlg.ViewChanged += new EventHandler(dlg_ViewChanged);

                    _cppdPrintDialog = dlg;
                    dlg.Document = prnDoc;
                    dlg.WindowState = FormWindowState.Maximized;

                    dlg.ShowDialog(this);
                    // The stored print text and page counter are cleared after the preview closes
                    // so a later print does not reuse them.
                    _strPrintFileName = string.Empty; // to clear the Print Data
                    _intCounter = 0;
                    _boolView = true;
                }
                
            }

            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                btnPLTR.Enabled = true;
                // _printList is cleared here rather than in the try block so that an exception
                // cannot leave it set.
                _printList = false;
            }
        }

        /// <summary>
        /// Print the Test Sequences
        /// </summary>
        /// <param name="sender">object data</param>
        /// <param name="e">event data</param>
        private void btnPLTS_Click(object sender, EventArgs e)
        {
            try
            {
                btnPLTS.Enabled = false;
                _boolPLDate = false;
                string strToPrint = string.Empty;
                // Same header layout as the results list: seven empty fields, "Date:", today's
                // short date, then the title line.
                strToPrint += ",,,,,,," + "Date:";
                strToPrint += DateTime.Today.ToShortDateString() + "\r\n";
                strToPrint += "Test Sequences in ESA615" + "\r\n\r\n";
                foreach (ListViewItem lvwItem in lvwtestseqName.Items)
                {
                    // Sequence names are numbered from 1 in list order, one per line, each ending
                    // with "\r\n".
                    strToPrint += (lvwItem.Index + 1).ToString() + ".  " + lvwItem.Text + "\r\n";
                }
                _strPrintFileName = strToPrint;
                // The reader is rebuilt from this text on every click, so the preview always shows
                // the current list.
                _srStringFileReader = new StringReader(strToPrint);
                _boolDate = false;
               
                using (CoolPrintPreviewDialog dlg = new CoolPrintPreviewDialog())
                {
                    dlg.ViewChanged += new EventHandler(dlg_ViewChanged);

                    _cppdPrintDialog = dlg;
                    dlg.Document = prnDoc;
                    dlg.WindowState = FormWindowState.Maximized;

                    dlg.ShowDialog(this);
                    // The print text and counter are cleared once the preview closes.
                    _strPrintFileName = string.Empty; // to clear the Print Data
                    _intCounter = 0;
                    _boolView = true;
                }
            }

            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                btnPLTS.Enabled = true;
                //To Change the state based on the availablity of the text
                if (txtTS.Text.Length > 0)
                {
                    // Upload is enabled only when txtTS holds a path; this is the same rule the
                    // Get and Modify handlers apply in their finally blocks.
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// FormCLosing
        /// </summary>
        /// <param name="sender">Sender data</param>
        /// <param name="e">Event data</param>
        private void MainScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The device is disconnected only if it is marked connected, and it is disposed in
                // both cases; the field is nulled so later code sees no device.
                if (_ftdiDevice != null)
                {
                    //To DC the device
                    if (_boolESA615Connected)
                    {
                        _ftdiDevice.DisConnect();
                        _boolESA615Connected = false;
                    }
                    _ftdiDevice.Dispose();
                    _ftdiDevice = null;
                }
                if (_srStringFileReader != null)
                {
                    // The print reader is closed when the form closes, so any text still held for
                    // printing is released with it.
                    _srStringFileReader.Close();
                    _srStringFileReader.Dispose();
                    _srStringFileReader = null;
                }
                if (ProcAnsur != null)
                {
                    // The process held in ProcAnsur is closed and disposed if one was started.
                    ProcAnsur.Close();
                    ProcAnsur.Dispose();
                    ProcAnsur = null;
                }
            }
            catch (Exception)
            {
                //No Log
            }
        }

        #region Modify Test Sequence.

        /// <summary>
        /// Modify Test Sequence
        /// </summary>
        /// <param name="sender">sender data</param>
        /// <param name="e">event data</param>
        private void btnmodifyTS_Click(object sender, EventArgs e)
        {
            // Records whether RemoteON succeeded, so that the finally block calls RemoteOFF only
            // after remote mode was entered.
            bool boolRemoteENOK = false;
            try
            {
                btnmodifyTS.Enabled = false;

                // Modify only works on exactly one checked sequence; any other count, or no
                // instrument, shows its message in the else branch below.
                if ((_boolESA615Connected == true) && (_boolIsESA615 == true) && (lvwtestseqName.CheckedItems.Count == 1))
                {
                    // The name dialog is shown only for the first successfully downloaded file.
                    // With exactly one checked item it is shown at most once.
                    bool boolGetFile = true;
                    string[] fileNames = new string[0];
                    int intCounter = 0;
                    List<string> listFileNames = new List<string>();
                    String sLfileNames = string.Empty;
                    DisplayHelpWindow(Translate("27112::Getting Test Sequence(s) from ESA615, please wait..."), true);

                    #region getting filename.
                    
                    // The checked names become the default target names offered by AskFileNames,
                    // in the same order as the checked items.
                    foreach (ListViewItem lvwItem in this.lvwtestseqName.CheckedItems)
                    {
                        listFileNames.Add(lvwItem.Text);
                    }
                    #endregion
                    // Remote mode must be on before any GetFile request; if it cannot be entered,
                    // nothing is downloaded and a failure message is shown.
                    if (RemoteON())
                    {
                        #region to download
                        boolRemoteENOK = true;
                        foreach (ListViewItem lvwItem in this.lvwtestseqName.CheckedItems)
                        {
                            intCounter++;
                            bool boolFileExists = false;
                            String dbPath = string.Empty;
                            // The request string is the item name plus ".tem,R". A true result
                            // means the file was fetched, and SaveToXML then writes
                            // _itdTemplateInfo.
                            boolFileExists = GetFile(lvwItem.Text + ".tem,R");
                            if (boolFileExists)
                            {
                                dbPath = string.Empty;

                                if (boolGetFile)
                                {
                                    boolGetFile = false;
                                    // Cancel in the name dialog returns at once; the finally block
                                    // still hides the help window, restores the buttons and turns
                                    // remote mode off.
                                    AskFileNames fileNameS = new AskFileNames(listFileNames,false,0);
                                    DisplayHelpWindow(string.Empty, false);
                                    fileNameS.ShowDialog();

                                    if (!fileNameS.CancelClicked)
                                    {
                                        fileNames = fileNameS.GetFileNames();
                                        fileNameS.Dispose();
                                        fileNameS = null;
                                        // The target is the user's Documents folder plus
                                        // "\Ansur\ESA615\" and the chosen name with ".mtt". For
                                        // example the name "Seq1" gives
                                        // "...\Ansur\ESA615\Seq1.mtt". Index 0 is used because
                                        // exactly one item is checked.
                                        dbPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Ansur\\ESA615\\" + fileNames[0] + ".mtt";
                                        // SaveToXML rethrows on failure, so a failed save jumps to
                                        // the catch below and the editor is not started.
                                        SaveToXML(_itdTemplateInfo, dbPath);
                                        DisplayHelpWindow(string.Empty, false);
                                        if (CheckESA615FullPlugInExists())
                                        {
                                            // Remote mode is turned off before Ansur is started
                                            // with the edit switch and the saved path.
                                            RemoteOFF();
                                            if (StartProcess("Ansur", "/$ESA615:AVPI-200,500", "/e" + dbPath))//command for main
                                            {
                                                // On a successful start, the saved path goes into
                                                // txtTS with the caret at its end, which makes the
                                                // finally block enable upload.
                                                txtTS.Text = dbPath;
                                                txtTS.Select(txtTS.Text.Length, 0);
                                            }
                                            else
                                            {
                                                MessageBox.Show(Translate("27139::ESA615 Plug-In not found, please install and try again."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(Translate("27139::ESA615 Plug-In not found, please install and try again."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                        }
                                    }
                                    else
                                    {
                                        fileNameS.Dispose();
                                        fileNameS = null;                                        
                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                }
                            }
                            else
                            {
                                MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                                       MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                            }
                        }
                        #endregion
                    }
                    else
                    {
                        MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else
                {
                    // Messages are picked in this order: no instrument, then nothing checked, then
                    // more than one checked. Any other case, such as an empty list, gets the
                    // generic failure message.
                    if ((_boolESA615Connected == false) || (_boolIsESA615 == false))
                    {
                        MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else if ((this.lvwtestseqName.Items.Count > 0) && (this.lvwtestseqName.CheckedItems.Count == 0))
                    {
                        MessageBox.Show(Translate("27125::No Test Sequence(s) are selected. Please select Test Sequence(s) and try again."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                                            MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else if ((this.lvwtestseqName.Items.Count > 0) && (this.lvwtestseqName.CheckedItems.Count > 1))
                    {
                        MessageBox.Show(Translate("27111::Please select only one Test Sequence for modification"), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                                            MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else
                    {
                        MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                DisplayHelpWindow(string.Empty, false);
                btnmodifyTS.Enabled = true;
                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
                if (boolRemoteENOK)
                {
                    RemoteOFF();
                }
            }
        }

        #endregion

        #region Get Test Sequence

        /// <summary>
        /// Get the Test sequence. 
        /// </summary>
        /// <param name="sender">sender data</param>
        /// <param name="e">event data</param>
        private void btngetTS_Click(object sender, EventArgs e)
        {
            // Like the flag in Modify, this makes sure RemoteOFF runs in finally only after
            // RemoteON returned true.
            bool boolRemoteONOK = false;
            // The whole tab control stays disabled during the download so no other action can
            // start meanwhile; finally turns it back on.
            tabESA615MiniPlugIn.Enabled = false;
            try
            {
                string strMultipleTests = string.Empty;
                String sLfFailCaption = string.Empty, sLfSaveTS = string.Empty;
                String NegQuote = string.Empty;

                btngetTS.Enabled = false;
                // The method connects first, so Get works even before the user has connected by
                // hand; with no connection, or nothing checked, the else branch below says so.
                ConnectWithDevice();                
                if ((_boolESA615Connected == true) && (_boolIsESA615 == true) && (this.lvwtestseqName.CheckedItems.Count > 0))
                {
                    DisplayHelpWindow(Translate("27101::Getting files from ESA615, please wait..."), true);
                    #region getting test sequence names
                    // True until the first successful download, when the name dialog is shown once
                    // for all checked items.
                    bool boolExistTem = true;
                    // Starts at -1 so that the increment at the top of the loop gives 0 for the
                    // first checked item. It then indexes fileNames in the same order that
                    // listFileNames was built.
                    int intCounter = -1;
                    List<string> listFileNames = new List<string>();
                    string[] fileNames = new string[0];
                    foreach (ListViewItem lvwItem in this.lvwtestseqName.CheckedItems)
                    {
                        listFileNames.Add(lvwItem.Text);
                    }
                    #endregion
                    if (RemoteON())
                    {
                        #region to download
                        boolRemoteONOK = true;
                        foreach (ListViewItem lvwItem in this.lvwtestseqName.CheckedItems)
                        {
                            intCounter++;
                            bool boolFileExists = false;
                            // Each checked sequence is fetched on its own; a false result adds its
                            // name to the failure list instead of saving it.
                            boolFileExists = GetFile(lvwItem.Text + ".tem,R");
                            if (boolFileExists)
                            {
                                if (boolExistTem)
                                {
                                    boolExistTem = false;
                                    AskFileNames fileNameS = new AskFileNames(listFileNames,false,0);
                                    DisplayHelpWindow(string.Empty, false);
                                    fileNameS.ShowDialog();

                                    if (!fileNameS.CancelClicked)
                                    {
                                        fileNames = fileNameS.GetFileNames();
                                        fileNameS.Dispose();
                                        fileNameS = null;

                                        // Saved names are gathered as "'a', 'b', ", and the
                                        // trailing separator is cut off after the loop.
                                        sLfSaveTS = sLfSaveTS + "'" + fileNames[intCounter] + "', ";
                                        DisplayHelpWindow(Translate("27112::Getting Test Sequence(s) from ESA615, please wait..."), true);


                                    }
                                    else
                                    {
                                        fileNameS.Dispose();
                                        fileNameS = null;
                                        
                                        return;
                                    }
                                }
                                else
                                {
                                    // For later items, a name is added to the success text only if
                                    // the dialog returned enough names to cover this index.
                                    if (fileNames.Length > intCounter)
                                    {
                                        sLfSaveTS = sLfSaveTS + "'" + fileNames[intCounter] + "', ";
                                    }
                                }
                                // ".mtt" is added only when the chosen name lacks it, in any
                                // letter case. For example "Seq1" is saved as "Seq1.mtt", while
                                // "Seq1.MTT" is kept as it is.
                                if (fileNames[intCounter].EndsWith(".mtt", StringComparison.OrdinalIgnoreCase))
                                {
                                    SaveToXML(_itdTemplateInfo, Environment.GetFolderPath(
                                     Environment.SpecialFolder.Personal) + "\\Ansur\\ESA615\\" + fileNames[intCounter]);
                                }
                                else
                                {
                                    SaveToXML(_itdTemplateInfo, Environment.GetFolderPath(
                                 Environment.SpecialFolder.Personal) + "\\Ansur\\ESA615\\" + fileNames[intCounter] + ".mtt");
                                }
                            }
                            else
                            {
                                // Names that could not be fetched are collected as "x, y, " for
                                // the summary message.
                                sLfFailCaption = sLfFailCaption + lvwItem.Text + ", ";
                            }
                        }


                        #endregion
                        #region for remote OFF
                        string sFinalMsg = string.Empty;

                        if (sLfSaveTS.Length > 0)
                        {
                            // The last two characters ", " are removed. For example "'a', 'b', "
                            // becomes "'a', 'b'". Only the folder is reported, not the names.
                            sLfSaveTS = sLfSaveTS.Substring(0, sLfSaveTS.Length - 2);
                            sFinalMsg = sFinalMsg + Translate("27113::Test Sequence(s) are downloaded at the location ") + Environment.GetFolderPath(
                                 Environment.SpecialFolder.Personal) + "\\Ansur\\ESA615\\";
                        }
                        if (sLfFailCaption.Length > 0)
                        {
                            // For example "x, y, " becomes "x, y". The period is added only when a
                            // comma remains, which means two or more sequences failed.
                            sLfFailCaption = sLfFailCaption.Substring(0, sLfFailCaption.Length - 2);
                            if (sFinalMsg.Length > 0)
                            {
                                sFinalMsg = sFinalMsg + Environment.NewLine + Environment.NewLine;
                            }
                            sFinalMsg = sFinalMsg + Translate("27114::Failed to download the Test Sequence(s) ") + sLfFailCaption;
                            if (sLfFailCaption.Contains(","))
                            {
                                sFinalMsg = sFinalMsg + ".";
                            }
                        }
                        DisplayHelpWindow(string.Empty, false);
                        // The summary is shown only if at least one sequence was saved or failed.
                        if (sFinalMsg != string.Empty)
                        {
                            MessageBox.Show(sFinalMsg, Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                              MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);


                        }
                        #endregion
                    }
                    else
                    {
                        MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else
                {
                    if ((_boolESA615Connected == false) || (_boolIsESA615 == false))
                    {
                        // No message is shown when the connection attempt was canceled by the
                        // user.
                        if (!_ftdiDevice.IsCanceled)
                        {
                            MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                   MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                    }
                    else if ((this.lvwtestseqName.Items.Count > 0) && (this.lvwtestseqName.CheckedItems.Count == 0))
                    {
                        MessageBox.Show(Translate("27125::No Test Sequence(s) are selected. Please select Test Sequence(s) and try again."), Translate("22094::Test Sequence"), MessageBoxButtons.OK,
                                                            MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else
                    {
                        MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
                // The failure message is shown unless the inner exception's message contains
                // "404". Every exception is logged either way.
                if (ex.InnerException == null || !ex.InnerException.Message.Contains("404"))
                {
                    MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                                MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }

            }
            finally
            {
                DisplayHelpWindow(string.Empty, false);
                btngetTS.Enabled = true; 
                tabESA615MiniPlugIn.Enabled = true;
                //To Change the state based on the availablity of the text
                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
                if (boolRemoteONOK)
                {
                    RemoteOFF();
                }
            }
        }

        /// <summary>
        /// Save To XML
        /// </summary>
        /// <param name="itdDta">template data</param>
        /// <param name="strFilename">file to be saved</param>
        private void SaveToXML(InstrumentTemplateData itdDta, String strFilename)
        {
            try
            {
                // Any existing file is deleted first, and a failure to delete is ignored, so
                // SaveToAnsurFile then writes over the old file or fails on it.
                XMLData xdXml = new XMLData(1);
                if (File.Exists(strFilename))
                {
                    DisplayHelpWindow(string.Empty, false);
                    try
                    {
                        File.Delete(strFilename);
                    }
                    catch { }
                }
                // Any exception from the write reaches the caller through the rethrow below.
                xdXml.SaveToAnsurFile(itdDta, strFilename, false);
                xdXml = null;
            }
            catch (System.Exception)
            {
                //Don't show message box or log error file because of Ansur code; the error is
                //passed on so the caller does not go on as if the file were saved.
                throw;
            }
            finally
            {
                // This runs on every call, including calls from Modify, so the Get button is
                // always turned back on here.
                btngetTS.Enabled = true;
            }
        }

        /// <summary>
        /// To Save the file in csv format
        /// </summary>
        /// <param name="itdDta">Data from the device XML</param>
        /// <param name="sFileName">Filename with which the data will be stored</param>
        /// <param name="intFileType">To find out either the test results are "Pass Only" and has a negative value</param>
        private void SaveToCSV(InstrumentTemplateData itdDta, String sFileName, int intFileType)
        {
            try
            {
                XMLData xdXML = new XMLData(0);

                // The CSV text is built before the existing file is touched. If it comes back
                // empty, the old file has still been deleted by the time the exception below is
                // thrown.
                string strCSV = xdXML.SaveToCSVformat(itdDta, sFileName, intFileType);

                if (System.IO.File.Exists(sFileName))
                {
                    DisplayHelpWindow(string.Empty, false);
                    try
                    {
                        System.IO.File.Delete(sFileName);
                    }
                    catch
                    {
                        // If the old file cannot be deleted, the user is told and nothing is
                        // written.
                        MessageBox.Show(Translate("27144::Failed to overwrite the file"), tabESA615MiniPlugIn.TabPages[tabESA615MiniPlugIn.SelectedIndex].Text, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                }
                if (false == String.IsNullOrEmpty(strCSV))
                {
                    // append is false and Encoding.UTF8 is used, so the file is replaced and
                    // StreamWriter writes the UTF-8 byte order mark first.
                    System.IO.StreamWriter swWriter = new System.IO.StreamWriter(sFileName, false, Encoding.UTF8);
                    try
                    {
                        swWriter.Write(strCSV);
                        // The written CSV also becomes the print reader, so it can be printed
                        // without reading the file back.
                        _srStringFileReader = new StringReader(strCSV);
                    }
                    finally
                    {
                        swWriter.Close();
                        swWriter.Dispose();
                        swWriter = null;
                    }
                }
                else
                {
                    // An empty conversion result is reported as an XMLParserError
                    // FrameWorkException, which the catch below passes on to the caller.
                    throw new FrameWorkException(AnsurESA615Mini.Framework.CustomException.ExceptionStatus.XMLParserError);
                }
            }
            catch (FrameWorkException fwEx)
            {
                throw fwEx;                
            }
            //Don't show message box or log error file because of Ansur code.
            catch (Exception ex)
            {
                // Only exceptions other than FrameWorkException end here; they are logged and the
                // caller continues as if the save had succeeded.
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
        }
                
        /// <summary>
        /// Saving to MTR file including file name by giving "C:\\"
        /// </summary>
        /// <param name="itdDta">Instrument data</param>
        /// <param name="strFilename">File path with name with which the file will be saved</param>
        private void SaveToMTR(InstrumentTemplateData itdDta,String strFilename)
        {
            try
            {
                // If the old file cannot be deleted, a message is shown and nothing is written.
                XMLData xdXml = new XMLData(0);
                if (System.IO.File.Exists(strFilename))
                {
                    try
                    {
                        System.IO.File.Delete(strFilename);
                    }
                    catch
                    {
                        MessageBox.Show(Translate("27144::Failed to overwrite the file"), tabESA615MiniPlugIn.TabPages[tabESA615MiniPlugIn.SelectedIndex].Text, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                }                
                // Errors from the write are swallowed by the empty catch, so a caller cannot tell
                // whether the .mtr file was created.
                xdXml.SaveToAnsurFile(itdDta, strFilename, false);
            }
            //Don't show message box or log error file because of Ansur code.
            catch (System.Exception)
            {
                
            }
            finally
            {
                // As in SaveToXML, every call turns the Get button back on.
                btngetTS.Enabled = true;
            }
        }

        /// <summary>
        /// Add Header Text in Ansur format
        /// </summary>
        /// <param name="txtWriter">Text Writer</param>
        private void AddHeaderText(ref XmlWriter txtWriter)
        {
            try
            {
                // Writes an Application element with Name and Version attributes, containing
                // Kernel, Interface and PlugIn child elements that each get their own Name and
                // Version through WriteAtt. The caller must already have an open document on the
                // writer. Any exception is swallowed, which can leave elements unclosed.
                txtWriter.WriteStartElement("Application");
                WriteAtt(txtWriter, "Name", "Ansur");
                WriteAtt(txtWriter, "Version", "2.9.6");

                #region Kernal
                txtWriter.WriteStartElement("Kernel");
                WriteAtt(txtWriter, "Name", "CTestExecutive");
                WriteAtt(txtWriter, "Version", "1.2.0");
                // Each child is closed before the next one starts, so the three children are
                // siblings inside Application.
                txtWriter.WriteEndElement();
                #endregion
                #region Interface
                txtWriter.WriteStartElement("Interface");
                WriteAtt(txtWriter, "Name", "XML Parser");
                WriteAtt(txtWriter, "Version", "2.0.1");
                txtWriter.WriteEndElement();
                #endregion
                #region Plug In
                txtWriter.WriteStartElement("PlugIn");
                WriteAtt(txtWriter, "Name", "ESA615");
                WriteAtt(txtWriter, "Version", "0.0.0");
                txtWriter.WriteEndElement();
                #endregion
                // Closes Application, leaving the writer back at the level where the caller
                // started.
                txtWriter.WriteEndElement();
            }
            catch { }
        }

       
        #endregion

        #region Print -- Already Available
        private void txtPrintTittle_TextChanged(object sender, EventArgs e)
        {
            // Every edit of the title rebuilds the print header, so the preview matches the
            // current text.
            WritePrintHeader();
        }
       
        /// <summary>
        /// Browse files
        /// 
        /// </summary>
        /// <param name="sender">object data</param>
        /// <param name="e">event data</param>
        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                string stDbPath = string.Empty; // Device 615                
                // Only .csv and .dta files are offered, and more than one file may be picked. An
                // empty result leaves the current box text and controls as they were.
                string sFileNames = getFileExtentionCaseSensitive(BrowseFile("*.csv|*.dta", true));

                if (sFileNames.Length > 0)
                {
                    txtPrintFileName.Text = sFileNames;
                    txtPrintFileName.Select(txtPrintFileName.Text.Length, 0);
                    // Choosing .csv and .dta files together is rejected and the box cleared, so
                    // the checks below see empty text and finally turns printing off.
                    if (txtPrintFileName.Text.Contains(".dta") && txtPrintFileName.Text.Contains(".csv"))
                    {
                        MessageBox.Show(Translate("27185::Please select *.csv or *.dta file(s)"), Translate("22080::Test Result"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        txtPrintFileName.Clear();
                    }
                    // The CSV case offers one conversion, to .mtr, and enables printing and the
                    // title box.
                    if (txtPrintFileName.Text.Contains(".csv"))
                    {
                        cmbForDTAandCSVconverion.Items.Clear();
                        cmbForDTAandCSVconverion.Enabled = true;
                        cmbForDTAandCSVconverion.Font = new Font("Microsoft Sans Serif", 8.0F, FontStyle.Regular);
                        cmbForDTAandCSVconverion.Items.Add(Translate("27180::Convert *.csv to Ansur format(*.mtr)"));
                        cmbForDTAandCSVconverion.SelectedIndex = 0;
                        btnConvert.Enabled = true;
                        btnPrintTR.Enabled = true;
                        txtPrintTittle.Enabled = true;
                    }
                    // The DTA case offers conversion to .csv or to .mtr and turns printing and the
                    // title off, so .dta files must be converted before they can be printed. These
                    // checks are case-sensitive substring tests.
                    if (txtPrintFileName.Text.Contains(".dta"))
                    {
                        cmbForDTAandCSVconverion.Items.Clear();
                        cmbForDTAandCSVconverion.Enabled = true;
                        cmbForDTAandCSVconverion.Font = new Font("Microsoft Sans Serif", 8.0F, FontStyle.Regular);
                        cmbForDTAandCSVconverion.Items.Add(Translate("27181::Convert *.dta to *.csv format"));
                        cmbForDTAandCSVconverion.Items.Add(Translate("27182::Convert *.dta to Ansur format(*.mtr)"));
                        cmbForDTAandCSVconverion.SelectedIndex = 0;
                        btnConvert.Enabled = true;
                        btnPrintTR.Enabled = false;
                        txtPrintTittle.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
                //No Log
            }
            finally
            {
                // Whenever the box ends up empty, whether by an empty pick, a rejected mix or an
                // exception, printing and the title box are turned off.
                if (txtPrintFileName.Text.Length == 0)
                {
                    btnPrintTR.Enabled = false;
                    txtPrintTittle.Enabled = false;
                }
            }
        }
        #endregion
    }
    #endregion
}
