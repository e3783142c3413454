// Stand-in for the FTDI D2XX .NET driver class (outside code that can't be had here).
// Only the members the callers use are present. Instead of USB serial adapters it offers
// one simulated ESA615 (Esa615Stub.Esa615Instrument) per folder named in the environment
// variable ESA615_SIM_DIRS (folders separated by ';'). ESA615_SIM_DESC sets the device
// description (default "FT232R USB UART"). When ESA615_SIM_ZIGBEE names instrument folders, a
// ZigBee bridge that reaches them (ZigBeeBridge.cs) is listed after the instruments. Writes at
// 115200 baud go to the device and its reply is queued at once; writes at any other baud rate
// are dropped, except that the bridge also hears 9600 baud, its power-on rate.

using System;
using System.Collections.Generic;
using System.IO;
using Esa615Stub;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE = 1,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_IO_ERROR = 4,
            FT_INVALID_PARAMETER = 6,
            FT_OTHER_ERROR = 18
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string Description;
            public string SerialNumber;
            public uint LocId;
        }

        public class FT_FLOW_CONTROL
        {
            public const ushort FT_FLOW_RTS_CTS = 0x0100;
        }

        private const uint InstrumentBaudRate = 115200;

        // One instrument per folder (by full path) for the life of the process, so its state
        // survives Close/Open and new FTDI objects.
        private static readonly Dictionary<string, Esa615Instrument> Instruments =
            new Dictionary<string, Esa615Instrument>();

        // One bridge per ESA615_SIM_ZIGBEE value, kept as the instruments are.
        private static readonly Dictionary<string, ZigBeeBridge> Bridges =
            new Dictionary<string, ZigBeeBridge>();

        private readonly Queue<byte> rxQueue = new Queue<byte>();
        private ISerialDevice device;
        private uint baudRate;

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)DeviceFolders("ESA615_SIM_DIRS").Count + (BridgeInReach() != null ? 1u : 0u);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            if (devicelist == null)
                return FT_STATUS.FT_INVALID_PARAMETER;
            List<string> folders = DeviceFolders("ESA615_SIM_DIRS");
            string description = Environment.GetEnvironmentVariable("ESA615_SIM_DESC");
            if (string.IsNullOrEmpty(description))
                description = "FT232R USB UART";
            for (int i = 0; i < folders.Count && i < devicelist.Length; i++)
            {
                if (devicelist[i] == null)
                    devicelist[i] = new FT_DEVICE_INFO_NODE();
                devicelist[i].Description = description;
                devicelist[i].SerialNumber = "FT" + InstrumentFor(folders[i]).SerialNumber;
                devicelist[i].LocId = (uint)(i + 1);
            }
            ZigBeeBridge bridge = BridgeInReach();
            if (bridge != null && folders.Count < devicelist.Length)
            {
                if (devicelist[folders.Count] == null)
                    devicelist[folders.Count] = new FT_DEVICE_INFO_NODE();
                devicelist[folders.Count].Description = "FT231X USB UART";
                devicelist[folders.Count].SerialNumber = bridge.SerialNumber;
                devicelist[folders.Count].LocId = (uint)(folders.Count + 1);
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByIndex(uint index)
        {
            List<string> folders = DeviceFolders("ESA615_SIM_DIRS");
            ISerialDevice opened = index < folders.Count ? InstrumentFor(folders[(int)index]) : index == folders.Count ? (ISerialDevice)BridgeInReach() : null;
            if (opened == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            device = opened;
            device.ResetInput();
            rxQueue.Clear();
            baudRate = 9600; // the chip's power-on default
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            rxQueue.Clear();
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            device = null;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            baudRate = BaudRate;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
        {
            return device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetFlowControl(ushort FlowControl, byte Xon, byte Xoff)
        {
            return device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
        {
            return device == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            if (dataBuffer == null || numBytesToWrite < 0)
                return FT_STATUS.FT_INVALID_PARAMETER;
            int count = Math.Min(numBytesToWrite, dataBuffer.Length);
            char[] text = new char[count];
            for (int i = 0; i < count; i++)
                text[i] = (char)dataBuffer[i];
            numBytesWritten = (uint)count;
            if (baudRate == InstrumentBaudRate || (baudRate == 9600 && device is ZigBeeBridge))
            {
                foreach (char c in device.Feed(new string(text)))
                    rxQueue.Enqueue((byte)c);
            }
            // At other baud rates the bytes are lost.
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(string dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            if (dataBuffer == null)
                return FT_STATUS.FT_INVALID_PARAMETER;
            byte[] bytes = new byte[dataBuffer.Length];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)dataBuffer[i];
            return Write(bytes, numBytesToWrite, ref numBytesWritten);
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            RxQueue = 0;
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            RxQueue = (uint)rxQueue.Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            if (dataBuffer == null)
                return FT_STATUS.FT_INVALID_PARAMETER;
            long count = Math.Min(Math.Min((long)numBytesToRead, dataBuffer.Length), rxQueue.Count);
            for (int i = 0; i < count; i++)
                dataBuffer[i] = rxQueue.Dequeue();
            numBytesRead = (uint)count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(out string dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            dataBuffer = string.Empty;
            numBytesRead = 0;
            if (device == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            long count = Math.Min((long)numBytesToRead, rxQueue.Count);
            char[] text = new char[count];
            for (int i = 0; i < count; i++)
                text[i] = (char)rxQueue.Dequeue();
            dataBuffer = new string(text);
            numBytesRead = (uint)count;
            return FT_STATUS.FT_OK;
        }

        // The folders named in the variable (ESA615_SIM_DIRS or ESA615_SIM_ZIGBEE), as full
        // paths, read afresh on every call.
        private static List<string> DeviceFolders(string variable)
        {
            List<string> folders = new List<string>();
            string value = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(value))
                return folders;
            foreach (string part in value.Split(';'))
            {
                string folder = part.Trim();
                if (folder.Length == 0)
                    continue;
                folder = Path.GetFullPath(folder);
                string root = Path.GetPathRoot(folder);
                while (folder.Length > root.Length && (folder.EndsWith("/") || folder.EndsWith("\\")))
                    folder = folder.Substring(0, folder.Length - 1);
                folders.Add(folder);
            }
            return folders;
        }

        // The bridge reaching the instruments ESA615_SIM_ZIGBEE names, or null when it names none.
        private static ZigBeeBridge BridgeInReach()
        {
            List<string> folders = DeviceFolders("ESA615_SIM_ZIGBEE");
            if (folders.Count == 0)
                return null;
            lock (Bridges)
            {
                ZigBeeBridge bridge;
                if (!Bridges.TryGetValue(string.Join(";", folders), out bridge))
                {
                    bridge = new ZigBeeBridge(folders.ConvertAll(InstrumentFor));
                    Bridges.Add(string.Join(";", folders), bridge);
                }
                return bridge;
            }
        }

        // The instrument for a folder, made (and the folder created) on first use.
        private static Esa615Instrument InstrumentFor(string fullPath)
        {
            lock (Instruments)
            {
                Esa615Instrument instrument;
                if (!Instruments.TryGetValue(fullPath, out instrument))
                {
                    instrument = new Esa615Instrument(fullPath);
                    Instruments.Add(fullPath, instrument);
                }
                return instrument;
            }
        }
    }

    // What is on the far side of the adapter: an instrument, or a ZigBee bridge.
    internal interface ISerialDevice
    {
        string Feed(string text);
        void ResetInput();
    }
}
