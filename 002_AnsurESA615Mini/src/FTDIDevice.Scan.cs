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
        /// is closed again.
        /// </summary>
        private string[] ScanForESA615(bool boolProSim8Only)
        {
            List<string> lstESA615 = new List<string>();
            ftdiDeviceCount = 0;
            ftdiDeviceClass.GetNumberOfDevices(ref ftdiDeviceCount);
            ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
            strUiSerialNumbers = new string[ftdiDeviceCount];
            if (ftdiDeviceCount > 0 && ftdiDeviceClass.GetDeviceList(ftdiDeviceList) == FT_STATUS.FT_OK)
            {
                for (uint i = 0; i < ftdiDeviceCount; i++)
                {
                    if (ftdiDeviceClass.OpenByIndex(i) == FT_STATUS.FT_OK)
                    {
                        string strModelType;
                        if (OpenChannel(115200) && IdentifyDevice(out strModelType))
                        {
                            // The model is what IDENT gives after "ESA615", e.g. "Mini".
                            strUiSerialNumbers[i] = ReadSerialNumber() + "|U|" + strModelType.Trim().Substring(6).Trim() + "|" + ftdiDeviceList[i].SerialNumber + "|" + i;
                            lstESA615.Add(strUiSerialNumbers[i]);
                        }
                        ftdiDeviceClass.Close();
                    }
                }
            }
            return lstESA615.ToArray();
        }
    }
}
