// Stand-in for the 32feet Bluetooth library (InTheHand.Net.*), outside code that can't be had
// here. Only the members the wireless library calls are present. The devices "discovered" are
// the names in the environment variable ESA615_SIM_BT (separated by ';'). PairRequest succeeds
// when the PIN equals ESA615_SIM_BT_PIN (default "1234"). A serial-port connection is a TCP
// connection to the wireless adapter stand-in at 127.0.0.1, port ESA615_SIM_ADAPTER_PORT
// (default 5001).

using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace InTheHand.Net
{
    /// <summary>
    /// Unlike real discovery, which reports each device's own radio address, the address here comes
    /// from the name's place in ESA615_SIM_BT. Index 0 gives 0x00805F000001, index 1 gives
    /// 0x00805F000002. Reordering the list therefore gives a name a different address, and a
    /// pairing made under the old order then belongs to another name.
    /// </summary>
    public class BluetoothAddress
    {
        internal readonly long Value;

        internal BluetoothAddress(long value) { Value = value; }

        public override bool Equals(object obj)
        {
            BluetoothAddress other = obj as BluetoothAddress;
            return other != null && other.Value == Value;
        }

        public override int GetHashCode() { return Value.GetHashCode(); }

        public override string ToString() { return Value.ToString("X12"); }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        // Addresses of the paired devices, shared by every client in this process.
        internal static readonly HashSet<long> Paired = new HashSet<long>();

        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            string expected = Environment.GetEnvironmentVariable("ESA615_SIM_BT_PIN");
            if (string.IsNullOrEmpty(expected)) expected = "1234";
            if (device == null || pin != expected) return false;
            lock (Paired) Paired.Add(device.Value);
            return true;
        }

        public static bool RemoveDevice(BluetoothAddress device)
        {
            if (device == null) return false;
            lock (Paired) return Paired.Remove(device.Value);
        }

        internal static bool IsPaired(BluetoothAddress device)
        {
            lock (Paired) return Paired.Contains(device.Value);
        }
    }
}

namespace InTheHand.Net.Sockets
{
    using InTheHand.Net.Bluetooth;

    public class BluetoothDeviceInfo
    {
        private bool authenticated;

        internal BluetoothDeviceInfo(string name, BluetoothAddress address)
        {
            DeviceName = name;
            DeviceAddress = address;
            authenticated = BluetoothSecurity.IsPaired(address);
        }

        public string DeviceName { get; private set; }

        public BluetoothAddress DeviceAddress { get; private set; }

        public bool Authenticated { get { return authenticated; } }

        public void Update() { }

        public void Refresh() { authenticated = BluetoothSecurity.IsPaired(DeviceAddress); }
    }

    public class BluetoothClient
    {
        private TcpClient tcp;

        public BluetoothClient() { }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            string value = Environment.GetEnvironmentVariable("ESA615_SIM_BT") ?? string.Empty;
            string[] names = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            BluetoothDeviceInfo[] devices = new BluetoothDeviceInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
                devices[i] = new BluetoothDeviceInfo(names[i], AddressOf(i));
            return devices;
        }

        /// <summary>Connects to the adapter stand-in; the device must be listed and paired.</summary>
        public void Connect(BluetoothAddress remoteAddress, Guid service)
        {
            if (remoteAddress == null) throw new ArgumentNullException("remoteAddress");
            if (service != BluetoothService.SerialPort || !BluetoothSecurity.IsPaired(remoteAddress) || !IsListed(remoteAddress))
                throw new SocketException(10061); // connection refused
            Close();
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, AdapterPort());
            tcp = client;
        }

        public bool Connected { get { return tcp != null && tcp.Connected; } }

        public int Available
        {
            get
            {
                if (tcp == null) throw new InvalidOperationException("Not connected.");
                return tcp.Available;
            }
        }

        public NetworkStream GetStream()
        {
            if (tcp == null) throw new InvalidOperationException("Not connected.");
            return tcp.GetStream();
        }

        public void Close()
        {
            if (tcp != null) tcp.Close();
            tcp = null;
        }

        private static BluetoothAddress AddressOf(int index)
        {
            return new BluetoothAddress(0x00805F000000L + index + 1);
        }

        private bool IsListed(BluetoothAddress address)
        {
            foreach (BluetoothDeviceInfo device in DiscoverDevices())
                if (device.DeviceAddress.Equals(address)) return true;
            return false;
        }

        private static int AdapterPort()
        {
            int port;
            string value = Environment.GetEnvironmentVariable("ESA615_SIM_ADAPTER_PORT");
            return int.TryParse(value, out port) && port > 0 && port < 65536 ? port : 5001;
        }
    }
}
