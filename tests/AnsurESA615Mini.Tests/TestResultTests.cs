/*
 * Drives the test-result tab of PlugInWindow by calling its private handlers by name with
 * reflection, on instrument folders and result files the tests lay out. Modal windows are answered
 * by callbacks handed to the window. OnPreview runs a check while the print preview is open and
 * then closes it. OnFileDialog types file names into a file dialog and confirms it. Outputs land
 * in the shared home folder under random names, and finally blocks delete them. Report and
 * Measurements produce and read the CSV report and the record for Dta, so the conversion tests can
 * compare against a known result.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CoolPrintPreview;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    /// <summary>
    /// The Test Result tab: get, delete, print list, browse, print, convert and the print title,
    /// on a small test result as the instrument writes it.
    /// </summary>
    public class TestResultTests
    {
        /// <summary>
        /// Reaches both public and non-public instance fields. The file dialog's owner, name box
        /// and open button are private fields.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A test result with one protective earth and one insulation test, both passed.
        /// </summary>
        private const string Dta = "<HEADER>\nESA615SN=1234567\nESA615OPID=OP7\nDATEOFTEST=05/06/2024\nTIMEOFTEST=10:20\n" +
            "DUTEQUIPNUM=EQ42\nDUTSN=DUT99\nMASTERFILE=seq1\nSTANDARD=IEC60601-1-3rd Ed\nAPTYPE=BF,,,,\nNUMAP=1,,,,\nAPNAME=ECG,,,,\n<\\HEADER>\n" +
            "<BODY>\n<TEST=PERE>\n0.200,-,O0.152,P\n<\\TEST>\n<TESTAP=INSM-PE>\n-,-,2,M500.0,P\n<\\TESTAP>\n<\\BODY>\n";

        /// <summary>
        /// The folder the program saves to, written as the program writes it.
        /// </summary>
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Ansur\ESA615\";

        /// <summary>
        /// Six random hex characters keep names from different runs apart in the shared home
        /// folder.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>
        /// File.Delete ignores missing files, so cleanup may list outputs a failed test never
        /// wrote.
        /// </summary>
        private static void Delete(string name, params string[] extensions)
        {
            foreach (string ext in extensions)
                File.Delete(Home + name + ext);
        }

        /// <summary>
        /// Closes the print preview once it shows, after running the given check on the window.
        /// </summary>
        private static Func<Form, bool> OnPreview(Action check)
        {
            // Any other form gets false and is left alone. For the preview, the check runs while
            // the window is still open, so it reads the print state prepared for that preview.
            return f =>
            {
                if (!(f is CoolPrintPreviewDialog))
                    return false;
                check();
                f.Close();
                return true;
            };
        }

        /// <summary>
        /// Renders one page the way the preview does, on a bitmap.
        /// </summary>
        private static PrintPageEventArgs PrintPage(PlugInWindow w)
        {
            // The page is 850 by 1100, with margin bounds inset by 100 on every side (100 + 650 =
            // 750, leaving 100 on the right).
            var e = new PrintPageEventArgs(Graphics.FromImage(new Bitmap(850, 1100)), new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
            // The window's own print document is the sender, so the handler advances the same
            // printing state the preview uses. HasMorePages on the returned args tells whether
            // another page would follow.
            w.Call("prnDoc_PrintPage", w.Get<PrintDocument>("prnDoc"), e);
            return e;
        }

        /// <summary>
        /// Answers the file dialog with the given files.
        /// </summary>
        private static Func<Form, bool> OnFileDialog(params string[] files)
        {
            // A form without an "owner" field holding a FileDialog is not the file dialog and is
            // passed over.
            return f =>
            {
                FieldInfo owner = f.GetType().GetField("owner", Members);
                if (owner == null)
                    return false;
                // Several names are typed each in double quotes, separated by spaces, as a
                // multiple selection is entered, e.g. "x\a.csv" "x\b.DTA". Clicking the open
                // button then accepts them as a user would.
                FileDialog dlg = (FileDialog)owner.GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Members).GetValue(dlg)).Text = "\"" + string.Join("\" \"", files) + "\"";
                ((Button)typeof(FileDialog).GetField("openSaveButton", Members).GetValue(dlg)).PerformClick();
                return true;
            };
        }

        [Fact]
        public void GetSavesEachCheckedResultAsCsvAlsoAsMtrWhenAskedAndPutsThemInThePrintBox()
        {
            // Downloads go to the shared home folder, so the result names are random.
            string a = Unique("tra"), b = Unique("trb");
            using (var w = new PlugInWindow(new[] { "1234567" }, null, a + ".dta", b + ".dta"))
            {
                // Both results get the real Dta text, so each download has a result to convert.
                File.WriteAllText(Path.Combine(w.Instruments[0], a + ".dta"), Dta);
                File.WriteAllText(Path.Combine(w.Instruments[0], b + ".dta"), Dta);
                try
                {
                    w.Call("btnGetTR_Click", null, null);
                    // Messages holds every message shown by this window in order. Index 0 is the
                    // warning for an empty selection.
                    Assert.Contains("No Test Result(s) are selected", w.Messages[0]);

                    w.CheckAll("lvwtestResName");
                    w.Call("btnGetTR_Click", null, null);
                    Assert.Contains("Test Result(s) are downloaded at the location", w.Messages[1]);
                    // The PERE line "0.200,-,O0.152,P" becomes value " 0.152 Ohm", high limit
                    // 0.200, low limit "-" and status P.
                    Assert.Contains("Protective Earth Resistance,,,,, 0.152 Ohm,0.200,-,P", File.ReadAllText(Home + a + ".csv"));
                    Assert.True(File.Exists(Home + b + ".csv"));
                    Assert.False(File.Exists(Home + a + ".mtr"));
                    // The print box lists the new files joined by ';'. The folder is written only
                    // before the first name.
                    Assert.Equal(Home + a + ".csv;" + b + ".csv", w.Get<TextBox>("txtPrintFileName").Text);
                    Assert.True(w.Get<Button>("btnPrintTR").Enabled);

                    // With the MTR box checked, a second download writes an .mtr record next to
                    // each CSV as well.
                    w.Get<CheckBox>("chkMTRFormat").Checked = true;
                    w.Call("btnGetTR_Click", null, null);
                    Assert.Contains("<Value Type=\"Float\">0.152</Value>", File.ReadAllText(Home + a + ".mtr"));
                    Assert.True(File.Exists(Home + b + ".mtr"));
                }
                finally
                {
                    Delete(a, ".csv", ".mtr");
                    Delete(b, ".csv", ".mtr");
                }
            }
        }

        [Fact]
        public void DeleteRemovesTheCheckedResultsFromTheInstrument()
        {
            using (var w = new PlugInWindow(new[] { "1234567" }, null, "r1.dta", "r2.dta", "seq1.tem"))
            {
                w.Call("btndeleteTR_Click", null, null);
                Assert.Contains("No Test Result(s) are selected", w.Messages[0]);

                w.Get<ListView>("lvwtestResName").Items[0].Checked = true;
                w.Call("btndeleteTR_Click", null, null);
                // The success message is the third shown, one more message coming after the
                // empty-selection warning.
                Assert.Contains("Test Result(s) deleted successfully", w.Messages[2]);
                Assert.False(File.Exists(Path.Combine(w.Instruments[0], "r1.dta")));
                // Both lists are refreshed from the instrument: only r2 is left among the results,
                // and the template stays in the sequence list.
                Assert.Equal(new[] { "r2" }, w.Names("lvwtestResName"));
                Assert.Equal(new[] { "seq1" }, w.Names("lvwtestseqName"));
            }
        }

        [Fact]
        public void PrintListPreviewsTheNumberedResultsUnderTheirHeading()
        {
            string text = null;
            PrintPageEventArgs page = null;
            // Declared before the using statement so the preview callback can refer to it. The
            // callback only runs once the preview opens, when w is already assigned.
            PlugInWindow w = null;
            using (w = new PlugInWindow(new[] { "1234567" }, OnPreview(() =>
            {
                text = w.Get<string>("_strPrintFileName");
                page = PrintPage(w);
            }), "r1.dta", "r2.dta"))
            {
                w.Call("btnPLTR_Click", null, null);
                // The preview has rendered the list once already: rendering it again (view
                // change, Print) writes the same list.
                Assert.Contains("Test Results in ESA615\r\n\r\n1.  r1\r\n2.  r2\r\n", text);
                // The list text is also written to print.txt in the startup folder. It must match
                // the text held for printing.
                string printed = File.ReadAllText(Path.Combine(Application.StartupPath, "print.txt"));
                File.Delete(Path.Combine(Application.StartupPath, "print.txt"));
                Assert.Equal(text, printed);
                // Two results fit on a single page.
                Assert.False(page.HasMorePages);
                // The text held for printing is emptied once the preview has closed.
                Assert.Equal(string.Empty, w.Get<string>("_strPrintFileName"));
            }
        }

        [Fact]
        public void BrowseOffersTheConversionsOfCsvOrDtaAndRefusesAMix()
        {
            string folder = Path.Combine(Path.GetTempPath(), Unique("browse"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.csv"), "x");
            File.WriteAllText(Path.Combine(folder, "b.DTA"), Dta);
            string[] pick = null;
            // The callback reads pick when the dialog opens, so each Browse call below gets the
            // array set just before it.
            using (var w = new PlugInWindow(new string[0], f => OnFileDialog(pick)(f)))
            {
                ComboBox cmb = w.Get<ComboBox>("cmbForDTAandCSVconverion");
                pick = new[] { Path.Combine(folder, "b.DTA") };
                w.Call("btnBrowseFile_Click", null, null);
                // The chosen DTA is shown with its extension in lower case. The print button stays
                // off, because only CSV files are offered for printing.
                Assert.Equal(folder + "\\b.dta", w.Get<TextBox>("txtPrintFileName").Text);
                Assert.Equal(new object[] { "Convert *.dta to *.csv format", "Convert *.dta to Ansur format(*.mtr)" }, cmb.Items.Cast<object>());
                Assert.False(w.Get<Button>("btnPrintTR").Enabled);

                pick = new[] { Path.Combine(folder, "a.csv") };
                w.Call("btnBrowseFile_Click", null, null);
                Assert.Equal(new object[] { "Convert *.csv to Ansur format(*.mtr)" }, cmb.Items.Cast<object>());
                Assert.True(w.Get<Button>("btnPrintTR").Enabled);

                // A CSV and a DTA picked together are refused, and the print box is cleared.
                pick = new[] { Path.Combine(folder, "a.csv"), Path.Combine(folder, "b.DTA") };
                w.Call("btnBrowseFile_Click", null, null);
                Assert.Contains("Please select *.csv or *.dta file(s)", w.Messages[0]);
                Assert.Equal(string.Empty, w.Get<TextBox>("txtPrintFileName").Text);
            }
            // Deleted only after the window is disposed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PrintPreviewsTheReportOfEachCsvInTurn()
        {
            string a = Unique("pra"), b = Unique("prb");
            // A quoted last field is printed like any other.
            File.WriteAllText(Home + a + ".csv", Report().Replace("Equipment Number :,,EQ42", "Equipment Number :,,\"EQ42\""));
            File.WriteAllText(Home + b + ".csv", Report());
            string[] files = null;
            PrintPageEventArgs first = null, second = null;
            PlugInWindow w = null;
            using (w = new PlugInWindow(new string[0], OnPreview(() =>
            {
                // Only the file names are kept, so the comparison does not depend on the home
                // folder path.
                files = w.Get<string[]>("_strFilesToPrint").Select(Path.GetFileName).ToArray();
                first = PrintPage(w);
                // Each PrintPage call renders the next report. The first page therefore reports
                // more pages, and the second, for the last file, reports none.
                second = PrintPage(w);
            })))
            {
                try
                {
                    w.Get<TextBox>("txtPrintFileName").Text = Home + a + ".csv;" + b + ".csv";
                    w.Call("btnPrintTR_Click", null, null);
                    Assert.Equal(new[] { a + ".csv", b + ".csv" }, files);
                    // One page for each report: the first asks for the next file's page.
                    Assert.True(first.HasMorePages);
                    Assert.False(second.HasMorePages);
                }
                finally
                {
                    Delete(a, ".csv");
                    Delete(b, ".csv");
                }
            }
        }

        [Fact]
        public void PrintedDateStaysInPlaceWhereverTheWindowIs()
        {
            string a = Unique("prd");
            File.WriteAllText(Home + a + ".csv", Report());
            byte[] left = null, right = null;
            PlugInWindow w = null;
            // Renders the report's first page with its date, the window at the given place.
            Func<int, byte[]> page = x =>
            {
                w.Form.Left = x;
                PrintDocument doc = w.Get<PrintDocument>("prnDoc");
                w.Call("prnDoc_BeginPrint", doc, new PrintEventArgs());
                w.Set("_boolDate", true);
                using (Bitmap bmp = new Bitmap(850, 1100))
                using (MemoryStream png = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        w.Call("prnDoc_PrintPage", doc, new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings()));
                    // The two renderings are saved as PNG and compared byte for byte. Any shift of
                    // the date with the window position would show up as a difference.
                    bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    return png.ToArray();
                }
            };
            using (w = new PlugInWindow(new string[0], OnPreview(() =>
            {
                left = page(0);
                right = page(400);
            })))
            {
                try
                {
                    w.Get<TextBox>("txtPrintFileName").Text = Home + a + ".csv";
                    w.Call("btnPrintTR_Click", null, null);
                    Assert.Equal(left, right);
                }
                finally
                {
                    Delete(a, ".csv");
                }
            }
        }

        [Fact]
        public void ConvertWritesCsvOrMtrInTheHomeFolderAsksBeforeReplacingAndRefusesAFileWithoutMarkers()
        {
            // The bad file has no <BODY> marker, so it is refused as a result.
            string name = Unique("cv"), bad = Unique("cvbad");
            string folder = Path.Combine(Path.GetTempPath(), Unique("convert"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name + ".dta"), Dta);
            File.WriteAllText(Path.Combine(folder, bad + ".dta"), Dta.Replace("<BODY>", ""));
            using (var w = new PlugInWindow(new string[0]))
            {
                TextBox box = w.Get<TextBox>("txtPrintFileName");
                try
                {
                    box.Text = folder + "\\" + name + ".dta";
                    w.Call("btnConvert_Click", null, null);
                    // With nothing chosen in the list, a DTA is converted to CSV in the home
                    // folder, and the print box then points at the new CSV.
                    Assert.Contains("converted to " + name + ".csv and saved at the location " + Home, w.Messages[0]);
                    Assert.Contains("Protective Earth Resistance,,,,, 0.152 Ohm", File.ReadAllText(Home + name + ".csv"));
                    Assert.Equal(Home + name + ".csv", box.Text);

                    // The box now holds a CSV, so the same click converts it to an .mtr record.
                    w.Call("btnConvert_Click", null, null);
                    Assert.Contains("The *.csv file(s) are converted to " + name + ".mtr", w.Messages[1]);
                    Assert.Contains("<Value Type=\"Float\">0.152</Value>", File.ReadAllText(Home + name + ".mtr"));

                    box.Text = folder + "\\" + name + ".dta";
                    // Index 1 converts the DTA straight to an .mtr record. An existing record must
                    // be confirmed before it is replaced.
                    w.Get<ComboBox>("cmbForDTAandCSVconverion").SelectedIndex = 1;
                    File.WriteAllText(Home + name + ".mtr", "old");
                    // Mono's "No" button of a message box carries DialogResult.Cancel.
                    w.Answer = DialogResult.Cancel;
                    w.Call("btnConvert_Click", null, null);
                    Assert.Contains(name + ".mtr already exists", w.Messages[2]);
                    // Declining leaves the old record untouched.
                    Assert.Equal("old", File.ReadAllText(Home + name + ".mtr"));
                    w.Answer = DialogResult.Yes;
                    w.Call("btnConvert_Click", null, null);
                    // The question about replacing is Messages[3], so the success message after
                    // answering Yes is Messages[4].
                    Assert.Contains("The *.dta file(s) are converted to " + name + ".mtr", w.Messages[4]);
                    Assert.Contains("Type=\"Record\"", File.ReadAllText(Home + name + ".mtr"));

                    box.Text = folder + "\\" + bad + ".dta";
                    w.Call("btnConvert_Click", null, null);
                    Assert.Contains("Failed to convert", w.Messages[5]);
                    // A refused file leaves no CSV behind.
                    Assert.False(File.Exists(Home + bad + ".csv"));

                    // In a batch, a file that can't be read as a result (its note names a test
                    // code the program doesn't know) fails the batch in either conversion.
                    File.WriteAllText(Path.Combine(folder, bad + ".dta"), Dta.Replace("<\\BODY>", "<NOTE=XYZ>\nx\n<\\NOTE>\n<\\BODY>"));
                    // Index 0 converts to CSV and index 1 to MTR. Both must report the failing
                    // file by its full path.
                    foreach (int conversion in new[] { 0, 1 })
                    {
                        box.Text = folder + "\\" + name + ".dta;" + bad + ".dta";
                        w.Get<ComboBox>("cmbForDTAandCSVconverion").SelectedIndex = conversion;
                        w.Call("btnConvert_Click", null, null);
                        Assert.Contains("Failed to convert " + folder + "\\" + bad + ".dta", w.Messages.Last());
                    }
                }
                finally
                {
                    Delete(name, ".csv", ".mtr");
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void PrintTitleIsDrawnAndKeptForTheNextStart()
        {
            string title = Unique("Lab ");
            string before;
            using (var w = new PlugInWindow(new string[0]))
            {
                // The earlier title is kept so the finally block can put it back.
                before = w.Get<TextBox>("txtPrintTittle").Text;
                w.Get<TextBox>("txtPrintTittle").Text = title;
            }
            try
            {
                using (var w = new PlugInWindow(new string[0]))
                {
                    Assert.Equal(title, w.Get<TextBox>("txtPrintTittle").Text);
                    Assert.Equal(title, w.Call("ReadReportHeader"));
                }
            }
            finally
            {
                // Restores the earlier title, or removes the value when there was none.
                TestPlugIn.SetMachineValue(@"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn", "PrintHeader", before.Length > 0 ? before : null);
            }
        }

        /// <summary>
        /// The report the program writes for <see cref="Dta"/>.
        /// </summary>
        private static string Report()
        {
            // XMLData is used here without any window, so the window's static constructor is
            // forced to run first. Whatever shared state it sets up is then in place before the
            // conversion.
            RuntimeHelpers.RunClassConstructor(typeof(PlugInWindow).TypeHandle);
            // The xml file path is a fresh random name in the temp folder.
            return new XMLData(0).SaveToCSVformat(new InstrumentTemplateData(Dta), Path.Combine(Path.GetTempPath(), Unique("report") + ".xml"), 0);
        }

        /// <summary>
        /// The record's measurements as "description=value unit" in file order, after its status.
        /// </summary>
        private static string Measurements(string mtr)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(mtr);
            // Starts with the root's Type attribute and the record status, e.g. "Record Passed".
            string text = doc.DocumentElement.GetAttribute("Type") + " " + doc.SelectSingleNode("//Record/TestData/Status").InnerText;
            foreach (XmlNode m in doc.SelectNodes("//Record//Measurement"))
                text += "; " + m["Description"].InnerText + "=" + m["Value"].InnerText + (m["Unit"] == null ? "" : " " + m["Unit"].InnerText);
            return text;
        }

        [Fact]
        public void ReportAndRecordOfAKnownResult()
        {
            string csv = Report();
            Assert.Contains("Operator ID :,,OP7,,,Equipment Number :,,EQ42\r\n", csv);
            Assert.Contains("Date & Time :,,05/06/2024 & 10:20", csv);
            // AP name, type and number come from the first comma-separated field of APNAME, APTYPE
            // and NUMAP.
            Assert.Contains("AP Name,AP Type,AP Num\r\n\r\nECG,BF,1\r\n", csv);
            Assert.Contains("Test Name,,,,,Value,High Limits,Low Limits,Status\r\n\r\n" +
                "Protective Earth Resistance,,,,, 0.152 Ohm,0.200,-,P\r\n" +
                "Insulation Resistance,,,,,,,,P\r\n" +
                ",Mains to Protective Earth,,,, 500.0 MOhm,-,2,P\r\n", csv);

            // The record's date is read the same on a machine whose dates use dots.
            string mtr = Path.Combine(Path.GetTempPath(), Unique("record") + ".mtr");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Only the conversion runs under de-DE. The finally block restores the thread's
            // culture for the other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                new XMLData(0).SaveToAnsurFile(new InstrumentTemplateData(Dta), mtr, false);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("Record Passed; Operator ID=OP7; Protective Earth Resistance=0.152 Ohm; Mains to Protective Earth=500.0 MOhm", Measurements(mtr));
            XmlDocument doc = new XmlDocument();
            doc.Load(mtr);
            // The year must still be read correctly from the result's date while the culture is
            // German.
            Assert.Equal("2024", ((XmlElement)doc.SelectSingleNode("//Date")).GetAttribute("Year"));
            File.Delete(mtr);
        }

        [Fact]
        public void NotesAreReportedUnderTheRowOfTheirTest()
        {
            RuntimeHelpers.RunClassConstructor(typeof(PlugInWindow).TypeHandle);
            // Every known test name has a translation entry. The key names the failing entry in
            // the assertion message.
            foreach (var test in GlobalDataClass.TestNames)
                Assert.True(Framework.Application._languageTranslator.ContainsKey(test.Value), test.Key);

            // A note after its test, and a test after a note, which is read once.
            string dta = Dta.Replace("<\\BODY>", "<TESTAP=INSAP-PE>\n-,-,2,M500.0,P\n<\\TESTAP>\n<NOTE=INSAP-PE>\nlead loose\n<\\NOTE>\n" +
                "<NOTE=LMAP-GND-PNECNC>\nopen\n<\\NOTE>\n<TEST=VOLTSLN>\n250,200,V230.0,P\n<\\TEST>\n<\\BODY>");
            string csv = new XMLData(0).SaveToCSVformat(new InstrumentTemplateData(dta), Path.Combine(Path.GetTempPath(), Unique("notes") + ".xml"), 0);
            // The note written after INSAP-PE appears on the row right after that test's row.
            Assert.Contains(",Applied Parts to Protective Earth,,,, 500.0 MOhm,-,2,P\r\n,Note:lead loose", csv);
            // VOLTSLN comes after a note and must be reported only once.
            Assert.Single(Regex.Matches(csv, "Live to Neutral"));
        }

        [Fact]
        public void CsvToMtrRebuildsTheRecordFromTheReport()
        {
            string csv = Path.Combine(Path.GetTempPath(), Unique("known") + ".csv");
            File.WriteAllText(csv, Report());
            // The record is written next to the CSV, with ".csv" replaced by ".mtr", e.g.
            // known1a2b3c.csv gives known1a2b3c.mtr.
            string mtr = new XMLData(2).CovertCSVToMTR(csv);
            Assert.Equal(csv.Substring(0, csv.Length - 4) + ".mtr", mtr);
            // Rebuilt from the report, the record matches the one written straight from the DTA.
            Assert.Equal("Record Passed; Operator ID=OP7; Protective Earth Resistance=0.152 Ohm; Mains to Protective Earth=500.0 MOhm", Measurements(mtr));
            File.Delete(csv);
            File.Delete(mtr);
        }

        [Fact]
        public void ADtaNeedsAllFourMarkers()
        {
            string file = Path.Combine(Path.GetTempPath(), Unique("markers") + ".dta");
            using (var w = new PlugInWindow(new string[0]))
            {
                File.WriteAllText(file, Dta);
                // Dta contains all four markers, so it passes. Removing any one marker in the loop
                // makes it fail.
                Assert.True((bool)w.Call("validateDTAFile", file));
                foreach (string marker in new[] { "<HEADER>", "<\\HEADER>", "<BODY>", "<\\BODY>" })
                {
                    File.WriteAllText(file, Dta.Replace(marker, ""));
                    Assert.False((bool)w.Call("validateDTAFile", file));
                }
                File.Delete(file);
                // A file that no longer exists is also refused.
                Assert.False((bool)w.Call("validateDTAFile", file));
            }
        }
    }
}
