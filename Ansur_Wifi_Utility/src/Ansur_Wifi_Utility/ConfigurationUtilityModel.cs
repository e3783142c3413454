using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using InTheHand.Net.Sockets;
using Wi_Fi_BT_ConfigurationUtility;
using System.Net.Sockets;
using System.IO;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using FTD2XX_NET;
using System.Diagnostics;

namespace Ansur_Wifi_Utility
{
    /// <summary>
    /// Holds what GetIDAChannels learns about one IDA-5 port: the serial from "[GETSN,0]" and one
    /// "index|reply" entry for each of channels 1 to 4.
    /// </summary>
    public class IDACommunication
    {
        #region Public Properties

        public string DeviceSerial { get; set; }
        public List<string> ChannelSerial { get; set; }
        public byte PortNumber { get; set; }

        #endregion
    }

    /// <summary>
    /// Drives an instrument through a wireless adapter over Wi-Fi (TCP) or Bluetooth (serial
    /// profile), or directly over an FTDI USB serial link. Almost all connection and port state is
    /// kept in static fields, so every instance shares one link, one selected port and one set of
    /// flags.
    /// </summary>
    public class ConfigurationUtilityModel
    {
        #region Constants

        private string _regWiFiConnectTimeout = "WIFICONNECT_TIMEOUT";
        private string _regBluetoothPin = "BT_PIN";
        private string _regMaxWaitTime = "MAX_WAITTIME";
        private string _regMinWaitTime = "MIN_WAITTIME";
        private string _regClientIP = "CLIENT_IP";
        private string _regClientPort = "CLIENT_PORT";
        private string _regBaudRate = "BAUD_RATE";
        private string _regDataBits = "DATA_BITS";
        private string _regFlowControl = "FLOW_CONTROL";
        private string _regParity = "PARITY";
        private string _regStopBits = "STOP_BITS";
        private string _regPortFTI="FTI_PORT";

        #endregion

        #region Public Constructor
        /// <summary>
        /// Both constructors register the background worker handlers and build both pop-up forms
        /// once, so the Refresh link and the device-selection dialog can be shown later without
        /// being built again.
        /// </summary>
        public ConfigurationUtilityModel(bool isMIniPlugIn)
        {
            myWorker = new BackgroundWorker();

            myWorker.DoWork += new DoWorkEventHandler(myWorker_DoWork);
            myWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(myWorker_RunWorkerCompleted);

            // This field is static, so the flag given to the last constructed instance decides
            // which tooltip text every later instance shows.
            _IsMiniPlugIn = isMIniPlugIn;
            GenerateChildForm();
            GenerateChildFormDeviceList();
        }

        /// <summary>
        /// Overloaded Constructor to initiate default values of the Instance variables
        /// and to make initial setup
        /// </summary>
        public ConfigurationUtilityModel()
        {
            myWorker = new BackgroundWorker();

            myWorker.DoWork += new DoWorkEventHandler(myWorker_DoWork);
            myWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(myWorker_RunWorkerCompleted);

            GenerateChildForm();
            GenerateChildFormDeviceList();
        }

        #endregion Public Constructor

        #region Public Members

        /// <summary>
        /// Serial numbers of the detected IDA-5 devices
        /// </summary>
        public List<string> DeviceNames
        {
            get
            {
                return _deviceNameIDA;
            }
        }

        /// <summary>
        /// Port numbers of the detected IDA-5 devices
        /// </summary>
        public List<byte> PortNumbers
        {
            get
            {
                return _portNumberIDA;
            }
        }

        /// <summary>
        /// Sets the port number of the device
        /// </summary>
        public string SetPort
        {
            set
            {
                // The value is the decimal code of an ASCII port digit, so "49" selects 0x31 (port
                // '1') up to "53" for 0x35 (port '5'). "0" clears the port so the next command
                // scans again. Any other string leaves the current port as it is.
                switch (value)
                {
                    case "0":
                        _portNumber = 0;
                        break;
                    case "49":
                        _portNumber = 0x31;
                        break;
                    case "50":
                        _portNumber = 0x32;
                        break;
                    case "51":
                        _portNumber = 0x33;
                        break;
                    case "52":
                        _portNumber = 0x34;
                        break;
                    case "53":
                        _portNumber = 0x35;
                        break;
                }
            }
        }

        /// <summary>
        /// Enables or disables rethrowing of the original exceptions
        /// </summary>
        public bool DontThrowExceptions
        {
            set
            {
                _dontThrowExceptions = value;
            }
        }

        /// <summary>
        /// Shows the window of access points and connects to the device picked there
        /// </summary>
        /// <returns>connection status</returns>
        public bool ConnectWireless()
        {
            // The flag is cleared first, so closing the window without picking a device
            // reports no connection.
            _isConnected = false;
            DisplayAccessPoints();
            Connect();
            return _isConnected;
        }

        /// <summary>
        /// Connects to the selected WiFi or Bluetooth device
        /// </summary>
        private void Connect()
        {
            // A Wi-Fi selection wins if both selection flags are set. If neither is set,
            // _isConnected stays false.
            if (_selectWiFiDevice)
            {
                _isConnected = WiFiConnect();
            }
            else if (_selectBTDevice)
            {
                _isConnected = BluetoothConnect();
            }
        }

        /// <summary>
        /// Displays the window with the available access points
        /// </summary>
        private void DisplayAccessPoints()
        {
            // Pumps pending UI messages before the blocking discovery so the window can repaint
            // first.
            Application.DoEvents();
            WaitCursor();
            DisplayDiscoveredDevices();
            DisposeCursor();
            // The dialog opens only when at least one network or device was found. With nothing
            // found it returns quietly.
            if (_lstbxWiFiDevices.Items.Count > 0 || _lstbxBTDevices.Items.Count > 0)
            {
                _childForm.ShowDialog();
            }
        }

        /// <summary>
        /// Indicates if a wireless connection is established
        /// </summary>
        public bool IsWireless
        {
            get
            {
                return _isConnected;
            }
        }

        /// <summary>
        /// Indicates if WiFi is connected
        /// </summary>
        public bool IsWiFi
        {
            get
            {
                return _isWiFiConnected;
            }
        }

        /// <summary>
        /// Indicates if Bluetooth is connected
        /// </summary>
        public bool IsBT
        {
            get
            {
                return _isBTConnected;
            }
        }

