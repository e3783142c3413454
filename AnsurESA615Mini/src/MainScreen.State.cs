using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AnsurESA615Mini.Framework.CustomException;
using CoolPrintPreview;

namespace AnsurESA615Mini
{
    /// <summary>
    /// The form's constructor, its state and the connection and help-window helpers that the
    /// other parts of MainScreen share.
    /// </summary>
    public partial class MainScreen : Form
    {
        #region Constants

        /// <summary>
        /// Extensions of the instrument's files (test results, test sequences, job orders).
        /// </summary>
        private const string DTA = ESA615Constants.FILE_DATA;
        private const string TEM = ESA615Constants.FILE_TEMPLATE;
        private const string JBO = ESA615Constants.FILE_JOBORDER;

        /// <summary>
        /// Header keys the send jobs overwrite in the rows ReaderXMLData builds.
        /// </summary>
        private const string XTAG_STANDARD = ANSURSTATICVARIABLES.strCUSTOMINFOSTANDARD;
        private const string XTAG_TMODE = "TMODE";
        private const string XTAG_TSPEED = "TSPEED";

        /// <summary>
        /// The plug-in's folder for the files it saves and browses.
        /// </summary>
        private static readonly string ESA615_HOME_DIRECTORY = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Ansur\ESA615\";

        #endregion

        #region Connection state

        private FTDIDevice _ftdiDevice;
        private Ansur_Wifi_Utility.ConfigurationUtilityModel _config;
        private bool _isWireless;
        private bool _boolESA615Connected;
        private bool _boolIsESA615;
        private string _strInstrumentInfo = string.Empty;

        /// <summary>
        /// Milliseconds the wireless link waits for a reply to a command.
        /// </summary>
        private int _waitTime = 1000;

        private InstrumentTemplateData _itdTemplateInfo;

        #endregion

        #region Form state

        private bool _boolInit;
        private bool _boolProgress;
        private bool fUpdate;
        private TabPage SelectedTabPage;
        private Form _frmHelpWindow;

        #endregion

        #region Print state

        private StringReader _srStringFileReader;
        private string[] _strFilesToPrint;
        private string _strPrintFileName = string.Empty;
        private bool _printList;
        private int _intCounter;
        private int _intFilesCounter;
        private bool _boolView = true;
        private bool _boolSamePage;
        private bool _boolPrintHeader;
        private bool _boolPrintHeaderResults;
        private bool _boolDate;
        private bool _boolPLDate;
        private bool _boolTestResults;
        private bool _boolPrintResults;
        private bool _boolPrintTemplate;
        private bool _boolPrintJobOrder;
        private bool _boolStartDrawLine;
        private CoolPrintPreviewDialog _cppdPrintDialog;

        #endregion

        #region Host program

        private static System.Diagnostics.Process ProcAnsur;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

        public MainScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Connects to the instrument when not connected: over USB, where the choice dialog
        /// appears when several instruments answer, else over the wireless link (its window of
        /// access points when the link is not open yet), finding the ESA615 on the adapter's
        /// ports; the port kept in the registry is tried first.
        /// </summary>
        private void ConnectWithDevice()
        {
            if (!_boolESA615Connected)
            {
                _boolESA615Connected = _ftdiDevice.Connect(true);
                _boolIsESA615 = _boolESA615Connected;
                _strInstrumentInfo = _ftdiDevice.GetTheSerialNumber;
                if (!_boolESA615Connected && !_ftdiDevice.IsCanceled && (_config.IsWirelessConnected() || _config.ConnectWireless()))
                {
                    _config.SetPort = ReadFromRegistry(GeneralConstants.REGISTRY_VALUE_NAME);
                    _isWireless = _boolESA615Connected = _boolIsESA615 = _config.ScanPort(ESA615Commands.TX_IDENT, ESA615Commands.RX_MODEL, 108, 56, 78, 78, 49);
                }
            }
        }

        /// <summary>
        /// Shows the small "please wait" window with the message, or hides it.
        /// </summary>
        private void DisplayHelpWindow(string strMessage, bool boolShow)
        {
            if (_frmHelpWindow == null)
            {
                _frmHelpWindow = new Form();
                _frmHelpWindow.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                _frmHelpWindow.ControlBox = false;
                _frmHelpWindow.ShowInTaskbar = false;
                _frmHelpWindow.StartPosition = FormStartPosition.CenterParent;
                _frmHelpWindow.Size = new System.Drawing.Size(360, 90);
                _frmHelpWindow.Text = Text;
                Label lblMessage = new Label();
                lblMessage.Dock = DockStyle.Fill;
                lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                _frmHelpWindow.Controls.Add(lblMessage);
            }
            if (boolShow)
            {
                _frmHelpWindow.Controls[0].Text = strMessage;
                if (!_frmHelpWindow.Visible)
                {
                    _frmHelpWindow.Show(this);
                    _frmHelpWindow.Location = new System.Drawing.Point(Left + (Width - _frmHelpWindow.Width) / 2, Top + (Height - _frmHelpWindow.Height) / 2);
                }
                _frmHelpWindow.Refresh();
                Application.DoEvents();
            }
            else
            {
                _frmHelpWindow.Hide();
            }
        }

