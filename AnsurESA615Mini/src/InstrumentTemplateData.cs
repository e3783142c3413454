/*
 * Parses an instrument template text into three lookups. Key=value lines before a line containing
 * "HEADER" fill a property table, and the test blocks and note blocks that follow fill a
 * test-element table and a notes dictionary. Before parsing, ParseData rebuilds the text so that
 * each test block is directly followed by its related variant blocks, which are blanked at their
 * old position so they appear only once. Item, Count, the properties and Notes read the tables
 * afterwards. ReArrangeTheModules reorders the comma lists under APTYPE, NUMAP and APNAME by
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace AnsurESA615Mini
{
    class InstrumentTemplateData : IDisposable
    {
        /// <summary>
        /// Live notes dictionary, not a copy. Keys are "Name:n", where Name is the
        /// GlobalDataClass.TestNames value for the note's tag and n counts notes under that name
        /// from 1. Values hold the note's continuation lines.
        /// </summary>
        public Dictionary<string, ArrayList> Notes
        {
            get { return _htNotesData; }
        }

        /// <summary>
        /// Property lines keyed by the text before the first '='. Stays null until ParseData
        /// succeeds, and is set back to null by a failed parse or by Dispose.
        /// </summary>
        Hashtable _htCustomData = null;
        /// <summary>
        /// One entry per test element, keyed "1", "2", ... in parse order. Each value is a
        /// Hashtable with int keys from 1: tag name, tag value, then the block's body lines.
        /// </summary>
        Hashtable _htTestElementData;
        /// <summary>
        /// Created once per instance and never cleared by ParseData or Dispose, so a second parse
        /// that yields an existing "Name:n" key makes Dictionary.Add throw.
        /// </summary>
        Dictionary<string, ArrayList> _htNotesData = new Dictionary<string, ArrayList>();
        /// <summary>
        /// Set by the first Dispose call; later calls skip the clearing.
        /// </summary>
        bool _boolDispose;

        /// <summary>
        /// A null strData is not equal to string.Empty, so it reaches ParseData, where Split
        /// throws. An empty string parses nothing, so both tables stay null: Count then throws and
        /// Item returns null.
        /// </summary>
        public InstrumentTemplateData(String strData)
        {
            if (strData != string.Empty)
            {
                ParseData(strData);
            }
            else
            {
                if (_htCustomData != null)
                {
                    _htCustomData = null;
                }

                if (_htTestElementData != null)
                {
                    _htTestElementData = null;
                }
            }
        }

        internal void ParseData(string strData)
        {
            try
            {
                if (strData != string.Empty)
                {
                    #region Conditional Notes for Project.

                    string[] arrString = null;

                    // After this split, lines keep any carriage returns. The rebuilt text below
                    // joins lines with the two-character sequence backslash-n instead, and is
                    // split on that sequence again.
                    arrString = strData.Split('\n');

                    bool boolIsHeaderFound = false;
                    bool boolIsTestData = false;
                    bool boolIsNoteFound = false;

                    // iIndex numbers test elements, iTemp numbers the entries inside the current
                    // element, and htTemp is that element's table.
                    int iIndex = 1;
                    int iTemp = 1;
                    Hashtable htTemp = null;

                    string strTestName = string.Empty;
                    string strNoteTestData = string.Empty;

                    // Notes seen so far for each mapped test name in this call only, so numbering
                    // restarts at 1 on every ParseData call.
                    Dictionary<string, int> dicNoteCountPerTest = new Dictionary<string, int>();

                    int iFrom = 0;
                    string strConvertedString = string.Empty;
                    bool boolCopyMatchingBlock;

                    // Copies the lines up to and including the first "<BODY>" line unchanged. The
                    // last line is never checked here, and iFrom stays 0 when no "<BODY>" line is
                    // found.
                    for (int index = 0; index < arrString.Length - 1; index++)
                    {
                        strConvertedString = strConvertedString + arrString[index] + "\\n";

                        if (arrString[index].Contains("<BODY>"))
                        {
                            iFrom = index;
                            break;
                        }
                    }

                    string strConvertedBody = string.Empty;
                    string strTestDataToConcatenate = string.Empty;
                    bool boolIsTest = false;

                    // Rebuilds the body. Only block header lines and the lines inside TEST, TESTAP
                    // or NOTE blocks are carried into strConvertedBody, so body lines outside any
                    // block are dropped.
                    for (int index = iFrom; index < arrString.Length; index++)
                    {
                        if (boolIsTest)
                        {
                            strConvertedBody = strConvertedBody + arrString[index] + "\\n";

                            // A TEST block has just closed. Unless the next line carries one of
                            // the listed message or check tags, the rest of the text is searched
                            // for related blocks to move here.
                            if (arrString[index].Contains("<\\TEST"))
                            {
                                boolCopyMatchingBlock = false;
                                boolIsTest = false;

                                // index + 1 < Length keeps the look-ahead inside the array when
                                // the block closes on the last line.
                                if (index + 1 < arrString.Length && !arrString[index + 1].Contains("PE-MSGE") && !arrString[index + 1].Contains("PERE") &&
                                            !arrString[index + 1].Contains("USERMSG") && !arrString[index + 1].Contains("CHECKPF") && !arrString[index+1].Contains("CHECKPFNA"))
                                {
                                    // Starts at the closing line itself. Copying switches on at
                                    // any line containing the stored header pattern with %1 as "R"
                                    // or "N", and switches off at a message or check tag or after
                                    // the block's closing line.
                                    for (int kIndex = index; kIndex < arrString.Length; kIndex++)
                                    {
                                        // Example: a stored pattern "<TEST=LISO-P%1ECNC" matches
                                        // headers containing "LISO-PRECNC" or "LISO-PNECNC". When
                                        // the pattern has no %1, both Replace calls return it
                                        // unchanged, so any line containing the shortened header
                                        // matches.
                                        if (arrString[kIndex].Contains(strTestDataToConcatenate.Replace("%1", "R")) || arrString[kIndex].Contains(strTestDataToConcatenate.Replace("%1", "N")))
                                        {
                                            boolCopyMatchingBlock = true;
                                        }

                                        // Checked after the match test, so a line that both
                                        // matches and carries one of these tags is not copied.
                                        if (arrString[kIndex].Contains("USERMSG") || arrString[kIndex].Contains("CHECKPF") || arrString[kIndex].Contains("CHECKPFNA"))
                                        {
                                            boolCopyMatchingBlock = false;
                                        }

                                        if (boolCopyMatchingBlock)
                                        {
                                            strConvertedBody = strConvertedBody + arrString[kIndex] + "\\n";

                                            if (arrString[kIndex].Contains("<\\TEST"))
                                            {
                                                boolCopyMatchingBlock = false;
                                            }

                                            // Blanking the moved line keeps the outer loop from
                                            // emitting it again. When the outer loop later appends
                                            // a blanked line inside a block, it adds an empty
                                            // entry, which the RemoveEmptyEntries split removes.
                                            arrString[kIndex] = string.Empty;
                                        }
                                    }
                                }
                            }
                            else if (arrString[index].Contains("<\\NOTE"))
                            {
                                // A NOTE block ends the same way, but no related blocks are
                                // searched for.
                                boolIsTest = false;
                            }
                        }

                        // Checked after the inside-block append above, so a header line is
                        // recorded here as the start of a new block and as the pattern for the
                        // next search.
                        if (arrString[index].Contains("<TEST=") || arrString[index].Contains("<TESTAP=") || arrString[index].Contains("<NOTE="))
                        {
                            strConvertedBody = strConvertedBody + arrString[index] + "\\n";

                            strTestDataToConcatenate = arrString[index];

                            boolIsTest = true;

                            // Strips a known ending so the remaining prefix matches headers with
                            // other endings. Replace removes every occurrence of the text, not
                            // only the trailing one. Longer endings such as "PRECNC>" are tested
                            // before "ECNC>", so the first listed match wins.
                            if (strTestDataToConcatenate.EndsWith("PNNC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PNNC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PNNO>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PNNO>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PRNC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PRNC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PRNO>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PRNO>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PNECNC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PNECNC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PNECNO>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PNECNO>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PNEONC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PNEONC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PRECNC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PRECNC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PRECNO>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PRECNO>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("PREONC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("PREONC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("ECNC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("ECNC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("AEO>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("AEO>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.EndsWith("AEC>"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("AEC>", string.Empty);
                            }
                            else if (strTestDataToConcatenate.Contains("LMAP-OPEN-PRECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LMAP-OPEN-PRECNC", "LMAP-OPEN-P%1ECNC");
                            }
                            else if (strTestDataToConcatenate.Contains("LMAP-OPEN-PNECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LMAP-OPEN-PNECNC", "LMAP-OPEN-P%1ECNC");
                            }
                            else if (strTestDataToConcatenate.Contains("LMAP-GND-PRECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LMAP-GND-PRECNC", "LMAP-GND-P%1ECNC");
                            }
                            else if (strTestDataToConcatenate.Contains("LMAP-GND-PNECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LMAP-GND-PNECNC", "LMAP-GND-P%1ECNC");
                            }
                            else if (strTestDataToConcatenate.Contains("LISO-PRECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LISO-PRECNC", "LISO-P%1ECNC");
                            }
                            else if (strTestDataToConcatenate.Contains("LISO-PNECNC"))
                            {
                                strTestDataToConcatenate = strTestDataToConcatenate.Replace("LISO-PNECNC", "LISO-P%1ECNC");
                            }
                        }
                    }

                    // The original last line, never visited by the first loop, is appended as is.
                    // The result is: the head through "<BODY>", then the reordered blocks, then
                    // that line.
                    strConvertedString = strConvertedString + strConvertedBody + arrString[arrString.Length - 1];

                    // Example: "A\\nB\\n\\nC" splits to A, B, C; the empty entries come from
                    // blanked lines.
                    arrString = strConvertedString.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);

                    #endregion Conditional Notes for Project.

                    if (_htCustomData != null)
                    {
                        _htCustomData = null;
                    }

                    if (_htTestElementData != null)
                    {
                        _htTestElementData = null;
                    }

                    // Fresh tables on every parse. The parsing loop starts at index 1, so the
                    // first line of the rebuilt text is never read.
                    _htCustomData = new Hashtable();
                    _htTestElementData = new Hashtable();

                    // Parsing header data
                    for (int index = 1; index < arrString.Length; index++)
                    {
                        // Maintain property dictionary
                        if (arrString[index].Contains("HEADER"))
                        {
                            // From here on no line reaches the property table; every later line is
                            // checked only against the test and note rules.
                            boolIsHeaderFound = true;
                            continue;
                        }
                        else if (boolIsHeaderFound)
                        {
                            if (arrString[index].Contains("<TEST") || boolIsTestData)
                            {
                                // Any line containing '=' starts a new element, even inside an
                                // open block. Only lines without '=' become body entries of the
                                // current element.
                                if (arrString[index].Split('=').Length > 1)
                                {
                                    htTemp = new Hashtable();
                                    iTemp = 1;

                                    _htTestElementData.Add(iIndex.ToString(), htTemp);
                                    iIndex++;

                                    // Example: "<TEST=ABC>" gives entry 1 "TEST" and entry 2
                                    // "ABC". Text after a second '=' is not stored.
                                    htTemp.Add(iTemp, arrString[index].Split('=')[0].Replace("<", string.Empty));
                                    iTemp++;
                                    htTemp.Add(iTemp, arrString[index].Split('=')[1].Replace(">", string.Empty));
                                    iTemp++;
                                    boolIsTestData = true;
                                }
                                else
                                {
                                    // Body lines are stored as they are. The closing "<\TEST" line
                                    // is not stored and only ends the block.
                                    if (!arrString[index].Contains("<\\TEST"))
                                    {
                                        htTemp.Add(iTemp, arrString[index]);
                                        iTemp++;
                                    }
                                    else
                                    {
                                        boolIsTestData = false;
                                    }
                                }
                            }

                            // Independent of the test branch above, so a line can feed both
                            // tables.
                            if (arrString[index].Contains("<NOTE") || boolIsNoteFound)
                            {
                                if (arrString[index].Split('=').Length > 1)
                                {
                                    int intValue = 1;
                                    strTestName = arrString[index].Split('=')[1].Replace(">", string.Empty);

                                    // Maps the trimmed tag value through
                                    // GlobalDataClass.TestNames. Notes are grouped and keyed by
                                    // the mapped name, not the raw value.
                                    strTestName = GlobalDataClass.TestNames[strTestName.Trim()];

                                    // Example: a second note for "X" gets intValue 2 and key
                                    // "X:2". The first note gets 1 through the Add in the else
                                    // branch.
                                    if (dicNoteCountPerTest.ContainsKey(strTestName))
                                    {
                                        intValue = dicNoteCountPerTest[strTestName] + 1;
                                    }
                                    else
                                    {
                                        dicNoteCountPerTest.Add(strTestName, intValue);
                                    }

                                    strNoteTestData = string.Format("{0}:{1}", strTestName, intValue);

                                    // Dictionary.Add throws ArgumentException if this key already
                                    // exists in the instance's notes.
                                    _htNotesData.Add(strNoteTestData, new ArrayList());

                                    dicNoteCountPerTest[strTestName] = intValue;
                                    boolIsNoteFound = true;
                                }
                                else
                                {
                                    if (!arrString[index].Contains("<\\NOTE"))
                                    {
                                        // Continuation lines go to the latest note for the current
                                        // name, whose number is held in dicNoteCountPerTest.
                                        strNoteTestData = string.Format("{0}:{1}", strTestName, dicNoteCountPerTest[strTestName]);
                                        _htNotesData[strNoteTestData].Add(arrString[index]);
                                    }
                                    else
                                    {
                                        // Clearing the name ends the note block, so later lines
                                        // are not added to this note.
                                        boolIsNoteFound = false;
                                        strTestName = string.Empty;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Lines before "HEADER" with no '=' are skipped; only index 0 and 1 of
                            // the split are used.
                            if (arrString[index].Split('=').Length > 1)
                            {
                                // Only this key has its value rewritten before storage. Other keys
                                // keep their raw value.
                                if (arrString[index].Split('=')[0] == "ESA615CALDATE")
                                {
                                    if (arrString[index].Split('=')[1] != string.Empty)
                                    {
                                        string tempDataBeforDate = arrString[index].Split('=')[0];
                                        string tempDataOnDate = arrString[index].Split('=')[1];

                                        // Removes every "M" and turns every "D" and "Y" into "/".
                                        // Example: "M1D2Y3" becomes "1/2/3".
                                        if (tempDataOnDate.Contains("M"))
                                        {
                                            tempDataOnDate = tempDataOnDate.Replace("M", "") ;
                                        }
                                        if (tempDataOnDate.Contains("D"))
                                        {
                                            tempDataOnDate = tempDataOnDate.Replace("D", "/");
                                        }
                                        if (tempDataOnDate.Contains("Y"))
                                        {
                                            tempDataOnDate = tempDataOnDate.Replace("Y", "/");
                                        }

                                        arrString[index] = tempDataBeforDate + '=' + tempDataOnDate;
                                    }
                                }

                                // The first occurrence of a key wins; later duplicates are
                                // ignored.
                                if (!_htCustomData.Contains(arrString[index].Split('=')[0]))
                                {
                                    _htCustomData.Add(arrString[index].Split('=')[0], arrString[index].Split('=')[1]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed parse leaves both tables null, so Item returns null and Count throws
                // until a later parse succeeds. Notes added before the failure stay in the
                // dictionary.
                _htCustomData = null;
                _htTestElementData = null;

                throw e;
            }
        }

        /// <summary>
        /// Reads from the property table when isCustomData is true, or from the test-element table
        /// when false. A test-element key is "1", "2", ... and returns that element's Hashtable.
        /// </summary>
        internal object Item(bool isCustomData, string strKey)
        {
            try
            {
                if (isCustomData)
                {
                    if (_htCustomData.Contains(strKey))
                    {
                        return _htCustomData[strKey];
                    }
                    else
                    {
                        // A missing key yields string.Empty, not null, so callers can call
                        // ToString on it.
                        return string.Empty;
                    }
                }
                else
                {
                    if (_htTestElementData.Contains(strKey))
                    {
                        return _htTestElementData[strKey];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            catch
            {
            }

            // Reached only when the lookup threw, for example on a null table or a null key, which
            // Hashtable.Contains rejects.
            return null;
        }

        /// <summary>
        /// Unlike Item, this does not catch errors, so it throws NullReferenceException when the
        /// chosen table is null.
        /// </summary>
        internal int Count(bool isCustomData)
        {
            if (isCustomData)
            {
                return _htCustomData.Count;
            }
            else
            {
                return _htTestElementData.Count;
            }
        }

        /// <summary>
        /// Exposes the live property table; the setter replaces it, and Item, Count and
        /// ReArrangeTheModules then use the new table.
        /// </summary>
        internal Hashtable CustomData
        {
            get
            {
                return _htCustomData;
            }
            set
            {
                _htCustomData = value;
            }
        }

        /// <summary>
        /// Exposes the live test-element table; the setter replaces it for later Item and Count
        /// calls.
        /// </summary>
        internal Hashtable TestElementData
        {
            get
            {
                return _htTestElementData;
            }
            set
            {
                _htTestElementData = value;
            }
        }




        /// <summary>
        /// Changes the given instance's property table in place and returns the same object. NUMAP
        /// and APNAME must each hold at least as many comma entries as APTYPE, or indexing them
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static InstrumentTemplateData ReArrangeTheModules(InstrumentTemplateData template)
        {
            string strNewApTypes = string.Empty;
            string strNewNumAp = string.Empty;
            string strNewApNames = string.Empty;
            string strAPTYPE_Normal_AP = string.Empty;
            string strNUMAP_Normal_AP = string.Empty;
            string strAPNAME_Normal_AP = string.Empty;
            string strAPTYPE_LISO = string.Empty;
            string strNUMAP_LISO = string.Empty;
            string strAPNAME_LISO = string.Empty;
            string strAPTYPE_NON_LISO = string.Empty;
            string strNUMAP_NON_LISO = string.Empty;
            string strAPNAME_NON_LISO = string.Empty;

            // A missing APTYPE gives string.Empty, which splits into one empty entry that matches
            // no case, so all three keys end up empty.
            string strAPType = template.Item(true, "APTYPE").ToString();

            // Types are trimmed and upper-cased; NUMAP and APNAME entries are copied with the same
            // index, untrimmed. Types not listed below are dropped together with their NUMAP and
            // APNAME entries.
            for (int index = 0; index < strAPType.Split(',').Length; index++)
            {
                switch (strAPType.Split(',')[index].Trim().ToUpper())
                {
                    // "ISOL" is written back as "B", so the output holds only the labels B, BF and
                    // CF.
                    case "B":
                    case "ISOL":
                        strAPTYPE_Normal_AP += "B,";
                        strNUMAP_Normal_AP += template.Item(true, "NUMAP").ToString().Split(',')[index] + ",";
                        strAPNAME_Normal_AP += template.Item(true, "APNAME").ToString().Split(',')[index] + ",";
                        break;
                    case "BF":
                        strAPTYPE_LISO += "BF,";
                        strNUMAP_LISO += template.Item(true, "NUMAP").ToString().Split(',')[index] + ",";
                        strAPNAME_LISO += template.Item(true, "APNAME").ToString().Split(',')[index] + ",";
                        break;
                    // "CF-PAD" and "NON ISOL" are both written back as "CF".
                    case "CF":
                    case "CF-PAD":
                    case "NON ISOL":
                        strAPTYPE_NON_LISO += "CF,";
                        strNUMAP_NON_LISO += template.Item(true, "NUMAP").ToString().Split(',')[index] + ",";
                        strAPNAME_NON_LISO += template.Item(true, "APNAME").ToString().Split(',')[index] + ",";
                        break;
                }
            }

            // The groups are joined in the order B, BF, CF, and only the CF part loses its
            // trailing comma. Example: APTYPE "CF,B,BF" with NUMAP "1,2,3" gives "B,BF,CF" and
            // "2,3,1". Input "BF,B" gives "B,BF," with a trailing comma.
            strNewApTypes = strAPTYPE_Normal_AP + strAPTYPE_LISO + (strAPTYPE_NON_LISO.Length > 0 ? strAPTYPE_NON_LISO.Substring(0, strAPTYPE_NON_LISO.Length - 1) : string.Empty);
            strNewNumAp = strNUMAP_Normal_AP + strNUMAP_LISO + (strNUMAP_NON_LISO.Length > 0 ? strNUMAP_NON_LISO.Substring(0, strNUMAP_NON_LISO.Length - 1) : string.Empty);
            strNewApNames = strAPNAME_Normal_AP + strAPNAME_LISO + (strAPNAME_NON_LISO.Length > 0 ? strAPNAME_NON_LISO.Substring(0, strAPNAME_NON_LISO.Length - 1) : string.Empty);

            // The indexer overwrites or adds each key, and throws NullReferenceException if the
            // property table is null.
            template._htCustomData["APTYPE"] = strNewApTypes;
            template._htCustomData["NUMAP"] = strNewNumAp;
            template._htCustomData["APNAME"] = strNewApNames;

            return template;
        }

        #region IDisposable Members

        /// <summary>
        /// Explicit interface member, so it is reachable only through an IDisposable reference,
        /// such as a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Clears and then drops both tables, so Item returns null and Count throws afterwards. The
        /// notes dictionary is left as it is.
        /// </summary>
        private void Dispose(bool boolDisposing)
        {
            if (!_boolDispose)
            {
                if (boolDisposing)
                {
                    if (_htCustomData != null)
                    {
                        _htCustomData.Clear();
                    }
                    if (_htTestElementData != null)
                    {
                        _htTestElementData.Clear();
                    }

                    _htCustomData = null;
                    _htTestElementData = null;
                }
            }
            // Set even when boolDisposing is false, so a later call does nothing.
            _boolDispose = true;
        }

        #endregion IDisposable Memberse
    }
}
