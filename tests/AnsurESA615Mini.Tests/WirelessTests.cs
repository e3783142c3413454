/*
 * Runs the window over a wireless adapter that FtiAdapterServer serves on loopback, with
 * instrument folders behind the adapter's ports and environment variables pointing the Bluetooth
 * lookup at it. Each test creates the adapter first, then a window with no USB instruments whose
 * dialog handler picks the Bluetooth device and a detected instrument. Disposal runs in reverse,
 * so the window closes before the server stops. The tests cover job listing and deletion over the
 * link, the firmware tab's refusal, choosing a port, rescanning after an empty reply, a reply
 * whose length reaches 0x0100, replies that never come, and joining several frames.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ansur_Wifi_Utility;
using FtiAdapter;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class WirelessTests
    {
        /// <summary>
        /// The wireless adapter stand-in on a free loopback port, with instrument folders behind
        /// its ports ("" leaves a port empty), and the Bluetooth stand-in pointed at it until
        /// disposed.
        /// </summary>
        private class Adapter : IDisposable
        {
            /// <summary>
            /// Owned by the adapter and stopped when it is disposed.
            /// </summary>
            private readonly FtiAdapterServer _server;

            public Adapter(params string[] folders)
            {
                // Port 0 lets the server pick a free port, and each folder argument maps to one
                // adapter port in order.
                _server = new FtiAdapterServer(0, folders);
                _server.Start();
                // The chosen port and the Bluetooth name go into process-wide variables, so they
                // must be set before any window is created.
                Environment.SetEnvironmentVariable("ESA615_SIM_ADAPTER_PORT", _server.Port.ToString());
                Environment.SetEnvironmentVariable("ESA615_SIM_BT", "FTI_BT_1");
            }

            public void Dispose()
            {
                _server.Stop();
                // Clearing both variables keeps a later test from reaching a stopped server.
                Environment.SetEnvironmentVariable("ESA615_SIM_ADAPTER_PORT", null);
                Environment.SetEnvironmentVariable("ESA615_SIM_BT", null);
            }
        }

        private static string Folder(string serial, params string[] files)
        {
            // A random six-character folder keeps each call's files apart. The last folder name is
            // the serial, which the SN reply checked below starts with.
            string folder = Path.Combine(Path.GetTempPath(), "esa615-tests", Guid.NewGuid().ToString("N").Substring(0, 6), serial);
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), "x");
            return folder;
        }

        /// <summary>
        /// Picks an entry in the library's windows and clicks Connect: the Bluetooth device in
        /// "Wireless Network Connections", the given port's entry in "Detected Devices".
        /// </summary>
        private static Func<Form, bool> Pick(int detectedDevice)
        {
            // One handler answers both dialogs and tells them apart by window title. In Detected
            // Devices it selects the given index; in the Bluetooth list it always selects the
            // first entry.
            return f =>
            {
                string list = f.Text == "Detected Devices" ? "listBox1" : "lbBT";
                string button = f.Text == "Detected Devices" ? "button1" : "btnConnectBT";
                Control[] found = f.Controls.Find(list, true);
                // With no list, or an empty one, nothing is clicked and false is returned.
                if (found.Length == 0 || ((ListBox)found[0]).Items.Count == 0)
                    return false;
                ((ListBox)found[0]).SelectedIndex = f.Text == "Detected Devices" ? detectedDevice : 0;
                ((Button)f.Controls.Find(button, true)[0]).PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Has no [Fact]; it runs only through HostRun in the AnsurMLC host.
        /// </summary>
        public static void JobsOverTheLink()
        {
            string port1 = Folder("7777777", "jo1.jbo", "seq1.tem", "res1.dta");
            using (new Adapter(port1))
            using (var w = new PlugInWindow(new string[0], Pick(0)))
            {
                Assert.True(w.Get<bool>("_isWireless"));
                Assert.Equal(new[] { "jo1" }, w.Names("lvwJOName"));
                Assert.True(w.Get<PictureBox>("picbaZIG").Visible);

                w.CheckAll("lvwJOName");
                w.Call("btnDeleteJO_Click", null, null);
                // Deleting the checked job orders removes the file from the port's folder on disk.
                Assert.False(File.Exists(Path.Combine(port1, "jo1.jbo")));

                // Clearing the messages first makes the firmware refusal the first message
                // recorded.
                w.Messages.Clear();
                TabControl tab = w.Get<TabControl>("tabESA615MiniPlugIn");
                tab.SelectedTab = w.Get<TabPage>("tabUploadFW");
                Assert.Contains("Firmware update not available through a wireless connection", w.Messages[0]);

                w.Get<ToolStripMenuItem>("disconnectToolStripMenuItem3").PerformClick();
                Assert.False(w.Get<ConfigurationUtilityModel>("_config").IsWirelessConnected());
                // After disconnecting, the sequence list is empty even though seq1.tem is still in
                // the folder.
                Assert.Empty(w.Names("lvwtestseqName"));
            }
        }

        [Fact]
        public void JobsRunOverTheBluetoothLinkUntilDisconnected()
        {
            // The host run must return no text at all.
            Assert.Equal(string.Empty, HostRun.Run("WirelessTests.JobsOverTheLink", "AnsurMLC"));
        }

        [Fact]
        public void DetectedDevicesListsTheInstrumentsOnTheAdaptersPortsAndTheChosenOneIsUsed()
        {
            // The empty middle port is not listed. Index 1 therefore selects the third port's
            // instrument, so only "three" appears.
            using (new Adapter(Folder("1111111", "one.jbo"), "", Folder("3333333", "three.jbo")))
            using (var w = new PlugInWindow(new string[0], Pick(1)))
            {
                Assert.Equal(new[] { "three" }, w.Names("lvwJOName"));
                w.Get<ToolStripMenuItem>("disconnectToolStripMenuItem3").PerformClick();
            }
        }

        [Fact]
        public void AnEmptyReplyMakesTheLinkRescanForTheInstrument()
        {
            using (new Adapter(Folder("1111111")))
            using (var w = new PlugInWindow(new string[0], Pick(0)))
            {
                ConfigurationUtilityModel config = w.Get<ConfigurationUtilityModel>("_config");
                // Port '4' has no instrument: the command is retried, the ports scanned again,
                // and the reply comes from the instrument on port '1'.
                config.SetPort = "52";
                Assert.StartsWith("1111111", config.SendCommand("SN", 200));
                config.DisconnectWireless();
            }
        }

        [Fact]
        public void ARawReplyWithALengthOf0x0100ComesWhole()
        {
            // 18 names of 12 characters and "*", a line each: 255 bytes, a frame length of 0x0100.
            string[] files = new string[18];
            string listing = string.Empty;
            for (int i = 0; i < files.Length; i++)
            {
                // Names run job00000.jbo, job00001.jbo and so on: twelve characters plus CRLF make
                // 14 bytes a line, 252 bytes in all before "*\r\n".
                files[i] = "job" + i.ToString("D5") + ".jbo";
                listing += files[i] + "\r\n";
            }
            using (new Adapter(Folder("1111111", files)))
            using (var w = new PlugInWindow(new string[0], Pick(0)))
            {
                ConfigurationUtilityModel config = w.Get<ConfigurationUtilityModel>("_config");
                // REMOTE is sent before GETDIR, whose raw bytes must hold the whole listing and
                // the trailing "*" line.
                config.SendCommand("REMOTE", 200);
                Assert.Equal(listing + "*\r\n", Encoding.ASCII.GetString(config.GetBytes("GETDIR", 200)));
                config.DisconnectWireless();
            }
        }

        [Fact]
        public void WaitsForAReplyThatNeverComesEnd()
        {
            using (new Adapter(Folder("1111111")))
            using (var w = new PlugInWindow(new string[0], Pick(0)))
            {
                ConfigurationUtilityModel config = w.Get<ConfigurationUtilityModel>("_config");
                // Nothing is pending on port '1': each flush gets an empty frame.
                string flushed = null;
                string[] data = null;
                // Each call gets 20 seconds on its own thread; a call that overran would be
                // aborted and fail the assertion.
                Assert.True(EndsWithin(20000, () => flushed = config.ReceiveFlushData()));
                Assert.True(EndsWithin(20000, () => data = config.ReceiveIDAData(500)));
                Assert.Equal(string.Empty, flushed);
                // An empty frame yields one empty string, not an empty array.
                Assert.Equal(new[] { string.Empty }, data);
                config.DisconnectWireless();
            }
        }

        /// <summary>
        /// Runs the call on a thread of its own and tells whether it ended in time; one that has
        /// not is aborted. An exception it throws leaves what it was to set unset.
        /// </summary>
        private static bool EndsWithin(int milliseconds, ThreadStart call)
        {
            // A thrown exception is swallowed, so the variable the call was to set stays null and
            // the Equal assertions fail instead of the thread crashing.
            Thread thread = new Thread(() => { try { call(); } catch (Exception) { } });
            thread.Start();
            if (thread.Join(milliseconds))
                return true;
            // The Join after Abort waits until the thread has actually stopped before false is
            // reported.
            thread.Abort();
            thread.Join();
            return false;
        }

        [Fact]
        public void SeveralFramesInOneReplyAreJoined()
        {
            // Two frames sit back to back, and FrameData must join their payloads in order into
            // one string.
            byte[] frames = Frame("jo1.jbo\r\n").Concat(Frame("*\r\n"));
            ConfigurationUtilityModel config = new ConfigurationUtilityModel(true);
            config.SetPort = "49";
            string text = (string)typeof(ConfigurationUtilityModel).GetMethod("FrameData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(config, new object[] { "GETDIR\r\n", frames, 0 });
            Assert.Equal("jo1.jbo\r\n*\r\n", text);
        }

        private static byte[] Frame(string payload)
        {
            byte[] data = Encoding.ASCII.GetBytes(payload);
            // A frame is the payload plus six bytes, five before it and one after. Byte 2 stays
            // zero and byte 3 holds the payload length plus one. For example, "jo1.jbo\r\n" (9
            // bytes) gives a 15-byte frame with byte 3 set to 10.
            byte[] frame = new byte[data.Length + 6];
            frame[0] = 0x31;
            frame[1] = 0x43;
            // The cast keeps only the low byte, so this helper encodes payloads of up to 254
            // bytes; a 255-byte payload would write 0.
            frame[3] = (byte)(data.Length + 1);
            frame[4] = 0x61;
            data.CopyTo(frame, 5);
            frame[frame.Length - 1] = 0x7D;
            return frame;
        }
    }

    /// <summary>
    /// The extension method returns a new array holding the first array's bytes followed by the
    /// second's, and neither input is changed.
    /// </summary>
    internal static class ByteArrays
    {
        public static byte[] Concat(this byte[] first, byte[] second)
        {
            byte[] all = new byte[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }
    }
}
