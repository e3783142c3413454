/*
 * Uploads test-sequence files to an instrument, reads its directory listing back, and deletes
 * result files from it. Every exchange goes over the wireless link (_config) or the serial link
 * (_ftdiDevice), chosen by _isWireless, and a reply containing "*" counts as an acknowledgement.
 * The upload handler checks the chosen paths and passes them to UploadTestSequence. That method
 * reads each file into a hashtable, rewrites some entries, then drives OPENFILE, GETFILE,
 * CLOSEFILE and DELFILE and sends each entry through SendFileData. GetFileContentFromDevice
 * gathers multi-part replies such as GETDIR until "*" arrives. Remote mode, once RemoteON
 * succeeds, is closed by RemoteOFF in each handler's finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using AnsurESA615Mini.Framework.Util;
using AnsurESA615Mini.Framework.CustomException;
using Ansur_Wifi_Utility;
namespace AnsurESA615Mini
{
    /// <summary>    
    /// Class Name      : MainScreen    
    /// Decription       : MainScreen 
    /// </summary> 



    public partial class MainScreen : System.Windows.Forms.Form
    {
        #region UploadTestSequence
        /// <summary>
        /// Uploads each path in strFileName in order and overwrites each array slot with that
        /// file's device name. A failure or a Cancel ends the whole call, so later files are not
        /// sent. The "Pass"/"Fail" summary at the end is shown only when the loop runs to
        /// completion.
        /// </summary>
        private void UploadTestSequence(string[] strFileName)
        {

            // Set only after RemoteON succeeds, so the finally block calls RemoteOFF exactly when
            // remote mode was entered. That includes the early returns and the exception paths.
            bool blnIsRemoteON = false;
            string strApType = String.Empty;
            string strCheckStndValue = string.Empty;
            string strResult = string.Empty;
            // strSuccessVal and strFailtureVal collect file names, each followed by a comma. Only
            // strFailtureVal is read later, appended to the failure summary text.
            string strSuccessVal = String.Empty;
            string strFailtureVal = String.Empty;

            try
            {

                // Refreshes the two connection flags tested on the next line, so those flags must
                // not be trusted before this call.
                ConnectWithDevice();

                if (_boolESA615Connected && _boolIsESA615)
                {
                    // Remote mode must be on before any file command is sent. If it fails, the
                    // branch further down reports the error instead of running the loop.
                    if (RemoteON())
                    {
                        blnIsRemoteON = true;
                        for (int intFileCount = 0; intFileCount < strFileName.Length; intFileCount++)
                        {
                            // The wait window is raised again for every file. Each failure path
                            // clears it before showing its dialog, and the finally block clears it
                            // in every case.
                            DisplayHelpWindow(Translate("27121::Sending Test Sequence(s) to ESA615, please wait..."), true);
                            CustomHashTable objhsdata = null;
                            string sMessage = string.Empty;
                            // A new reader for each file, so flags such as IsWarning describe only
                            // this file. Standard is set from the combo box before ReadFile, so
                            // the reader sees the chosen standard while parsing.
                            ReaderXMLData objReadXmlData = new ReaderXMLData(0);
                            objReadXmlData.Standard = cboSeqStandard.Text;
                            objhsdata = objReadXmlData.ReadFile(strFileName[intFileCount]);

                            // Any of these flags means some content of the template will be
                            // dropped. The text is only built here; it is shown after the entries
                            // are rewritten, and Cancel then abandons the upload.
                            if (objReadXmlData.IsValidNotTest || objReadXmlData.IsWarning || objReadXmlData.IsBothUApSelected || objReadXmlData.StandardCount > 1 || ReaderXMLData._IsSpecialCharDetected)
                            {
                                sMessage += Translate("27150::The ESA615 cannot accept following items from the template (or Test Sequence)\n\n1. Procedure text of any test elements are discarded except User message- plain format\n2. User message test element with RTF, HTML, Link formats and special characters like !@$ %^&()_+<>\"?'{}|\\ are discarded\n3. Any test elements other than ESA615 Plug-In are discarded except Checklist and User message\n4. ESA615 test elements - Point to Point Voltage, Point to Point Leakage, Point to Point Resistance and ECG and performance waveform selection\n5. 'Floating' option is sent to device, if 'Both' option of Unused Applied Part is selected in the custom setup of ESA615 test elements\n6. High and Low limits of first standard selected in Apply when tab is only accepted, other standards if selected are discarded\n7.User message text exceed 100 character are discarded\n\nClick 'OK' to discard and send.");
                            }
                            else
                            {
                                sMessage = string.Empty;
                            }

                            // Values are whole "KEY=VALUE" lines rather than bare values, because
                            // each entry is later sent by position as one line of the device file.
                            // Assigning to an existing key replaces that line's text.
                            objhsdata["MULTIENCLTEST"] = "MULTIENCLTEST=YES";

                            // The two radio-button pairs pick the run mode and speed written into
                            // the file. Whichever button is not checked gives the other value.
                            if (rdoautoTS.Checked)
                                objhsdata[XTAG_TMODE] = "TMODE=AUTO";
                            else
                                objhsdata[XTAG_TMODE] = "TMODE=STEP BY STEP";

                            if (rdonormalTS.Checked)
                                objhsdata[XTAG_TSPEED] = "TSPEED=NORMAL";
                            else
                                objhsdata[XTAG_TSPEED] = "TSPEED=RAPID";

                            // Strips the folder and turns the extension into the device one, e.g.
                            // "C:\seq\Pump.mtt" becomes "Pump.tem". With no backslash, LastIndexOf
                            // returns -1 and Substring(0) keeps the whole string.
                            strFileName[intFileCount] = strFileName[intFileCount].Substring(strFileName[intFileCount].LastIndexOf(@"\") + 1).Replace(".mtt", ".tem");
                            objhsdata[XTAG_STANDARD] = "STANDARD=CUSTOM";
                            // Drops the last four characters, which is the extension, e.g.
                            // "Pump.tem" gives "NAME=Pump". The call runs after the rename above,
                            // so the name length check at upload time also bounds this value.
                            objhsdata["NAME"] = "NAME=" + strFileName[intFileCount].Substring(0, strFileName[intFileCount].Length - 4);

                            // The hashtable must hold an "APTYPE" entry. A missing one makes
                            // ToString throw, and the general catch shows that message and
                            // abandons the remaining files.
                            strApType = objhsdata["APTYPE"].ToString();
                            strCheckStndValue = cboSeqStandard.Text;
                            string strType = string.Empty;
                            // "Non Isol" also contains "Isol", so the second test alone decides
                            // this branch. For the listed standards the label goes through
                            // ReplaceAAMIToIECApType, e.g. "APTYPE=Non Isol" becomes "APTYPE=B".
                            if (strApType.Contains("Non Isol") || strApType.Contains("Isol"))
                            {
                                if (strCheckStndValue == "IEC60601-1-2nd Ed" || strCheckStndValue == "IEC60601-1-3rd Ed" || strCheckStndValue == "AS/NZS 3551" || strCheckStndValue == "IEC62353-Alternative" || strCheckStndValue == "IEC62353-Direct" || strCheckStndValue == "IEC62353-Differential")
                                {
                                    strType = ReplaceAAMIToIECApType(strApType);
                                    objhsdata["APTYPE"] = strType;
                                }
                            }
                            // Tests the original strApType, not the value written just above, so a
                            // label converted in the first block is not converted back here. Any
                            // "BF" also matches "B". For the two listed standards, "APTYPE=CF"
                            // becomes "APTYPE=Isol".
                            if (strApType.Contains("BF") || strApType.Contains("CF") || strApType.Contains("B"))
                            {
                                if (strCheckStndValue == "AAMI/ANSI ES-1:1993" || strCheckStndValue == "NFPA99")
                                {
                                    strType = ReplaceIECToAAMIApType(strApType);
                                    objhsdata["APTYPE"] = strType;
                                }
                            }
                            // Cancel returns at once. This file and all later ones are left
                            // unsent, while the finally block still clears the window and leaves
                            // remote mode.
                            if (sMessage != String.Empty)
                            {
                                if (System.Windows.Forms.MessageBox.Show(sMessage, Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                            }

                            // Asked only when the reader raised no warning. On OK a template with
                            // no test elements is still uploaded.
                            if (!objReadXmlData.IsWarning && objReadXmlData.IsElementBodyNotExists)
                            {
                                if (System.Windows.Forms.MessageBox.Show(Translate("27141::There are no test elements in the template. Would you like to send any way?\n Clik 'OK' to send the template and 'Cancel' to modify the template."), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                            objReadXmlData = null;


                            string receivedData = null;
                            // Stays true unless replacing an existing device file fails. When
                            // false, receivedData holds a reply without "*", so the check after
                            // the write block takes the failure path.
                            bool opencontinue = true;
                            if (_isWireless)
                            {
                                // Opening the name for reading tests whether the device already
                                // has it. Wireless calls wait _waitTime, while serial calls pass 1
                                // to SendReceiveCommand.
                                receivedData = _config.SendCommand("OPENFILE=" + strFileName[intFileCount] + ",R", _waitTime);

                            }
                            else
                            {

                                receivedData = _ftdiDevice.SendReceiveCommand("OPENFILE=" + strFileName[intFileCount] + ",R", 1);

                            }
                            // Only an acknowledged read-open leads to GETFILE. Otherwise the file
                            // is taken as new and the write proceeds with opencontinue still true.
                            if (receivedData.Contains("*"))
                            {
                                if (_isWireless)
                                {                                    
                                    receivedData = _config.SendCommand("GETFILE", _waitTime);

                                }
                                else
                                {

                                    receivedData = _ftdiDevice.SendReceiveCommand("GETFILE", 1);

                                }

                                // The file counts as existing when the reply lacks "!03" or
                                // contains "<HEADER>". Only a reply with "!03" and no header skips
                                // the replace prompt.
                                if (!(receivedData.Contains("!03")) || receivedData.Contains("<HEADER>"))
                                {
                                    // Yes closes the read handle and then deletes the old file
                                    // before writing. No skips this file.
                                    if (System.Windows.Forms.MessageBox.Show(strFileName[intFileCount] + Translate("27145:: already exists. Would you like to replace the existing file?"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        if (_isWireless)
                                        {
                                            receivedData = _config.SendCommand("CLOSEFILE", _waitTime);

                                        }
                                        else
                                        {

                                            receivedData = _ftdiDevice.SendReceiveCommand("CLOSEFILE", 1);

                                        }

                                        // DELFILE is sent only after CLOSEFILE is acknowledged.
                                        // Otherwise receivedData still holds the unacknowledged
                                        // CLOSEFILE reply, and the next test stops the write.
                                        if (receivedData.Contains("*"))
                                        {
                                            if (_isWireless)
                                            {
                                                receivedData = _config.SendCommand("DELFILE=" + strFileName[intFileCount], _waitTime);

                                            }
                                            else
                                            {

                                                receivedData = _ftdiDevice.SendReceiveCommand("DELFILE=" + strFileName[intFileCount], 1);

                                            }
                                        }
                                        // receivedData is the DELFILE reply, or the failed
                                        // CLOSEFILE reply. Either way, without "*" the new file is
                                        // not written.
                                        if (!receivedData.Contains("*"))
                                        {
                                            opencontinue = false;
                                        }
                                    }
                                    else
                                    {
                                        // Declining replacement moves on to the next file. For the
                                        // last file it returns, which also skips the summary
                                        // dialogs at the end of the try block.
                                        if (intFileCount != strFileName.Length - 1)
                                            continue;
                                        else
                                            return;
                                    }
                                }
                            }
                            if (opencontinue)
                            {
                                receivedData = string.Empty;
                                System.Threading.Thread.Sleep(500);
                                if (_isWireless)
                                {
                                    // The write-open must be acknowledged before any SENDFILE. It
                                    // reuses the same device name that was checked and possibly
                                    // deleted above.
                                    receivedData = _config.SendCommand("OPENFILE=" + strFileName[intFileCount] + ",W", _waitTime);

                                }
                                else
                                {
                                    receivedData = _ftdiDevice.SendReceiveCommand("OPENFILE=" + strFileName[intFileCount] + ",W", 1);


                                }
                                
                                // A refused write-open records the name and reports the failure
                                // right away. Returning here ends the upload for all remaining
                                // files.
                                if (!receivedData.Contains("*"))
                                {
                                    strFailtureVal = strFailtureVal + strFileName[intFileCount] + ',';
                                    strResult = "Fail";
                                    DisplayHelpWindow("", false);
                                    System.Windows.Forms.MessageBox.Show(Translate("27123::Failed to send Test Sequence to ESA615"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                    return;
                                }

                                // i and boolDataSent live outside the loop so the loop can stop at
                                // the first line that SendFileData reports as unacknowledged.
                                int i = 0;
                                bool boolDataSent = true;
                                System.Threading.Thread.Sleep(100);
                                // Each entry of the hashtable is sent in order as its own SENDFILE
                                // chunks. The order of entries is the order of lines in the device
                                // file; a chunk not acknowledged ends the file.
                                for (; i < objhsdata.Count && boolDataSent; i++)
                                {
                                    // The hashtable is indexed by position here, not by key, so
                                    // the position order is the line order of the device file.
                                    boolDataSent = SendFileData(objhsdata[i].ToString());
                                }
                                objhsdata = null;

                                // CLOSEFILE is sent even after a failed chunk, so the write handle
                                // on the device is always closed.
                                if (_isWireless)
                                {
                                    receivedData = _config.SendCommand("CLOSEFILE", _waitTime);

                                }
                                else
                                {
                                    receivedData = _ftdiDevice.SendReceiveCommand("CLOSEFILE", 1);

                                }
                                // Emptying the reply makes the success test that follows fail, so
                                // a partly written file is reported as a failure even when
                                // CLOSEFILE was acknowledged.
                                if (!boolDataSent)
                                {
                                    receivedData = string.Empty;
                                }
                            }

                            // receivedData here is the CLOSEFILE reply, emptied when a chunk was
                            // not acknowledged, so success means the file was written and closed.
                            if (receivedData.Contains("*"))
                            {
                                // Rebuilds the local name from the device name, e.g. "Pump.tem"
                                // gives "Pump.mtt,".
                                strSuccessVal = strSuccessVal + System.IO.Path.GetFileNameWithoutExtension(strFileName[intFileCount]) + ".mtt" + ',';
                                strResult = "Pass";
                                string mtxt = string.Empty;
                                // Clears bytes left over from the upload exchange on the serial
                                // link, so they are not read as the start of the GETDIR listing.
                                if (!_isWireless)
                                {
                                    _ftdiDevice.DiscardInputBuffer();
                                }
                                // GetFileContentFromDevice throws IOException when the listing
                                // never completes. The general catch below then shows that
                                // exception's message and the loop stops.
                                mtxt = GetFileContentFromDevice("GETDIR");
                               
                             
                                // Refreshes the file list shown in the window from the listing
                                // just read. This runs after every successful file, not once at
                                // the end.
                                UpdateList(mtxt);



                            }
                            else
                            {
                                // Reached when the close was not acknowledged or a chunk failed.
                                // Returning stops the upload of all later files.
                                DisplayHelpWindow("", false);
                                System.Windows.Forms.MessageBox.Show(Translate("27123::Failed to send Test Sequence to ESA615"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }

                        }
                    }
                    else if (!_boolESA615Connected || !_boolIsESA615)
                    {
                        // The message is suppressed when _ftdiDevice.IsCanceled is true. The
                        // wireless branch has no such check.
                        if (!_ftdiDevice.IsCanceled)
                        {
                            System.Windows.Forms.MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Translate("27123::Failed to send Test Sequence to ESA615"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        return;
                    }
                }
                else
                {
                    // Connection failed. Only the serial link shows the not-found message here;
                    // the wireless path just clears the wait window.
                    DisplayHelpWindow("", false);
                    if (!_isWireless)
                    {
                        if (!_ftdiDevice.IsCanceled)
                        {
                            System.Windows.Forms.MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        }
                    }
                }
                // Runs only when the loop finished without returning. Each exit from the last
                // iteration either returns or marks it "Pass", so a completed non-empty loop shows
                // the success message here.
                if (strResult == "Pass")
                {
                    DisplayHelpWindow("", false);
                    System.Windows.Forms.MessageBox.Show(Translate("27122::Test Sequence(s) sent successfully to ESA615"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                }
                if (strResult == "Fail")
                {
                    DisplayHelpWindow("", false);
                    System.Windows.Forms.MessageBox.Show(Translate("27123::Failed to send Test Sequence to ESA615") + strFailtureVal, Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (FrameWorkException frmwrkexp)
            {
                // FrameWorkException carries a message key that is passed through Translate. Other
                // exceptions have their Message translated the same way.
                DisplayHelpWindow("", false);
                System.Windows.Forms.MessageBox.Show(Translate(frmwrkexp.ExceptionMessage), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
            }
            catch (Exception exp)
            {
                DisplayHelpWindow("", false);
                System.Windows.Forms.MessageBox.Show(Translate(exp.Message), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                DisplayHelpWindow("", false);
                // The upload button's state follows whether a path is still in txtTS.
                // btnuploadTS_Click later sets it enabled again in its own finally block.
                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
                if (blnIsRemoteON)
                {
                    RemoteOFF();
                }
            }
        }
        /// <summary>
        /// Sends strCommand and builds its reply from repeated reads. It stops when "*" appears or
        /// after three consecutive rounds with no new data. An incomplete reply disconnects, shows
        /// a message and throws IOException; if the serial send fails three times, an empty string
        /// is returned without reading.
        /// </summary>
        private string GetFileContentFromDevice(string strCommand)
        {
            // Counts consecutive rounds that brought no new data. New data resets it to 0, and
            // reaching 3 ends the read loop.
            uint dwReceived = 0;
            string strData = string.Empty;
            string strData1 = string.Empty;
            bool blnStatus = false;
            try
            {             
                if (_isWireless)
                {
                    // On the wireless link, SendCommand's return value is the first part of the
                    // reply, and the send is taken as done. That link waits 100 ms longer than
                    // _waitTime.
                    blnStatus = true;
                    strData = _config.SendCommand(strCommand, _waitTime+100);
                }
                else
                {
                    // Up to three send tries. If all fail, blnStatus stays false, the read loop is
                    // skipped, and the empty strData is returned.
                    for (int intAttempt = 0; intAttempt < 3; intAttempt++)
                    {
                        blnStatus = _ftdiDevice.SendData(strCommand);
                        if (blnStatus)
                        {
                            break;
                        }
                    }
                }
                // Waits 500 ms after sending and before the first read, on both links.
                System.Threading.Thread.Sleep(500);
                if (blnStatus)
                {
                    while (true)
                    {
                        uint dw = 0;
                        strData1 = string.Empty;
                        if (_isWireless)
                        {
                            // Wireless rounds wait 10 s and then pull further data with
                            // ReceiveFlushData while no "*" has arrived. So three empty rounds
                            // take at least 30 s.
                            if (!strData.Contains("*"))
                            {
                                if (!string.IsNullOrEmpty(strData) || !strData.Contains("!86"))
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    System.Threading.Thread.Sleep(10000);
                                    strData1 = _config.ReceiveFlushData(200, strCommand);
                                    if (!string.IsNullOrEmpty(strData1))
                                    {
                                        strData += strData1;
                                        dwReceived = 0;
                                    }
                                    else
                                    {
                                        dwReceived++;
                                    }
                                }
                                else
                                {
                                    dwReceived++;
                                }
                            }
                            else
                            {
                                // The reply is already complete. The count goes up, but the "*"
                                // test just below leaves the loop on this pass anyway.
                                dwReceived++;
                            }
                        }
                        else
                        {
                            // Serial rounds append whatever ReadDataInString returns, and dw
                            // reports how much arrived.
                            strData += _ftdiDevice.ReadDataInString(out dw);
                        }
                        // A "*" anywhere in the gathered text ends the loop. The wireless link
                        // waits a further 5 s before returning.
                        if (strData.Contains("*"))
                        {
                            if (_isWireless)
                            {
                                System.Threading.Thread.Sleep(5000);
                                break;
                            }
                            break;
                        }
                        // An empty serial read waits 500 ms, and GETDIR waits another 5000 ms.
                        // Three empty reads in a row therefore give up after about 3 × 5500 =
                        // 16500 ms for GETDIR, or 1500 ms for other commands.
                        if (!_isWireless)
                        {
                            if (dw > 0)
                            {
                                dwReceived = 0;
                            }
                            else
                            {
                                dwReceived++;

                                if (strCommand.Contains("GETDIR"))
                                { System.Threading.Thread.Sleep(5000); }

                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                        if (dwReceived >= 3)
                        {
                            break;
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // No "*" means the reply ended early. The message is shown and
                    // Disconnect_Click runs before the IOException reaches the caller.
                    if (!strData.Contains("*"))
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to receive complete data. Please restart the FTI and click refresh", "Failed to download the files", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        Disconnect_Click();
                        throw new IOException();
                    }
                }
            }
            catch (Exception exp)
            {
                // Logs the message and rethrows, so callers still see the exception and their own
                // catch blocks show the error.
                Framework.Application.LogData.WriteLog("  Exception :: " + exp.Message);
                throw exp;
            }
            return strData;
        }
        /// <summary>
        /// Turns one set of applied-part labels into the other: "BF" and "CF" become "Isol", and
        /// "B" becomes "Non Isol". "BF" is replaced before "B", so "BF" gives "Isol" rather than
        /// "Non IsolF". The "B" step replaces every capital B in the string.
        /// </summary>
        private string ReplaceIECToAAMIApType(string strApType)
        {
            if (strApType.Contains("BF"))
            {
                strApType = strApType.Replace("BF", "Isol");
            }
            if (strApType.Contains("B"))
            {
                strApType = strApType.Replace("B", "Non Isol");
            }
            if (strApType.Contains("CF"))
            {
                strApType = strApType.Replace("CF", "Isol");
            }
            return strApType;
        }
        /// <summary>
        /// Reverse of the method above: "Non Isol" becomes "B" and "Isol" becomes "CF". "Non Isol"
        /// is replaced first, since it contains "Isol" and would otherwise become "Non CF".
        /// </summary>
        private string ReplaceAAMIToIECApType(string strApType)
        {
            if (strApType.Contains("Non Isol"))
            {
                strApType = strApType.Replace("Non Isol", "B");
            }
            if (strApType.Contains("Isol"))
            {
                strApType = strApType.Replace("Isol", "CF");
            }
            return strApType;
        }
        /// <summary>
        /// Sends one line of file data as SENDFILE chunks of up to 100 characters. Each chunk is
        /// prefixed by its length in hex padded to two digits. For example 100 gives "64" and 10
        /// gives "0A". Returns false when a chunk was not acknowledged.
        /// </summary>
        private bool SendFileData(string strData)
        {

            string strRecdData = string.Empty;
            int intPart = 1;
            int intAttempt = 1;

            // The loop reads keys 1 through Count, so the split must return parts keyed from 1. An
            // empty dictionary skips the loop and returns true.
            Dictionary<int, string> strSplitData = StringHelper.SplitWithNewLine(strData, 100);

            // Each chunk gets up to 3 tries, 500 ms apart, and the try count resets after every
            // acknowledged chunk. After a third failure the loop ends, the rest of this line is
            // not sent, and false tells the caller.
            while (intPart <= strSplitData.Count && intAttempt <= 3)
            {
                string strData1 = strSplitData[intPart];

                if (_isWireless)
                {
                     // The prefix is the chunk length in characters, in uppercase hex. For
                     // example, a 5-character chunk is sent as "SENDFILE=05," followed by the
                     // chunk.
                     strRecdData = _config.SendCommand("SENDFILE=" + (strData1.Length).ToString("X").PadLeft(2, '0') + "," + strData1, _waitTime);
                }
                else
                {
                    strRecdData = _ftdiDevice.SendReceiveCommand("SENDFILE=" + (strData1.Length).ToString("X").PadLeft(2, '0') + "," + strData1, 1);
                }
                if (!strRecdData.Contains("*"))
                {
                    intAttempt++;
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    intAttempt = 1;
                    intPart++;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            // intAttempt reaches 4 only after a third unacknowledged try on one chunk. Any other
            // exit means every chunk was acknowledged.
            return intAttempt <= 3;
        }
        /// <summary>
        /// Gives the trimmed length when there is no CRLF, e.g. " ab " gives 2. Otherwise it gives
        /// the untrimmed length minus 2 for each CRLF, e.g. "ab\r\ncd" splits into 2 parts, so 6 −
        /// 1 × 2 = 4.
        /// </summary>
        private int GetLength(string strValue, bool blnIgnoreEscapeSequence)
        {
            int len = strValue.Trim().Length;
            if (strValue.Contains("\r\n"))
            {
                string[] splitValue = { "\r\n" };
                len = (strValue.Length - ((strValue.Split(splitValue, StringSplitOptions.None).Length - 1) * 2));
            }

            return len;
        }
        /// <summary>
        /// Writes one Product element with three child elements in a fixed order, each text escaped
        /// by WriteString. The caller owns writer and must have it positioned where an element may
        /// start.
        /// </summary>
        private void createNode(string pID, string pName, string pPrice, XmlTextWriter writer)
        {

            writer.WriteStartElement("Product");

            writer.WriteStartElement("Product_id");
            writer.WriteString(pID);
            writer.WriteEndElement();

            writer.WriteStartElement("Product_name");
            writer.WriteString(pName);
            writer.WriteEndElement();

            writer.WriteStartElement("Product_price");
            writer.WriteString(pPrice);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        #endregion
        /// <summary>
        /// Opens the file picker for "*.mtt" with the browse button disabled meanwhile. Any
        /// exception is swallowed, and the finally block re-enables browsing and sets the upload
        /// button from whether txtTS holds text.
        /// </summary>
        private void btnBrowseTS_Click(object sender, EventArgs e)
        {
            try
            {
                btnBrowseTS.Enabled = false;
                // The result may list several files separated by ';', where the first is a full
                // path and the rest are bare names in the same folder. An empty result leaves
                // txtTS unchanged.
                string strFileName = getFileExtentionCaseSensitive(BrowseFile("*.mtt", false));
                if (strFileName.Length > 0)
                {
                    txtTS.Text = strFileName;
                    txtTS.Select(txtTS.Text.Length, 0);
                    // Only the first file's standard is read. The value 2 makes
                    // InitializeStandardValue set the sequence-tab combo box.
                    InitializeStandardValue(strFileName.Split(';')[0], 2);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                btnBrowseTS.Enabled = true;
                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Loads the file as XML with no resolver, so external resources it names are not fetched.
        /// It then reads the last child of the first matching Procedure node. A missing node
        /// throws, which the browse handler swallows.
        /// </summary>
        private void InitializeStandardValue(string sFileName, int intTab)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(sFileName);
            XmlNode procedureNode = doc.DocumentElement.SelectSingleNode("Template/TemplateData/TestElement/Info/Procedure");
            String procText = procedureNode.LastChild.InnerText;
            // cboSeqStandard falls back to index 0 before any match, even when intTab selects the
            // other combo box.
            cboSeqStandard.SelectedIndex = 0;
            if (procText.Contains("Standard="))
            {
                // Takes the text after the first '=' up to any next '=', e.g. "Standard=NFPA99"
                // gives "NFPA99". The match below is exact and case-sensitive.
                String stndValue = procText.Split('=')[1];
                Boolean matched = false;
                for (int index = 0; index < cboSeqStandard.Items.Count && !matched; ++index)
                {
                    // Indices come from cboSeqStandard's items even when cboJobStandard is set, so
                    // both lists need the same order. The loop ends at the first match.
                    matched = stndValue.Equals((String)cboSeqStandard.Items[index]);
                    if (matched)
                    {
                        if (intTab == 2)
                        {
                            cboSeqStandard.SelectedIndex = index;
                        }
                        else
                        {
                            cboJobStandard.SelectedIndex = index;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Collects and checks the paths in txtTS, then calls UploadTestSequence. The tab and
        /// button stay disabled for the whole call, and exceptions are only logged. The finally
        /// block enables the button again even when txtTS is empty.
        /// </summary>
        private void btnuploadTS_Click(object sender, EventArgs e)
        {
            try
            {
                tabESA615MiniPlugIn.Enabled = false;
                btnuploadTS.Enabled = false;
                string[] strOpenFileName;
                bool largefile = false;
                string largefilefail = string.Empty;
                if (txtTS.Text.Length == 0)
                {
                    // With no path entered, the browse dialog opens first. If the user picks
                    // nothing, the upload does not start.
                    btnBrowseTS_Click(this, null);
                }
                if (txtTS.Text.Length > 0)
                {
                    // The first entry is a full path and later ones are names in its folder, e.g.
                    // "C:\seq\A.mtt;B.mtt" gives "C:\seq\A.mtt" and "C:\seq\B.mtt".
                    strOpenFileName = txtTS.Text.Split(';');
                    for (int index = 1; index < strOpenFileName.Length; index++)
                    {
                        strOpenFileName[index] = string.Format("{0}\\{1}", System.IO.Path.GetDirectoryName(strOpenFileName[0]), strOpenFileName[index]);
                    }
                    for (int i = 0; i < strOpenFileName.Length; i++)
                    {
                        String getname = System.IO.Path.GetFileName(strOpenFileName[i]);
                        // Names longer than 50 characters, extension included, are collected. A
                        // single one rejects the whole batch, and the message lists every such
                        // name.
                        if (getname.Length > 50)
                        {
                            largefilefail = largefilefail + getname + ",";
                            largefile = true;
                        }
                    }
                    if (largefilefail != string.Empty)
                    {
                        if (largefile == true)
                        {
                            // Substring drops the trailing comma, e.g.
                            // "LongNameA.mtt,LongNameB.mtt," loses its final ','.
                            System.Windows.Forms.MessageBox.Show(Translate("27189::File name exceeded 50 characters. Failed to send the ") + Translate("22094::Test Sequence") + largefilefail.Substring(0, largefilefail.Length - 1), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                            strOpenFileName = null;
                            return;
                        }
                    }
                    for (int index = 0; index < strOpenFileName.Length; index++)
                    {
                        try
                        {
                            // Every file must exist and be non-empty before any upload begins. The
                            // first bad one stops the batch with a message.
                            System.IO.FileInfo fileValidationInfo = new System.IO.FileInfo(strOpenFileName[index]);
                            if (!fileValidationInfo.Exists)
                            {
                                System.Windows.Forms.MessageBox.Show(strOpenFileName[index] + Translate("27143:: does not exists"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }
                            if (fileValidationInfo.Length == 0)
                            {
                                System.Windows.Forms.MessageBox.Show(Translate("27146::Data is not available in the selected file"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show(Translate("27146::Data is not available in the selected file"), Translate("22094::Test Sequence"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                            return;
                        }
                    }
                    UploadTestSequence(strOpenFileName);
                }
            }
            catch (Exception exp)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + exp.Message);
            }
            finally
            {
                DisplayHelpWindow("", false);
                btnuploadTS.Enabled = true;
                tabESA615MiniPlugIn.Enabled = true;

            }
        }
        /// <summary>
        /// Deletes each checked result from the device by sending DELFILE for its name plus ".dta".
        /// Each item counts as deleted only when that reply contains "*". Deleted items leave the
        /// list, and the device listing then refreshes it. Names are gathered into one summary
        /// message, and finally clears all checks and leaves remote mode.
        /// </summary>
        private void btndeleteTR_Click(object sender, EventArgs e)
        {
            bool anyRemoteIsON = false;
            try
            {
                string strResponsedData = string.Empty;
                string strReceivedData = string.Empty;
                string strDeletedNames = string.Empty;
                string strFailedNames = string.Empty;
                DialogResult Check;
                // Needs at least one listed item and both device flags true. A lost connection
                // gives the not-found message; an empty list on a connected device gives the
                // no-files message.
                if (lvwtestResName.Items.Count > 0 && _boolESA615Connected && _boolIsESA615)
                {
                    if (lvwtestResName.CheckedItems.Count > 0)
                    {
                        Check = System.Windows.Forms.MessageBox.Show(Translate("27104::Are you sure, you want to delete the selected Test Result(s) from ESA615?"), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                        if (Check == System.Windows.Forms.DialogResult.Yes)
                        {
                            DisplayHelpWindow(Translate("27105::Deleting Test Result(s) from ESA615, please wait..."), true);


                            // RemoteON failing gives the generic failure message, and
                            // anyRemoteIsON stays false so RemoteOFF is not called.
                            if (RemoteON())
                            {
                                anyRemoteIsON = true;
                                foreach (ListViewItem testresitem in lvwtestResName.CheckedItems)
                                {
                                    bool isSent = false;
                                    strResponsedData = string.Empty;
                                    if (_isWireless)
                                    {
                                        // On the wireless link the DELFILE reply itself decides
                                        // isSent.
                                        strResponsedData = _config.SendCommand("DELFILE=" + testresitem.Text + ".dta", _waitTime);
                                        if ((strResponsedData.Contains("*")))
                                        {
                                            isSent = true;
                                        }
                                    }
                                    else
                                    {
                                        // Clears stale serial input so the next reads belong to
                                        // this DELFILE. The command carries "\r\n" and is tried up
                                        // to three times.
                                        _ftdiDevice.DiscardInputBuffer();
                                        for (int intAttempt = 0; intAttempt < 3; intAttempt++)
                                        {
                                            isSent = _ftdiDevice.SendData("DELFILE=" + testresitem.Text + ".dta" + "\r\n");
                                            if (isSent)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (isSent)
                                    {
                                        // Counts consecutive empty serial reads while waiting for
                                        // the DELFILE reply and then the GETDIR listing. Reaching
                                        // 3 ends the wait.
                                        int expnocount = 0;
                                        while (true)
                                        {

                                            strReceivedData = string.Empty;
                                            if (_isWireless)
                                            {
                                                // Reads the listing after each wireless delete.
                                                // isSent here already means the reply had "*", so
                                                // this branch always removes the item and leaves the
                                                // loop on its first pass.
                                                strReceivedData = GetFileContentFromDevice("GETDIR");
                                                if (strResponsedData.Contains("*"))
                                                {
                                                    strDeletedNames = strDeletedNames + testresitem.Text + ", ";
                                                    lvwtestResName.Items.Remove(testresitem);
                                                    break;
                                                }
                                                break;
                                            }
                                            else
                                            {
                                                uint dwReceived = 0;
                                                strResponsedData = _ftdiDevice.ReadDataInString(out dwReceived);
                                                dwReceived = 0;
                                                // A "*" reply or one starting with "!" ends the wait
                                                // for the DELFILE answer. Only "*" later counts as
                                                // deleted, but GETDIR is sent in both cases so the
                                                // listing is refreshed.
                                                if ((strResponsedData.Contains("*")) || strResponsedData.StartsWith("!"))
                                                {
                                                    for (int intAttempt = 0; intAttempt < 3; intAttempt++)
                                                    {
                                                        isSent = _ftdiDevice.SendData("GETDIR");
                                                        if (isSent)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    System.Threading.Thread.Sleep(500);
                                                    if (isSent)
                                                    {
                                                        while (true)
                                                        {
                                                            strReceivedData = strReceivedData + _ftdiDevice.ReadDataInString(out dwReceived);
                                                            // The listing is complete once it ends with "*\r\n".
                                                            // Three empty reads with 1000 ms pauses, about 3 s,
                                                            // end the wait with a partial listing.
                                                            if (strReceivedData.EndsWith("*\r\n"))
                                                            {
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                if (dwReceived > 0)
                                                                {
                                                                    expnocount = 0;
                                                                }
                                                                else
                                                                {
                                                                    expnocount = expnocount + 1;
                                                                    System.Threading.Thread.Sleep(1000);
                                                                }
                                                                if (expnocount >= 3)
                                                                {
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    System.Windows.Forms.Application.DoEvents();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Whether the delete worked depends on the DELFILE
                                                    // reply, not on the listing. Either way the wait
                                                    // loop ends here.
                                                    if (strResponsedData.Contains("*"))
                                                    {
                                                        strDeletedNames = strDeletedNames + testresitem.Text + ", ";
                                                        lvwtestResName.Items.Remove(testresitem);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (dwReceived > 0)
                                                {
                                                    expnocount = 0;
                                                }
                                                else
                                                {
                                                    // Without any reply, three empty reads with 500 ms
                                                    // pauses, about 1.5 s, end the wait. The item is
                                                    // then reported as failed by the check below.
                                                    expnocount = expnocount + 1;
                                                    System.Threading.Thread.Sleep(500);
                                                }
                                                if (expnocount >= 3)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                            }
                                        }
                                        // strResponsedData holds the last read made while waiting
                                        // for DELFILE, so a timeout or a "!" reply adds the name
                                        // to the failures.
                                        if (!strResponsedData.Contains("*"))
                                        {
                                            strFailedNames = strFailedNames + testresitem.Text + ", ";
                                        }
                                    }
                                    else
                                    {
                                        strFailedNames = strFailedNames + testresitem.Text + ", ";
                                    }
                                }
                                string strMessage = string.Empty;
                                MessageBoxIcon msgIcon = System.Windows.Forms.MessageBoxIcon.Information;
                                // Success is reported only when nothing failed. Any failure
                                // reports just the failed names, even if other items were deleted.
                                // strMessage is empty at both tests, so the NewLine prefixes are
                                // not added.
                                if (strDeletedNames.Length > 0 && strFailedNames.Length <= 0)
                                {
                                    strDeletedNames = strDeletedNames.Substring(0, strDeletedNames.Length - 2);
                                    if (strMessage.Length > 0)
                                    {
                                        strMessage = strMessage + System.Environment.NewLine;
                                    }
                                    strMessage = strMessage + Translate("27106::Test Result(s) deleted successfully");
                                }
                                else if (strFailedNames.Length > 0)
                                {
                                    // Drops the trailing ", ", e.g. "R1, R2, " becomes "R1, R2". A
                                    // comma then remains only when two or more names failed, and
                                    // only then is a period appended.
                                    strFailedNames = strFailedNames.Substring(0, strFailedNames.Length - 2);
                                    if (strMessage.Length > 0)
                                    {
                                        strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine;
                                    }
                                    strMessage = strMessage + Translate("27107::Failed to delete the Test Result(s) ");
                                    strMessage = strMessage + strFailedNames;
                                    if (strFailedNames.Contains(","))
                                    {
                                        strMessage = strMessage + ".";
                                    }
                                    msgIcon = System.Windows.Forms.MessageBoxIcon.Hand;
                                }
                                // With 10 or fewer items left, the delete button is always
                                // disabled, and the get button too when nothing is checked. With
                                // more items, both are disabled only when nothing is checked.
                                if (lvwtestResName.Items.Count <= 10)
                                {
                                    btndeleteTR.Enabled = false;
                                    if (lvwtestResName.CheckedItems.Count == 0)
                                    {
                                        btnGetTR.Enabled = false;
                                    }
                                }
                                else
                                {
                                    if (lvwtestResName.CheckedItems.Count == 0)
                                    {
                                        btndeleteTR.Enabled = false;
                                        btnGetTR.Enabled = false;
                                    }
                                }
                                DisplayHelpWindow("", false);
                                if (strMessage.Length > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(strMessage, Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, msgIcon, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                }
                                // strReceivedData holds the listing read for the most recent item
                                // that reached the wait loop. It is emptied at the start of each
                                // such wait, so it may be empty or partial.
                                UpdateList(strReceivedData);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(Translate("27107::Failed to delete the Test Result(s) "), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Translate("27109::No Test Result(s) are selected. Please select Test Result(s) and try again."), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else if (!_boolESA615Connected || !_boolIsESA615)
                {
                    System.Windows.Forms.MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Translate("22207::No Test Result files found in the instrument"), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception exp)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + exp.Message);
            }
            finally
            {
                // Unchecks every item still checked. Remote mode is left only when this call
                // entered it, even after an exception.
                DisplayHelpWindow("", false);
                foreach (ListViewItem itemselected in lvwtestResName.CheckedItems)
                {
                    itemselected.Checked = false;
                }
                if (anyRemoteIsON)
                {
                    RemoteOFF();
                }
            }
        }
    }
}
