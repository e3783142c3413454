namespace Wi_Fi_BT_ConfigurationUtility.CommunicationInterface
{
    /// <summary>
    /// Contract for the serial link to the device; implementations open, close, read and write raw
    /// bytes.
    /// </summary>
    interface ISerialCommIntf
    {
        /// <summary>
        /// Open the serial port
        /// </summary>
        void OpenPort();

        /// <summary>
        /// Close the serial port
        /// </summary>
        void ClosePort();
        
        /// <summary>
        /// Read data form the serial port
        /// </summary>
        /// <returns>Return read value</returns>
        byte[] ReadData();
        
        /// <summary>
        /// Write data to the serial port
        /// </summary>
        /// <param name="inBuffer">Data</param>
        void WriteData(byte[] inBuffer);

        /// <summary>
        /// True while the port is open; check it before calling ReadData or WriteData.
        /// </summary>
        bool IsPortOpen { get; }
    }
}
