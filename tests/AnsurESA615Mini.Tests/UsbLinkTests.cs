/*
 * Drives the plug-in window against test instruments whose serials are passed to PlugInWindow,
 * together with an optional handler for the dialogs the window opens and file names that are
 * placed in the first instrument's folder. Each test then reads list views, controls and private
 * fields by name. The tests cover how files are sorted into lists, choosing between two
 * instruments, the message shown when no instrument is present, and the retry rules for replies
 * read through the window's FTDIDevice. Environment variables set here steer the instrument and
 * are shared by the whole process.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class UsbLinkTests
    {
        [Fact]
        public void ListsSortTheInstrumentsFilesByTypeAndRefreshPicksUpANewFile()
        {
            // Only .dta, .tem and .jbo files are listed, each type in its own list and without its
            // extension. "~res2.dta" and "notes.txt" show that a leading tilde or any other
            // extension keeps a file out.
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem", "jo1.jbo", "res1.dta", "~res2.dta", "notes.txt"))
            {
                Assert.Equal(new[] { "res1" }, w.Names("lvwtestResName"));
                Assert.Equal(new[] { "seq1" }, w.Names("lvwtestseqName"));
                Assert.Equal(new[] { "jo1" }, w.Names("lvwJOName"));

                // The upper-case ".TEM" still lands in the sequence list, so the extension match
                // ignores case. The new file appears only after the refresh link is clicked.
                File.WriteAllText(Path.Combine(w.Instruments[0], "seq2.TEM"), "x");
                w.Call("llbRefreshTS_LinkClicked", null, null);
                Assert.Equal(new[] { "seq1", "seq2" }, w.Names("lvwtestseqName"));

                // Select-all checks every row and enables the buttons that need a checked row.
                w.Get<CheckBox>("chkslaTS").Checked = true;
                Assert.True(w.Get<Button>("btndeleteTS").Enabled);
                // Play stays disabled even with every row checked.
                Assert.False(w.Get<Button>("btnplayTS").Enabled);
            }
        }

        [Fact]
        public void WithTwoInstrumentsTheChosenOneIsListedAndCancelLeavesNoneConnected()
        {
            string[] listed = null;
            // Answers the instrument chooser: it records the text of the first two rows, checks
            // the second row, invokes the form's private Connect_Click as a click would, and
            // returns true.
            Func<Form, bool> chooseSecond = f =>
            {
                ListView lv = (ListView)f.Controls.Find("lvListView", true)[0];
                listed = new[] { lv.Items[0].Text, lv.Items[1].Text };
                lv.Items[1].Checked = true;
                f.GetType().GetMethod("Connect_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                return true;
            };
            using (var w = new PlugInWindow(new[] { "1111111", "2222222" }, chooseSecond, "first.tem"))
            {
                Assert.Contains("SN# 1111111", listed[0]);
                Assert.Contains("SN# 2222222", listed[1]);
                // first.tem was placed in the first instrument's folder, so an empty sequence list
                // shows that the second instrument is the one in use.
                Assert.Empty(w.Names("lvwtestseqName"));
                Assert.Contains("2222222|U|", w.Get<string>("_strInstrumentInfo"));
            }

            Func<Form, bool> cancel = f =>
            {
                f.GetType().GetMethod("btnCancel_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                return true;
            };
            // Cancelling the chooser connects neither instrument.
            using (var w = new PlugInWindow(new[] { "1111111", "2222222" }, cancel, "first.tem"))
            {
                Assert.False(w.Get<bool>("_boolESA615Connected"));
                Assert.Empty(w.Names("lvwtestseqName"));
            }
        }

        [Fact]
        public void WithNoInstrumentTheListsSayItIsNotConnected()
        {
            using (var w = new PlugInWindow(new string[0]))
            {
                Assert.False(w.Get<bool>("_boolESA615Connected"));
                Assert.Contains("Please check ESA615 is connected", w.Get<Label>("lblconnectmsg02").Text);
            }
        }

        [Fact]
        public void RepliesAreReadAsTheProtocolSays()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                FTDIDevice device = w.Get<FTDIDevice>("_ftdiDevice");
                // A busy instrument ("!00") is asked again until it accepts.
                Environment.SetEnvironmentVariable("ESA615_SIM_BUSY", "2");
                // The variable ends at 0, so both busy replies were used up before "*" came back.
                Assert.StartsWith("*", device.SwitchRemoteContext("REMOTE", 1));
                Assert.Equal("0", Environment.GetEnvironmentVariable("ESA615_SIM_BUSY"));
                // A missing file answers "!03" to OPENFILE at once; an unknown command is sent
                // three times and its refusal returned.
                Assert.StartsWith("!03", device.SendReceiveCommand("OPENFILE=none.tem,R", 1));
                Assert.StartsWith("!01", device.SendReceiveCommand("NOSUCH", 1));
                Assert.StartsWith("*", device.SendReceiveCommand("OPENFILE=seq1.tem,R", 1));
                Assert.StartsWith("*", device.SendReceiveCommand("CLOSEFILE", 1));
                // LOCAL is sent last and its reply is not checked.
                device.SendReceiveCommand("LOCAL", 1);
            }
        }
    }
}
