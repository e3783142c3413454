/*
 * Drives ESA615 instruments attached through FTDI USB-serial devices, either directly or through a
 * ZigBee bridge, using one FTDI handle held in ftdiDeviceClass. Connect picks a scanned entry,
 * opens it by device index and sets up the line with OpenChannel. For ZigBee entries it first puts
 * the radio into AT command mode, reads its source address, pairs it with the chosen instrument's
 * address and checks the IDENT reply. Commands then go out through SendReceiveCommand,
 * SwitchRemoteContext or SendData, and ReadData polls the replies back; a reply containing "*" is
 * accepted, and one with "!" is retried or returned. Waits use Thread.Sleep or a one-shot timer
 * that sets shared flags while DoEvents keeps the UI running, and Abort sets a flag that ends the
 * read loops.
 */
using System;
using System.Text;
using FTD2XX_NET;
using AnsurESA615Mini.Framework;
using AnsurESA615Mini.Framework.CustomException;
using FT_STATUS = FTD2XX_NET.FTDI.FT_STATUS;
using Ansur = AnsurESA615Mini.Framework.Application;

namespace AnsurESA615Mini
{
    public partial class FTDIDevice : IDisposable
    {
        #region ProSim Scan

        /// <summary>
        /// To identify the Cancel button is pressed on the 
        /// scan window.
        /// </summary>
        public bool IsCanceled { get { return isProSimCancle; } }

        #endregion ProSim Scan

        #region DataMembers

        /// <summary>
        /// The single FTDI object behind every open, write, read and close in this class. Connect,
        /// TryToConnect and the UnPair methods each reopen it by device index, so only the device
        /// opened last is reachable through it.
        /// </summary>
        private FTDI ftdiDeviceClass;
        /// <summary>
        /// Holds the status of whichever library call ran last. Several methods overwrite it, so it
        /// says nothing about earlier calls.
        /// </summary>
        private FTD2XX_NET.FTDI.FT_STATUS ftStatus = new FT_STATUS();
        /// <summary>
        /// Set by Abort and checked by the ReadData and ReadZigBeeData loops, which stop polling as
        /// soon as it is true.
        /// </summary>
        private bool boolAbort = false;
        /// <summary>
        /// Makes the body of Dispose(bool) run only once.
        /// </summary>
        private bool isDispose;
        /// <summary>
        /// The scanned entry of the instrument that is connected now, or empty when none is.
        /// ReadData checks it for "Z" to choose a longer idle window, and DisConnect uses it to
        /// decide whether to unpair.
        /// </summary>
        private string connectedESA615Serial = String.Empty;
        /// <summary>
        /// Despite its name, holds the FTDI device index as decimal text, for example "2", written
        /// by both Connect paths.
        /// </summary>
        private string openBySerialNumber = String.Empty;
        /// <summary>
        /// Cleared by Idle_Wait and set by Timer_Elapsed on a thread-pool thread. This ends
        /// Idle_Wait's DoEvents loop.
        /// </summary>
        private bool boolIdle_WaitTimeOut;
        /// <summary>
        /// Keeps the hidden-mode scan in Connect(string) to a single run.
        /// </summary>
        private bool boolAlreadyScanned;
        /// <summary>
        /// Source addresses read from the radio with ATSH and ATSL by ConFigZigBee or
        /// ReConfigureZigbee. PairTheDevice builds its PAIR command from them, so one of those
        /// methods must run first.
        /// </summary>
        private string strSourceHAdd = string.Empty;
        private string strSourceLAdd = string.Empty;

        /// <summary>
        /// Upper bound for the loops that walk strUiSerialNumbers by device index. Entry i is
        /// opened with OpenByIndex(i).
        /// </summary>
        private uint ftdiDeviceCount = 0;
        private FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList;
        /// <summary>
        /// Scanned entries indexed by FTDI device index, with fields separated by '|'. Field 1
        /// equal to "Z" marks a ZigBee bridge, field 0 is compared with discovered node names, and
        /// TryToConnect reads fields 4 and 5.
        /// </summary>
        private string[] strUiSerialNumbers = null;
        /// <summary>
        /// Node records from the radio's ATND discovery, one per element, with lines separated by
        /// '\r'. Connect reads field 1 and field 2 as destination addresses, field 4 as the text to
        /// find in the serial, and field 5 as a device index.
        /// </summary>
        private string[] strZigbeeData;
        /// <summary>
        /// One-shot timer shared by Idle_Wait and ReadZigBeeData. StartTimer replaces it and
        /// StopTimer disposes it.
        /// </summary>
        private System.Threading.Timer trTimer;

        #endregion DataMembers

        #region Constructor

