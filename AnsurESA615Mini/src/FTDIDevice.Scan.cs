using System.Collections.Generic;
using FTD2XX_NET;
using FT_STATUS = FTD2XX_NET.FTDI.FT_STATUS;

namespace AnsurESA615Mini
{
    /// <summary>
    /// The device scan of FTDIDevice.
    /// </summary>
    public partial class FTDIDevice
    {
        /// <summary>
        /// Lists the attached FTDI devices and identifies the ESA615s among them. Each one found
        /// is kept in strUiSerialNumbers at its FTDI index as "serial|U|model|FTDI serial|index",
        /// the form Connect(string) and SelectESA615 read, and is returned; every device probed
        /// is closed again. A device that is not an ESA615 is tried as a ZigBee bridge
        /// (ConFigZigBee): with one instrument in reach it is paired with it and kept the same
        /// way with "Z"; with several, their ATND records stay in strZigbeeData for
        /// Connect(string), which pairs the chosen one.
        /// </summary>
        private string[] ScanForESA615(bool boolProSim8Only)
        {
            List<string> lstESA615 = new List<string>();
            ftdiDeviceCount = 0;
            ftdiDeviceClass.GetNumberOfDevices(ref ftdiDeviceCount);
            ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            strUiSerialNumbers = new string[ftdiDeviceCount];
            strZigbeeData = null;
            if (ftdiDeviceCount > 0 && ftdiDeviceClass.GetDeviceList(ftdiDeviceList) == FT_STATUS.FT_OK)
            {
                for (uint i = 0; i < ftdiDeviceCount; i++)
                {
                    if (ftdiDeviceClass.OpenByIndex(i) == FT_STATUS.FT_OK)
                    {
                        string strModelType;
                        string strLink = null;
                        string[] strRecords = strZigbeeData;
                        if (OpenChannel(115200) && IdentifyDevice(out strModelType))
                        {
                            strLink = "|U|";
                        }
                        else if (ConFigZigBee(out strModelType))
                        {
                            strLink = "|Z|";
                        }
                        if (strLink != null)
                        {
                            // The model is what IDENT gives after "ESA615", e.g. "Mini".
                            string strModel = strModelType.Trim().Substring(6).Trim();
                            // An ESA615, or a bridge now paired with the one instrument in its reach.
                            if (strZigbeeData == strRecords)
                            {
                                strUiSerialNumbers[i] = (strLink == "|U|" ? ReadSerialNumber() : ReadZBSerialNumber()) + strLink + strModel + "|" + ftdiDeviceList[i].SerialNumber + "|" + i;
                                lstESA615.Add(strUiSerialNumbers[i]);
                            }
                            for (int j = 0; strZigbeeData != strRecords && j < strZigbeeData.Length; j++)
                            {
                                // Each new ATND record ("MY\rSH\rSL\rDB\rNI") gets the bridge's index,
                                // which Connect(string) opens, and is listed, unless its instrument
                                // already is, under the key "NI|Z|model|" that Connect(string) looks
                                // for after the FTDI indexes.
                                strZigbeeData[j] = strZigbeeData[j] + "\r" + i;
                                string strName = strZigbeeData[j].Split('\r')[4];
                                if (!lstESA615.Exists(s => s.Split('|')[0] == strName))
                                {
                                    System.Array.Resize(ref strUiSerialNumbers, strUiSerialNumbers.Length + 1);
                                    strUiSerialNumbers[strUiSerialNumbers.Length - 1] = strName + strLink + strModel + "|";
                                    lstESA615.Add(strUiSerialNumbers[strUiSerialNumbers.Length - 1] + ftdiDeviceList[i].SerialNumber + "|" + i);
                                }
                            }
                        }
                        ftdiDeviceClass.Close();
                    }
                }
            }
            return lstESA615.ToArray();
        }
    }
}
