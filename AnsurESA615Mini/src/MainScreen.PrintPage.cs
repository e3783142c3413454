/*
 * Renders the form's printable texts page by page for the print preview dialog, and two buttons
 * prepare those texts. prnDoc_PrintPage is called once per page. It loads the next entry of
 * _strFilesToPrint into _srStringFileReader; an entry is a file path, or the text itself for job
 * orders. It then draws an optional centered report title, a date and a results column header, and
 * draws comma-separated rows as columns until the page's row budget or the text runs out. Fields
 * such as _intFilesCounter, _boolSamePage, _intCounter and the view and header flags carry state
 * from one page call to the next, and e.HasMorePages asks for another call while rows or entries
 * remain. btnPrintJO_Click downloads the checked job orders and builds one summary text for each;
 * btnPLJO_Click builds a numbered list of all job orders; both hand prnDoc to the preview dialog
 * and reset state after it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;


using AnsurESA615Mini.Framework;
using AnsurESA615Mini.Framework.Util;



namespace AnsurESA615Mini
{
    /// <summary>
    /// The Plug-In MainWindow form
    /// </summary>
    /// 

    public partial class MainScreen : System.Windows.Forms.Form
    {
        // THIS FUNCTION GETS CALLED MULTIPLE TIMES TO PRINT THE DOCUMENT. e.HAS.MORE.PAGE MEANS THAT IT IS IN A LOOP UNTIL THE DATA IS PRINTED)
        private void prnDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Holds the last row read or drawn. After the row loop it decides the outcome: it is
            // null only when the reader has run out of text, and any other value means rows are
            // left and another page is requested.
            string line = null;

            try
            {

                // linesPerPage is the row budget for this page. count is the current row index, so
                // a row sits at topMargin + count × row height. counter is the number of displayed
                // rows seen after ruling started.
                float linesPerPage = 0;
                float yPos = 0;
                int count = 0;
                int counter = 0;
                // Set when this page skips ahead by _intCounter rows in the split view; from then
                // on, each finished row raises _intCounter so the next page starts further on.
                bool boolIsCounterSet = false;

                // Working copies of the margin position: topMargin moves down as the title and
                // date are drawn, and leftMargin moves right as each column is drawn.
                float leftMargin = e.MarginBounds.Left;
                float topMargin = e.MarginBounds.Top;

                //The string that must be printed
                string printData = string.Empty;

                // boolTestResultPrint and boolTPLPrint are per-page switches set by title rows;
                // they choose how later plain fields are translated or cut.
                bool boolTestResultPrint = false;
                bool boolTPLPrint = false;
                string strTPLContent = string.Empty;
                string strFileName = string.Empty;
                string[] strTestResults = null;
                // Outside list mode the results column header is built here as comma-separated
                // text; the six commas after Test Name leave five empty columns before Value, in
                // step with the field layout of the results rows.
                if (!_printList)
                {
                    strTPLContent += "Test Name";

                    strTPLContent += ",,,,,,Value";
                    strTPLContent += ",High Limits";
                    strTPLContent += ",Low Limits";
                    strTPLContent += ",Status\r\n\r\n";
                }
                else
                {

                    // In list mode the file to open comes from FilePath applied to the whole name
                    // text, and any entry loaded in this mode reopens that same file.
                    strFileName = FilePath(_strPrintFileName);
                    // Line breaks in the name list become pipe separators, so each line becomes
                    // one entry in the list of files to print. The text itself is kept, so a
                    // second rendering (view change, Print) writes the same list again.
                    _strFilesToPrint = _strPrintFileName.Replace("\r\n", "|").Split('|');
                }


                // _strFilesToPrint holds one entry per text. _intFilesCounter is the index of the
                // next entry to load. _boolSamePage is true while the previous page left rows of
                // the current entry unprinted; in that case the reader is kept and nothing is
                // loaded.
                if (_strFilesToPrint != null)
                {
                    DirectoryInfo dif = new DirectoryInfo(ESA615_HOME_DIRECTORY);

                    StreamReader srRead = null;
                    if (!_boolSamePage)
                    {
                        // Only the entry whose index equals _intFilesCounter is loaded; if no
                        // index matches, the page goes on with the reader already in place.
                        for (int intTempCount = 0; intTempCount < _strFilesToPrint.Length; intTempCount++)
                        {
                            if (intTempCount == _intFilesCounter)
                            {
                                // Outside job-order mode an entry names a file. The file is read
                                // completely into memory and then read row by row from the string.
                                // FileShare.ReadWrite allows the open while another stream has the
                                // file open for writing.
                                if (!_boolPrintJobOrder)
                                {

                                    if (!_printList)
                                    {
                                        srRead = new StreamReader(new System.IO.FileStream(_strFilesToPrint[intTempCount], FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                                        // The file in print, which the split view reads again for each page.
                                        txtSelPrintFileName.Text = _strFilesToPrint[intTempCount];
                                    }
                                    else
                                    {
                                        srRead = new StreamReader(new System.IO.FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                                    }
                                    _srStringFileReader = new StringReader(srRead.ReadToEnd());
                                    srRead.Close();

                                    FileInfo fInfo = null;
                                    if (!_printList)
                                    {
                                        fInfo = new FileInfo(_strFilesToPrint[intTempCount]);
                                    }
                                    else
                                    {
                                        fInfo = new FileInfo(strFileName);
                                    }
                                    // An empty file ends the call without drawing and without
                                    // setting HasMorePages, so printing stops at this entry before
                                    // the counter is advanced.
                                    if (fInfo.Length <= 0)
                                        return;

                                }
                                else
                                {
                                    // In job-order mode the entry is the summary text built by
                                    // btnPrintJO_Click, so it is read directly as text.
                                    _srStringFileReader = new StringReader(_strFilesToPrint[intTempCount]);
                                }
                                // A newly loaded text gets a title, and the counter moves on so
                                // the next load takes the following entry.
                                _boolPrintHeader = true;
                                _intFilesCounter++;
                                break;
                            }
                        }
                    }

                }

                bool boolTemp;

                // fontPrint sets the row height; every yPos below is topMargin plus count times
                // this height.
                Font fontPrint = new Font(FontFamily.GenericSansSerif.Name, 8);
                Font fontPrintHead = new Font(FontFamily.GenericSansSerif.Name, 12, FontStyle.Underline);
                SolidBrush brush = new SolidBrush(Color.Black);

                // The title is drawn when a new text has just started, and on every page of the
                // split view (_boolView); in the combined view the following pages of the same
                // text carry no title.
                if (_boolPrintHeader || _boolView)
                {
                    // Cleared so that, in the combined view, later pages of the same text skip the
                    // title.
                    _boolPrintHeader = false;
                    Font printHeaderFont = new Font(FontFamily.GenericSansSerif.Name, 16,
                        FontStyle.Bold);
                    // The title is cut to 50 characters and centered on the full page width, not
                    // the margin width.
                    string printHeader = ReadReportHeader();
                    if (printHeader.Length > 50)
                    {
                        printHeader = printHeader.Substring(0, 50);
                    }
                    float stringWidth = e.Graphics.MeasureString(printHeader, printHeaderFont).Width;
                    e.Graphics.DrawString(printHeader, printHeaderFont, new SolidBrush(Color.Black),
                        e.PageBounds.Width / 2 - stringWidth / 2, topMargin, new StringFormat());
                    // The title's height plus 10 units of spacing comes off both the top position
                    // and the height left for rows.
                    topMargin += printHeaderFont.GetHeight(e.Graphics) + 10;
                    linesPerPage = ((e.MarginBounds.Height - printHeaderFont.GetHeight(e.Graphics) - 10)
                        / fontPrint.GetHeight(e.Graphics));
                    printHeaderFont.Dispose();

                }
                else
                {
                    linesPerPage = (e.MarginBounds.Height / fontPrint.GetHeight(e.Graphics));
                }
                // One row is held back from the budget. Example: a margin height of 900 units and
                // a row height of 13 give 900 / 13 ≈ 69.2, less one is 68.2; the loop runs while
                // count < 68.2, so rows 0 to 68 can be used.
                linesPerPage = linesPerPage - 1;

                //Print the Results Headers
                if (_boolPrintHeaderResults)
                {
                    // The results header takes the first rows of the page: the translated title at
                    // row 0, the column titles at row 2, and rows 3 and 4 left empty, so data
                    // begins at row 5.
                    boolTestResultPrint = true;
                    // Splitting gives one title per column; Trim removes the trailing line breaks
                    // from Status so it matches the comparison below.
                    strTestResults = strTPLContent.Split(',');
                    yPos = topMargin + (count * fontPrint.GetHeight(e.Graphics));

                    Font printResultTitleFont = new Font(FontFamily.GenericSansSerif.Name, 8,
                           FontStyle.Bold | FontStyle.Underline);
                    e.Graphics.DrawString(GetLanguageStrings("ESA615 Test Results", 130), printResultTitleFont,
                                    new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                    count++;
                    yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);
                    e.Graphics.DrawString("", printResultTitleFont,
                                    new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                    leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 7f;
                    leftMargin = e.MarginBounds.Left;
                    count++;
                    yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);

                    // Turns on results layout, which changes how plain fields are spaced in the
                    // row loop below.
                    _boolTestResults = true;

                    Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Italic);

                    count++;

                    int i = 0;
                    // A skipped title still moves the position, so with _boolPrintTemplate set the
                    // Value and Status columns stay blank while the other titles keep their
                    // places.
                    foreach (string strMinHeader in strTestResults)
                    {

                        line = strMinHeader.Trim().PadRight(0);
                        boolTemp = true;
                        if (line == "Value" || line == "Status")
                        {
                            if (_boolPrintTemplate)
                            {
                                boolTemp = false;
                            }

                        }
                        if (boolTemp)
                        {
                            if (line.Contains("Test Name"))
                            {
                                line = GetLanguageStrings(line, 63);
                            }
                            else
                            {
                                line = GetLanguageStrings(line, 15);
                            }
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                        }
                        // Columns 1 and 2 are the narrow empty ones. Example with a margin width
                        // of 650: the step after Test Name is 650 / 8.25 ≈ 78.8, the next two are
                        // 650 / 32.5 = 20, and the rest are 78.8 again.
                        if (i == 1 || i == 2)
                        {
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 32.5f;
                        }
                        else
                        {
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                        }
                        i++;
                    }
                    yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);
                    count++;
                    e.Graphics.DrawString("", boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                    count++;
                    leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                    leftMargin = e.MarginBounds.Left;


                }
                //Print the Date
                if (_boolDate)
                {
                    // Cleared so the date is drawn once per setting of the flag; the split view
                    // sets it again when it restarts the file.
                    _boolDate = false;

                    Font printDateFont = new Font(FontFamily.GenericSansSerif.Name, 8,
                       FontStyle.Regular);
                    string printDate = ReadDate();
                    float stringWidth = e.Graphics.MeasureString(printDate, printDateFont).Width;
                    // The date is centered on a point half the left margin in from the right page
                    // edge, which is the middle of the right margin when both margins are equal.
                    e.Graphics.DrawString(printDate, printDateFont, new SolidBrush(Color.Black),
                        e.PageBounds.Width - e.MarginBounds.Left / 2 - stringWidth / 2, topMargin, new StringFormat());
                    topMargin += printDateFont.GetHeight(e.Graphics) + 10;
                    // When the date is printed, its height and spacing come off the row count
                    // worked out above, which keeps the title and the reserved row.
                    linesPerPage -= ((printDateFont.GetHeight(e.Graphics) + 10)
                        / fontPrint.GetHeight(e.Graphics));
                    printDateFont.Dispose();
                }
                // Rows are drawn until the budget is used or the text ends. When the budget stops
                // the loop, line keeps the non-null value left by the body, which asks for another
                // page.
                while (count < linesPerPage && ((line = _srStringFileReader.ReadLine()) != null))
                {
                    // Rows that mention Date get a translated Date label, except rows starting
                    // with Calibration; only the exact text "Date :" with a space is replaced.
                    if (line.Contains("Date") && !line.StartsWith("Calibration"))
                    {
                        line = line.Replace("Date :", GetLanguageStrings("Date :",15));
                    }
                    // Rows are comma-separated. The loop below joins a field holding a quote mark
                    // with the next field. Example: the row A,"1,5",B splits into A, "1 and 5" and
                    // B. The pair is joined to "1,5" and its quotes become spaces, giving " 1,5 ".
                    // The next field is emptied and skipped but still takes a column.
                    string[] strLine = line.Split(',');
                    char cDelimiter = '"';
                    //To replace the saepares 22/09/20011
                    for (int intLineCount = 0; intLineCount < strLine.Length; intLineCount++)
                    {
                        if (strLine[intLineCount].Contains(cDelimiter.ToString()) && intLineCount + 1 < strLine.Length)
                        {
                            strLine[intLineCount] = strLine[intLineCount] + "," + strLine[intLineCount + 1];
                            strLine[intLineCount] = strLine[intLineCount].Replace('"', ' ');
                            strLine[intLineCount + 1] = string.Empty;
                            intLineCount++;
                        }
                    }

                    //Display Line
                    bool boolDisplayLine = (
                        strLine[0].Trim().Length > 0 &&
                        !line.StartsWith(",")
                        );
                    // boolDisplayLine marks rows that get a rule and count toward counter: the
                    // first field has text and the raw row does not begin with a comma. line is
                    // reset so it stays non-null for the page-end check even if no field is drawn.
                    line = string.Empty;
                    yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);
                    leftMargin = e.MarginBounds.Left;

                    // Ruling starts only after a row whose first field begins with
                    // CalibrationDate, so the rows above it carry no rules.
                    if (_boolStartDrawLine)
                    {
                        if (boolDisplayLine)
                        {
                            counter++;
                            // Split view, second displayed row after ruling starts: the page stops
                            // listing rows. It reads forward to the signature row, draws a
                            // signature line and label, rewinds the file and ends the page, so
                            // each page shows the top part of the file and one displayed row.
                            if (_boolView && counter > 1)
                            {
                                bool boolLoop = true;
                                while (boolLoop)
                                {
                                    if (strLine.Length > 3)
                                    {
                                        // The signature row is found by its fourth field starting
                                        // with the underscore run.
                                        if (strLine[3].StartsWith(" _________ "))
                                        {
                                            boolTestResultPrint = false;

                                            // The line is drawn five rows below the current one,
                                            // at the fourth column position (three steps of width
                                            // / 6, which is half the margin width), with the
                                            // translated Signature label on the row below.
                                            count += 5;
                                            yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);
                                            leftMargin = e.MarginBounds.Left;
                                            strLine = (",,, _________ ").Split(',');
                                            foreach (string str in strLine)
                                            {
                                                line = str.Trim().PadRight(30);
                                                e.Graphics.DrawString(line, fontPrint, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                                                leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                                            }
                                            count++;
                                            yPos = topMargin + count * fontPrint.GetHeight(e.Graphics);
                                            leftMargin = e.MarginBounds.Left;
                                            strLine = (",,,Signature").Split(',');
                                            foreach (string str in strLine)
                                            {
                                                line = str.Trim().PadRight(30);
                                                line = GetLanguageStrings(line, 19);
                                                e.Graphics.DrawString(line, fontPrint, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                                                leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                                            }
                                            break;
                                        }
                                    }
                                    // Rows before the signature row are read and parsed but not
                                    // drawn.
                                    line = _srStringFileReader.ReadLine();
                                    strLine = line.Split(',');
                                    //To replace the saepares 22/09/20011
                                    for (int intLineCount = 0; intLineCount < strLine.Length; intLineCount++)
                                    {
                                        if (strLine[intLineCount].Contains(cDelimiter.ToString()) && intLineCount + 1 < strLine.Length)
                                        {
                                            strLine[intLineCount] = strLine[intLineCount] + "," + strLine[intLineCount + 1];
                                            strLine[intLineCount] = strLine[intLineCount].Replace('"', ' ');
                                            strLine[intLineCount + 1] = string.Empty;
                                            intLineCount++;
                                        }
                                    }
                                }
                                strLine = line.Split(',');
                                //To replace the saepares 22/09/20011
                                for (int intLineCount = 0; intLineCount < strLine.Length; intLineCount++)
                                {
                                    if (strLine[intLineCount].Contains(cDelimiter.ToString()) && intLineCount + 1 < strLine.Length)
                                    {
                                        strLine[intLineCount] = strLine[intLineCount] + "," + strLine[intLineCount + 1];
                                        strLine[intLineCount] = strLine[intLineCount].Replace('"', ' ');
                                        strLine[intLineCount + 1] = string.Empty;
                                        intLineCount++;
                                    }
                                }
                                // The file named in txtSelPrintFileName is read again from the
                                // start. The flags make the next page draw a title and date and
                                // wait for CalibrationDate before ruling again. break leaves line
                                // non-null, so another page is requested.
                                StreamReader srRead = new StreamReader(new System.IO.FileStream(txtSelPrintFileName.Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                                this._srStringFileReader = new StringReader(srRead.ReadToEnd());
                                srRead.Close();
                                this._boolPrintHeader = true;
                                _boolDate = true;
                                _boolView = true;
                                _boolStartDrawLine = false;
                                break;
                            }
                            // Split view, first displayed row: _intCounter more raw rows are read,
                            // and the last one replaces this row. Example: on the third page
                            // _intCounter is 2, so two rows are skipped and the third row after
                            // CalibrationDate is drawn; the flag set here then raises _intCounter.
                            if (_boolView)
                            {
                                boolIsCounterSet = true;
                                for (int intTempCounter = 0; intTempCounter < _intCounter; intTempCounter++)
                                {
                                    line = _srStringFileReader.ReadLine();
                                    strLine = line.Split(',');
                                }
                            }
                            // A thin rule is drawn 2 units below the row's top, and the row's text
                            // is drawn 2 units below the rule.
                            yPos += 2;
                            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black), .1f), e.MarginBounds.Left, yPos, e.MarginBounds.Left + e.MarginBounds.Width, yPos);
                            yPos += 2;

                        }
                    }
                    // Ruling is switched on after this check, so the CalibrationDate row itself is
                    // drawn without a rule.
                    if (strLine[0].StartsWith("CalibrationDate"))
                    {
                        _boolStartDrawLine = true;
                    }
                    // stringCount counts only the fields of this row that reach the last branch;
                    // it drives the results column spacing.
                    int stringCount = 0;
                    // Each field is matched by prefix against known labels, drawn at leftMargin,
                    // and leftMargin moves right by a step that depends on the kind of field;
                    // empty fields also take a column.
                    foreach (string str in strLine)
                    {
                        // Section titles are drawn bold and underlined, with a step of a sixth of
                        // the margin width.
                        if (str.StartsWith("Test Setup"))
                        {
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 60);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                        }
                        else if (str.StartsWith("DUT Information"))
                        {
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 60);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                        }
                        else if (str.StartsWith("PLC Configuration-Applied part setup"))
                        {
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 120);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                        }
                        else if (str.StartsWith("ESA615 Test Results"))
                        {
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            // This title switches the page to results layout: later plain fields
                            // use the 63-character translation cap and the results column spacing.
                            boolTestResultPrint = true;
                            line = GetLanguageStrings(line, 600);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 7f;
                            _boolTestResults = true;
                        }
                        else if (str.StartsWith("Template Information"))
                        {
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 120);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 6f;
                        }
                        else if (str.StartsWith("Test Name") || str.StartsWith("Value") || str.StartsWith("High Limit") ||
                          str.StartsWith("Low Limit") || str.StartsWith("Status") || str.StartsWith("AP Name")
                         || str.StartsWith("AP Type") || str.StartsWith("AP Num"))
                        {
                            // Column titles are drawn italic and step by width / 8.25, like the
                            // header row.
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8, FontStyle.Italic);
                            line = str.Trim().PadRight(0);
                            if (str.Contains("Test Name"))
                            {
                                line = GetLanguageStrings(line, 65);
                            }
                            else
                            {

                                line = GetLanguageStrings(line, 14);
                            }
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                        }
                        else if (str.StartsWith("Job Orders in ESA615") || str.StartsWith("Test Sequences in ESA615") || str.StartsWith("Test Results in ESA615"))
                        {
                            // A list title makes later plain fields on this page skip translation
                            // and use the 110-character cap of GetPrintListLine instead.
                            boolTPLPrint = true;
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 8,
                          FontStyle.Bold | FontStyle.Underline);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 130);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                        }
                        else if (str.StartsWith(",Note:") || str.StartsWith("Note:"))
                        {
                            // Notes use a smaller 7-point italic font.
                            Font boldFont = new Font(FontFamily.GenericSansSerif.Name, 7,
                          FontStyle.Italic);
                            line = str.Trim().PadRight(0);
                            line = GetLanguageStrings(line, 15);
                            e.Graphics.DrawString(line, boldFont, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                        }
                        else
                        {
                            line = str.Trim().PadRight(0);
                            stringCount++;
                            // These suffixes are removed from the field before it is translated or
                            // drawn.
                            line = StringHelper.Replace(line, "-MAPN", "");
                            line = StringHelper.Replace(line, "-MAPR", "");
                            line = StringHelper.Replace(line, "-GND", "");
                            line = StringHelper.Replace(line, "-OPEN", "");
                            if (line.Contains("Signature"))
                            {
                                line = GetLanguageStrings(line, 45);
                            }
                            else
                            {
                                // Plain fields are translated with a 63-character cap in results
                                // layout and a 30-character cap otherwise; after a list title they
                                // are not translated.
                                if (!boolTPLPrint)
                                {
                                    if (boolTestResultPrint)
                                    {
                                        line = GetLanguageStrings(line, 63);
                                    }
                                    else
                                    {
                                        line = GetLanguageStrings(line, 30);
                                    }
                                }
                                else
                                {
                                    line = GetPrintListLine(line);
                                }
                            }
                            e.Graphics.DrawString(line, fontPrint, new SolidBrush(Color.Black), leftMargin, yPos, new StringFormat());
                            // Results spacing: the steps after the first and second plain fields
                            // are narrow and the step after the third is wide. Example with a
                            // margin width of 650: fields start at 0, 20, 40 and 202.5, then every
                            // 78.8 units.
                            if (_boolTestResults && (stringCount == 1 || stringCount == 2))
                            {
                                leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 32.5f;
                            }
                            else if (_boolTestResults && stringCount == 3)
                            {
                                leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 4;
                            }
                            else
                            {
                                leftMargin += Convert.ToSingle(e.MarginBounds.Width) / 8.25f;
                            }
                        }
                    }
                    // Once the skip has happened on this page, each row that completes afterwards
                    // raises _intCounter by one.
                    if (boolIsCounterSet)
                    {
                        _intCounter++;
                    }
                    // Each row, drawn or not, uses one row of the budget.
                    count++;

                }
                //If we have more lines of data to print, then loop with e.HasMorePages = true
                //that way the PrintPage event will run once for each page.

                if (line != null)
                {
                    e.HasMorePages = true;  //Flag, asking for another print cycle
                    // The next page starts with the results title and column header.
                    _boolPrintHeaderResults = true;
                }
                else
                {
                    // The text is finished: results layout and the header flags are cleared. In
                    // list mode the entry list is dropped, so the multi-entry step below is
                    // skipped.
                    e.HasMorePages = false;  //All Done Printing ...
                    _boolTestResults = false;
                    _boolPrintResults = false;
                    _boolPrintHeaderResults = false;
                    if (_printList)
                    {
                        _strFilesToPrint = null;
                    }

                }
                // Multi-entry step. If the current text has ended but entries remain, another page
                // is requested with _boolSamePage false, so the next call loads the next entry on
                // a fresh page. Example with 3 entries: after the third, the counter is 3 and
                // returns to 0. While a text continues, _boolSamePage true keeps the next call on
                // the same reader.
                if (_strFilesToPrint != null)
                {
                    if (!e.HasMorePages)
                    {
                        if (_strFilesToPrint.Length == _intFilesCounter)
                        {
                            _intFilesCounter = 0;
                            _boolSamePage = false;
                        }
                        else
                        {
                            e.HasMorePages = true;
                            _boolSamePage = false;
                        }

                    }
                    else
                    {
                        _boolSamePage = true;
                    }
                }

                fontPrint.Dispose();
                brush.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception ends the page with whatever has been drawn so far. The exception
                // is logged.
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
            }
        }

        private string GetPrintListLine(string line)
        {
            // Caps list rows at 110 characters: a longer row keeps its first 107 and gets three
            // dots. Example: a 150-character row becomes 107 + 3 = 110 characters.
            if (line.Length > 110)
            {
                return line.Substring(0, 107) + "...";
            }
            return line;
        }

        private string GetLanguageStrings(string strOriginalText, int intMaximumLength)
        {
            // Returns the translated label for a key found in the table, or else the original
            // text, capping the length in both cases; any exception returns the original text
            // unchanged.
            string strTranslatedText = string.Empty; 
            try
            {
                // A key found in the translator table is passed to GTranslate2.Translate. A result
                // whose trimmed length exceeds the cap is cut from the untrimmed result to cap − 3
                // characters plus three dots. Example: cap 15 and a 20-character result give 12 +
                // 3 = 15 characters.
                if (Framework.Application._languageTranslator.TryGetValue(strOriginalText, out strTranslatedText))
                {
                    string strTranslate = GTranslate2.Translate(strTranslatedText);
                    if (strTranslate.Trim().Length > intMaximumLength)
                    {
                        return strTranslate.Substring(0, intMaximumLength - 3) + "...";
                    }
                    else
                    {
                        return strTranslate;
                    }
                }
                else  // to Avoid huge string
                {
                    // A text not in the table is capped at 35 whatever the cap: a longer one
                    // becomes its first 32 trimmed characters plus three dots. Shorter texts come
                    // back untrimmed, so padding such as the PadRight(30) on Signature remains.
                    if (strOriginalText.Trim().Length > 35)
                    {
                        return strOriginalText.Trim().Substring(0, 32) + "...";
                    }
                }
            }
            catch (Exception e)
            {
            }
            return strOriginalText;
        }

        private string Translate(string strTranslate)
        {
            // Passes the text as it is to GTranslate2.Translate, with no translator table lookup
            // and no length cap.
            return GTranslate2.Translate(strTranslate);
        }


        private void btnPrintJO_Click(object sender, EventArgs e)
        {
            // Set only after RemoteON succeeds, so the finally block calls RemoteOFF just when
            // remote mode was switched on.
            bool boolConnected = false;
            // The tab and the button stay disabled for the whole download and preview; the finally
            // block turns them back on whether or not an exception occurs.
            tabESA615MiniPlugIn.Enabled = false;
            try
            {
                    btnPrintJO.Enabled = false;
                    string strJONames = string.Empty;
                    string strJOFileNames = string.Empty;
                    string strSFileNames = string.Empty;
                    string strPrintJOContents = string.Empty;
                    string strJOSummary = string.Empty;
                    List<string> fileToPrint = new List<string>();
                    // The download goes ahead only when ConnectWithDevice leaves the flags showing
                    // a connected ESA615 and at least one job order is checked; otherwise only the
                    // finally block runs.
                    ConnectWithDevice();

                    if(_boolESA615Connected && _boolIsESA615)
                    {
                        if (lvwJOName.CheckedItems.Count > 0)
                        {

                            DisplayHelpWindow(Translate("271171::Getting Job Order(s) from ESA615, please wait..."), true);

                            #region tpgJO
                            if (lvwJOName.CheckedItems.Count >= 0)
                            {
                                // Counts the checked items as they are processed, starting from 0
                                // for the first.
                                int intTempCounter = -1;

                                foreach (ListViewItem listViewReport in lvwJOName.CheckedItems)
                                {
                                    strSFileNames += listViewReport.Text + ",";
                                }
                                if (RemoteON())
                                {
                                    boolConnected = true;
                                    foreach (ListViewItem listViewReport in lvwJOName.CheckedItems)
                                    {
                                        intTempCounter++;
                                        bool boolTempFile = false;
                                        string strTempError = string.Empty;
                                        // Each checked job order is requested by its name with the
                                        // .jbo extension and an R suffix; a false result puts the
                                        // name on the failure list.
                                        boolTempFile = GetFile(listViewReport.Text + ".jbo,R");
                                        if(boolTempFile)
                                        {
                                            strTempError = string.Empty;
                                            strJONames = strJONames + listViewReport.Text + ", ";
                                            string strDate;
                                            strTempError = listViewReport.Text;
                                            #region Header
                                            // Builds comma-separated text for the row loop of
                                            // prnDoc_PrintPage. Each label row starts with a comma
                                            // and puts its value two fields later, as in
                                            // ,Date:,,value, so its first field is empty, it gets
                                            // no rule, and the label sits in the second column.
                                            // Values come from _itdTemplateInfo as it stands after
                                            // this download.
                                            strJOSummary = strPrintJOContents + "\r\n\r\n\r\n,Date:";
                                            strDate = System.DateTime.Today.ToShortDateString();
                                            strJOSummary = strJOSummary + ",," + strDate + "\r\n";
                                            strJOSummary += ",Output Dir:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "JOBORDERPATH") + "\r\n";
                                            strJOSummary += ",Template:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "NAME") + ".mtt\r\n";
                                            strJOSummary += ",Result File:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "NAME") + ".mtr\r\n\r\n\r\n";
                                            strJOSummary += ",DUT Information\r\n\r\n";
                                            strJOSummary += ",Equipment Number:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "DUTEQUIPNUM") + "\r\n";
                                            strJOSummary += ",Serial Number:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "DUTSN") + "\r\n";
                                            strJOSummary += ",Manufacturer:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "DUTMANF") + "\r\n";
                                            strJOSummary += ",Model:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "DUTMODEL") + "\r\n";
                                            strJOSummary += ",Location:";
                                            strJOSummary = strJOSummary + ",," + (string)_itdTemplateInfo.Item(true, "DUTLOC") + "\r\n";
                                            #endregion
                                            fileToPrint.Add(strJOSummary);


                                        }
                                        else
                                        {
                                            strJOFileNames = strJOFileNames + listViewReport.Text + ", ";

                                        }
                                    }
                                    string strJPerror = string.Empty;
                                    // Failed names are joined with commas; the trailing comma and
                                    // space are cut, and a period is added only when more than one
                                    // name failed.
                                    if (strJOFileNames.Length > 0)
                                    {
                                        strJOFileNames = strJOFileNames.Substring(0, strJOFileNames.Length - 2);
                                        strJPerror += Translate("27157::Failed to download the Job Order(s) ");
                                        strJPerror += strJOFileNames;
                                        if (strJOFileNames.Contains(","))
                                        {
                                            strJPerror += ".";
                                        }
                                        if (strJPerror.Length > 0)
                                        {
                                            MessageBox.Show(strJPerror, Translate("22107::Job Order"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                                        }
                                    }

                                    DisplayHelpWindow("", false);
                                  // The summaries become the entries for prnDoc_PrintPage, which
                                  // in job-order mode reads each entry as text and starts each one
                                  // on a fresh page.
                                  _strFilesToPrint = new string[fileToPrint.Count];
                                    for (int i = 0; i < fileToPrint.Count; i++)
                                    {
                                        if (fileToPrint[i].Length > 0)
                                        {
                                            _strFilesToPrint[i] = fileToPrint[i];
                                        }
                                    }

                                        // The preview opens only when at least one download
                                        // succeeded.
                                        if (strJONames.Trim() != string.Empty)
                                        {
                                            CoolPrintPreview.CoolPrintPreviewDialog dlg = new CoolPrintPreview.CoolPrintPreviewDialog();

                                            try
                                            {
                                                dlg.ViewChanged += new EventHandler(dlg_ViewChanged);
                                                _cppdPrintDialog = dlg;
                                                dlg.Document = prnDoc;
                                                dlg.WindowState = FormWindowState.Maximized;
                                                // _intCounter starts at 0 so the split view begins
                                                // with the first row, and _boolPrintJobOrder makes
                                                // prnDoc_PrintPage read entries as text. ShowDialog
                                                // blocks, so these are reset only after the preview
                                                // closes.
                                                _intCounter = 0;
                                                _boolPrintJobOrder = true;
                                                dlg.ShowDialog(this);
                                                _boolPrintJobOrder = false;
                                                _strFilesToPrint = null;
                                                _intCounter = 0;
                                                _boolView = true;
                                            }
                                            finally
                                            {
                                                if (dlg != null)
                                                {
                                                    dlg.Dispose();
                                                }
                                            }
                                        }
                                }
                                else
                                {
                                    // Reached when RemoteON fails, so nothing was downloaded.
                                    MessageBox.Show(Translate("27157::Failed to download the Job Order(s) "), Translate("22107::Job Order"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                                }
                            }
                            #endregion
                        }

                    }

            }
            catch (Exception BtnPrintJobOrderError)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + BtnPrintJobOrderError.Message);
            }
            finally
            {
                // Runs on every path, including errors, so the wait window closes and the controls
                // come back.
                DisplayHelpWindow("", false);
                btnPrintJO.Enabled = true;
                tabESA615MiniPlugIn.Enabled = true;
                if (boolConnected)
                {
                    RemoteOFF();
                }
            }
        }

        private void btnPLJO_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the job-order list as text, places it straight into _srStringFileReader,
                // keeps it in _strPrintFileName and previews it.
                btnPLJO.Enabled = false;
                string str;
                _boolPLDate = false;
                // The first row starts with a comma, so it gets no rule; the date lands in the
                // eighth field, after seven empty ones.
                str = ",,,,,,,Date:";
                str = str + System.DateTime.Today.ToShortDateString() + "\r\n";
                // This title row makes later plain fields on the same page use the 110-character
                // cap of GetPrintListLine instead of translation.
                str += "Job Orders in ESA615\r\n\r\n";
                foreach (ListViewItem lvi in lvwJOName.Items)
                {
                    // Each job order gets one numbered row counting from 1; for example, the third
                    // item becomes "3.  " followed by its name.
                    str += (lvi.Index + 1) + ".  " + lvi.Text + "\r\n";
                }
                _strPrintFileName = str;
                _srStringFileReader = new StringReader(str);
                // The date header is turned off, since the list carries its own date row.
                _boolDate = false;
                {
                    //Wrap the preview dialog in try/finally, this way it will
                    //be disposed of properly when we are finished using it.
                    CoolPrintPreview.CoolPrintPreviewDialog dlg = new CoolPrintPreview.CoolPrintPreviewDialog();

                    try
                    {
                        // The same dialog setup as in btnPrintJO_Click; after the preview closes,
                        // the list text is cleared and the split-view state is reset.
                        dlg.ViewChanged += new EventHandler(dlg_ViewChanged);
                        _cppdPrintDialog = dlg;
                        dlg.Document = prnDoc;
                        dlg.WindowState = FormWindowState.Maximized;
                        dlg.ShowDialog(this);
                        _strPrintFileName = string.Empty;
                        _intCounter = 0;
                        _boolView = true;
                    }
                    finally
                    {
                        if (dlg != null)
                        {
                            dlg.Dispose();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                btnPLJO.Enabled = true;
            }
        }

    }
 
}
