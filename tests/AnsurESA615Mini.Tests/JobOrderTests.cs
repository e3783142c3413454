/*
 * Drives the job-order side of the plug-in window through its private click and print handlers,
 * and checks the job-order reader and the applied-part name conversion directly. PlugInWindow
 * supplies the instrument folders, the captured messages and the hooks that answer dialogs. Print
 * tests catch the preview dialog when it shows and close it. They then run the document's
 * BeginPrint, PrintPage and EndPrint handlers themselves on a fixed page, so page counts and the
 * lines read can be compared. Upload tests build a temporary folder of .mtt and .mjo XML files and
 * read back the .jbo text that lands in the instrument folder. Messages are checked by index, so
 * each step counts on how many messages the earlier steps added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoolPrintPreview;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    public class JobOrderTests
    {
        // The smallest template the reader takes: the ESA615 Autosequence element (its procedure
        // names the standard, its module setup one BF applied part) holding one mains-voltage test.
        private const string Template = @"<?xml version=""1.0"" encoding=""utf-8""?>
<METRONFile Type=""Template"" Version=""2.0.1"">
  <Template Name=""seq.mtt"">
    <TemplateData>
      <TestElement ID=""1"">
        <PlugIn Name=""ESA615"" TestID=""100"" />
        <Info><Type>Autosequence</Type><Name>Autosequence</Name><Procedure Format=""2"">Standard=AAMI/ANSI ES-1:1993</Procedure></Info>
        <PlugInData PlugIn=""ESA615""><ModuleOptions><PlugInData PlugIn=""ESA615""><ModuleSetup>
          <Module Class=""2"" Leads=""1""><Name>ECG</Name></Module>
        </ModuleSetup></PlugInData></ModuleOptions></PlugInData>
        <TestElement ID=""2"">
          <PlugIn Name=""ESA615"" TestID=""210"" />
          <ExpectedResult><Standard><Limit Key=""V""><Value Type=""High"">250</Value><Value Type=""Low"">200</Value></Limit></Standard></ExpectedResult>
        </TestElement>
      </TestElement>
    </TemplateData>
  </Template>
</METRONFile>";

        /// <summary>
        /// Private instance members, which the conversion test needs to reach MainScreen's private
        /// methods by reflection.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The five DUT items reappear as the DUTEQUIPNUM, DUTSN, DUTMANF, DUTMODEL and DUTLOC
        /// header lines the tests expect. OutputDir is not what they expect in JOBORDERPATH, which
        /// they expect to be the job order's own folder.
        /// </summary>
        private static string JobOrder(string template)
        {
            return @"<?xml version=""1.0"" encoding=""utf-8""?>
<METRONFile Type=""JobOrder"" Version=""2.0.1"">
  <Setup Template=""" + template + @""">
    <OutputDir>C:\Results</OutputDir>
    <DUT><Item Name=""Appliance code"">EQ-7</Item><Item Name=""Serial Number"">SN-1</Item><Item Name=""Manufacturer"">Acme</Item><Item Name=""Model"">P1</Item><Item Name=""Location"">Ward 3</Item></DUT>
  </Setup>
</METRONFile>";
        }

        /// <summary>
        /// A folder on the PC with seq.mtt, Pump.mjo and Held.mjo using it, and Lost.mjo naming a
        /// template that is not there.
        /// </summary>
        private static string JobFolder()
        {
            // Every call gets a new folder named by six GUID characters, so a test can add files
            // to it without touching another test's files.
            string strFolder = Path.Combine(Path.GetTempPath(), "esa615-tests", Guid.NewGuid().ToString("N").Substring(0, 6), "jobs");
            Directory.CreateDirectory(strFolder);
            File.WriteAllText(Path.Combine(strFolder, "seq.mtt"), Template);
            File.WriteAllText(Path.Combine(strFolder, "Pump.mjo"), JobOrder("seq.mtt"));
            File.WriteAllText(Path.Combine(strFolder, "Held.mjo"), JobOrder("seq.mtt"));
            // gone.mtt is never written, so this job order drives the missing-template paths.
            File.WriteAllText(Path.Combine(strFolder, "Lost.mjo"), JobOrder("gone.mtt"));
            return strFolder;
        }

        private static PrintPageEventArgs Page()
        {
            // Each call gives a blank letter-size canvas with 100-pixel margins. The handler's
            // HasMorePages answer is read back from the object returned here.
            return new PrintPageEventArgs(Graphics.FromImage(new Bitmap(850, 1100)), new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
        }

        /// <summary>Hands PrintPage the lines of another reader and keeps those it read.</summary>
        private class LineLog : StringReader
        {
            private readonly TextReader _inner;
            public readonly List<string> Lines = new List<string>();

            /// <summary>
            /// The base reader is built over an empty string and only ReadLine is overridden. The
            /// handler must therefore read through ReadLine for its lines to be logged; any other
            /// read method sees the empty base text.
            /// </summary>
            public LineLog(TextReader inner) : base(string.Empty)
            {
                _inner = inner;
            }

            public override string ReadLine()
            {
                string line = _inner.ReadLine();
                // The null that marks the end of the text is not logged.
                if (line != null)
                    Lines.Add(line);
                return line;
            }
        }

        [Fact]
        public void DeleteRemovesTheCheckedJobOrdersAndReportsARefusedOne()
        {
            // Three job orders on one instrument: jo1 is deleted normally, and jo3 is taken off
            // the instrument beforehand so that its delete fails.
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "jo1.jbo", "jo2.jbo", "jo3.jbo"))
            {
                w.Call("btnDeleteJO_Click", null, null);
                // With nothing checked, the handler refuses before asking anything.
                Assert.Equal("No Job Order(s) are available to delete", w.Messages[0]);

                w.Get<ListView>("lvwJOName").Items[0].Checked = true;
                w.Call("btnDeleteJO_Click", null, null);
                Assert.Equal(new[] { "Are you sure, you want to delete the selected Job Order(s) from ESA615?", "Job Order(s) deleted successfully" }, w.Messages.GetRange(1, 2));
                Assert.False(File.Exists(Path.Combine(w.Instruments[0], "jo1.jbo")));
                // The list shows names without the .jbo extension.
                Assert.Equal(new[] { "jo2", "jo3" }, w.Names("lvwJOName"));

                // jo3 goes from the instrument behind the program's back, so its DELFILE is refused.
                File.Delete(Path.Combine(w.Instruments[0], "jo3.jbo"));
                w.Get<ListView>("lvwJOName").Items[1].Checked = true;
                w.Call("btnDeleteJO_Click", null, null);
                // Index 3 holds the confirmation question of this third click, so the failure is
                // the fifth message.
                Assert.Equal("Failed to delete the Job Order(s) jo3", w.Messages[4]);
                // jo3 still leaves the list after its failed delete, so the list follows what the
                // instrument holds.
                Assert.Equal(new[] { "jo2" }, w.Names("lvwJOName"));
            }
        }

        [Fact]
        public void PrintShowsTheSetupAndDutFieldsOfEachCheckedJobOrderOnItsOwnPage()
        {
            string[] texts = null;
            int pages = 0;
            PlugInWindow w = null;
            // With no printer installed the preview's own rendering stops at once, so the pages
            // are drawn here, below the dialog, as it would draw them.
            Func<Form, bool> preview = f =>
            {
                // Any other form is left to the window by returning false.
                if (!(f is CoolPrintPreviewDialog))
                    return false;
                f.Close();
                // The hook can see the same open dialog again, so the pages are drawn only the
                // first time.
                if (texts != null)   // still open on a later tick
                    return true;
                // A copy is kept because the window is expected to set this field to null once
                // printing ends, as the last assertion checks.
                texts = (string[])w.Get<string[]>("_strFilesToPrint").Clone();
                PrintPageEventArgs e;
                do
                {
                    e = Page();
                    w.Call("prnDoc_PrintPage", null, e);
                    pages++;
                } while (e.HasMorePages && pages < 10);
                return true;
            };
            using (w = new PlugInWindow(new[] { "1234567" }, preview, "jo1.jbo", "jo2.jbo"))
            {
                // Only jo1 gets a full header. The expected Template seq.mtt and Result File
                // seq.mtr both come from NAME=seq.
                File.WriteAllText(Path.Combine(w.Instruments[0], "jo1.jbo"), "<HEADER>\nNAME=seq\nJOBORDERPATH=C:\\Jobs\nDUTEQUIPNUM=EQ-7\nDUTSN=SN-1\nDUTMANF=Acme\nDUTMODEL=P1\nDUTLOC=Ward 3\n<\\HEADER>\n<BODY>\n<\\BODY>\n");
                w.CheckAll("lvwJOName");
                w.Call("btnPrintJO_Click", null, null);

                // One page per checked job order: two checked, two pages.
                Assert.Equal(2, pages);
                Assert.Equal(2, texts.Length);
                foreach (string field in new[] { ",Output Dir:,,C:\\Jobs", ",Template:,,seq.mtt", ",Result File:,,seq.mtr", ",Equipment Number:,,EQ-7", ",Serial Number:,,SN-1", ",Manufacturer:,,Acme", ",Model:,,P1", ",Location:,,Ward 3" })
                    Assert.Contains(field + "\r\n", texts[0]);
                // jo2 keeps the content the window was built with, so only its date line is
                // checked; that line follows today's date.
                Assert.Contains(",Date:,," + DateTime.Today.ToShortDateString(), texts[1]);
                Assert.Null(w.Get<string[]>("_strFilesToPrint"));
            }
        }

        /// <summary>
        /// Runs one print pass as a print controller runs it: BeginPrint, the pages, EndPrint.
        /// Returns the page count; the lines read of a single text are added to lines.
        /// </summary>
        private static int Pass(PlugInWindow w, List<string> lines)
        {
            PrintDocument doc = w.Get<PrintDocument>("prnDoc");
            // BeginPrint comes first because it sets _srStringFileReader, which the log then
            // wraps.
            w.Call("prnDoc_BeginPrint", doc, new PrintEventArgs());
            LineLog log = new LineLog(w.Get<StringReader>("_srStringFileReader"));
            // From here the page handler reads through the log, so every line it takes is
            // recorded.
            w.Set("_srStringFileReader", log);
            int pages = 0;
            PrintPageEventArgs e;
            do
            {
                e = Page();
                w.Call("prnDoc_PrintPage", doc, e);
            } while (++pages < 10 && e.HasMorePages);
            // EndPrint closes the pass as a print controller would, so the next pass's BeginPrint
            // sees the state EndPrint leaves.
            w.Call("prnDoc_EndPrint", doc, new PrintEventArgs());
            lines.AddRange(log.Lines);
            return pages;
        }

        /// <summary>
        /// Runs the passes of the preview once it shows, the preview's and then the printer's,
        /// keeping their page counts and the lines they read.
        /// </summary>
        private static Func<Form, bool> TwoPasses(Func<PlugInWindow> w, List<int> pages, List<string> lines)
        {
            // Remembers the dialog already handled, since the hook is handed the same open dialog
            // again on later ticks.
            Form shown = null;
            return f =>
            {
                if (!(f is CoolPrintPreviewDialog))
                    return false;
                f.Close();
                if (f == shown)   // still open on a later tick
                    return true;
                shown = f;
                // Two passes, the preview's and then the printer's, each starting from its own
                // BeginPrint. If the handlers kept a position across passes, the second count
                // would differ.
                pages.Add(Pass(w(), lines));
                pages.Add(Pass(w(), lines));
                return true;
            };
        }

        [Fact]
        public void PrintListShowsTheDatedNumberedListOfJobOrders()
        {
            var pages = new List<int>();
            var lines = new List<string>();
            PlugInWindow w = null;
            // w is read through the lambda only when the dialog shows, after the using statement
            // has assigned it.
            using (w = new PlugInWindow(new[] { "1234567" }, TwoPasses(() => w, pages, lines), "jo1.jbo", "jo2.jbo"))
            {
                w.Call("btnPLJO_Click", null, null);
                // Each name is numbered as in "1.  jo1": the number, a dot, two spaces and the
                // name without extension. The date line opens with seven commas.
                string[] list = { ",,,,,,,Date:" + DateTime.Today.ToShortDateString(), "Job Orders in ESA615", "", "1.  jo1", "2.  jo2" };
                // One page per pass, and the second pass reads the same five lines as the first,
                // so it starts again from the top.
                Assert.Equal(new[] { 1, 1 }, pages);
                Assert.Equal(list.Concat(list), lines);
            }
        }

        [Fact]
        public void EachPrintPassStartsAfreshSoLongListsAndAJobOrderPrintAfterThemPrintWhole()
        {
            var files = new List<string> { "jo1.jbo", "jo2.jbo", "jo3.jbo" };
            // 130 sequences and 130 results beside three job orders make each list long enough to
            // need three pages.
            for (int i = 0; i < 130; i++)
            {
                files.Add("s" + i.ToString("000") + ".tem");
                files.Add("r" + i.ToString("000") + ".dta");
            }
            var pages = new List<int>();
            var lines = new List<string>();
            PlugInWindow w = null;
            using (w = new PlugInWindow(new[] { "1234567" }, TwoPasses(() => w, pages, lines), files.ToArray()))
            {
                w.Call("btnPLTS_Click", null, null);
                w.Call("btnPLTR_Click", null, null);
                w.CheckAll("lvwJOName");
                w.Call("btnPrintJO_Click", null, null);

                // Three pages of sequence names, three of result names, a page per job order;
                // each pass of the sequence list reads every name once.
                Assert.Equal(new[] { 3, 3, 3, 3, 3, 3 }, pages);
                // i = 0 gives "1.  s000", and i = 129 gives "130.  s129".
                var names = Enumerable.Range(0, 130).Select(i => (i + 1) + ".  s" + i.ToString("000"));
                // Only sequence-name lines are compared. Both passes must give all 130 names once
                // each, in order, so neither pass ends early or resumes where the last one
                // stopped.
                Assert.Equal(names.Concat(names), lines.Where(l => l.Contains(".  s")));
            }
        }

        [Fact]
        public void BrowsedJobOrderIsSentWithItsTemplateAndReplacedOnlyAfterAsking()
        {
            string strJobs = JobFolder();
            // The open dialog is answered with Pump.mjo from the job folder.
            using (var w = new PlugInWindow(new[] { "1234567" }, PlugInWindow.OpenFile(Path.Combine(strJobs, "Pump.mjo"))))
            {
                w.Call("btnBrowseJO_Click", null, null);
                Assert.Equal(strJobs + "\\Pump.mjo", w.Get<TextBox>("txtJO1").Text);
                // The standard comes from the Procedure line of Pump.mjo's template, seq.mtt.
                Assert.Equal("AAMI/ANSI ES-1:1993", w.Get<ComboBox>("cboJobStandard").Text);

                // Both radio buttons are set, so the header is expected to carry rapid speed and
                // step-by-step mode.
                w.Get<RadioButton>("rdoJboStep").Checked = true;
                w.Get<RadioButton>("rdoJboRapid").Checked = true;
                w.Call("btnUploadJO_Click", null, null);
                Assert.Equal(new[] { "Job Order(s) sent successfully to ESA615" }, w.Messages);
                // The name is lowercased on the instrument: Pump.mjo becomes pump.jbo.
                string strSent = Path.Combine(w.Instruments[0], "pump.jbo");
                string[] sent = File.ReadAllLines(strSent);
                // The header is expected to say STANDARD=CUSTOM even though the combo shows the
                // AAMI standard.
                Assert.Equal(new[] { "<HEADER>", "NAME=seq", "STANDARD=CUSTOM" }, new[] { sent[0], sent[1], sent[2] });
                // The template's BF applied part is expected as the AAMI name Isol, and LOADAAMI
                // is expected in place of the LOAD601 prompt the IEC reader test expects.
                foreach (string line in new[] { "APTYPE=Isol,,,,", "TSPEED=RAPID", "TMODE=STEP BY STEP", "MULTIENCLTEST=YES", "DUTSN=SN-1", "JOBORDERPATH=" + strJobs, "<\\HEADER>", "<BODY>", "<TEST=LOADAAMI>", "<TEST=VOLTSLN>", "250,200" })
                    Assert.Contains(line, sent);
                Assert.Equal("<\\BODY>", sent[sent.Length - 1]);
                Assert.Equal(new[] { "pump" }, w.Names("lvwJOName"));

                // Sent again, it asks first; Yes sends it anew in place of the old one.
                File.AppendAllText(strSent, "mark\n");
                w.Call("btnUploadJO_Click", null, null);
                Assert.Equal(new[] { "pump.jbo already exists. Would you like to replace the existing file?", "Job Order(s) sent successfully to ESA615" }, w.Messages.GetRange(1, 2));
                Assert.Equal(sent, File.ReadAllLines(strSent));

                w.Get<TextBox>("txtJO1").Text = strJobs + "\\Lost.mjo";
                w.Call("btnUploadJO_Click", null, null);
                // The message names the folder that was searched, which is the job order's own
                // folder.
                Assert.Equal("Template does not exist in " + strJobs, w.Messages[3]);

                // The instrument can't write held.jbo (a folder of that name is in the way).
                Directory.CreateDirectory(Path.Combine(w.Instruments[0], "held.jbo"));
                w.Get<TextBox>("txtJO1").Text = strJobs + "\\Held.mjo";
                w.Call("btnUploadJO_Click", null, null);
                // When the file can't be written, the message starts with the instrument file
                // name.
                Assert.Equal("held.jbo,Failed to send Job Order to ESA615", w.Messages[4]);

                // The instrument stops taking the lines of cut.jbo (the file turns into a folder
                // once opened): the send fails.
                File.Copy(Path.Combine(strJobs, "Pump.mjo"), Path.Combine(strJobs, "Cut.mjo"));
                string strCut = Path.Combine(w.Instruments[0], "cut.jbo");
                // Polls every millisecond until the .jbo path is a folder, so Join returns only
                // after the swap has happened during the send.
                System.Threading.Thread swap = new System.Threading.Thread(() =>
                {
                    // The instrument may write the file again between the two steps: then the
                    // swap is tried anew.
                    while (!Directory.Exists(strCut))
                    {
                        try
                        {
                            if (File.Exists(strCut))
                            {
                                File.Delete(strCut);
                                Directory.CreateDirectory(strCut);
                            }
                        }
                        catch (IOException)
                        {
                        }
                        System.Threading.Thread.Sleep(1);
                    }
                });
                swap.Start();
                w.Get<TextBox>("txtJO1").Text = strJobs + "\\Cut.mjo";
                w.Call("btnUploadJO_Click", null, null);
                swap.Join();
                // Unlike the blocked-name case, this failure message carries no file name.
                Assert.Equal("Failed to send Job Order to ESA615", w.Messages[5]);

                // Two picked at once: both are sent, and the standard comes from the first one's
                // template.
                File.WriteAllText(Path.Combine(strJobs, "nfpa.mtt"), Template.Replace("AAMI/ANSI ES-1:1993", "NFPA99"));
                File.WriteAllText(Path.Combine(strJobs, "Icu.mjo"), JobOrder("nfpa.mtt"));
                File.Copy(Path.Combine(strJobs, "Pump.mjo"), Path.Combine(strJobs, "Ortho.mjo"));
                // Two quoted paths in one answer, as a multi-select open dialog returns them.
                w.OnDialog = PlugInWindow.OpenFile("\"" + Path.Combine(strJobs, "Icu.mjo") + "\" \"" + Path.Combine(strJobs, "Ortho.mjo") + "\"");
                w.Call("btnBrowseJO_Click", null, null);
                // Only the first name keeps its folder, and the second follows after a ';'.
                Assert.Equal(strJobs + "\\Icu.mjo;Ortho.mjo", w.Get<TextBox>("txtJO1").Text);
                // NFPA99 comes from Icu.mjo, whose template is nfpa.mtt, because Icu is the first
                // pick.
                Assert.Equal("NFPA99", w.Get<ComboBox>("cboJobStandard").Text);
                w.Call("btnUploadJO_Click", null, null);
                Assert.Equal("Job Order(s) sent successfully to ESA615", w.Messages[6]);
                // Ortho.mjo uses seq.mtt, so both templates are found in the same folder.
                Assert.True(File.Exists(Path.Combine(w.Instruments[0], "icu.jbo")) && File.Exists(Path.Combine(w.Instruments[0], "ortho.jbo")));
            }
        }

        [Fact]
        public void ReaderBuildsTheJobOrderHeaderAndBodyLines()
        {
            string strJobs = JobFolder();
            ReaderXMLData reader = new ReaderXMLData(1);
            // With an IEC standard the applied part stays BF and the body opens with the LOAD601
            // and GFI10 prompts.
            reader.Standard = "IEC60601-1-3rd Ed";
            reader.JOTemplateFilePath = strJobs;
            CustomHashTable rows = reader.ReadFile(strJobs + "\\Pump.mjo");
            List<string> lines = new List<string>();
            for (int i = 0; i < rows.Count; i++)
                lines.Add((string)rows[i]);

            Assert.True(reader.IsJOTemplateExists);
            // The limit line "250,200" gives the template's High value first, then Low.
            Assert.Equal(new[] { "<HEADER>", "NAME=seq", "STANDARD=IEC60601-1-3rd Ed", "CLASSIFICATION=I", "APNAME=ECG,,,,", "NUMAP=1,,,,", "APTYPE=BF,,,,",
                "PAUSEAFTERON=NO", "PAUSEBEFOREOFF=NO", "PONDELAY=2", "POFFDELAY=0", "TSPEED=", "TMODE=", "HALTONFAIL=NO", "MULTIPETEST=NO", "MULTIENCLTEST=",
                "INCLUDETIME=YES", "MULTIRESSTORE=WORST/LAST", "INSVOLTAGE=500V", "REVERSEPOL=YES",
                "DUTEQUIPNUM=EQ-7", "DUTSN=SN-1", "DUTMANF=Acme", "DUTMODEL=P1", "DUTLOC=Ward 3", "OTHER=", "JOBORDERPATH=" + strJobs, "<\\HEADER>",
                "<BODY>", "<TEST=LOAD601>", "I,-", "<\\TEST>", "<TEST=GFI10>", "I,-", "<\\TEST>", "<TEST=VOLTSLN>", "250,200", "<\\TEST>" }, lines.GetRange(0, 38));
            // The body is expected to end with the power-off prompt just before the closing tag.
            Assert.Equal(new[] { "<TEST=PWR-OFF-MSGE>", "I,-", "<\\TEST>", "<\\BODY>" }, lines.GetRange(lines.Count - 4, 4));
            // The template's own read adds no closing prompts of its own.
            Assert.Single(lines, line => line == "<TEST=PWR-OFF-MSGE>");

            // A job order whose template is missing is flagged, and its body has no tests.
            reader = new ReaderXMLData(1);
            reader.JOTemplateFilePath = strJobs;
            rows = reader.ReadFile(strJobs + "\\Lost.mjo");
            Assert.False(reader.IsJOTemplateExists);
            // Row 1, right after "<HEADER>", carries the template's name without extension even
            // though the file is missing.
            Assert.Equal("NAME=gone", rows[1]);
            Assert.True(reader.IsElementBodyNotExists);
        }

        [Fact]
        public void AppliedPartNamesConvertBetweenIecAndAami()
        {
            using (MainScreen form = new MainScreen())
            {
                // Reflection reaches the private conversions on a form that is created but never
                // shown.
                Func<string, string, string> convert = (method, types) => (string)typeof(MainScreen).GetMethod(method, Members).Invoke(form, new object[] { types });
                // B becomes Non Isol, and both BF and CF become Isol; empty slots between commas
                // are kept.
                Assert.Equal("Non Isol,Isol,Isol,,", convert("ReplaceIECToAAMIApType", "B,BF,CF,,"));
                // Isol maps back to CF, so a BF part sent through AAMI returns as CF, not BF.
                Assert.Equal("B,CF,,,", convert("ReplaceAAMIToIECApType", "Non Isol,Isol,,,"));
            }
        }
    }
}
