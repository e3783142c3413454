/*
 * Handles job-order deletion, test-sequence playback, form start-up and tab switching in the
 * ESA615 Mini plug-in window. It talks to the instrument over a USB FTDI link (_ftdiDevice) or a
 * wireless link (_config), and _isWireless chooses between them. Each device action in these
 * handlers runs its commands between RemoteON and RemoteOFF, tracks a successful RemoteON in a
 * local bRemote flag, and calls RemoteOFF from a finally block, so remote mode also ends after an
 * exception. Replies containing "*" count as success, and GETDIR listings go to UpdateList to
 * rebuild the on-screen lists. External Ansur programs start through StartProcess, which tracks
 * one static child process and blocks until it exits, and the instrument link is dropped before
 * the launch and reopened after it.
 */
using System;
using static AnsurESA615Mini.Framework.Application;
using System.Windows.Forms;

namespace AnsurESA615Mini
{
    public partial class MainScreen : Form
    {
        #region Public methods		
        /// <summary>
        /// Deletes every checked job order from the instrument with one DELFILE command per item,
        /// and removes each confirmed item from lvwJOName. It runs only when the list has items and
        /// an ESA615 is connected, asks for confirmation first, and shows one summary message at
        /// the end. bRemote records whether RemoteON succeeded, so the finally block turns remote
        /// mode off only in that case.
        /// </summary>
        private void btnDeleteJO_Click(object sender, EventArgs e)
        {
            bool bRemote = false;
            try
            {

                // sSuccess and sFailed collect item names, each followed by ", ", and the last two
                // characters are cut off before display.
                string sSuccess = string.Empty;
                String sFailed = string.Empty;
                Boolean blnis_remote_on = false;
                string sDeleteReply = string.Empty;
                bool bStarted;
                // iCount counts send retries first, then empty reads while waiting for the delete
                // reply, and the inner listing loop reuses it for its own empty reads.
                int iCount;
                int i;
                uint uiReceiveCount;
                // Cleared at the start of every pass of the reply loop, so after all items it
                // holds only what the latest pass read, not a merged listing.
                string strDirListing = string.Empty;

                System.Windows.Forms.MessageBoxIcon icon;

                // All three conditions must hold before anything is deleted. Otherwise the
                // branches below choose the message: "instrument not found" when either connection
                // flag is false, else "no job orders" for an empty list.
                if (lvwJOName.Items.Count > 0 && _boolESA615Connected && _boolIsESA615)
                {
                    if (lvwJOName.CheckedItems.Count > 0)
                    {
                        // Yes is the default button. Any other answer leaves without touching the
                        // device, but the finally block still unchecks every item.
                        DialogResult dgrs = MessageBox.Show(Translate("27128::Are you sure, you want to delete the selected Job Order(s) from ESA615?"), Translate("22107::Job Order"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        if (dgrs == DialogResult.Yes)
                        {
                            DisplayHelpWindow(Translate("27129::Deleting Job Order(s) from ESA615, please wait..."), true);
                            // RemoteON must succeed before any DELFILE is sent. If it fails,
                            // nothing is deleted and the generic failure message is shown.
                            if (blnis_remote_on || RemoteON())
                            {
                                bRemote = true;
                                // Items are handled in turn. A failure on one does not stop the
                                // rest; its name only goes into sFailed.
                                foreach (ListViewItem lvdoc in lvwJOName.CheckedItems)
                                {
                                    bStarted = false;
                                    blnis_remote_on = true;
                                    sDeleteReply = string.Empty;
                                    // On wireless, SendCommand returns the reply directly, so a
                                    // "*" in it both marks the send as started and, in the reply
                                    // loop, marks the delete as done.
                                    if (_isWireless)
                                    {
                                        sDeleteReply = _config.SendCommand("DELFILE=" + lvdoc.Text + ".jbo", _waitTime);

                                        if (sDeleteReply.Contains("*"))
                                        {
                                            bStarted = true;
                                        }
                                    }
                                    else
                                    {
                                        // Clears stale bytes so the reply read later belongs to
                                        // this DELFILE command.
                                        _ftdiDevice.DiscardInputBuffer();

                                        // Up to three attempts to write the command. If all three
                                        // fail, bStarted stays false and the item is counted as
                                        // failed without waiting for a reply.
                                        for (iCount = 0; iCount < 3; iCount++)
                                        {
                                            // On the wired link the command ends with CR LF. The
                                            // file name is the list text plus .jbo, so an item
                                            // "JO1" sends DELFILE=JO1.jbo.
                                            bStarted = _ftdiDevice.SendData("DELFILE=" + lvdoc.Text + ".jbo" + "\r\n");

                                            if (bStarted)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (bStarted)
                                    {
                                        // Restarts the empty-read counter for the reply wait.
                                        iCount = 0;

                                        // The reply loop ends when a reply holds "*" or starts
                                        // with "!", or after three empty reads in a row. The
                                        // wireless branch always ends it on its first pass.
                                        while (true)
                                        {
                                            strDirListing = string.Empty;
                                            if (_isWireless)
                                            {
                                                // On wireless, the listing is fetched once per
                                                // deleted item and kept in strDirListing for
                                                // UpdateList at the end.
                                                strDirListing = GetFileContentFromDevice("GETDIR");
                                                // The reply was already read when the command was
                                                // sent. "*" marks success, so the name goes to
                                                // sSuccess and the item leaves the list.
                                                if (sDeleteReply.Contains("*"))
                                                {
                                                    sSuccess = sSuccess + lvdoc.Text + ", ";
                                                    lvwJOName.Items.Remove(lvdoc);
                                                    break;
                                                }
                                                else
                                                {
                                                    // No "*": the loop ends and the check after it puts
                                                    // the item in sFailed.
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Each read returns what has arrived so far and
                                                // reports the byte count in uiReceiveCount. A reply
                                                // without a marker falls through to the wait logic
                                                // further down.
                                                uiReceiveCount = 0;

                                                sDeleteReply = _ftdiDevice.ReadDataInString(out uiReceiveCount);
                                                // Either marker ends the wait: "*" counts as success
                                                // and a leading "!" as failure. In both cases a
                                                // fresh GETDIR listing is read before the item is
                                                // sorted.
                                                if (sDeleteReply.Contains("*") || sDeleteReply.StartsWith("!"))
                                                {
                                                    // Drops leftover reply bytes so the listing read
                                                    // starts clean.
                                                    _ftdiDevice.DiscardInputBuffer();

                                                    // Up to three attempts to send GETDIR. If all fail,
                                                    // no listing is read and strDirListing stays empty
                                                    // for this pass.
                                                    for (i = 0; i < 3; i++)
                                                    {
                                                        bStarted = _ftdiDevice.SendData("GETDIR");
                                                        if (bStarted)
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    if (bStarted)
                                                    {
                                                        while (true)
                                                        {
                                                            // Listing chunks are appended until the text ends
                                                            // with "*\r\n", which the loop treats as a complete
                                                            // listing.
                                                            strDirListing += _ftdiDevice.ReadDataInString(out uiReceiveCount);

                                                            if (strDirListing.EndsWith("*\r\n"))
                                                            {
                                                                break;
                                                            }
                                                            else if (uiReceiveCount > 0)
                                                            {
                                                                // Data arrived, so the silence counter restarts.
                                                                iCount = 0;
                                                            }
                                                            else
                                                            {
                                                                // Each empty read waits 1 s. Three in a row, about 3
                                                                // s of silence, abandon the listing and leave
                                                                // strDirListing partial.
                                                                iCount++;
                                                                System.Threading.Thread.Sleep(1000);
                                                            }

                                                            if (iCount >= 3)
                                                            {
                                                                break;
                                                            }

                                                            // Keeps the window responsive while the UI thread
                                                            // polls the device.
                                                            Application.DoEvents();
                                                        }
                                                    }
                                                    // The delete result comes from the DELFILE reply,
                                                    // not from the listing. Both branches end the reply
                                                    // loop.
                                                    if (sDeleteReply.Contains("*"))
                                                    {
                                                        sSuccess = sSuccess + lvdoc.Text + ", ";
                                                        lvwJOName.Items.Remove(lvdoc);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }

                                                // No marker yet. Any received bytes reset the
                                                // counter, and an empty read waits 500 ms, so three
                                                // empty reads in a row (about 1.5 s) end the wait.
                                                if (uiReceiveCount > 0)
                                                {
                                                    iCount = 0;
                                                }
                                                else
                                                {
                                                    iCount++;
                                                    System.Threading.Thread.Sleep(500);
                                                }

                                                // A timeout leaves sDeleteReply without "*", so the
                                                // item is counted as failed after the loop.
                                                if (iCount >= 3)
                                                {
                                                    break;
                                                }

                                                Application.DoEvents();
                                            }
                                        }

                                        // Catches "!" replies, timeouts and wireless replies
                                        // without "*". An item that succeeded has already been
                                        // removed from the list.
                                        if (!sDeleteReply.Contains("*"))
                                        {
                                            sFailed = sFailed + lvdoc.Text + ", ";
                                        }

                                    }
                                    else
                                    {
                                        // The command could not be sent, so the item fails without
                                        // a reply wait.
                                        sFailed = sFailed + lvdoc.Text + ", ";
                                    }
                                }
                                string sErrMsg = string.Empty;
                                icon = MessageBoxIcon.Information;
                                // The success message appears only when nothing failed. A mix of
                                // successes and failures shows only the failure message, which
                                // names the failed items.
                                if (sSuccess.Length > 0 && sFailed.Length <= 0)
                                {
                                    // Cuts the trailing ", ", so "JO1, JO2, " becomes "JO1, JO2".
                                    sSuccess = sSuccess.Substring(0, sSuccess.Length - 2);

                                    if (sErrMsg.Length > 0)
                                    {
                                        sErrMsg += Environment.NewLine;
                                    }

                                    sErrMsg += Translate("27149::Job Order(s) deleted successfully");
                                }
                                else if (sFailed.Length > 0)
                                {
                                    sFailed = sFailed.Substring(0, sFailed.Length - 2);
                                    if (sErrMsg.Length > 0)
                                    {
                                        sErrMsg = sErrMsg + Environment.NewLine + Environment.NewLine;
                                    }

                                    sErrMsg += Translate("27130::Failed to delete the Job Order(s)");

                                    sErrMsg += " ";
                                    sErrMsg += sFailed;

                                    // With the trailing separator gone, a comma remains only
                                    // between names, so the period is added for several names
                                    // ("JO1, JO2.") but not for a single "JO1".
                                    if (sFailed.Contains(","))
                                    {
                                        sErrMsg += ".";
                                    }

                                    icon = MessageBoxIcon.Error;
                                }

                                // With ten or fewer items left, Delete is disabled, and Upload too
                                // when nothing is checked. With more items, Delete is disabled
                                // only when no item is checked.
                                if (lvwJOName.Items.Count <= 10)
                                {
                                    btnDeleteJO.Enabled = false;
                                    if (lvwJOName.CheckedItems.Count == 0)
                                    {
                                        btnUploadJO.Enabled = false;
                                    }
                                }
                                else if (lvwJOName.CheckedItems.Count == 0)
                                {
                                    btnDeleteJO.Enabled = false;
                                }

                                // Hides the progress window before the result dialog appears.
                                DisplayHelpWindow("", false);
                                if (sErrMsg.Length > 0)
                                {
                                    MessageBox.Show(sErrMsg, Translate("22107::Job Order"),
                                        MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.DefaultDesktopOnly);
                                }

                                // Refreshes the list from the last listing read. If no listing was
                                // fetched, strDirListing is empty or partial.
                                UpdateList(strDirListing);
                            }
                            else
                            {
                                // RemoteON failed, so no command was sent.
                                MessageBox.Show(Translate("27130::Failed to delete the Job Order(s)"), Translate("22107::Job Order"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Translate("27131::No Job Order(s) are available to delete"), Translate("22107::Job Order"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else if (!_boolESA615Connected || !_boolIsESA615)
                {
                    MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22107::Job Order"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                else
                {
                    MessageBox.Show(Translate("27131::No Job Order(s) are available to delete"), Translate("22107::Job Order"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. The finally block still hides the progress window,
                // resets the buttons and leaves remote mode.
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);

                // Upload is enabled again whenever txtJO1 holds text, whatever the outcome above.
                if (txtJO1.Text.Length > 0)
                {
                    btnUploadJO.Enabled = true;
                }

                if (lvwJOName.Items.Count == 0)
                {
                    btnPrintJO.Enabled = false;
                }

                // Unchecks whatever is still checked, including items whose delete failed.
                foreach (ListViewItem lvdoc in lvwJOName.CheckedItems)
                {
                    lvdoc.Checked = false;
                }

                // RemoteOFF runs only when RemoteON had succeeded.
                if (bRemote)
                {
                    RemoteOFF();
                }
            }
        }

        /// <summary>
        /// Sets up the form on load. It creates the device objects if absent, translates and
        /// disables the controls, fills the combo boxes and tooltips, makes sure the home directory
        /// exists, and then loads the starting tab through the tab-change handler.
        /// </summary>
        private void MainScreen_Load(object sender, EventArgs e)
        {
            try
            {
                // A new FTDIDevice starts unconnected, so both connection flags are cleared with
                // it.
                if (_ftdiDevice == null)
                {
                    _ftdiDevice = new FTDIDevice();
                    _boolESA615Connected = false;
                    _boolIsESA615 = false;
                }
                if (_config == null)
                {
                    // The wireless model is configured only when it is first created. A model that
                    // already exists keeps its settings.
                    _config = new Ansur_Wifi_Utility.ConfigurationUtilityModel(true);
                    _config.SetLogPath = "ESA615MiniDataLog_WIFI_Connector.txt";
                    _config.SetRegistryPath = "ESA615Mini";
                    _config.MonitorData = true;
                    _config.DontThrowExceptions = true;
                }

                // The title and all controls are translated here. Texts set later in this method
                // go through Translate one by one.
                this.Text = Translate(this.Text);
                GTranslate2.TranslateCtrls(this.Controls);
                // All action buttons and select-all boxes start disabled, so nothing can act on
                // the device before it has been found.
                btnPrint.Enabled = false;
                btnUploadJO.Enabled = false;
                btnuploadTS.Enabled = false;

                // btndeleteTS is set twice and the later false wins, so it also starts disabled.
                btndeleteTS.Enabled = true;
                btnPrintJO.Enabled = false;
                btnDeleteJO.Enabled = false;
                btnPLJO.Enabled = false;
                btnPLTR.Enabled = false;
                btnPrintTR.Enabled = false;
                btndeleteTR.Enabled = false;
                btnGetTR.Enabled = false;
                btngetTS.Enabled = false;
                btnplayTS.Enabled = false;
                btndeleteTS.Enabled = false;
                btnprintTS.Enabled = false;
                btnPLTS.Enabled = false;
                btncreateTS.Enabled = false;
                btnmodifyTS.Enabled = false;
                chkslaJO.Enabled = false;
                chkslaTR.Enabled = false;
                chkslaTS.Enabled = false;
                chkMTRFormat.Enabled = false;
                btnConvert.Enabled = false;
                picJOConnected.Visible = false;
                picTRConnected.Visible = false;
                picTSConnected.Visible = false;
                picbaZIG.Visible = false;
                picbbZIG.Visible = false;
                picbcZIG.Visible = false;

                // The print title box starts with the header returned by ReadPrintHeader.
                txtPrintTittle.Text = ReadPrintHeader();

                // The sequence and job combos get the same eight translated standards in the same
                // order, so one index selects the same standard in both.
                cboSeqStandard.Items.Add(Translate("27197::IEC60601-1-2nd Ed"));
                cboSeqStandard.Items.Add(Translate("27198::IEC60601-1-3rd Ed"));
                cboSeqStandard.Items.Add(Translate("27199::AAMI/ANSI ES-1:1993"));
                cboSeqStandard.Items.Add(Translate("27200::AS/NZS 3551"));
                cboSeqStandard.Items.Add(Translate("27201::IEC62353-Alternative"));
                cboSeqStandard.Items.Add(Translate("27202::IEC62353-Direct"));
                cboSeqStandard.Items.Add(Translate("27203::IEC62353-Differential"));
                cboSeqStandard.Items.Add(Translate("27204::NFPA99"));
                cboSeqStandard.SelectedIndex = 0;

                cboJobStandard.Items.Add(Translate("27197::IEC60601-1-2nd Ed"));
                cboJobStandard.Items.Add(Translate("27198::IEC60601-1-3rd Ed"));
                cboJobStandard.Items.Add(Translate("27199::AAMI/ANSI ES-1:1993"));
                cboJobStandard.Items.Add(Translate("27200::AS/NZS 3551"));
                cboJobStandard.Items.Add(Translate("27201::IEC62353-Alternative"));
                cboJobStandard.Items.Add(Translate("27202::IEC62353-Direct"));
                cboJobStandard.Items.Add(Translate("27203::IEC62353-Differential"));
                cboJobStandard.Items.Add(Translate("27204::NFPA99"));
                cboJobStandard.SelectedIndex = 0;

                // The conversion combo holds one browse entry and stays disabled.
                cmbForDTAandCSVconverion.Items.Add(Translate("27183::Browse for Test Result file(s)"));
                cmbForDTAandCSVconverion.SelectedIndex = 0;
                cmbForDTAandCSVconverion.Enabled = false;

                tabJoborder.ToolTipText = Translate("22305::Delete, Print or Send the Job Order(s) from/to ESA615.");
                tabtestresults.ToolTipText = Translate("22306::Get, Delete, Print or Convert the Test Result(s) from ESA615.");
                tabtestseq.ToolTipText = Translate("22307::Play, Create new, Modify, Get, Delete, Print or Send Test Sequence(s) from/to ESA615.");
                tabUploadFW.ToolTipText = Translate("22308::Update Firmware to ESA615");

                toolTip1.SetToolTip(btnDeleteJO, Translate("22309::Delete the selected Job Order(s) from ESA615"));
                toolTip1.SetToolTip(btnPrintJO, Translate("22310::Print the Job Order(s) from ESA615"));
                toolTip1.SetToolTip(btnPLJO, Translate("22311::Print the list of displayed Job Order(s) from ESA615"));
                toolTip1.SetToolTip(chkslaJO, Translate("22313::Select all the Job Orders from ESA615"));
                toolTip1.SetToolTip(btnUploadJO, Translate("22314::Send the selected Job Order to ESA615"));

                toolTip1.SetToolTip(btnGetTR, Translate("22317::Get the selected Test Result(s) from ESA615"));
                toolTip1.SetToolTip(btndeleteTR, Translate("22318::Delete the selected Test Result(s) from ESA615"));
                toolTip1.SetToolTip(btnPrintTR, Translate("22319::Print the selected Test Result(s) from ESA615"));
                toolTip1.SetToolTip(btnPLTR, Translate("22320::Print the list of displayed Test Result(s) from ESA615"));
                toolTip1.SetToolTip(chkslaTR, Translate("22321::Select all the Test Results from ESA615"));

                toolTip1.SetToolTip(chkslaTS, Translate("22323::Select all Test Sequences from ESA615"));
                toolTip1.SetToolTip(btndeleteTS, Translate("22324::Delete the selected Test Sequence(s) from ESA615"));
                toolTip1.SetToolTip(btncreateTS, Translate("22325::Create new Test Sequence"));
                toolTip1.SetToolTip(btngetTS, Translate("22326::Get the selected Test Sequence(s) from ESA615"));
                toolTip1.SetToolTip(btnmodifyTS, Translate("22327::Modify the selected Test Sequence from ESA615"));
                toolTip1.SetToolTip(btnprintTS, Translate("22328::Print the selected Test Sequence(s) from ESA615"));
                toolTip1.SetToolTip(btnPLTS, Translate("22329::Print the list of displayed Test Sequence(s) from ESA615"));
                toolTip1.SetToolTip(btnplayTS, Translate("22330::Play the selected Test Sequence from ESA615"));
                toolTip1.SetToolTip(btnuploadTS, Translate("22332::Send the selected Test Sequence to ESA615"));
                toolTip1.SetToolTip(llbRefreshTS, Translate("22334::Click 'Refresh' to connect and reload Test Sequence(s)"));
                toolTip1.SetToolTip(llbRefreshTR, Translate("22335::Click 'Refresh' to connect and reload Test Result(s)"));
                toolTip1.SetToolTip(llbRefJO, Translate("22336::Click 'Refresh' to connect and reload Job Order(s)"));
                toolTip1.SetToolTip(btnConvert, Translate("22337::Convert the .csv file to .mtr file"));
                toolTip1.SetToolTip(btnBrowseFile, Translate("22338::Browse for existing Test Result file(s)"));
                toolTip1.SetToolTip(btnBrowseTS, Translate("22339::Browse for existing Test Sequence file"));
                toolTip1.SetToolTip(btnBrowseJO, Translate("22340::Browse for existing Job Order file"));

                // Creates the home directory if missing, so later saves into it (such as the .mtt
                // files in btnplayTS_Click) have a target.
                if (!System.IO.Directory.Exists(ESA615_HOME_DIRECTORY))
                {
                    System.IO.Directory.CreateDirectory(ESA615_HOME_DIRECTORY);
                }
                // SelectedTabPage records the last tab whose data was loaded. The tab handler
                // returns to it when a switch is refused.
                SelectedTabPage = tabJoborder;

                // With any command-line argument, the other tab pages are removed from the tab
                // control, leaving the job orders, and the title changes to the job-order title.
                if (Environment.GetCommandLineArgs().Length > 1)
                {
                    // GetCommandLineArgs puts the program path at element 0, so Length > 1 means
                    // at least one argument was passed.
                    tabESA615MiniPlugIn.SelectedTab = tabJoborder;
                    tabESA615MiniPlugIn.Controls.Remove(tabtestresults);
                    tabESA615MiniPlugIn.Controls.Remove(tabtestseq);
                    tabESA615MiniPlugIn.Controls.Remove(tabUploadFW);
                    this.Text = Translate("27127::ESA615 Job Order");
                }
                else
                {
                    this.Text = Translate("27135::ESA615 Mini Plug-In");
                }
                // Called directly with a null sender to load data for whichever tab is selected at
                // this point.
                tabESA615MiniPlugIn_SelectedIndexChanged(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
        }

        /// <summary>
        /// Plays one checked test sequence. It reads the sequence from the instrument, saves it as
        /// a time-stamped .mtt file, releases the instrument link, runs the Ansur ESA615 plug-in on
        /// that file and waits for it to exit, then reconnects. wirelessFlag records a wireless
        /// reconnect attempt and keeps Play disabled afterwards.
        /// </summary>
        private void btnplayTS_Click(object sender, EventArgs e)
        {
            bool bRemote = false;
            bool wirelessFlag = false;
            try
            {
                // Play stays disabled during the run. The finally block enables it again unless a
                // wireless reconnect was attempted.
                btnplayTS.Enabled = false;
                string sMttFileName = string.Empty;

                // More than one checked sequence is refused before any device work. The return
                // still passes through finally, which enables the button again.
                if (lvwtestseqName.CheckedItems.Count > 1)
                {
                    MessageBox.Show(Translate("27154::More than one Test Sequence cannot execute"), Translate("22094::Test Sequence"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }

                // After the check above, exactly one item is checked here, so the loop below runs
                // once.
                if (_boolESA615Connected && _boolIsESA615 && lvwtestseqName.CheckedItems.Count > 0)
                {
                    string sSucess = string.Empty;
                    string sFailed = string.Empty;

                    // Set when the plug-in cannot be started. This suppresses the download-failure
                    // message further down, since a not-found message has already been shown.
                    Boolean blnfile_copy_failed = false;

                    DisplayHelpWindow(Translate("27112::Getting Test Sequence(s) from ESA615, please wait..."), true);
                    if (RemoteON())
                    {
                        bRemote = true;

                        bool bgetfilevalue;
                        foreach (ListViewItem lvdoc in lvwtestseqName.CheckedItems)
                        {
                            bgetfilevalue = false;
                            // GetFile gets the item name plus ".tem" and ",R". On success
                            // _itdTemplateInfo is written as XML to the new .mtt file.
                            bgetfilevalue = GetFile(lvdoc.Text + ".tem" + ",R");
                            if (bgetfilevalue == true)
                            {
                                sSucess = sSucess + lvdoc.Text + ", ";
                                // The name is the sequence name plus day, month, year, hour,
                                // minute and second, joined by underscores and zero-padded to two
                                // digits (four for the year). ESA615_HOME_DIRECTORY is joined by
                                // plain concatenation, so it must end with a path separator.
                                sMttFileName = ESA615_HOME_DIRECTORY + lvdoc.Text + "_" + DateTime.Now.Day.ToString("00") + "_" + DateTime.Now.Month.ToString("00") + "_" + DateTime.Now.Year.ToString("0000") + "_" + DateTime.Now.Hour.ToString("00") + "_" +
                                    DateTime.Now.Minute.ToString("00") + "_" + DateTime.Now.Second.ToString("00") + ".mtt";
                                SaveToXML(_itdTemplateInfo, sMttFileName);
                                DisplayHelpWindow("", false);
                            }
                            else
                            {
                                sFailed = sFailed + lvdoc.Text + ", ";
                            }
                        }

                        // The plug-in is launched only if CheckESA615FullPlugInExists reports it.
                        // Otherwise the not-found message is shown and nothing runs.
                        if (CheckESA615FullPlugInExists())
                        {
                            // Remote mode and the link are released before the launch. bRemote
                            // stays true, so finally calls RemoteOFF a second time.
                            RemoteOFF();
                            if (!_isWireless)
                            {
                                if (_ftdiDevice != null)
                                {
                                    _ftdiDevice.DisConnect();
                                }
                            }
                            else
                            {
                                if (_config != null)
                                {
                                    _config.DisconnectWireless();
                                    // The wireless disconnect also clears both connection flags.
                                    // The wired path leaves them as they are.
                                    _boolESA615Connected = _boolIsESA615 = false;
                                }
                            }

                            // StartProcess blocks until Ansur exits, or returns at once after
                            // bringing forward an Ansur it started earlier. False means the launch
                            // threw, for example when Ansur.exe is missing.
                            if (!StartProcess("Ansur", "/$ESA615:AVPI-200,500", "/r " + sMttFileName + " /h"))
                            {
                                blnfile_copy_failed = true;
                                MessageBox.Show(Translate("27139::ESA615 Plug-In not found, please install and try again."), Translate("22094::Test Sequence"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            }

                            DisplayHelpWindow("Please wait...", true);
                            if (!_isWireless)
                            {
                                if (_ftdiDevice != null)
                                {
                                    // The wired link reopens with the stored instrument info.
                                    _ftdiDevice.Connect(_strInstrumentInfo);
                                }
                            }
                            else
                            {
                                // _isWireless is cleared before reconnecting, so the check below
                                // reads true only if the reconnect set it again.
                                wirelessFlag = true;
                                _isWireless = false;
                                if (_config != null)
                                {
                                    if (_config.ConnectWireless())
                                    {
                                        ConnectWithDevice();
                                    }

                                }
                                // After a wireless reconnect Play stays off, and wirelessFlag
                                // stops finally from enabling it. UpdateTestSeqNames reloads the
                                // list only when the list is empty.
                                if (_isWireless)
                                {
                                    UpdateTestSeqNames();
                                    btnplayTS.Enabled = false;
                                }
                            }
                        }
                        else
                        {
                            blnfile_copy_failed = true;
                            MessageBox.Show(Translate("27139::ESA615 Plug-In not found, please install and try again."), Translate("22094::Test Sequence"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                        {
                            // This block runs whether or not the plug-in was found.
                            if (sSucess.Length > 0)
                            {
                                sSucess = sSucess.Substring(0, sSucess.Length - 2);
                            }

                            string strfail = string.Empty;

                            // The failed names, without their trailing ", ", follow the translated
                            // failure text.
                            if (sFailed.Length > 0)
                            {
                                sFailed = sFailed.Substring(0, sFailed.Length - 2);
                                if (strfail.Length > 0)
                                {
                                    strfail += Environment.NewLine;
                                }

                                strfail = strfail + Translate("27114::Failed to download the Test Sequence(s) ") + sFailed;
                            }

                            DisplayHelpWindow("", false);

                            // The download failure is reported only if no plug-in-not-found
                            // message was shown before.
                            if (strfail.Length > 0 && blnfile_copy_failed == false)
                            {
                                MessageBox.Show(strfail, Translate("22094::Test Sequence"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            }
                        }
                    }
                    else
                    {
                        // RemoteON failed, so no sequence was read.
                        MessageBox.Show(Translate("27114::Failed to download the Test Sequence(s) "), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else
                {
                    // There is no device or no checked item, and the message depends on which one
                    // is missing. If a device is present and the list is empty, nothing is shown.
                    DisplayHelpWindow("", false);
                    if (!_boolESA615Connected || !_boolIsESA615)
                    {
                        MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else if (lvwtestseqName.Items.Count > 0 && lvwtestseqName.CheckedItems.Count == 0)
                    {
                        MessageBox.Show(Translate("27125::No Test Sequence(s) are selected. Please select Test Sequence(s) and try again."), Translate("22094::Test Sequence"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);
                // Play is enabled again unless a wireless reconnect was attempted.
                if (!wirelessFlag)
                {
                    btnplayTS.Enabled = true;
                }

                // RemoteOFF runs whenever RemoteON had succeeded, even if the plug-in path already
                // called it.
                if (bRemote)
                {
                    RemoteOFF();
                }
            }
        }

        /// <summary>
        /// Writes sAtt="sVal" on the current element only when the value is not empty and is
        /// neither "-1" nor "-9999"; those two values leave the attribute out. Any exception,
        /// including the NullReferenceException from a null sVal, is swallowed and the attribute is
        /// skipped.
        /// </summary>
        private void WriteAtt(System.Xml.XmlWriter tw, string sAtt, string sVal)
        {
            try
            {
                if (sVal.Length > 0 && sVal != "-1" && sVal != "-9999")
                {
                    tw.WriteStartAttribute(sAtt);
                    tw.WriteValue(sVal);
                    tw.WriteEndAttribute();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a TestElement with an ID attribute, writes a closed PlugIn child holding the
        /// ESA615 name and the test ID, and then opens PlugInData with a PlugIn attribute.
        /// PlugInData and TestElement are both left open, so the caller writes the test data and
        /// then closes two elements. Exceptions are swallowed, and the writer stays wherever it
        /// stopped.
        /// </summary>
        private void AddElements(ref System.Xml.XmlWriter txtWriter, int testID, int intTestIDNo)
        {
            try
            {
                txtWriter.WriteStartElement("TestElement");

                // intTestIDNo becomes the element ID and testID the plug-in test ID. WriteAtt
                // drops either one if its value is -1 or -9999.
                WriteAtt(txtWriter, "ID", intTestIDNo.ToString());

                txtWriter.WriteStartElement("PlugIn");
                WriteAtt(txtWriter, "Name", "ESA615");
                WriteAtt(txtWriter, "TestID", testID.ToString());
                txtWriter.WriteEndElement();

                txtWriter.WriteStartElement("PlugInData");
                WriteAtt(txtWriter, "PlugIn", "ESA615");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts Ansur or AnsurMLC with the given arguments and blocks the calling UI thread until
        /// the child exits. Only one child is tracked, in the static ProcAnsur. While it is set, a
        /// call only brings that process's window forward and returns true. AnsurExited clears
        /// ProcAnsur when the child exits, and the catch clears it after a failed start and returns
        /// false.
        /// </summary>
        private bool StartProcess(string sExeName, string sArg, string sFilename)
        {
            try
            {
                if(ProcAnsur == null)
                {
                ProcAnsur = new System.Diagnostics.Process();
                }
                else
                {
                    SetForegroundWindow(ProcAnsur.MainWindowHandle);
                    return true;
                }
                if (sExeName == "AnsurMLC")
                {
                    // Four GetDirectoryName calls climb from the executable file to three levels
                    // above its folder. For root\a\b\c\app.exe they give root\a\b\c, root\a\b,
                    // root\a and then root, and AnsurMLC\AnsurMLC.exe is looked for under that
                    // root.
                    ProcAnsur.StartInfo.FileName = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Application.ExecutablePath)))) + "/AnsurMLC/" + "AnsurMLC.exe";
                }
                else
                {
                    // Any other sExeName, here "Ansur", resolves the same way to Ansur\Ansur.exe.
                    ProcAnsur.StartInfo.FileName = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Application.ExecutablePath)))) + "/Ansur/" + "Ansur.exe";
                }
                // With an empty sFilename only sArg is passed. Otherwise the file name follows
                // sArg after one space.
                if (sFilename.Length == 0)
                {
                    ProcAnsur.StartInfo.Arguments = sArg;
                }
                else
                {
                    // The file's path goes with the system's separator: Mono reads a backslash in
                    // the argument string as an escape and drops it.
                    ProcAnsur.StartInfo.Arguments = sArg + " " + sFilename.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                }
                // Exited fires only with EnableRaisingEvents set, and that event is how
                // AnsurExited learns the child has ended.
                ProcAnsur.EnableRaisingEvents = true;

                // The handler is attached only to a new Process object, since calls with an
                // existing one return earlier.
                ProcAnsur.Exited += new EventHandler(AnsurExited);

                // The window handle goes to ShowMyWindow with false before the launch and with
                // true in finally. DoEvents processes pending messages before the thread blocks.
                SingleInstance.SingleApplication.ShowMyWindow(this.Handle, false);
                System.Windows.Forms.Application.DoEvents();

                // Start returns true when a new process started, and WaitForExit then blocks until
                // the child ends. The method returns true either way.
                if (ProcAnsur.Start())
                {
                    ProcAnsur.WaitForExit();
                }
                return true;
            }
            catch (Exception)
            {
                // A failed start disposes and clears ProcAnsur so the next call tries again.
                // Returning false lets callers show the plug-in-not-found message.
                if (ProcAnsur != null)
                {
                    ProcAnsur.Dispose();
                    ProcAnsur = null;
                }
                return false;
            }
            finally
            {
                // Runs on every path, including the early return for a process that is already
                // running.
                SingleInstance.SingleApplication.ShowMyWindow(this.Handle, true);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Exited handler: disposes the finished process and clears ProcAnsur, so a later
        /// StartProcess launches a new one instead of only focusing the old one. It is static,
        /// touches only the static ProcAnsur, and swallows any exception.
        /// </summary>
        private static void AnsurExited(object obj, EventArgs e)
        {
            try
            {
                if (ProcAnsur != null)
                {
                    ProcAnsur.Dispose();
                    ProcAnsur = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads test sequence names from the instrument, but only when the sequence list is empty.
        /// It connects, enters remote mode, reads a GETDIR listing and hands it to UpdateList, so a
        /// list that already has items is left as it is. If no ESA615 is found, the list's print
        /// buttons are disabled and its select-all box is hidden.
        /// </summary>
        private void UpdateTestSeqNames()
        {
            bool bRemote = false;

            try
            {
                if (lvwtestseqName.Items.Count == 0)
                {
                    ConnectWithDevice();
                    // The connection flags are read after ConnectWithDevice returns.
                    if (_boolESA615Connected && _boolIsESA615)
                    {
                        DisplayHelpWindow(Translate("27101::Getting files from ESA615, please wait..."), true);
                        string dir = string.Empty;

                        if (RemoteON())
                        {
                            bRemote = true;
                            if (!_isWireless)
                            {
                                // Wired link only: stale input is dropped before the GETDIR
                                // request.
                                _ftdiDevice.DiscardInputBuffer();
                            }

                            dir = GetFileContentFromDevice("GETDIR");

                            // UpdateList gets the listing text as read. If the request returns
                            // nothing, it gets an empty string.
                            UpdateList(dir);
                        }
                    }
                    else
                    {
                        btnPLTS.Enabled = false;
                        btnprintTS.Enabled = false;
                        chkslaTS.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);
                if (bRemote)
                {
                    RemoteOFF();
                }
            }
        }
        #endregion Public methods

        #region TAB CONDITIONS
        /// <summary>
        /// Loads the selected tab's data when the tab changes. fUpdate guards against re-entry:
        /// when this handler sets SelectedTab itself, the nested event sees fUpdate true, refreshes
        /// the controls and restores SelectedTabPage. The tab control is disabled while loading and
        /// enabled again in finally.
        /// </summary>
        private void tabESA615MiniPlugIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                tabESA615MiniPlugIn.Enabled = false;
                if (!fUpdate)
                {
                    fUpdate = true;
                    tabESA615MiniPlugIn.Enabled = false;
                    // The firmware tab is never kept as the selection; the view returns to the
                    // previous tab. On a wired link AnsurMLC's firmware update then runs with the
                    // instrument disconnected, and over wireless only a message is shown.
                    if (this.tabESA615MiniPlugIn.SelectedTab == this.tabUploadFW)
                    {
                        if (_isWireless)
                        {
                            MessageBox.Show("Firmware update not available through a wireless connection. Please right click the wireless connection icon and disconnect. Plug the test instrument USB cable into the PC and refresh connection before reattempting firmware update.",
                                "Firmware update not available", MessageBoxButtons.OK, MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                        // Switching back raises this event again, and the fUpdate branch handles
                        // it. Afterwards SelectedTab is the previous tab, so the checks below
                        // reload that tab's data.
                        tabESA615MiniPlugIn.SelectedTab = SelectedTabPage;
                        if (!_isWireless)
                        {
                            Application.DoEvents();

                            // The USB link is closed while AnsurMLC runs and reopened afterwards
                            // only if it was open before.
                            if (_boolESA615Connected)
                            {
                                _ftdiDevice.DisConnect();
                            }

                            Application.DoEvents();

                            // Blocks until AnsurMLC exits, or only brings an earlier Ansur child
                            // forward if one is still tracked.
                            StartProcess("AnsurMLC", "/fwuMinerva", string.Empty);
                            Application.DoEvents();

                            if (_boolESA615Connected)
                            {
                                // The flag is cleared before ConnectWithDevice, so reconnecting
                                // starts from a disconnected state.
                                _boolESA615Connected = false;
                                ConnectWithDevice();
                            }
                        }
                    }

                    // Each tab loads its own data. The sequence tab also enables Create, the job
                    // tab runs Sendjoborder and the results tab runs Downloadtestresults.
                    if (tabESA615MiniPlugIn.SelectedTab == tabtestseq)
                    {
                        UpdateTestSeqNames();
                        btncreateTS.Enabled = true;
                    }
                    else if (tabESA615MiniPlugIn.SelectedTab == tabJoborder)
                    {
                        Sendjoborder();
                    }
                    else if (tabESA615MiniPlugIn.SelectedTab == tabtestresults)
                    {
                        Downloadtestresults();
                    }

                    RefreshControls();
                    // Records the loaded tab so that a nested or refused change can return to it.
                    SelectedTabPage = tabESA615MiniPlugIn.SelectedTab;
                    fUpdate = false;
                }
                else
                {
                    // A change that arrives while a load runs is undone by selecting
                    // SelectedTabPage again.
                    RefreshControls();
                    tabESA615MiniPlugIn.SelectedTab = SelectedTabPage;
                }
            }
            catch (Exception)
            {
                // A failed load ends the update, so the next tab change loads again.
                fUpdate = false;
            }
            finally
            {
                // Enables the tab control again on every path, including after an exception.
                tabESA615MiniPlugIn.Enabled = true;
            }
        }
        #endregion
    }
}
