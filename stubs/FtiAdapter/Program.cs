// Stand-in for the wireless "FTI" adapter (a device that can't be had here). Runs the
// loopback server in FtiAdapterServer.cs until killed.
// Usage: FtiAdapter.exe [port]   (default: ESA615_SIM_ADAPTER_PORT, else 5001; 0 = any free port)
// Instruments: ESA615_SIM_WIRELESS_DIRS, folders separated by ';' for ports '1'..'5' in order.

using System;
using System.Threading;

namespace FtiAdapter
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ESA615_SIM_ADAPTER_PORT");
            if (!int.TryParse(text, out port) || port < 0 || port > 65535)
                port = 5001;
            string dirs = Environment.GetEnvironmentVariable("ESA615_SIM_WIRELESS_DIRS") ?? string.Empty;

            FtiAdapterServer server = new FtiAdapterServer(port, dirs.Split(';'));
            server.Start();
            Console.WriteLine("FTI adapter stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