        /// <summary>
        /// The constructor starts with no devices counted and no connection, and writes the log
        /// header when monitoring is on. Any exception is swallowed, so construction never fails
        /// from here.
        /// </summary>
        public FTDIDevice()
        {
            try
            {
                ftdiDeviceCount = 0;
                ftdiDeviceClass = new FTDI();
                connectedESA615Serial = string.Empty;
                if (GlobalDataClass.__boolMonitorData)
                {
                    GenerateLogHeader(Ansur.LogData);
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Writes three framed header lines: the current short date, the executive version from
        /// Ansur.ReturnAnsurVesrion, and this plug-in's ProductVersion.
        /// </summary>
        private void GenerateLogHeader(LOGData lgData)
        {
            string strAnsurVersion = Ansur.ReturnAnsurVesrion;
            string strLogDesign = "-----------------------------------------------------------";
            lgData.WriteHeader(String.Format("{0} Tested date- {1} {2}", strLogDesign, DateTime.Now.ToShortDateString(), strLogDesign));
            lgData.WriteHeader(string.Format("{0} Ansur Executive version- {1} {2}", strLogDesign, strAnsurVersion,strLogDesign));
            lgData.WriteHeader(string.Format("{0} ESA615 Mini Plug-In version- {1} {2}", strLogDesign, System.Windows.Forms.Application.ProductVersion, strLogDesign));
        }

        /// <summary>
        /// Reads the file version of ansur.exe from the folder two levels above the startup path.
        /// It returns major.minor.private and ignores the build part.
        /// </summary>
        public string GetAnsurVersion()
        {
            string strPath = System.Windows.Forms.Application.StartupPath;
            string[] strPaths = strPath.Split('\\');
            string strApplicationBasePath = string.Empty;

            // Keeps all segments except the last two. For example, "C:\A\B\C" splits into four
            // parts, n is 2, and the loop builds "C:\A\".
            for (int i = 0, n = strPaths.Length - 2; i < n; i++)
            {
                strApplicationBasePath = strApplicationBasePath + strPaths[i] + "\\";
            }

            // GetVersionInfo throws if the file is missing, and nothing here catches it, so the
            // caller gets the exception.
            System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(strApplicationBasePath + "\\" + "ansur.exe");
            return String.Format("{0}.{1}.{2}",info.FileMajorPart, info.FileMinorPart, info.FilePrivatePart);
        }

        #endregion Constructor

        #region Finalize / Dispose

        /// <summary>
        /// Public destructor
        /// </summary>
        public void Dispose()
        {
            // Runs the cleanup in Dispose(bool), which stops the timer and disconnects.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Finalize / Dispose

        #region ZigBee

        /// <summary>
        /// Sends UNPAIR through the first ZigBee bridge whose entry equals sSerialNo exactly, then
        /// closes the handle. Because the loop index is both the array index and the device index,
        /// the entry and the device stay matched.
        /// </summary>
        public void UnPairZigBee(string sSerialNo)
        {
            try
            {
                for (uint i = 0; i < ftdiDeviceCount; i++)
                {
                    if (strUiSerialNumbers[i] != null)
                    {
                        // Split('|')[1] throws on an entry that has no '|'. The catch below then
                        // ends the whole search without unpairing.
                        if (strUiSerialNumbers[i].Split('|')[1] == "Z" && strUiSerialNumbers[i] == sSerialNo)
                        {
                            ftStatus = ftdiDeviceClass.OpenByIndex(i);
                            if (ftStatus == FTDI.FT_STATUS.FT_OK)
                            {
                                if (OpenChannel(115200))
                                {
                                    // The reply to UNPAIR is not checked. SendReceiveCommand may
                                    // still throw, and the catch below absorbs that.
                                    SendReceiveCommand("UNPAIR", 1);
                                }
                                ftdiDeviceClass.Close();
                            }
                            // Stops after the first matching entry, whether or not the open
                            // succeeded.
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends UNPAIR to every ZigBee bridge whose entry differs from sSerialNo, opening and
        /// closing each in turn. Passing an empty string unpairs every bridge in the list.
        /// </summary>
        public void UnPairZigBeeExcept(string sSerialNo)
        {
            try
            {
                for (uint i = 0; i < ftdiDeviceCount; i++)
                {
                    if (strUiSerialNumbers[i] != null)
                    {
                        // Each bridge reuses the shared handle. Any handle that was already open
                        // is replaced, and it is closed after the command.
                        if (strUiSerialNumbers[i].Split('|')[1] == "Z" && strUiSerialNumbers[i] != sSerialNo)
                        {
                            ftStatus = ftdiDeviceClass.OpenByIndex(i);
                            if (ftStatus == FTDI.FT_STATUS.FT_OK)
                            {
                                if (OpenChannel(115200))
                                {
                                    SendReceiveCommand("UNPAIR", 1);
                                }
                                ftdiDeviceClass.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion ZigBee

        #region Public Methods

        /// <summary>
        /// Holds the last PAIR text built by PairTheDevice.
        /// </summary>
        private string strPairCommand = string.Empty;
        /// <summary>
        /// Pair command of the wifi device.
        /// </summary>
        public string PairCommand { get { return strPairCommand; } }

        /// <summary>
        /// Open by serial number of the Wifi device.
        /// </summary>
        public string OpenBySerialNumber { get { return openBySerialNumber; } }

        /// <summary>
        /// Trying to connect with the received serial number of the ineterface device.
        /// </summary>
        /// <param name="strProSimInfo">Serial number of the ESA615</param>
        /// <returns>Returns Success or Failure</returns>
        public bool TryToConnect(string strProSimInfo)
        {
            // Opens the device whose index is field 4 of the entry and sets it to 115200 baud. A
            // missing or non-numeric field throws and ends in false.
            try
            {
                ftStatus = ftdiDeviceClass.OpenByIndex(Convert.ToUInt32(strProSimInfo.Split('|')[4]));
                if (ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    if (OpenChannel(115200))
                    {
                        if (strProSimInfo.Split('|')[1] == "Z")
                        {
                            // For a ZigBee entry, field 5 is sent as is, with no terminator added,
                            // up to three times 250 ms apart until a reply contains "*".
                            for (int i = 0; i < 3; i++)
                            {
                                if (SendReceiveZBCommand(strProSimInfo.Split('|')[5]).Contains("*"))
                                {
                                    break;
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(250);
                                    continue;
                                }
                            }
                        }
                        // Returns true once the channel is open, whatever the ZigBee tries
                        // answered, and leaves the handle open for later commands.
                        return true;
                    }
                    else
                    {
                        // A failed channel setup closes the handle. A failed OpenByIndex returns
                        // false without closing anything.
                        ftdiDeviceClass.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Taken the serial number of the connected ESA615 device and 
        /// connect with it internally.
        /// </summary>
        /// <param name="strSerialNo">Serial number of the ESA615</param>
        /// <returns>Returns Success or Failure</returns>
        public bool Connect(string strSerialNo)
        {
            try
            {
                bool isZigBee = false;
                // Cleared first, so every failure path leaves no connected serial. It also keeps
                // ReadData on its shorter ten-poll idle window during this connect.
                connectedESA615Serial = String.Empty;
                // Unpairs every other ZigBee bridge before this one is used.
                UnPairZigBeeExcept(strSerialNo);
                // In hidden mode the scan runs once here, with argument true. The flag stops it
                // from repeating on later connects.
                if ((!boolAlreadyScanned) && (HiddenMode))
                {
                    ScanForESA615(true);
                    boolAlreadyScanned = true;
                }
                // The ZigBee path needs a "Z" anywhere in the serial and more than one stored
                // discovery record. Otherwise the serial must match an entry exactly in the direct
                // path below.
                if (strSerialNo.Contains("Z"))
                {
                    if (strZigbeeData != null && strZigbeeData.Length > 1)
                    {
                        isZigBee = true;
                    }
                }
                if (isZigBee)
                {
                    for (int i = 0; i < strUiSerialNumbers.Length; i++)
                    {
                        string strReceived = strUiSerialNumbers[i];
                        // The stored entry must equal the first three fields plus a trailing '|'.
                        // For example, the serial "a|Z|b|c" is compared with "a|Z|b|".
                        if (strReceived == (strSerialNo.Split('|')[0] + "|" + strSerialNo.Split('|')[1] + "|" + strSerialNo.Split('|')[2] + "|"))
                        {
                            if (strZigbeeData != null && strZigbeeData.Length > 0)
                            {
                                for (int j = 0; j < strZigbeeData.Length; j++)
                                {
                                    // Picks the first record whose field 4 appears inside the
                                    // serial. Field 5 of that record is the device index to open,
                                    // and the same text is kept in openBySerialNumber.
                                    if (strSerialNo.Contains(strZigbeeData[j].Split('\r')[4]))
                                    {
                                        ftStatus = ftdiDeviceClass.OpenByIndex((uint)Convert.ToInt32(strZigbeeData[j].Split('\r')[5]));
                                        if (ftStatus == FTDI.FT_STATUS.FT_OK)
                                        {
                                            // Sets strSourceHAdd and strSourceLAdd for the PAIR
                                            // command. Its failures are not reported, so pairing
                                            // is tried anyway.
                                            ReConfigureZigbee();
                                            openBySerialNumber = strZigbeeData[j].Split('\r')[5];
                                            string strModelType = "ESA615";
                                            // Fields 1 and 2 become the destination high and low
                                            // addresses. On success strModelType holds the IDENT
                                            // reply.
                                            if (PairTheDevice(strZigbeeData[j].Split('\r')[1], strZigbeeData[j].Split('\r')[2], ref strModelType))
                                            {
                                                connectedESA615Serial = strSerialNo;
                                                // The bridge's entry names the paired instrument, so DisConnect unpairs it.
                                                strUiSerialNumbers[Convert.ToUInt32(openBySerialNumber)] = strSerialNo;
                                                // With the records cleared, a later Connect takes
                                                // the direct path unless discovery stores records
                                                // again.
                                                strZigbeeData = null;
                                                return true;
                                            }
                                            else
                                            {
                                                // A failed pairing closes the bridge and returns
                                                // false at once, without trying other records.
                                                ftdiDeviceClass.Close();
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Direct path: the first exact match decides the result. A failed open or
                    // channel setup returns false without looking further.
                    for (uint i = 0; i < ftdiDeviceCount; i++)
                    {
                        if (strUiSerialNumbers[i] == strSerialNo)
                        {
                            ftStatus = ftdiDeviceClass.OpenByIndex(i);
                            if (ftStatus == FTDI.FT_STATUS.FT_OK)
                            {
                                if (OpenChannel(115200))
                                {
                                    openBySerialNumber = i.ToString();
                                    connectedESA615Serial = strSerialNo;
                                    strZigbeeData = null;
                                    return true;
                                }
                                else
                                {
                                    ftdiDeviceClass.Close();
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                // Reached when no entry or record matched.
                return false;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Read the serial number of the Wifi card insert with the ESA615.
        /// </summary>
        /// <returns>Serial number of the Wifi card</returns>
        private string ReadSerialNumber()
        {
            // Asks the instrument for its serial number by switching it to REMOTE, sending SN and
            // then LOCAL. It returns the SN reply, or empty if REMOTE was refused or anything
            // threw, such as SwitchRemoteContext on an empty reply.
            try
            {
                string strReceived = string.Empty;
                string strSerialNo = string.Empty;
                System.Threading.Thread.Sleep(500);
                // SwitchRemoteContext waits through "!00" replies. Either "*" or "!" counts here
                // as a usable answer.
                strReceived = SwitchRemoteContext("REMOTE", 1);
                if (strReceived.Contains("*") || strReceived.Contains("!"))
                {
                    // Drops any bytes left from the REMOTE exchange so they do not mix with the SN
                    // reply.
                    DiscardInputBuffer();
                    strSerialNo = SendReceiveCommand("SN", 1);
                }
                // LOCAL is sent even when SN was skipped, so the instrument goes back to local
                // mode. Its reply is ignored.
                strReceived = SendReceiveCommand("LOCAL", 1);
                return strSerialNo;
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Read the serial number of the zigbee card insert with the ESA615.
        /// </summary>
        /// <returns>Serial number of the zigbee card</returns>
        private string ReadZBSerialNumber()
        {
            // The ZigBee form of ReadSerialNumber. It sends REMOTE through the radio, drains
            // leftover input before and after SN, and sends LOCAL with half-second pauses between
            // steps.
            try
            {
                string strReceived = string.Empty;
                uint numBytesRead = 0;
                string strSerialNo = string.Empty;
                System.Threading.Thread.Sleep(500);
                // The newline is added here because SendReceiveZBCommand adds none. That method
                // only returns early on "OK", while this check looks for "*" or "!".
                strReceived = SendReceiveZBCommand("REMOTE" + Environment.NewLine);
                if (strReceived.Contains("*") || strReceived.Contains("!"))
                {
                    numBytesRead = 0;
                    System.Threading.Thread.Sleep(500);
                    // Reads and discards whatever arrived after REMOTE. The string it returns is
                    // not used.
                    ReadDataInString(out numBytesRead);
                    strSerialNo = SendReceiveCommand("SN", 1);
                }
                numBytesRead = 0;
                ReadDataInString(out numBytesRead);
                System.Threading.Thread.Sleep(500);
                // LOCAL always runs, and its reply is ignored.
                strReceived = SendReceiveCommand("LOCAL", 1);
                System.Threading.Thread.Sleep(500);
                
                
                return strSerialNo;
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Open the channel for the ESA615 device.
        /// </summary>
        /// <param name="uiBaudRate">Baud rate</param>
        /// <returns>Return Sucess or Failurs</returns>
        private bool OpenChannel(uint uiBaudRate)
        {
            // Sets up the open device in a fixed order: baud rate, framing, flow control, then
            // timeouts. Each step runs only if the one before returned FT_OK, and the first
            // failure gives false.
            try
            {
                if (ftdiDeviceClass.SetBaudRate(uiBaudRate) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    // In the FTD2XX_NET library, 8, 0 and 0 mean 8 data bits, one stop bit and no
                    // parity.
                    if (ftdiDeviceClass.SetDataCharacteristics(8, 0, 0) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        if (ftdiDeviceClass.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_RTS_CTS, 0, 0) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        {
                            // Sets a 5000 ms read timeout and a 500 ms write timeout.
                            if ((ftdiDeviceClass.SetTimeouts(5000, 500) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK))
                                return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Identify the model type of the device.
        /// </summary>
        /// <param name="strModelType">Return model type of the device</param>
        /// <returns>Return Success or Failure</returns>
        private bool IdentifyDevice(out string strModelType)
        {
            // strModelType is set to empty first, so it stays empty if SendReceiveCommand throws.
            strModelType = String.Empty;
            try
            {
                strModelType = SendReceiveCommand("IDENT", 1);
                // A case-insensitive prefix test. The whole reply stays in strModelType even when
                // the test fails.
                if (strModelType.ToUpper().StartsWith("ESA615"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Disconnect the device
        /// </summary>
        public void DisConnect()
        {
            // Unpairs a connected ZigBee link, closes the handle, clears the connected serial and,
            // when monitoring is on, closes the log.
            try
            {
                if (ftdiDeviceClass != null)
                {
                    if (connectedESA615Serial.Length > 0)
                    {
                        // UnPairZigBee opens the bridge by its index, sends UNPAIR and closes it.
                        // The Close below then runs on a handle that is already closed.
                        if (connectedESA615Serial.Split('|')[1] == "Z")
                        {
                            UnPairZigBee(connectedESA615Serial);
                        }
                    }
                }
                // Close runs even when nothing was connected.
                ftdiDeviceClass.Close();
                connectedESA615Serial = string.Empty;
                if (GlobalDataClass.__boolMonitorData)
                {
                    // Disposing the log here ends logging for this session, so later writes depend
                    // on the log being created again.
                    Ansur.LogData.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wait function for time out
        /// </summary>
        /// <param name="intMilliSecond">Time in MilliSecond</param>
        private void Idle_Wait(int intMilliSecond, bool _IsLogNeeded, uint retryCount)
        {
            // Clears the flag and starts a one-shot timer. The loop then pumps Windows messages
            // until the timer callback sets the flag, so UI events can run during the wait.
            boolIdle_WaitTimeOut = false;
            StartTimer(intMilliSecond);
            do
            {
                System.Windows.Forms.Application.DoEvents();
            } while (!boolIdle_WaitTimeOut);
            StopTimer();
            if (GlobalDataClass.__boolMonitorData)
            {
                // The wait is logged in seconds. For example, 1000 ms becomes "1", together with
                // the retry number.
                if (_IsLogNeeded)
                    Ansur.LogData.WriteLog(String.Format("---> WAIT FOR {0} SECOND, RETRY COUNT #{1}",
                        (intMilliSecond * 0.001).ToString(), retryCount.ToString()));
            }
        }

        /// <summary>
        /// Switch the remote context
        /// </summary>
        /// <param name="strCommand">Command</param>
        /// <param name="intRecLength">0-Appropriate Length</param>
        /// <returns>Retrun varies on the command.</returns>
        public string SwitchRemoteContext(string strCommand, int intRecLength)
        {
            // Sends a command such as REMOTE and keeps asking while the instrument answers "!00".
            // It returns the first reply containing "*" or starting with "!".
            uint numBytesRead = 0;
            string strReceived = String.Empty;
            FT_STATUS ftStatus = FT_STATUS.FT_OK;
            // Limits the loop to 140 rounds. Each "!00" round costs about 1.2 s of waiting plus
            // the reads.
            uint count = 1;
            // ik counts failed writes across the whole call, not per round, so three failures in
            // total raise the exception.
            uint ik = 1;
            if (!strCommand.StartsWith(Environment.NewLine))
            {
                strCommand = strCommand + Environment.NewLine;
            }
            while (count <= 140)
            {
                do
                {
                    // Uses the string overload of Write, unlike SendReceiveCommand, which narrows
                    // the text to bytes itself.
                    ftStatus = ftdiDeviceClass.Write(strCommand, strCommand.Length, ref numBytesRead);
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Write Serial Data :: " + strCommand);
                    }
                    if (ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        break;
                    }
                    ik++;
                } while (ik <= 3);
                if (ik > 3)
                {
                    throw new FrameWorkException(ErrorCode.WriteUnsuccessfull,"Unable to write the command to the port");
                }
                // Gives the instrument 200 ms before the first read.
                Idle_Wait(200, false, 0);

                strReceived = ReadData(intRecLength);

                // An empty reply is read up to three more times, 250 ms apart.
                if (strReceived == string.Empty)
                {
                    uint countk = 0;
                    do
                    {
                        System.Threading.Thread.Sleep(250);
                        strReceived = ReadData(intRecLength);
                        countk++;
                    } while (strReceived == string.Empty && countk <= 2);
                }

                // "!00" is tested before the general "!" case, so it counts as busy: wait one
                // second, log the round number and send again. Any other "!" reply is returned to
                // the caller.
                if (strReceived.Trim().Contains("!00"))
                {
                    Idle_Wait(1000, true, count);
                }
                else if (strReceived.Contains("*"))
                {
                    return strReceived;
                }
                else if (strReceived.StartsWith("!"))
                {
                    return strReceived;
                }
                else if(string.IsNullOrEmpty(strReceived))
                {
                    // An empty reply after all the extra reads throws a plain Exception. Callers
                    // such as ReadSerialNumber catch it.
                    throw new Exception();
                }
                else
                {
                    // Any other text costs a round but adds no one-second wait.
                    count++;
                    continue;
                }

                count++;

            }

            // After 140 rounds, whatever was read last is returned, even a "!00" reply.
            return strReceived;
        }

        /// <summary>
        /// Send the command to the ESA615 read the response
        /// </summary>
        /// <param name="strCommand">Command</param>
        /// <param name="intRecLength">Record Length - Final Function Response Only</param>
        /// <returns>Response</returns>
        public string SendReceiveCommand(string strCommand, int intRecLength)
        {
            // Sends one command up to three times and returns the first reply that contains "*",
            // or a "!03" reply to GETFILE or OPENFILE=. An empty reply or one containing NUL ends
            // in a FrameWorkException.
            try
            {
                uint numBytesRead = 0;
                string strReceived = String.Empty;
                // The newline is added unless the command already begins with one.
                if (!strCommand.StartsWith(Environment.NewLine))
                {
                    strCommand = strCommand + Environment.NewLine;
                }
                for (uint k = 0; k < 3; k++)
                {

                    FT_STATUS ftStatus = FT_STATUS.FT_OK;
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Write Serial Data :: " + strCommand);
                    }
                    // Keeps the low byte of each UTF-16 unit. For example, "SN\r\n" gives 8
                    // Unicode bytes and sends the 4 bytes 'S', 'N', CR, LF; a character above 0xFF
                    // loses its high byte.
                    byte[] byRowData = System.Text.Encoding.Unicode.GetBytes(strCommand);
                    byte[] byStream = new byte[byRowData.Length / 2];
                    for (int i = 0; i < byRowData.Length; i = i + 2)
                    {
                        byStream[i / 2] = byRowData[i];
                    }

                    // The byte count equals the string length because each character became one
                    // byte.
                    ftStatus = ftdiDeviceClass.Write(byStream, strCommand.Length, ref numBytesRead);
                    // SENDFILE= commands wait 100 ms before reading, and all others wait 250 ms.
                    if (strCommand.StartsWith("SENDFILE="))
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(250);
                    }
                    strReceived = ReadData(intRecLength).Trim();

                    // An empty first reply gets up to three more reads, 250 ms apart. The first
                    // non-empty one is returned untrimmed and without the "*" check. If all are
                    // empty, the command is written again.
                    if (strReceived == string.Empty)
                    {
                        uint i = 0;
                        do
                        {
                            System.Threading.Thread.Sleep(250);
                            strReceived = ReadData(intRecLength);
                            i++;
                            if (strReceived != string.Empty)
                            {
                                return strReceived;
                            }
                        } while ((i <= 2));
                    }
                    else
                    {
                        if (strReceived.Contains("*"))
                        {
                            return strReceived;
                        }
                        else if (strReceived.Contains("!"))
                        {
                            // For GETFILE or OPENFILE=, a "!03" reply is handed back so the caller
                            // can go on. Any other "!" reply triggers another write.
                            if ((strCommand.StartsWith("GETFILE") || strCommand.StartsWith("OPENFILE=")) && strReceived.StartsWith("!03"))
                            {
                                //To allow flow only in case of "GetFile, OpenFile" functions, to execute even through in error.
                                return strReceived;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (strReceived.Length > 0 || (strReceived == string.Empty))
                        {
                            // A reply with neither marker ends the retries and is returned below.
                            break;
                        }
                    }
                }
                // For example, three "!01" replies in a row leave "!01" as the result. It is
                // returned because it is neither empty nor contains NUL.
                if (String.IsNullOrEmpty(strReceived) || strReceived.Contains("\0"))
                {
                    throw new FrameWorkException(ErrorCode.InstrumentNotResponding, "27136::Instrument not found. Please check that ESA615 is connected and powered ON.");
                }
                return strReceived;
            }
            catch (FrameWorkException ex)
            {
                // The instrument-not-responding error reaches the caller unchanged.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is passed on only if its message contains the translated
                // not-found text. Otherwise the method returns an empty string.
                if (ex.Message.Contains(GTranslate2.Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON.")))
                {
                    throw ex;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Send the command to the ESA615 without reading the response
        /// </summary>
        /// <param name="strCommand">Command</param>
        /// <returns>Success or Failure</returns>
        public bool SendData(string strCommand)
        {
            // Writes a command without reading a reply, after a fixed 250 ms pause.
            try
            {
                uint numBytesRead = 0;
                System.Threading.Thread.Sleep(250);
                if (GlobalDataClass.__boolMonitorData)
                {
                    Ansur.LogData.WriteLog("  Write Serial Data :: " + strCommand);
                }
                // The log line above shows the command before the newline is added here. The
                // newline is skipped if the text already contains one anywhere.
                if (!strCommand.Contains(Environment.NewLine))
                {
                    strCommand = strCommand + Environment.NewLine;
                }
                ftdiDeviceClass.Write(strCommand, strCommand.Length, ref numBytesRead);
                // True only when the reported byte count equals the string length. The write
                // status itself is not checked.
                if (numBytesRead == strCommand.Length)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Read response after command is sent to ESA615.
        /// </summary>
        /// <param name="intRecLength">0 - Appropriate Length from SendReceiveCommand
        /// Specify, if any response or termination variation for a specific FourTH KEYWORD FUNCTION.</param>
        /// <returns>Response</returns>
        private string ReadData(int intRecLength)
        {
            // Collects reply bytes until the reply ends with a newline, Abort is set, or the
            // number of empty polls in a row reaches the limit. It then adds any bytes still
            // waiting.
            try
            {
                uint numBytesRead = 0;
                string strReceived = String.Empty;
                uint uiNumBytesRead = 0;
                ftStatus = FT_STATUS.FT_OK;
                string strString = string.Empty;
                int newLenghtCount = 0;
                // The limit counts polls with no data, not milliseconds. It is 10 by default and
                // 20 when the connected entry contains "Z", since ZigBee replies arrive more
                // slowly.
                int intIterationTime = 10;
                if (connectedESA615Serial.Contains("Z"))
                {
                    intIterationTime = 20;
                }
                do
                {
                    numBytesRead = 0;
                    // Polls run back to back with only DoEvents between them, so the real idle
                    // window depends on how fast each poll returns.
                    ftStatus = ftdiDeviceClass.GetRxBytesAvailable(ref numBytesRead);
                    if (numBytesRead > 0)
                    {
                        strString = string.Empty;
                        byte[] byRowData = new byte[numBytesRead];
                        ftStatus = ftdiDeviceClass.Read(byRowData, numBytesRead, ref uiNumBytesRead);

                        // Widens each byte into a UTF-16 unit with a zero high byte. For example,
                        // the bytes 0x2A 0x0D 0x0A decode to "*\r\n".
                        byte[] byStream = new byte[byRowData.Length * 2];
                        for (int i = byStream.Length - 2; i >= 0; i -= 2)
                        {
                            byStream[i] = byRowData[i / 2];
                        }

                        strString = System.Text.Encoding.Unicode.GetString(byStream);

                        if (ftdiDeviceClass == null)
                        {
                            break;
                        }
                        if (GlobalDataClass.__boolMonitorData)
                        {
                            Ansur.LogData.WriteLog("  Read Serial Data :: @" + strString);
                        }
                        strReceived = strReceived + strString;
                        // Any new data resets the idle count, so a long reply arriving in pieces
                        // is not cut short.
                        newLenghtCount = 0;
                    }
                    else
                    {
                        newLenghtCount++;
                    }
                    // A chunk ending in Environment.NewLine completes the reply. Text with only a
                    // bare CR keeps polling.
                    if (strReceived.EndsWith(Environment.NewLine) || boolAbort)
                    {
                        break;
                    }

                    System.Windows.Forms.Application.DoEvents();
                } while (newLenghtCount < intIterationTime && !boolAbort);

                // A last check picks up bytes that arrived after the loop ended.
                numBytesRead = 0;
                if (ftdiDeviceClass != null)
                {
                    ftStatus = ftdiDeviceClass.GetRxBytesAvailable(ref numBytesRead);
                }
                if (numBytesRead > 0)
                {
                    strString = string.Empty;
                    ftStatus = ftdiDeviceClass.Read(out strString, numBytesRead, ref uiNumBytesRead);
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Read Serial Data :: @" + strString);
                    }
                    strReceived = strReceived + strString;
                }


                if (String.IsNullOrEmpty(strReceived))
                {
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Read Serial Data :: @" + strReceived);
                    }
                }
                // May be empty. Callers treat that as "no reply yet" and read again.
                return strReceived;
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Discard the response from the ESA615, if not matching the expected response earlier.
        /// </summary>
        public void DiscardInputBuffer()
        {
            string strString = String.Empty;
            uint numBytesAvail = 0;
            uint numBytesRead = 0;
            // Waits 50 ms, then reads and throws away every byte waiting in the receive buffer.
            // Read errors are ignored.
            System.Threading.Thread.Sleep(50);
            ftdiDeviceClass.GetRxBytesAvailable(ref numBytesAvail);
            if (numBytesAvail > 0)
            {
                ftdiDeviceClass.Read(out strString, numBytesAvail, ref numBytesRead);
            }
        }

        /// <summary>
        /// Read response from the device
        /// </summary>
        /// <param name="uiNumBytesRead">Number of bytes read</param>
        /// <returns>Return response string</returns>
        public string ReadDataInString(out uint uiNumBytesRead)
        {
            // Reads once whatever bytes have arrived after 100 ms. It returns them as text and
            // reports their count through uiNumBytesRead.
            uint numBytesRead = 0;
            //ANSURAUTO-2540 ::: OUT Parameter has been initialized
            uiNumBytesRead = 0;
            string strString = String.Empty;
            System.Threading.Thread.Sleep(100);
            ftdiDeviceClass.GetRxBytesAvailable(ref numBytesRead);
            if (numBytesRead > 0)
            {
                byte[] byRowData = new byte[numBytesRead];
                ftStatus = ftdiDeviceClass.Read(byRowData, numBytesRead, ref uiNumBytesRead);
                // Uses the same byte-to-character widening as ReadData, so each byte becomes one
                // character.
                byte[] byStream = new byte[byRowData.Length * 2];
                for (int i = byStream.Length - 2; i >= 0; i -= 2)
                {
                    byStream[i] = byRowData[i / 2];
                }
                strString = System.Text.Encoding.Unicode.GetString(byStream);
            }
            // Logs even when nothing was read.
            if (GlobalDataClass.__boolMonitorData)
            {
                Ansur.LogData.WriteLog("  Read Serial Data :: @" + strString);
            }
            return strString;
        }

        /// <summary>
        /// The stop flag for ReadZigBeeData. Timer_Elapsed sets it, and so does the read loop when
        /// a reply ends.
        /// </summary>
        private bool boolTimeOut;
        /// <summary>
        /// Timer Start to end the loop if response os goes for a long time
        /// </summary>
        /// <param name="intDueTime">Time</param>
        private void StartTimer(int intDueTime)
        {
            try
            {
                boolIdle_WaitTimeOut = false;
                boolTimeOut = false;
                // Replaces the shared timer field with a new timer.
                trTimer = new System.Threading.Timer(new System.Threading.TimerCallback(Timer_Elapsed));
                // A period of -1 makes the timer fire once, after intDueTime milliseconds.
                trTimer.Change(intDueTime, -1);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Timer Stop, to avoid waitting for non response.
        /// </summary>
        private void StopTimer()
        {
            // Disposing and clearing the field lets the read loops, Idle_Wait and Timer_Elapsed
            // all call this more than once without harm.
            try
            {
                if (trTimer != null)
                {
                    trTimer.Dispose();
                    trTimer = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Timer elapsed if response fails to come in the expacted loop.
        /// </summary>
        /// <param name="sender">sender</param>
        private void Timer_Elapsed(object sender)
        {
            // Runs on a thread-pool thread. It sets both wait flags, so either a waiting Idle_Wait
            // or ReadZigBeeData sees the time-out.
            try
            {
                boolIdle_WaitTimeOut = true;
                boolTimeOut = true;
                StopTimer();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="boolDisposing">True/False</param>
        private void Dispose(bool boolDisposing)
        {
            // The cleanup runs only on the first call with boolDisposing true. isDispose is set on
            // every call, so a first call with false blocks any later cleanup.
            if (!isDispose)
            {
                if (boolDisposing)
                {
                    StopTimer();
                    DisConnect();
                    ftdiDeviceClass = null;
                }
            }
            isDispose = true;
        }

        /// <summary>
        /// Send receive command of the zigbee card.
        /// </summary>
        /// <param name="strCommand">command</param>
        /// <returns>Response from the zigbee card.</returns>
        private string SendReceiveZBCommand(string strCommand)
        {
            // Sends a radio command up to three times and returns the first reply containing "OK".
            // Unlike SendReceiveCommand, it adds no terminator and returns an empty string on
            // every failure.
            try
            {
                uint numBytesRead = 0;
                string strReceived = String.Empty;
                for (uint k = 0; k < 3; k++)
                {
                    FT_STATUS ftStatus = FT_STATUS.FT_OK;
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Write Serial Data :: " + strCommand);
                    }
                    // Narrows the text to one byte per character, as SendReceiveCommand does.
                    byte[] byRowData = System.Text.Encoding.Unicode.GetBytes(strCommand);
                    byte[] byStream = new byte[byRowData.Length / 2];
                    for (int i = 0; i < byRowData.Length; i = i + 2)
                    {
                        byStream[i / 2] = byRowData[i];
                    }
                    ftStatus = ftdiDeviceClass.Write(byStream, strCommand.Length, ref numBytesRead);
                    System.Threading.Thread.Sleep(200);
                    // ReadZigBeeData uses the command text to decide when the reply is complete.
                    strReceived = ReadZigBeeData(strCommand).Trim();

                    if (strReceived == string.Empty)
                    {
                        uint i = 0;
                        do
                        {
                            System.Threading.Thread.Sleep(250);
                            strReceived = ReadZigBeeData(strCommand);
                            i++;
                            if (strReceived != string.Empty)
                            {
                                return strReceived;
                            }
                        } while ((i <= 2));
                    }
                    else
                    {
                        // "OK" is the radio's acceptance marker. A "!" reply triggers another
                        // write, and anything else is returned below.
                        if (strReceived.Contains("OK"))
                        {
                            return strReceived;
                        }
                        else if (strReceived.Contains("!"))
                        {
                            continue;
                        }
                        else if (strReceived.Length > 0 || (strReceived == string.Empty))
                        {
                            break;
                        }
                    }
                }
                // The exception thrown here is caught by this method's own catch, so the caller
                // gets an empty string rather than an error.
                if (String.IsNullOrEmpty(strReceived) || strReceived.Contains("\0"))
                {
                    throw new FrameWorkException(ErrorCode.InstrumentNotResponding, "27136::Instrument not found. Please check that ESA615 is connected and powered ON.");
                }
                return strReceived;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Read the response of the zigbee card after a command is sent.
        /// </summary>
        /// <param name="strCommand">Command that was sent</param>
        /// <returns>Response</returns>
        private string ReadZigBeeData(string strCommand)
        {
            // Collects radio output for up to 1.5 s. It stops early at the first CR for ordinary
            // commands, and returns an empty string if a status call fails.
            try
            {
                uint numBytesRead = 0;
                string strReceived = String.Empty;
                uint uiNumBytesRead = 0;
                ftStatus = FT_STATUS.FT_OK;
                string strResponse = string.Empty;
                // Starting the timer also clears boolTimeOut. That flag ends the loop when the
                // timer fires or a reply is complete.
                StartTimer(1500);
                do
                {
                    ftStatus = ftdiDeviceClass.GetRxBytesAvailable(ref numBytesRead);
                    // A failed status call stops the timer and returns empty, discarding anything
                    // already collected.
                    if (ftStatus != FT_STATUS.FT_OK)
                    {
                        StopTimer();
                        return String.Empty;
                    }
                    if (numBytesRead > 0)
                    {
                        ftStatus = ftdiDeviceClass.Read(out strReceived, numBytesRead, ref uiNumBytesRead);

                        if (GlobalDataClass.__boolMonitorData)
                        {
                            Ansur.LogData.WriteLog("  Read Serial Data :: @" + strReceived);
                        }
                        if (ftStatus != FT_STATUS.FT_OK)
                        {
                            StopTimer();
                            return String.Empty;
                        }
                        strResponse = strResponse + strReceived;
                    }

                    System.Windows.Forms.Application.DoEvents();

                    if (boolAbort)
                    {
                        break;
                    }

                    // For any command other than ATND, the first CR ends the reply.
                    if (!strCommand.Contains("ATND") && strResponse.Contains("\r"))
                    {
                        boolTimeOut = true;
                    }
                    else if (strResponse == "\r")
                    {
                        // For ATND, only a reply that is exactly "\r", meaning no nodes were
                        // found, ends the loop early. Otherwise every node record arriving within
                        // 1.5 s is collected.
                        boolTimeOut = true;
                    }

                } while ((!boolTimeOut));

                StopTimer();

                if (strResponse == string.Empty)
                {
                    if (GlobalDataClass.__boolMonitorData)
                    {
                        Ansur.LogData.WriteLog("  Read Serial Data :: @" + strReceived);
                    }
                }
                // Contains the raw text with its CRs. Callers search it for "OK" or split it on
                // '\r'.
                return strResponse;
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        /// <summary>
        /// Write the command to the zigbee.
        /// </summary>
        /// <param name="strConfigurationCommand">Configuration command </param>
        /// <returns>Success or Failure</returns>
        private bool WriteZigBeeConfiguration(string strConfigurationCommand)
        {
            // Writes one radio configuration command and reports only whether the write call
            // succeeded. The reply is left for the caller to read.
            uint numBytesRead = 0;
            // "+++" goes out with no terminator, so the radio sees the bare escape sequence.
            if (strConfigurationCommand != "+++")
            {
                // Commands that already end in "\r" still get Environment.NewLine added, since
                // "\r" alone does not contain "\r\n". For example, "ATSH\r" is sent as
                // "ATSH\r\r\n".
                if (!strConfigurationCommand.Contains(Environment.NewLine))
                {
                    strConfigurationCommand = strConfigurationCommand + Environment.NewLine;
                }
            }
            if (ftdiDeviceClass.Write(strConfigurationCommand, strConfigurationCommand.Length, ref numBytesRead) != FT_STATUS.FT_OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Configuring the zigbee once ESA615 is connected.
        /// </summary>
        /// <param name="strModelType">ESA615</param>
        /// <returns>Returns Success or Failure</returns>
        private bool ConFigZigBee(out string strModelType)
        {
            // Puts the radio into AT command mode, sets its options, reads its source address and
            // runs node discovery. With at most one discovered record it pairs at once; with more
            // it stores the records in strZigbeeData for Connect to choose from.
            strModelType = String.Empty;
            try
            {
                bool boolEnterInATMode = false;
                string strReceived = string.Empty;
                // Tries 9600 baud first and 115200 second, because the radio may be at either
                // rate.
                if (OpenChannel(9600))
                {
                    WriteZigBeeConfiguration("+++");
                    // The 3 s pause before reading gives the radio time to answer the escape
                    // sequence.
                    System.Threading.Thread.Sleep(3000);
                    strReceived = ReadZigBeeData("+++");
                    if (strReceived.Contains("OK"))
                    {
                        boolEnterInATMode = true;
                    }
                }

                if (!boolEnterInATMode)
                {
                    if (OpenChannel(115200))
                    {
                        WriteZigBeeConfiguration("+++");
                        System.Threading.Thread.Sleep(3000);
                        strReceived = ReadZigBeeData("+++");
                        if (strReceived.Contains("OK"))
                        {
                            boolEnterInATMode = true;
                        }
                    }
                }

                if (boolEnterInATMode)
                {
                    string strDestinationHAdd = string.Empty;
                    string strDestinationLAdd = string.Empty;
                    string strSystemName = string.Empty;

                    WriteZigBeeConfiguration("ATBD7\r");
                    System.Threading.Thread.Sleep(200);
                    strReceived = ReadZigBeeData("ATBD7\r");
                    if (strReceived.Contains("OK"))
                    {
                        WriteZigBeeConfiguration("ATIDFBC\r"); //Default Personal Area Network ID
                        System.Threading.Thread.Sleep(500);
                        strReceived = ReadZigBeeData("ATIDFBC\r");
                        if (strReceived.Contains("OK"))
                        {
                            WriteZigBeeConfiguration("ATMYFFFF\r"); //Default Source Address
                            System.Threading.Thread.Sleep(500);
                            strReceived = ReadZigBeeData("ATMYFFFF\r");
                            if (strReceived.Contains("OK"))
                            {
                                WriteZigBeeConfiguration("ATSH\r"); //Default Source Address - HIGH ADDRESS
                                System.Threading.Thread.Sleep(500);
                                strReceived = ReadZigBeeData("ATSH\r");
                                // The replies, with CRs removed, become the source address used
                                // later in the PAIR command. An empty reply ends the setup and
                                // returns false.
                                strSourceHAdd = strReceived.Replace("\r", "");

                                if (strSourceHAdd.Length > 0)
                                {
                                    WriteZigBeeConfiguration("ATSL\r"); //Default Source Address - LOW ADDRESS
                                    System.Threading.Thread.Sleep(500);
                                    strReceived = ReadZigBeeData("ATSL\r");
                                    strSourceLAdd = strReceived.Replace("\r", "");
                                    if (strSourceLAdd.Length > 0)
                                    {
                                        // Waits 3 s for discovery. ReadZigBeeData then keeps
                                        // collecting ATND output until its 1.5 s timer ends.
                                        WriteZigBeeConfiguration("ATND\r");//Searching for Destination device Address
                                        System.Threading.Thread.Sleep(3000);
                                        strReceived = ReadZigBeeData("ATND\r");
                                        // The records are read six lines each (MY, SH, SL, DB, NI
                                        // and the empty line ending a record) from the reply as it
                                        // came, before the '%' marks join a name to the next line.
                                        string[] strFoundSerial = strReceived.Split('\r');
                                        //Arranging the buffer value to identify the destination - number of devices.
                                        strReceived = strReceived.Replace("\r\r", "%");
                                        strReceived = strReceived.Replace("%\r", "%");
                                        if (strReceived.Length > 1)
                                        {
                                            bool boolFoundTheDest = false;
                                            // Starts at the name line of the first record. For
                                            // example, with six lines per record, the name is at
                                            // index 4 with the high and low addresses at 1 and 2,
                                            // and the next name is at 10.
                                            int i = 4;
                                            while (!boolFoundTheDest)
                                            {
                                                if (strFoundSerial != null && strFoundSerial.GetUpperBound(0) >= i)
                                                {
                                                    strSystemName = strFoundSerial[i];
                                                    bool boolIsAlreadyConnected = false;
                                                    if (strSystemName.Length > 0)
                                                    {
                                                        // A node whose name equals field 0 of a scanned
                                                        // entry is already known, so it is skipped.
                                                        for (int k = 0; k < ftdiDeviceCount; k++)
                                                        {
                                                            if (strUiSerialNumbers[k] != null)
                                                            {
                                                                if (strUiSerialNumbers[k].Split('|')[0] == strSystemName)
                                                                {
                                                                    boolIsAlreadyConnected = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        if (boolIsAlreadyConnected)
                                                        {
                                                            i = i + 6;
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            strDestinationHAdd = strFoundSerial[i - 3];
                                                            strDestinationHAdd = strDestinationHAdd.Replace("\r", "");
                                                            strDestinationLAdd = strFoundSerial[i - 2];
                                                            strDestinationLAdd = strDestinationLAdd.Replace("\r", "");
                                                            boolFoundTheDest = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        i = i + 6;
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Running past the last line ends the search. The
                                                    // destination may then be empty, and PairTheDevice
                                                    // returns false for empty addresses.
                                                    boolFoundTheDest = true;
                                                }
                                            }
                                            // For example, "A%B%" splits into three parts, so two
                                            // records are stored. A single record gives at most
                                            // two parts and is paired directly.
                                            if (strReceived.Split('%').Length <= 2)
                                            {
                                                return PairTheDevice(strDestinationHAdd, strDestinationLAdd, ref strModelType);
                                            }
                                            else
                                            {
                                                // Records are stored only when none are held yet, so
                                                // an earlier list stays until Connect clears it.
                                                if (strZigbeeData == null)
                                                {
                                                    for (int j = 0; j < strReceived.Split('%').Length - 1; j++)
                                                    {
                                                        Array.Resize(ref strZigbeeData, j + 1);
                                                        strZigbeeData[j] = strReceived.Split('%')[j];
                                                    }
                                                }
                                            }
                                            // Reports success with "ESA615" without pairing.
                                            // Connect(string) pairs the record that is chosen
                                            // later.
                                            strModelType = "ESA615";
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Get the connected ESA615 device paired with the zigbee.
        /// </summary>
        /// <param name="strDestHAdd">IHGH Destination Address</param>
        /// <param name="strDestLAdd">LOW DEstination Address</param>
        /// <param name="strModelType">ESA615</param>
        /// <returns>Returns Success or Failure</returns>
        private bool PairTheDevice(string strDestHAdd, string strDestLAdd, ref string strModelType)
        {
            // Sets the radio's destination high and low addresses, applies them, leaves command
            // mode and sends PAIR. It succeeds only if every step replies "OK", PAIR gets "*", and
            // IDENT starts with ESA615.
            string strReceived = String.Empty;
            try
            {
                int j = 0;
                // An empty address fails at once, so a search that found no destination ends here.
                if (strDestHAdd.Length > 0 && strDestLAdd.Length > 0)
                {
                    WriteZigBeeConfiguration("ATDH" + strDestHAdd + "\r"); //DestHAdd
                    System.Threading.Thread.Sleep(200);
                    strReceived = ReadZigBeeData("ATDH" + strDestHAdd + "\r");
                    if (strReceived.Contains("OK"))
                    {
                        WriteZigBeeConfiguration("ATDL" + strDestLAdd + "\r"); //DestLAdd
                        System.Threading.Thread.Sleep(3000);
                        strReceived = ReadZigBeeData("ATDL" + strDestLAdd + "\r");
                        if (strReceived.Contains("OK"))
                        {
                            WriteZigBeeConfiguration("ATAC\r"); //APPLY CHANGE TO THE MODULE BY INDIVIDUALLY
                            System.Threading.Thread.Sleep(3000);
                            strReceived = ReadZigBeeData("ATAC\r");
                            if (strReceived.Contains("OK"))
                            {
                                // Resets the line to 115200 baud before ATCN, since the radio may
                                // have been reached at 9600. The return value is not checked.
                                OpenChannel(115200);
                                WriteZigBeeConfiguration("ATCN\r"); //Move the module back to Normal state
                                System.Threading.Thread.Sleep(3000);
                                strReceived = ReadZigBeeData("ATCN\r");
                                if (strReceived.Contains("OK"))
                                {
                                    // PAIR is sent up to three times, 3 s apart, until the reply
                                    // contains "*". strPairCommand keeps the last PAIR text and is
                                    // exposed through PairCommand. For example, source addresses
                                    // "1234" and "5678" give "PAIR = 1234,5678\r".
                                    for (j = 0; j < 3; j++)
                                    {
                                        strPairCommand = "PAIR = " + strSourceHAdd + "," + strSourceLAdd + "\r"; //'Pair = <source hi add>,<source ls add><crlf>
                                        WriteZigBeeConfiguration(strPairCommand);
                                        System.Threading.Thread.Sleep(3000);
                                        strReceived = ReadZigBeeData(strPairCommand);
                                        if (strReceived.Contains("*"))
                                        {
                                            break;
                                        }
                                    }

                                    // After three PAIR tries without "*", the method fails without
                                    // sending IDENT.
                                    if (strReceived.Contains("*"))
                                    {
                                        if (IdentifyDevice(out strModelType))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion Private Methods

        #region Abort
        /// <summary>
        /// Sets the abort flag and, when monitoring is on, closes the log. The flag stays set until
        /// assigned again, so later ReadData and ReadZigBeeData calls stop after their first pass.
        /// </summary>
        internal void Abort()
        {
            boolAbort = true;
            if (GlobalDataClass.__boolMonitorData)
            {
                if (Ansur.LogData != null)
                {
                    Ansur.LogData.Dispose();
                }
            }
        }

        #endregion Abort

        #region ProSim Scan

        /// <summary>
        /// Set while the selection dialog is open and cleared only when the user picks a device.
        /// IsCanceled exposes it.
        /// </summary>
        private bool isProSimCancle;
        /// <summary>
        /// Connect with the ESA615. scan window will appers if more than one ESA615 is connected to the PC.
        /// </summary>
        /// <param name="boolProSim8Only">True to scan for ESA615 8Mhz SA only</param>
        /// <returns>Success or Failure</returns>
        public bool Connect(bool boolProSim8Only)
        {
            // Scans, picks a single result directly or lets the user choose from several, then
            // connects with Connect(string).
            isProSimCancle = false;
            string[] strProSim = ScanForESA615(boolProSim8Only);
            string strSerialNumber = string.Empty;
            // An upper bound of 0 means exactly one entry. An empty array has an upper bound of -1
            // and returns false.
            if (strProSim.GetUpperBound(0) == 0)
            {
                strSerialNumber = strProSim[0];
            }
            else if (strProSim.GetUpperBound(0) > 0)
            {
                SelectESA615 ProSim = new SelectESA615();
                ProSim.UpdateSerialNumbers(strProSim);
                // Set before the dialog opens, so closing it without connecting leaves IsCanceled
                // true.
                isProSimCancle = true;
                ProSim.ShowDialog();
                if (ProSim.IsConnect)
                {
                    isProSimCancle = false;
                    strSerialNumber = ProSim.SelectedProSimSerialNumber;
                }
                ProSim.Dispose();
                ProSim = null;
            }
            else
            {
                return false;
            }

            // No serial number means nothing was chosen. Every listed ZigBee bridge is then
            // unpaired, and the method returns false.
            if (strSerialNumber.Length > 0)
            {
                if (Connect(strSerialNumber))
                {
                    return true;
                }
                return false;
            }
            else
            {
                UnPairZigBeeExcept(string.Empty);
                return false;
            }
        }

        #endregion ProSim Scan

        #region GetTheSerialNumber
        /// <summary>
        /// The entry of the connected instrument, or empty after DisConnect or a failed Connect.
        /// </summary>
        public string GetTheSerialNumber
        {
            get { return connectedESA615Serial; }
        }
        #endregion GetTheSerialNumber

        #region HiddenMode

        bool boolHiddenMode = false;
        /// <summary>
        /// When true, Connect(string) runs a scan once before matching the serial number.
        /// </summary>
        public bool HiddenMode
        {
            get
            {
                return boolHiddenMode;
            }
            set
            {
                boolHiddenMode = value;
            }
        }

        #endregion HiddenMode

        #region ReConfigureZb

        /// <summary>
        /// Puts the radio into command mode at 9600 or 115200 baud, sets its options and reads its
        /// source address into strSourceHAdd and strSourceLAdd. It uses SendReceiveZBCommand with
        /// retries and no fixed 3 s pauses, and runs no discovery.
        /// </summary>
        private void ReConfigureZigbee()
        {
            bool boolEnterInATMode = false;
            string strReceived = string.Empty;
            if (OpenChannel(9600))
            {
                // SendReceiveZBCommand adds no terminator, so "+++" goes out bare, and its reply
                // ends at the first CR.
                strReceived = SendReceiveZBCommand("+++");
                if (strReceived.Contains("OK"))
                {
                    boolEnterInATMode = true;
                }
            }

            // Any failure leaves the source addresses unchanged and reports nothing, so the
            // caller's PairTheDevice uses whatever values were stored before.
            if (!boolEnterInATMode)
            {
                if (OpenChannel(115200))
                {
                    strReceived = SendReceiveZBCommand("+++");
                    if (strReceived.Contains("OK"))
                    {
                        boolEnterInATMode = true;
                    }
                }
            }

            if (boolEnterInATMode)
            {
                string strDestinationLAdd = string.Empty;
                string strSystemName = string.Empty;

                strReceived = SendReceiveZBCommand("ATBD7\r");
                if (strReceived.Contains("OK"))
                {
                    strReceived = SendReceiveZBCommand("ATIDFBC\r"); //Default Personal Area Network ID
                    if (strReceived.Contains("OK"))
                    {
                        strReceived = SendReceiveZBCommand("ATMYFFFF\r"); //Default Source Address
                        if (strReceived.Contains("OK"))
                        {
                            // The reply with CRs removed becomes the high address. An empty reply
                            // skips reading the low address.
                            strSourceHAdd = SendReceiveZBCommand("ATSH\r"); //Default Source Address - HIGH ADDRESS
                            strSourceHAdd = strSourceHAdd.Replace("\r", "");

                            if (strSourceHAdd.Length > 0)
                            {
                                strSourceLAdd = SendReceiveZBCommand("ATSL\r"); //Default Source Address - LOW ADDRESS
                                strSourceLAdd = strSourceLAdd.Replace("\r", "");
                            }
                        }
                    }
                }
            }
        }

        #endregion ReConfigureZb
    }
}