        /// <summary>
        /// True when the host's full ESA615 plug-in is installed: its folder in the host's
        /// Plugins folder, found as StartProcess finds the host.
        /// </summary>
        private bool CheckESA615FullPlugInExists()
        {
            return Directory.Exists(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath)))) + @"\Ansur\Plugins\ESA615");
        }

        /// <summary>
        /// The print title kept in the plug-in's registry key.
        /// </summary>
        private string ReadPrintHeader()
        {
            return ReadFromRegistry("PrintHeader");
        }

        private void WritePrintHeader()
        {
            WriteIntoRegistry("PrintHeader", txtPrintTittle.Text);
        }

        /// <summary>
        /// Gets each checked test result from the instrument and saves it as a .csv report in the
        /// home folder, and also as a .mtr record when "Also in MTR format" is checked. The saved
        /// .csv files are put in the print box, ready for Print.
        /// </summary>
        private void btnGetTR_Click(object sender, EventArgs e)
        {
            bool boolRemoteONOK = false;
            tabESA615MiniPlugIn.Enabled = false;
            try
            {
                string sLfSaveTR = string.Empty, sLfFailCaption = string.Empty, strCSVFiles = string.Empty;

                btnGetTR.Enabled = false;
                ConnectWithDevice();
                if ((_boolESA615Connected == true) && (_boolIsESA615 == true) && (this.lvwtestResName.CheckedItems.Count > 0))
                {
                    DisplayHelpWindow(Translate("27153::Getting Test Result(s) from ESA615, please wait..."), true);
                    if (RemoteON())
                    {
                        boolRemoteONOK = true;
                        foreach (ListViewItem lvwItem in this.lvwtestResName.CheckedItems)
                        {
                            try
                            {
                                if (!GetFile(lvwItem.Text + DTA + ",R"))
                                {
                                    throw new FrameWorkException(1);
                                }
                                SaveToCSV(_itdTemplateInfo, ESA615_HOME_DIRECTORY + lvwItem.Text + ".csv", 0);
                                if (chkMTRFormat.Checked)
                                {
                                    SaveToMTR(_itdTemplateInfo, ESA615_HOME_DIRECTORY + lvwItem.Text + ".mtr");
                                }
                                // The print box takes the folder on the first name only, e.g.
                                // "<home>\a.csv;b.csv", as btnPrintTR_Click reads it.
                                strCSVFiles = strCSVFiles + (strCSVFiles.Length > 0 ? ";" : ESA615_HOME_DIRECTORY) + lvwItem.Text + ".csv";
                                sLfSaveTR = sLfSaveTR + "'" + lvwItem.Text + "', ";
                            }
                            catch (FrameWorkException)
                            {
                                // A result that cannot be read or turned into a report is listed
                                // as failed, and the others are still saved.
                                sLfFailCaption = sLfFailCaption + lvwItem.Text + ", ";
                            }
                        }

                        string sFinalMsg = string.Empty;
                        if (sLfSaveTR.Length > 0)
                        {
                            txtPrintFileName.Text = strCSVFiles;
                            sFinalMsg = Translate("27103::Test Result(s) are downloaded at the location ") + ESA615_HOME_DIRECTORY
                                + Environment.NewLine + Environment.NewLine + Translate("27108::Click on 'Print' to print the Test Result(s)");
                        }
                        if (sLfFailCaption.Length > 0)
                        {
                            sLfFailCaption = sLfFailCaption.Substring(0, sLfFailCaption.Length - 2);
                            if (sFinalMsg.Length > 0)
                            {
                                sFinalMsg = sFinalMsg + Environment.NewLine + Environment.NewLine;
                            }
                            sFinalMsg = sFinalMsg + Translate("27102::Failed to download the Test Result(s) ") + sLfFailCaption;
                            if (sLfFailCaption.Contains(","))
                            {
                                sFinalMsg = sFinalMsg + ".";
                            }
                        }
                        DisplayHelpWindow(string.Empty, false);
                        MessageBox.Show(sFinalMsg, Translate("22080::Test Result"), MessageBoxButtons.OK,
                            (sLfFailCaption.Length > 0) ? MessageBoxIcon.Stop : MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    else
                    {
                        MessageBox.Show(Translate("27102::Failed to download the Test Result(s) "), Translate("22080::Test Result"),
                            MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else if ((_boolESA615Connected == false) || (_boolIsESA615 == false))
                {
                    if (!_ftdiDevice.IsCanceled)
                    {
                        MessageBox.Show(Translate("27136::Instrument not found. Please check that ESA615 is connected and powered ON."), Translate("22080::Test Result"), MessageBoxButtons.OK,
                               MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else
                {
                    MessageBox.Show(Translate("27109::No Test Result(s) are selected. Please select Test Result(s) and try again."), Translate("22080::Test Result"), MessageBoxButtons.OK,
                        MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
                if (ex.InnerException == null || !ex.InnerException.Message.Contains("404"))
                {
                    MessageBox.Show(Translate("27102::Failed to download the Test Result(s) "), Translate("22080::Test Result"),
                        MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            finally
            {
                DisplayHelpWindow(string.Empty, false);
                btnGetTR.Enabled = lvwtestResName.CheckedItems.Count > 0;
                tabESA615MiniPlugIn.Enabled = true;
                if (boolRemoteONOK)
                {
                    RemoteOFF();
                }
            }
        }
    }
}
