/*
 * Checks the window's tabs, keyboard shortcuts, closing and job-order sending. Steps that launch
 * the firmware updater sit in public static methods without [Fact], so xUnit never runs them
 * directly. The matching tests run them through HostRun in the AnsurMLC host and check that the
 * returned text contains the updater command with its argument. The static methods themselves
 * assert which tab is selected and that the window stays connected and visible.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class WindowTests
    {
        private static void Press(Control control, Keys keys)
        {
            // OnKeyDown is protected on Control, so it is invoked by reflection; this feeds a key
            // press straight to the control's handlers.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(keys) });
        }

        public static void UpdateFirmware()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                TabControl tab = w.Get<TabControl>("tabESA615MiniPlugIn");
                tab.SelectedTab = w.Get<TabPage>("tabUploadFW");
                // Choosing the firmware tab runs the updater and leaves the window on the
                // test-results tab, still connected and shown.
                Assert.Same(w.Get<TabPage>("tabtestresults"), tab.SelectedTab);
                Assert.True(w.Get<bool>("_boolESA615Connected"));
                Assert.True(w.Form.Visible);
            }
        }

        [Fact]
        public void FirmwareTabStartsTheUpdaterAndReconnects()
        {
            // The firmware tab here and the Ctrl+U shortcut below expect the updater to be
            // launched with different arguments.
            Assert.Contains("AnsurMLC.exe /fwuMinerva", HostRun.Run("WindowTests.UpdateFirmware", "AnsurMLC"));
        }

        public static void Shortcuts()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                TabControl tab = w.Get<TabControl>("tabESA615MiniPlugIn");
                // Ctrl+A, Ctrl+P and Ctrl+T select the sequence, job-order and results tabs in
                // turn. Ctrl+U starts the updater and keeps the instrument connected.
                Press(tab, Keys.Control | Keys.A);
                Assert.Same(w.Get<TabPage>("tabtestseq"), tab.SelectedTab);
                Press(tab, Keys.Control | Keys.P);
                Assert.Same(w.Get<TabPage>("tabJoborder"), tab.SelectedTab);
                Press(tab, Keys.Control | Keys.T);
                Assert.Same(w.Get<TabPage>("tabtestresults"), tab.SelectedTab);
                Press(tab, Keys.Control | Keys.U);
                Assert.True(w.Get<bool>("_boolESA615Connected"));
            }
        }

        [Fact]
        public void ShortcutsSwitchTabsAndStartTheUpdater()
        {
            Assert.Contains("AnsurMLC.exe /fwuProSim", HostRun.Run("WindowTests.Shortcuts", "AnsurMLC"));
        }

        [Fact]
        public void InJobOrderModeShortcutsOfAbsentTabsDoNothing()
        {
            // The test host has arguments, so the window shows the Job Order tab only.
            using (var w = new PlugInWindow(new[] { "1234567" }))
            {
                TabControl tab = w.Get<TabControl>("tabESA615MiniPlugIn");
                Press(tab, Keys.Control | Keys.R);
                // Ctrl+R leaves the Job Order tab selected and the window open.
                Assert.Same(w.Get<TabPage>("tabJoborder"), tab.SelectedTab);
                Assert.True(w.Form.Visible);
            }
        }

        [Fact]
        public void ClosingReleasesTheInstrument()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                Assert.True(w.Get<bool>("_boolESA615Connected"));
                // Closing the form disconnects the instrument and sets the device field to null.
                w.Form.Close();
                Assert.False(w.Get<bool>("_boolESA615Connected"));
                Assert.Null(w.Get<FTDIDevice>("_ftdiDevice"));
            }
        }

        [Fact]
        public void ChoosingAJobOrderFileEnablesSend()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }))
            {
                // Any text in the job-order file box enables Send; the named file is never
                // created.
                w.Get<TextBox>("txtJO1").Text = "order.mjo";
                Assert.True(w.Get<Button>("btnUploadJO").Enabled);
            }
        }
    }
}
