using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FTD2XX_NET;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    /// <summary>
    /// Instruments reached through the ZigBee bridge stand-in. The ZigBee code waits seconds at
    /// each step, so each test takes half a minute.
    /// </summary>
    public class ZigBeeTests : IDisposable
    {
        private string[] _listed;

        /// <summary>
        /// Puts instrument folders (named by serial number, one file each) in the bridge's reach.
        /// </summary>
        private static void InReach(params string[] serials)
        {
            string[] folders = new string[serials.Length];
            for (int i = 0; i < serials.Length; i++)
            {
                folders[i] = Path.Combine(Path.GetTempPath(), "esa615-tests", Guid.NewGuid().ToString("N").Substring(0, 6), serials[i]);
                Directory.CreateDirectory(folders[i]);
                File.WriteAllText(Path.Combine(folders[i], "jo" + serials[i] + ".jbo"), "x");
            }
            Environment.SetEnvironmentVariable("ESA615_SIM_ZIGBEE", string.Join(";", folders));
        }

        /// <summary>Keeps what SelectESA615 lists, ticks the given entry and clicks Connect.</summary>
        private Func<Form, bool> Choose(int entry)
        {
            return f =>
            {
                if (f.GetType().Name != "SelectESA615")
                    return false;
                ListView lv = (ListView)f.Controls.Find("lvListView", true)[0];
                _listed = new string[lv.Items.Count];
                for (int i = 0; i < _listed.Length; i++)
                    _listed[i] = lv.Items[i].Text;
                lv.Items[entry].Checked = true;
                f.GetType().GetMethod("Connect_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                return true;
            };
        }

        private static string Say(FTDI port, string text)
        {
            uint count = 0;
            string reply;
            port.Write(text, text.Length, ref count);
            port.GetRxBytesAvailable(ref count);
            port.Read(out reply, count, ref count);
            return reply;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ESA615_SIM_ZIGBEE", null);
        }

        [Fact]
        public void ThroughABridgeTheListsFillAndDisconnectUnpairsIt()
        {
            InReach("2222222");
            using (var w = new PlugInWindow(new string[0]))
            {
                Assert.Equal(new[] { "jo2222222" }, w.Names("lvwJOName"));
                Assert.StartsWith("2222222|Z|", w.Get<string>("_strInstrumentInfo"));
                Assert.True(w.Get<PictureBox>("picbcZIG").Visible);

                w.Get<ToolStripMenuItem>("disconnectToolStripMenuItem3").PerformClick();
                Assert.Empty(w.Names("lvwJOName"));
                Assert.False(w.Get<PictureBox>("picbcZIG").Visible);

                // The instrument no longer answers over the bridge; it had been paired with the
                // bridge's own address.
                FTDI port = new FTDI();
                port.OpenByIndex(0);
                port.SetBaudRate(115200);
                Assert.Equal(string.Empty, Say(port, "IDENT\r\n"));
                Assert.Equal("OK\r", Say(port, "+++"));
                Assert.Equal("PAIR = " + Say(port, "ATSH\r").Trim() + "," + Say(port, "ATSL\r").Trim() + "\r", w.Get<FTDIDevice>("_ftdiDevice").PairCommand);
                port.Close();
            }
        }

        [Fact]
        public void DisconnectUnpairsTheOneChosenOfSeveralInReach()
        {
            InReach("2222222", "3333333");
            using (var w = new PlugInWindow(new string[0], Choose(1)))
            {
                Assert.Equal(new[] { "jo3333333" }, w.Names("lvwJOName"));
                w.Get<ToolStripMenuItem>("disconnectToolStripMenuItem3").PerformClick();

                // Unpaired, the instrument no longer answers the scan's IDENT through the bridge,
                // so both are offered again and the other one can be used.
                _listed = null;
                w.OnDialog = Choose(0);
                w.Call("llbRefJO_LinkClicked", null, null);
                Assert.Equal(new[] { " ZigBee  SN# 2222222", " ZigBee  SN# 3333333" }, _listed);
                Assert.Equal(new[] { "jo2222222" }, w.Names("lvwJOName"));
                Assert.StartsWith("2222222|Z|", w.Get<string>("_strInstrumentInfo"));
            }
        }

        [Fact]
        public void WithAUsbInstrumentAndABridgeTheDialogListsBothAndTheChosenOneIsUsed()
        {
            InReach("2222222");
            using (var w = new PlugInWindow(new[] { "1111111" }, Choose(1), "jo1.jbo"))
            {
                Assert.Equal(new[] { " ESA615  SN# 1111111", " ZigBee  SN# 2222222" }, _listed);
                Assert.Equal(new[] { "jo2222222" }, w.Names("lvwJOName"));
                Assert.True(w.Form.Enabled);
            }
        }

        [Fact]
        public void TheBridgeOffersEachInstrumentInReachNotAlreadyListed()
        {
            // Several records: listed from the ATND reply, the one on USB left out; the chosen
            // one is paired when connecting.
            InReach("1111111", "2222222", "3333333");
            using (var w = new PlugInWindow(new[] { "1111111" }, Choose(2), "jo1.jbo"))
            {
                Assert.Equal(new[] { " ESA615  SN# 1111111", " ZigBee  SN# 2222222", " ZigBee  SN# 3333333" }, _listed);
                Assert.Equal(new[] { "jo3333333" }, w.Names("lvwJOName"));
            }

            // One record, of the instrument on USB: the bridge is not paired with it.
            _listed = null;
            InReach("1111111");
            using (var w = new PlugInWindow(new[] { "1111111" }, Choose(0), "jo1.jbo"))
            {
                Assert.Null(_listed);
                Assert.StartsWith("1111111|U|", w.Get<string>("_strInstrumentInfo"));
            }
        }
    }
}
