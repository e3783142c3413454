/*
 * Exercises the sequence side of the plug-in window (get, delete, print, print list, browse, send,
 * play, create and modify), plus the parser and writer that move sequences between the
 * instrument's header/body text and the host's .mtt XML. Dialogs are answered by hooks handed to
 * PlugInWindow; the file-name hook fills text boxes in order and presses accept or cancel. Files
 * the program saves go under Home with a random suffix from Unique and are deleted in finally
 * blocks. Play, Create and Modify are not facts themselves: the facts run them through HostRun and
 * match the command line that comes back in its log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using CoolPrintPreview;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class SequenceTests
    {
        /// <summary>
        /// A test sequence as the instrument keeps it: header keys, then one protective earth
        /// resistance test with its high limit.
        /// </summary>
        private const string Sequence = "<HEADER>\nNAME=seq1\nSTANDARD=NFPA99\nCLASSIFICATION=I\nAPNAME=,,,,\nNUMAP=,,,,\nAPTYPE=,,,,\n<\\HEADER>\n<BODY>\n<TEST=PERE>\n0.200,-\n<\\TEST>\n<\\BODY>\n";

        /// <summary>
        /// A test sequence as the host saves it (.mtt): the ESA615 autosequence holding the same
        /// protective earth resistance test.
        /// </summary>
        private const string Mtt = "<METRONFile Type=\"Template\"><Template><TemplateData><TestElement ID=\"1\"><PlugIn Name=\"ESA615\" TestID=\"100\" />"
            + "<Info><Procedure Format=\"2\">Standard=NFPA99</Procedure></Info><PlugInData PlugIn=\"ESA615\"><TestElement ID=\"2\"><PlugIn Name=\"ESA615\" TestID=\"300\" />"
            + "<ExpectedResult><Standard><Limit Key=\"::ST\"><Value Type=\"High\">0.200</Value></Limit></Standard></ExpectedResult></TestElement></PlugInData></TestElement></TemplateData></Template></METRONFile>";

        /// <summary>The folder the program saves sequences in (HOME/Ansur/ESA615).</summary>
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Ansur/ESA615/";

        private static string Unique(string name)
        {
            // Adds six characters of a new GUID, so names saved in the shared Home folder don't
            // meet those of other tests or earlier runs.
            return name + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth first: each control comes before its children, which fixes the order NameAs
            // fills text boxes in.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        /// <summary>
        /// Answers the file-name dialog with the given names, or with Cancel when there are none.
        /// </summary>
        private static Func<Form, bool> NameAs(params string[] names)
        {
            return f =>
            {
                if (!(f is AskFileNames))
                    return false;
                int i = 0;
                foreach (Control c in All(f))
                {
                    // One name per text box in visiting order; boxes beyond the given names are
                    // left as they are.
                    if (c is TextBox && i < names.Length)
                        c.Text = names[i++];
                }
                (names.Length > 0 ? f.AcceptButton : f.CancelButton).PerformClick();
                return true;
            };
        }

        [Fact]
        public void GetSavesTheCheckedSequencesUnderTheNamesGivenAndCancelSavesNothing()
        {
            // onInstrument names the sequence on the instrument; first and second are the names it
            // is saved under on the host.
            string onInstrument = Unique("get"), first = Unique("get"), second = Unique("get");
            using (var w = new PlugInWindow(new[] { "1234567" }, NameAs(), onInstrument + ".tem", "seq2.tem"))
            {
                try
                {
                    File.WriteAllText(Path.Combine(w.Instruments[0], onInstrument + ".tem"), Sequence);
                    w.CheckAll("lvwtestseqName");
                    // The first get is cancelled, so nothing may be saved and no message shown.
                    w.Call("btngetTS_Click", null, null);
                    Assert.False(File.Exists(Home + onInstrument + ".mtt"));
                    Assert.Empty(w.Messages);

                    // The second name already ends in .mtt and is still expected as second.mtt,
                    // with no doubled extension.
                    w.OnDialog = NameAs(first, second + ".mtt");
                    w.Call("btngetTS_Click", null, null);
                    Assert.Contains("Test Sequence(s) are downloaded at the location", w.Messages[0]);
                    // The Template element's Name carries the given name with its extension.
                    Assert.Contains("<Template Name=\"" + first + ".mtt\">", File.ReadAllText(Home + first + ".mtt"));
                    Assert.Contains("<Template Name=\"" + second + ".mtt\">", File.ReadAllText(Home + second + ".mtt"));
                }
                finally
                {
                    // When a file is absent, File.Delete does nothing, so cleanup holds after a
                    // failed save.
                    File.Delete(Home + first + ".mtt");
                    File.Delete(Home + second + ".mtt");
                }
            }
        }

        [Fact]
        public void DeleteRemovesTheCheckedSequenceFromTheInstrument()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem", "seq2.tem"))
            {
                w.Get<ListView>("lvwtestseqName").Items[0].Checked = true;
                w.Call("btndeleteTS_Click", null, null);
                Assert.False(File.Exists(Path.Combine(w.Instruments[0], "seq1.tem")));
                Assert.Equal(new[] { "seq2" }, w.Names("lvwtestseqName"));
                // The first message is the confirmation question, so success is the second.
                Assert.Contains("Test Sequence(s) deleted successfully", w.Messages[1]);
            }
        }

        /// <summary>
        /// Checks every sequence, runs the print handler and returns what read took from the
        /// window while the preview was shown (the first file holds the sequence above, the others
        /// the same with the custom standard).
        /// </summary>
        private static string Print(string handler, Func<PlugInWindow, string> read, params string[] files)
        {
            PlugInWindow w = null;
            string printed = null;
            Func<Form, bool> preview = f =>
            {
                if (!(f is CoolPrintPreviewDialog))
                    return false;
                // The window is read while the preview is open, before Close, since state set for
                // printing may not outlive it.
                printed = read(w);
                f.Close();
                return true;
            };
            using (w = new PlugInWindow(new[] { "1234567" }, preview, files))
            {
                for (int i = 0; i < files.Length; i++)
                    File.WriteAllText(Path.Combine(w.Instruments[0], files[i]), i == 0 ? Sequence : Sequence.Replace("NFPA99", "CUSTOM"));
                w.CheckAll("lvwtestseqName");
                w.Call(handler, null, null);
            }
            return printed;
        }

        [Fact]
        public void PrintPreviewsEachCheckedSequence()
        {
            // The contents are joined on '|' and split again, which assumes no '|' inside a
            // printed file.
            string[] printed = Print("btnprintTS_Click", w => string.Join("|", w.Get<string[]>("_strFilesToPrint").Select(File.ReadAllText)), "seq1.tem", "seq2.tem").Split('|');
            Assert.Contains("Standard :,,NFPA99", printed[0]);
            // PERE is printed by its full name, with the limit line "0.200,-" after six commas.
            Assert.Contains("\r\nProtective Earth Resistance,,,,,,0.200,-,", printed[0]);
            // Each sequence has its own file, though both come within the same second.
            Assert.Contains("Standard :,,CUSTOM", printed[1]);
        }

        [Fact]
        public void PrintListPreviewsTheSequenceNames()
        {
            string printed = Print("btnPLTS_Click", w => w.Get<string>("_strPrintFileName"), "seq1.tem", "seq2.tem");
            // Names are printed without .tem and numbered from 1.
            Assert.Contains("Test Sequences in ESA615\r\n\r\n1.  seq1\r\n2.  seq2\r\n", printed);
        }

        [Fact]
        public void BrowseSetsTheStandardAndSendPutsTheSequenceOnTheInstrumentAskingBeforeReplacing()
        {
            string name = Unique("send");
            string other = Unique("send");
            // Written straight into Home, because the open dialog is answered with the bare file
            // name.
            File.WriteAllText(Home + name + ".mtt", Mtt);
            using (var w = new PlugInWindow(new[] { "1234567" }, PlugInWindow.OpenFile(name + ".mtt")))
            {
                try
                {
                    w.Call("btnBrowseTS_Click", null, null);
                    Assert.Equal("NFPA99", w.Get<ComboBox>("cboSeqStandard").Text);
                    Assert.EndsWith(name + ".mtt", w.Get<TextBox>("txtTS").Text);

                    w.Call("btnuploadTS_Click", null, null);
                    string sent = File.ReadAllText(Path.Combine(w.Instruments[0], name + ".tem"));
                    // The name comes from the .mtt file name, and STANDARD=CUSTOM is expected even
                    // though the combo shows NFPA99.
                    Assert.StartsWith("<HEADER>\nNAME=" + name + "\nSTANDARD=CUSTOM\n", sent);
                    // With no speed or mode chosen, NORMAL and AUTO are expected.
                    Assert.Contains("\nTSPEED=NORMAL\nTMODE=AUTO\n", sent);
                    Assert.Contains("\n<TEST=PERE>\n0.200,-\n<\\TEST>\n", sent);
                    Assert.Equal(new[] { name }, w.Names("lvwtestseqName"));
                    Assert.Contains("Test Sequence(s) sent successfully to ESA615", w.Messages[0]);

                    w.Call("btnuploadTS_Click", null, null);
                    Assert.Equal(name + ".tem already exists. Would you like to replace the existing file?", w.Messages[1]);
                    Assert.Contains("sent successfully", w.Messages[2]);
                    // After the confirmed replace, the file must match the first send exactly.
                    Assert.Equal(sent, File.ReadAllText(Path.Combine(w.Instruments[0], name + ".tem")));

                    // Two picked at once: both are sent, and the standard comes from the first.
                    File.WriteAllText(Home + other + ".mtt", Mtt.Replace("NFPA99", "AS/NZS 3551"));
                    // other is picked first, so its standard is the one expected in the combo.
                    w.OnDialog = PlugInWindow.OpenFile("\"" + other + ".mtt\" \"" + name + ".mtt\"");
                    w.Call("btnBrowseTS_Click", null, null);
                    Assert.EndsWith(other + ".mtt;" + name + ".mtt", w.Get<TextBox>("txtTS").Text);
                    Assert.Equal("AS/NZS 3551", w.Get<ComboBox>("cboSeqStandard").Text);
                    w.Call("btnuploadTS_Click", null, null);
                    // Only name is already on the instrument, so just one replace question comes,
                    // followed by success.
                    Assert.Equal(name + ".tem already exists. Would you like to replace the existing file?", w.Messages[3]);
                    Assert.Contains("sent successfully", w.Messages[4]);
                    Assert.True(File.Exists(Path.Combine(w.Instruments[0], other + ".tem")));
                }
                finally
                {
                    File.Delete(Home + name + ".mtt");
                    File.Delete(Home + other + ".mtt");
                }
            }
        }

        [Fact]
        public void SendRefusesANameOverFiftyCharacters()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }))
            {
                // Fifty-one characters, one over the limit.
                w.Get<TextBox>("txtTS").Text = Home + new string('a', 51) + ".mtt";
                w.Call("btnuploadTS_Click", null, null);
                Assert.StartsWith("File name exceeded 50 characters.", w.Messages[0]);
                // The refusal must be the only message and must leave the instrument folder empty,
                // so it comes before anything is sent.
                Assert.Single(w.Messages);
                Assert.Empty(Directory.GetFiles(w.Instruments[0]));
            }
        }

        public static void Play()
        {
            string name = Unique("play");
            // Runs inside the process HostRun starts, not as a fact on its own.
            using (var w = new PlugInWindow(new[] { "1234567" }, null, name + ".tem", "seq2.tem"))
            {
                w.CheckAll("lvwtestseqName");
                w.Call("btnplayTS_Click", null, null);
                Assert.Equal("More than one Test Sequence cannot execute", w.Messages[0]);

                // With one checked, play goes ahead and adds no message.
                w.Get<ListView>("lvwtestseqName").Items[1].Checked = false;
                w.Call("btnplayTS_Click", null, null);
                Assert.Single(w.Messages);
                Assert.True(w.Form.Visible);
                // The link was given back and taken again.
                Assert.True((bool)w.Call("RemoteON"));
                w.Call("RemoteOFF");
            }
        }

        [Fact]
        public void PlaySavesTheSequenceAndRunsItInTheHost()
        {
            string log = HostRun.Run("SequenceTests.Play", "Ansur");
            // Expects one log line: the host with the plug-in switch, /r, a path under Home made
            // of the play name, six number groups and .mtt, then /h.
            Match m = Regex.Match(log, @"^Ansur\.exe /\$ESA615:AVPI-200,500 /r (" + Home + @"play\w{6}_\d\d_\d\d_\d{4}_\d\d_\d\d_\d\d\.mtt) /h\s*$");
            Assert.True(m.Success, log);
            // The file the host was told to run must already be a saved template.
            Assert.Contains("<METRONFile Type=\"Template\"", File.ReadAllText(m.Groups[1].Value));
            File.Delete(m.Groups[1].Value);
        }

        public static void Create()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                w.Call("btncreateTS_Click", null, null);
                Assert.Empty(w.Messages);
            }
        }

        public static void CreateWithoutTheFullPlugIn()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "seq1.tem"))
            {
                w.Call("btncreateTS_Click", null, null);
                Assert.Equal(new[] { "ESA615 Plug-In not found, please install and try again." }, w.Messages);
            }
        }

        [Fact]
        public void CreateStartsTheHostWithTheESA615PlugInOnlyWhenItIsInstalled()
        {
            // Without /r or /e, create only starts the host with the plug-in switch.
            Assert.Equal("Ansur.exe /$ESA615:AVPI-200,500", HostRun.Run("SequenceTests.Create", "Ansur").Trim());

            string plugIn = Path.Combine(HostRun.RunFolder, "Ansur", "Plugins", "ESA615");
            // Directory.Delete without recursion needs the plug-in folder empty; finally makes it
            // again so later runs find it.
            Directory.Delete(plugIn);
            try
            {
                // An empty log means the host was never started; the missing-plug-in message is
                // checked inside the child run.
                Assert.Empty(HostRun.Run("SequenceTests.CreateWithoutTheFullPlugIn", "Ansur"));
            }
            finally
            {
                Directory.CreateDirectory(plugIn);
            }
        }

        public static void Modify()
        {
            // The name comes through the environment because Modify runs in a separate process.
            string name = Environment.GetEnvironmentVariable("ESA615_TEST_NAME");
            using (var w = new PlugInWindow(new[] { "1234567" }, NameAs(name), "seq1.tem"))
            {
                w.CheckAll("lvwtestseqName");
                w.Call("btnmodifyTS_Click", null, null);
                Assert.EndsWith(name + ".mtt", w.Get<TextBox>("txtTS").Text);
                Assert.True(w.Get<Button>("btnuploadTS").Enabled);
            }
        }

        [Fact]
        public void ModifySavesTheSequenceAndOpensItInTheHostForSending()
        {
            string name = Unique("modify");
            // The variable is cleared in finally so other runs don't inherit the name.
            Environment.SetEnvironmentVariable("ESA615_TEST_NAME", name);
            try
            {
                // The path follows /e directly, with no space between them.
                Assert.Equal("Ansur.exe /$ESA615:AVPI-200,500 /e" + Home + name + ".mtt", HostRun.Run("SequenceTests.Modify", "Ansur").Trim());
            }
            finally
            {
                File.Delete(Home + name + ".mtt");
                Environment.SetEnvironmentVariable("ESA615_TEST_NAME", null);
            }
        }

        [Fact]
        public void DownloadedSequenceParsesIntoHeaderKeysAndNumberedTests()
        {
            InstrumentTemplateData itd = new InstrumentTemplateData(Sequence);
            // Six header keys: NAME, STANDARD, CLASSIFICATION, APNAME, NUMAP and APTYPE.
            Assert.Equal(6, itd.Count(true));
            Assert.Equal("NFPA99", itd.Item(true, "STANDARD"));
            Assert.Equal(",,,,", itd.Item(true, "APTYPE"));
            // A key absent from the header reads as an empty string.
            Assert.Equal(string.Empty, itd.Item(true, "TMODE"));
            Assert.Equal(1, itd.Count(false));
            // Tests are keyed by their number as a string, starting at "1".
            Hashtable test = (Hashtable)itd.Item(false, "1");
            // Entries 1 to 3 of a test are the tag, the test code and its limit line.
            Assert.Equal(new object[] { "TEST", "PERE", "0.200,-" }, new[] { test[1], test[2], test[3] });
        }

        [Fact]
        public void MapPolarityIsReadBesideTheMultiResultOption()
        {
            string file = Path.Combine(Path.GetTempPath(), Unique("map") + ".mtt");
            File.WriteAllText(file, "<METRONFile Type=\"Template\"><Template><TemplateData><TestElement ID=\"1\"><PlugIn Name=\"ESA615\" TestID=\"100\" />"
                + "<PlugInData PlugIn=\"ESA615\"><ModuleOptions><PlugInData PlugIn=\"ESA615\"><ModuleSetup><Module Class=\"2\" Leads=\"1\"><Name>ECG</Name></Module></ModuleSetup></PlugInData></ModuleOptions></PlugInData>"
                + "<TestElement ID=\"2\"><PlugIn Name=\"ESA615\" TestID=\"1200\" /><PlugInData PlugIn=\"ESA615\"><TestOptions PLConfiguration=\"1\" MAPPolarity=\"1\"><Run /></TestOptions></PlugInData>"
                + "<TestElement ID=\"3\"><PlugIn Name=\"ESA615\" TestID=\"1210\" /><ExpectedResult><Standard><Limit Key=\"::BF\"><Value Type=\"High\">50</Value></Limit></Standard></ExpectedResult></TestElement>"
                + "</TestElement></TestElement></TemplateData></Template></METRONFile>");
            ReaderXMLData reader = new ReaderXMLData(0);
            reader.Standard = "IEC60601-1-3rd Ed";
            CustomHashTable rows = reader.ReadFile(file);
            File.Delete(file);
            List<string> lines = new List<string>();
            for (int i = 0; i < rows.Count; i++)
                lines.Add((string)rows[i]);
            // The MAPPolarity option beside the run options is expected to give ALL, where the
            // reader test without it expects WORST/LAST.
            Assert.Contains("MULTIRESSTORE=ALL", lines);
            Assert.Contains("<TESTAP=LMAP-OPEN-PNECNC-MAPR>", lines);
        }

        [Fact]
        public void MttOfADownloadedSequenceIsANamedTemplateWithItsStandardAndTests()
        {
            // Built with a backslash, so the name check below swaps the separators first.
            string file = Path.GetTempPath() + @"\" + Unique("seq") + ".mtt";
            new XMLData(1).SaveToAnsurFile(new InstrumentTemplateData(Sequence), file, false);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            File.Delete(file);
            Assert.Equal("Template", doc.DocumentElement.GetAttribute("Type"));
            // Swapping '\' for '/' lets GetFileName find the name whichever separator the platform
            // uses.
            Assert.Equal(Path.GetFileName(file.Replace('\\', '/')), doc.SelectSingleNode("METRONFile/Template/@Name").Value);
            XmlNode autosequence = doc.SelectSingleNode("METRONFile/Template/TemplateData/TestElement");
            Assert.Equal("100", autosequence.SelectSingleNode("PlugIn/@TestID").Value);
            Assert.Equal("Standard=NFPA99", autosequence.SelectSingleNode("Info/Procedure").InnerText);
            // Searched at any depth, since the test sits under the autosequence's plug-in data.
            XmlNode pere = autosequence.SelectSingleNode(".//TestElement[PlugIn/@TestID='300']");
            Assert.Equal("Protective Earth Resistance", pere.SelectSingleNode("Info/Name").InnerText);
            Assert.Equal("0.200", pere.SelectSingleNode(".//Value[@Type='High']").InnerText);
        }
    }
}
