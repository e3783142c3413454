#region Usings

using AnsurESA615Mini.Framework;
using AnsurESA615Mini.Framework.CustomException;
using AnsurESA615Mini.Framework.Entities;
using AnsurESA615Mini.Framework.Util;
using FTD2XX_NET;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

#endregion

namespace AnsurESA615Mini
{
    public partial class MainScreen : Form
    {
        #region Private Methodes

        /// <summary>
        /// Convert the '.dta' to '.csv' or '.mtr' and also '.csv' to '.mtr'
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Everything runs inside one try whose finally turns btnConvert back on. Even the
            // early return, when the user declines to overwrite, leaves the button enabled.
            try
            {
                // The button stays disabled for the whole run, so a second click cannot start
                // another conversion while prompts and file writes are still in progress.
                btnConvert.Enabled = false;
                string[] strns = new string[0];
                var pathCSV = string.Empty;
                var pathMTR = string.Empty;
                var PathToConvert = string.Empty;
                string success = string.Empty;
                var fileMoveSuccessful = string.Empty;
                string failed = string.Empty;
                // For a multiple selection the box holds the first file as a full path and the
                // rest as bare names, all separated by ';'. A single selection yields one element.
                strns = txtPrintFileName.Text.Split(';');
                var path = string.Empty;
                string fileName = string.Empty;
                string type = string.Empty;
                string multiCSVFilesToConver = string.Empty;
                string strDTA = string.Empty;
                //check the multi csv files to convert
                if (strns.Length > 1)
                {
                    // Every later name is prefixed with the folder of the first entry. For
                    // example, "C:\R\a.dta;b.dta" becomes {"C:\R\a.dta", "C:\R\b.dta"}.
                    path = Path.GetDirectoryName(strns[0]);
                    for (int file = 1; file < strns.Length; file++)
                    {
                        strns[file] = path + "\\" + strns[file];
                    }
                }
                //Check With destination path if file is already exist delete it
                for (int filey = 0; filey < strns.Length; filey++)
                {
                    // ReplaceExt gives the path this file would be written to in the output
                    // folder. An empty result, returned on error, never counts as existing.
                    strDTA = ReplaceExt(strns[filey]);
                    if (File.Exists(strDTA))
                    {
                        // Collects the names of all targets that already exist into one
                        // comma-separated list, so a single prompt covers every clash.
                        if (multiCSVFilesToConver != "")
                        {
                            multiCSVFilesToConver += ", ";
                        }
                        multiCSVFilesToConver += Path.GetFileName(strDTA);
                    }
                }
                if (multiCSVFilesToConver != "")
                {
                    // Yes deletes each existing target. No returns before any file is converted,
                    // so answering No writes nothing at all.
                    DialogResult dsgres = System.Windows.Forms.MessageBox.Show(multiCSVFilesToConver + Translate("27145:: already exists. Would you like to replace the existing file?"), Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    if (dsgres == DialogResult.Yes)
                    {
                        for (int file = 0; file < strns.Length; file++)
                        {
                            strDTA = ReplaceExt(strns[file]);
                            if (File.Exists(strDTA))
                            {
                                try
                                {
                                    // If a delete throws, the error is ignored and the loop moves
                                    // on to the next target.
                                    File.Delete(strDTA);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }

                }
                // This is the same folder that ReplaceExt builds, so the overwrite check looks at
                // the paths the .dta branches later write. For CSV-to-MTR, CovertCSVToMTR decides
                // the output location instead.
                string ChangePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Ansur\ESA615\";
                // strResult2 collects output names joined by ',' for the message. strResult1 joins
                // names by ';' in the txtPrintFileName format. For example, DTA-to-CSV on a.dta
                // and b.dta gives "a.csv,b.csv" and "a.csv;b.csv".
                string strResult1 = string.Empty;
                string strResult2 = string.Empty;
                // Holds the full source paths of the files that threw, separated by ", ". If it is
                // not empty when the loop ends, the run is reported as failed.
                StringBuilder failedFiles = new StringBuilder();
                for (int file = 0; file < strns.Length; file++)
                {
                    // This base name without its extension becomes the output file name inside
                    // ChangePath for both .dta branches.
                    fileName = Path.GetFileNameWithoutExtension(strns[file]); ;
                    // A new XMLData is made for every file. It is disposed once the CSV-to-MTR
                    // step, the only one that uses it, is done.
                    XMLData objXmlData = new XMLData(2);
                    #region CSV to MTR
                    // A branch runs only when the combo text equals its translated label and the
                    // source path contains the extension as a substring anywhere. Only one label
                    // can be selected, so at most one of the three branches acts on each file.
                    if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27180::Convert *.csv to Ansur format(*.mtr)") && strns[file].Contains(".csv"))
                    {
                        try
                        {
                            // CovertCSVToMTR returns the written path. A null or empty result is
                            // turned into an exception, so that file is counted as failed. pathMTR
                            // keeps the value from the last file that succeeded.
                            pathMTR = objXmlData.CovertCSVToMTR(strns[file]);
                            if (string.IsNullOrEmpty(pathMTR))
                            {
                                throw new Exception();
                            }

                            ((IDisposable)objXmlData).Dispose();
                            objXmlData = null;
                            // The first index starts both lists and every later index appends to
                            // them. The test uses the loop index, not the number of successes.
                            if (file == 0)
                            {
                                strResult2 = Path.GetFileNameWithoutExtension(strns[file]) + ".mtr";
                                strResult1 = Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                            }
                            if (file >= 1)
                            {
                                strResult2 = strResult2 + "," + Path.GetFileNameWithoutExtension(strns[file]) + ".mtr";
                                strResult1 = strResult1 + ";" + Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                            }
                        }
                        catch (Exception exe)
                        {
                            // The separator is added only when an entry is already present, so a
                            // single failure reads as just its path.
                            failedFiles.Append((failedFiles.Length > 0 ? ", " : string.Empty) + strns[file]);
                        }
                        // failedFiles only grows. Once any file has failed, type stays empty for
                        // every later file, and the run ends with the failure message even if
                        // later files convert.
                        if (failedFiles.ToString().Length > 0)
                        {
                            type = string.Empty;
                        }
                        else
                        {
                            type = "CSVtoMTR";
                        }
                    }
                    #endregion
                    #region DTA to CSV
                    if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27181::Convert *.dta to *.csv format") && strns[file].Contains(".dta"))
                    {
                        try
                        {


                            // A file without all four section markers is rejected before parsing.
                            // The FrameWorkException is caught just below and handled like any
                            // other failure.
                            if (!validateDTAFile(strns[file]))
                            {
                                throw new FrameWorkException(ErrorCode.InvalidFile);
                            }
                            // ReadDataFromFile also stores the parsed object in _itdTemplateInfo,
                            // so objItdData and the field refer to the same data.
                            InstrumentTemplateData objItdData = ReadDataFromFile(strns[file]);
                            // The CSV is written to ChangePath under the source base name, which
                            // is the same path ReplaceExt checked and may have deleted.
                            SaveToCSV(objItdData, ChangePath + fileName + ".csv", 0);
                            if (file == 0)
                            {
                                // Both lists carry .csv names in this mode. strResult1 then points
                                // at the new CSV files, which become the print selection at the
                                // end.
                                strResult2 = Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                                strResult1 = Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                            }
                            if (file >= 1)
                            {
                                strResult2 = strResult2 + "," + Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                                strResult1 = strResult1 + ";" + Path.GetFileNameWithoutExtension(strns[file]) + ".csv";
                            }
                        }
                        catch (Exception exe)
                        {
                            failedFiles.Append((failedFiles.Length > 0 ? ", " : string.Empty) + strns[file]);
                        }
                        if (failedFiles.ToString().Length > 0)
                        {
                            type = string.Empty;
                        }
                        else
                        {
                            type = "DTAtoCSV";
                        }
                    }
                    #endregion
                    // objXmlData is still set unless the CSV-to-MTR branch succeeded and already
                    // disposed of it. This way each file's instance is disposed exactly once,
                    // including after a CSV failure.
                    if (objXmlData != null)
                    {
                        ((IDisposable)objXmlData).Dispose();
                    }
                    #region DTA to MTR
                    // The return value of ReadDataFromFile is not kept. SaveToMTR reads
                    // _itdTemplateInfo, which that call has just replaced with this file's data.
                    if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27182::Convert *.dta to Ansur format(*.mtr)") && strns[file].Contains(".dta"))
                    {
                        try
                        {
                            if (!validateDTAFile(strns[file]))
                            {
                                throw new Exception();
                            }

                            ReadDataFromFile(strns[file]);
                            // Writes ChangePath plus the base name plus ".mtr", the same target
                            // ReplaceExt computes for this mode.
                            SaveToMTR(_itdTemplateInfo, ChangePath + fileName + ".mtr");

                            if (file == 0)
                            {
                                strResult2 = Path.GetFileNameWithoutExtension(strns[file]) + ".mtr";
                                // In this mode strResult1 lists the source .dta names, while
                                // strResult2 lists the produced .mtr names.
                                strResult1 = Path.GetFileNameWithoutExtension(strns[file]) + ".dta";
                            }
                            if (file >= 1)
                            {
                                strResult2 = strResult2 + "," + Path.GetFileNameWithoutExtension(strns[file]) + ".mtr";
                                strResult1 = strResult1 + ";" + Path.GetFileNameWithoutExtension(strns[file]) + ".dta";
                            }
                            // As in the other two modes, a failure on any earlier file keeps
                            // type empty from then on.
                            if (failedFiles.ToString().Length == 0)
                            {
                                type = "DTAtoMTR";
                            }

                        }
                        catch (Exception exe)
                        {
                            // Unlike the other two branches, type is cleared right here. The end
                            // result is the same, because an earlier failure already keeps type
                            // empty.
                            failedFiles.Append((failedFiles.Length > 0 ? ", " : string.Empty) + strns[file]);
                            type = string.Empty;
                            continue;
                        }
                    }
                    #endregion
                }

                #region Convertion Message
                //for csv to mtr
                if (type == "CSVtoMTR")
                {
                    // The location shown is pathMTR, the full path returned for the last converted
                    // CSV, not ChangePath.
                    success = Translate("27147::The *.csv file(s) are converted to ") + strResult2 + Translate("27148:: and saved at the location ") + pathMTR;
                    System.Windows.Forms.MessageBox.Show(success, Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    PathToConvert = ChangePath + strResult1;
                }
                // for mtr conversion
                else if (type == "DTAtoMTR")
                {
                    // Shows the .mtr names and the output folder, then puts the combo box back on
                    // the DTA-to-MTR option.
                    success = Translate("27184::The *.dta file(s) are converted to ") + strResult2 + Translate("27148:: and saved at the location ") + ChangePath;
                    System.Windows.Forms.MessageBox.Show(success, Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    pathCSV = ChangePath + strResult1;
                    cmbForDTAandCSVconverion.SelectedItem = Translate("27182::Convert *.dta to Ansur format(*.mtr)");
                    // Printing is turned off after MTR output. The selection text is left
                    // unchanged.
                    btnPrintTR.Enabled = false;
                }
                //for csv conversion
                else if (type == "DTAtoCSV")
                {
                    // Only in this mode does the message invite the user to print, because the new
                    // CSV files become the current selection.
                    success = Translate("27184::The *.dta file(s) are converted to ") + strResult2 + Translate("27148:: and saved at the location ") + ChangePath + "\n\n" + Translate("27108::Click on 'Print' to print the Test Result(s)");
                    System.Windows.Forms.MessageBox.Show(success, Translate("22080::Test Result"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                    pathCSV = ChangePath + strResult1;
                    cmbForDTAandCSVconverion.SelectedItem = Translate("27181::Convert *.dta to *.csv format");
                    // For example, ChangePath + "a.csv;b.csv" has the same form that the start of
                    // this method parses: the first entry a full path, the rest bare names in the
                    // same folder.
                    txtPrintFileName.Text = pathCSV;
                    btnPrintTR.Enabled = true;
                }
                //for failed conversion
                else if (string.IsNullOrEmpty(type))
                {

                    // This runs whenever type ended empty: some file failed, or no branch matched
                    // any file. In the second case failedFiles is empty and the message shows only
                    // the prefix.
                    MessageBox.Show(Translate("28090::Failed to convert ") + failedFiles.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
            catch (Exception exe)
            {
                // Errors outside the per-file handlers, such as from the prompt or the combo box,
                // are only logged, and the user gets no message.
                Framework.Application.LogData.WriteLog("  Exception :: " + exe.Message);
            }
            finally
            {
                btnConvert.Enabled = true;
            }
        }
        /// <summary>
        /// Figure out the '.dta' file validated or not
        /// </summary>
        /// <param name="strFilePath">string</param>
        /// <returns>bool</returns>
        private bool validateDTAFile(string strFilePath)
        {
            // Returns true only when the helper reports a successful read and the content contains
            // the header, closing header, body and closing body markers. These are substring
            // tests, so their order in the file is not checked.
            FileEntity fileEntity = new FileEntity();
            fileEntity = FileHelper.ReadFileContent(strFilePath);
            if (fileEntity.Status == true)
            {
                if (fileEntity.FileContent.Contains(ESA615Commands.RX_HEADER) && fileEntity.FileContent.Contains(ESA615Commands.RX_CLOSE_HEADER)
                     && fileEntity.FileContent.Contains(ESA615Commands.RX_BODY) && fileEntity.FileContent.Contains(ESA615Commands.RX_CLOSE_BODY))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;

        }
        /// <summary>
        /// Repalce the extension
        /// </summary>
        /// <param name="strFilePath">file path</param>
        /// <returns>string</returns>
        private string ReplaceExt(string strFilePath)
        {
            string strPath = string.Empty;
            string ChangePath = string.Empty; ;
            string ChangeFileName = string.Empty;
            string data = string.Empty;
            try
            {
                strPath = string.Empty;
                ChangePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Ansur\ESA615\";
                // Keeps only the text after the last backslash, so the source folder is dropped. A
                // path with no backslash makes Substring(-1) throw, and the catch returns an empty
                // string.
                string fileName = strFilePath.Substring(strFilePath.LastIndexOf("\\"));
                ChangeFileName = fileName.Trim('\\');
                // For example, "C:\R\a.dta" becomes the fixed folder under Personal plus "a.dta",
                // before the extension is swapped.
                strFilePath = ChangePath + ChangeFileName;
                if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27180::Convert *.csv to Ansur format(*.mtr)"))
                {

                    // Replace swaps every occurrence in the whole path, not just the final
                    // extension. If no label matches the combo text, strPath stays empty.
                    strPath = strFilePath.Replace(".csv", ".mtr");
                }
                if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27182::Convert *.dta to Ansur format(*.mtr)"))
                {

                    strPath = strFilePath.Replace(".dta", ".mtr");
                }
                if (cmbForDTAandCSVconverion.SelectedItem.ToString() == Translate("27181::Convert *.dta to *.csv format"))
                {

                    strPath = strFilePath.Replace(".dta", ".csv");
                }


            }
            catch (Exception exe)
            {
                // An empty result makes the caller's File.Exists check false, so that file is
                // neither reported as existing nor deleted.
                return string.Empty;
            }

            return strPath;
        }
        /// <summary>
        /// Read data from the '.dta' file
        /// </summary>
        /// <param name="strFilePath">file path</param>
        /// <returns>InstrumentTemplateData</returns>
        private InstrumentTemplateData ReadDataFromFile(string strFilePath)
        {
            // Parses a whole .dta file into _itdTemplateInfo. An error goes back to the caller,
            // which counts the file as failed.
            try
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                string strResult;
                using (var sr = new StreamReader(new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    strResult = sr.ReadToEnd();
                }
                //Remove CLRF characters
                strResult = strResult.Replace("\r\n", string.Empty);

                // The previous result is dropped before parsing. If the InstrumentTemplateData
                // constructor throws, the field stays null instead of keeping an older file's
                // data.
                if (_itdTemplateInfo != null)
                {
                    _itdTemplateInfo = null;
                }
                _itdTemplateInfo = new InstrumentTemplateData(strResult);

                return _itdTemplateInfo;

            }
            catch (Exception exe)
            {
                // Rethrows with the original stack, so btnConvert_Click can record the file in
                // failedFiles.
                throw;
            }
        }
        /// <summary>
        /// Switch the instrument to remote mode
        /// </summary>
        /// <returns>bool</returns>
        private bool RemoteON()
        {

            try
            {
                string remoteResult = string.Empty;
                // The wireless link is checked first. The serial branch runs only when not
                // wireless, the device object exists and the instrument is flagged as connected.
                // Otherwise the result is false.
                if (_boolESA615Connected && _isWireless)
                {
                    int count = 0;
                    do
                    {
                        // TX_REMOTE is repeated while the reply has neither marker but does
                        // contain "!00". Any other reply ends the loop at once.
                        remoteResult = _config.SendCommand(ESA615Commands.TX_REMOTE, _waitTime);
                        count++;
                        // The count is checked before the sleep, so there are at most 10 sends and
                        // 9 pauses of 2 s each, about 18 s plus the reply waits.
                        if (count == 10)
                        {
                            break;
                        }
                        Thread.Sleep(2000);
                    }
                    while (!remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK) && !remoteResult.Contains(ESA615Commands.RX_STRING_EXCLAMATION) && remoteResult.Contains("!00"));                   
                    // Over wireless, remote mode may be answered with either marker, but the
                    // follow-up TX_ANSURON must be answered with RX_STRING_ASTRIK for the method
                    // to succeed.
                    if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK) || remoteResult.Contains(ESA615Commands.RX_STRING_EXCLAMATION))
                    {
                        remoteResult = _config.SendCommand(ESA615Commands.TX_ANSURON, _waitTime);
                        if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK))
                        {
                            return true;
                        }
                    }
                }
                else if (_ftdiDevice != null && _boolESA615Connected)
                {
                    // The input buffer is cleared before each serial command, so leftover bytes
                    // are not read as part of the reply.
                    _ftdiDevice.DiscardInputBuffer();
                    // The serial path makes a single switch attempt and requires RX_STRING_ASTRIK.
                    // Its TX_ANSURON step then accepts either marker.
                    remoteResult = _ftdiDevice.SwitchRemoteContext(ESA615Commands.TX_REMOTE, 1);
                    if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK))
                    {
                        _ftdiDevice.DiscardInputBuffer();
                        remoteResult = _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_ANSURON, 1);
                        if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK) || remoteResult.Contains(ESA615Commands.RX_STRING_EXCLAMATION))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                // Any exception from either link gives the same false result as a refused command.
                return false;
            }
            return false;

        }
        /// <summary>
        /// Switch the instrument back to local mode
        /// </summary>
        private void RemoteOFF()
        {
            string remoteResult = string.Empty;
            try
            {
                // The condition on _isWireless in this block and the next one rule each other out,
                // so at most one link is told to leave remote mode.
                if (_ftdiDevice != null && _boolESA615Connected && !_isWireless)
                {
                    _ftdiDevice.DiscardInputBuffer();
                    // TX_LOCAL is sent only if TX_ANSUROFF is answered with either marker. The
                    // reply to TX_LOCAL is not checked.
                    remoteResult = _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_ANSUROFF, 1);
                    if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK) || remoteResult.Contains(ESA615Commands.RX_STRING_EXCLAMATION))
                    {
                        _ftdiDevice.DiscardInputBuffer();
                        remoteResult = _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_LOCAL, 1);
                        // After going local on the serial link, the method waits 2 s before
                        // returning.
                        Thread.Sleep(2000);
                    }

                }
                if (_isWireless && _boolESA615Connected)
                {
                    remoteResult = _config.SendCommand(ESA615Commands.TX_ANSUROFF, _waitTime);
                    if (remoteResult.Contains(ESA615Commands.RX_STRING_ASTRIK) || remoteResult.Contains(ESA615Commands.RX_STRING_EXCLAMATION))
                    {
                        remoteResult = _config.SendCommand(ESA615Commands.TX_LOCAL, _waitTime);
                    }
                }
            }
            catch
            {
                // On any error it goes straight to TX_LOCAL on the current link. An exception
                // thrown here is not caught and reaches the caller.
                if (_isWireless)
                {
                    remoteResult = _config.SendCommand(ESA615Commands.TX_LOCAL, _waitTime);
                }

                else
                {

                    remoteResult = _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_LOCAL, 1);
                }
            }

        }
        /// <summary>
        /// Get the information from instrument  update into respective list.
        /// </summary>
        /// <param name="strData">string</param>
        private void UpdateList(string strData)
        {
            try
            {
                string[] tokenResult = null;
                string[] toknSplitter = { "\r\n" };
                // The device listing is split on CRLF with empty lines dropped, so each remaining
                // entry holds one file name.
                tokenResult = strData.Split(toknSplitter, StringSplitOptions.RemoveEmptyEntries);

                Dictionary<string, bool> dictTrResult = new Dictionary<string, bool>();
                Dictionary<string, bool> dictTestSeq = new Dictionary<string, bool>();
                Dictionary<string, bool> dictTestjob = new Dictionary<string, bool>();

                // All three lists are cleared first, so each call fully replaces their contents
                // with what the listing holds.
                lvwtestResName.Clear();
                lvwtestseqName.Clear();
                lvwJOName.Clear();
                for (int i = 0; i < tokenResult.Length; i++)
                {
                    // The length is tested on the trimmed text, and the extension is cut from
                    // the same trimmed text, so spaces around a name do not shift it.
                    if (tokenResult[i].Trim().Length >= DTA.Length)
                    {
                        ListViewItem item = new ListViewItem();
                        string extension = tokenResult[i].Trim().Substring(tokenResult[i].Trim().Length - DTA.Length).ToLower();
                        switch (extension)
                        {
                            case DTA:
                                // Removes every lowercase and uppercase occurrence of the
                                // extension anywhere in the entry. Mixed-case spellings stay in
                                // the text.
                                item.Text = tokenResult[i].Replace(DTA.ToLower(), string.Empty);
                                item.Text = item.Text.Replace(DTA.ToUpper(), string.Empty);
                                // Entries containing "~" are skipped, and so are names already
                                // seen after trimming. The first spelling of a name wins, and the
                                // list item keeps its untrimmed text.
                                if (item.Text.Contains("~") || dictTrResult.ContainsKey(item.Text.Trim()))
                                {
                                    continue;
                                }
                                dictTrResult.Add(item.Text.Trim(), true);
                                lvwtestResName.Items.Add(item);
                                break;
                            case TEM:
                                item.Text = tokenResult[i].Replace(TEM.ToLower(), string.Empty);
                                item.Text = item.Text.Replace(TEM.ToUpper(), string.Empty);
                                if (item.Text.Contains("~") || dictTestSeq.ContainsKey(item.Text.Trim()))
                                {
                                    continue;
                                }
                                dictTestSeq.Add(item.Text.Trim(), true);
                                lvwtestseqName.Items.Add(item);
                                break;
                            case JBO:
                                item.Text = tokenResult[i].Replace(JBO.ToLower(), string.Empty);
                                item.Text = item.Text.Replace(JBO.ToUpper(), string.Empty);
                                if (item.Text.Contains("~") || dictTestjob.ContainsKey(item.Text.Trim()))
                                {
                                    continue;
                                }
                                dictTestjob.Add(item.Text.Trim(), true);
                                lvwJOName.Items.Add(item);
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Runs after the lists are filled, so the "no files" labels and the select-all
                // boxes reflect the new counts. If an exception occurs, the lists are left partly
                // filled and RefreshControls is skipped.
                RefreshControls();
            }
            catch
            { }
        }
        /// <summary>
        /// Get the file from  instrument (Test Sequence,Test Results and Job Order)
        /// </summary>
        /// <param name="strFileName">string</param>
        private bool GetFile(string strFileName)
        {
            // Sends TX_OPENFILE with the name, requests data until a marker or three idle rounds,
            // then parses the data into _itdTemplateInfo. The finally always sends TX_CLOSEFILE on
            // the active link, even after an early false return or an exception.
            try
            {
                bool status = false;
                string strCMDresponse = string.Empty;
                string remoteMode = string.Empty;
                string opendFileData = string.Empty;
                if (_isWireless)
                {
                    // The wireless open is given 100 more than _waitTime. A reply without
                    // RX_STRING_ASTRIK leaves status false, and the method returns false.
                    remoteMode = _config.SendCommand(ESA615Commands.TX_OPENFILE + strFileName, _waitTime + 100);

                    if (remoteMode.Contains(ESA615Commands.RX_STRING_ASTRIK))
                        status = true;
                }
                else
                {
                    // Over serial, a refused open returns at once. The finally still sends the
                    // close command.
                    remoteMode = _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_OPENFILE + strFileName, 1);
                    if (!remoteMode.Contains(ESA615Commands.RX_STRING_ASTRIK))
                        return false;
                    _ftdiDevice.DiscardInputBuffer();

                    // TX_GETFILE is sent up to three times, stopping at the first send that
                    // SendData reports as successful.
                    for (int cmdCount = 0; cmdCount < 3; cmdCount++)
                    {
                        status = _ftdiDevice.SendData(ESA615Commands.TX_GETFILE + ESA615Commands.EOC);
                        if (status)
                            break;
                    }
                }

                if (status)
                {
                    string getResponse = string.Empty;
                    int count = 0;

                    // Each pass appends whatever arrived to opendFileData. The loop ends once that
                    // text contains RX_STRING_ASTRIK or after three idle rounds.
                    while (true)
                    {
                        getResponse = string.Empty;
                        uint bufferBytes = 0;
                        if (_isWireless)
                        {
                            // Over wireless, each pause of 0.5 s is followed by a TX_GETFILE that
                            // returns the next chunk. An empty reply is an idle round, and any
                            // data resets the count to zero.
                            Thread.Sleep(500);
                            getResponse = _config.SendCommand(ESA615Commands.TX_GETFILE, _waitTime);
                            if (!string.IsNullOrEmpty(getResponse))
                            {
                                opendFileData += getResponse;
                                count = 0;
                            }
                            else
                            {
                                count++;
                            }
                        }
                        else
                        {
                            // Over serial, the code waits 1.5 s and then reads whatever is
                            // buffered. bufferBytes reports how much arrived in this pass.
                            Thread.Sleep(1500);
                            opendFileData += _ftdiDevice.ReadDataInString(out bufferBytes);
                        }
                        if (opendFileData.Contains(ESA615Commands.RX_STRING_ASTRIK))
                        {
                            break;
                        }
                        else
                        {
                            if (!_isWireless)
                            {
                                // The next chunk is requested in every serial pass. A pass counts
                                // as progress only if bytes arrived and the data does not start
                                // with "!03" or RX_STRING_EXCLAMATION.
                                _ftdiDevice.SendData(ESA615Commands.TX_GETFILE + ESA615Commands.EOC);
                                if (bufferBytes > 0 && !opendFileData.StartsWith("!03") && !opendFileData.StartsWith(ESA615Commands.RX_STRING_EXCLAMATION))
                                {
                                    count = 0;
                                }
                                else
                                {
                                    count++;
                                    // An idle serial round costs 1.5 s of waiting plus this 1.5 s,
                                    // so three idle rounds add about 9 s before the loop gives up.
                                    Thread.Sleep(1500);
                                    // The log line is written only on the first two idle rounds,
                                    // and only when monitoring is on.
                                    if (GlobalDataClass.__boolMonitorData && count < 3)
                                    {
                                        Framework.Application.LogData.WriteLog("---->WAITED FOR 4.5 SECONDS");
                                    }
                                }
                                if (count >= 3)
                                {
                                    bufferBytes = 0;
                                    // A last read after the third idle round picks up any bytes
                                    // that came in late before the loop exits.
                                    opendFileData += _ftdiDevice.ReadDataInString(out bufferBytes);
                                    break;
                                }
                            }
                            else
                            {
                                if (count >= 3)
                                {
                                    break;
                                }
                            }
                        }
                        // Keeps the window responsive during the transfer. Other UI events can
                        // therefore run while the file is still open on the device.
                        Application.DoEvents();
                    }
                }
                if (status)
                {
                    // Data that starts with either marker, or is empty, counts as failure.
                    // Anything else is parsed, so the caller gets true only when parsing succeeds.
                    if (!opendFileData.StartsWith(ESA615Commands.RX_STRING_EXCLAMATION) && !(opendFileData.StartsWith(ESA615Commands.RX_STRING_ASTRIK)) && opendFileData != string.Empty)
                    {
                        // Every EOC sequence is removed before the header check and the parse.
                        opendFileData = opendFileData.Replace(ESA615Commands.EOC, string.Empty);//Removing CR+LF character   
                        //Check wheter header is exits or not in the getfile data
                        ValideFileFromDevice(opendFileData);
                        // The previous template is dropped first. If the constructor throws, the
                        // field stays null and the exception reaches the caller after the close
                        // command is sent.
                        if (_itdTemplateInfo != null)
                        {
                            _itdTemplateInfo = null;
                        }
                        _itdTemplateInfo = new InstrumentTemplateData(opendFileData);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception exe)
            {
                throw exe;
            }
            finally
            {
                //Close the opened File
                if (_isWireless)
                {
                    _config.SendCommand(ESA615Commands.TX_CLOSEFILE, _waitTime);
                }
                else
                {
                    _ftdiDevice.SendReceiveCommand(ESA615Commands.TX_CLOSEFILE, 1);
                }
            }
            // Reached only when status stayed false: a wireless open without RX_STRING_ASTRIK, or
            // three failed serial sends.
            return false;
        }
        /// <summary>
        /// While file transfering from device to software if empty value found in the header will replace with '-'.
        /// </summary>
        /// <param name="strData">file data string</param>
        private void ValideFileFromDevice(string strData)
        {
            try
            {
                StringBuilder stDatatoLog = new StringBuilder();
                StringBuilder result = new StringBuilder();
                // Header lines are checked only when both header markers are present. Otherwise
                // the method does nothing.
                if (strData.Contains(ESA615Commands.RX_HEADER) && strData.Contains(ESA615Commands.RX_CLOSE_HEADER))
                {
                    // The header text starts at index 0, and its length is the body marker's index
                    // minus the header marker's index. A missing body marker gives a negative
                    // length, Substring throws, and the empty catch ends the method.
                    string strHeaderData = strData.Substring(0, strData.IndexOf(ESA615Commands.RX_BODY) - strData.IndexOf(ESA615Commands.RX_HEADER));
                    StringReader strRead = new StringReader(strHeaderData);
                    string data = string.Empty;
                    // Reads lines until one equals RX_CLOSE_HEADER exactly. If the text runs out
                    // first, ReadLine returns null, Contains throws, and nothing is logged.
                    while ((data = strRead.ReadLine()) != ESA615Commands.RX_CLOSE_HEADER)
                    {
                        if (data.Contains(ANSURSTATICVARIABLES.strEqualSign))
                        {
                            int length = data.Length;
                            int value = data.IndexOf(ANSURSTATICVARIABLES.strEqualSign);
                            // sub is the line length minus the position of the sign. For a line of
                            // length 5 whose sign starts at index 4, sub is 1, so the line counts
                            // as an empty header value.
                            int sub = length - value;
                            if (sub < 2)
                            {
                                result.Append(data + "-" + "\n");
                                // Only the lines with an empty value are collected for the log,
                                // one per line.
                                stDatatoLog.Append(data + Environment.NewLine);
                            }
                            else
                            {
                                result.Append(data + Environment.NewLine);
                            }
                        }
                        else
                        {
                            result.Append(data + "\n");
                        }
                    }
                }
                // The log entry is written only when monitoring is on and at least one empty
                // header value was found.
                if (GlobalDataClass.__boolMonitorData && stDatatoLog.Length > 0)
                {
                    string strMessage = "**************************Headers with empty values and replcaed with '-'***************************************";
                    string strUnderLine = "*************************************************************************************************";
                    Framework.Application.LogData.WriteLog(strMessage + Environment.NewLine + stDatatoLog + Environment.NewLine + strUnderLine);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Refresh UI controls based on the device connected or not.
        /// </summary>
        private void RefreshControls()
        {
            try
            {
                // When disconnected, all three lists show the connect prompt. Over wireless the
                // status icons stay visible, and over serial they are hidden.
                if (!_boolESA615Connected)
                {
                    lblconnectmsg03.Text = Translate("27137::Please check ESA615 is connected and powered ON, and click 'Refresh'.");
                    lblconnectmsg02.Text = Translate("27137::Please check ESA615 is connected and powered ON, and click 'Refresh'.");
                    lblconnectmsg01.Text = Translate("27137::Please check ESA615 is connected and powered ON, and click 'Refresh'.");
                    if (_isWireless)
                    {
                        // Each icon sits at the right edge of its list, with the refresh link just
                        // to its left. For example, a list at Left 10 and Width 200 with a 16-wide
                        // icon puts the icon at 194.
                        picTRConnected.Top = llbRefreshTR.Top;
                        picTRConnected.Left = lvwtestResName.Left + lvwtestResName.Width - picTRConnected.Width;
                        llbRefreshTR.Left = picTRConnected.Left - llbRefreshTR.Width;
                        picTRConnected.Visible = true;

                        picTSConnected.Top = llbRefreshTS.Top;
                        picTSConnected.Left = lvwtestseqName.Left + lvwtestseqName.Width - picTSConnected.Width;
                        llbRefreshTS.Left = picTSConnected.Left - llbRefreshTS.Width;
                        picTSConnected.Visible = true;

                        picJOConnected.Top = llbRefJO.Top;
                        picJOConnected.Left = lvwJOName.Left + lvwJOName.Width - picJOConnected.Width;
                        llbRefJO.Left = picJOConnected.Left - llbRefJO.Width;
                        picJOConnected.Visible = true;
                    }
                    else
                    {
                        picTRConnected.Visible = false;
                        // With no icon shown, the refresh link itself is aligned to the right edge
                        // of its list.
                        llbRefreshTR.Left = lvwtestResName.Left + lvwtestResName.Width - llbRefreshTR.Width;

                        picTSConnected.Visible = false;
                        llbRefreshTS.Left = lvwtestseqName.Left + lvwtestseqName.Width - llbRefreshTS.Width;

                        picJOConnected.Visible = false;
                        llbRefJO.Left = lvwJOName.Left + lvwJOName.Width - llbRefJO.Width;
                    }
                }
                else
                {

                    picTRConnected.Top = llbRefreshTR.Top;
                    picTRConnected.Left = lvwtestResName.Left + lvwtestResName.Width - picTRConnected.Width;
                    llbRefreshTR.Left = picTRConnected.Left - llbRefreshTR.Width;
                    picTRConnected.Visible = true;

                    picTSConnected.Top = llbRefreshTS.Top;
                    picTSConnected.Left = lvwtestseqName.Left + lvwtestseqName.Width - picTSConnected.Width;
                    llbRefreshTS.Left = picTSConnected.Left - llbRefreshTS.Width;
                    picTSConnected.Visible = true;

                    picJOConnected.Top = llbRefJO.Top;
                    picJOConnected.Left = lvwJOName.Left + lvwJOName.Width - picJOConnected.Width;
                    llbRefJO.Left = picJOConnected.Left - llbRefJO.Width;
                    picJOConnected.Visible = true;
                    // Over the wireless link or a ZigBee bridge ("Z" entry) the wireless icons,
                    // whose menu disconnects, stand in front of the connection icons.
                    picbaZIG.Visible = picbbZIG.Visible = picbcZIG.Visible = _isWireless || _strInstrumentInfo.Contains("|Z|");
                    // For each list, an empty list shows its message label, hides its select-all
                    // box and disables its PL button. A non-empty list reverses all three.
                    if (lvwJOName.Items.Count == 0)
                    {
                        lblconnectmsg01.Visible = true;
                        chkslaJO.Visible = false;
                        lblconnectmsg01.Text = Translate("22206::No Job Order files found in the instrument");
                        btnPLJO.Enabled = false;
                    }
                    else
                    {
                        lblconnectmsg01.Visible = false;
                        chkslaJO.Enabled = true;
                        chkslaJO.Visible = true;
                        btnPLJO.Enabled = true;
                    }
                    if (lvwtestResName.Items.Count == 0)
                    {
                        lblconnectmsg02.Visible = true;
                        lblconnectmsg02.Text = Translate("22207::No Test Result files found in the instrument");
                        chkslaTR.Visible = false;
                        btnPLTR.Enabled = false;
                    }
                    else
                    {
                        chkslaTR.Enabled = true;
                        chkslaTR.Visible = true;
                        lblconnectmsg02.Visible = false;
                        btnPLTR.Enabled = true;
                    }
                    if (lvwtestseqName.Items.Count == 0)
                    {
                        lblconnectmsg03.Visible = true;
                        lblconnectmsg03.Text = Translate("22208::No Test Sequence files found in the instrument");
                        chkslaTS.Visible = false;
                        btnPLTS.Enabled = false;
                    }
                    else
                    {
                        lblconnectmsg03.Visible = false;
                        chkslaTS.Enabled = true;
                        chkslaTS.Visible = true;
                        btnPLTS.Enabled = true;
                    }
                }
                // Centers each message label under its list. For example, a list at Left 10 and
                // Width 200 with a 100-wide label gives 10 + 100 − 50 = 60.
                lblconnectmsg02.Left = lvwtestResName.Left + (lvwtestResName.Width / 2) - (lblconnectmsg02.Width / 2);
                lblconnectmsg03.Left = lvwtestseqName.Left + (lvwtestseqName.Width / 2) - (lblconnectmsg03.Width / 2);
                lblconnectmsg01.Left = lvwJOName.Left + (lvwJOName.Width / 2) - (lblconnectmsg01.Width / 2);
                //if Test Sequnce file is there then control will get activated.
                if (txtTS.Text.Length > 0)
                {
                    btnuploadTS.Enabled = true;
                }
                else
                {
                    btnuploadTS.Enabled = false;
                }
                if (txtJO1.Text.Length > 0)
                {
                    btnUploadJO.Enabled = true;
                }
                else
                {
                    btnUploadJO.Enabled = false;
                }
                if (txtPrintFileName.Text.Length > 0)
                {
                    btnPrintTR.Enabled = true;
                }
                else
                {
                    btnPrintTR.Enabled = false;
                }
                // Both blocks can run. If the text contains both ".csv" and ".dta", the .dta block
                // runs second and its options and button states win.
                if (txtPrintFileName.Text.Contains(".csv"))
                {
                    cmbForDTAandCSVconverion.Items.Clear();
                    cmbForDTAandCSVconverion.Enabled = true;
                    cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
                    cmbForDTAandCSVconverion.Items.Add(Translate("27180::Convert *.csv to Ansur format(*.mtr)"));
                    // Selecting index 0 makes the first listed option the default conversion mode.
                    cmbForDTAandCSVconverion.SelectedIndex = 0;
                    btnConvert.Enabled = true;
                    btnPrintTR.Enabled = true;
                }
                if (txtPrintFileName.Text.Contains(".dta"))
                {
                    cmbForDTAandCSVconverion.Items.Clear();
                    cmbForDTAandCSVconverion.Enabled = true;
                    cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
                    cmbForDTAandCSVconverion.Items.Add(Translate("27181::Convert *.dta to *.csv format"));
                    cmbForDTAandCSVconverion.Items.Add(Translate("27182::Convert *.dta to Ansur format(*.mtr)"));
                    cmbForDTAandCSVconverion.SelectedIndex = 0;
                    btnConvert.Enabled = true;
                    // Printing is off for .dta selections and on for .csv selections. The convert
                    // button is on in both cases.
                    btnPrintTR.Enabled = false;
                }




            }
            catch
            { }
        }
        /// <summary>
        /// Event triggers when user change the Job order text.
        /// </summary>
        /// <param name="sender">object param</param>
        /// <param name="e">EventParams</param>
        private void txtJO1_TextChanged(object sender, EventArgs e)
        {
            // This handler only turns the button on. Turning it off for an empty box is left to
            // RefreshControls.
            if (txtJO1.Text.Length > 0)
            {
                btnUploadJO.Enabled = true;

            }
        }
        /// <summary>
        /// Event triggers when user change the Print file name text.
        /// </summary>
        /// <param name="sender">object param</param>
        /// <param name="e">EventParams</param>
        private void txtPrintFileName_TextChanged(object sender, EventArgs e)
        {
            // An empty box replaces the options with a single italic placeholder and disables both
            // the combo box and Convert. The placeholder matches none of the labels that
            // btnConvert_Click tests.
            if (txtPrintFileName.Text.Length > 0)
            {
                btnPrintTR.Enabled = true;
            }
            else
            {
                cmbForDTAandCSVconverion.Items.Clear();
                cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Italic);
                cmbForDTAandCSVconverion.Items.Add(Translate("27183::Browse for Test Result file(s)"));
                cmbForDTAandCSVconverion.SelectedIndex = 0;
                cmbForDTAandCSVconverion.Enabled = false;
                btnConvert.Enabled = false;
            }
            // As in RefreshControls, a .dta match is applied after a .csv match. txtPrintTittle is
            // enabled only for CSV selections.
            if (txtPrintFileName.Text.Contains(".csv"))
            {
                cmbForDTAandCSVconverion.Items.Clear();
                cmbForDTAandCSVconverion.Enabled = true;
                cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
                cmbForDTAandCSVconverion.Items.Add(Translate("27180::Convert *.csv to Ansur format(*.mtr)"));
                cmbForDTAandCSVconverion.SelectedIndex = 0;
                btnConvert.Enabled = true;
                btnPrintTR.Enabled = true;
                txtPrintTittle.Enabled = true;
            }
            if (txtPrintFileName.Text.Contains(".dta"))
            {
                cmbForDTAandCSVconverion.Items.Clear();
                cmbForDTAandCSVconverion.Enabled = true;
                cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
                cmbForDTAandCSVconverion.Items.Add(Translate("27181::Convert *.dta to *.csv format"));
                cmbForDTAandCSVconverion.Items.Add(Translate("27182::Convert *.dta to Ansur format(*.mtr)"));
                cmbForDTAandCSVconverion.SelectedIndex = 0;
                btnConvert.Enabled = true;
                btnPrintTR.Enabled = false;
                txtPrintTittle.Enabled = false;
            }
            //Shows the end of text
            txtPrintFileName.TextAlign = HorizontalAlignment.Left;
            // Moves the caret to the end of the text, so the end of a long path stays in view.
            txtPrintFileName.Select(txtPrintFileName.Text.Length, 0);
        }
        /// <summary>
        /// Event to triggers when user click diconnect in menu strip
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventParams</param>
        private void DisconnectMenu_Click(object sender, EventArgs e)
        {
            Disconnect_Click();
        }
        /// <summary>
        /// Disconnect the device and reset the controls
        /// </summary>
        private void Disconnect_Click()
        {
            // Both links are shut down whatever is in use, and all three flags are cleared.
            // RefreshControls therefore takes the disconnected branch with the serial layout.
            _ftdiDevice.DisConnect();
            _config.DisconnectWireless();
            _isWireless = false;
            _boolESA615Connected = false;
            _boolIsESA615 = false;
            lvwtestResName.Clear();
            lvwtestseqName.Clear();
            lvwJOName.Clear();
            lblconnectmsg03.Visible = true;
            lblconnectmsg02.Visible = true;
            lblconnectmsg01.Visible = true;
            // DissableControls must run before RefreshControls. It empties txtTS, txtJO1 and
            // txtPrintFileName, so RefreshControls then disables the upload and print buttons.
            DissableControls();
            RefreshControls();
        }
        /// <summary>
        /// Dissable the control based on device connected or not
        /// </summary>
        private void DissableControls()
        {
            // Hides the wireless icons and the select-all boxes and disables the device actions.
            // RefreshControls shows the icons again only when connected.
            picbaZIG.Visible = false;
            picbbZIG.Visible = false;
            picbcZIG.Visible = false;
            chkslaTR.Visible = false;
            chkslaTS.Visible = false;
            chkslaJO.Visible = false;
            //Test Result 
            btnGetTR.Enabled = false;
            btndeleteTR.Enabled = false;
            btnPLTR.Enabled = false;
            btnPrintTR.Enabled = false;
            if (chkMTRFormat.Checked)
            {
                chkMTRFormat.Checked = false;
            }
            chkMTRFormat.Enabled = false;
            // Clearing the print selection also empties the conversion source, and Convert is
            // disabled just below.
            txtPrintFileName.Text = string.Empty;
            btnConvert.Enabled = false;
            //Test Sequnce                      
            btnplayTS.Enabled = false;
            btngetTS.Enabled = false;
            btndeleteTS.Enabled = false;
            btnmodifyTS.Enabled = false;
            btnprintTS.Enabled = false;
            btnPLTS.Enabled = false;
            if (!rdonormalTS.Checked)
            {
                rdonormalTS.Checked = true;
            }
            if (!rdoautoTS.Checked)
            {
                rdoautoTS.Checked = true;
            }
            // Resets the standard to its first entry. SelectedIndex 0 needs at least one item in
            // the combo box, or it throws.
            cboSeqStandard.SelectedIndex = 0;
            txtTS.Text = string.Empty;
            btnuploadTS.Enabled = false;
            //Job Order
            btnPrintJO.Enabled = false;
            btnDeleteJO.Enabled = false;
            btnPLJO.Enabled = false;
            btnUploadJO.Enabled = false;
            if (!rdoJboNormal.Checked)
            {
                rdoJboNormal.Checked = true;
            }
            if (!rdoJboAuto.Checked)
            {
                rdoJboAuto.Checked = true;
            }
            // Resets the job order standard to its first entry and clears the job order text, so
            // upload stays disabled until a file is chosen again.
            cboJobStandard.SelectedIndex = 0;
            txtJO1.Text = string.Empty;
        }

        /// <summary>
        /// When this handler is attached to the TextAlignChanged event, any change of alignment,
        /// including the Left set in txtPrintFileName_TextChanged, ends with the text
        /// right-aligned.
        /// </summary>
        private void txtPrintFileName_TextAlignChanged(object sender, EventArgs e)
        {
            txtPrintFileName.TextAlign = HorizontalAlignment.Right;
        }
        #endregion



    }
}