        /// <summary>
        /// Closes the wireless connections and resets the selection
        /// </summary>
        /// <returns>true if disconnected successfully</returns>
        public bool DisconnectWireless()
        {
            try
            {
                // Wi-Fi is closed before Bluetooth. Any exception in either makes the method
                // return false, and then the selection and port fields below are left unreset.
                CloseWiFi();
                CloseBluetooth();
                _selectedDeviceName = string.Empty;
                _isConnected = _selectWiFiDevice = _selectBTDevice = false;
                // Clearing both the current and the remembered multi-device port makes the next
                // command run a full scan.
                _portNumber = _multiDevicePortNumber = 0;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if a port of the device is selected
        /// </summary>
        /// <returns>true if port number is set</returns>
        public bool IsDeviceConnected()
        {
            // A non-zero port only means that a port byte is set. It does not mean the link still
            // answers.
            if (_portNumber != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the wireless connection is established
        /// </summary>
        /// <returns>connection status</returns>
        public bool IsWirelessConnected()
        {
            return _isConnected;
        }

        #endregion Public Members

        #region Private Methods

        /// <summary>
        /// Discovers WiFi devices by performing WLAN scan
        /// </summary>
        private List<string> DiscoverWiFiDevices()
        {
            List<string> deviceNames = new List<string>();

            try
            {
                // The WLAN service has to be running before the native handle is opened, or the
                // interface enumeration below fails.
                Startservice();
                ReadPcWiFi();//finds the wifi card of PC
                // An open TCP link to the adapter is dropped before the scan, so after a rescan
                // WiFiConnect has to connect again.
                if (_tcpclnt != null)
                {
                    _tcpclnt.Close();
                }

                // The previous scan's handle is closed before a new one is opened.
                if (_clientHandle != IntPtr.Zero)
                {
                    Wlan.WlanCloseHandle(_clientHandle, IntPtr.Zero);
                }
                Wlan.WlanOpenHandle(1, IntPtr.Zero, out NegotiatedVersion, out _clientHandle);

                IntPtr ptrToInterfaceInfoList;
                int retInterFaceList = Wlan.WlanEnumInterfaces(_clientHandle, IntPtr.Zero, out ptrToInterfaceInfoList);

                if (retInterFaceList == 0)
                {
                    Wlan.WLAN_INTERFACE_INFO_LIST _wlanInterfaceInfoList = new Wlan.WLAN_INTERFACE_INFO_LIST(ptrToInterfaceInfoList);
                    Wlan.WlanFreeMemory(ptrToInterfaceInfoList);
                    // Only the first wireless interface is scanned. If the interface list is empty
                    // this index throws, and the handler below logs that as a missing Wi-Fi stack.
                    _interfaceGuid = _wlanInterfaceInfoList.InterfaceInfo[0].InterfaceGuid;

                    IntPtr networkListPtr;
                    int retNetworkList = Wlan.WlanGetAvailableNetworkList(
                        _clientHandle,
                        _interfaceGuid,
                        Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles,
                        IntPtr.Zero,
                        out networkListPtr);

                    if (retNetworkList == 0)
                    {

                        Wlan.WLAN_AVAILABLE_NETWORK_LIST networkList = new Wlan.WLAN_AVAILABLE_NETWORK_LIST(networkListPtr);
                        // The managed copy of the network list has already been built at this
                        // point, so the native buffer can be freed before the loop reads the
                        // entries.
                        Wlan.WlanFreeMemory(networkListPtr);

                        for (int i = 0; i < (Int64)networkList.dwNumberOfItems; i++)
                        {
                            Wlan.WLAN_AVAILABLE_NETWORK wlanAvailableNetwork = networkList.Networks[i];
                            Application.DoEvents();
                            // Only networks that have a saved profile name are listed. WiFiConnect
                            // connects by profile, so a network without a profile could not be
                            // joined anyway.
                            if (!string.IsNullOrEmpty(wlanAvailableNetwork.strProfileName))
                            {
                                deviceNames.Add(wlanAvailableNetwork.strProfileName);
                            }
                        }
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                WriteLog("  WiFi Exception      :: No supported WIFI protocol stack found");
            }
            catch (Exception ex)
            {
                WriteLog("  WiFi Exception      :: " + ex.Message);
                WriteLog("  WiFi Exception      :: " + ex.StackTrace);
            }
            return deviceNames;
        }

        /// <summary>
        /// WiFi Connect
        /// </summary>
        /// <seealso href="http://msdn.microsoft.com/en-us/library/windows/desktop/aa363498(v=vs.85).aspx">WlanConnect function</seealso>
        /// <returns>returns connection status of the wifi</returns>
        private bool WiFiConnect()
        {
            try
            {

                // A new WLAN client is made on each attempt, and the first interface it reports is
                // the one used.
                _wlClient = new WlanClient();

                if (!string.IsNullOrEmpty(_selectedDeviceName))
                {
                    WriteLog("  Connected to WiFi :: " + _selectedDeviceName);
                    if (!string.IsNullOrEmpty(_selectedDeviceName))
                    {
                        if (_wlClient.Interfaces.GetLength(0) > 0)
                        {
                            foreach (WlanClient.WlanInterface wlanIface in _wlClient.Interfaces)
                            {
                                _adapter = wlanIface;
                                break;
                            }
                        }
                        int ret = 0;
                        // The connect call blocks for up to 15000 ms. A return value of 0 means
                        // success, and only then is the TCP link to the adapter opened.
                        ret = _adapter.ConnectSynchronously(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Infrastructure, _selectedDeviceName, 15000);
                        if (ret == 0)
                        {
                            _tcpclnt = new TcpClient();
                            Application.DoEvents();
                            // The adapter's address and port: the CLIENT_IP and CLIENT_PORT setting.
                            _tcpclnt.Connect(_clientIP, _clientPort);
                            // This flag is what ReceiveFrame uses to pick the Wi-Fi path. It is
                            // set only after the TCP connect has returned without throwing.
                            _isWiFiConnected = true;
                        }
                    }
                }
                else
                {
                    WriteLog("  No available Wi-Fi Connections found");
                }
            }
            catch (Exception ex)
            {
                // The failure message box is not shown while _isRetrieved is set. The failure is
                // logged in either case.
                if (!_isRetrieved)
                {
                    MessageBox.Show("Failed to establish a connection with " + _selectedDeviceName, "WIFI connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                WriteLog(_strException + ex.Message);
                WriteLog(_strException + ex.StackTrace);
                _isWiFiConnected = false;
            }
            return _isWiFiConnected;
        }

        /// <summary>
        /// sendwifidata to FTI
        /// </summary>
        /// <param name="reqCmd"></param>
        private void SendWiFiData(byte[] reqCmd)
        {
            try
            {
                if (_tcpclnt != null)
                {
                    Stream stream = _tcpclnt.GetStream();
                    // Waits up to 3 s on the write. An IOException here usually means the adapter
                    // is off or out of range, so the link is torn down and a generic exception is
                    // raised to the caller.
                    stream.WriteTimeout = 3000;
                    stream.Write(reqCmd, 0, reqCmd.Length);
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show("Please check whether the WIFI connector is powered ON and connected", "WIFI connector error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                WriteLog("  Exception : " + ex.Message);
                WriteLog("  Exception : " + ex.StackTrace);
                DisconnectWireless();
                throw new Exception("WIFI connector error");

            }
            catch (Exception ex)
            {
                WriteLog("  Exception : " + ex.Message);
                WriteLog("  Exception : " + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// ReceiveData from FTI
        /// </summary>
        /// <returns></returns>
        private byte[] ReceiveWiFiData(bool bScan = false)
        {
            try
            {
                // If nothing arrives, the caller gets this 10-byte all-zero array. The frame
                // checks that follow then fail on the port byte and do not go out of range.
                byte[] bytes = new Byte[10];

                if (_tcpclnt != null)
                {
                    Stream stream = _tcpclnt.GetStream();
                    stream.ReadTimeout = (bScan ? 2500 : 3000);
                    int i = 0;
                    // Polls up to four times at 200 ms intervals (about 800 ms) for data to arrive
                    // before giving up. The wait is taken on top of the caller's own delay.
                    if (_tcpclnt.Available == 0)
                    {
                        do
                        {
                            i++;
                            delayTimer(200);
                        } while (i <= 3 && _tcpclnt.Available == 0);
                    }
                    if (_tcpclnt.Available > 0)
                    {
                        // Reads exactly what is buffered right now. A reply that arrives in parts
                        // comes back as a partial frame, and the callers collect the rest with
                        // flush frames.
                        bytes = new byte[_tcpclnt.Available];
                        stream.Read(bytes, 0, bytes.Length);
                    }
                }
                return bytes;
            }
            catch (IOException ex)
            {
                MessageBox.Show("Please check whether the WIFI connector is powered ON and connected", "WIFI connector error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                WriteLog("  Exception : " + ex.Message);
                WriteLog("  Exception : " + ex.StackTrace);
                DisconnectWireless();
                throw new Exception("WIFI connector error");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Starts WLAN Auto config service
        /// </summary>
        private void Startservice()
        {
            try
            {
                string strOSVerion = GetOSVersion();

                // The service is only started on the versions GetOSVersion names. On any other
                // version it is assumed to be running already.
                if (strOSVerion == "Vista" || strOSVerion == "7")
                {

                    System.ServiceProcess.ServiceController wlanservice = new System.ServiceProcess.ServiceController("Wlansvc");

                    if (wlanservice.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        wlanservice.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the current operating sytem
        /// </summary>
        /// <returns>String indicating the version of windows</returns>
        private string GetOSVersion()
        {
            string version = string.Empty;
            try
            {

                OperatingSystem os = Environment.OSVersion;
                // Only Windows major versions 5 and 6 are mapped. Every 6.x minor above 0 reports
                // "7", and any other version, or another system's (where Windows' services are
                // not), gives an empty string.
                switch (os.Platform == PlatformID.Win32NT ? os.Version.Major : 0)
                {
                    case 5:
                        if (os.Version.Minor == 0)
                        {
                            version = "Windows 2000";
                        }
                        else
                        {
                            version = "Windows XP";
                        }
                        break;
                    case 6:
                        if (os.Version.Minor == 0)
                        {
                            version = "Vista";
                        }
                        else
                        {
                            version = "7";
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }
            return version;
        }

        /// <summary>
        /// Function to find the WiFi adapter in PC..
        /// </summary>
        /// <returns></returns>
        private bool ReadPcWiFi()
        {
            bool bProfileAvailable = false;

            string strOSVersion = GetOSVersion();

            try
            {
                // Setting _bHasWiFi and reading the profiles are the only effects here.
                // bProfileAvailable is never set to true, so the first interface always ends up in
                // the catch and the method returns false.
                foreach (WlanClient.WlanInterface wlanInterface in _wlClient.Interfaces)
                {
                    _bHasWiFi = true;
                    wlanInterface.GetProfiles();

                    if (!_bHasWiFi)
                    {
                        throw new Exception("Unable to enumerate the wireless interfaces or WiFi is not configured or disconnected");

                    }

                    if (!bProfileAvailable)
                    {
                        throw new Exception("Unable to get any valid networks or Profiles comparison failed.");
                    }
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Splits data by hyphen separator
        /// </summary>
        /// <param name="strMacAdrs"></param>
        /// <returns></returns>
        private static string GetSplitedMacAddress(string strMacAdrs)
        {
            //MAC Address format
            for (int i = strMacAdrs.Length + 3, j = 2; j <= i; j += 3)
            {
                strMacAdrs = strMacAdrs.Insert(j, "-");
            }
            return strMacAdrs;
        }

        /// <summary>
        /// Closes the active connection
        /// </summary>
        private void CloseWiFi()
        {
            if (_tcpclnt != null)
            {
                _tcpclnt.Close();
            }
            _isWiFiConnected = false;
        }

        /// <summary>
        /// Discovers the available bluetooth devices
        /// </summary>
        /// <returns>Returns list of available bluetooth network</returns>
        private List<string> DiscoverBluetoothDevices()
        {
            // Any Bluetooth client left from an earlier discovery is closed first, so only one is
            // ever open.
            List<string> deviceNames = new List<string>();

            try
            {
                if (_client != null)
                {
                    _client.Close();
                }
                _client = new BluetoothClient();
                if (_client != null)
                {
                    //retrive the available bluetooth devices
                    _btDevices = _client.DiscoverDevices();
                }
                if (_btDevices != null)
                {
                    foreach (BluetoothDeviceInfo dev in _btDevices)//for storing names in a list
                    {
                        deviceNames.Add(dev.DeviceName);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Bluetooth Exception :: " + ex.Message);
                WriteLog("  Bluetooth Exception :: " + ex.StackTrace);
            }
            return deviceNames;
        }

        /// <summary>
        /// Establishes connection with the device selected to BluetoothDevice
        /// If the device is not authenticated PIN is asked for confirmation otherwise 
        /// the device is connected.
        /// </summary>
        /// <param name="bluetoothSelDev">device selected by the user to be connected</param>
        /// <returns>returns connection status of the device selected tot the hosting device</returns>
        private bool BtConnect(BluetoothDeviceInfo bluetoothSelDev)
        {
            try
            {
                // Devices that are not yet paired get a pairing request with the fixed PIN here.
                // The PIN read from the registry is not used for this.
                if (!bluetoothSelDev.Authenticated)
                {
                    BluetoothSecurity.PairRequest(bluetoothSelDev.DeviceAddress, "1234");
                }

                bool connectionStatus = false;
                DateTime startTime = System.DateTime.Now;

                // Updates and refreshes the device record after pairing, before the first connect
                // attempt.
                bluetoothSelDev.Update();
                bluetoothSelDev.Refresh();
                // Keeps retrying the serial-profile connect for up to 15 s from startTime. The
                // last failure is then rethrown to the outer handler.
                do
                {
                    try
                    {
                        System.Windows.Forms.Application.DoEvents();

                        _client.Connect(bluetoothSelDev.DeviceAddress, BluetoothService.SerialPort);
                        connectionStatus = true;
                    }
                    catch (Exception)
                    {
                        if ((System.DateTime.Now - startTime).TotalSeconds > 15)
                        {
                            throw;
                        }
                    }
                } while (!connectionStatus);
                if (_client.Connected)
                {
                    // The writer and reader wrap the same network stream. SendBluetoothData and
                    // ReceiveBluetoothData use _stream directly.
                    _stream = _client.GetStream();
                    _streamWriter = new StreamWriter(_stream);
                    _streamReader = new StreamReader(_stream);
                    return true;
                }
                // If the connect call returned but the client is not connected, the pairing is
                // removed so that the next attempt pairs again.
                BluetoothSecurity.RemoveDevice(bluetoothSelDev.DeviceAddress);
                return false;
            }
            catch (Exception ex)
            {
                if (!_isRetrieved)
                {
                    MessageBox.Show("Failed to establish a connection with " + _selectedDeviceName, "802.15.1 Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Send data to the device via Bluetooth
        /// </summary>
        /// <param name="reqCmd"></param>
        private void SendBluetoothData(byte[] reqCmd)
        {
            try
            {
                if (_stream != null)
                {
                    _stream.WriteTimeout = 3000;
                    _stream.Write(reqCmd, 0, reqCmd.Count());
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show("Please check whether the WIFI connector is powered ON and connected", "WIFI connector error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                WriteLog("  Exception  :: " + ex.Message);
                WriteLog("  Exception  :: " + ex.StackTrace);
                DisconnectWireless();
                throw new Exception("WIFI connector error");
            }
            catch (Exception ex)
            {
                WriteLog("  Exception  :: " + ex.Message);
                WriteLog("  Exception  :: " + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Connects to the selected bluetooth device
        /// </summary>
        /// <returns>connection status of the bluetooth device</returns>
        private bool BluetoothConnect()
        {
            try
            {
                // Runs discovery only when nothing has been selected and no link is up, so
                // _btDevices is filled before the name lookup.
                if (string.IsNullOrEmpty(_selectedDeviceName) && !_isBTConnected)
                {
                    DiscoverBluetoothDevices();
                }
                if (_btDevices != null && !string.IsNullOrEmpty(_selectedDeviceName))
                {
                    foreach (BluetoothDeviceInfo dev in _btDevices)
                    {
                        // Matches on the display name and takes the first device with that name.
                        if (dev.DeviceName == _selectedDeviceName)
                        {
                            if (BtConnect(dev))
                            {
                                _isBTConnected = true;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(_strException + ex.Message);
                WriteLog(_strException + ex.StackTrace);
                _isBTConnected = false;
            }
            return _isBTConnected;
        }

        /// <summary>
        /// Receive data from the device via bluetooth
        /// </summary>
        /// <returns></returns>
        private byte[] ReceiveBluetoothData(bool bScan = false)
        {
            try
            {
                // If no data arrives, the caller gets a 1200-byte all-zero array.
                byte[] rec_buffer = new Byte[1200];
                if (_stream != null)
                {
                    _stream.ReadTimeout = (bScan ? 2500 : 3000);
                    int i = 0;
                    // Uses the same wait as the Wi-Fi path: up to four 200 ms polls on the
                    // client's buffered count.
                    if (_client.Available == 0)
                    {
                        do
                        {
                            i++;
                            delayTimer(200);
                        } while (i <= 3 && _client.Available == 0);
                    }
                    if (_client.Available > 0)
                    {
                        rec_buffer = new byte[_client.Available];
                        _stream.Read(rec_buffer, 0, (rec_buffer.Count()));
                    }
                }
                return rec_buffer;
            }
            catch (IOException ex)
            {
                MessageBox.Show("Please check whether the WIFI connector is powered ON and connected", "WIFI connector error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                WriteLog("  Exception  :: " + ex.Message);
                WriteLog("  Exception  :: " + ex.StackTrace);
                DisconnectWireless();
                throw new Exception("WIFI connector error");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// reads the streams from the bluetooth
        /// </summary>
        /// <returns></returns>
        private string ReadBluetoothStream()
        {
            char[] readBuffer = new char[100];
            string readString;
            int num;
            SocketException innerException;

            try
            {
                // Reads at most 100 characters. Socket and I/O errors come back as text starting
                // with "!!" and are not thrown.
                num = _streamReader.Read(readBuffer, 0, readBuffer.Length);
                readString = new string(readBuffer, 0, num);
                return readString;
            }
            catch (IOException ioe)
            {
                innerException = ioe.InnerException as SocketException;
                if (innerException != null)
                {
                    readString = "!! SocketException:  (" + innerException.ErrorCode.ToString("D") + "); " + ioe.Message;
                    return readString;
                }
                else
                {
                    readString = "!! IOException: " + ioe.Message;
                    return readString;
                }
            }
        }

        /// <summary>
        /// Close the connection with the bluetooth device
        /// </summary>
        private void CloseBluetooth()
        {
            if (_client != null)
            {
                _client.Close();
            }
            if (_stream != null)
            {
                _stream.Close();
            }
            _isBTConnected = false;
        }


        /// <summary>
        /// Checks if the port is available
        /// </summary>
        /// <returns>value if true returned if 
        /// port is available</returns>
        private bool IsPortAvailable()
        {
            // A port of 0 means nothing is selected yet, so a scan is run with the settings saved
            // from the last ScanPort call. Any non-zero port counts as available and no check is
            // made.
            if (_portNumber == 0)
            {
                if (ScanPort(_scanCommand, _scanResponse, _baudRate, _dataBits, _flowControl, _parity, _stopBits))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// recieve the frame and checks whether the frame has got entirely and no error found
        /// </summary>
        /// <param name="SendFrame">frame to be sent to the device</param>
        /// <param name="waitTime">time to wait before sending frame to the device</param>
        private byte[] ReceiveFrame(List<byte> SendFrame, int waitTime, bool bScan = true)
        {
            byte[] receivedFrame = new byte[5];

            // Wi-Fi is tried before Bluetooth. If neither is connected, the caller gets this
            // 5-byte all-zero array.
            if (_isWiFiConnected)
            {
                //Send the frame to the device(TCP/IP)
                SendWiFiData(SendFrame.ToArray());
                // The wait between sending and reading gives the instrument time to answer before
                // the buffered bytes are read.
                delayTimer(waitTime);
                receivedFrame = ReceiveWiFiData(bScan);
            }
            else if (_isBTConnected)
            {
                //send the frame to the device via Bluetooth
                SendBluetoothData(SendFrame.ToArray());
                delayTimer(waitTime);
                receivedFrame = ReceiveBluetoothData(bScan);
            }
            return receivedFrame;
        }
  
        /// <summary>
        /// frames data to be sent to the device
        /// if frame data has received and if more data to be received frame will be flushed 
        /// until entire data has been received
        /// </summary>
        /// <param name="cmd">command to be concatenated with \r\n</param>
        /// <param name="receivedFrame">data in bytes to be processed and framed</param>
        /// <param name="waitTime">wait time for flush of data</param>
        /// <returns>returns frame data of the received data</returns>
        private string FrameData(string cmd, byte[] receivedFrame, int waitTime)
        {
            // Collects a multi-frame reply. The first frame is decoded, then flush frames are sent
            // until a reply has byte 125 in position 5, or until a stop rule below applies.
            int nIteration = 0;//counter to ensure no leak of data or to save from inifinite loop
            string convertedData = string.Empty;//variable to frame the final data received from the device
            string receivedData = string.Empty;//variable to hold the converted data
            byte dataPos = 0;
            do
            {
                convertedData = string.Empty;
                nIteration++;
                Application.DoEvents();
                // The command arrives here with its line terminator already on, so the comparison
                // includes _lineTerm. Only SAVEDUMP replies are filtered to drop bytes 0 and 254
                // and above.
                if (cmd == ("SAVEDUMP" + _lineTerm))
                {
                    convertedData = ConvertByteToString(receivedFrame, true);
                }
                else
                {
                    convertedData = ConvertByteToString(receivedFrame, false);
                }

                receivedData += convertedData;

                // From the second round on, the loop stops on an empty chunk, on any '!' in the
                // text collected so far, or for any command containing "Impulse7000".
                if (nIteration > 1 && (string.IsNullOrEmpty(convertedData) || receivedData.Contains("!") || cmd.Contains("Impulse7000")))
                {
                    break;
                }
                WriteLog(_strReadWirelessData + convertedData);

                // A '*' in the newest chunk ends the reply without another flush.
                if (convertedData.Contains("*"))
                {
                    break;
                }

                delayTimer(waitTime);
                WriteLog(_strWriteWirelessData + "Flush  --->  " + cmd);
                receivedFrame = FlushFrame(waitTime, false);

                // Five zero bytes mean no link answered (see ReceiveFrame's default). The loop
                // stops here, so it cannot spin with no connection.
                if (receivedFrame[0] == 0 && receivedFrame[1] == 0 && receivedFrame[2] == 0 && receivedFrame[3] == 0 && receivedFrame[4] == 0)
                {
                    break;
                }

                if (receivedFrame[0] == _portNumber)
                {
                    // 67, 70 and 65 are the C, F and A frame types. The end marker is only read
                    // from C and F replies that have the success status 97 in position 4.
                    if (receivedFrame[1] == 67 || receivedFrame[1] == 70||receivedFrame[1]==65)
                    {
                        if (receivedFrame[4] == 97&&receivedFrame[1]!=65)
                        {
                            dataPos = receivedFrame[5];
                        }
                    }
                }
            } while (dataPos != 125);
            return receivedData;
        }

        /// <summary>
        /// Scans Port
        /// </summary>
        /// <param name="commandStr">Scan Command</param>
        /// <param name="responseStr">Scan Response</param>
        /// <param name="baudRate">Baud Rate</param>
        /// <param name="dataBits">Data Bits</param>
        /// <param name="flowControl">Flow Control</param>
        /// <param name="parityBits">Parity Bits</param>
        /// <param name="stopBits">Stop Bits</param>
        /// <returns>Boolean value returned after scanning</returns>
        public bool ScanPort(string commandStr, string responseStr, byte baudRate, byte dataBits, byte flowControl, byte parityBits, byte stopBits)
        {
            // With no wireless link, a scan cannot run. The user is told and false is returned,
            // with no exception thrown.
            if (!_isConnected)
            {
                MessageBox.Show("Please check whether the WIFI connector is powered ON and connected", "WIFI connector error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }
            if (string.IsNullOrEmpty(deviceFTI))
            {
                deviceFTI = responseStr;
            }
            // A change of the expected identity string drops the current port, so an adapter set
            // up for one instrument type is not reused for another.
            if (deviceFTI != responseStr)
            {
                deviceFTI = responseStr;
                _portNumber = 0;
            }

            _isScanSuccess = false;
            bool bSuccessfulScan = false;
            bool[] connectedFTi = new bool[5];
            bool isMultipleFound = false;
            List<byte> scannedFrame = new List<byte>();
            byte[] receivedFrame = new byte[10];

            // The scan arguments are saved in static fields so that IsPortAvailable and the rescan
            // paths can repeat the same scan later.
            _scanCommand = commandStr;
            _scanResponse = responseStr;
            _baudRate = baudRate;
            _dataBits = dataBits;
            _flowControl = flowControl;
            _parity = parityBits;
            _stopBits = stopBits;

            try
            {
                if (_portNumber == 0)
                {
                    WriteLog(_strWriteWirelessData + commandStr);

                    //create the scan command
                    scannedFrame.Add(0x30);
                    scannedFrame.Add(0x53);
                    string strPayload = commandStr + _lineTerm;
                    // BitConverter returns the bytes in little-endian order on these platforms, so
                    // reversing them puts the high byte first. For "IDENT\r\n" (7 characters) this
                    // adds 0x00 0x07. Convert.ToInt16 throws above 32767 characters.
                    IEnumerable<byte> payloadLength = BitConverter.GetBytes(Convert.ToInt16(strPayload.Length)).Reverse();
                    scannedFrame.AddRange(payloadLength);
                    byte[] payload = Encoding.ASCII.GetBytes(strPayload);
                    scannedFrame.AddRange(payload);

                    IEnumerable<byte> responseLength = BitConverter.GetBytes(Convert.ToInt16(responseStr.Length)).Reverse();
                    scannedFrame.AddRange(responseLength);
                    byte[] response = Encoding.ASCII.GetBytes(responseStr);
                    scannedFrame.AddRange(response);

                    scannedFrame.Add(baudRate);
                    scannedFrame.Add(dataBits);
                    scannedFrame.Add(flowControl);
                    scannedFrame.Add(parityBits);
                    scannedFrame.Add(stopBits);

                    scannedFrame.Add(0x7B);

                    // Up to three attempts, each preceded by a 2 s pause, which gives the adapter
                    // time to probe its ports.
                    for (int i = 0; i < 3; i++)
                    {
                        delayTimer(2000);
                        Application.DoEvents();
                        WriteLog("  Sending Scan command :: Attempt #" + (i + 1));
                        receivedFrame = ReceiveFrame(scannedFrame, 1000, false);
                        // A valid scan reply repeats the two header bytes, has the length 0x0002
                        // and the success status. The byte after that is a bitmask with one bit
                        // per port.
                        if (receivedFrame[0] == 0x30 && receivedFrame[1] == 0x53 && receivedFrame[2] == 0 && receivedFrame[3] == 2 && IsWirelessCommunicationSuccess(receivedFrame[4]))
                        {
                            bSuccessfulScan = true;
                            break;
                        }
                    }
                    if (bSuccessfulScan)
                    {
                        // The bitmask is turned into text with the lowest bit first and padded to
                        // five characters. For example, 5 = "101" stays "101" when reversed and is
                        // padded to "10100", which means ports 1 and 3 answered and gives count 2.
                        // A bit above bit 4 would run past the 5-element array.
                        string bits = Convert.ToString(receivedFrame[5], 2);
                        char[] charArray = bits.ToCharArray();
                        Array.Reverse(charArray);
                        bits = new string(charArray);

                        while (bits.Length < 5)
                        {
                            bits += '0';
                        }

                        charArray = bits.ToCharArray();

                        int count = 0;
                        for (int i = 0; i < charArray.Count(); i++)
                        {
                            if (charArray[i].Equals('1'))
                            {
                                connectedFTi[i] = true;
                                count++;
                            }
                        }

                        // IDA-5 instruments are all recorded through GetIDAPorts. For other
                        // instruments, more than one responding port opens the selection dialog,
                        // and a single one is taken directly.
                        if (deviceFTI.Contains("IDA-5"))
                        {
                            GetIDAPorts(connectedFTi);
                        }
                        else
                        {
                            if (count > 1)
                            {
                                isMultipleFound = true;
                            }

                            if (isMultipleFound)
                            {
                                GetDeviceSerialNumbers(connectedFTi);
                                WriteLog(" ------------------------------- Exited ");
                            }
                            else
                            {
                                // Takes the lowest port that answered and maps index 1 to 5 to the
                                // ASCII port bytes 0x31 to 0x35.
                                int i = 1;
                                foreach (bool bFTI in connectedFTi)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    if (bFTI)
                                    {
                                        switch (i)
                                        {
                                            case 1:
                                                _portNumber = 0x31;
                                                break;
                                            case 2:
                                                _portNumber = 0x32;
                                                break;
                                            case 3:
                                                _portNumber = 0x33;
                                                break;
                                            case 4:
                                                _portNumber = 0x34;
                                                break;
                                            case 5:
                                                _portNumber = 0x35;
                                                break;
                                        }
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    WriteLog("  Wireless communication is established with port :: " + _portNumber);
                    return true;
                }

                WriteLog(" ------------------------- OUT");

                // For single-port instruments, success means a port was chosen. For IDA-5, it
                // means at least one port was recorded in the list, because GetIDAPorts sets
                // _portNumber back to 0.
                if (!deviceFTI.Contains("IDA-5"))
                {
                    if (_portNumber != 0)
                    {
                        WriteLog("  Wireless communication is established with port :: " + _portNumber);
                        _isDeviceSelected = _isScanSuccess = true;
                    }
                }
                else
                {
                    if (_portNumberIDA.Count > 0)
                    {
                        _isScanSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(_strException + ex.Message);
                WriteLog(_strException + ex.StackTrace);

                _isScanSuccess = false;
                // _isInitialScan is true only until the first SendReceiveCommand runs. Up to then,
                // scan errors are swallowed and false is returned. After that they are rethrown.
                if (!_isInitialScan)
                {
                    throw ex;
                }
            }

            if (_isScanSuccess)
            {
                _isScanSuccess = true;
                // Waits 1.5 s after a successful scan before the caller sends its first command.
                delayTimer(1500);
            }

            return _isScanSuccess;
        }

        /// <summary>
        /// Retrieves the device serial number of the available devices and display the same
        /// </summary>
        /// <param name="connected_FTIs">List of connected FTI that is currently connected</param>
        private void GetDeviceSerialNumbers(bool[] connected_FTIs)
        {
            // Each port that answers is put in REMOTE, asked for SN, then put back to LOCAL, and
            // the replies fill the selection list. _portNumber is set before each SendCommand,
            // because a zero port would start another scan.
            bool bRetain = false;
            _isDeviceSelected = false;

            try
            {
                _lstbxAvailableDeviceListBox.Items.Clear();
                int count = 1;

                foreach (bool bFTI in connected_FTIs)
                {
                    WriteLog("  Port :: " + count + " || status " + bFTI);
                    System.Windows.Forms.Application.DoEvents();
                    if (bFTI)
                    {
                        switch (count)
                        {
                            case 1:
                                _portNumber = 0x31;
                                break;
                            case 2:
                                _portNumber = 0x32;
                                break;
                            case 3:
                                _portNumber = 0x33;
                                break;
                            case 4:
                                _portNumber = 0x34;
                                break;
                            case 5:
                                _portNumber = 0x35;
                                break;
                        }

                        // If the port chosen in an earlier selection answers again, it is
                        // remembered so that the dialog can be skipped.
                        if (_multiDevicePortNumber == _portNumber)
                        {
                            bRetain = true;
                        }

                        if (_isDeviceSelected)
                        {
                            break;
                        }

                        delayTimer(2000);

                        SendCommand("REMOTE", 200);

                        if (_isDeviceSelected)
                        {
                            break;
                        }

                        string strData = SendCommand("SN", 200);

                        if (_isDeviceSelected)
                        {
                            break;
                        }

                        // Replies that contain '!' are error replies, so their ports are left out
                        // of the list.
                        if (!strData.Contains("!"))
                        {
                            _lstbxAvailableDeviceListBox.Items.Add("Port - " + count + " | " + strData);
                        }
                        
                        SendCommand("LOCAL");

                        if (_isDeviceSelected)
                        {
                            break;
                        }

                    }
                    count++;
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
            finally
            {
                // Runs even after an exception. The port is cleared, and then either the earlier
                // choice is restored or the dialog is shown modally so the user can set the port
                // through btnSelectDevice_Click.
                if (!_isDeviceSelected)
                {
                    _portNumber = 0;

                    if (_lstbxAvailableDeviceListBox.Items.Count > 0)
                    {
                        _lstbxAvailableDeviceListBox.SelectedIndex = 0;
                    }

                    if (bRetain)
                    {
                        _portNumber = _multiDevicePortNumber;
                    }
                    else
                    {
                        _childFormAvailableDeviceListForm.ShowDialog();
                    }
                }
                _lstbxAvailableDeviceListBox.Items.Clear();
            }
        }

        /// <summary>
        /// Send command to the device and retrieves data from the device
        /// </summary>
        /// <param name="cmd">Command specified by the user</param>
        /// <param name="waitTime">Wait time</param>
        /// <returns>string data obtained as response from the device</returns>
        public string SendCommand(string cmd, int waitTime)
        {
            string strDataReceived = string.Empty;

            try
            {
                // 0x43 is the C (command) frame type. Exceptions are rethrown as they are unless
                // _dontThrowExceptions is set, in which case a generic "Communication error" is
                // thrown.
                strDataReceived = SendReceiveCommand(cmd, waitTime, 0x43);
            }
            catch (Exception ex)
            {
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
                throw new Exception("Communication error");
            }
            return strDataReceived;
        }

        /// <summary>
        /// Overloaded Method to send command to the device and retrieves data from the device. The methods does not require a pause flag
        /// </summary>
        /// <param name="cmd">Command specified by the user</param>
        /// <seealso cref="SendCommand"/>
        /// <returns>string data obtained as response from the device</returns>
        public string SendCommand(string cmd)
        {
            string strDataReceived = string.Empty;

            try
            {
                // Uses a fixed 30 ms wait between send and read.
                strDataReceived = SendReceiveCommand(cmd, 30, 0x43);
            }
            catch (Exception ex)
            {
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
                throw new Exception("Communication error");
            }
            return strDataReceived;
        }

        /// <summary>
        /// Send the FTI command with Acknowledge byte to the specified port
        /// </summary>
        /// <param name="cmd">FTI command to be sent to FTI device</param>
        /// <param name="waitTime">waiting time between subsequent commands</param>
        /// <returns>byte recieved as response from the device after sending acknowledge command</returns>
        public string SendAckCommand(string cmd, int waitTime)
        {
            string strDataReceived = string.Empty;

            try
            {
                // 0x41 is the A (acknowledge) frame type. Unlike SendCommand, this method swallows
                // the error when _dontThrowExceptions is set and returns an empty string.
                strDataReceived = SendReceiveCommand(cmd, waitTime, 0x41);
            }
            catch (Exception ex)
            {
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
            }
            return strDataReceived;
        }

        /// <summary>
        /// sends command to the device and receives data from the device
        /// </summary>
        /// <param name="cmd">cmd to be send to the device</param>
        /// <param name="waitTime">time to wait before sending the command</param>
        /// <param name="frameType">type of the frame to be sent</param>
        /// <returns>data sent back from the device as response or empty if any exception occurs</returns>
        private string SendReceiveCommand(string cmd, int waitTime, byte frameType)
        {
            _pacerCommands = cmd;
            object _mainClientLock = new object();

            cmd = cmd + _lineTerm;
            bool isAcknowledge = false;
            List<byte> frameIn = new List<byte>();
            byte[] receivedFrame = new byte[1200];
            string receivedData = string.Empty;
            bool isRescanned = false;
            int scanReAttempt = 0;
            // Marks that the first scan is over, so scan errors from now on reach the caller.
            _isInitialScan = false;
            try
            {

                if (IsPortAvailable())
                {
                    // _dWave stays set for the whole exchange. IsDWaveOn relies on it to refuse
                    // aborting while a waveform is being generated, and it is cleared on every
                    // exit path.
                    if (cmd.Contains("DWAVEDATA"))
                    {
                        _dWave = true;
                    }

                    if (cmd.Contains("DREADY"))
                    {
                        _abortTest = false;
                    }

                    WriteLog(_strWriteWirelessData + cmd);

                    //Frame to be send as per the wireless communication protocol 
                    frameIn.Add(_portNumber);
                    frameIn.Add(frameType);
                    IEnumerable<byte> commandLength = BitConverter.GetBytes(Convert.ToInt16(cmd.Length)).Reverse();
                    frameIn.AddRange(commandLength);
                    byte[] command = Encoding.ASCII.GetBytes(cmd);
                    frameIn.AddRange(command);
                    frameIn.Add(0x7B);

                    receivedFrame = ReceiveFrame(frameIn, waitTime, true);

                    for (int i = 0; i < 3; i++)
                    {
                        if (isRescanned)
                        {
                            WriteLog(_strWriteWirelessData + cmd);
                            frameIn = new List<byte>();
                            frameIn.Add(_portNumber);
                            frameIn.Add(frameType);
                            commandLength = BitConverter.GetBytes(Convert.ToInt16(cmd.Length)).Reverse();
                            frameIn.AddRange(commandLength);
                            command = Encoding.ASCII.GetBytes(cmd);
                            frameIn.AddRange(command);
                            frameIn.Add(0x7B);
                            isRescanned = false;
                            receivedFrame = ReceiveFrame(frameIn, waitTime, true);
                        }

                        Application.DoEvents();

                        // A good reply repeats the port, has the sent type or F (70), and has
                        // status 97 in byte 4. For C/F replies, byte 5 being 125 means there is no
                        // payload, so the loop keeps flushing until real data arrives.
                        if (receivedFrame[0] == _portNumber)
                        {
                            if (receivedFrame[1] == frameType || receivedFrame[1] == 70)
                            {
                                if (receivedFrame[4] == 97)
                                {
                                    if (receivedFrame[1] == 67 || receivedFrame[1] == 70)
                                    {
                                        if (receivedFrame[5] != 125) //To read data with payload only
                                        {
                                            isAcknowledge = true;
                                            break;
                                        }
                                    }

                                    if (receivedFrame[1] == 65)
                                    {
                                        WriteLog("  Acknowledged successfully");
                                        isAcknowledge = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // After three failed reads the port is dropped and a rescan is done.
                        // Setting i to -1 restarts the three tries. The second rescan attempt
                        // stops the loop without scanning, so there are at most 2 × 3 tries plus
                        // one rescan.
                        if (i == 2)
                        {
                            i = -1;

                            _portNumber = 0;

                            scanReAttempt++;
                            if (scanReAttempt >= 2)
                            {
                                break;
                            }
                            WriteLog(_strWriteWirelessData + "  Rescanning for port ");
                            if (ScanPort(_scanCommand, _scanResponse, _baudRate, _dataBits, _flowControl, _parity, _stopBits))
                            {
                                isRescanned = true;
                            }
                            else
                            {
                                MessageBox.Show(deviceFTI + " is not responding. Please check whether " + deviceFTI + " is connected and powered ON", "Instrument not found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                throw new Exception("FTI not found");
                            }
                        }

                        // Each failed try sends a flush frame to collect any late part of the
                        // reply before checking again.
                        receivedFrame = FlushFrame(waitTime, false);
                    }

                    if (isAcknowledge)
                    {
                        receivedData = FrameData(cmd, receivedFrame, waitTime);
                    }
                    else
                    {
                        WriteLog(_strReadWirelessData + string.Empty);
                    }
                }
                else
                {
                    WriteLog("  Unavailable port");
                }
            }
            catch (Exception ex)
            {
                _dWave = false;
                WriteLog(_strReadWirelessData + ex.Message);
                WriteLog(_strReadWirelessData + ex.StackTrace);
                receivedData = string.Empty;
                throw ex;
            }
            _dWave = false;

            // Logs how many CRLF-separated parts the reply has. An empty reply counts as 1.
            WriteLog("  Data Count = " + receivedData.Replace(_lineTerm, "|").Split('|').Count().ToString());

            return receivedData;
        }

        /// <summary>
        /// Method specifically to send Pacer command to the device
        /// </summary>
        /// <param name="cmd">Pacer command to be sent to the device</param>
        /// <param name="waitTime">Waiting time between subsequent commands</param>
        /// <returns>Data string that was sent back from the device as the reception</returns>
        public string SendReceiveCommandProSim(string cmd, int waitTime)
        {
            bool isAcknowledge = false;
            List<byte> frameIn = new List<byte>();
            byte[] receivedFrame = new byte[10];
            string receivedData = string.Empty;
            bool isSuccessfulTransmission = false;

            WriteLog("  Command :: " + cmd);

            try
            {
                //Replace <cr> <lf> with | for string split
                cmd = cmd.Replace(_lineTerm, "|");
                foreach (string str in cmd.Split('|'))
                {
                    cmd = str;
                    WriteLog(_strWriteWirelessData + cmd);
                    //For terminating frame for single <CR><LF> after the concatenated frame

                    if (string.IsNullOrEmpty(cmd))
                    {
                        isAcknowledge = true;
                        cmd += _lineTerm + _lineTerm;//Second <cr><lf> is for indicating EOF 
                    }

                    //Avoids string parsing while concatenating frame

                    cmd += _lineTerm;

                    List<string> splitCommands = new List<string>();

                    //FT232 (WiFi) can accept 1024 bytes of data where as CP210x(Bluetooth) can accept only 255 bytes of data for each frame
                    if (_isWiFiConnected)
                    {
                        splitCommands = SplitByLength(cmd, 1000).ToList();
                    }
                    else if (_isBTConnected)
                    {
                        splitCommands = SplitByLength(cmd, 180).ToList();
                    }

                    foreach (string str1 in splitCommands)
                    {
                        //Any previous data in the frame is cleared
                        frameIn = new List<byte>();
                        receivedFrame = new byte[10];
                        if (IsPortAvailable())
                        {
                            WriteLog(_strWriteWirelessData + str1);
                            //Frame to be send as per the wireless communication protocol 
                            frameIn.Add(_portNumber);
                            frameIn.Add(0x41);
                            IEnumerable<byte> commandLength = BitConverter.GetBytes(Convert.ToInt16(str1.Length)).Reverse();
                            frameIn.AddRange(commandLength);
                            byte[] command = Encoding.ASCII.GetBytes(str1);
                            frameIn.AddRange(command);
                            frameIn.Add(0x7B);

                            receivedFrame = ReceiveFrame(frameIn, waitTime, true);
                            Application.DoEvents();
                            if (receivedFrame[0] == _portNumber && receivedFrame[1] == 0x41)
                            {
                                // An acknowledgement here needs status 97 and byte 125 in position
                                // 5. Chunks that are acknowledged go on to the next chunk. A chunk
                                // that is not acknowledged is logged and sending moves on anyway.
                                if (receivedFrame[4] == 97 && receivedFrame[5] == 125) //To read data with payload only
                                {
                                    WriteLog("  Acknowledged successfully");

                                    if (!isAcknowledge)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        isSuccessfulTransmission = true;
                                        break;
                                    }
                                }
                                WriteLog("Acknowledgement failed");
                            }
                        }
                        else
                        {
                            WriteLog("  Unavailable port");
                        }
                    }
                    if (isSuccessfulTransmission)
                    {
                        break;
                    }
                }

                if (isSuccessfulTransmission)
                {
                    receivedData = FrameData(cmd, receivedFrame, waitTime);
                }
                else
                {
                    WriteLog(_strReadWirelessData + string.Empty);
                }
            }
            catch (Exception ex)
            {
                WriteLog(_strReadWirelessData + ex.Message);
                WriteLog(_strReadWirelessData + ex.StackTrace);
                receivedData = string.Empty;
            }
            return receivedData;
        }

        /// <summary>
        /// Extension method to split the string by specified length for sending commands to the device greater than 255 bytes
        /// </summary>
        /// <param name="str">string to be split by the specified length</param>
        /// <param name="maxLength">maximum length limitation</param>
        /// <returns>splitted string</returns>
        public static IEnumerable<string> SplitByLength(string str, int maxLength)
        {
            // Splits the string into pieces of at most maxLength characters. For example,
            // "abcdefg" with 3 gives "abc", "def", "g". An empty string gives no pieces, and a
            // maxLength of 0 or less loops forever.
            for (int index = 0; index < str.Length; index += maxLength)
            {
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
            }
        }

        /// <summary>
        /// Read data from the Wireless FTI communication and converts byte to string
        /// </summary>
        /// <param name="receivedData">data received from the device</param>
        /// <param name="flag">flag indicating whether LSB has to be removed or not</param>
        /// <returns>string as result obtained after concatenating all the hex values</returns>
        private string ConvertByteToString(byte[] receivedData, bool flag = false)
        {
            string finalData = string.Empty;
            int count = 0;//holds data till the given count
            int nCount = 0;//counts received data
            int nNext = 0;
            int nIndex = 0;

            try
            {
                //acknowledge with failure

                if (receivedData[0] == _portNumber && receivedData[1] == 0x41 && receivedData[4] != 97)
                {
                    WriteLog("Acknowledgement failed");
                    return finalData;
                }
                // Walks at most five frames packed in one buffer. Each frame starts where the
                // previous one ended (count), and the walk stops early once count reaches the
                // buffer length.
                do
                {
                    if (receivedData[nNext] == _portNumber)
                    {
                        if (receivedData[nNext + 1] == 67 || receivedData[nNext + 1] == 70 || receivedData[nNext + 1] == 65)
                        {
                            if (receivedData[nNext + 4] == 97)
                            {
                                // The length is rebuilt from two zero-padded hex bytes. For
                                // example, 0x01 and 0x0A give "010A" = 266, so the next frame
                                // starts 266 + 5 bytes later.
                                string strLengthHigh = receivedData[nNext + 2].ToString("X");
                                string strLengthLow = receivedData[nNext + 3].ToString("X");
                                if (strLengthHigh.Length == 1)
                                {
                                    strLengthHigh = "0" + strLengthHigh;
                                }
                                if (strLengthLow.Length == 1)
                                {
                                    strLengthLow = "0" + strLengthLow;
                                }
                                nCount = Convert.ToInt32(strLengthHigh + strLengthLow, 16);
                                count += nCount + 5;
                                for (int nCntValue = nNext + 5; nCntValue <= receivedData.Count(); nCntValue++)
                                {
                                    // The counter goes down before each byte is copied, so a frame
                                    // with length L gives L - 1 payload characters. For example, a
                                    // length of 4 gives 3.
                                    nCount--;
                                    if (nCount == 0)
                                    {
                                        break;
                                    }
                                    if (flag)//conditional checks to back up system like remote mode(SR Mode)
                                    {
                                        // When the flag is set, byte 0 and bytes 254 and above are
                                        // dropped from the text.
                                        if (receivedData[nCntValue] > 0 && receivedData[nCntValue] < 254)
                                        {
                                            finalData += ((char)receivedData[nCntValue]).ToString();
                                        }
                                    }
                                    else
                                    {
                                        finalData += ((char)receivedData[nCntValue]).ToString();
                                    }
                                }
                                nNext = count;
                            }
                        }
                    }
                }
                while (nIndex++ <= 3 && count != receivedData.Count());
            }
            catch (Exception ex)
            {
                WriteLog("Error in converting the received data to string : " + ex.Message);
                WriteLog("  " + ex.StackTrace);
                throw ex;
            }
            return finalData;
        }

        /// <summary>
        /// Method to flush the FTI device to receive partial or incomplete frame 
        /// The partial data is read and retained for future use as per the command received
        /// </summary>
        /// <param name="waitTime">flush time</param>
        /// <returns>Data received from the flush</returns>
        private byte[] FlushFrame(int waitTime, bool isImpulse = false)
        {
            // The flush frame is only [port][0x46][0x7B], with no length field. It asks the
            // adapter for any reply data it holds for that port.
            List<byte> frameIn = new List<byte>();
            byte[] receivedFrame = new byte[5];
            int nRetry = 0;
            try
            {
                if (IsPortAvailable())
                {
                    frameIn.Add(_portNumber);
                    frameIn.Add(0x46);
                    frameIn.Add(0x7B);
                    Application.DoEvents();
                    do
                    {
                        receivedFrame = ReceiveFrame(frameIn, waitTime, true);
                        WriteLog("  Flush Count :: " + nRetry + " || " + receivedFrame.Count());
                        // Sends the flush up to three times until the reply is longer than 6
                        // bytes, meaning it has more than a header and a status. With isImpulse
                        // set, it sends only once.
                        if (nRetry++ == 2 || isImpulse)
                        {
                            break;
                        }
                    } while (receivedFrame.Count() <= 6);
                }
                else
                {
                    WriteLog("  Unavailable port");
                }
            }
            catch (Exception ex)
            {
                WriteLog(_strReadWirelessData + ex.Message);
                WriteLog(_strReadWirelessData + ex.StackTrace);
                throw ex;
            }
            return receivedFrame;
        }

        /// <summary>
        /// Flush out the frame for remote mode
        /// </summary>
        /// <param name="waitTime"></param>
        /// <returns></returns>
        public string FlushData(int waitTime)
        {
            string finalData = string.Empty;//holds the final frame data
            try
            {
                WriteLog(_strWriteWirelessData + "---> Flushing");
                // For IDA-5, flushing continues until a decoded chunk is empty. For other
                // instruments there are always exactly three flushes, only the first line is kept,
                // and an ESC is sent afterwards.
                if (deviceFTI.Contains("IDA-5"))
                {
                    string strData = string.Empty;
                    do
                    {
                        strData = ConvertByteToString(FlushFrame(waitTime, false), false);
                        finalData += strData;
                    } while (!string.IsNullOrEmpty(strData));
                       
                    WriteLog(_strReadWirelessData + finalData);
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        delayTimer(waitTime);
                        finalData += ConvertByteToString(FlushFrame(waitTime, false), false);
                    }

                    if (!string.IsNullOrEmpty(finalData))
                    {
                        string[] strSplit = Regex.Split(finalData, _lineTerm);
                        finalData = string.Empty;
                        finalData = strSplit[0];
                    }

                    WriteLog(_strReadWirelessData + finalData);
                    EscapeSequence(waitTime);
                }
            }
            catch (Exception ex)
            {
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
            }
            return finalData;
        }

        /// <summary>
        /// Checks the continuous data sent from the device after sending START From the ansur test program
        /// </summary>
        /// <param name="waitTime">pause time for each frame to flush data</param>
        /// <returns>string data that was sent back from the pacer</returns>
        public string ReceivePacerData(int waitTime)
        {
            string finalString = string.Empty;//string that holds the final frame data

            try
            {
                WriteLog(_strWriteWirelessData + "---> Flushing");
                
                _abortTest = false;
                // Collects flushed text until "A=" or "S=" appears or AbortTest() is called. There
                // is no time limit. A link with no port keeps looping until aborted.
                do
                {
                    if (finalString.Contains("A=") || finalString.Contains("S="))
                    {
                        break;
                    }
                    if (IsPortAvailable())
                    {
                        string convertedData = string.Empty;//string that holds the converted data from byte to string
                        convertedData = ConvertByteToString(FlushFrame(waitTime, false), false);
                        WriteLog("  Flush Data --> " + convertedData);

                        if (!string.IsNullOrEmpty(convertedData))
                        {
                            finalString += convertedData;
                        }
                    }
                } while (!_abortTest);

                WriteLog(_strReadWirelessData + finalString);

                if (!string.IsNullOrEmpty(finalString) && finalString.Length > 6)
                {
                    // The first 6 characters of the collected text are removed before returning
                    // it. Text of 6 characters or fewer is returned unchanged.
                    finalString = finalString.Remove(0, 6);
                    WriteLog("  Removed R Value :: " + finalString);
                }
            }
            catch (Exception ex)
            {
                WriteLog(" Exception Message :: " + ex.Message);
                WriteLog(" Exception Trace :: " + ex.StackTrace);

                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
            }
            finally
            {
                _abortTest = false;
            }
            return finalString;
        }

        /// <summary>
        /// Receive flush data from the device and process
        /// </summary>
        /// <param name="waitTime">waiting time</param>
        /// <param name="cmd">command to verify the data obtained</param>
        /// <returns>if successful flushed data otherwise empty , and if any exception is thrown to the caller method</returns>
        public string ReceiveFlushData(int waitTime, string cmd)
        {
            byte[] receivedFrame = new byte[1200];
            string finalData = string.Empty;
            string convertedData = string.Empty;

            try
            {
                if (IsPortAvailable())
                {
                    receivedFrame = FlushFrame(waitTime, false);
                    if (receivedFrame[0] == _portNumber)
                    {
                        if (receivedFrame[1] == 67 || receivedFrame[1] == 70)
                        {
                            // Status 105 is accepted here as well as 97.
                            if (receivedFrame[4] == 97 || receivedFrame[4] == 105)
                            {
                                convertedData = FrameData(cmd, receivedFrame, waitTime);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
                throw new Exception("Communication error");
            }
            return convertedData;
        }

        /// <summary>
        /// Waits for the repsonse from the device until the response is obtained
        /// </summary>
        /// <param name="waitTime">waiting time</param>
        /// <returns>data obtained from the response</returns>
        public string WaitCommand(int waitTime)
        {
            string finalData = string.Empty;//holds the final frame data
            try
            {
                WriteLog("  Begin, Is aborted :: " + _abortTest);

                // A wait of 0 means one hour (3600 s). Only that case asks the user whether to
                // keep waiting. Any other limit just ends the wait.
                if (waitTime == 0)
                {
                    waitTime = 3600;
                }

                waitTime = waitTime * 1000;
                string dataStr = string.Empty;
                DateTime currentTime = DateTime.Now;
                DateTime currentLoopTime = System.DateTime.Now;
                int difference = 0;

                do
                {
                    finalData = string.Empty;

                    // A single flush is sent (isImpulse = true) every 2 s until data arrives.
                    // After that, flushing continues until a chunk comes back empty.
                    finalData = ConvertByteToString(FlushFrame(200, true), false);//Pass boolean TRUE
                    finalData = finalData.Trim();//added to trim the "\n" - New Line

                    if (!string.IsNullOrEmpty(finalData))
                    {
                        do
                        {
                            Application.DoEvents();
                            dataStr = string.Empty;
                            dataStr = ConvertByteToString(FlushFrame(200, true), false);
                            if (!string.IsNullOrEmpty(dataStr))
                            {
                                finalData += dataStr;
                            }
                        } while (!string.IsNullOrEmpty(dataStr));

                        finalData = finalData.Trim();//added to trim the "\n" - New Line
                        WriteLog(_strReadWirelessData + finalData);
                        break;
                    }
                    else
                    {
                        currentLoopTime = System.DateTime.Now;
                        difference = (int)currentLoopTime.Subtract(currentTime).TotalMilliseconds;
                        Application.DoEvents();
                        if (difference > waitTime)
                        {
                            if (waitTime == 3600000)
                            {
                                System.Windows.Forms.DialogResult dlgRes = System.Windows.Forms.MessageBox.Show("Do you want the Impulse device to continue waiting ?", "Impulse 7000 wait time", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                if (dlgRes == System.Windows.Forms.DialogResult.OK)
                                {
                                    currentTime = DateTime.Now;
                                    difference = 0;
                                }
                                else if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (_abortTest)
                        {
                            _abortTest = false;
                            break;
                        }
                        delayTimer(2000);
                    }
                }
                while (string.IsNullOrEmpty(finalData));
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
                if (!_dontThrowExceptions)
                {
                    throw ex;
                }
                throw new Exception("Communication error");
            }
            finally
            {
                _abortTest = false;
                WriteLog("  End, Is aborted :: " + _abortTest);

                // If nothing was received, an ESC is sent to end the instrument's remote wait.
                if (string.IsNullOrEmpty(finalData))
                {
                    EscapeSequence(200);
                }
            }
            return finalData;
        }

        /// <summary>
        /// Helper method to perform remote mode escape sequence
        /// </summary>
        private void EscapeSequence(int waitTime)
        {
            try
            {
                if (IsPortAvailable())
                {
                    WriteLog(_strWriteWirelessData + "ESC");
                    List<byte> escFrameIn = new List<byte>();
                    byte[] escReceivedFrame = new byte[1200];
                    //Escape Sequence
                    escFrameIn.Add(_portNumber);
                    escFrameIn.Add(0x43);
                    escFrameIn.Add(0x00);
                    escFrameIn.Add(0x01);
                    escFrameIn.Add(0x1B);
                    escFrameIn.Add(0x7B);
                    escReceivedFrame = ReceiveFrame(escFrameIn, waitTime, true);
                    string strFlushData;
                    string convertedData = string.Empty;
                    int count = 0;
                    // Reads up to five flushes after the ESC. It stops earlier on a '*' or on an
                    // empty C/F reply (status 97, byte 125).
                    do
                    {
                        Application.DoEvents();
                        strFlushData = string.Empty;
                        //readong flush data.
                        strFlushData = ConvertByteToString(escReceivedFrame, false);
                        convertedData += strFlushData;

                        if (strFlushData.Contains("*"))
                        {
                            break;
                        }

                        escReceivedFrame = FlushFrame(waitTime, false);

                        if (escReceivedFrame[0] == _portNumber)
                        {
                            if (escReceivedFrame[1] == 67 || escReceivedFrame[1] == 70)
                            {
                                if (escReceivedFrame[4] == 97 && escReceivedFrame[5] == 125)
                                {
                                    break;
                                }
                            }
                        }
                        count++;
                    } while (count != 5 && !strFlushData.Contains("*"));
                    WriteLog(_strReadWirelessData + convertedData);
                }
                else
                {
                    WriteLog("  Unavailable port");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether the frame status byte reports success
        /// </summary>
        /// <param name="data">data in bytes</param>
        private bool IsWirelessCommunicationSuccess(byte data)
        {
            string str = string.Empty;
            bool bConnectionSuccess = false;

            // Only 0x61 counts as success. Every other value, including ones not listed, is logged
            // and returns false.
            switch (data)
            {
                case 0x61://success
                    bConnectionSuccess = true;
                    str = "Successful communication";
                    break;
                case 0x62://error
                    str = "Invalid Frame Sent";
                    break;
                case 0x63://error
                    str = "Invalid FTI Index";
                    break;
                case 0x64://error
                    str = "Invalid Port Number";
                    break;
                case 0x65://error
                    str = "Incorrect payload length";
                    break;
                case 0x66://error
                    str = "Incorrect EOF";
                    break;
                case 0x67://error
                    str = "Protocol Format Error";
                    break;
                case 0x68://error
                    str = "FTI Not found";
                    break;
                case 0x69://error
                    str = "FTI not responding";
                    break;
                case 0x6A://error
                    str = "Unknown Error";
                    break;
                case 0x6B:

                    str = "COM Port not scanned";
                    break;
            }

            WriteLog(_strFrameResponse + str);

            return bConnectionSuccess;
        }

        /// <summary>
        /// Get bytes from the device
        /// </summary>
        /// <param name="cmd">command to be sent</param>
        /// <param name="waitTime">pause time</param>
        /// <returns>byte array of the data received</returns>

        public byte[] GetBytes(string cmd, int waitTime)
        {
            return SendReceiveBytes(cmd, waitTime, 0x43);
        }

        /// <summary>
        /// send command and recieve bytes from the device
        /// </summary>
        /// <param name="cmd">command to be sent</param>
        /// <param name="waitTime">pause time</param>
        /// <param name="frameType">type of the frame to be sent</param>
        /// <returns>returns byte received from the device</returns>
        private byte[] SendReceiveBytes(string cmd, int waitTime, byte frameType)
        {
            cmd = cmd + _lineTerm;//attach line terminator
            bool isAcknowledge = false;
            List<byte> frameIn = new List<byte>();
            byte[] receivedFrame = new byte[1200];
            List<byte> finalData = new List<byte>();
            byte dataPos = 0;
            bool isRescanned = false;
            int scanReAttempt = 0;
            try
            {
                if (IsPortAvailable())
                {
                    WriteLog(_strWriteWirelessData + cmd);

                    //frame to be sent as per wireless communication protocol
                    frameIn.Add(_portNumber);
                    frameIn.Add(frameType);
                    IEnumerable<byte> commandLength = BitConverter.GetBytes(Convert.ToInt16(cmd.Length)).Reverse();
                    frameIn.AddRange(commandLength);
                    byte[] command = Encoding.ASCII.GetBytes(cmd);
                    frameIn.AddRange(command);
                    frameIn.Add(0x7B);

                    // Up to three tries per port, with the same rescan rule as SendReceiveCommand
                    // (at most two rescans). Unlike there, the frame is sent again on every try.
                    for (int i = 0; i < 3; i++)
                    {
                        if (isRescanned)
                        {
                            if (IsPortAvailable())
                            {
                                WriteLog(_strWriteWirelessData + cmd);
                                frameIn = new List<byte>();
                                frameIn.Add(_portNumber);
                                frameIn.Add(frameType);
                                commandLength = BitConverter.GetBytes(Convert.ToInt16(cmd.Length)).Reverse();
                                frameIn.AddRange(commandLength);
                                command = Encoding.ASCII.GetBytes(cmd);
                                frameIn.AddRange(command);
                                frameIn.Add(0x7B);
                                isRescanned = false;
                            }
                            else
                            {
                                WriteLog("  Unavailable port");
                                break;
                            }
                        }
                        Application.DoEvents();
                        receivedFrame = ReceiveFrame(frameIn, waitTime, true);
                        if (receivedFrame[0] == _portNumber && receivedFrame[1] == 67 && receivedFrame[4] == 97)
                        {
                            isAcknowledge = true;
                            break;
                        }

                        if (i == 2)
                        {
                            i = -1;

                            _portNumber = 0;

                            scanReAttempt++;
                            if (scanReAttempt >= 2)
                            {
                                break;
                            }
                            WriteLog(_strWriteWirelessData + "  Rescanning for port ");
                            if (ScanPort(_scanCommand, _scanResponse, _baudRate, _dataBits, _flowControl, _parity, _stopBits))
                            {
                                isRescanned = true;
                            }
                            else
                            {
                                MessageBox.Show(deviceFTI + " is not responding. Please check whether " + deviceFTI + " is connected and powered ON", "FTI not responding", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                throw new Exception("FTI not found");
                            }
                        }
                    }
                    
                    if (isAcknowledge)
                    {
                        frameIn = new List<byte>();
                        int nIterations = 0;
                        do
                        {
                            string strRemain = string.Empty;
                            nIterations++;
                            Application.DoEvents();

                            // Raw payload bytes are kept without conversion to text. Collection
                            // stops on an empty frame after the first one or on the end marker
                            // 125.
                            frameIn = FilterBytes(receivedFrame).ToList();

                            finalData.AddRange(frameIn);

                            if (nIterations > 1 && frameIn.Count <= 0)
                            {
                                break;
                            }

                            string strReceivedData = string.Empty;

                            foreach (byte b in frameIn)//readong flush data.
                            {
                                strReceivedData += b.ToString() + "  ";
                            }

                            WriteLog(_strReadWirelessData + strReceivedData);

                            delayTimer(waitTime);
                            WriteLog(_strWriteWirelessData + cmd + "  ---> Flush");
                            receivedFrame = FlushFrame(waitTime, false);

                            if (receivedFrame[0] == _portNumber)
                            {
                                if (receivedFrame[1] == 67 || receivedFrame[1] == 70)
                                {
                                    if (receivedFrame[4] == 97)
                                    {
                                        dataPos = receivedFrame[5];
                                    }
                                }
                            }
                        } while (dataPos != 125);
                    }
                    else
                    {
                        WriteLog(_strReadWirelessData + string.Empty);
                    }
                }
                else
                {
                    WriteLog("  Unavailable port");
                }
            }
            catch (Exception ex)
            {
                WriteLog(_strReadWirelessData + ex.Message);
                WriteLog(_strReadWirelessData + ex.StackTrace);
                throw ex;
            }
            return finalData.ToArray();
        }

        /// <summary>
        /// Helper method to convert byte array to string removing the payload start and
        /// end indicator
        /// </summary>
        /// <param name="receivedData">receivedData</param>
        /// <returns>formatted data in bytes</returns>
        private byte[] FilterBytes(byte[] receivedData)
        {
            List<byte> finalData = new List<byte>();//flush the final frame data
            int count = 0;//holds data till the given count
            int nCount = 0;//counts received data
            int nNext = 0;
            int nIndex = 0;

            try
            {
                do
                {
                    if (receivedData[nNext] == _portNumber)
                    {
                        if (receivedData[nNext + 1] == 67 || receivedData[nNext + 1] == 70)
                        {
                            if (receivedData[nNext + 4] == 97)
                            {
                                // The two length bytes are written as hex, the low one padded to
                                // two digits, before they are parsed, so this is high*256 + low.
                                string strLength = receivedData[nNext + 2].ToString("X");
                                strLength += receivedData[nNext + 3].ToString("X2");
                                nCount = Convert.ToInt32(strLength, 16);
                                count += nCount + 5;
                                for (int nCntValue = nNext + 5; nCntValue <= receivedData.Count(); nCntValue++)
                                {
                                    nCount--;
                                    if (nCount == 0)
                                    {
                                        break;
                                    }
                                    finalData.Add(receivedData[nCntValue]);
                                }

                                nNext = count;
                            }
                        }
                    }
                } while (nIndex++ <= 3 && count != receivedData.Count());
            }
            catch (Exception ex)
            {
                WriteLog("Error in converting the received data : " + ex.Message);
                WriteLog("  " + ex.StackTrace);
                throw ex;
            }
            return finalData.ToArray();
        }

        /// <summary>
        /// Allows the user to abort the operation
        /// </summary>
        public void AbortTest()
        {
            _abortTest = true;
        }

        /// <summary>
        /// This function is to check whether the dWave is on or off
        /// </summary>
        /// <returns></returns>
        public bool IsDWaveOn()
        {
            if (_dWave)
            {
                MessageBox.Show("Test cannot be aborted while generating waveform. Please try later...", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            return _dWave;
        }

        /// <summary>
        /// create the wait cursor
        /// </summary>
        private void WaitCursor()
        {
            Application.UseWaitCursor = true;
        }

        /// <summary>
        /// dispose the cursor
        /// </summary>
        private void DisposeCursor()
        {
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Creates child fomrs
        /// </summary>
        private void GenerateChildForm()
        {
            _toolTip.Active = true;

            _tabcWireless.SuspendLayout();
            _tabpWiFi.SuspendLayout();
            _tabpBT.SuspendLayout();
            _childForm.SuspendLayout();

            _picLabel.Image = global::Ansur_Wifi_Utility.Properties.Resources.help;
            _picLabel.Location = new Point(245, 4);
            _picLabel.Name = "_picLabel";
            _picLabel.Size = new Size(25, 20);
            _picLabel.TabIndex = 8;
            _picLabel.Text = " ";
            _picLabel.BringToFront();

            if (_IsMiniPlugIn)
            {
                _toolTip.SetToolTip(_picLabel, "Note: To use the Mini Plug-In over USB, close this window, connect the instrument, and click Refresh");
            }
            else
            {
                _toolTip.SetToolTip(_picLabel, "Note: To use the Plug-In over USB, close this window, connect the instrument, and start test again from Ansur test guide");
            }

            //WiFi Connect button
            _btnConnectWiFi.Location = new Point(80, 60);
            _btnConnectWiFi.Name = "btnConnectWiFi";
            _btnConnectWiFi.Size = new Size(100, 30);
            _btnConnectWiFi.TabIndex = 3;
            _btnConnectWiFi.Text = "Connect";
            _btnConnectWiFi.UseVisualStyleBackColor = true;
            _toolTip.SetToolTip(_btnConnectWiFi, "Connects to the WiFi network");
            _btnConnectWiFi.Click += new EventHandler(btnConnectWiFi_Click);

            //Bluetooth Connect button
            _btnConnectBT.Location = new Point(80, 60);
            _btnConnectBT.Name = "btnConnectBT";
            _btnConnectBT.Size = new Size(100, 30);
            _btnConnectBT.TabIndex = 6;
            _btnConnectBT.Text = "Connect";
            _btnConnectBT.UseVisualStyleBackColor = true;
            _btnConnectBT.Click += new EventHandler(btnConnectBT_Click);
            _toolTip.SetToolTip(_btnConnectBT, "Connects to the bluetooth network");

            //ListOfWiFiAccessPoints
            _lstbxWiFiDevices.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lstbxWiFiDevices.FormattingEnabled = true;
            _lstbxWiFiDevices.ItemHeight = 15;
            _lstbxWiFiDevices.Location = new Point(2, 5);
            _lstbxWiFiDevices.Name = "lbWiFi";
            _lstbxWiFiDevices.Size = new Size(220, 51);
            _lstbxWiFiDevices.TabIndex = 2;

            //ListOfBluetoothAccessPoints
            _lstbxBTDevices.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lstbxBTDevices.FormattingEnabled = true;
            _lstbxBTDevices.ItemHeight = 30;
            _lstbxBTDevices.Location = new Point(2, 5);
            _lstbxBTDevices.Name = "lbBT";
            _lstbxBTDevices.Size = new Size(220, 51);
            _lstbxBTDevices.TabIndex = 5;

            //refresh link
            _linkRefresh.AutoSize = true;
            _linkRefresh.Location = new Point(190, 4);
            _linkRefresh.Name = "lbRefresh";
            _linkRefresh.Size = new Size(55, 16);
            _linkRefresh.TabIndex = 7;
            _linkRefresh.TabStop = true;
            _linkRefresh.Text = "Refresh";
            _linkRefresh.LinkClicked += new LinkLabelLinkClickedEventHandler(linkRefresh_LinkClicked);
            _toolTip.SetToolTip(_linkRefresh, "Refreshes the list of access points. Please bring your wireless devices within the range and try again");


            //WiFi Bluetooth container
            _tabcWireless.Controls.Add(_tabpWiFi);
            _tabcWireless.Controls.Add(_tabpBT);
            _tabcWireless.Location = new Point(2, 2);
            _tabcWireless.Name = "tabWireless";
            _tabcWireless.SelectedIndex = 0;
            _tabcWireless.Size = new Size(233, 100);
            _tabcWireless.TabIndex = 0;

            //wifi tab
            _tabpWiFi.Controls.Add(_lstbxWiFiDevices);
            _tabpWiFi.Controls.Add(_btnConnectWiFi);

            _tabpWiFi.Location = new Point(4, 24);
            _tabpWiFi.Name = "tabWiFi";
            _tabpWiFi.Padding = new Padding(3);
            _tabpWiFi.Size = new Size(225, 122);
            _tabpWiFi.TabIndex = 1;
            _tabpWiFi.Text = "WIFI ";
            _tabpWiFi.UseVisualStyleBackColor = true;
            _toolTip.SetToolTip(_tabpWiFi, "Displays list of avaialble WiFi access points");

            //bt tab
            _tabpBT.Controls.Add(_lstbxBTDevices);
            _tabpBT.Controls.Add(_btnConnectBT);
            _tabpBT.Location = new Point(4, 24);
            _tabpBT.Name = "tabBT";
            _tabpBT.Padding = new Padding(3);
            _tabpBT.Size = new Size(225, 122);
            _tabpBT.TabIndex = 4;
            _tabpBT.Text = "802.15.1";
            _tabpBT.UseVisualStyleBackColor = true;
            _toolTip.SetToolTip(_tabpBT, "Displays list of avaialble bluetooth access points");

            //wireless
            _childForm.AutoScaleDimensions = new SizeF(7F, 15F);
            _childForm.AutoScaleMode = AutoScaleMode.Font;
            _childForm.ClientSize = new Size(290, 122);
            _childForm.MaximizeBox = false;
            _childForm.BackColor = Color.White;
            _childForm.Controls.Add(_linkRefresh);
            _childForm.Controls.Add(_picLabel);
            _childForm.Controls.Add(_tabcWireless);
            _childForm.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _childForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _childForm.Text = "Wireless Network Connections";
            _childForm.TopMost = true;
            _childForm.StartPosition = FormStartPosition.CenterParent;
            _childForm.BringToFront();

            _tabcWireless.ResumeLayout(false);
            _tabpWiFi.ResumeLayout(false);
            _tabpBT.ResumeLayout(false);
            _childForm.ResumeLayout(false);
            _childForm.PerformLayout();
        }

        /// <summary>
        /// used to set whether the plug-in is mini or not
        /// </summary>
        public bool IsMiniPlugIn
        {
            set { _IsMiniPlugIn = value; }
        }

        /// <summary>
        /// Generate the child window to display the the available devices
        /// </summary>
        private void GenerateChildFormDeviceList()
        {
            _lstbxAvailableDeviceListBox.SuspendLayout();

            _lstbxAvailableDeviceListBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lstbxAvailableDeviceListBox.ItemHeight = 30;
            _lstbxAvailableDeviceListBox.FormattingEnabled = true;
            _lstbxAvailableDeviceListBox.Location = new Point(1, 2);
            _lstbxAvailableDeviceListBox.Name = "listBox1";
            _lstbxAvailableDeviceListBox.Size = new Size(200, 69);
            _lstbxAvailableDeviceListBox.TabIndex = 0;

            _btnSelectDevice.Location = new Point(61, 73);
            _btnSelectDevice.Name = "button1";
            _btnSelectDevice.Size = new Size(80, 30);
            _btnSelectDevice.TabIndex = 1;
            _btnSelectDevice.Click += btnSelectDevice_Click;
            _btnSelectDevice.Text = "Connect";
            _btnSelectDevice.UseVisualStyleBackColor = true;
            _toolTip.SetToolTip(_btnSelectDevice, "Connects to the selected device");

            _childFormAvailableDeviceListForm.AutoScaleDimensions = new SizeF(6F, 13F);
            _childFormAvailableDeviceListForm.AutoScaleMode = AutoScaleMode.Font;
            _childFormAvailableDeviceListForm.ClientSize = new Size(202, 106);
            _childFormAvailableDeviceListForm.BackColor = Color.White;
            _childFormAvailableDeviceListForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _childFormAvailableDeviceListForm.TopMost = true;
            _childFormAvailableDeviceListForm.StartPosition = FormStartPosition.CenterParent;
            _childFormAvailableDeviceListForm.BringToFront();
            _childFormAvailableDeviceListForm.Controls.Add(_lstbxAvailableDeviceListBox);
            _childFormAvailableDeviceListForm.Controls.Add(_btnSelectDevice);

            _lstbxAvailableDeviceListBox.ResumeLayout(false);
            _childFormAvailableDeviceListForm.Text = "Detected Devices";
            _childFormAvailableDeviceListForm.ResumeLayout(false);
            _childFormAvailableDeviceListForm.PerformLayout();
        }

        /// <summary>
        /// conenct to the wifi 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnectWiFi_Click(object sender, EventArgs e)
        {
            if (_lstbxWiFiDevices.SelectedItems.Count > 0)
            {
                _selectedDeviceName = _lstbxWiFiDevices.SelectedItem.ToString();
                _selectWiFiDevice = true;
                _childForm.Close();
            }
        }

        /// <summary>
        /// Connects to bluetooth network
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnectBT_Click(object sender, EventArgs e)
        {
            if (_lstbxBTDevices.SelectedItems.Count > 0)
            {
                _selectedDeviceName = _lstbxBTDevices.SelectedItem.ToString();
                _selectBTDevice = true;
                _childForm.Close();
            }
        }

        /// <summary>
        /// Connects to selected device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectDevice_Click(object sender, EventArgs e)
        {
            try
            {
                if (_lstbxAvailableDeviceListBox.SelectedItems.Count > 0)
                {
                    string[] strSplit = _lstbxAvailableDeviceListBox.SelectedItem.ToString().Split('|');
                    string[] strPort = strSplit[0].Split('-');
                    int portIndex = Convert.ToInt32(strPort[1].Trim(' '));
                    if (portIndex > 0)
                    {
                        switch (portIndex)
                        {
                            case 1:
                                _portNumber = 0x31;
                                break;
                            case 2:
                                _portNumber = 0x32;
                                break;
                            case 3:
                                _portNumber = 0x33;
                                break;
                            case 4:
                                _portNumber = 0x34;
                                break;
                            case 5:
                                _portNumber = 0x35;
                                break;
                        }
                    }
                    _multiDevicePortNumber = _portNumber;
                    _childFormAvailableDeviceListForm.Close();
                    _lstbxAvailableDeviceListBox.Items.Clear();
                    WriteLog("  Selected port number :: " + _portNumber);
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// retrives the access points
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                WaitCursor();

                _btnConnectBT.Enabled = false;
                _btnConnectWiFi.Enabled = false;
                _childForm.Enabled = false;
                _childForm.SuspendLayout();

                //for thread

                myWorker.RunWorkerAsync();
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// do work of the thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void myWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_linkRefresh.InvokeRequired)//invoke forefresh so it updates
            {
                _linkRefresh.Invoke(new RefreshLinkAction(RefreshPoints));
            }
            else
            {
                DisplayDiscoveredDevices();
            }
        }

        /// <summary>
        /// once thread is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void myWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _childForm.ResumeLayout();
            _childForm.Enabled = true;
            DisposeCursor();
        }
        

        #region Form Controls

        /// <summary>
        /// Refreshes the list of access points on the onscreen window.
        /// </summary>
        private void RefreshPoints()
        {
            DisplayDiscoveredDevices();
        }

        /// <summary>
        /// Displays the available wireless connections in a tabular form to the customer to select the device 
        /// and connect to the same
        /// </summary>
        private void DisplayDiscoveredDevices()
        {
            try
            {
                using (_wlClient = new WlanClient())
                {
                    Application.DoEvents();
                    List<string> wifiDevices = DiscoverWiFiDevices();
                    List<string> btDevices = DiscoverBluetoothDevices();
                    DefaultValues();

                    if (btDevices.Count == 0)
                    {
                        _lstbxBTDevices.Enabled = false;
                        _btnConnectBT.Enabled = false;
                        _lstbxBTDevices.Text = "Make sure your device is discoverable";
                    }

                    if (wifiDevices.Count == 0)
                    {
                        _tabcWireless.SelectedTab = _tabpBT;
                        _lstbxWiFiDevices.Enabled = false;
                        _btnConnectWiFi.Enabled = false;
                    }

                    if (wifiDevices.Count == 0 && btDevices.Count == 0)
                    {
                        _tabcWireless.SelectedTab = _tabpWiFi;
                    }

                    foreach (string device in wifiDevices)
                    {
                        _lstbxWiFiDevices.Items.Add(device);
                    }
                    foreach (string device in btDevices)
                    {
                        _lstbxBTDevices.Items.Add(device);
                    }
                    for (int i = 0; i < _lstbxWiFiDevices.Items.Count; i++)
                    {
                        _lstbxWiFiDevices.SelectedIndex = 0;
                        if (i > 2)
                        {
                            _lstbxWiFiDevices.Height = _lstbxWiFiDevices.Height + 14;
                            _btnConnectWiFi.Location = new Point(_btnConnectWiFi.Location.X, _btnConnectWiFi.Location.Y + 15);
                        }
                    }
                    for (int j = 0; j < _lstbxBTDevices.Items.Count; j++)
                    {
                        _lstbxBTDevices.SelectedIndex = 0;
                        if (j > 2)
                        {
                            _lstbxBTDevices.Height = _lstbxBTDevices.Height + 14;
                            _btnConnectBT.Location = new Point(_btnConnectBT.Location.X, _btnConnectBT.Location.Y + 15);
                        }
                    }

                    int nValue = 0;

                    if (_lstbxWiFiDevices.Items.Count < _lstbxBTDevices.Items.Count)
                    {
                        nValue = _lstbxBTDevices.Items.Count;
                    }
                    else
                    {
                        nValue = _lstbxWiFiDevices.Items.Count;
                    }

                    for (int nCount = 0; nCount < nValue; nCount++)
                    {
                        if (nCount > 2)
                        {
                            _tabcWireless.Height = _tabcWireless.Height + 14;
                            _childForm.Height = _childForm.Height + 14;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Initial parameter setting for the child form
        /// </summary>
        private void DefaultValues()
        {
            _lstbxWiFiDevices.Items.Clear();
            _lstbxWiFiDevices.Enabled = true;
            _lstbxWiFiDevices.Size = new Size(220, 51);
            _btnConnectWiFi.Enabled = true;
            _btnConnectWiFi.Location = new Point(65, 60);

            _lstbxBTDevices.Items.Clear();
            _lstbxBTDevices.Enabled = true;
            _lstbxBTDevices.Size = new Size(220, 51);
            _btnConnectBT.Enabled = true;
            _btnConnectBT.Location = new Point(65, 60);

            _tabcWireless.SelectedTab = _tabpWiFi;
            _tabcWireless.Size = new Size(233, 120);
            _childForm.ClientSize = new Size(235, 122);
        }

        #endregion Form Controls

        #region Log file operations

        /// <summary>
        /// Static, so turning logging off through MonitorData affects every instance.
        /// </summary>
        private static bool _writeLog = true;

        /// <summary>
        /// header of the log
        /// </summary>
        private void LogHeader()
        {
            _txtWriter.WriteLine("---------------------------------------------- Ansur Tested Date - " + System.DateTime.Today.ToShortDateString() + " ----------------------------------------------" + "\r\n");
            _txtWriter.WriteLine("-------------------------------------------------  Wireless Communication -------------------------------------------------" + "\r\n");

            _isLogHeader = false;
        }

        /// <summary>
        /// Log data sent/received to a text file
        /// </summary>
        /// <param name="sData">Data to be logged</param>
        public void WriteLog(String sData)
        {
            string strLogData = string.Empty;

            try
            {
                // The writer is opened again on every call and closed at the end. Any file error
                // is swallowed, so logging can never break communication.
                if (_writeLog && !string.IsNullOrEmpty(_logPath) && _logPath != null)
                {
                    if (!File.Exists(_logPath))
                    {
                        _txtWriter = new StreamWriter(_logPath);//Constructor overloaded to create log file and avoids null reference
                    }
                    else
                    {
                        if (!sData.Contains(_selectedDeviceName))
                        {
                            if(_txtWriter != null)
                            {
                                _txtWriter.Close();
                            }
                        }
                        _txtWriter = new StreamWriter(_logPath, true);
                    }

                    // Line breaks are flattened so that each call writes one log line.
                    sData = sData.Replace(Environment.NewLine, " ");
                    strLogData = ChechForError(sData);

                    if (_isLogHeader)
                    {
                        LogHeader();
                    }

                    _txtWriter.WriteLine(" Time :: " + System.DateTime.Now.TimeOfDay + strLogData + Environment.NewLine);
                    _txtWriter.Flush();
                    _txtWriter.Close();
                }                
            }
            catch (Exception)//General exception to check if file is locked by another process
            {
            }
        }

        /// <summary>
        /// Checks if the sData contains any of the error codes given in the folowing 
        /// range
        /// !01 to !06
        /// </summary>
        /// <param name="sData">sData that is to be sent or recevied</param>
        /// <returns>returns the same string if no error is detected else conatenates error
        /// message "Push Button was pressed"</returns>
        private string ChechForError(string sData)
        {
            string strData = string.Empty;

            // The checks run in this order, and only the first code found gets its note added.
            if (sData.Contains("!02"))
            {
                strData = sData + "\n\n---->ILLEGAL COMMAND";
            }
            else if (sData.Contains("!01"))
            {
                strData = sData + "\n\n---->UNKNOWN COMMAND";
            }
            else if (sData.Contains("!03"))
            {
                strData = sData + "\n\n---->ILLEGAL PARAMETER";
            }
            else if (sData.Contains("!57"))
            {
                strData = sData + "\n\n---->WIRELESS ERROR OCCURED";
            }
            else if (sData.Contains("!80"))
            {
                strData = sData + "\n\n---->SD CARD FAILURE";
            }
            else if (sData.Contains("!81"))
            {
                strData = sData + "\n\n---->FILE DOES NOT EXIST";
            }
            else if (sData.Contains("!82"))
            {
                strData = sData + "\n\n---->CANNOT OPEN FILE";
            }
            else if (sData.Contains("!83"))
            {
                strData = sData + "\n\n---->CANNOT READ FROM FILE, POSSIBLY CORRUPT";
            }
            else if (sData.Contains("!84"))
            {
                strData = sData + "\n\n---->CANNOT WRITE TO FILE";
            }
            else if (sData.Contains("!85"))
            {
                strData = sData + "\n\n---->SD CARD WRITE PROTECTED";
            }
            else if (sData.Contains("!86"))
            {
                strData = sData + "\n\n---->SD CARD NOT PRESENT";
            }
            else if (sData.Contains("!87"))
            {
                strData = sData + "\n\n---->SD CARD IS FULL";
            }
            else
            {
                strData = sData;
            }

            return strData;
        }

        #endregion Log file operations

        #region Registry Access

        /// <summary>
        /// target standard registry path to store the ansur wifi plug-in accessible values
        /// </summary>
        private static string _registryPath = "Software\\Fluke\\Ansur\\Ansur_PlugIn\\";

        /// <summary>
        /// To set log path for logging..
        /// </summary>
        public String SetLogPath
        {
            set
            {
                // Starts from the application folder and cuts it off after the matching folder
                // segment, adding the log subfolder. The value given is then appended as the file
                // name. If no segment matches, the whole base path is kept.
                _logPath = AppDomain.CurrentDomain.BaseDirectory;
                _logPath = _logPath.Replace(@"\", "|");
                string[] strLogPath = _logPath.Split('|');
                _logPath = string.Empty;
                foreach (string str in strLogPath)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        _logPath = _logPath + str + @"\";
                        if (str == "Fluke")
                        {
                            _logPath += @"Ansur Log\";
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(value) && value != null)
                {
                    _logPath += value;
                }
            }
        }

        /// <summary>
        /// To set registry path for accessing/storing registry
        /// </summary>
        public String SetRegistryPath
        {
            set
            {
                if (!string.IsNullOrEmpty(value) && value != null)
                {
                    // Appends to the static path each time it is set, so setting it twice nests
                    // the key. Defaults are written before values are read, so a fresh key ends up
                    // with the defaults.
                    _registryPath += value;
                    WriteRegistryValues();
                    GetRegistryValues();
                }
            }
        }

        /// <summary>
        /// Enables or disables on a flag if logging has to be processed
        /// </summary>
        public bool MonitorData
        {
            set
            {
                _writeLog = value;
            }
        }

        /// <summary>
        /// to write into registry
        /// </summary>
        /// <param name="valueName"></param>
        /// <param name="valueData"></param>
        /// <returns></returns>
        private bool WriteIntoRegistry(string valueName, string valueData)
        {
            bool bStatus = false;
            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(_registryPath);
                if (regKey != null)
                {
                    regKey.SetValue(valueName, valueData);
                    bStatus = true;
                    regKey.Close();
                }
                return bStatus;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// to read registry values
        /// </summary>
        /// <param name="valueName"></param>
        /// <returns></returns>
        private string ReadFromRegistry(string valueName)
        {
            string valueData = string.Empty;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath);
                if (regKey != null)
                {
                    // A missing value throws on ToString, and the catch then returns an empty
                    // string.
                    valueData = regKey.GetValue(valueName).ToString();
                    regKey.Close();
                }
                return valueData;
            }
            catch (Exception)
            {
                return valueData;
            }
        }

        /// <summary>
        /// check if the registry key exists
        /// </summary>
        /// <returns></returns>
        private bool IsRegistryExists()
        {
            bool bStatus = false;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath);
                if (regKey != null)
                {
                    bStatus = true;
                    regKey.Close();
                }
                return bStatus;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// check if the registry value exists in the registry key
        /// </summary>
        /// <param name="valueName"></param>
        /// <returns></returns>
        private bool RegistryValueExists(string valueName)
        {
            bool bStatus = false;
            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath);
                if (regKey != null)
                {
                    // The cast assumes the value is stored as a string. A value of another type
                    // throws, and the method then reports it as missing.
                    if (!string.IsNullOrEmpty((string)regKey.GetValue(valueName)))
                    {
                        bStatus = true;
                    }
                    regKey.Close();
                }
                return bStatus;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// to delete value from registry
        /// </summary>
        /// <param name="valueName"></param>
        /// <returns></returns>
        private bool DeleteFromRegistry(string valueName)
        {
            bool bStatus = false;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(_registryPath);
                if (regKey != null)
                {
                    regKey.DeleteValue(valueName);
                    bStatus = true;
                    regKey.Close();
                }
                return bStatus;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// write registry values if already not present
        /// </summary>
        private void WriteRegistryValues()
        {
            try
            {
                // Writes only defaults that are missing, so values already stored under the key
                // are kept. GetRegistryValues then loads them over the in-memory defaults.
                if (!RegistryValueExists(_regWiFiConnectTimeout))
                {

                    WriteIntoRegistry(_regWiFiConnectTimeout, _timeoutWiFiConnect.ToString());
                }
                if (!RegistryValueExists(_regBluetoothPin))
                {
                    WriteIntoRegistry(_regBluetoothPin, _bluetoothPIN);
                }
                if (!RegistryValueExists(_regMaxWaitTime))
                {
                    WriteIntoRegistry(_regMaxWaitTime, _maxWaitTime.ToString());
                }
                if (!RegistryValueExists(_regMinWaitTime))
                {
                    WriteIntoRegistry(_regMinWaitTime, _minWaitTime.ToString());
                }
                if (!RegistryValueExists(_regClientIP))
                {
                    WriteIntoRegistry(_regClientIP, _clientIP);
                }
                if (!RegistryValueExists(_regClientPort))
                {
                    WriteIntoRegistry(_regClientPort, _clientPort.ToString());
                }
                if (!RegistryValueExists(_regBaudRate))
                {
                    WriteIntoRegistry(_regBaudRate, _baudRate.ToString());
                }
                if (!RegistryValueExists(_regDataBits))
                {
                    WriteIntoRegistry(_regDataBits, _dataBits.ToString());
                }
                if (!RegistryValueExists(_regFlowControl))
                {
                    WriteIntoRegistry(_regFlowControl, _flowControl.ToString());
                }
                if (!RegistryValueExists(_regParity))
                {
                    WriteIntoRegistry(_regParity, _parity.ToString());
                }
                if (!RegistryValueExists(_regStopBits))
                {
                    WriteIntoRegistry(_regStopBits, _stopBits.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// read the values from standard registry
        /// </summary>
        private void GetRegistryValues()
        {
            try
            {
                if (IsRegistryExists())
                {
                    if (RegistryValueExists(_regWiFiConnectTimeout))
                    {
                        // A value that cannot be parsed throws. The catch below then skips all the
                        // values that come after it.
                        _timeoutWiFiConnect = Convert.ToInt16(ReadFromRegistry(_regWiFiConnectTimeout));
                    }
                    if (RegistryValueExists(_regBluetoothPin))
                    {
                        _bluetoothPIN = ReadFromRegistry(_regBluetoothPin);
                    }
                    if (RegistryValueExists(_regMaxWaitTime))
                    {
                        _maxWaitTime = Convert.ToInt16(ReadFromRegistry(_regMaxWaitTime));
                    }
                    if (RegistryValueExists(_regMinWaitTime))
                    {
                        _minWaitTime = Convert.ToInt16(ReadFromRegistry(_regMinWaitTime));
                    }
                    if (RegistryValueExists(_regClientIP))
                    {
                        _clientIP = ReadFromRegistry(_regClientIP);
                    }
                    if (RegistryValueExists(_regClientPort))
                    {
                        _clientPort = Convert.ToInt16(ReadFromRegistry(_regClientPort));
                    }
                    if (RegistryValueExists(_regBaudRate))
                    {
                        _baudRate = Convert.ToByte(ReadFromRegistry(_regBaudRate));
                    }
                    if (RegistryValueExists(_regDataBits))
                    {
                        _dataBits = Convert.ToByte(ReadFromRegistry(_regDataBits));
                    }
                    if (RegistryValueExists(_regFlowControl))
                    {
                        _flowControl = Convert.ToByte(ReadFromRegistry(_regFlowControl));
                    }
                    if (RegistryValueExists(_regParity))
                    {
                        _parity = Convert.ToByte(ReadFromRegistry(_regParity));
                    }
                    if (RegistryValueExists(_regStopBits))
                    {
                        _stopBits = Convert.ToByte(ReadFromRegistry(_regStopBits));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Registry Access

        /// <summary>
        /// indicator for extra exceptions on causing problems
        /// </summary>
        private static bool _dontThrowExceptions = false;

        /// <summary>
        /// everytime a object is recieved from the exe if its mini or not
        /// </summary>
        private static bool _IsMiniPlugIn = false;

        /// <summary>
        /// Closes all client instances
        /// </summary>
        public void DisposeClients()
        {
            CloseWiFi();
            CloseBluetooth();
        }

        /// <summary>
        /// Terminates the ANSUR process incase active
        /// </summary>
        public void KillProcess()
        {
            try
            {
                if (_killAnsurEnabled)
                {
                    // Kills every process with that name. The flag is cleared after the first
                    // kill, so a later call does nothing until it is set again.
                    foreach (Process p in Process.GetProcessesByName("ansur"))
                    {
                        p.Kill();
                        _killAnsurEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Indicates if Kill Process is Enabled for End Program Operation
        /// </summary>
        public bool EnableProcessKill
        {
            set
            {
                _killAnsurEnabled = value;
            }
        }

        /// <summary>
        /// Wait Time - setting the wait time
        /// </summary>
        /// <param name="delayTime"></param>
        private void delayTimer(int delayTime)
        {
            DateTime currentTime = System.DateTime.Now;
            DateTime loopTime;
            TimeSpan span;
            int difference = 0;

            // Busy-waits while pumping UI messages, so the window stays responsive, but event
            // handlers can run again in the middle of a send/receive sequence.
            while (difference < delayTime)
            {
                loopTime = System.DateTime.Now;
                span = loopTime.Subtract(currentTime);
                difference = (int)span.TotalMilliseconds;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Revteive flush data from the device in remote mode
        /// </summary>
        public string ReceiveFlushData()
        {
            string convertedData = string.Empty;
            DateTime currentTime = System.DateTime.Now;
            // Loops until some data decodes or _maxWaitTime ms have passed; nothing received
            // gives an empty string.
            do
            {
                 convertedData = ConvertByteToString(FlushFrame(50, false), false);
            } while (string.IsNullOrEmpty(convertedData) && System.DateTime.Now.Subtract(currentTime).TotalMilliseconds < _maxWaitTime);

            WriteLog(convertedData);

            return convertedData;
        }

        /// <summary>
        /// This function is to get the IDA port number
        /// </summary>
        /// <param name="connected_FTIs"></param>
        private void GetIDAPorts(bool[] connected_FTIs)
        {
            // Rebuilds the lists from scratch on every scan. Each port is made current only for
            // its queries, then set back to 0.
            _deviceNameIDA = new List<string>();
            _portNumberIDA = new List<byte>();
            _IDACommunications = new List<IDACommunication>();
            int count = 1;

            foreach (bool bFTI in connected_FTIs)
            {
                if (bFTI)
                {

                    switch (count)
                    {
                        case 1:
                            _portNumber = 0x31;
                            break;
                        case 2:
                            _portNumber = 0x32;
                            break;
                        case 3:
                            _portNumber = 0x33;
                            break;
                        case 4:
                            _portNumber = 0x34;
                            break;
                        case 5:
                            _portNumber = 0x35;
                            break;
                    }

                    // Stores the device serial here. GetIDAChannels queries it a second time for
                    // its own record.
                    _deviceNameIDA.Add(SendCommand("[GETSN,0]"));
                    _portNumberIDA.Add(_portNumber);
                    GetIDAChannels();
                    _portNumber = 0;
                }
                count++;
            }
        }

        /// <summary>
        /// This function is to set the IDA channels
        /// </summary>
        private void GetIDAChannels()
        {
            string strValue = string.Empty;
            IDACommunication idaComm = new IDACommunication();
            idaComm.ChannelSerial = new List<string>();
            idaComm.PortNumber = _portNumber;
            idaComm.DeviceSerial = SendCommand("[GETSN,0]");

            // Queries channels 1 to 4 and stores them as "1|reply" up to "4|reply".
            for (int i = 1; i < 5; i++)
            {
                strValue = string.Empty;
                strValue = SendCommand("[GETSN," + i + "]");
                idaComm.ChannelSerial.Add(i.ToString() + "|" + strValue);
            }
            _IDACommunications.Add(idaComm);
        }

        public bool ScanIDA5()
        {
            // IDA-5 scan: "[GETPARAMS,0]" must return the two-line identity. The five serial bytes
            // are the same as the class defaults.
            return ScanPort("[GETPARAMS,0]", "[P1,Fluke Biomedical]" + _lineTerm + "[P2,IDA-5]" + _lineTerm, 108, 56, 78, 78, 49);
        }

        public string SendIDACommand(string cmd, int waitTime)
        {
            string finalData = string.Empty;

            char[] arrCmd = cmd.ToCharArray(); 
            cmd = string.Empty;
           
            // Sends each bracketed command on its own. For example, "[A][B,1]" goes as "[A]" then
            // "[B,1]", and the replies are joined. Text after the last ']' is never sent.
            foreach (var cha in arrCmd)
            {
                cmd = cmd + cha;
                if (cha == ']')
                {
                    finalData += SendReceiveCommand(cmd, waitTime, 0x43);
                    cmd = string.Empty;
                }
            }

            return finalData;
        }

        public string[] ReceiveIDAData(int waitTime)
        {
            DateTime currentTime = System.DateTime.Now;
            DateTime loopTime;
            TimeSpan span;
            int difference = 0;
            string finalData = string.Empty;
            
            // Keeps flushing for waitTime ms. While nothing has arrived, the continue skips
            // only the message pumping; the clock is read before it.
            while (difference < waitTime)
            {
               
                    finalData += ConvertByteToString(FlushFrame(50, false), false);
                    if (string.IsNullOrEmpty(finalData))
                    {
                        difference = (int)System.DateTime.Now.Subtract(currentTime).TotalMilliseconds;
                        continue;
                    }
               
                
                loopTime = System.DateTime.Now;
                span = loopTime.Subtract(currentTime);
                difference = (int)span.TotalMilliseconds;
                Application.DoEvents();
            }
            WriteLog("  Received Data :: " + finalData);
            // Splits on CRLF. A trailing terminator leaves an empty last element.
            return finalData.Split(new string[] { _lineTerm }, StringSplitOptions.None);
        }

        /// <summary>
        /// This is used to returned the IDA ports
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string IDAPort(int index)
        {
            return _portNumberIDA[index].ToString();
        }

        public string IDA5Ports
        {
            get
            {
                string strData = string.Empty;
                foreach (byte b in _portNumberIDA)
                {
                    strData += b + ",";
                }
                return strData;
            }
        }

        /// <summary>
        /// This method is to get the port of the device in the IDA-5 communications
        /// </summary>
        public string GetIDAPort
        {
            get
            {
                return ("" + _portNumber);
            }
        }

        /// <summary>
        /// Scans the USB ports for an FT232 device identifying with the given name
        /// </summary>
        public bool ScanUSBPorts(string deviceName)
        {
            UInt32 uiNumDevs = 0;
            // Only devices whose description contains "FT232" are tried. The first one that opens,
            // accepts the settings and answers IDENT with deviceName is chosen, and it is closed
            // again before returning.
            _ftdiDeviceClass = new FTDI();
            //Determine the number of FTDI Devices connected to the machine
            _ftdiDeviceClass.GetNumberOfDevices(ref uiNumDevs);
            //storing if the device is found
            bool isDeviceFound = false;

            //if at list 1 device is connected
            if (uiNumDevs > 0)
            {
                _ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[uiNumDevs];
                //Get the FTDI Device Information list in to the Class Array
                _ftStatus = _ftdiDeviceClass.GetDeviceList(_ftdiDeviceList);
                //if port is available
                if (_ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    for (UInt32 uiDevIndex = 0; uiDevIndex < uiNumDevs; uiDevIndex++)
                    {
                        //Open the device by index, if the port is already initialized
                        _ftStatus = _ftdiDeviceClass.OpenByIndex(uiDevIndex);
                        //if able to open and identify the device contains FT232 (USB Port Driver Chip)
                        if (_ftStatus == FTDI.FT_STATUS.FT_OK && _ftdiDeviceList[uiDevIndex].Description.Contains("FT232"))
                        {
                            if (OpenChannel(115200))
                            {
                                if (IdentifyDevice(deviceName))
                                {
                                    isDeviceFound = true;
                                    _ftdiDeviceClass.Close();
                                    return isDeviceFound;
                                }
                                _ftdiDeviceClass.Close();
                            }
                        }
                    }
                }
            }
            //returned to the main method to perform wireless operation if not found
            return isDeviceFound;
        }

        /// <summary>
        /// Opens communication channel with the USB device.
        /// </summary>
        /// <param name="uiBaudRate">uint with the baud rate speed</param>
        /// <returns>Boolean value indicating whether the port was succesfully opened or not</returns>
        private bool OpenChannel(UInt32 uiBaudRate)
        {
            try
            {
                // 115200 baud, 8 data bits, no parity, 1 stop bit, RTS/CTS flow control, and a 5 s
                // read and 0.5 s write timeout. All four calls must return FT_OK.
                if (_ftdiDeviceClass.SetBaudRate(uiBaudRate) == FTDI.FT_STATUS.FT_OK &&
                    _ftdiDeviceClass.SetDataCharacteristics(8, 0, 0) == FTDI.FT_STATUS.FT_OK &&
                    _ftdiDeviceClass.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_RTS_CTS, 0, 0) == FTDI.FT_STATUS.FT_OK &&
                    _ftdiDeviceClass.SetTimeouts(5000, 500) == FTDI.FT_STATUS.FT_OK)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                _isConnected = false;
            }
            return false;
        }

        /// <summary>
        /// function to send the identify command and process the command string
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        private bool IdentifyDevice(string deviceName)
        {
            string recieveCommand = string.Empty;//string to hold the response command from the device
            try
            {
                recieveCommand = SendReceiveCommand("IDENT" + _lineTerm, 1);
          
                //if the received command from the port contains the identify command name then the port is detected
                if (recieveCommand.Contains(deviceName))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// send and recieve the command to and from the device
        /// </summary>
        /// <param name="strCommand">string to store the command to be send to the device</param>
        /// <param name="intRecLength">integer to set the data buffer length</param>
        /// <returns>returns the received string from the device </returns>
        private string SendReceiveCommand(string strCommand, int intRecLength)
        {
            try
            {
                uint numBytesWritten = 0; //holds the number of the bytes written 

                string receivedString = string.Empty;//holds the received string

                // Appends a newline unless the command already ends with one.
                if (!strCommand.EndsWith(Environment.NewLine))
                {
                    strCommand = strCommand + Environment.NewLine;
                }
                //no of retires to process the send and receive the command/data
                for (UInt32 i = 0; i < 3; i++)
                {
                    //send and recvies the command

                    byte[] bytArray = Encoding.Unicode.GetBytes(strCommand);
                    byte[] bytArrLSB = new byte[bytArray.Length / 2];
                    for (int j = 0; j < bytArray.Length; j += 2)
                    {
                        bytArrLSB[j / 2] = bytArray[j];
                    }

                    _ftdiDeviceClass.Write(bytArrLSB, strCommand.Length, ref numBytesWritten);
                    // Waits 300 ms before reading. Up to three tries are made, and a reply without
                    // '!' ends them early.
                    System.Threading.Thread.Sleep(300);
                    receivedString = ReadData(intRecLength).Trim();
                    //If value retreived contains the failure reason in hex 
                    if (!receivedString.Contains("!"))
                    {
                        break;//close and return receivedString
                    }
                }
                return receivedString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// reads the data from the device after port is initialized
        /// </summary>
        /// <param name="intRecLength">integer value indicating the received  length from device </param>
        /// <returns>string value indicating receive byte received in character </returns>
        private string ReadData(int intRecLength)
        {
            try
            {
                uint numBytes = 0; //variable to intiate number of bytes 

                string strReceivedData = string.Empty;// string to hold the received data

                uint numBytesRead = 0;

                _ftStatus = FTDI.FT_STATUS.FT_OK;

                string ccData = string.Empty;

                int nCounter = 0;
                int nIterations = 10;

                //Keep on reading data until '\r\n' is reached 
                do
                {
                    numBytes = 0;
                    _ftStatus = _ftdiDeviceClass.GetRxBytesAvailable(ref numBytes);

                    //Only read if data is available
                    if (numBytes > 0)
                    {
                        ccData = string.Empty;
                        byte[] readData = new byte[numBytes];
                        _ftStatus = _ftdiDeviceClass.Read(readData, numBytes, ref numBytesRead);
                        
                        byte[] bytArrLSB = new byte[readData.Length * 2];
                        // Widens each byte to a UTF-16 unit with a zero high byte, which reverses
                        // the send conversion.
                        for (int j = bytArrLSB.Length - 2; j >= 0; j -= 2)
                        {
                            bytArrLSB[j] = readData[j / 2];
                        }
                        ccData = Encoding.Unicode.GetString(bytArrLSB);
                        strReceivedData += ccData;
                        nCounter = 0;
                    }
                    else
                    {
                        nCounter++;
                    }
                } 
                    while (!strReceivedData.EndsWith(Environment.NewLine) && nCounter<nIterations);
                    return strReceivedData;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// savethe queue to foldeer
        /// </summary>
        /// <param name="accessType"></param>
        private void SaveAccessPoint( string accessType)
        {
            try
            {
                string savePath = GetAccessPointPath();
                System.IO.TextWriter txtWriter;
                if (!System.IO.File.Exists(savePath))
                {
                    txtWriter = new StreamWriter(savePath);
                }
                else
                {
                    txtWriter = new StreamWriter(savePath, true);
                }

                txtWriter.WriteLine(accessType + "|" + _selectedDeviceName);
                txtWriter.Flush();
                txtWriter.Close();
            }
            catch (Exception ex)
            {
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// retrieve from folder
        /// </summary>
        private void ReadAccessPoint()
        {
            string savePath = string.Empty;
            try
            {
                savePath = GetAccessPointPath();
                string queueStr = string.Empty;
                string[] strSplit;
                if (File.Exists(savePath))
                {
                    using (StreamReader sr = new StreamReader(savePath))
                    {
                        // Reads only the first line, "Wi-Fi|name" or "BT|name", and deletes the
                        // file so it is used once. A line without '|' throws on the name index,
                        // and the catch deletes the file.
                        queueStr = sr.ReadLine();
                        sr.Close();
                        File.Delete(savePath);
                    }

                    //reading
                    strSplit = queueStr.Split('|');
                    if (strSplit.Count() >= 1)
                    {
                        if (strSplit[0] == "Wi-Fi")
                        {
                            _selectWiFiDevice = true;
                        }
                        else if (strSplit[0] == "BT")
                        {
                            _selectBTDevice = true;
                        }

                        _selectedDeviceName = strSplit[1].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                _selectedDeviceName = string.Empty;
                File.Delete(savePath);
                WriteLog("  Exception :: " + ex.Message);
                WriteLog("  Exception :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// path in appdata and get
        /// </summary>
        /// <returns></returns>
        private string GetAccessPointPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\" + "AccessPoints.txt";
        }

        #endregion Private Methods

        #region Private Variables

        /// <summary>
        /// A flag indicates if any WiFi connection is available or not.
        /// </summary>
        private static bool _bHasWiFi = false;
        /// <summary>
        /// The adapter
        /// </summary>
        private static string StrCapturedAdapter = string.Empty;
        /// <summary>
        /// Captuered MacID
        /// </summary>
        private static string StrCapturedMacID = string.Empty;
        /// <summary>
        /// Indicates if Wi Fi is connected
        /// </summary>
        private static bool _isWiFiConnected = false;
        /// <summary>
        /// Indicates if Bluetooth is connected
        /// </summary>
        private static bool _isBTConnected = false;
        /// <summary>
        /// name of the selected device
        /// </summary>
        private static string _selectedDeviceName = string.Empty;
        /// <summary>
        /// command that is used to scan the completed port
        /// </summary>
        private static string _scanCommand = string.Empty;
        /// <summary>
        /// response for the scan command
        /// </summary>
        private static string _scanResponse = string.Empty;
        /// <summary>
        /// line terminator of the commands
        /// </summary>
        private const string _lineTerm = "\r\n";

        /// <summary>
        /// Default scan serial settings, sent as raw bytes in the scan frame. They can be replaced
        /// by registry values.
        /// </summary>
        private static byte _baudRate = 108;
        /// <summary>
        /// scan parameter of databits
        /// </summary>
        private static byte _dataBits = 56;
        /// <summary>
        /// scan parameter of the flowcontrols
        /// </summary>
        private static byte _flowControl = 78;
        /// <summary>
        /// scan parameter of the parity
        /// </summary>
        private static byte _parity = 78;
        /// <summary>
        /// scan parameter of the stopbits
        /// </summary>
        private static byte _stopBits = 49;
        /// <summary>
        /// flag if wifi device is selecte
        /// </summary>
        private static bool _selectWiFiDevice = false;
        /// <summary>
        /// flag if bluetooth device is selected
        /// </summary>
        private static bool _selectBTDevice = false;
        /// <summary>
        /// flag if connecied
        /// </summary>
        private static bool _isConnected = false;
        /// <summary>
        /// flag if abort
        /// </summary>
        private static bool _abortTest = false;
        /// <summary>
        /// flag if dwave command is send
        /// </summary>
        private static bool _dWave = false;
        /// <summary>
        ///  name of the log path that is given
        /// </summary>
        private static string _logPath = string.Empty;
        /// <summary>
        /// flag if port is in the list of port numer
        /// </summary>
        private static bool _isDeviceSelected = false;

        #endregion Private Variables

        #region For logging hex data

        /// <summary>
        /// string to send to register to save log file
        /// </summary>
        private static string _strWriteWirelessData = "  Write Wireless Data :: ";
        /// <summary>
        /// string to read from register to save log file
        /// </summary>
        private static string _strReadWirelessData = "  Read Wireless Data  :: ";
        /// <summary>
        /// string of format when logging
        /// </summary>
        private static string _strDelimiter = " --------------------------- ";
        /// <summary>
        /// string to indicate Exception
        /// </summary>
        private static string _strException = "  Exception :: ";
        /// <summary>
        /// string to indicate frame response
        /// </summary>
        private static string _strFrameResponse = "  Frame Response :: ";
        /// <summary>
        /// indicaor to cache name of the port
        /// </summary>
        private static string deviceFTI = string.Empty;
        /// <summary>
        /// indicator to write logs in file
        /// </summary>
        private static bool _isLogHeader = false;
        /// <summary>
        /// flag to retrieve from appdata and set all values in registry
        /// </summary>
        private static bool _isRetrieved = false;
        /// <summary>
        /// indicator if initially scanning 
        /// </summary>
        private static bool _isInitialScan = true;
        /// <summary>
        /// flag if ansur is running to be killed
        /// if so program will kill exe disabling flag
        /// </summary>
        private static bool _killAnsurEnabled = false;
        //First Logging
        private static bool _firstWrite = true;

        #endregion For logging hex data
        #region Private Constants

        private static int _timeoutWiFiConnect = 18000;
        private static string _bluetoothPIN = "1234";
        private static int _maxWaitTime = 3000;
        private static int _minWaitTime = 2000;
        private static int _clientPort = 5001;
        private static string _clientIP = "192.168.100.76";
        /// <summary>
        /// 0 means no port is selected, and any command then starts a scan. Valid values are 0x31
        /// to 0x35.
        /// </summary>
        private static byte _portNumber = 0;
        /// <summary>
        /// The port chosen in the multi-device dialog. It lets a rescan keep the same port without
        /// asking the user again.
        /// </summary>
        private static byte _multiDevicePortNumber = 0;
        private static string _pacerCommands = string.Empty;

        #endregion Private Constants

        #region IDA-5 Communications

        private static List<IDACommunication> _IDACommunications = new List<IDACommunication>();
        private static List<byte> _portNumberIDA = new List<byte>();

        #endregion IDA-5 Communications
        #region FTI Discovery
        /// <summary>
        /// Window to display the available Access points for Wi-Fi & Bluetooth
        /// </summary>
        private Form _childForm = new Form();//Wireless Network connections 
        /// <summary>
        /// Since SendReceiveCommand in model will read the frame more than once for timeout issues
        /// we need to store the devices in a list rather than writing to a child window or ListBox
        /// </summary>
        private List<string> _deviceNameIDA = new List<string>();
        #endregion FTI Discovery

        #region Child Forms - Device List

        /// <summary>
        /// Window to display the available FTI devices
        /// </summary>
        private Form _childFormAvailableDeviceListForm = new Form();

        #endregion Child Forms - Device List

        #region Access Points

        /// <summary>
        /// WiFi Connect button
        /// </summary>
        private Button _btnConnectWiFi = new Button();
        /// <summary>
        /// Bluetooth Connect button
        /// </summary>
        private Button _btnConnectBT = new Button();
        /// <summary>
        /// ListBox to display WiFi access points
        /// </summary>
        private ListBox _lstbxWiFiDevices = new ListBox();
        /// <summary>
        /// ListBox to display Bluetooth access points 
        /// </summary>
        private ListBox _lstbxBTDevices = new ListBox();
        /// <summary>
        /// LinkLabel to Refresh Wireless access points
        /// </summary>
        private LinkLabel _linkRefresh = new LinkLabel();
        /// <summary>
        /// instance of TabControl
        /// </summary>
        private TabControl _tabcWireless = new TabControl();
        /// <summary>
        /// instance of TabPage
        /// </summary>
        private TabPage _tabpWiFi = new TabPage();
        /// <summary>
        /// instance of TabPage
        /// </summary>
        private TabPage _tabpBT = new TabPage();

        #endregion Access Points

        #region FindWireless Access

        /// <summary>
        /// Pointer to List of available networks
        /// </summary>
        private IntPtr _pAvailableNetworkList = IntPtr.Zero;

        ///<summary>
        ///instance of picturebox
        ///</summary>
        private PictureBox _picBox = new PictureBox();
        /// <summary>
        /// This is an instance of componentresourcemanager
        /// </summary>
        private ComponentResourceManager _resources = new ComponentResourceManager();

        /// <summary>
        /// instance od picLabel
        /// </summary>
        private Label _picLabel = new Label();

        /// <summary>
        /// Tooltip object
        /// </summary>
        private ToolTip _toolTip = new ToolTip();

        #endregion FindWireless Access

        #region Connections

        /// <summary>
        /// instance of TCP Client
        /// </summary>
        private static TcpClient _tcpclnt = null;
        /// <summary>
        /// instance of WLAN client
        /// </summary>
        private WlanClient _wlClient;
        /// <summary>
        /// Instance to store List of Bluetooth Client
        /// </summary>
        private static BluetoothClient _client;
        /// <summary>
        /// Streamwriter pbject
        /// </summary>
        private StreamWriter _streamWriter;
        /// <summary>
        /// StreamReader object
        /// </summary>
        private StreamReader _streamReader;
        /// <summary>
        /// Instance of Network stream
        /// </summary>
        private static NetworkStream _stream;
        /// <summary>
        /// WiFi Client Handle
        /// </summary>
        private static IntPtr _clientHandle;
        /// <summary>
        /// Guid of Interface
        /// </summary>
        private static Guid _interfaceGuid;
        /// <summary>
        /// The negotiated version of the protocol
        /// </summary>
        private static uint NegotiatedVersion;
        /// <summary>
        /// instance of WLAN client
        /// </summary>
        private WlanClient.WlanInterface _adapter;

        #endregion Connections

        #region connection.cs Specific variables

        /// <summary>
        /// This is an instance of Bluetooth Device info
        /// </summary>
        private static BluetoothDeviceInfo[] _btDevices;
        /// <summary>
        /// _writeLog
        /// </summary>
        System.IO.TextWriter _txtWriter;

        #endregion connection.cs Specific variables

        #region Scan

        #region Wireless

        /// <summary>
        /// Set to verify if the scan was success or not
        /// </summary>
        private bool _isScanSuccess = false;

        #endregion Wireless

        #region FTI Detection

        /// <summary>
        /// Area of device selection -- To display the available device names and listing to be selected to set the port number automatically
        /// </summary>
        private Form _selectionForm = new Form();
        /// <summary>
        /// This is an instance of button
        /// </summary>
        private Button _btnSelect = new Button();
        /// <summary>
        /// This is an instance of listbox
        /// </summary>
        private ListBox _lstSelectDevice = new ListBox();
        /// <summary>
        /// This is an instance of listbox
        /// </summary>
        private ListBox _lstbxAvailableDeviceListBox = new ListBox();
        /// <summary>
        /// This is an instance of button
        /// </summary>
        private Button _btnSelectDevice = new Button();

        /// <summary>
        /// backgroundworkder thresd to preload network ports
        /// </summary>
        private BackgroundWorker myWorker;
        /// <summary>
        /// Sync events
        /// </summary>
        private AutoResetEvent _resetEvent;

        /// <summary>
        /// delegate not to preload the netport
        /// </summary>
        private delegate void RefreshLinkAction();

        #endregion FTI Detection

        #endregion Scan
        /// <summary>
        /// Provides the cursor
        /// </summary>
        private Cursor _previousCursor;

        FTDI.FT_DEVICE_INFO_NODE[] _ftdiDeviceList;
        FTDI _ftdiDeviceClass;
        FTDI.FT_STATUS _ftStatus;
    }
}
