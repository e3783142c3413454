// Stand-in for the Windows Native Wi-Fi API wrapper (WlanClient / Wlan), outside code that
// can't be had here. Only the members the wireless library calls are present, in the global
// namespace as the caller expects. It offers one wireless interface; the networks it "sees"
// are the profile names in the environment variable ESA615_SIM_WIFI (separated by ';', none
// when unset). Connecting to a listed profile succeeds at once; it opens no connection itself.

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class WlanClient : IDisposable
{
    private readonly WlanInterface[] interfaces = { new WlanInterface() };

    public WlanInterface[] Interfaces { get { return interfaces; } }

    public void Dispose() { }

    public class WlanInterface
    {
        /// <summary>0 when the profile is among the listed networks, 1 otherwise.</summary>
        public int ConnectSynchronously(Wlan.WlanConnectionMode mode, Wlan.Dot11BssType bssType, string profile, int connectTimeout)
        {
            return Array.IndexOf(Wlan.ListedNetworks(), profile) >= 0 ? 0 : 1;
        }

        public string[] GetProfiles()
        {
            return Wlan.ListedNetworks();
        }
    }
}

public static class Wlan
{
    internal static readonly Guid SimInterfaceGuid = new Guid("6a1c0000-0000-4000-8000-000000000001");

    public enum WlanConnectionMode { Profile = 0 }

    public enum Dot11BssType { Infrastructure = 1 }

    [Flags]
    public enum WlanGetAvailableNetworkFlags { IncludeAllManualHiddenProfiles = 2 }

    public struct WLAN_INTERFACE_INFO
    {
        public Guid InterfaceGuid;
    }

    public struct WLAN_INTERFACE_INFO_LIST
    {
        public WLAN_INTERFACE_INFO[] InterfaceInfo;

        public WLAN_INTERFACE_INFO_LIST(IntPtr ppInterfaceList)
        {
            InterfaceInfo = (WLAN_INTERFACE_INFO[])GCHandle.FromIntPtr(ppInterfaceList).Target;
        }
    }

    public struct WLAN_AVAILABLE_NETWORK
    {
        public string strProfileName;
    }

    public struct WLAN_AVAILABLE_NETWORK_LIST
    {
        public uint dwNumberOfItems;
        public WLAN_AVAILABLE_NETWORK[] Networks;

        public WLAN_AVAILABLE_NETWORK_LIST(IntPtr ppAvailableNetworkList)
        {
            Networks = (WLAN_AVAILABLE_NETWORK[])((WLAN_AVAILABLE_NETWORK[])GCHandle.FromIntPtr(ppAvailableNetworkList).Target).Clone();
            dwNumberOfItems = (uint)Networks.Length;
        }
    }

    // The "native" handles and lists are GCHandles to managed objects; WlanFreeMemory and
    // WlanCloseHandle free them.
    public static int WlanOpenHandle(uint clientVersion, IntPtr pReserved, out uint negotiatedVersion, out IntPtr clientHandle)
    {
        negotiatedVersion = clientVersion;
        clientHandle = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 0;
    }

    public static int WlanEnumInterfaces(IntPtr clientHandle, IntPtr pReserved, out IntPtr ppInterfaceList)
    {
        WLAN_INTERFACE_INFO[] list = { new WLAN_INTERFACE_INFO { InterfaceGuid = SimInterfaceGuid } };
        ppInterfaceList = GCHandle.ToIntPtr(GCHandle.Alloc(list));
        return 0;
    }

    public static int WlanGetAvailableNetworkList(IntPtr clientHandle, Guid interfaceGuid, WlanGetAvailableNetworkFlags flags, IntPtr reservedPtr, out IntPtr availableNetworkListPtr)
    {
        availableNetworkListPtr = IntPtr.Zero;
        if (interfaceGuid != SimInterfaceGuid)
            return 2; // ERROR_INVALID_PARAMETER
        List<WLAN_AVAILABLE_NETWORK> list = new List<WLAN_AVAILABLE_NETWORK>();
        foreach (string name in ListedNetworks())
            list.Add(new WLAN_AVAILABLE_NETWORK { strProfileName = name });
        availableNetworkListPtr = GCHandle.ToIntPtr(GCHandle.Alloc(list.ToArray()));
        return 0;
    }

    public static void WlanFreeMemory(IntPtr pMemory)
    {
        if (pMemory != IntPtr.Zero)
            GCHandle.FromIntPtr(pMemory).Free();
    }

    public static int WlanCloseHandle(IntPtr clientHandle, IntPtr pReserved)
    {
        GCHandle.FromIntPtr(clientHandle).Free();
        return 0;
    }

    internal static string[] ListedNetworks()
    {
        string value = Environment.GetEnvironmentVariable("ESA615_SIM_WIFI") ?? string.Empty;
        return value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
