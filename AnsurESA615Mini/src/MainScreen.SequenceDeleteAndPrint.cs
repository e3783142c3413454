/*
 * Deletes and prints test sequences held on the instrument, keeps the check boxes and buttons of
 * three list views in step, and sets up the print document for each pass. Deleting sends one
 * delete command per checked sequence, over the wireless link or the serial device, and waits for
 * a reply. It then reads a directory listing and refreshes the list with it. Printing downloads
 * each checked sequence and saves it as a CSV file. It lists those files in _strFilesToPrint,
 * shows a preview bound to prnDoc, and then deletes the files. Both device actions enter remote
 * mode and leave it in finally, but only when entering it succeeded.
 */
using System;
using static AnsurESA615Mini.Framework.Application;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Ansur_Wifi_Utility;
using System.Windows.Forms;
using CoolPrintPreview;
using System.Drawing.Printing;

namespace AnsurESA615Mini
{
    public partial class MainScreen : Form
    {
        #region Initial Page

        #region Test Sequence

        /// <summary>
        /// Deletes each checked sequence from the instrument, reports the failed ones, and
        /// refreshes the list from the directory listing read last. It acts only when the list has
        /// items and both connection flags are true, and it asks for confirmation first.
        /// </summary>
        private void btndeleteTS_Click(object sender, EventArgs e)
        {
            // Set only after RemoteON succeeds, so finally calls RemoteOFF only when remote mode
            // was actually entered.
            bool boolRemoteConnected = false;
            try
            {
                // Names are gathered as "A, B, " with a trailing ", ", which is cut off before the
                // message is built.
                string strSuccessFileName = string.Empty;
                string strFailFileName = string.Empty;
                // Holds the directory listing read after a delete. The listing from the last item
                // processed is what UpdateList receives, and it stays empty if every send failed.
                string strFile = string.Empty;
                string strPacket = string.Empty;
                DialogResult dResult;
                // A missing instrument is tested before an empty list, so the connection message
                // takes priority over the "none available" message.
                if (lvwtestseqName.Items.Count > 0 && _boolESA615Connected && _boolIsESA615)
                {
                    if (lvwtestseqName.CheckedItems.Count > 0)
                    {
                        dResult = MessageBox.Show(Translate("27115::Are you sure, you want to delete the selected Test Sequence(s) from ESA615?"), Translate("22094::Test Sequence"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        if (dResult == DialogResult.Yes)
                        {
                            DisplayHelpWindow(Translate("27116::Deleting Test Sequence(s) from ESA615, please wait..."), true);
                            // If remote mode cannot be entered, nothing is deleted and only the
                            // generic failure message is shown.
                            if (RemoteON())
                            {
                                boolRemoteConnected = true;
                                foreach (ListViewItem item in lvwtestseqName.CheckedItems)
                                {
                                    bool result = false;
                                    strPacket = string.Empty;
                                    // On wireless, SendCommand returns the reply itself, and a "*"
                                    // anywhere in it counts as success. For item "Seq1", the
                                    // command is "DELFILE=Seq1.tem".
                                    if (_isWireless)
                                    {
                                        strPacket = _config.SendCommand("DELFILE=" + item.Text + ".tem", _waitTime);
                                        if (strPacket.Contains("*"))
                                        {
                                            result = true;
                                        }
                                    }
                                    else
                                    {
                                        // Stale bytes from an earlier exchange are dropped so they
                                        // are not read as this command's reply. Up to three
                                        // attempts are made, and result only says that the bytes
                                        // were sent; the reply is checked in the loop below.
                                        _ftdiDevice.DiscardInputBuffer();
                                        for (uint i1 = 0; i1 < 3; ++i1)
                                        {
                                            result = _ftdiDevice.SendData("DELFILE=" + item.Text + ".tem\r\n");
                                            if (result)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    
                                    // A failed send puts the item straight onto the failure list
                                    // without waiting for any reply.
                                    if (result)
                                    {
                                        int waittimeout = 0;
                                        // Every path out of this loop is a break. On wireless it
                                        // runs exactly once, and on serial it repeats until a
                                        // reply arrives or the timeout counter reaches three.
                                        while (true)
                                        {
                                            strFile = string.Empty;
                                            if (_isWireless)
                                            {
                                                // The listing is fetched to refresh the list, but
                                                // success is still decided by the reply to the
                                                // delete command kept in strPacket.
                                                strFile = GetFileContentFromDevice("GETDIR");
                                                if (strPacket.Contains("*"))
                                                {
                                                    strSuccessFileName = strSuccessFileName + item.Text + ", ";
                                                    lvwtestseqName.Items.Remove(item);
                                                    break;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                uint uiActLen = 0;
                                                // Polls for the reply to the delete command. A reply
                                                // containing "*" or starting with "!" ends the wait;
                                                // any other content counts as data received and
                                                // resets the timeout.
                                                strPacket = _ftdiDevice.ReadDataInString(out uiActLen);
                                                uiActLen = 0;
                                                // Both a success ("*") and a refusal ("!") trigger a
                                                // fresh listing, so the list is refreshed either
                                                // way. Which of the two it was is decided afterwards
                                                // from strPacket.
                                                if (strPacket.Contains("*") || strPacket.StartsWith("!"))
                                                {
                                                    _ftdiDevice.DiscardInputBuffer();
                                                    for (uint i1 = 0; i1 < 3; ++i1)
                                                    {
                                                        result = _ftdiDevice.SendData("GETDIR");
                                                        if (result)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    if (result)
                                                    {
                                                        // Accumulates the listing until it ends with
                                                        // "*\r\n". Three consecutive empty reads, each
                                                        // followed by a 500 ms sleep, end the wait early, so
                                                        // about 1.5 s of silence gives up with a partial
                                                        // listing. Any read that returns bytes resets the
                                                        // counter.
                                                        while (true)
                                                        {
                                                            strFile += _ftdiDevice.ReadDataInString(out uiActLen);
                                                            if (strFile.EndsWith("*\r\n"))
                                                            {
                                                                break;
                                                            }
                                                            if (uiActLen > 0)
                                                            {
                                                                waittimeout = 0;
                                                            }
                                                            else
                                                            {
                                                                waittimeout++;
                                                                Thread.Sleep(500);
                                                            }
                                                            if (waittimeout >= 3)
                                                            {
                                                                break;
                                                            }
                                                            // Keeps the form painting during the wait. Other UI
                                                            // events, such as clicks on the list, can also run
                                                            // here while the delete loop is still in progress.
                                                            Application.DoEvents();
                                                        }
                                                    }

                                                    // Only a "*" reply counts as deleted: the name joins
                                                    // the success list and the row is removed. A "!"
                                                    // reply leaves strPacket without "*", so the check
                                                    // after the loop records a failure.
                                                    if (strPacket.Contains("*"))
                                                    {
                                                        strSuccessFileName = strSuccessFileName + item.Text + ", ";
                                                        lvwtestseqName.Items.Remove(item);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }

                                                }

                                                // Same timeout as the listing loop. For example,
                                                // three reads returning 0 bytes take the counter to
                                                // 1, 2 and 3 and break after about 1.5 s. strPacket
                                                // then lacks "*", so the item is counted as failed.
                                                if (uiActLen > 0)
                                                {
                                                    waittimeout = 0;
                                                }
                                                else
                                                {
                                                    waittimeout++;
                                                    Thread.Sleep(500);
                                                }
                                                if (waittimeout >= 3)
                                                {
                                                    break;
                                                }
                                                Application.DoEvents();
                                            }
                                        }

                                        // Catches the "!" reply, the timeout and a wireless reply
                                        // without "*" in one place.
                                        if (!strPacket.Contains("*"))
                                        {
                                            strFailFileName = strFailFileName + item.Text + ", ";
                                        }
                                    }
                                    else
                                    {
                                        strFailFileName = strFailFileName + item.Text + ", ";
                                    }
                                }

                                string strfinalmessage = string.Empty;
                                MessageBoxIcon mIcon = MessageBoxIcon.Information;
                                // The success text appears only when nothing failed. If anything
                                // failed, the message uses the error icon and names only the
                                // failed sequences.
                                if (strSuccessFileName.Length > 0 && strFailFileName.Length <= 0)
                                {
                                    strSuccessFileName = strSuccessFileName.Substring(0, strSuccessFileName.Length - 2);
                                    if (strfinalmessage.Length > 0)
                                    {
                                        strfinalmessage += Environment.NewLine;
                                    }
                                    strfinalmessage += Translate("27117::Test Sequence(s) deleted successfully");
                                }
                                else if (strFailFileName.Length > 0)
                                {
                                    strFailFileName = strFailFileName.Substring(0, strFailFileName.Length - 2);
                                    if (strfinalmessage.Length > 0)
                                    {
                                        strfinalmessage = strfinalmessage + Environment.NewLine + Environment.NewLine;
                                    }
                                    strfinalmessage += Translate("27118::Failed to delete the Test Sequence(s)");
                                    strfinalmessage += " ";
                                    strfinalmessage += strFailFileName;
                                    // The trailing period is added only when more than one name is
                                    // listed. For example, "A, B, " is trimmed to "A, B" and gives
                                    // "... A, B.", while a single "A" gets no period.
                                    if (strFailFileName.Contains(","))
                                    {
                                        strfinalmessage += ".";
                                    }
                                    mIcon = MessageBoxIcon.Error;
                                }
                                // With ten or fewer rows left, delete is always disabled, and
                                // upload and play are disabled too when nothing is checked. With
                                // more rows, all three are disabled only when nothing is checked.
                                if (lvwtestseqName.Items.Count <= 10)
                                {
                                    btndeleteTS.Enabled = false;
                                    if (lvwtestseqName.CheckedItems.Count == 0)
                                    {
                                        btnuploadTS.Enabled = false;
                                        btnplayTS.Enabled = false;
                                    }
                                }
                                else if (lvwtestseqName.CheckedItems.Count == 0)
                                {
                                    btndeleteTS.Enabled = false;
                                    btnuploadTS.Enabled = false;
                                    btnplayTS.Enabled = false;
                                }

                                // Modify and play need exactly one checked sequence.
                                if (lvwtestseqName.CheckedItems.Count != 1)
                                {
                                    btnmodifyTS.Enabled = false;
                                    btnplayTS.Enabled = false;
                                }

                                DisplayHelpWindow("", false);
                                if (strfinalmessage.Length > 0)
                                {
                                    MessageBox.Show(strfinalmessage, Translate("22094::Test Sequence"), MessageBoxButtons.OK, mIcon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                }
                                // Rebuilds the list from the listing text. If the last item never
                                // got as far as a listing, an empty string is passed.
                                UpdateList(strFile);
                            }
                            else
                            {
                                MessageBox.Show(Translate("27118::Failed to delete the Test Sequence(s)"), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Translate("27119::No Test Sequence(s) are selected to delete"), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else if (!_boolESA615Connected || !_boolIsESA615)
                {
                    // Shown when either connection flag is false, even if the list is also empty.
                    // The "none available" branch below is reached only with an empty list and
                    // both flags true.
                    MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                else
                {
                    MessageBox.Show(Translate("27120::No Test Sequence(s) are available to delete"), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception mex)
            {
                // Exceptions are only logged, with no message to the user; finally still resets
                // the UI and leaves remote mode.
                LogData.WriteLog("  Exception :: " + mex.Message);
            }

            finally
            {
                // Unchecking each item raises ItemChecked, so the button states are recomputed
                // from an empty selection. Upload is then enabled only if txtTS has text, whatever
                // the earlier steps set.
                DisplayHelpWindow("", false);
                foreach (ListViewItem item in lvwtestseqName.CheckedItems)
                {
                    item.Checked = false;
                }

                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }

                if(boolRemoteConnected)
                {
                    RemoteOFF();
                }
            }
        }

        /// <summary>
        /// Recomputes the Test Sequence buttons whenever an item's check state changes. Get, delete
        /// and print need at least one checked item. Play and modify need exactly one, and create
        /// and PLTS stay enabled.
        /// </summary>
        private void lvwtestseqName_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // Clears the row highlight that clicking leaves behind. Clearing it raises
                // ItemSelectionChanged, which ignores the change while _boolProgress is set.
                foreach (ListViewItem item in lvwtestseqName.Items)
                {
                    item.Selected = false;
                }

                // On any uncheck, the chkslaTS check box is cleared, with _boolInit held true
                // around that change and the button updates.
                if (!e.Item.Checked)
                {
                    _boolInit = true;
                    chkslaTS.Checked = false;
                    if (lvwtestseqName.CheckedItems.Count > 0)
                    {
                        btngetTS.Enabled = true;
                        btnplayTS.Enabled = true;
                        btndeleteTS.Enabled = true;
                        btnprintTS.Enabled = true;
                        btnPLTS.Enabled = true;
                        btncreateTS.Enabled = true;
                        btnmodifyTS.Enabled = false;
                    }
                    else
                    {
                        btngetTS.Enabled = false;
                        btnplayTS.Enabled = false;
                        btndeleteTS.Enabled = false;
                        btnprintTS.Enabled = false;
                        btnPLTS.Enabled = true;
                        btncreateTS.Enabled = true;
                        btnmodifyTS.Enabled = false;
                    }
                    _boolInit = false;
                }
                else if (lvwtestseqName.CheckedItems.Count == 1)
                {
                    // First check, so exactly one item is checked and every button is enabled.
                    btngetTS.Enabled = true;
                    btnplayTS.Enabled = true;
                    btndeleteTS.Enabled = true;
                    btnprintTS.Enabled = true;
                    btnPLTS.Enabled = true;
                    btncreateTS.Enabled = true;
                    btnmodifyTS.Enabled = true;
                }
                else
                {
                    btngetTS.Enabled = true;
                    btnplayTS.Enabled = false;
                    btndeleteTS.Enabled = true;
                    btnprintTS.Enabled = true;
                    btnPLTS.Enabled = true;
                    btncreateTS.Enabled = true;
                    btnmodifyTS.Enabled = false;
                }

                // This pass overrides the branches above. For example, unchecking down to one item
                // first sets modify false, then re-enables it here; checking a second item
                // disables play and modify.
                if (lvwtestseqName.CheckedItems.Count == 1)
                {
                    btnplayTS.Enabled = true;
                    btnmodifyTS.Enabled = true;
                    btngetTS.Enabled = true;
                    btndeleteTS.Enabled = true;
                    btnprintTS.Enabled = true;
                }
                else
                {
                    btnplayTS.Enabled = false;
                    btnmodifyTS.Enabled = false;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Makes a click on a row toggle its check box instead of leaving it selected.
        /// _boolProgress stays true while the toggle and the clearing run, so the selection events
        /// they raise do not toggle the item again.
        /// </summary>
        private void lvwtestseqName_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!_boolProgress)
            {
                _boolProgress = true;
                if (e.Item.Checked)
                {
                    e.Item.Checked = false;
                }
                else
                {
                    e.Item.Checked = true;
                }
                foreach (ListViewItem item in lvwtestseqName.Items)
                {
                    item.Selected = false;
                }
                _boolProgress = false;
            }
        }
        #endregion

        #region Job Order

        /// <summary>
        /// Job-order counterpart of the test-sequence handler. Print and delete are enabled while
        /// any item is checked, and PLJO is always enabled.
        /// </summary>
        private void lvwJOName_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                foreach (ListViewItem item in lvwJOName.Items)
                {
                    item.Selected = false;
                }
                // An uncheck also clears chkslaJO, with _boolInit held true around it, matching
                // the test-sequence list.
                if (!e.Item.Checked)
                {
                    _boolInit = true;
                    chkslaJO.Checked = false;
                    if (lvwJOName.CheckedItems.Count > 0)
                    {
                        btnPrintJO.Enabled = true;
                        btnDeleteJO.Enabled = true;
                        btnPLJO.Enabled = true;
                    }
                    else
                    {
                        btnPrintJO.Enabled = false;
                        btnDeleteJO.Enabled = false;
                        btnPLJO.Enabled = true;
                    }
                    _boolInit = false;
                }
                else
                {
                    btnPrintJO.Enabled = true;
                    btnDeleteJO.Enabled = true;
                    btnPLJO.Enabled = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Toggles the clicked job order's check box. _boolProgress guards against the selection
        /// events raised by its own changes.
        /// </summary>
        private void lvwJOName_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!_boolProgress)
            {
                _boolProgress = true;
                if (e.Item.Checked)
                {
                    e.Item.Checked = false;
                }
                else
                {
                    e.Item.Checked = true;
                }
                foreach (ListViewItem item in lvwJOName.Items)
                {
                    item.Selected = false;
                }
                _boolProgress = false;
            }
        }

        #endregion

        #region Test Results

        /// <summary>
        /// Test-result counterpart. When the last check is removed, chkMTRFormat is also unchecked
        /// and disabled, so the format option is only offered while some result is checked.
        /// </summary>
        private void lvwtestResName_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                foreach (ListViewItem item in lvwtestResName.Items)
                {
                    item.Selected = false;
                }
                if (!e.Item.Checked)
                {
                    _boolInit = true;
                    chkslaTR.Checked = false;
                    if (lvwtestResName.CheckedItems.Count > 0)
                    {
                        btnPLTR.Enabled = true;
                        btndeleteTR.Enabled = true;
                        btnGetTR.Enabled = true;
                        chkMTRFormat.Enabled = true;
                    }
                    else
                    {
                        btnPLTR.Enabled = true;
                        btndeleteTR.Enabled = false;
                        btnGetTR.Enabled = false;
                        if (chkMTRFormat.Checked)
                        {
                            chkMTRFormat.Checked = false;
                        }
                        chkMTRFormat.Enabled = false;
                    }
                    _boolInit = false;
                }
                else if (lvwtestResName.CheckedItems.Count == 1)
                {
                    btnPLTR.Enabled = true;
                    btndeleteTR.Enabled = true;
                    btnGetTR.Enabled = true;
                    chkMTRFormat.Enabled = true;
                }
                else
                {
                    btnPLTR.Enabled = true;
                }                
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Toggles the clicked result's check box. _boolProgress guards against the selection
        /// events raised by its own changes.
        /// </summary>
        private void lvwtestResName_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!_boolProgress)
            {
                _boolProgress = true;
                if (e.Item.Checked)
                {
                    e.Item.Checked = false;
                }
                else
                {
                    e.Item.Checked = true;
                }
                foreach (ListViewItem item in lvwtestResName.Items)
                {
                    item.Selected = false;
                }
                _boolProgress = false;
            }
        }
        #endregion
        
        /// <summary>
        /// Disabled while the external process is being started, which prevents a second click from
        /// running during the call. Re-enabled in finally whatever the outcome.
        /// </summary>
        private void btncreateTS_Click(object sender, EventArgs e)
        {
            try
            {
                btncreateTS.Enabled = false;
                // The external process starts only when the plug-in check succeeds; otherwise an
                // information message is shown instead.
                if (CheckESA615FullPlugInExists())
                {
                    StartProcess("Ansur", "/$ESA615:AVPI-200,500", string.Empty);
                }
                else
                {
                    MessageBox.Show(Translate("27139::ESA615 Plug-In not found, please install and try again."), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception mex)
            {
                LogData.WriteLog("  Exception :: " + mex.Message);
            }
            finally
            {
                btncreateTS.Enabled = true;
            }
        }
        #endregion

        #region More Functions

        #region Print

        /// <summary>
        /// Closes the in-memory text reader after each pass and nulls it, so the next BeginPrint
        /// can open a fresh one and a later check sees no reader. Errors are ignored.
        /// </summary>
        private void prnDoc_EndPrint(object sender, PrintEventArgs e)
        {
            try
            {
                if (_srStringFileReader != null)
                {
                    _srStringFileReader.Close();
                    _srStringFileReader.Dispose();
                    _srStringFileReader = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Begins a print job.
        /// </summary>
        /// <param name="sender">A System.Object containing data related to this event</param>
        /// <param name="e">A System.EventArgs that contains the event data</param>
        private void prnDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            try
            {
                // Each pass, the preview's and then the printer's, starts afresh: from the first
                // entry and the first row, with no page continued.
                _intFilesCounter = 0;
                _boolSamePage = false;
                _intCounter = 0;
                _boolStartDrawLine = false;
                // A single in-memory text is printed from the start of each pass; files and job
                // orders are read by PrintPage, which opens the first one on the pass's first page.
                if (_strPrintFileName != string.Empty)
                {
                    // StringReader walks the characters of _strPrintFileName itself; it does not
                    // open a file at that path. The header flag is raised for every pass that
                    // prints this text.
                    _srStringFileReader = new StringReader(_strPrintFileName);
                    _boolPrintHeader = true;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Downloads each checked sequence, saves it as a CSV file, previews the files together,
        /// and deletes them afterwards. ConnectWithDevice refreshes the connection flags first. If
        /// the instrument is absent or nothing is checked, nothing happens apart from the reset in
        /// finally.
        /// </summary>
        private void btnprintTS_Click(object sender, EventArgs e)
        {
            bool boolRemoteConnected = false;
            try
            {
                btnprintTS.Enabled = false;
                string strMessage = string.Empty;
                string strFailedDownload = string.Empty;
                string strSuccessDownload = string.Empty;
                string strFile = string.Empty;
                string strAllCheckedItems = string.Empty;
                string strPacket = string.Empty;
                List<string> strCreatedfileslist = new List<string>();
                ConnectWithDevice();
                if (_boolESA615Connected && _boolIsESA615 && lvwtestseqName.CheckedItems.Count > 0)
                {
                    DisplayHelpWindow(Translate("27112::Getting Test Sequence(s) from ESA615, please wait..."), true);
                    if (lvwtestseqName.CheckedItems.Count >= 0)
                    {
                        // Counts every checked item, including failed downloads, so file-name
                        // indices can skip numbers.
                        int intPrintIndex = -1;
                        foreach (ListViewItem item in lvwtestseqName.CheckedItems)
                        {
                            strAllCheckedItems += item.Text + ",";
                        }
                        if (RemoteON())
                        {
                            boolRemoteConnected = true;
                            foreach (ListViewItem item in lvwtestseqName.CheckedItems)
                            {
                                intPrintIndex++;
                                bool boolSuccess = false;
                                strPacket = string.Empty;
                                // On success, SaveToCSV then writes _itdTemplateInfo, so the
                                // downloaded sequence must be in that field by this point.
                                boolSuccess = GetFile(item.Text + ".tem,R");
                                if (boolSuccess)
                                {
                                    strPacket = string.Empty;
                                    strSuccessDownload = strSuccessDownload + item.Text + ", ";
                                    // The file name has one-second resolution; the sequence's
                                    // place in the print list keeps two downloads within the same
                                    // second apart.
                                    string strSaveTofile= System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Ansur\\ESA615\\ESA615_Results_" + DateTime.Now.Day.ToString("00") + "_" + DateTime.Now.Month.ToString("00") + "_" + DateTime.Now.Year.ToString("0000") + "_" + DateTime.Now.Hour.ToString("00") + "_" + DateTime.Now.Minute.ToString("00") + "_" + DateTime.Now.Second.ToString("00") + "_" + intPrintIndex + ".csv";
                                    // For the second item saved at 14:05:09, the name ends
                                    // "ESA615_Results_DD_MM_YYYY_14_05_09_1.csv" under the user's
                                    // documents folder.
                                    SaveToCSV(_itdTemplateInfo, strSaveTofile, 1);
                                    strCreatedfileslist.Add(strSaveTofile);
                                }
                                else
                                {
                                    strFailedDownload = strFailedDownload + item.Text + ", ";
                                }
                            }
                            strFile = string.Empty;
                            // Failures are reported before the preview opens. Any sequences that
                            // did download are still previewed.
                            if (strFailedDownload.Length > 0)
                            {
                                strFailedDownload = strFailedDownload.Substring(0, strFailedDownload.Length - 2);
                                strFile = Translate("27114::Failed to download the Test Sequence(s) ");
                                strFile = strFile + strFailedDownload;
                                if (strFailedDownload.Contains(","))
                                {
                                    strFile += ".";
                                }
                                if (strFile.Length > 0)
                                {
                                    MessageBox.Show(strFile, Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                }
                            }

                            DisplayHelpWindow("", false);


                            // Sized to the successful downloads and filled in download order; the
                            // print passes read the files from it.
                            _strFilesToPrint = new string[strCreatedfileslist.Count];
                            for (int i = 0; i < strCreatedfileslist.Count; i++)
                            {
                                if (strCreatedfileslist[i].Length > 0)
                                {
                                    _strFilesToPrint[i] = strCreatedfileslist[i];
                                }
                            }

                            // The preview opens only if at least one download succeeded.
                            // _boolPrintTemplate is true only while the dialog is open.
                            if (strSuccessDownload.Trim() != string.Empty)
                            {
                                using (CoolPrintPreviewDialog cppdprintDialog = new CoolPrintPreviewDialog())
                                {
                                    // Each change of preview view toggles _boolView and restarts
                                    // row counting, through dlg_ViewChanged.
                                    cppdprintDialog.ViewChanged += new EventHandler(dlg_ViewChanged);
                                    _cppdPrintDialog = cppdprintDialog;
                                    cppdprintDialog.Document = prnDoc;
                                    cppdprintDialog.WindowState = FormWindowState.Maximized;
                                    _boolPrintTemplate = true;
                                    cppdprintDialog.ShowDialog(this);
                                    _boolPrintTemplate = false;

                                    // The CSV files exist only for this preview. Each one is
                                    // deleted after the dialog closes, and a file that cannot be
                                    // deleted is skipped silently.
                                    for (int i = 0; i < strCreatedfileslist.Count; i++)
                                    {
                                        try
                                        {
                                            File.Delete(strCreatedfileslist[i]);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    _strFilesToPrint = null;
                                    _intCounter = 0;
                                    // Resets the view flag so that the next preview starts in the
                                    // same state however many times the view was toggled.
                                    _boolView = true;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                    }
                }
            }
            catch (Exception mex)
            {
                // Any exception is logged and reported as a download failure. Remote mode is still
                // left in finally.
                LogData.WriteLog("  Exception :: " + mex.Message);
                MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                DisplayHelpWindow("", false);
                btnprintTS.Enabled = true;
                if(txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }

                if (boolRemoteConnected)
                {
                    RemoteOFF();
                }
            }
        }

        /// <summary>
        /// Flips _boolView and resets _intCounter each time the preview changes view, so the next
        /// render starts from the first row. It acts only after a preview dialog has been assigned.
        /// </summary>
        private void dlg_ViewChanged(object sender, EventArgs e)
        {
            try
            {
                if (_cppdPrintDialog != null)
                {
                    _intCounter = 0;
                    if (_boolView)
                        _boolView = false;
                    else
                        _boolView = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the report header string.
        /// </summary>
        private string ReadReportHeader()
        {
            // Returns the trimmed title text, the fixed default when the text is blank, or an
            // empty string if reading the text throws.
            try
            {
                if (txtPrintTittle.Text.Trim() != string.Empty)
                {
                    return txtPrintTittle.Text.Trim();
                }
                else
                {
                    return "Example Instruments";
                }
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the date in short format.
        /// </summary>
        private string ReadDate()
        {
            try
            {
                // Uses the short date pattern of the current culture.
                return DateTime.Today.ToShortDateString();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the text to print.txt in the application's startup folder, replacing any earlier
        /// content, and returns that path.
        /// </summary>
        private string FilePath(string strPrint)
        {
            string strPrintPath = Application.StartupPath + "\\print.txt";
            StreamWriter writer = new StreamWriter(strPrintPath);
            writer.Write(strPrint);
            writer.Close();

            return strPrintPath;
        }
        #endregion
        #endregion
    }
}
