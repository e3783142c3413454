/*
 * Turns the instrument's template and result data into an Ansur-style XML document rooted at
 * METRONFile, and converts between that data and a comma-separated report. SaveToAnsurFile writes
 * a header, an autosequence element and one TestElement per test. Test keys are mapped to IDs
 * through TestElementID and TestContainerID. While writing, AddTestElement fills per-container
 * record lists in fields; UpdateOverallStatus marks them with statuses and AddRecord writes them
 * as results. SaveToCSVformat runs the same pass and formats those lists as a report.
 * CovertCSVToMTR parses such a report back into template data and saves it as a result file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using AnsurESA615Mini.Framework.Xml;

namespace AnsurESA615Mini
{
    /// <summary>
    /// Keeps the state of one save in fields: the element ID counter, the record lists and the
    /// overall status. All of these change as a side effect of writing test elements, so the
    /// Template part of a save must finish before the Record section or the CSV report reads them.
    /// </summary>
    internal class XMLData : BaseXmlData, IDisposable
    {
        /// <summary>
        /// Incremented before each TestElement ID is written, so the first element in a file gets
        /// ID 1. AddPlugInDataAutoseq, AddGeneralListTest and AddTestElement all draw from it.
        /// AddTestElement also copies each value into the record list, so every result item can
        /// point back at the element that produced it.
        /// </summary>
        private int _intElementIDCounter;
        /// <summary>
        /// Number of record lists moved into _htRecordData. It is pre-incremented before it is used
        /// as a key, so keys run "1", "2", "3" with no gap. The read loops in SaveToAnsurFile and
        /// SaveToCSVformat walk from 1 to Count and rely on that.
        /// </summary>
        private int _intRecordCount;
        /// <summary>
        /// Set once in the constructor and switched to DataFile by CovertCSVToMTR. It decides the
        /// METRONFile Type attribute, how the template name is made, whether a record table and
        /// Record section exist, and which checklist field becomes the step description.
        /// </summary>
        private FileType _flType;
        /// <summary>
        /// Maps a record number, as a string, to a finished record list. It is created only for
        /// data files, so for templates it stays null and the flushes in AddTestElement store
        /// nothing.
        /// </summary>
        private Hashtable _htRecordData;
        /// <summary>
        /// Template data of the current save. Nearly every writer helper reads its settings by key
        /// through Item(true, key), such as APNAME, APTYPE or MULTIPETEST, so it must be set by
        /// SaveToAnsurFile before any helper runs.
        /// </summary>
        private InstrumentTemplateData _itdInstrumentData;
        /// <summary>
        /// Record list of the test or container currently being written. AddTestElement appends
        /// element IDs, plugin names, test IDs, descriptions, selected result lines and "DONE" to
        /// it. It moves the list into _htRecordData whenever a new container or a container-less
        /// element begins.
        /// </summary>
        private ArrayList _alRecordData;
        /// <summary>
        /// Starts as Passed and is updated from each result line in AddTestElement. Once it is
        /// Failed it no longer changes. It supplies the Status of the record header and of the
        /// autosequence result item.
        /// </summary>
        private TestStatus _tsOverallStatus;
        /// <summary>
        /// Set after the first Dispose call, so later calls skip the cleanup.
        /// </summary>
        private bool _boolDispose;
        /// <summary>
        /// True when the current element's flags are not found in the flags of the previous flagged
        /// element. It is recomputed for each element and reset at the start of every save, and it
        /// forces a new container and record list.
        /// </summary>
        private bool _boolDifferentTestConfig;
        /// <summary>
        /// Passed to AddPEREPlugInData, which writes SkipCalibration as "1" when it is true and "0"
        /// otherwise.
        /// </summary>
        private bool _boolSkipCalibration;
        /// <summary>
        /// Flags of the last flagged element, in the form "flag4" or "flag4-flag5". It is cleared
        /// at the start of each save and by any element that carries no flags.
        /// </summary>
        private string _strCustomCofiguration = string.Empty;
        private string _strPreviousTest = string.Empty;
        private double _fltLanguageTest = 7.7;
        /// <summary>
        /// Separator looked for in the formatted test number above.
        /// </summary>
        private string _strComma = ",";

        private int _intFileType;
        /// <summary>
        /// Copied from the IsCsvFile argument before the test loop. AddTestElement keeps record
        /// lists of AVPI test-ID-500 elements only while this is true.
        /// </summary>
        private bool _boolIsCsvFile;
        /// <summary>
        /// Builds an instance for one kind of output. The same instance is then used for a save,
        /// and its fields carry the counters and record lists built during that save.
        /// </summary>
        public XMLData(int intFileType)
        {
            _intElementIDCounter = 0;
            // The integer is cast without a range check: 0 gives DataFile, 1 TemplateFile and 2
            // CSVToMtrFile, in declaration order. With CSVToMtrFile the switches in
            // SaveToAnsurFile match no case, so neither a Type attribute nor a template name is
            // written.
            _flType = (FileType)intFileType;
            // A run whose result lines never change the status therefore reports Passed.
            _tsOverallStatus = TestStatus.Passed;
        }
        /// <summary>
        /// Creates an Ansur XML file.
        /// </summary>
        internal void SaveToAnsurFile(InstrumentTemplateData itdTemplateData, string strFilename, bool IsCsvFile)
        {
            // Writes the whole document in one pass. The Template part must come first, because
            // writing its test elements is what fills the record lists that the Record section
            // then reads. The writer starts as null so the finally block can tell whether a file
            // was opened at all.
            XmlWriter xmlwWriter = null;
            // A null template ends the method before any file is created. Nothing is written and
            // no error is raised, and the finally block finds no writer to close.
            if (itdTemplateData != null)
                _itdInstrumentData = itdTemplateData;
            else
            {
                return;
            }
            try
            {
                // Indented UTF-8 output with an XML declaration. WriteStartDocument below emits
                // that declaration.
                XmlWriterSettings xmlSetings = new XmlWriterSettings();
                xmlSetings.Indent = true;
                xmlSetings.OmitXmlDeclaration = false;
                xmlSetings.Encoding = Encoding.UTF8;

                // XmlWriter.Create opens the path for writing and replaces an existing file. If
                // the path cannot be opened it throws, and the catch below logs the message and
                // rethrows.
                xmlwWriter = XmlWriter.Create(strFilename, xmlSetings);

                xmlwWriter.WriteStartDocument();
                // Root element of the file, with the file type and format version as attributes.
                xmlwWriter.WriteStartElement("METRONFile");

                switch (_flType)
                {
                    case FileType.DataFile:
                        WriteAtt(xmlwWriter, "Type", "Record");
                        // A fresh record table for each data-file save. Its existence is what
                        // later makes AddTestElement store finished record lists and this method
                        // write the Record section.
                        _htRecordData = new Hashtable();
                        break;
                    case FileType.TemplateFile:
                        WriteAtt(xmlwWriter, "Type", "Template");
                        break;
                }
                WriteAtt(xmlwWriter, "Version", "2.0.1");
                // Writes the Application block with its Kernel, Interface and PlugIn entries.
                // AddHeaderText closes the block again, so Template follows it as a sibling under
                // the root.
                AddHeaderText(ref xmlwWriter);

                xmlwWriter.WriteStartElement("Template");

                switch (_flType)
                {
                    case FileType.DataFile:
                        // Result files name their template after the MASTERFILE setting instead of
                        // the output filename.
                        WriteAtt(xmlwWriter, "Name", (string)_itdInstrumentData.Item(true, "MASTERFILE"));
                        break;
                    case FileType.TemplateFile:
                        // The template name is the filename without its folder and without its
                        // last four characters (such as ".csv"), plus ".mtt". Example:
                        // "C:\\a\\run.csv" gives "run.mtt".
                        WriteAtt(xmlwWriter, "Name", strFilename.Substring(strFilename.LastIndexOf("\\"),
                            strFilename.Length - strFilename.LastIndexOf("\\") - 4).Trim('\\') + ".mtt");
                        break;
                }

                // All test elements written below go inside this element.
                xmlwWriter.WriteStartElement("TemplateData");

                // Test ID of the container TestElement that is currently open, or 0 when none is
                // open. AddTestElement reads and updates it by reference across the whole loop, so
                // the grouping carries from one test to the next.
                int intTestCont = 0;

                // The autosequence element takes the first element ID. AddPlugInDataAutoseq leaves
                // its TestElement open, so every later test element is written nested inside it
                // until the end-element calls after the loop.
                AddPlugInDataAutoseq(ref xmlwWriter);

                // The operator-ID setting decides whether a general-list element is written. The
                // Record section checks the same setting before AddGeneralListRecord, so element
                // and result stay in step.
                if (itdTemplateData.Item(true, "ESA615OPID") != null)
                {
                    AddGeneralListTest(ref xmlwWriter);
                }
                // Both values carry over from one element to the next, so they are reset here
                // before the first element is compared.
                _boolDifferentTestConfig = false;
                _strCustomCofiguration = string.Empty;
                //Update test configuaretion in case of MultiPE.
                if (((string)_itdInstrumentData.Item(true, "MULTIPETEST") == "YES") && !IsCsvFile)
                {
                    // Only result data with the multi-PE setting, and not a CSV export, is
                    // regrouped. UpdatePETests changes the template's own test table in place, so
                    // the merged entries and emptied slots are what the loop below sees.
                    UpdatePETests(itdTemplateData);
                }
                // Kept in a field because AddTestElement reads it when it decides whether AVPI
                // test-ID-500 record lists are kept.
                _boolIsCsvFile = IsCsvFile;
                // Test elements are keyed "1".."n" as strings. Entries nulled by UpdatePETests are
                // skipped in AddTestElement through its null check.
                for (int intTestCounter = 1; intTestCounter <= itdTemplateData.Count(false); intTestCounter++)
                {
                    // intTestCont is passed by reference, so the open container's ID moves from
                    // each test to the next and a test of the same container is written without a
                    // second header.
                    AddTestElement(ref xmlwWriter, (Hashtable)itdTemplateData.Item(false, intTestCounter.ToString()), ref intTestCont);
                }
                // A container TestElement still open after the last test is closed here.
                if (intTestCont != 0)
                {
                    // Closes the last container TestElement. AddTestElement only closes a
                    // container when a later element needs it closed, so the final one is still
                    // open here.
                    xmlwWriter.WriteEndElement();
                }
                // These three close TemplateData, Template and Application. The order matches the
                // start elements above.
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();

                // For data files the Setup and Record parts follow the template. AddSetup leaves
                // its Setup element open, so the Record element is written inside it.
                if (_flType == FileType.DataFile)
                {
                    // Writes the standard, the DUT item list and the instrument block.
                    AddSetup(ref xmlwWriter);
                    //If _alRecord and _htRecordData has value they are from old autoseqence, add that value to _htRecordData
                    if (_alRecordData != null && _htRecordData != null && _alRecordData != null && _alRecordData.Count > 0)
                    {
                        // The last record list is still pending after the test loop, because lists
                        // are only stored when the next group starts. It gets its statuses and a
                        // record number here, so the final test is not lost.
                        UpdateOverallStatus(ref _alRecordData);
                        // Record numbers are pre-incremented, so keys start at "1" and match the
                        // read loop below.
                        _htRecordData.Add((++_intRecordCount).ToString(), _alRecordData);
                    }
                    // Only data files have a record table, so templates get no Record section.
                    if (_htRecordData != null)
                    {
                        xmlwWriter.WriteStartElement("Record");
                        // The header status comes from _tsOverallStatus, which the test loop above
                        // has already settled.
                        AddRecordHeader(ref xmlwWriter);
                        xmlwWriter.WriteStartElement("ResultData");


                        // Result item for the autosequence element, referring to element ID 1. It
                        // stays open, so the general-list and test result items below nest inside
                        // it.
                        AddAutoSeqRecord(ref xmlwWriter);

                        if (itdTemplateData.Item(true, "ESA615OPID") != null)
                        {
                            // Refers to element ID 2, the general-list element that
                            // AddGeneralListTest wrote under the same operator-ID condition.
                            AddGeneralListRecord(ref xmlwWriter);
                        }
                        //Add interate through ArrayList to add proper values for all tests
                        for (int intRecordTags = 1; intRecordTags <= _htRecordData.Count; intRecordTags++)
                        {
                            // Record lists are read in key order "1" to "n", which is the order in
                            // which their test elements were written.
                            AddRecord(ref xmlwWriter, (ArrayList)_htRecordData[intRecordTags.ToString()]);
                        }

                        // In order, these three close the autosequence ResultItem left open by
                        // AddAutoSeqRecord, then ResultData, then Record.
                        xmlwWriter.WriteEndElement();
                        xmlwWriter.WriteEndElement();
                        // Setup, opened by AddSetup, is still open after these three calls.
                        xmlwWriter.WriteEndElement();
                    }
                }
                // This closes METRONFile. WriteEndDocument in finally closes anything still open
                // when an exception occurs.
                xmlwWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
                // Rethrowing with "throw ex" resets the stack trace to this point. The log line
                // above holds only the message.
                throw ex;
            }
            finally
            {
                // Runs even on the early-return path once the writer exists. When the filename
                // cannot be opened, xmlwWriter is still null here and there is nothing to close.
                if (xmlwWriter != null)
                {
                    try
                    {
                        // WriteEndDocument closes any elements still open. The inner finally
                        // closes the file whether or not that call succeeds.
                        xmlwWriter.WriteEndDocument();
                    }
                    finally
                    {
                        // Close flushes the buffered output and releases the file.
                        xmlwWriter.Close();
                    }
                }
            }
        }

        private void ArrangeTestElements(InstrumentTemplateData itdTemplateData)
        {
            int intTestCount = 0;
            Hashtable htParent = null;
            htParent = itdTemplateData.TestElementData;
            intTestCount = htParent.Count;
            for (int intParentCount = 1; intParentCount <= intTestCount; intParentCount++)
            {
                Hashtable htElementParent = (Hashtable)htParent[intParentCount.ToString()];
            }
        }

        /// <summary>
        /// Update PE tests in the pattern of Multi PE and add PE resistance as last test.
        /// </summary>
        /// <param name="itdTemplateData"></param>
        private void UpdatePETests(InstrumentTemplateData itdTemplateData)
        {
            // blnPEMESSAGE is true while inside a run that began with a "PE-MSGE" entry.
            // intMSGCount holds the position of the latest message, so only the entry right after
            // it is examined for merging.
            bool blnPEMESSAGE = false;
            int intMSGCount = 0;
            // Keys 1 to 3 of a test entry are its kind, test key and reading, so merged readings
            // start at key 4 and count upward.
            int intPEResCount = 4;
            // Position of the last entry seen outside a run. The merged target is written back one
            // slot after it.
            int intStartIndex = 0;
            Hashtable htParent = null;
            Hashtable htTestElement = null;
            // Target entry that collects merged readings. It stays empty until a run finds its
            // first PE resistance.
            Hashtable htPEData = new Hashtable();
            int intTestCount = 0;
            // Counts merged readings in the current run. The run ends when it reaches six.
            int intTestCout = 0;
            // TestElementData is the template's own table, so every change below is visible to
            // SaveToAnsurFile's test loop.
            htParent = itdTemplateData.TestElementData;
            intTestCount = htParent.Count;

            // Each "PE-MSGE" entry starts a run. The resistance entries that follow are merged
            // into the first one. Their values go at keys 4, 5 and so on, and their own slots are
            // set to null.
            for (int intParentCount = 1; intParentCount <= intTestCount; intParentCount++)
            {
                // Keys are the strings "1" to "n". Slots set to null earlier in this loop are
                // skipped by the null check that follows.
                htTestElement = (Hashtable)htParent[intParentCount.ToString()];
                if (htTestElement != null)
                {
                    if (blnPEMESSAGE)
                    {
                        // Inside a run, a new message only moves the marker, so the resistance
                        // right after it is the next entry examined.
                        if (htTestElement[2].ToString().Contains("PE-MSGE"))
                        {
                            intMSGCount = intParentCount;
                        }
                        else if (intParentCount == intMSGCount + 1)
                        {
                            // Only a PE resistance right after a message is merged. Any other
                            // entry in that slot leaves the run open, and the next entry that is
                            // not directly after a message ends the run.
                            if (htTestElement[2].ToString().Contains("PERE"))
                            {
                                if (htPEData.Count == 0)
                                {
                                    // The first PE resistance after a message becomes the target
                                    // that collects later readings.
                                    htPEData = htTestElement;
                                }
                                else
                                {
                                    // A target with fewer than three entries takes no readings,
                                    // but the current entry is still set to null below.
                                    if (htPEData.Count >= 3)
                                    {
                                        intTestCout++;
                                        // Only a target whose third entry has comma-separated
                                        // fields takes merged readings. Readings marked with "I"
                                        // are not copied.
                                        if (htPEData[3].ToString().Contains(","))
                                        {

                                            if (!htTestElement[3].ToString().Contains("I"))
                                            {
                                                // The reading at key 3 of the merged entry is copied
                                                // to the next free key of the target. Example: the
                                                // first copied reading goes to key 4, the next to
                                                // key 5.
                                                htPEData[intPEResCount] = htTestElement[3];
                                                intPEResCount++;
                                            }
                                            // After six merged readings the run ends, so the next
                                            // entries are treated normally.
                                            if (intTestCout == 6)
                                            {
                                                // Ending the run here clears the flag, so the
                                                // !blnPEMESSAGE block below writes the target back
                                                // in this same pass.
                                                blnPEMESSAGE = false;
                                                intMSGCount = 0;
                                                intTestCout = 0;
                                            }
                                        }
                                    }
                                    // Merged entries are removed from the test list so they are
                                    // not written as separate elements.
                                    htParent[intParentCount.ToString()] = null;
                                }
                            }
                        }
                        else
                        {
                            // An entry that is neither a message nor the slot after one ends the
                            // run, and the target is written back just below.
                            blnPEMESSAGE = false;
                            intMSGCount = 0;
                        }
                    }
                    if (!blnPEMESSAGE)
                    {
                        if (htPEData != null && htPEData.Count > 0)
                        {
                            // When a run ends, the merged target is written back at the slot after
                            // the last non-run entry, which is the message slot's successor. It
                            // replaces whatever was there.
                            htParent[(intStartIndex + 1).ToString()] = htPEData;
                            // A new empty target and a reset key counter prepare for the next run.
                            htPEData = new Hashtable();
                            intPEResCount = 4;
                        }
                        // When a message entry is reached, this runs before blnPEMESSAGE is set.
                        // intStartIndex therefore holds the message's own position, and the
                        // write-back lands on the first resistance slot, which already holds the
                        // target.
                        intStartIndex = intParentCount;
                    }
                    // Checked last, so a message met outside a run first records intStartIndex
                    // above and then opens the run.
                    if (htTestElement[2].ToString().Contains("PE-MSGE"))
                    {
                        blnPEMESSAGE = true;
                        intMSGCount = intParentCount;
                    }
                }
            }

        }

        #region sub routine to create header part to output file

        /// <summary>
        /// Writes the Application block naming the application, kernel, interface and plug-in, each
        /// with a version attribute. Errors are swallowed, so a failure here leaves the block
        /// partly written while the save continues.
        /// </summary>
        private void AddHeaderText(ref XmlWriter xmlwWriter)
        {
            try
            {
                xmlwWriter.WriteStartElement("Application");
                WriteAtt(xmlwWriter, "Name", "Ansur");
                WriteAtt(xmlwWriter, "Version", Framework.Application.ReturnAnsurVesrion);
                xmlwWriter.WriteStartElement("Kernel");
                WriteAtt(xmlwWriter, "Name", "CTestExecutive");
                WriteAtt(xmlwWriter, "Version", "1.2.0");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Interface");

                WriteAtt(xmlwWriter, "Name", "XML Parser");
                WriteAtt(xmlwWriter, "Version", "2.0.1");

                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("PlugIn");

                WriteAtt(xmlwWriter, "Name", "ESA615");
                WriteAtt(xmlwWriter, "Version", "1.0.3");

                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }

        #endregion
        #region Sub routine for adding test elements
        /// <summary>
        /// Add test elements.
        /// Check for Multi PE REsitance.
        /// 1. Add Continuity as first test. 
        /// 2. Then check if it is MultiPE
        /// </summary>
        /// <param name="xmlwWriter"></param>
        /// <param name="htTestElement"></param>
        /// <param name="intContTestID"></param>
        private void AddTestElement(ref XmlWriter xmlwWriter, Hashtable htTestElement, ref int intContTestID)
        {
            // Writes one template test entry as XML and adds its data to the current record list.
            // The entry is a Hashtable keyed 1 (kind: TEST, TESTAP or NOTE), 2 (test key such as
            // PERE) and 3 onward (result or limit lines). Container tests write a header once and
            // then one TestElement per measurement, and intContTestID carries the open container
            // from one call to the next.
            try
            {
                bool boolIsMeasurement = false;
                bool boolMultiPETest = false;
                // Read for each entry. It decides below whether every PE resistance line is kept
                // or only one line per key.
                boolMultiPETest = (((string)_itdInstrumentData.Item(true, "MULTIPETEST") == "YES") ? true : false);
                if (htTestElement != null)
                {
                    bool blnIsTest = false;
                    bool blnIsContainer = false;
                    bool boolNotes = false;
                    string strKey;
                    string strLanguageTestType = string.Empty;
                    ArrayList alElementId = null;
                    // TESTAP marks a measurement that is still written when only its first field
                    // carries the "I" marker. NOTE entries are not written at all, because the
                    // block below requires !boolNotes.
                    switch (htTestElement[1].ToString())
                    {
                        case "TEST":
                            blnIsTest = true;
                            break;
                        case "TESTAP":
                            boolIsMeasurement = true;
                            blnIsContainer = true;
                            break;
                        case "NOTE":
                            boolNotes = true;
                            break;
                        default:
                            blnIsTest = false;
                            blnIsContainer = false;
                            break;
                    }

                    // Notes, and entries without a key at position 2, produce no element and leave
                    // the record list untouched.
                    if (htTestElement.Count >= 2 && !boolNotes)
                    {
                        strKey = (string)htTestElement[2];
                        strLanguageTestType = string.Empty;
                        //Check contianer is for Messageg or AP indivisual .PE MESSG/APACCESS
                        //For V5080, both PE_MSGE and APACCESS has same ID. Special check implmented.
                        if (htTestElement[3].ToString().Split(',').Length >= 2 && htTestElement[3].ToString().Split(',').Length <= 4)
                        {
                            // For entries with 2 to 4 comma fields, a test element is only built
                            // when the first field is not an "I"-marker. For measurement entries
                            // it is also built when the second field does not start with "I".
                            // Entries marked this way are skipped and get no TestElement.
                            if ((htTestElement[3].ToString().Split(',')[0] != "I" && htTestElement[3].ToString().Split(',')[0] != "I-" && !htTestElement[3].ToString().StartsWith("I")) ||
                                (boolIsMeasurement && !htTestElement[3].ToString().Split(',')[1].StartsWith("I")))
                            {
                                // TestElementID maps the test key to its element data, or null
                                // when the key is unknown. Keys such as "PE-MSGE" therefore
                                // produce no element.
                                alElementId = TestElementID(strKey);
                            }
                        }
                        else if (htTestElement[3].ToString().Split(',').Length == 5)
                        {
                            // With exactly five fields, only an "I" marker at the start of the
                            // second field suppresses the element.
                            if (!htTestElement[3].ToString().Split(',')[1].StartsWith("I"))
                            {
                                alElementId = TestElementID(strKey);
                            }
                        }
                        else
                        {
                            // Any other field count, including a single field, always looks the
                            // key up.
                            alElementId = TestElementID(strKey);
                        }

                        // Nothing is written when the key was skipped or is unknown.
                        if (alElementId != null && alElementId.Count > 0) // check for test ements
                        {
                            // intMeaCount is how many TestElements this entry writes: 1, or 2 for
                            // a container header plus measurement. intStartIndex is the first of
                            // them to write.
                            int intMeaCount = 1;
                            int intStartIndex = 0;

                            // alElementId layout: [0] plugin name, [1] "TRUE", [2] test ID, [3]
                            // description, and optional [4], [5] measurement and applied-part
                            // flags. TestContainerID is looked up by that test ID and returns null
                            // for IDs that have no container.
                            ArrayList alTestCoontanierData = TestContainerID((int)alElementId[2]);
                            // A four-entry element has no custom flags, so it clears the stored
                            // configuration. The next flagged element is then compared against
                            // nothing.
                            if (alElementId.Count == 4)
                            {
                                _strCustomCofiguration = string.Empty;
                            }
                            // _boolDifferentTestConfig becomes true when this element's flags
                            // (index 5, and index 4 when present) are not contained in the
                            // previous element's configuration string. That forces a new container
                            // and a new record list below, even within the same container ID.
                            if (_strCustomCofiguration != string.Empty)
                            {
                                if (alElementId.Count > 4)
                                {
                                    if (alElementId.Count > 5)
                                    {
                                        // Example: stored "MEA-A-UAP-C" and element flags MEA-A
                                        // and UAP-O. "UAP-O" is not contained, so the
                                        // configuration counts as different.
                                        if (_strCustomCofiguration.Contains(alElementId[5].ToString()))
                                        {
                                            _boolDifferentTestConfig = false;
                                        }
                                        else
                                        {
                                            _boolDifferentTestConfig = true;
                                        }
                                    }
                                    else
                                    {
                                        if (_strCustomCofiguration.Contains(alElementId[4].ToString()))
                                        {
                                            _boolDifferentTestConfig = false;
                                        }
                                        else
                                        {
                                            _boolDifferentTestConfig = true;
                                        }
                                    }
                                }
                                // When index 5 matched, index 4 must also be found in the stored
                                // string for the configuration to count as the same.
                                if (alElementId.Count > 5 && !_boolDifferentTestConfig)
                                {
                                    if (_strCustomCofiguration.Contains(alElementId[4].ToString()))
                                    {
                                        _boolDifferentTestConfig = false;
                                    }
                                    else
                                    {
                                        _boolDifferentTestConfig = true;
                                    }
                                }
                            }

                            // The configuration is stored as "flag4" or "flag4-flag5". It is both
                            // compared against by the next element and appended to the record's
                            // first entry.
                            switch (alElementId.Count)
                            {
                                case 5:
                                    // Stored after the comparison, so the next element is compared
                                    // with this element's flags.
                                    _strCustomCofiguration = alElementId[4].ToString();
                                    break;
                                case 6:
                                    _strCustomCofiguration = alElementId[4].ToString() + "-" + alElementId[5].ToString();
                                    break;
                            }
                            // TestElementID always puts "TRUE" at index 1, so this branch runs for
                            // every element it returns.
                            if (alElementId[1].ToString() == "TRUE") //test has test container and test
                            {
                                // TestContainerID returns null for test IDs outside its table,
                                // such as protective earth resistance, equipment current,
                                // checklist and user message. Those elements take the else branch
                                // below and are written on their own.
                                if (alTestCoontanierData != null)
                                {
                                    //test containers are present
                                    if (alTestCoontanierData.Count > 0)
                                    {
                                        // Containers write two TestElements by default: the
                                        // container header at index 0 and the measurement at index
                                        // 1.
                                        intMeaCount = 2;
                                        intStartIndex = 0;
                                        blnIsContainer = true;
                                        // A container is closed and a new record list started when
                                        // the container ID changes from a non-zero one, or when
                                        // the flags differ. The previous list is given its
                                        // statuses and stored under the next record number before
                                        // being replaced.
                                        if ((intContTestID != (int)alTestCoontanierData[2] && intContTestID != 0) || _boolDifferentTestConfig)
                                        {
                                            // A null list, as left after an AVPI test-ID-500
                                            // element outside CSV export, is replaced without
                                            // being stored.
                                            if (_alRecordData != null)
                                            {
                                                UpdateOverallStatus(ref _alRecordData);
                                                if (_htRecordData != null)
                                                {
                                                    _htRecordData.Add((++_intRecordCount).ToString(), _alRecordData);
                                                }
                                            }
                                            _alRecordData = new ArrayList();
                                            // The new list begins with the container's
                                            // applied-part flag ("AP-Y" or "AP-N") joined to the
                                            // configuration, for example "AP-Y-MEA-A-UAP-C".
                                            // UpdateOverallStatus, AddRecord and the CSV report
                                            // later read AP-Y and the MEA, UAP and MAP flags from
                                            // this first entry.
                                            _alRecordData.Add(alTestCoontanierData[1] + "-" + _strCustomCofiguration);
                                            // This closes the previously open container
                                            // TestElement. The new container's start element is
                                            // written by the loop below.
                                            xmlwWriter.WriteEndElement();
                                        }
                                        else if (intContTestID == (int)alTestCoontanierData[2]) //fist test container
                                        {
                                            // Same container as the previous element: only the
                                            // measurement part is written, starting at index 1,
                                            // without a second container header.
                                            intStartIndex = 1;
                                            blnIsContainer = false;
                                        }
                                        // Zero means no container is open. This happens for the
                                        // first element of a run or right after a non-container
                                        // element, so a fresh record list is started without
                                        // closing anything in the XML.
                                        if (intContTestID == 0) //if there is no test container, cotianer is 0 create "Cotinuity" test
                                        {
                                            if (_alRecordData != null)
                                            {
                                                UpdateOverallStatus(ref _alRecordData);
                                                if (_htRecordData != null)
                                                {
                                                    _htRecordData.Add((++_intRecordCount).ToString(), _alRecordData);
                                                }
                                            }
                                            _alRecordData = new ArrayList();
                                            _alRecordData.Add(alTestCoontanierData[1] + "-" + _strCustomCofiguration);
                                        }
                                        // Remembering the container ID lets the next element
                                        // detect whether it belongs to the same container.
                                        // SaveToAnsurFile closes the last one after the loop when
                                        // this is non-zero.
                                        intContTestID = (int)alTestCoontanierData[2];
                                    }
                                    else
                                    {
                                        // An element with no container closes any container still
                                        // open, so it is not nested inside the previous
                                        // container's TestElement.
                                        if (intContTestID != 0)
                                        {
                                            xmlwWriter.WriteEndElement();
                                            intContTestID = 0;
                                        }
                                        if (_alRecordData != null)
                                        {
                                            UpdateOverallStatus(ref _alRecordData);
                                            if (_htRecordData != null)
                                            {
                                                _htRecordData.Add((++_intRecordCount).ToString(), _alRecordData);
                                            }
                                        }
                                        _alRecordData = new ArrayList();
                                    }
                                }
                                else
                                {
                                    // Stand-alone elements such as PE resistance first end the
                                    // open container TestElement and reset the marker to 0. The
                                    // next container element then starts a fresh one.
                                    if (intContTestID != 0)
                                    {
                                        xmlwWriter.WriteEndElement();
                                        intContTestID = 0;
                                    }
                                    // The pending list is finished and stored before a new empty
                                    // one starts. Stand-alone lists get no leading flag entry, so
                                    // UpdateOverallStatus marks them by their size.
                                    if (_alRecordData != null)
                                    {
                                        UpdateOverallStatus(ref _alRecordData);
                                        if (_htRecordData != null)
                                        {
                                            _htRecordData.Add((++_intRecordCount).ToString(), _alRecordData);
                                        }
                                    }
                                    _alRecordData = new ArrayList();
                                }
                            }
                            // intMeaCount 2 writes a container header (index 0) and then the
                            // measurement (index 1). intMeaCount 1 writes only the element itself.
                            // intStartIndex 1 skips the header when the container is already open.
                            for (int intVarI = intStartIndex; intVarI < intMeaCount; intVarI++)
                            {
                                // Test ID used for the unit lookup and the limit-format checks
                                // below. For a container header it is the container's ID.
                                int intContainerID = 0;
                                // element ID counter 
                                xmlwWriter.WriteStartElement("TestElement");
                                // Element IDs are numbered across the whole file. The autosequence
                                // element takes 1 and the general list, when present, takes 2, so
                                // AddAutoSeqRecord and AddGeneralListRecord can refer to those
                                // fixed IDs.
                                WriteAtt(xmlwWriter, "ID", (++_intElementIDCounter).ToString());
                                // The record list collects, per element: element ID, plugin name,
                                // test ID, description, the selected result lines, and "DONE".
                                // AddRecord reads them back by these relative positions.
                                _alRecordData.Add(_intElementIDCounter);
                                // Add plugIn
                                xmlwWriter.WriteStartElement("PlugIn");
                                // The plugin name goes into the record second, after the element
                                // ID. AddRecord and the CSV report find the test ID one entry
                                // later and the description one after that.
                                _alRecordData.Add(alElementId[0].ToString());
                                WriteAtt(xmlwWriter, "Name", alElementId[0].ToString());
                                // add continuiy
                                if (intMeaCount == 2 && (intVarI + 1) == 1)
                                {
                                    // Index 0 of a container pass: the header carries the
                                    // container's test ID instead of the measurement's.
                                    WriteAtt(xmlwWriter, "TestID", alTestCoontanierData[2].ToString());
                                    _alRecordData.Add(alTestCoontanierData[2].ToString());
                                    // short.Parse rejects IDs outside -32768..32767. Every ID in
                                    // the lookup tables fits.
                                    intContainerID = short.Parse(alTestCoontanierData[2].ToString());
                                }
                                else
                                {
                                    // Measurement or stand-alone element: its own test ID is
                                    // written.
                                    WriteAtt(xmlwWriter, "TestID", alElementId[2].ToString());
                                    _alRecordData.Add(alElementId[2].ToString());
                                    intContainerID = short.Parse(alElementId[2].ToString());
                                }
                                xmlwWriter.WriteEndElement();

                                // Additional paramers
                                string strTestDescription = string.Empty;
                                // Choice of names: a stand-alone element names itself. A container
                                // header uses the container description for both Type and Name. A
                                // measurement pass gets the container description as Type and its
                                // own description as Name.
                                if (intMeaCount == 1)
                                {
                                    strTestDescription = alElementId[3].ToString();
                                    strLanguageTestType = alElementId[3].ToString();
                                    _alRecordData.Add(alElementId[3].ToString());
                                    // blnIsTest is reused here as the flag that makes
                                    // AddInfoTestEle write a Parameter element. Only the
                                    // measurement pass of a container sets it.
                                    blnIsTest = false;
                                }
                                else if (intMeaCount == 2 && (intVarI) == 1)
                                {
                                    //continuity test
                                    strTestDescription = alTestCoontanierData[3].ToString();
                                    strLanguageTestType = alElementId[3].ToString();
                                    _alRecordData.Add(alElementId[3].ToString());
                                    blnIsTest = true;
                                }
                                else
                                {
                                    strTestDescription = alTestCoontanierData[3].ToString();
                                    strLanguageTestType = alTestCoontanierData[3].ToString();
                                    _alRecordData.Add(alTestCoontanierData[3].ToString());
                                    blnIsTest = false;
                                }
                                StringBuilder strCustomCofiguration = new StringBuilder();
                                // AVPI elements with test ID "500" take the text of all their
                                // lines, joined without separators, as the Procedure text.
                                if (alElementId[0].ToString().Contains("AVPI") && alElementId[2].ToString() == "500" &&
                                    htTestElement.Count > 2)
                                {
                                    for (int intTestCount = 3; intTestCount <= htTestElement.Count; intTestCount++)
                                    {
                                        strCustomCofiguration.Append(htTestElement[intTestCount].ToString());
                                    }
                                }

                                // Both names pass through GetLanguageTypeName, so a translation is
                                // written when one exists and the English text otherwise.
                                AddInfoTestEle(ref xmlwWriter, blnIsTest, GetLanguageTypeName(strTestDescription),
                                    GetLanguageTypeName(strLanguageTestType), strCustomCofiguration.ToString());

                                //Add HighLimit or LowLimit
                                string strHighLimit = string.Empty;
                                string strLowLimit = string.Empty;
                                string strMeasAsAp = string.Empty;
                                //Add Lowa and high limits
                                if (intMeaCount == 1 || (intMeaCount == 2 && (intVarI) == 1)) //only one value will pass in Alvolist file, so only copy that value
                                {
                                    // Only ESA615 elements get limits. AVPI elements leave both
                                    // empty.
                                    if (alElementId[0].ToString().Contains("ESA615"))
                                    {
                                        // TESTAP entries can carry limits per applied part: each
                                        // line's first field names a part, and fields 1 and 2 hold
                                        // its high and low limits.
                                        if (htTestElement[1].ToString().Contains("TESTAP"))
                                        {
                                            // These container IDs carry their high and low limits
                                            // in fields 1 and 2 of the third entry instead of 0
                                            // and 1. The per-applied-part split is skipped for
                                            // them.
                                            bool blnX25Test = intContainerID.Equals(ESA615TestIDConstants.TID_IR_APPE) || intContainerID.Equals(ESA615TestIDConstants.TID_IR_MAP) || intContainerID.Equals(ESA615TestIDConstants.TID_IR_APACP) ||
                                                intContainerID.Equals(ESA615TestIDConstants.TID_AEL_CE) || intContainerID.Equals(ESA615TestIDConstants.TID_AEL_OE) || intContainerID.Equals(ESA615TestIDConstants.TID_DL_NC) || intContainerID.Equals(ESA615TestIDConstants.TID_DL_OE) || intContainerID.Equals(ESA615TestIDConstants.TID_DL_NCRM)
                                                || intContainerID.Equals(ESA615TestIDConstants.TID_DL_OERM) || intContainerID.Equals(ESA615TestIDConstants.TID_DEL_NC) || intContainerID.Equals(ESA615TestIDConstants.TID_DEL_OE) || intContainerID.Equals(ESA615TestIDConstants.TID_DEL_NCRM) || intContainerID.Equals(ESA615TestIDConstants.TID_DEL_OERM);
                                            if (htTestElement.Count > 2 && !blnX25Test)
                                            {
                                                if (htTestElement[3].ToString().Split(',').Length > 2)
                                                {
                                                    // Applied-part types are normalised the same way in
                                                    // both helpers ("Non Isol" to B, "Isol" to CF,
                                                    // "CF-Pad" to CF). This keeps the class names from
                                                    // htAP and the keys of htUniqueApplied matching.
                                                    Hashtable htUniqueApplied = GetUniqueAppliedParts(_itdInstrumentData.Item(true, "APTYPE").ToString());
                                                    Hashtable htAP = GetAppliedPartNames(_itdInstrumentData.Item(true, "APNAME").ToString(),
                                                        _itdInstrumentData.Item(true, "APTYPE").ToString());
                                                    int intVarCount = 0;
                                                    for (intVarCount = 3; intVarCount <= htTestElement.Count; intVarCount++)
                                                    {
                                                        // Lines whose first field is not a configured
                                                        // applied-part name are ignored. Example: APNAME
                                                        // "A1,A2" and APTYPE "Isol,Non Isol" map A1 to CF
                                                        // and A2 to B. Lines "A1,10,-,..." and
                                                        // "A2,100,-,..." then give the high limit
                                                        // "CF:10%B:100%" and the low limit "CF:%B:%".
                                                        if (htAP.Contains(htTestElement[intVarCount].ToString().Split(',')[0]))
                                                        {
                                                            string strValue = (string)htAP[htTestElement[intVarCount].ToString().Split(',')[0]];
                                                            if (htUniqueApplied.Contains(strValue) && !(bool)htUniqueApplied[strValue])
                                                            {
                                                                htUniqueApplied[strValue] = true;
                                                                // Each limit is recorded as "<AP class>:<value>%".
                                                                // Only the first line per distinct class is kept,
                                                                // because htUniqueApplied flips that class to true
                                                                // once it is used. A "-" field becomes an empty
                                                                // value.
                                                                strHighLimit = strHighLimit + strValue + ":" + ((htTestElement[intVarCount].ToString().Split(',')[1] == "-") ? string.Empty : htTestElement[intVarCount].ToString().Split(',')[1]) + "%";
                                                                strLowLimit = strLowLimit + strValue + ":" + ((htTestElement[intVarCount].ToString().Split(',')[2] == "-") ? string.Empty : htTestElement[intVarCount].ToString().Split(',')[2]) + "%";
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Lines with only two fields hold one limit pair for
                                                    // the whole test, not one pair per part.
                                                    strHighLimit = (htTestElement[3].ToString().Split(',')[0] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[0];
                                                    strLowLimit = (htTestElement[3].ToString().Split(',')[1] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[1];

                                                }
                                            }
                                            else if (htTestElement.Count > 2)
                                            {
                                                // For the listed container IDs the limits come from
                                                // fields 1 and 2 of the first line only.
                                                if (blnX25Test)
                                                {
                                                    strHighLimit = (htTestElement[3].ToString().Split(',')[1] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[1];
                                                    strLowLimit = (htTestElement[3].ToString().Split(',')[2] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[2];
                                                }
                                            }
                                        }
                                        else if (htTestElement.Count > 2)
                                        {
                                            // ESA615 entries that are not TESTAP take fields 0 and
                                            // 1 of the first line as high and low limits. A "-"
                                            // means no limit.
                                            strHighLimit = (htTestElement[3].ToString().Split(',')[0] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[0];
                                            strLowLimit = (htTestElement[3].ToString().Split(',')[1] == "-") ? string.Empty : htTestElement[3].ToString().Split(',')[1];
                                        }

                                        // The measurement flag at index 4 picks the AC or DC
                                        // suffix of the limit key. MEA-B and other flags give no
                                        // suffix.
                                        if (alElementId.Count > 4)
                                        {
                                            switch (alElementId[4].ToString())
                                            {
                                                case "MEA-A":
                                                    strMeasAsAp = "AC";
                                                    break;
                                                case "MEA-D":
                                                    strMeasAsAp = "DC";
                                                    break;
                                                default:
                                                    strMeasAsAp = string.Empty;
                                                    break;
                                            }
                                        }

                                    }
                                }
                                // Written for every TestElement. AddExpectedResult picks the unit
                                // from intContainerID and writes one Limit per applied part when
                                // the limits carry '%' entries.
                                AddExpectedResult(ref xmlwWriter, strHighLimit, strLowLimit, (alElementId[0].ToString().Contains("ESA615")), strMeasAsAp, intContainerID);
                                // Only the element with test ID "300" and this description gets
                                // the resistance PlugInData.
                                if (alElementId[2].ToString() == "300" &&
                                    alElementId[3].ToString() == "Protective Earth Resistance")
                                {
                                    AddPEREPlugInData(ref xmlwWriter, _boolSkipCalibration);
                                }

                                // Runs only on the first TestElement written for the entry, and
                                // only while blnIsContainer is set: a new container header or a
                                // TESTAP entry. A measurement pass inside an open container does
                                // not repeat the options.
                                if (blnIsContainer
                                    && (alElementId[0].ToString().Contains("ESA615")) &&
                                    intVarI == 0)
                                {
                                    StringBuilder strCustomTest = new StringBuilder();
                                    // The container's TestOptions string is built from the
                                    // optional flags as "flag4" or "flag4,flag5", so
                                    // AddTestOptions can pick out MEA, MAP and UAP settings.
                                    strCustomTest.Append((alElementId.Count == 5 || alElementId.Count == 6) ? alElementId[4].ToString() : string.Empty);
                                    strCustomTest.Append((alElementId.Count == 6) ? "," + alElementId[5].ToString() : string.Empty);
                                    AddPlugInDataTestCont(ref xmlwWriter, strCustomTest.ToString(), true, intContainerID);
                                }
                                //Each checklist is handled as test element.
                                else if (alElementId[0].ToString().Contains("AVPI") &&
                                    alElementId[2].ToString() == "200")
                                {
                                    // For AVPI elements with test ID "200", the lines are appended
                                    // as they are, with no separator added between them, and one
                                    // '~' is added at the end.
                                    string strCheckListValue = string.Empty;
                                    for (int i = 3; i <= htTestElement.Count; i++)
                                    {
                                        strCheckListValue += htTestElement[i].ToString();
                                    }
                                    // The trailing "~" means that splitting on '~' in
                                    // AddCheckListData yields one step per item plus an empty
                                    // tail, which the loop there leaves out.
                                    strCheckListValue += "~";
                                    AddCheckListData(ref xmlwWriter, strCheckListValue, htTestElement[2].ToString());
                                }

                                if (intMeaCount == 1 || intMeaCount == 2)
                                {
                                    // Maps each key to the index of the result line chosen for the
                                    // record. It also keeps a key from being recorded twice.
                                    Hashtable htMaxResHeight = new Hashtable();
                                    string strKeyBefore = "";
                                    string strKeyOnEverIteration = "";
                                    int intStart = 3;
                                    if (htTestElement.Count > 2)
                                    {
                                        // Key of the previous line. The loop records a group when
                                        // the key changes from it.
                                        strKeyBefore = htTestElement[3].ToString().Split(',')[0];
                                    }
                                    for (intStart = 3; intStart <= htTestElement.Count; intStart++)
                                    {
                                        strKeyOnEverIteration = htTestElement[intStart].ToString().Split(',')[0];
                                        // For multi-PE protective earth tests every result line is
                                        // kept. For other tests, one line is kept per distinct
                                        // first field (applied-part name).
                                        if (htTestElement[2].ToString() == "PERE" && boolMultiPETest != false)
                                        {
                                            _alRecordData.Add(htTestElement[intStart].ToString());
                                            if (!htMaxResHeight.Contains(strKeyOnEverIteration))
                                            {
                                                htMaxResHeight.Add(strKeyOnEverIteration, intStart);
                                            }
                                        }
                                        else if (!strKeyBefore.Equals(strKeyOnEverIteration) && !htMaxResHeight.Contains(strKeyBefore))
                                        {
                                            // The group that just ended finishes at the previous
                                            // line.
                                            int intVar = intStart - 1;
                                            string[] strValue = htTestElement[intVar].ToString().Split(',');
                                            // Lines with fewer than five fields are kept as they
                                            // are. With five or more, the line with the largest
                                            // value in field 3 (after its one-letter unit prefix)
                                            // is chosen among lines with the same key. Example:
                                            // "B,..,..,U12,P" and "B,..,..,U40,P" keep the second.
                                            if (strValue.Length < 5)
                                            {
                                                htMaxResHeight.Add(strKeyBefore, intVar);
                                                _alRecordData.Add(htTestElement[intVar].ToString());
                                            }
                                            else
                                            {
                                                double dbMaxRes = 0;
                                                // If no line of the group parses, the group's last
                                                // line is the one kept.
                                                int intIdValue = intVar;
                                                for (int intFor = 3; intFor <= htTestElement.Count; intFor++)
                                                {
                                                    string[] strData = htTestElement[intFor].ToString().Split(',');
                                                    try
                                                    {
                                                        string value;
                                                        if (_fltLanguageTest.ToString().Contains(_strComma))
                                                        {
                                                            value = strData[3];
                                                            value = value.Replace('.', ',');
                                                        }
                                                        else
                                                        {
                                                            value = strData[3];
                                                        }
                                                        // Substring(1) drops the one-letter unit code. Lines
                                                        // that are too short or do not parse throw, and the
                                                        // empty catch skips them.
                                                        double dbValue = Convert.ToDouble(value.Substring(1));
                                                        // Using >= lets a later line with an equal value
                                                        // win.
                                                        if (dbValue >= dbMaxRes && strKeyBefore.Equals(strData[0]))
                                                        {
                                                            dbMaxRes = dbValue;
                                                            intIdValue = intFor;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                htMaxResHeight.Add(strKeyBefore, intIdValue);
                                                _alRecordData.Add(htTestElement[intIdValue].ToString());
                                            }
                                        }
                                        // Remembered for the next iteration's key-change test.
                                        strKeyBefore = strKeyOnEverIteration;
                                        // The overall status keeps the last result seen until a
                                        // failure occurs. After that it stays Failed. "NA" is
                                        // checked before "F" because the field is matched by
                                        // Contains.
                                        if (_tsOverallStatus != TestStatus.Failed)
                                        {
                                            int intIndex = htTestElement[intStart].ToString().Split(',').Length - 1;
                                            // Checklist results carry the pass/fail in field 0.
                                            // Other tests carry it in the last field.
                                            if (htTestElement[2].ToString().Trim().Equals("CHECKPF") || htTestElement[2].ToString().Trim().Equals("CHECKPFNA"))
                                            {
                                                intIndex = 0;
                                            }
                                            // Anything without "NA" or "F", such as "P" or "-",
                                            // counts as Passed.
                                            if (htTestElement[intStart].ToString().Split(',')[intIndex].Contains("NA"))
                                            {
                                                _tsOverallStatus = TestStatus.NotApplicable;
                                            }
                                            else if (htTestElement[intStart].ToString().Split(',')[intIndex].Contains("F"))
                                            {
                                                _tsOverallStatus = TestStatus.Failed;
                                            }
                                            else
                                            {
                                                _tsOverallStatus = TestStatus.Passed;
                                            }
                                        }
                                    }
                                    // After the loop, intStart is one past the last entry. This
                                    // block handles the final key, which the in-loop comparison
                                    // never sees change.
                                    int intVariable = intStart - 1;
                                    strKeyOnEverIteration = htTestElement[intVariable].ToString().Split(',')[0];
                                    if (!htMaxResHeight.Contains(strKeyOnEverIteration))
                                    {
                                        string[] strValue1 = htTestElement[intVariable].ToString().Split(',');
                                        if (strValue1.Length < 5)
                                        {
                                            htMaxResHeight.Add(strKeyOnEverIteration, intVariable);
                                            _alRecordData.Add(htTestElement[intVariable].ToString());
                                        }
                                        else
                                        {
                                            double dbMaxRes = 0;
                                            // Starts at 3 (the first result entry), so a group
                                            // where no line parses still records the first result.
                                            int intIdValue = 3;
                                            for (int intFor = 3; intFor <= htTestElement.Count; intFor++)
                                            {
                                                string[] strData = htTestElement[intFor].ToString().Split(',');
                                                try
                                                {
                                                    string value;
                                                    if (_fltLanguageTest.ToString().Contains(_strComma))
                                                    {
                                                        value = strData[3];
                                                        value = value.Replace('.', ',');
                                                    }
                                                    else
                                                    {
                                                        value = strData[3];
                                                    }
                                                    double dbValue = Convert.ToDouble(value.Substring(1));
                                                    if (dbValue >= dbMaxRes && strKeyOnEverIteration.Equals(strData[0]))
                                                    {
                                                        dbMaxRes = dbValue;
                                                        intIdValue = intFor;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            htMaxResHeight.Add(strKeyOnEverIteration, intIdValue);
                                            _alRecordData.Add(htTestElement[intIdValue].ToString());
                                        }
                                    }
                                }
                                //Add done for result string
                                _alRecordData.Add("DONE");
                                if (alElementId[0].ToString().Contains("AVPI") &&
                                    alElementId[2].ToString().Contains("500")
                                    && !_boolIsCsvFile)
                                {
                                    // User-message elements are not kept as records outside CSV
                                    // export. Setting the list to null means the next container
                                    // change stores nothing for it.
                                    _alRecordData = null;
                                }
                            }
                            // This closes the TestElement opened last in the loop. A container
                            // header opened at index 0 stays open until a later element, or
                            // SaveToAnsurFile, closes it.
                            xmlwWriter.WriteEndElement();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and passed on, so a file with elements left unbalanced is
                // not taken as saved.
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
                // A bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        
        #endregion
        /// <summary>
        /// Looks up a translation key for the name. When none exists or the lookup throws, the name
        /// is returned unchanged.
        /// </summary>
        private string GetLanguageTypeName(string strEleName)
        {
            string strValue = string.Empty;
            try
            {
                // The value found is a translation key. It is passed to GTranslate2.Translate, and
                // the English name itself is never handed to Translate.
                if (Framework.Application._languageTranslator.TryGetValue(strEleName, out strValue))
                {
                    return GTranslate2.Translate(strValue);
                }
                else
                    return strEleName;
            }
            catch (Exception)
            {
            }
            return strEleName;
        }
        /// <summary>
        /// Adds the PlugInData of a protective earth resistance test element.
        /// SkipCalibration is written from the given flag.
        /// </summary>
        /// <param name="xmlwWriter"></param>
        /// <param name="boolSkipCalibration"></param>
        private void AddPEREPlugInData(ref XmlWriter xmlwWriter, bool boolSkipCalibration)
        {
            // EnableBtn allows Skip, NA and Step for the resistance test, and ResOptions always
            // uses MeasType 0.
            xmlwWriter.WriteStartElement("PlugInData");
            WriteAtt(xmlwWriter, "PlugIn", "ESA615");
            xmlwWriter.WriteStartElement("EnableBtn");
            WriteAtt(xmlwWriter, "Skip", "True");
            WriteAtt(xmlwWriter, "NA", "True");//Step, NA, Skip
            WriteAtt(xmlwWriter, "Step", "True");
            xmlwWriter.WriteEndElement();
            xmlwWriter.WriteStartElement("ResOptions");
            WriteAtt(xmlwWriter, "MeasType", "0");
            if (!boolSkipCalibration)
            {
                WriteAtt(xmlwWriter, "SkipCalibration", "0");
            }
            else
            {
                WriteAtt(xmlwWriter, "SkipCalibration", "1");
            }
            xmlwWriter.WriteEndElement();

            xmlwWriter.WriteEndElement();
        }
        /// <summary>
        /// Gets the applied part names.
        /// </summary>
        /// <param name="strAPName">Name of the STR ap.</param>
        /// <param name="strAPType">Type of the STR ap.</param>
        /// <returns></returns>
        private Hashtable GetAppliedPartNames(string strAPName, string strAPType)
        {
            // Names and types are paired by position, so APNAME and APTYPE need matching comma
            // fields. An APTYPE with fewer fields throws IndexOutOfRangeException in the loop.
            string[] strAppParrts = strAPName.Split(',');
            // "Non Isol" is replaced before "Isol"; in the other order "Non Isol" would become
            // "Non CF". Example: "Isol,Non Isol,CF-Pad" becomes "CF,B,CF".
            if (strAPType.Contains("Non Isol"))
            {
                strAPType = strAPType.Replace("Non Isol", "B");
            }
            if (strAPType.Contains("Isol"))
            {
                strAPType = strAPType.Replace("Isol", "CF");
            }
            if (strAPType.Contains("CF-Pad"))
            {
                strAPType = strAPType.Replace("CF-Pad", "CF");
            }
            String[] strAPPartsType = strAPType.Split(',');
            Hashtable htAppliedParts = new Hashtable();
            for (int i = 0; i < strAppParrts.Length; i++)
            {
                String strName = strAppParrts[i];
                String strType = strAPPartsType[i];
                // For a repeated name the first type wins.
                if (!htAppliedParts.Contains(strName))
                {
                    htAppliedParts.Add(strName, strType);
                }
            }
            return htAppliedParts;
        }
        private Hashtable GetUniqueAppliedParts(string strAPType)
        {
            // Uses the same type normalisation as GetAppliedPartNames, but returns each distinct
            // class once with a false flag. AddTestElement sets a class to true once it has
            // supplied limits, so later lines of the same class are skipped.
            if (strAPType.Contains("Non Isol"))
            {
                strAPType = strAPType.Replace("Non Isol", "B");
            }
            if (strAPType.Contains("Isol"))
            {
                strAPType = strAPType.Replace("Isol", "CF");
            }
            if (strAPType.Contains("CF-Pad"))
            {
                strAPType = strAPType.Replace("CF-Pad", "CF");
            }
            String[] strAPPartsType = strAPType.Split(',');
            Hashtable htAppliedParts = new Hashtable();
            string strName = string.Empty;
            for (int i = 0; i < strAPPartsType.Length; i++)
            {
                strName = strAPPartsType[i];
                if (!htAppliedParts.Contains(strName))
                {
                    htAppliedParts.Add(strName, false);
                }
            }
            return htAppliedParts;
        }
        /// <summary>
        /// Return the test Element Id
        /// </summary>
        /// <param name="intTestID"></param>
        /// <returns></returns>
        private ArrayList TestContainerID(int intTestID)
        {
            // Maps a measurement's test ID to its container: [0] plugin "ESA615", [1] "AP-Y" or
            // "AP-N", [2] container test ID, [3] container description, and two more flags for
            // insulation resistance. AddRecord keys the results of AP-Y containers by applied
            // part.
            ArrayList alTestElementData = new ArrayList();
            alTestElementData.Add("ESA615");
            try
            {
                switch (intTestID)
                {
                    case ESA615TestIDConstants.TID_MV_LTN:
                    case ESA615TestIDConstants.TID_MV_NTE:
                    case ESA615TestIDConstants.TID_MV_LTE:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_MV);
                        alTestElementData.Add("Mains Voltage");
                        break;
                    case ESA615TestIDConstants.TID_IR_MPE:
                    case ESA615TestIDConstants.TID_IR_APPE:
                    case ESA615TestIDConstants.TID_IR_MAP:
                    case ESA615TestIDConstants.TID_IR_MACP:
                    case ESA615TestIDConstants.TID_IR_APACP:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR);
                        alTestElementData.Add("Insulation Resistance");
                        alTestElementData.Add("UAP-N");
                        alTestElementData.Add("MEA-N");
                        break;
                    case ESA615TestIDConstants.TID_ELC_NC:
                    case ESA615TestIDConstants.TID_ELC_ON:
                    case ESA615TestIDConstants.TID_ELC_NCRM:
                    case ESA615TestIDConstants.TID_ELC_ONRM:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_ELC);
                        alTestElementData.Add("Earth Leakage Current");
                        break;
                    case ESA615TestIDConstants.TID_ENLC_NC:
                    case ESA615TestIDConstants.TID_ENLC_ON:
                    case ESA615TestIDConstants.TID_ENLC_OE:
                    case ESA615TestIDConstants.TID_ENLC_NCRM:
                    case ESA615TestIDConstants.TID_ENLC_ONRM:
                    case ESA615TestIDConstants.TID_ENLC_OERM:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC);
                        alTestElementData.Add("Enclosure Leakage Current");
                        break;
                    case ESA615TestIDConstants.TID_PLC_NC:
                    case ESA615TestIDConstants.TID_PLC_ON:
                    case ESA615TestIDConstants.TID_PLC_OE:
                    case ESA615TestIDConstants.TID_PLC_NCRM:
                    case ESA615TestIDConstants.TID_PLC_ONRM:
                    case ESA615TestIDConstants.TID_PLC_OERM:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC);
                        alTestElementData.Add("Patient Leakage Current");
                        break;
                    case ESA615TestIDConstants.TID_MOAP_SFC:
                    case ESA615TestIDConstants.TID_MOAP_SFRM:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_MOAP);
                        alTestElementData.Add("Mains on Applied Parts");
                        break;
                    case ESA615TestIDConstants.TID_PAC_NC:
                    case ESA615TestIDConstants.TID_PAC_ON:
                    case ESA615TestIDConstants.TID_PAC_OE:
                    case ESA615TestIDConstants.TID_PAC_NCRM:
                    case ESA615TestIDConstants.TID_PAC_ONRM:
                    case ESA615TestIDConstants.TID_PAC_OERM:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC);
                        alTestElementData.Add("Patient Auxiliary Current");
                        break;
                    case ESA615TestIDConstants.TID_AAPL_SM:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_AAPL);
                        alTestElementData.Add("Alternative Applied Part Leakage");
                        break;
                    case ESA615TestIDConstants.TID_AEL_CE:
                    case ESA615TestIDConstants.TID_AEL_OE:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_AEL);
                        alTestElementData.Add("Alternative Equipment Leakage");
                        break;
                    case ESA615TestIDConstants.TID_DL_NC:
                    case ESA615TestIDConstants.TID_DL_OE:
                    case ESA615TestIDConstants.TID_DL_NCRM:
                    case ESA615TestIDConstants.TID_DL_OERM:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_DL);
                        alTestElementData.Add("Differential Leakage");
                        break;

                    case ESA615TestIDConstants.TID_DEL_NC:
                    case ESA615TestIDConstants.TID_DEL_OE:
                    case ESA615TestIDConstants.TID_DEL_NCRM:
                    case ESA615TestIDConstants.TID_DEL_OERM:
                        alTestElementData.Add("AP-N");
                        alTestElementData.Add(ESA615TestIDConstants.TID_DEL);
                        alTestElementData.Add("Direct Equipment Leakage");
                        break;
                    case ESA615TestIDConstants.TID_DAPL_NC:
                    case ESA615TestIDConstants.TID_DAPL_NCRM:
                        alTestElementData.Add("AP-Y");
                        alTestElementData.Add(ESA615TestIDConstants.TID_DAPL);
                        alTestElementData.Add("Direct Applied Part Leakage");
                        break;
                    default:
                        // Unknown IDs return null from here.
                        return null;

                }
            }
            catch
            {
            }
            // A matched case always adds three entries, so the list has four or more and is
            // returned.
            if (alTestElementData.Count > 2)
            {
                return alTestElementData;
            }
            else
            {
                return null;
            }
        }


        #region Test Element Methods

      

        /// <summary>
        /// Function to assign the unique Ids and all definition details for each ESA 615 tests.
        /// </summary>
        /// <returns></returns>
        private ArrayList TestElementID(string strTest)
        {
            // Returns [0] plugin ("ESA615", or "AVPI" for checklist and user message), [1] "TRUE",
            // [2] test ID, [3] English description, then optional flags: MEA-A, MEA-D or MEA-B,
            // UAP-C or UAP-O, and MAP-N or MAP-R. The number of flags decides how AddTestElement
            // stores and compares the configuration.
            ArrayList alTestElementData = new ArrayList();
            alTestElementData.Add("ESA615");
            alTestElementData.Add("TRUE");
            try
            {
                switch (strTest)
                {

                    #region Continuty
                    case "VOLTSLN":
                        alTestElementData.Add(ESA615TestIDConstants.TID_MV_LTN);
                        alTestElementData.Add("Live to Neutral");
                        break;
                    case "VOLTSNE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_MV_NTE);
                        alTestElementData.Add("Neutral to Earth");
                        break;
                    case "VOLTSLE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_MV_LTE);
                        alTestElementData.Add("Live to Earth");
                        break;
                    case "PERE":
                    case "GWRE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PER);
                        alTestElementData.Add("Protective Earth Resistance");
                        break;
                    case "EQUIP":
                        alTestElementData.Add(ESA615TestIDConstants.TID_EC);
                        alTestElementData.Add("Equipment Current");
                        break;

                    // Insulation keys carry no flags, so the list has four entries and clears the
                    // stored configuration in AddTestElement.
                    case "INSM-PE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR_MPE);
                        alTestElementData.Add("Mains to Protective Earth");
                        break;
                    case "INSAP-PE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR_APPE);
                        alTestElementData.Add("Applied Parts to Protective Earth");
                        break;
                    case "INSM-AP":
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR_MAP);
                        alTestElementData.Add("Mains to Applied Parts");
                        break;
                    case "INSM-NE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR_MACP);
                        alTestElementData.Add("Mains to Non-Earth Accessible Conductive Part");
                        break;
                    case "INS-APNE":
                        alTestElementData.Add(ESA615TestIDConstants.TID_IR_APACP);
                        alTestElementData.Add("Applied Parts to Non-Earth Accessible Conductive Part");
                        break;
                    #endregion

                    #region Normal Condition
                    case "LE-OPEN-AC-PNNC":
                    case "LE-OPEN-DC-PNNC":
                    case "LE-OPEN-ACDC-PNNC":
                    case "LE-GND-AC-PNNC":
                    case "LE-GND-DC-PNNC":
                    case "LE-GND-ACDC-PNNC":
                    case "GWL-AC-PNNC":
                    case "GWL-DC-PNNC":
                    case "GWL-ACDC-PNNC":
                    case "LE-OPEN-PNNC":
                    case "LE-GND-PNNC":
                    case "GWL-PNNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ELC_NC);
                        alTestElementData.Add("Normal Condition");
                        // "-AC-" is matched with its dashes, so "-ACDC-" does not count as AC.
                        // Such keys fall to MEA-B, as do keys that name no measurement.
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        // Any key containing GND, such as LE-GND-AC-PNNC, gets UAP-C. GWL keys
                        // contain no GND and get UAP-O.
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LE-OPEN-AC-PNNO":
                    case "LE-OPEN-DC-PNNO":
                    case "LE-OPEN-ACDC-PNNO":
                    case "LE-GND-AC-PNNO":
                    case "LE-GND-DC-PNNO":
                    case "LE-GND-ACDC-PNNO":
                    case "GWL-AC-PNNO":
                    case "GWL-DC-PNNO":
                    case "GWL-ACDC-PNNO":
                    case "LE-OPEN-PNNO":
                    case "LE-GND-PNNO":
                    case "GWL-PNNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ELC_ON);
                        alTestElementData.Add("Open Neutral");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LE-OPEN-AC-PRNC":
                    case "LE-OPEN-DC-PRNC":
                    case "LE-OPEN-ACDC-PRNC":
                    case "LE-GND-AC-PRNC":
                    case "LE-GND-DC-PRNC":
                    case "LE-GND-ACDC-PRNC":
                    case "GWL-AC-PRNC":
                    case "GWL-DC-PRNC":
                    case "GWL-ACDC-PRNC":
                    case "LE-OPEN-PRNC":
                    case "LE-GND-PRNC":
                    case "GWL-PRNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ELC_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LE-OPEN-AC-PRNO":
                    case "LE-OPEN-DC-PRNO":
                    case "LE-OPEN-ACDC-PRNO":
                    case "LE-GND-AC-PRNO":
                    case "LE-GND-DC-PRNO":
                    case "LE-GND-ACDC-PRNO":
                    case "GWL-AC-PRNO":
                    case "GWL-DC-PRNO":
                    case "GWL-ACDC-PRNO":
                    case "LE-OPEN-PRNO":
                    case "LE-GND-PRNO":
                    case "GWL-PRNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ELC_ONRM);
                        alTestElementData.Add("Open Neutral- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    #endregion

                    #region Patient Enclosure Normal 
                    case "LENC-OPEN-AC-PNECNC":
                    case "LENC-OPEN-DC-PNECNC":
                    case "LENC-OPEN-ACDC-PNECNC":
                    case "LENC-GND-AC-PNECNC":
                    case "LENC-GND-DC-PNECNC":
                    case "LENC-GND-ACDC-PNECNC":
                    case "TENC-OPEN-AC-PNECNC":
                    case "TENC-OPEN-DC-PNECNC":
                    case "TENC-OPEN-ACDC-PNECNC":
                    case "TENC-GND-AC-PNECNC":
                    case "TENC-GND-DC-PNECNC":
                    case "TENC-GND-ACDC-PNECNC":
                    case "CHAL-AC-PNECNC":
                    case "CHAL-DC-PNECNC":
                    case "CHAL-ACDC-PNECNC":
                    case "LENC-OPEN-PNECNC":
                    case "LENC-GND-PNECNC":
                    case "TENC-OPEN-PNECNC":
                    case "TENC-GND-PNECNC":
                    case "CHAL-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_NC);
                        alTestElementData.Add("Normal Condition");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LENC-OPEN-AC-PNECNO":
                    case "LENC-OPEN-DC-PNECNO":
                    case "LENC-OPEN-ACDC-PNECNO":
                    case "LENC-GND-AC-PNECNO":
                    case "LENC-GND-DC-PNECNO":
                    case "LENC-GND-ACDC-PNECNO":
                    case "TENC-OPEN-AC-PNECNO":
                    case "TENC-OPEN-DC-PNECNO":
                    case "TENC-OPEN-ACDC-PNECNO":
                    case "TENC-GND-AC-PNECNO":
                    case "TENC-GND-DC-PNECNO":
                    case "TENC-GND-ACDC-PNECNO":
                    case "CHAL-AC-PNECNO":
                    case "CHAL-DC-PNECNO":
                    case "CHAL-ACDC-PNECNO":
                    case "LENC-OPEN-PNECNO":
                    case "LENC-GND-PNECNO":
                    case "TENC-OPEN-PNECNO":
                    case "TENC-GND-PNECNO":
                    case "CHAL-PNECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_ON);
                        alTestElementData.Add("Open Neutral");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LENC-OPEN-AC-PNEONC":
                    case "LENC-OPEN-DC-PNEONC":
                    case "LENC-OPEN-ACDC-PNEONC":
                    case "LENC-GND-AC-PNEONC":
                    case "LENC-GND-DC-PNEONC":
                    case "LENC-GND-ACDC-PNEONC":
                    case "TENC-OPEN-AC-PNEONC":
                    case "TENC-OPEN-DC-PNEONC":
                    case "TENC-OPEN-ACDC-PNEONC":
                    case "TENC-GND-AC-PNEONC":
                    case "TENC-GND-DC-PNEONC":
                    case "TENC-GND-ACDC-PNEONC":
                    case "CHAL-AC-PNEONC":
                    case "CHAL-DC-PNEONC":
                    case "CHAL-ACDC-PNEONC":
                    case "LENC-OPEN-PNEONC":
                    case "LENC-GND-PNEONC":
                    case "TENC-OPEN-PNEONC":
                    case "TENC-GND-PNEONC":
                    case "CHAL-PNEONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_OE);
                        alTestElementData.Add("Open Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LENC-OPEN-AC-PRECNC":
                    case "LENC-OPEN-DC-PRECNC":
                    case "LENC-OPEN-ACDC-PRECNC":
                    case "LENC-GND-AC-PRECNC":
                    case "LENC-GND-DC-PRECNC":
                    case "LENC-GND-ACDC-PRECNC":
                    case "TENC-OPEN-AC-PRECNC":
                    case "TENC-OPEN-DC-PRECNC":
                    case "TENC-OPEN-ACDC-PRECNC":
                    case "TENC-GND-AC-PRECNC":
                    case "TENC-GND-DC-PRECNC":
                    case "TENC-GND-ACDC-PRECNC":
                    case "CHAL-AC-PRECNC":
                    case "CHAL-DC-PRECNC":
                    case "CHAL-ACDC-PRECNC":
                    case "LENC-OPEN-PRECNC":
                    case "LENC-GND-PRECNC":
                    case "TENC-OPEN-PRECNC":
                    case "TENC-GND-PRECNC":
                    case "CHAL-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LENC-OPEN-AC-PRECNO":
                    case "LENC-OPEN-DC-PRECNO":
                    case "LENC-OPEN-ACDC-PRECNO":
                    case "LENC-GND-AC-PRECNO":
                    case "LENC-GND-DC-PRECNO":
                    case "LENC-GND-ACDC-PRECNO":
                    case "TENC-OPEN-AC-PRECNO":
                    case "TENC-OPEN-DC-PRECNO":
                    case "TENC-OPEN-ACDC-PRECNO":
                    case "TENC-GND-AC-PRECNO":
                    case "TENC-GND-DC-PRECNO":
                    case "TENC-GND-ACDC-PRECNO":
                    case "CHAL-AC-PRECNO":
                    case "CHAL-DC-PRECNO":
                    case "CHAL-ACDC-PRECNO":
                    case "LENC-OPEN-PRECNO":
                    case "LENC-GND-PRECNO":
                    case "TENC-OPEN-PRECNO":
                    case "TENC-GND-PRECNO":
                    case "CHAL-PRECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_ONRM);
                        alTestElementData.Add("Open Neutral- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LENC-OPEN-AC-PREONC":
                    case "LENC-OPEN-DC-PREONC":
                    case "LENC-OPEN-ACDC-PREONC":
                    case "LENC-GND-AC-PREONC":
                    case "LENC-GND-DC-PREONC":
                    case "LENC-GND-ACDC-PREONC":
                    case "TENC-OPEN-AC-PREONC":
                    case "TENC-OPEN-DC-PREONC":
                    case "TENC-OPEN-ACDC-PREONC":
                    case "TENC-GND-AC-PREONC":
                    case "TENC-GND-DC-PREONC":
                    case "TENC-GND-ACDC-PREONC":
                    case "CHAL-AC-PREONC":
                    case "CHAL-DC-PREONC":
                    case "CHAL-ACDC-PREONC":
                    case "LENC-OPEN-PREONC":
                    case "LENC-GND-PREONC":
                    case "TENC-OPEN-PREONC":
                    case "TENC-GND-PREONC":
                    case "CHAL-PREONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_ENLC_OERM);
                        alTestElementData.Add("Open Earth- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    #endregion

                    #region Patient Normal
                    case "LPAT-OPEN-AC-PNECNC":
                    case "LPAT-OPEN-DC-PNECNC":
                    case "LPAT-OPEN-ACDC-PNECNC":
                    case "LPAT-GND-AC-PNECNC":
                    case "LPAT-GND-DC-PNECNC":
                    case "LPAT-GND-ACDC-PNECNC":
                    case "LGND-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_NC);
                        alTestElementData.Add("Normal Condition");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        // Patient keys test "-GND-" with its dashes, so LGND-PNECNC, which has no
                        // dash before GND, gets UAP-O.
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LPAT-OPEN-AC-PNECNO":
                    case "LPAT-OPEN-DC-PNECNO":
                    case "LPAT-OPEN-ACDC-PNECNO":
                    case "LPAT-GND-AC-PNECNO":
                    case "LPAT-GND-DC-PNECNO":
                    case "LPAT-GND-ACDC-PNECNO":
                    case "LGND-PNECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_ON);
                        alTestElementData.Add("Open Neutral");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LPAT-OPEN-AC-PNEONC":
                    case "LPAT-OPEN-DC-PNEONC":
                    case "LPAT-OPEN-ACDC-PNEONC":
                    case "LPAT-GND-AC-PNEONC":
                    case "LPAT-GND-DC-PNEONC":
                    case "LPAT-GND-ACDC-PNEONC":
                    case "LGND-PNEONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_OE);
                        alTestElementData.Add("Open Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LPAT-OPEN-AC-PRECNC":
                    case "LPAT-OPEN-DC-PRECNC":
                    case "LPAT-OPEN-ACDC-PRECNC":
                    case "LPAT-GND-AC-PRECNC":
                    case "LPAT-GND-DC-PRECNC":
                    case "LPAT-GND-ACDC-PRECNC":
                    case "LGND-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LPAT-OPEN-AC-PRECNO":
                    case "LPAT-OPEN-DC-PRECNO":
                    case "LPAT-OPEN-ACDC-PRECNO":
                    case "LPAT-GND-AC-PRECNO":
                    case "LPAT-GND-DC-PRECNO":
                    case "LPAT-GND-ACDC-PRECNO":
                    case "LGND-PRECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_ONRM);
                        alTestElementData.Add("Open Neutral- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LPAT-OPEN-AC-PREONC":
                    case "LPAT-OPEN-DC-PREONC":
                    case "LPAT-OPEN-ACDC-PREONC":
                    case "LPAT-GND-AC-PREONC":
                    case "LPAT-GND-DC-PREONC":
                    case "LPAT-GND-ACDC-PREONC":
                    case "LGND-PREONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PLC_OERM);
                        alTestElementData.Add("Open Earth- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("-GND-"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    #endregion

                    #region Mains on applied parts
                    case "LMAP-OPEN-PNECNC-MAPN":
                    case "LMAP-OPEN-PNECNC-MAPR":
                    case "LMAP-GND-PNECNC-MAPN":
                    case "LMAP-GND-PNECNC-MAPR":
                    case "LISO-PNECNC-MAPN":
                    case "LISO-PNECNC-MAPR":
                    case "LMAP-OPEN-PNECNC":
                    case "LMAP-GND-PNECNC":
                    case "LISO-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_MOAP_SFC);
                        alTestElementData.Add("Single Fault Condition");
                        // Mains-on-applied-part keys have no AC or DC part. They carry the
                        // unused-part flag, and MAP-N when the key contains MAPN, otherwise MAP-R.
                        // Keys without a MAP suffix therefore get MAP-R.
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        if (strTest.Contains("MAPN"))
                        {
                            alTestElementData.Add("MAP-N");
                        }
                        else
                        {
                            alTestElementData.Add("MAP-R");
                        }
                        break;
                    case "LMAP-OPEN-PRECNC-MAPN":
                    case "LMAP-OPEN-PRECNC-MAPR":
                    case "LMAP-GND-PRECNC-MAPN":
                    case "LMAP-GND-PRECNC-MAPR":
                    case "LISO-PRECNC-MAPN":
                    case "LISO-PRECNC-MAPR":
                    case "LMAP-OPEN-PRECNC":
                    case "LMAP-GND-PRECNC":
                    case "LISO-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_MOAP_SFRM);
                        alTestElementData.Add("Single Fault Condition- Reversed Mains");
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        if (strTest.Contains("MAPN"))
                        {
                            alTestElementData.Add("MAP-N");
                        }
                        else
                        {
                            alTestElementData.Add("MAP-R");
                        }
                        break;
                    #endregion

                    #region Patient Auxillary Normal
                    case "LAUX-OPEN-AC-PNECNC":
                    case "LAUX-GND-AC-PNECNC":
                    case "LAUX-OPEN-DC-PNECNC":
                    case "LAUX-GND-DC-PNECNC":
                    case "LAUX-OPEN-ACDC-PNECNC":
                    case "LAUX-GND-ACDC-PNECNC":
                    case "LDLK-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_NC);
                        alTestElementData.Add("Normal Condition");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LAUX-OPEN-AC-PNECNO":
                    case "LAUX-GND-AC-PNECNO":
                    case "LAUX-OPEN-DC-PNECNO":
                    case "LAUX-GND-DC-PNECNO":
                    case "LAUX-OPEN-ACDC-PNECNO":
                    case "LAUX-GND-ACDC-PNECNO":
                    case "LDLK-PNECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_ON);
                        alTestElementData.Add("Open Neutral");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LAUX-OPEN-AC-PNEONC":
                    case "LAUX-GND-AC-PNEONC":
                    case "LAUX-OPEN-DC-PNEONC":
                    case "LAUX-GND-DC-PNEONC":
                    case "LAUX-OPEN-ACDC-PNEONC":
                    case "LAUX-GND-ACDC-PNEONC":
                    case "LDLK-PNEONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_OE);
                        alTestElementData.Add("Open Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LAUX-OPEN-AC-PRECNC":
                    case "LAUX-GND-AC-PRECNC":
                    case "LAUX-OPEN-DC-PRECNC":
                    case "LAUX-GND-DC-PRECNC":
                    case "LAUX-OPEN-ACDC-PRECNC":
                    case "LAUX-GND-ACDC-PRECNC":
                    case "LDLK-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LAUX-OPEN-AC-PRECNO":
                    case "LAUX-GND-AC-PRECNO":
                    case "LAUX-OPEN-DC-PRECNO":
                    case "LAUX-GND-DC-PRECNO":
                    case "LAUX-OPEN-ACDC-PRECNO":
                    case "LAUX-GND-ACDC-PRECNO":
                    case "LDLK-PRECNO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_ONRM);
                        alTestElementData.Add("Open Neutral- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    case "LAUX-OPEN-AC-PREONC":
                    case "LAUX-GND-AC-PREONC":
                    case "LAUX-OPEN-DC-PREONC":
                    case "LAUX-GND-DC-PREONC":
                    case "LAUX-OPEN-ACDC-PREONC":
                    case "LAUX-GND-ACDC-PREONC":
                    case "LDLK-PREONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_PAC_OERM);
                        alTestElementData.Add("Open Earth- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        if (strTest.Contains("GND"))
                        {
                            alTestElementData.Add("UAP-C");
                        }
                        else
                        {
                            alTestElementData.Add("UAP-O");
                        }
                        break;
                    #endregion

                    #region Applied Part Leakag2
                    case "SPAT-AC-ECNC":
                    case "SPAT-DC-ECNC":
                    case "SPAT-ACDC-ECNC":
                    case "SPAT-ECNC":
                        // Shorted-mains keys carry only a measurement flag, giving a five-entry
                        // list.
                        alTestElementData.Add(ESA615TestIDConstants.TID_AAPL_SM);
                        alTestElementData.Add("Shorted Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    #endregion

                    #region Alternative Equipment Leakage 
                    case "LSAF-AC-AEC":
                    case "LSAF-DC-AEC":
                    case "LSAF-ACDC-AEC":
                    case "LSAF-AEC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_AEL_CE);
                        alTestElementData.Add("Closed Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    case "LSAF-AC-AEO":
                    case "LSAF-DC-AEO":
                    case "LSAF-ACDC-AEO":
                    case "LSAF-AEO":
                        alTestElementData.Add(ESA615TestIDConstants.TID_AEL_OE);
                        alTestElementData.Add("Open Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    #endregion

                    #region Differential Leakage
                    case "DIFF-PNECNC":
                        // Differential leakage keys carry no flags.
                        alTestElementData.Add(ESA615TestIDConstants.TID_DL_NC);
                        alTestElementData.Add("Normal Condition");
                        break;
                    case "DIFF-PNEONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DL_OE);
                        alTestElementData.Add("Open Earth");
                        break;
                    case "DIFF-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DL_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        break;
                    case "DIFF-PREONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DL_OERM);
                        alTestElementData.Add("Open Earth- Reversed Mains");
                        break;
                    #endregion

                    #region Direct Equipment Leakage
                    case "DIRL-AC-PNECNC":
                    case "DIRL-DC-PNECNC":
                    case "DIRL-ACDC-PNECNC":
                    case "DIRL-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DEL_NC);
                        alTestElementData.Add("Normal Condition");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    case "DIRL-AC-PNEONC":
                    case "DIRL-DC-PNEONC":
                    case "DIRL-ACDC-PNEONC":
                    case "DIRL-PNEONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DEL_OE);
                        alTestElementData.Add("Open Earth");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    case "DIRL-AC-PRECNC":
                    case "DIRL-DC-PRECNC":
                    case "DIRL-ACDC-PRECNC":
                    case "DIRL-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DEL_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    case "DIRL-AC-PREONC":
                    case "DIRL-DC-PREONC":
                    case "DIRL-ACDC-PREONC":
                    case "DIRL-PREONC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DEL_OERM);
                        alTestElementData.Add("Open Earth- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    #endregion

                    #region Direct Applied Part
                    case "DMAP-AC-PNECNC":
                    case "DMAP-DC-PNECNC":
                    case "DMAP-ACDC-PNECNC":
                    case "DMAP-PNECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DAPL_NC);
                        alTestElementData.Add("Normal Condition");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    case "DMAP-AC-PRECNC":
                    case "DMAP-DC-PRECNC":
                    case "DMAP-ACDC-PRECNC":
                    case "DMAP-PRECNC":
                        alTestElementData.Add(ESA615TestIDConstants.TID_DAPL_NCRM);
                        alTestElementData.Add("Normal Condition- Reversed Mains");
                        if (strTest.Contains("-AC-"))
                        {
                            alTestElementData.Add("MEA-A");
                        }
                        else if (strTest.Contains("-DC-"))
                        {
                            alTestElementData.Add("MEA-D");
                        }
                        else
                        {
                            alTestElementData.Add("MEA-B");
                        }
                        break;
                    #endregion
                    case "CHECKPF":
                    case "CHECKPFNA":
                    case "Checklist":
                        // Checklist and user-message keys switch the plugin to AVPI and carry no
                        // flags.
                        alTestElementData[0] = "AVPI";
                        alTestElementData.Add(ESA615TestIDConstants.AVPI_TID_CHKLST);
                        alTestElementData.Add("Checklist");
                        break;
                    case "USERMSG":
                        alTestElementData[0] = "AVPI";
                        alTestElementData.Add(ESA615TestIDConstants.AVPI_TID_UM);
                        alTestElementData.Add("User message");
                        break;

                }
            }
            catch
            {
            }
            // Unknown keys leave only the two fixed entries, so null is returned.
            if (alTestElementData.Count > 2)
            {
                return alTestElementData;
            }
            else
            {
                return null;
            }

        }
        #endregion

        #region subroutine to Report to the File
        /// <summary>
        /// Create "Setup" tag for report
        /// </summary>
        /// <param name="xmlwWriter"></param>
        private void AddModuleSetup(ref XmlWriter xmlwWriter)
        {
            // intCheckCount is the next FirstLead number and intmoduleIDNo the last module ID
            // written. The ID is passed by reference so AddModule and AddModuleGroup advance it,
            // while the lead number is advanced in the loop at the end.
            int intCheckCount = 1;
            int intmoduleIDNo = 0;
            int intNoOfLeads = 0;
            try
            {
                string strAPNames = string.Empty;
                // APNAME, NUMAP and APTYPE are parallel comma lists, read with the same index i.
                strAPNames = (string)_itdInstrumentData.Item(true, "APNAME");
                string[] strNames = strAPNames.Split(',');
                ArrayList alAPType = new ArrayList();
                for (int i = 0; i <= strNames.Length - 1; i++)
                {
                    // Empty names, such as the one after a trailing comma, are skipped.
                    if (strNames[i] != "")
                    {
                        string NOA = string.Empty;
                        NOA = (string)_itdInstrumentData.Item(true, "NUMAP");
                        string[] strnumberOfAPs = NOA.Split(',');
                        string APType = string.Empty;
                        APType = (string)_itdInstrumentData.Item(true, "APTYPE");
                        string[] strDType = APType.Split(',');
                        // Int32.Parse throws on a non-numeric count, and the empty catch then ends
                        // the module setup early.
                        intNoOfLeads = Int32.Parse(strnumberOfAPs[i]);
                        bool blnFound = false;

                        // Two to ten leads make a grouped module with one child per lead. Other
                        // counts merge into an existing entry with the same name and type by
                        // adding a lead.
                        if (intNoOfLeads > 1 && intNoOfLeads <= 10)
                        {
                            AppliedPart tempAP = InitializeApplierPart(strNames[i], strDType[i], intNoOfLeads, true);
                            alAPType.Add(tempAP);
                        }
                        else
                        {
                            // Each match adds one lead to the existing entry and makes it
                            // ungrouped.
                            for (int intTempVar = 0; intTempVar < alAPType.Count; intTempVar++)
                            {
                                AppliedPart tempAP = (AppliedPart)alAPType[intTempVar];
                                if (tempAP._strName.Equals(strNames[i]) && strDType[i].Equals(tempAP._strType))
                                {
                                    blnFound = true;
                                    tempAP._intLeads = tempAP._intLeads + 1;
                                    tempAP._strName = strNames[i];
                                    tempAP._blnGroup = false;
                                    alAPType[intTempVar] = tempAP;
                                }
                            }
                            if (!blnFound)
                            {
                                AppliedPart tempAP = InitializeApplierPart(strNames[i], strDType[i], Int32.Parse(strnumberOfAPs[i]), false);
                                alAPType.Add(tempAP);
                            }
                        }
                    }
                }
                // Example: part A with 3 leads (grouped) and then part B with 1 lead. A's group
                // module and its three children all get FirstLead 1, with module IDs 1 to 4.
                // intCheckCount then becomes 2, so B gets module ID 5 and FirstLead 2.
                for (int intTempVar = 0; intTempVar < alAPType.Count; intTempVar++)
                {
                    AppliedPart tempAP = (AppliedPart)alAPType[intTempVar];
                    if (tempAP._blnGroup)
                    {
                        AddModuleGroup(ref xmlwWriter, tempAP._strName, tempAP._strType, ref intmoduleIDNo, tempAP._intLeads, ref intCheckCount);
                    }
                    else
                    {
                        AddModule(ref xmlwWriter, tempAP._strName, tempAP._strType, ref intmoduleIDNo, tempAP._intLeads, ref intCheckCount);
                    }
                    // A grouped part takes one lead slot for FirstLead numbering. Ungrouped parts
                    // take one slot per lead.
                    intCheckCount = intCheckCount + ((tempAP._blnGroup) ? 1 : tempAP._intLeads);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes a Group module with Leads 1, then one child module per lead inside it. Every
        /// module, group or child, takes the next ID from intmoduleIDNo.
        /// </summary>
        private void AddModuleGroup(ref XmlWriter xmlwWriter, string strAPName, string strClass, ref int intmoduleIDNo, int intNoOfLeads1, ref int iLeadCount)
        {
            try
            {
                xmlwWriter.WriteStartElement("Module");
                WriteAtt(xmlwWriter, "ID", (++intmoduleIDNo).ToString());
                WriteAtt(xmlwWriter, "Group", "True");
                WriteAtt(xmlwWriter, "Class", GetAppliedPartClassNumber(strClass));//DType
                WriteAtt(xmlwWriter, "Leads", "1");
                WriteAtt(xmlwWriter, "FirstLead", iLeadCount.ToString());//firstlead
                // Each child module is written with one lead and the group's starting lead number.
                // iLeadCount is not advanced here.
                for (int intVar1 = 0; intVar1 < intNoOfLeads1; intVar1++)
                {
                    AddModule(ref xmlwWriter, strAPName, strClass, ref intmoduleIDNo, 1, ref iLeadCount);
                }
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
        private void AddModule(ref XmlWriter xmlwWriter, string strAPName, string strClass, ref int intmoduleIDNo, int intNoOfLeads1, ref int iLeadCount)
        {
            try
            {
                // Writes one Module with its lead count and first lead, and three Item entries.
                // The applied-part name is the required key item, and Serial No. and Type are left
                // without text.
                xmlwWriter.WriteStartElement("Module");
                WriteAtt(xmlwWriter, "ID", (++intmoduleIDNo).ToString());
                string APType = string.Empty;
                APType = (string)_itdInstrumentData.Item(true, "APTYPE");
                WriteAtt(xmlwWriter, "Class", GetAppliedPartClassNumber(strClass));//DType
                WriteAtt(xmlwWriter, "Leads", intNoOfLeads1.ToString());
                WriteAtt(xmlwWriter, "FirstLead", iLeadCount.ToString());//firstlead
                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Module Code");
                WriteAtt(xmlwWriter, "Ord", "1");
                WriteAtt(xmlwWriter, "Caption", "A.P.Name");
                WriteAtt(xmlwWriter, "Required", "True");
                WriteAtt(xmlwWriter, "Key", "True");
                xmlwWriter.WriteString(strAPName);
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Serial No.");
                WriteAtt(xmlwWriter, "Ord", "2");
                WriteAtt(xmlwWriter, "Caption", "Serial No.");
                WriteAtt(xmlwWriter, "Required", "True");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Type");
                WriteAtt(xmlwWriter, "Ord", "3");
                WriteAtt(xmlwWriter, "Caption", "Type");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
      
        /// <summary>
        /// Create "TestOptions" tag for report
        /// </summary>
        /// <param name="xmlwWriter"></param>
        /// <param name="strMeasAp"></param>
        private void AddTestOptions(ref XmlWriter xmlwWriter, string strMeasAp)
        {
            // strMeasAp is "", "flag4" or "flag4,flag5" from AddTestElement. Substring checks take
            // the MAP polarity, measurement type and applied-part setting from it; all other
            // options come from template settings.
            try
            {
                int intMeasPolarity = 0;
                xmlwWriter.WriteStartElement("TestOptions");

                // MAP-R gives polarity 1. MAP-N or no MAP flag gives 0.
                if (strMeasAp.Contains("MAP"))
                {
                    if (strMeasAp.Contains("-R"))
                    {
                        intMeasPolarity = 1;
                    }
                    else
                    {
                        intMeasPolarity = 0;
                    }
                }
                WriteAtt(xmlwWriter, "MAPPolarity", intMeasPolarity.ToString());
                // An MULTIRESSTORE value of "ALL" gives PLConfiguration 1, anything else 0.
                WriteAtt(xmlwWriter, "PLConfiguration", (_itdInstrumentData.Item(true, "MULTIRESSTORE").ToString() == "ALL") ? "1" : "0");
                // Duration is 60 for normal test speed and 3 otherwise.
                WriteAtt(xmlwWriter, "Duration", (_itdInstrumentData.Item(true, "TSPEED").ToString() == "NORMAL") ? "60" : "3");   //Duration = 60 if Test speed = Normal, else = 3
                string strTemp = string.Empty;
                // A power-off delay above zero turns PowerOff on. Convert.ToInt32 throws on
                // non-numeric text, and the catch then ends the TestOptions element early.
                if (System.Convert.ToInt32(_itdInstrumentData.Item(true, "POFFDELAY")) > 0)
                {
                    strTemp = "1";
                }
                else
                    strTemp = "0";
                WriteAtt(xmlwWriter, "PowerOff", strTemp);
                xmlwWriter.WriteStartElement("Run");
                WriteAtt(xmlwWriter, "Opt", "True");
                // A value containing "no", in any case, turns the option off. Everything else,
                // including an empty value, turns it on.
                WriteAtt(xmlwWriter, "HaltOnFail", _itdInstrumentData.Item(true, "HALTONFAIL").ToString().ToLower().Contains("no") ? "False" : "True");
                WriteAtt(xmlwWriter, "MultiPE", (_itdInstrumentData.Item(true, "MULTIPETEST").ToString().ToLower().Contains("no")) ? "False" : "True");
                WriteAtt(xmlwWriter, "TotalLeakage", "False");
                // MEA-A gives 1, MEA-D gives 2, and MEA-B or no flag gives 0. Example:
                // "MEA-D,UAP-C" gives MeasType 2 and AppliedParts 1.
                if (strMeasAp.Contains("MEA"))
                {
                    if (strMeasAp.Contains("-A"))
                    {
                        WriteAtt(xmlwWriter, "MeasType", "1");//DType
                    }
                    else if (strMeasAp.Contains("-D"))
                    {
                        WriteAtt(xmlwWriter, "MeasType", "2");//DType
                    }
                    else
                    {
                        WriteAtt(xmlwWriter, "MeasType", "0");
                    }
                }
                else
                {
                    WriteAtt(xmlwWriter, "MeasType", "0");
                }
                // Any INSVOLTAGE text containing "250" selects TestVoltage 1.
                if (_itdInstrumentData.Item(true, "INSVOLTAGE").ToString().Contains("250"))
                {
                    WriteAtt(xmlwWriter, "TestVoltage", "1");
                }
                else
                {
                    WriteAtt(xmlwWriter, "TestVoltage", "0");
                }
                // UAP-C gives 1. UAP-O or no flag gives 0.
                if (strMeasAp.Contains("UAP"))
                {
                    if (strMeasAp.Contains("-C"))
                    {
                        WriteAtt(xmlwWriter, "AppliedParts", "1");
                    }
                    else
                    {
                        WriteAtt(xmlwWriter, "AppliedParts", "0");
                    }
                }
                else
                {
                    WriteAtt(xmlwWriter, "AppliedParts", "0");
                }
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("StopOnPC");
                WriteAtt(xmlwWriter, "Before", _itdInstrumentData.Item(true, "PAUSEBEFOREOFF").ToString().ToLower().Contains("no") ? "False" : "True");
                WriteAtt(xmlwWriter, "After", _itdInstrumentData.Item(true, "PAUSEAFTERON").ToString().ToLower().Contains("no") ? "False" : "True");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Delay");
                // Delays are copied as text. WriteAtt leaves them out when they are empty, "-1" or
                // "-9999".
                WriteAtt(xmlwWriter, "On", (string)_itdInstrumentData.Item(true, "PONDELAY"));
                WriteAtt(xmlwWriter, "Off", (string)_itdInstrumentData.Item(true, "POFFDELAY"));
                WriteAtt(xmlwWriter, "PolaritySwitchingDelay", "2");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
        /// <summary>
        /// Create "ExpectedResult" tag for report
        /// </summary>
        /// <param name="xmlwWriter"></param>
        /// <param name="strHighLimit"></param>
        /// <param name="strLowLimit"></param>
        private void AddExpectedResult(ref XmlWriter xmlwWriter, string strHighLimit, string strLowLimit, bool boolESA615PlugIn, string strMeaType, int intTesId)
        {
            try
            {
                // Writes ExpectedResult with a Standard holding one or more Limit elements for
                // ESA615 elements, and an empty Standard otherwise. Limits are either single
                // values or "class:value%" lists built by AddTestElement.
                xmlwWriter.WriteStartElement("ExpectedResult");
                xmlwWriter.WriteStartElement("Standard");
                string strTemp = (string)_itdInstrumentData.Item(true, "STANDARD");
                WriteAtt(xmlwWriter, "AlphaName", "Ansur");
                WriteAtt(xmlwWriter, "CompleteName", "User defined");
                if (boolESA615PlugIn)
                {
                    int intLimitCount = 0;
                    string strValue = string.Empty;
                    Hashtable htUniqueApplied = GetUniqueAppliedParts(_itdInstrumentData.Item(true, "APTYPE").ToString());
                    // The do-while always writes at least one Limit element for the ESA615 plugin,
                    // even when both limits are empty. In that case the Limit holds only the unit.
                    do
                    {
                        xmlwWriter.WriteStartElement("Limit");
                        if (strHighLimit.Contains("%") || strLowLimit.Contains("%"))
                        {
                            // With "%" entries the key is "::" plus the part before ':' in the
                            // entry at intLimitCount, followed by "_AC" or "_DC" when a
                            // measurement type is given. Example: "::CF_AC".
                            strValue = strHighLimit.Split('%')[intLimitCount].Split(':')[0];
                            // strMeaType is "AC" or "DC" here. It becomes "_AC" on the first pass
                            // and keeps that form on later passes, because any underscore is
                            // trimmed before one is added again.
                            if (strMeaType != string.Empty)
                            {
                                strMeaType = strMeaType.Trim('_');
                                strMeaType = "_" + strMeaType;
                            }
                            WriteAtt(xmlwWriter, "Key", "::" + strValue + strMeaType);
                        }
                        else
                        {
                            // Limits without "%" use the single key "::ST", with "_" and the
                            // measurement type added when one is given.
                            WriteAtt(xmlwWriter, "Key", "::ST" + ((!strMeaType.Trim().Equals(string.Empty)) ? "_" + strMeaType.Trim() : strMeaType.Trim()));
                        }
                        xmlwWriter.WriteStartElement("Unit");
                        // ReturnUnit gives the unit text for the test ID, or an empty string when
                        // the ID is not listed.
                        xmlwWriter.WriteString(ReturnUnit(intTesId));
                        xmlwWriter.WriteEndElement();
                        if (strHighLimit != string.Empty)
                        {
                            xmlwWriter.WriteStartElement("Value");
                            WriteAtt(xmlwWriter, "Type", "High");
                            if (strHighLimit.Contains("%"))
                            {
                                // Example: the entry "CF:10" writes the value 10. If the list has
                                // fewer entries than the loop count, an empty value is written.
                                if (strHighLimit.Split('%').Length > intLimitCount)
                                {
                                    xmlwWriter.WriteString(strHighLimit.Split('%')[intLimitCount].Split(':')[1]);
                                }
                                else
                                    xmlwWriter.WriteString(string.Empty);
                            }
                            else
                            {
                                xmlwWriter.WriteString(strHighLimit);
                            }
                            xmlwWriter.WriteEndElement();
                        }
                        if (strLowLimit != string.Empty)
                        {
                            xmlwWriter.WriteStartElement("Value");
                            WriteAtt(xmlwWriter, "Type", "Low");
                            if (strLowLimit.Contains("%"))
                            {
                                // A low entry "CF:", made from a "-" field, writes an empty Low
                                // value.
                                if (strLowLimit.Split('%').Length > intLimitCount)
                                {
                                    xmlwWriter.WriteString(strLowLimit.Split('%')[intLimitCount].Split(':')[1]);
                                }
                                else
                                    xmlwWriter.WriteString(string.Empty);
                            }
                            else
                            {
                                xmlwWriter.WriteString(strLowLimit);
                            }
                            xmlwWriter.WriteEndElement();
                        }

                        // WriteFullEndElement always writes a separate end tag, even when the
                        // Limit holds nothing else.
                        xmlwWriter.WriteFullEndElement();
                        intLimitCount++;

                    }
                    // One Limit element is written per applied part when the limits carry
                    // "%"-separated entries. Example: strHighLimit "B:100%CF:10%" splits into
                    // ["B:100","CF:10",""], length 3. The loop runs while length >= intLimitCount
                    // + 2, which gives two Limit elements.
                    while (strHighLimit.Contains("%") && (strLowLimit.Split('%').Length >= (intLimitCount + 2) ||
                        strHighLimit.Split('%').Length >= (intLimitCount + 2)));
                }
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
        private string ReturnUnit(int intTestId)
        {
            // Container and measurement IDs of the same test share a unit. IDs not listed,
            // including the AVPI ones, give an empty Unit.
            string strTemp = string.Empty;
            switch (intTestId)
            {
                case ESA615TestIDConstants.TID_MV:
                case ESA615TestIDConstants.TID_MV_LTN:
                case ESA615TestIDConstants.TID_MV_NTE:
                case ESA615TestIDConstants.TID_MV_LTE:
                    strTemp = "V";
                    break;
                case ESA615TestIDConstants.TID_PER:
                    strTemp = "Ohm";
                    break;
                case ESA615TestIDConstants.TID_EC:
                    strTemp = "A";
                    break;
                case ESA615TestIDConstants.TID_PPV:
                    strTemp = "V";
                    break;
                case ESA615TestIDConstants.TID_PPR:
                    strTemp = "Ohm";
                    break;
                case ESA615TestIDConstants.TID_PPL:
                    strTemp = "uA";
                    break;

                case ESA615TestIDConstants.TID_IR:
                case ESA615TestIDConstants.TID_IR_MPE:
                case ESA615TestIDConstants.TID_IR_APPE:
                case ESA615TestIDConstants.TID_IR_MAP:
                case ESA615TestIDConstants.TID_IR_MACP:
                case ESA615TestIDConstants.TID_IR_APACP:
                    strTemp = "MOhm";
                    break;

                case ESA615TestIDConstants.TID_ELC:
                case ESA615TestIDConstants.TID_ELC_NC:
                case ESA615TestIDConstants.TID_ELC_ON:
                case ESA615TestIDConstants.TID_ELC_NCRM:
                case ESA615TestIDConstants.TID_ELC_ONRM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_ENLC:
                case ESA615TestIDConstants.TID_ENLC_NC:
                case ESA615TestIDConstants.TID_ENLC_ON:
                case ESA615TestIDConstants.TID_ENLC_OE:
                case ESA615TestIDConstants.TID_ENLC_NCRM:
                case ESA615TestIDConstants.TID_ENLC_ONRM:
                case ESA615TestIDConstants.TID_ENLC_OERM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_PLC:
                case ESA615TestIDConstants.TID_PLC_NC:
                case ESA615TestIDConstants.TID_PLC_ON:
                case ESA615TestIDConstants.TID_PLC_OE:
                case ESA615TestIDConstants.TID_PLC_NCRM:
                case ESA615TestIDConstants.TID_PLC_ONRM:
                case ESA615TestIDConstants.TID_PLC_OERM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_MOAP:
                case ESA615TestIDConstants.TID_MOAP_SFC:
                case ESA615TestIDConstants.TID_MOAP_SFRM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_PAC:
                case ESA615TestIDConstants.TID_PAC_NC:
                case ESA615TestIDConstants.TID_PAC_ON:
                case ESA615TestIDConstants.TID_PAC_OE:
                case ESA615TestIDConstants.TID_PAC_NCRM:
                case ESA615TestIDConstants.TID_PAC_ONRM:
                case ESA615TestIDConstants.TID_PAC_OERM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_AAPL:
                case ESA615TestIDConstants.TID_AAPL_SM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_AEL:
                case ESA615TestIDConstants.TID_AEL_CE:
                case ESA615TestIDConstants.TID_AEL_OE:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_DL:
                case ESA615TestIDConstants.TID_DL_NC:
                case ESA615TestIDConstants.TID_DL_OE:
                case ESA615TestIDConstants.TID_DL_NCRM:
                case ESA615TestIDConstants.TID_DL_OERM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_DEL:
                case ESA615TestIDConstants.TID_DEL_NC:
                case ESA615TestIDConstants.TID_DEL_OE:
                case ESA615TestIDConstants.TID_DEL_NCRM:
                case ESA615TestIDConstants.TID_DEL_OERM:
                    strTemp = "uA";
                    break;
                case ESA615TestIDConstants.TID_DAPL:
                case ESA615TestIDConstants.TID_DAPL_NC:
                case ESA615TestIDConstants.TID_DAPL_NCRM:
                    strTemp = "uA";
                    break;
                default:
                    strTemp = string.Empty;
                    break;
            }
            return strTemp;
        }
        /// <summary>
        /// Create "Setup" tag for report
        /// </summary>
        /// <param name="xmlwWriter"></param>
        private void AddSetup(ref XmlWriter xmlwWriter)
        {
            try
            {
                // Writes the standard, the DUT item list and the ESA615 instrument block. Setup
                // itself is left open for the caller, which writes the Record element inside it.
                xmlwWriter.WriteStartElement("Setup");
                xmlwWriter.WriteStartElement("ServiceEvents");
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Standard");
                WriteAtt(xmlwWriter, "AlphaName", "Ansur");
                WriteAtt(xmlwWriter, "CompleteName", "User defined");
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("DUT");
                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Serial Number");
                WriteAtt(xmlwWriter, "Ord", "1");
                WriteAtt(xmlwWriter, "Caption", "Serial Number");
                WriteAtt(xmlwWriter, "Required", "True");
                WriteAtt(xmlwWriter, "Key", "True");
                // DUT fields are written as element text. WriteString writes nothing for a null
                // value.
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "DUTSN"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Equipment Number");
                WriteAtt(xmlwWriter, "Ord", "2");
                WriteAtt(xmlwWriter, "Caption", "Appliance Code");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "DUTEQUIPNUM"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Manufacturer");
                WriteAtt(xmlwWriter, "Ord", "3");
                WriteAtt(xmlwWriter, "Caption", "Manufacturer");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "DUTMANF"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Model");
                WriteAtt(xmlwWriter, "Ord", "4");
                WriteAtt(xmlwWriter, "Caption", "Model");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "DUTMODEL"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Location");
                WriteAtt(xmlwWriter, "Ord", "5");
                WriteAtt(xmlwWriter, "Caption", "Location");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "DUTLOC"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Item");
                WriteAtt(xmlwWriter, "Name", "Other");
                WriteAtt(xmlwWriter, "Ord", "6");
                WriteAtt(xmlwWriter, "Caption", "Other");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "OTHER"));
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("TestInstruments");
                xmlwWriter.WriteStartElement("MTIData");
                WriteAtt(xmlwWriter, "PlugIn", "ESA615");
                WriteAtt(xmlwWriter, "ID", "1");
                xmlwWriter.WriteStartElement("Type");
                xmlwWriter.WriteString("ESA615");
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("SerialNumber");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "ESA615SN"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Version");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "ESA615UIFW"));
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("CalibrationDate");
                xmlwWriter.WriteString((string)_itdInstrumentData.Item(true, "ESA615CALDATE"));
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
        private void AddRecordHeader(ref XmlWriter xmlwWriter)
        {
            // Writes TestData with the overall status and the test date and time split into
            // attributes.
            xmlwWriter.WriteStartElement("TestData");
            xmlwWriter.WriteStartElement("Status");

            switch (_tsOverallStatus)
            {
                case TestStatus.NotApplicable:
                    xmlwWriter.WriteString("NA");
                    break;
                case TestStatus.Failed:
                    xmlwWriter.WriteString("Failed");
                    break;
                default:
                    xmlwWriter.WriteString("Passed");
                    break;
            }
            xmlwWriter.WriteEndElement();//status

            string strTempDate = (string)_itdInstrumentData.Item(true, "DATEOFTEST");
            string strTempTime = (string)_itdInstrumentData.Item(true, "TIMEOFTEST");
            // If either the date or the time is shorter than two characters, both are blanked. The
            // Date element then gets empty Year, Month, Day, Hour and Min attributes.
            if (strTempDate.Length < 2 || strTempTime.Length < 2)
            {
                strTempDate = strTempTime = string.Empty;
            }
            xmlwWriter.WriteStartElement("Date");
            // '/' is the fallback divider. The checks below keep the last match in the order '/',
            // '-', ':'.
            char chDivider = '/';
            try
            {
                // A date that DateTime.Parse accepts is rewritten as month/day/year, which matches
                // the Month, Day, Year order read from the split below. A date it rejects keeps
                // its own text, and that text is split on whichever of '/', '-' or ':' it
                // contains, checked in that order.
                strTempDate = DateTime.Parse(strTempDate).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            if (strTempDate.Contains("/"))
            {
                chDivider = '/';
            }
            if (strTempDate.Contains("-"))
            {
                chDivider = '-';
            }
            if (strTempDate.Contains(":"))
            {
                chDivider = ':';
            }
            string[] strArray1 = strTempDate.Split(chDivider);
            if (strArray1.Length > 2)
            {
                WriteAtt(xmlwWriter, "Year", strArray1[2]);
                WriteAtt(xmlwWriter, "Month", strArray1[0]);
                WriteAtt(xmlwWriter, "Day", strArray1[1]);
            }
            else
            {
                WriteAtt(xmlwWriter, "Year", string.Empty);
                WriteAtt(xmlwWriter, "Month", string.Empty);
                WriteAtt(xmlwWriter, "Day", string.Empty);
            }
            // Time is split on ':', so "3:15pm" gives ["3", "15pm"].
            string[] strTime = strTempTime.Split(':');
            if (strTime.Length >= 2)
            {
                // Any 'm' or 'M' in the text marks a 12-hour value with an am/pm suffix.
                if (strTempTime.Contains("m") || strTempTime.Contains("M"))
                {
                    int intTime = 0;
                    if (strTempTime.ToLower().Contains("pm"))
                    {
                        // A value whose time part contains "pm", in either case, is moved to the
                        // 24-hour clock, so "3:15pm" writes Hour 15 and "12:15pm" Hour 12. Values
                        // marked "am" keep their hour as written.
                        intTime = Convert.ToInt32(strTime[0]) % 12 + 12;
                    }
                    else
                        intTime = Convert.ToInt32(strTime[0]);
                    WriteAtt(xmlwWriter, "Hour", intTime.ToString());
                    // For 12-hour values the last two characters are dropped from the minutes
                    // part, so "3:15pm" gives Min "15". This assumes the suffix sits directly
                    // after the minutes with no space.
                    WriteAtt(xmlwWriter, "Min", strTime[1].Substring(0, strTime[1].Length - 2));
                }
                else
                {
                    // 24-hour values are written as given, except that Convert.ToInt32 drops a
                    // leading zero, so "09" becomes Hour 9.
                    WriteAtt(xmlwWriter, "Hour", Convert.ToInt32(strTime[0]).ToString());
                    WriteAtt(xmlwWriter, "Min", strTime[1].ToString());
                }
            }
            else
            {
                WriteAtt(xmlwWriter, "Hour", string.Empty);
                WriteAtt(xmlwWriter, "Min", string.Empty);
            }
            // Seconds are not read from the test data. They come from the clock at the moment the
            // file is written, formatted as two digits.
            WriteAtt(xmlwWriter, "Sec", System.DateTime.Now.Second.ToString("00"));
            xmlwWriter.WriteEndElement();
            xmlwWriter.WriteEndElement();

        }

        /// <summary>
        /// Adds the record.
        /// </summary>
        /// <param name="xmlwWriter">The XML writer.</param>
        /// <param name="alData">The al data.</param>
        private void AddRecord(ref XmlWriter xmlwWriter, ArrayList alData)
        {
            try
            {
                // Writes the ResultItems of one record list. It expects the layout made by
                // UpdateOverallStatus: [0] CONT marker, [1] overall status, [2] START, then for
                // each element a status, element ID, plugin, test ID, description, result lines
                // and "DONE".
                bool boolIsTestCont = false;
                bool boolMultiPE = false;
                int intPECount = 0;
                // v 5080 has single test elemets with multi PE configuraetion
                int intMultiPETest = 0;
                // Index 6 is the test ID once UpdateOverallStatus has inserted its three leading
                // entries. Multi-PE keys become "::ST1", "::ST2", and so on.
                if (alData[6].ToString() == "300" && (string)_itdInstrumentData.Item(true, "MULTIPETEST") == "YES")
                {
                    intMultiPETest = 1;
                }
                if (intMultiPETest == 1)
                {
                    boolMultiPE = true;
                }
                if (alData.Count > 0)
                {
                    // Container records start with a ResultItem for the container itself. Its
                    // element ID is at index 4 and its status at index 1, and it stays open until
                    // the end of the method.
                    if (alData[0].ToString().Contains("CONT-Y"))
                        boolIsTestCont = true;
                }
                if (boolIsTestCont)
                {
                    // The container ResultItem wraps the measurement items below and is closed at
                    // the end of the method.
                    xmlwWriter.WriteStartElement("ResultItem");
                    WriteAtt(xmlwWriter, "ElementID", alData[4].ToString());
                    xmlwWriter.WriteStartElement("Status");
                    if (alData[1].ToString().Contains("P"))
                    {
                        xmlwWriter.WriteString("Passed");
                    }
                    else
                    {
                        xmlwWriter.WriteString("Failed");
                    }
                    xmlwWriter.WriteEndElement();
                }
                bool boolDoneforAP = false;
                bool boolValueOncless = false;
                bool boolNextMeasurement = false;
                int intArrayStart = 2;
                int intArrayStart2 = 0;
                int intAPType = 1;
                if (boolIsTestCont)
                {
                    // Starting at 4 skips the container's own block. Its entries are neither START
                    // nor DONE, so no ResultItem is written until the DONE that ends the block.
                    intArrayStart = 4;
                }

                for (int intTempVar2 = intArrayStart; intTempVar2 < alData.Count; intTempVar2++)
                {
                    // Each START or DONE means the next entry is a status, which opens a new
                    // ResultItem.
                    if (alData[intTempVar2].ToString().Contains("START") || alData[intTempVar2].ToString().Contains("DONE"))
                    {
                        boolDoneforAP = true;
                    }
                    else if (boolDoneforAP)
                    {
                        xmlwWriter.WriteStartElement("ResultItem");
                        WriteAtt(xmlwWriter, "MTI", "1");
                        // The entry after the status is the element ID. Skipping three moves past
                        // the ID, plugin and test ID to the description.
                        WriteAtt(xmlwWriter, "ElementID", alData[intTempVar2 + 1].ToString());
                        xmlwWriter.WriteStartElement("Status");
                        if (alData[intTempVar2].ToString().Contains("P"))
                        {
                            xmlwWriter.WriteString("Passed");
                        }
                        else if (alData[intTempVar2].ToString().Contains("F"))
                        {
                            xmlwWriter.WriteString("Failed");
                        }
                        else
                        {
                            xmlwWriter.WriteString("Passed");
                        }
                        xmlwWriter.WriteEndElement();
                        // After this jump intTempVar2 points at the test ID: status + 1 is the
                        // element ID, + 2 the plugin and + 3 the test ID. The checks below read
                        // the plugin at intTempVar2 - 1.
                        intTempVar2 = intTempVar2 + 3;
                        intArrayStart2 = 0;
                        string strIgnoreApType = "";
                        if (alData[6].ToString() == "1200" ||
                            alData[6].ToString() == "1400" || alData[6].ToString() == "1800")
                        {
                            strIgnoreApType = "B";
                        }
                        GetUniqueAppliedPartsInTheSameSequence(_itdInstrumentData.Item(true, "APNAME").ToString(),
                            _itdInstrumentData.Item(true, "APTYPE").ToString(), strIgnoreApType);
                        // Maps each applied-part name to its normalised class, used to build the
                        // per-part keys.
                        Hashtable htAppliedParts = GetAppliedPartNames(_itdInstrumentData.Item(true, "APNAME").ToString(),
                            _itdInstrumentData.Item(true, "APTYPE").ToString());
                        do
                        {
                            xmlwWriter.WriteStartElement("Measurement");
                            string strAPType;
                            // Steps of AVPI elements with test ID "200" get the keys "::S1",
                            // "::S2" and so on, and a text value.
                            if (alData[intTempVar2].ToString().Contains("200") && alData[intTempVar2 - 1].ToString().Contains("AVPI"))
                            {
                                WriteAtt(xmlwWriter, "Key", ("::S" + intAPType));
                                intAPType++;
                                boolValueOncless = true;
                            }
                            else
                            {
                                boolValueOncless = false;
                                strAPType = string.Empty;
                                // AP-Y records, except those with test ID "800", key each
                                // measurement by position and class. Example: the first line for a
                                // CF part in an MEA-A record gets "::1::CF_AC", and the next line
                                // "::2::" plus its class.
                                if (alData[0].ToString().Contains("AP-Y") && alData[6].ToString() != "800")
                                {
                                    int intAddArray = 0;
                                    // On the first measurement the applied-part name is two
                                    // entries ahead, past the description. After that, each entry
                                    // is itself a result line.
                                    intAddArray = ((boolNextMeasurement) ? intAddArray : intAddArray + 2);
                                    string strType = (string)htAppliedParts[alData[intTempVar2 + intAddArray].ToString().Split(',')[0]];
                                    // A class missing from the applied-part map yields a null
                                    // type, which still builds the "::n::" key. Only an empty
                                    // string falls back to "::ST".
                                    strAPType = (strType != string.Empty) ? ("::" + (intArrayStart2 + 1) + "::" + strType) : "::ST";
                                    if (strAPType.Contains("Non Isol"))
                                    {
                                        strAPType = strAPType.Replace("Non Isol", "B");
                                    }
                                    if (strAPType.Contains("Isol"))
                                    {
                                        strAPType = strAPType.Replace("Isol", "CF");
                                    }
                                    if (strAPType.Contains("CF-Pad"))
                                    {
                                        strAPType = strAPType.Replace("CF-Pad", "CF");
                                    }
                                    if (alData[0].ToString().Contains("MEA-A"))
                                    {
                                        strAPType += "_AC";
                                    }
                                    else if (alData[0].ToString().Contains("MEA-D"))
                                    {
                                        strAPType += "_DC";
                                    }
                                    else if (alData[0].ToString().Contains("MEA-B"))
                                    {
                                        strAPType = string.Concat(strAPType, "");
                                    }
                                    // Counts measurements in this ResultItem. It is reset when the
                                    // next ResultItem starts.
                                    intArrayStart2++;
                                }
                                else
                                {
                                    // Other records use "::ST" plus the AC or DC suffix, such as
                                    // "::ST_AC". MEA-B or no flag leaves plain "::ST".
                                    if (alData[0].ToString().Contains("MEA-A"))
                                    {
                                        strAPType += "_AC";
                                    }
                                    else if (alData[0].ToString().Contains("MEA-D"))
                                    {
                                        strAPType += "_DC";
                                    }
                                    else if (alData[0].ToString().Contains("MEA-B"))
                                    {
                                        strAPType = string.Concat(strAPType, "");
                                    }
                                    if (intMultiPETest == 1)
                                    {
                                        // The PE counter runs across the whole record list, so a
                                        // later ResultItem continues with "::ST2", "::ST3" and so
                                        // on.
                                        intPECount++;
                                        strAPType = intPECount.ToString();
                                    }
                                    strAPType = "::ST" + strAPType.Trim();
                                }
                                WriteAtt(xmlwWriter, "Key", strAPType);
                                // Mains applied parts Test should all values ad 
                                if (boolNextMeasurement)
                                {
                                    if (alData[intTempVar2].ToString().Split(',').Length > 2)
                                    {
                                        string[] strResult = alData[intTempVar2].ToString().Split(',');
                                        // The second-to-last field holds the value. A "!" there
                                        // marks an over-range reading, written as Flags "O" and
                                        // value 99999.
                                        if (strResult[alData[intTempVar2].ToString().Split(',').Length - 2].Contains("!"))
                                        {
                                            WriteAtt(xmlwWriter, "Flags", "O");
                                        }
                                    }
                                }
                                else
                                {
                                    if (alData[intTempVar2 + 2].ToString().Split(',').Length > 2)
                                    {
                                        string[] strResult = alData[intTempVar2 + 2].ToString().Split(',');
                                        if (strResult[alData[intTempVar2 + 2].ToString().Split(',').Length - 2].Contains("!"))
                                        {
                                            WriteAtt(xmlwWriter, "Flags", "O");
                                        }
                                    }
                                }
                            }
                            // On the first measurement the index steps from the test ID to the
                            // description, and below to the first result line. Later passes are
                            // already on a result line.
                            if (!boolNextMeasurement)
                            {
                                intTempVar2 = (intTempVar2 + 1);
                            }
                            xmlwWriter.WriteStartElement("Description");
                            if (alData[0].ToString().Contains("AP-Y") && alData[6].ToString() != "800")
                            {
                                if (boolNextMeasurement)
                                {
                                    xmlwWriter.WriteString(GetLanguageTypeName(alData[intTempVar2].ToString().Split(',')[0]));
                                }
                                else
                                {
                                    xmlwWriter.WriteString(GetLanguageTypeName(alData[intTempVar2 + 1].ToString().Split(',')[0]));
                                }
                            }
                            else if (boolMultiPE)
                            {
                                xmlwWriter.WriteString(GetLanguageTypeName("PE Resistance" + intPECount));
                            }
                            else
                            {
                                xmlwWriter.WriteString(GetLanguageTypeName(alData[intTempVar2].ToString().ToString()));
                            }

                            xmlwWriter.WriteEndElement();
                            if (!boolNextMeasurement)
                                intTempVar2 = (intTempVar2 + 1);
                            xmlwWriter.WriteStartElement("Value");

                            // Checklist steps hold text. All other measurements are Float.
                            if (boolValueOncless)
                            {
                                WriteAtt(xmlwWriter, "Type", "Text");
                            }
                            else
                            {
                                WriteAtt(xmlwWriter, "Type", "Float");
                            }
                            // The value is the second-to-last field of the result line, for
                            // example "U12" in "A1,10,-,U12,P".
                            string[] strResult1 = alData[intTempVar2].ToString().Split(',');
                            // The value field starts with a one-letter unit code. Substring(1)
                            // removes it for the Value text, and the code picks the Unit text
                            // below.
                            string strTemp = strResult1[alData[intTempVar2].ToString().Split(',').Length - 2];
                            if (strTemp.Length >= 2)
                            {
                                // An "!" marks an over-range reading, written as the value 99999.
                                if (strTemp.Contains("!"))
                                {
                                    xmlwWriter.WriteString("99999");
                                }
                                else if (alData[6].ToString().Contains("200") && alData[5].ToString().Contains("AVPI"))
                                {
                                    // Checklist values are turned into words by
                                    // GetCheckListStatus.
                                    strTemp = GetCheckListStatus(strTemp);
                                    xmlwWriter.WriteString(strTemp);
                                }
                                else
                                    xmlwWriter.WriteString(strTemp.Substring(1));
                            }
                            else
                            {
                                if (alData[6].ToString().Contains("200") && alData[5].ToString().Contains("AVPI"))
                                {
                                    strTemp = GetCheckListStatus(strTemp);
                                }
                                xmlwWriter.WriteString(strTemp);
                            }
                            xmlwWriter.WriteEndElement();
                            if (!boolValueOncless)
                            {
                                xmlwWriter.WriteStartElement("Unit");
                                if (strTemp.Length > 0)
                                {
                                    string strUnit;
                                    // Unit letters: O is Ohm, U is uA, M is MOhm, L is mA, and "!"
                                    // is MOhm; any other letter is written as it is.
                                    // GetMeasurementType then adds AC or DC from the record's
                                    // first entry, so "U12" in an MEA-A record gives "uAAC".
                                    if (strTemp.Substring(0, 1) == "O")
                                        strUnit = "Ohm";
                                    else if (strTemp.Substring(0, 1) == "U")
                                        strUnit = "uA";
                                    else if (strTemp.Substring(0, 1) == "M")
                                        strUnit = "MOhm";
                                    else if (strTemp.Substring(0, 1) == "!")
                                        strUnit = "MOhm";
                                    else if (strTemp.Substring(0, 1) == "L")
                                        strUnit = "mA";
                                    else
                                        strUnit = strTemp.Substring(0, 1);
                                    strUnit = strUnit + GetMeasurementType(alData[0].ToString());
                                    xmlwWriter.WriteString(strUnit);
                                }
                                else
                                {
                                    xmlwWriter.WriteString(strTemp);
                                }
                                xmlwWriter.WriteEndElement();
                            }
                            xmlwWriter.WriteStartElement("Status");
                            // blnIgnoreHeader is only set on the first result line of an AVPI
                            // test-ID-200 element, where the test ID sits two entries back.
                            bool blnIgnoreHeader = false;
                            // For checklist elements, the status sits at the start of the line
                            // ("P," or "F,") instead of at the end.
                            if (alData[intTempVar2 - 2].ToString().Trim().Equals("200") && alData[intTempVar2 - 3].ToString().Trim().Equals("AVPI"))
                            {
                                blnIgnoreHeader = true;
                            }
                            // A line ending in "-" counts as Passed, and a line that matches none
                            // of the patterns is also Passed.
                            if ((alData[intTempVar2].ToString().EndsWith("P") || alData[intTempVar2].ToString().EndsWith("-")) && !blnIgnoreHeader)
                            {
                                xmlwWriter.WriteString("Passed");
                            }
                            else if (alData[intTempVar2].ToString().EndsWith("F") && !blnIgnoreHeader)
                            {
                                xmlwWriter.WriteString("Failed");
                            }
                            else if ((alData[intTempVar2].ToString().StartsWith("P,") || alData[intTempVar2].ToString().StartsWith("-")) && blnIgnoreHeader)
                            {
                                xmlwWriter.WriteString("Passed");
                            }
                            else if (alData[intTempVar2].ToString().StartsWith("F,") && blnIgnoreHeader != false)
                            {
                                xmlwWriter.WriteString("Failed");
                            }
                            else
                            {
                                xmlwWriter.WriteString("Passed");
                            }
                            xmlwWriter.WriteEndElement();
                            if (boolValueOncless)
                            {
                                // StepType 1 is written only for checklist steps.
                                xmlwWriter.WriteStartElement("StepType");
                                xmlwWriter.WriteString("1");
                                xmlwWriter.WriteEndElement();
                            }
                            xmlwWriter.WriteEndElement();
                            // Moves to the next line. The do-while stops when that line is DONE,
                            // so one ResultItem covers all lines of one element.
                            intTempVar2++;
                            boolNextMeasurement = true;
                        }
                        while (!alData[intTempVar2].ToString().Contains("DONE"));
                        boolNextMeasurement = false;
                        // Steps back onto DONE. The for loop's increment then lands on DONE again,
                        // which sets boolDoneforAP so the following status opens the next
                        // ResultItem.
                        intTempVar2--;
                        xmlwWriter.WriteEndElement();
                        boolDoneforAP = false;
                    }
                    else
                    {
                        boolDoneforAP = false;
                    }
                }
                if (boolIsTestCont)
                {
                    xmlwWriter.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
            }
        }
        /// <summary>
        /// Adds the details of PE resistance individuly
        /// </summary>
        /// <param name="xmlwWriter">The XML writer.</param>
        /// <param name="alData">The al data.</param>
        private void AddPERecords(ref XmlWriter xmlwWriter, ArrayList alData)
        {
            try
            {
                // Variant of AddRecord without container items or keys. strAPType stays empty, so
                // WriteAtt leaves every Key out. boolValueOncless here marks measurements after
                // the first, and the status is Failed only for lines starting with "F,".
                bool boolDoneforAP = false;
                bool boolValueOncless = false;
                int intArrayStart = 2;
                string strAPType = string.Empty;
                for (int intTempVar2 = intArrayStart; intTempVar2 < alData.Count; intTempVar2++)
                {
                    if (alData[intTempVar2].ToString().Contains("START") || alData[intTempVar2].ToString().Contains("DONE"))
                    {
                        boolDoneforAP = true;
                    }
                    else if (boolDoneforAP)
                    {
                        xmlwWriter.WriteStartElement("ResultItem");
                        WriteAtt(xmlwWriter, "MTI", "1");
                        WriteAtt(xmlwWriter, "ElementID", alData[intTempVar2 + 1].ToString());
                        xmlwWriter.WriteStartElement("Status");
                        if (alData[intTempVar2].ToString().Contains("P"))
                        {
                            xmlwWriter.WriteString("Passed");
                        }
                        else if (alData[intTempVar2].ToString().Contains("F"))
                        {
                            xmlwWriter.WriteString("Failed");
                        }
                        else
                        {
                            xmlwWriter.WriteString("Passed");
                        }
                        xmlwWriter.WriteEndElement();
                        do
                        {

                            xmlwWriter.WriteStartElement("Measurement");
                            WriteAtt(xmlwWriter, "Key", strAPType);
                            if (boolValueOncless)
                            {
                                if (alData[intTempVar2].ToString().Split(',').Length > 2)
                                {
                                    string[] strResult = alData[intTempVar2].ToString().Split(',');
                                    if (strResult[alData[intTempVar2].ToString().Split(',').Length - 2].Contains("!"))
                                    {
                                        WriteAtt(xmlwWriter, "Flags", "O");
                                    }
                                }
                            }
                            else
                            {
                                if (alData[intTempVar2 + 2].ToString().Split(',').Length > 2)
                                {
                                    string[] strResult = alData[intTempVar2 + 2].ToString().Split(',');
                                    if (strResult[alData[intTempVar2 + 2].ToString().Split(',').Length - 2].Contains("!"))
                                    {
                                        WriteAtt(xmlwWriter, "Flags", "O");
                                    }
                                }
                            }
                            if (!boolValueOncless)
                            {
                                intTempVar2 = (intTempVar2 + 1);
                            }
                            xmlwWriter.WriteStartElement("Description");
                            if (alData[0].ToString().Contains("AP-Y") && alData[6].ToString() != "800")
                            {
                                if (boolValueOncless)
                                {
                                    xmlwWriter.WriteString(alData[intTempVar2].ToString().Split(',')[0]);
                                }
                                else
                                {
                                    xmlwWriter.WriteString(alData[intTempVar2 + 1].ToString().Split(',')[0]);
                                }
                            }
                            else
                            {
                                xmlwWriter.WriteString(alData[intTempVar2].ToString().ToString());
                            }

                            xmlwWriter.WriteEndElement();
                            if (!boolValueOncless)
                                intTempVar2 = (intTempVar2 + 1);
                            xmlwWriter.WriteStartElement("Value");


                            WriteAtt(xmlwWriter, "Type", "Float");


                            string[] strResult1 = alData[intTempVar2].ToString().Split(',');
                            string strTemp = strResult1[alData[intTempVar2].ToString().Split(',').Length - 2];
                            if (strTemp.Length >= 2)
                            {
                                if (strTemp.Contains("!"))
                                {
                                    xmlwWriter.WriteString("99999");
                                }
                                else if (alData[6].ToString().Contains("200") && alData[5].ToString().Contains("AVPI"))
                                {
                                    strTemp = GetCheckListStatus(strTemp);
                                    xmlwWriter.WriteString(strTemp);
                                }
                                else
                                    xmlwWriter.WriteString(strTemp.Substring(1));
                            }
                            else
                            {
                                if (alData[6].ToString().Contains("200") && alData[5].ToString().Contains("AVPI"))
                                {
                                    strTemp = GetCheckListStatus(strTemp);
                                }
                                xmlwWriter.WriteString(strTemp);
                            }
                            xmlwWriter.WriteEndElement();
                            xmlwWriter.WriteStartElement("Unit");
                            if (strTemp.Length > 0)
                            {
                                string strUnit;
                                if (strTemp.Substring(0, 1) == "O")
                                    strUnit = "Ohm";
                                else if (strTemp.Substring(0, 1) == "U")
                                    strUnit = "uA";
                                else if (strTemp.Substring(0, 1) == "M")
                                    strUnit = "MOhm";
                                else if (strTemp.Substring(0, 1) == "!")
                                    strUnit = "MOhm";
                                else if (strTemp.Substring(0, 1) == "L")
                                    strUnit = "mA";
                                else
                                    strUnit = strTemp.Substring(0, 1);
                                strUnit = strUnit + GetMeasurementType(alData[0].ToString());
                                xmlwWriter.WriteString(strUnit);
                            }
                            else
                            {
                                xmlwWriter.WriteString(strTemp);
                            }
                            xmlwWriter.WriteEndElement();
                            xmlwWriter.WriteStartElement("Status");
                            if (alData[intTempVar2].ToString().StartsWith("F,"))
                            {
                                xmlwWriter.WriteString("Failed");
                            }
                            else
                            {
                                xmlwWriter.WriteString("Passed");
                            }
                            xmlwWriter.WriteEndElement();
                            xmlwWriter.WriteEndElement();
                            intTempVar2++;
                            boolValueOncless = true;
                        }
                        while (!alData[intTempVar2].ToString().Contains("DONE"));
                        boolValueOncless = false;
                        intTempVar2--;
                        xmlwWriter.WriteEndElement();
                        boolDoneforAP = false;
                    }
                    else
                    {
                        boolDoneforAP = false;
                    }
                }
            }
            catch { }
        }
        #endregion


        #region CheckList
        /// <summary>
        /// Single-letter checklist results become words. Any other value passes through unchanged.
        /// </summary>
        private string GetCheckListStatus(string strValue)
        {
            // The comparison ignores case and surrounding spaces. The original text is returned
            // when nothing matches.
            string value = strValue;
            if (strValue.Trim().ToUpper().Equals("P"))
            {
                value = "Pass";
            }
            else if (strValue.Trim().ToUpper().Equals("F"))
            {
                value = "Fail";
            }
            else if (strValue.Trim().ToUpper().Equals("NA"))
            {
                value = "NA";
            }
            return value;
        }
        #endregion

        private string GetUniqueAppliedPartsInTheSameSequence(string strAPName, string strAPType, string strIgnoreAPType)
        {
            // Returns the normalised class of each distinct name, skipping the ignored class,
            // joined with trailing commas. Example: names "A1,A2,A3" with types "Isol,Non
            // Isol,Isol" and ignore "B" keep A1 and A3, giving "CF,CF,".
            string[] strAppParrts = strAPName.Split(',');
            if (strAPType.Contains("Non Isol"))
            {
                strAPType = strAPType.Replace("Non Isol", "B");
            }
            if (strAPType.Contains("Isol"))
            {
                strAPType = strAPType.Replace("Isol", "CF");
            }
            if (strAPType.Contains("CF-Pad"))
            {
                strAPType = strAPType.Replace("CF-Pad", "CF");
            }
            string[] strAPPartsType = strAPType.Split(',');
            Dictionary<string, string> htAppliedParts = new Dictionary<string, string>();
            for (int i = 0; i < strAppParrts.Length; i++)
            {
                string strName = strAppParrts[i];
                string strType = strAPPartsType[i];
                if (!htAppliedParts.ContainsKey(strName) && !strType.Equals(strIgnoreAPType))
                {
                    htAppliedParts.Add(strName, strType);
                }
            }
            StringBuilder strValue = new StringBuilder();
            foreach (string strKeys in htAppliedParts.Keys)
            {
                strValue.Append(htAppliedParts[strKeys]).Append(",");
            }
            return strValue.ToString();

        }
        private string GetUniqueAppliedParts(Hashtable apNames)
        {
            // Values are joined in the table's enumeration order, each followed by a comma.
            StringBuilder strValue = new StringBuilder();
            foreach (string strKeys in apNames.Keys)
            {
                strValue.Append(apNames[strKeys].ToString()).Append(",");
            }
            return strValue.ToString();
        }
        private string GetMainsAPType(string strAPType, int intLocation, string strIgnoreAP)
        {
            // Numbers distinct types from 1 in order of first appearance, skipping strIgnoreAP,
            // and returns the type at intLocation. Example: "CF,B,CF,BF" with ignore "B" gives 1
            // CF and 2 BF.
            Dictionary<int, string> htAppliedParts = new Dictionary<int, string>();
            string[] strAPPartsType = strAPType.Split(',');
            for (int i = 0; i < strAPPartsType.Length; i++)
            {
                if (!htAppliedParts.ContainsValue(strAPPartsType[i]) && !strAPPartsType[i].ToString().Equals(strIgnoreAP))
                {
                    htAppliedParts.Add(htAppliedParts.Count + 1, strAPPartsType[i]);
                }
            }
            // Positions are 1-based in order of first appearance. A position with no entry throws
            // KeyNotFoundException.
            return htAppliedParts[intLocation];
        }
        private string GetPACAPTypes(string strAPType, int intLocation)
        {
            // Example: "B,B,CF,CF,CF" numbers B as 1 and CF as 2, because each appears twice in a
            // row.
            Dictionary<int, string> htAppliedParts = new Dictionary<int, string>();
            string strOldValue = "";
            string[] strAPPartsType = strAPType.Split(',');
            for (int i = 0; i < strAPPartsType.Length; i++)
            {
                if (strOldValue.Equals(strAPPartsType[i]))
                {
                    if (!htAppliedParts.ContainsValue(strAPPartsType[i]))
                    {
                        htAppliedParts.Add(htAppliedParts.Count + 1, strAPPartsType[i]);
                    }
                }
                strOldValue = strAPPartsType[i];
            }
            // Only types that appear twice in a row are numbered. A position with no entry throws.
            return htAppliedParts[intLocation];
        }
        private void AddInfoTestEle(ref XmlWriter xmlwWriter, bool boolIsContainer, string strTestType, string strElementName, string strProcedure)
        {
            try
            {

                // Writes Info with Type, an optional Parameter, Name, and a Procedure of Format 2.
                // boolIsContainer is true only for the measurement pass of a container, where
                // Parameter repeats the element name.
                xmlwWriter.WriteStartElement("Info");
                xmlwWriter.WriteStartElement("Type");
                xmlwWriter.WriteString(strTestType);
                xmlwWriter.WriteEndElement();
                if (boolIsContainer)
                {
                    xmlwWriter.WriteStartElement("Parameter");
                    xmlwWriter.WriteString(strElementName);
                    xmlwWriter.WriteEndElement();
                }
                xmlwWriter.WriteStartElement("Name");
                xmlwWriter.WriteString(strElementName);
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Procedure");
                WriteAtt(xmlwWriter, "Format", "2");
                if (strProcedure != string.Empty)
                {
                    xmlwWriter.WriteString(strProcedure);
                }
                else
                {
                    xmlwWriter.WriteString("");
                }
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }
        private void AddPlugInDataAutoseq(ref XmlWriter xmlwWriter)
        {
            try
            {
                // Writes the first TestElement, the autosequence, with plugin ESA615 and test ID
                // 100. Templates put "Standard=" and the standard name in its Procedure, while
                // result files leave it empty.
                string strProcedureText = "Standard=" + (string)_itdInstrumentData.Item(true, "STANDARD");
                // This TestElement is not closed here. Every test element written afterwards nests
                // inside it, and SaveToAnsurFile closes it after the test loop.
                xmlwWriter.WriteStartElement("TestElement");
                WriteAtt(xmlwWriter, "ID", (++_intElementIDCounter).ToString());
                xmlwWriter.WriteStartElement("PlugIn");
                WriteAtt(xmlwWriter, "Name", "ESA615");
                WriteAtt(xmlwWriter, "TestID", "100");
                xmlwWriter.WriteEndElement();
                if (_flType == FileType.TemplateFile)
                    AddInfoTestEle(ref xmlwWriter, false, "Autosequence", "Autosequence", strProcedureText);
                else
                {
                    AddInfoTestEle(ref xmlwWriter, false, "Autosequence", "Autosequence", string.Empty);
                }
                // The autosequence gets an ExpectedResult with empty limits and, through
                // AddPlugInDataTestCont, the module setup built from the applied parts.
                AddExpectedResult(ref xmlwWriter, string.Empty, string.Empty, true, string.Empty, ESA615TestIDConstants.TID_AUS);
                AddPlugInDataTestCont(ref xmlwWriter, string.Empty, true, ESA615TestIDConstants.TID_AUS);// AutoSeq
            }
            catch
            {
            }
        }



        private void AddStdGeneralList(ref XmlWriter xmlwWriter)
        {
            try
            {

                // Writes a general-list TestElement (AVPI, test ID 400) named Standard, with the
                // standard as Procedure and one step of type 6.
                xmlwWriter.WriteStartElement("TestElement");
                WriteAtt(xmlwWriter, "ID", (++_intElementIDCounter).ToString());
                //TestElement Entry
                xmlwWriter.WriteStartElement("PlugIn");
                WriteAtt(xmlwWriter, "Name", "AVPI");
                WriteAtt(xmlwWriter, "TestID", "400");
                xmlwWriter.WriteEndElement();
                AddInfoTestEle(ref xmlwWriter, false, "General List", "Standard", (string)_itdInstrumentData.Item(true, "STANDARD"));

                AddExpectedResult(ref xmlwWriter, string.Empty, string.Empty, false, string.Empty, 400);
                AddPlugInDataList(ref xmlwWriter, string.Empty, "6", string.Empty);
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }

        private void AddGeneralListTest(ref XmlWriter xmlwWriter)
        {
            try
            {

                // Writes the general-list TestElement that asks for the operator ID: AVPI plugin,
                // test ID 400, and one required step S1 of type 6. Only the autosequence comes
                // before it, so it takes element ID 2, which AddGeneralListRecord refers to.
                xmlwWriter.WriteStartElement("TestElement");
                WriteAtt(xmlwWriter, "ID", (++_intElementIDCounter).ToString());
                xmlwWriter.WriteStartElement("PlugIn");
                WriteAtt(xmlwWriter, "Name", "AVPI");
                WriteAtt(xmlwWriter, "TestID", "400");
                xmlwWriter.WriteEndElement();
                AddInfoTestEle(ref xmlwWriter, false, "General List", "General List", string.Empty);

                AddExpectedResult(ref xmlwWriter, string.Empty, string.Empty, false, string.Empty, 400);
                AddPlugInDataList(ref xmlwWriter, "Operator ID", "6", string.Empty);
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }


        private void AddPlugInDataList(ref XmlWriter xmlwWriter, string strDescription, string strType, string strOptions)
        {
            try
            {
                // Writes AVPI plugin data with one option (ID 1, "Value") and one required step S1
                // of the given type, whose description is translated.
                xmlwWriter.WriteStartElement("PlugInData");
                WriteAtt(xmlwWriter, "PlugIn", "AVPI");
                xmlwWriter.WriteStartElement("TestGuideSettings");
                xmlwWriter.WriteStartElement("EnableBtn");
                WriteAtt(xmlwWriter, "Skip", "True");
                WriteAtt(xmlwWriter, "NA", "True");//Step, NA, Skip
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Steps");

                xmlwWriter.WriteStartElement("Options");
                xmlwWriter.WriteStartElement("Option");
                WriteAtt(xmlwWriter, "ID", "1");
                xmlwWriter.WriteString("Value");

                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Step");
                WriteAtt(xmlwWriter, "Key", "S1");
                WriteAtt(xmlwWriter, "Type", strType);
                WriteAtt(xmlwWriter, "Required", "True");
                xmlwWriter.WriteStartElement("Description");
                xmlwWriter.WriteString(GetLanguageTypeName(strDescription));
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Option");
                WriteAtt(xmlwWriter, "ID", "1");
                WriteAtt(xmlwWriter, "Status", "");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }

        #region Record Methods
        private void AddAutoSeqRecord(ref XmlWriter xmlwWriter)
        {
            try
            {
                // Writes the autosequence ResultItem for element 1: overall status, a comment with
                // technician, classification, standard and all notes, and the module setup. The
                // ResultItem is left open, so the result items written after it nest inside it.
                StringBuilder strNotes = new StringBuilder("");
                xmlwWriter.WriteStartElement("ResultItem");
                WriteAtt(xmlwWriter, "ElementID", "1");
                xmlwWriter.WriteStartElement("Status");

                switch (_tsOverallStatus)
                {
                    case TestStatus.NotApplicable:
                        xmlwWriter.WriteString("NA");
                        break;
                    case TestStatus.Failed:
                        xmlwWriter.WriteString("Failed");
                        break;
                    default:
                        xmlwWriter.WriteString("Passed");
                        break;
                }
                xmlwWriter.WriteEndElement();
                string strBuffernote;
                foreach (String key in _itdInstrumentData.Notes.Keys)
                {
                    // Notes are keyed "<test>:<n>" and only the part before ':' is shown. Example:
                    // "Protective Earth Resistance:1" is labelled "Note Protective Earth
                    // Resistance: ". The overall note is labelled "Note :".
                    strBuffernote = key.Split(':')[0];
                    if (strBuffernote.Equals("OVERALL"))
                    {
                        strNotes.Append("Note :");
                    }
                    else
                    {
                        strNotes.Append("Note").Append(" ").Append(strBuffernote).Append(": ");
                    }
                    ArrayList alNotesData = _itdInstrumentData.Notes[key];
                    for (int intCount = 0; intCount < alNotesData.Count; intCount++)
                    {
                        // Each note line ends with CRLF.
                        strNotes.Append((string)alNotesData[intCount]).Append("\r\n");
                    }
                }
                xmlwWriter.WriteStartElement("Comment");
                xmlwWriter.WriteString("Calibration Technician :: " + _itdInstrumentData.Item(true, "ESA615CALTECH") + Environment.NewLine
                    + "Classification of Instrument :: " + _itdInstrumentData.Item(true, "CLASSIFICATION") + Environment.NewLine
                    + "Name of the Standard :: " + _itdInstrumentData.Item(true, "STANDARD") + Environment.NewLine + Environment.NewLine +
                    strNotes);
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("PlugInData");
                WriteAtt(xmlwWriter, "PlugIn", "ESA615");
                xmlwWriter.WriteStartElement("ModuleSetup");
                // Nomenclature 1 is set when any type contains "Isol".
                if (_itdInstrumentData.Item(true, "APTYPE").ToString().Contains("Isol") || _itdInstrumentData.Item(true, "APTYPE").ToString().Contains("Non Isol"))
                {
                    WriteAtt(xmlwWriter, "Nomenclature", "1");
                }
                AddModuleSetup(ref xmlwWriter);
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }
        private void AddPlugInDataTestCont(ref XmlWriter xmlwWriter, string strMeaAsAp, bool boolModuleSetup, int intTestElementID)
        {
            try
            {
                // Writes ESA615 PlugInData: button settings, ModuleOptions with a nested module
                // setup, and TestOptions built from strMeaAsAp. The nested ModuleSetup is only
                // filled for the autosequence ID; for other IDs it is written empty.
                xmlwWriter.WriteStartElement("PlugInData");
                WriteAtt(xmlwWriter, "PlugIn", "ESA615");

                //Use Test Guide
                xmlwWriter.WriteStartElement("EnableBtn");
                WriteAtt(xmlwWriter, "Skip", "True");
                WriteAtt(xmlwWriter, "NA", "True");
                WriteAtt(xmlwWriter, "Step", "True");//Step, NA, Skip
                xmlwWriter.WriteEndElement();


                xmlwWriter.WriteStartElement("ModuleOptions");
                WriteAtt(xmlwWriter, "Sep", "False");
                WriteAtt(xmlwWriter, "Exp", "False");
                WriteAtt(xmlwWriter, "Stop", "False");
                WriteAtt(xmlwWriter, "Override", "True");

                if (boolModuleSetup)
                {
                    xmlwWriter.WriteStartElement("PlugInData");
                    WriteAtt(xmlwWriter, "PlugIn", "ESA615");

                    //Use Test Guide
                    xmlwWriter.WriteStartElement("ModuleSetup");
                    if (intTestElementID == ESA615TestIDConstants.TID_AUS)
                    {
                        if ( _itdInstrumentData.Item(true, "APTYPE").ToString().Contains("Isol") || _itdInstrumentData.Item(true, "APTYPE").ToString().Contains("Non Isol"))
                        {
                            WriteAtt(xmlwWriter, "Nomenclature", "1");
                        }
                        AddModuleSetup(ref xmlwWriter);
                    }
                    xmlwWriter.WriteEndElement();
                    xmlwWriter.WriteEndElement();
                }
                //Module
                xmlwWriter.WriteEndElement();
                //TestOptions
                AddTestOptions(ref xmlwWriter, strMeaAsAp);

                xmlwWriter.WriteEndElement();

            }
            catch
            {
            }
        }

        /// <summary>
        /// check list info
        /// </summary>
        /// <param name="xmlwWriter"></param>
        /// <param name="strCheckListData"></param>
        /// <param name="strTestName"></param>
        private void AddCheckListData(ref XmlWriter xmlwWriter, string strCheckListData, string strTestName)
        {
            try
            {
                // Writes AVPI checklist data: Pass and Fail options (plus NA for CHECKPFNA), then
                // one Step for each '~'-separated item with its description.
                xmlwWriter.WriteStartElement("PlugInData");
                WriteAtt(xmlwWriter, "PlugIn", "AVPI");

                xmlwWriter.WriteStartElement("TestGuideSettings");
                xmlwWriter.WriteStartElement("EnableBtn");
                WriteAtt(xmlwWriter, "Skip", "True");
                WriteAtt(xmlwWriter, "NA", "True");//Step, NA, Skip
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();

                xmlwWriter.WriteStartElement("Steps");

                xmlwWriter.WriteStartElement("Options");
                CreateOptionsInCheckList(ref xmlwWriter, strTestName, false);
                xmlwWriter.WriteEndElement();

                // One step is written per '~'-separated item. The item text is field 1 for result
                // files and field 0 for templates.
                for (int intVarCount = 0; intVarCount < strCheckListData.Split('~').Length - 1; intVarCount++)
                {
                    xmlwWriter.WriteStartElement("Step");
                    WriteAtt(xmlwWriter, "Key", "S" + (intVarCount + 1));
                    WriteAtt(xmlwWriter, "Type", "1");
                    WriteAtt(xmlwWriter, "Required", "True");
                    xmlwWriter.WriteStartElement("Description");
                    if (_flType == FileType.DataFile)
                    {
                        xmlwWriter.WriteString(strCheckListData.Split('~')[intVarCount].Split(',')[1]);
                    }
                    else
                    {
                        xmlwWriter.WriteString(strCheckListData.Split('~')[intVarCount].Split(',')[0]);
                    }

                    xmlwWriter.WriteEndElement();
                    CreateOptionsInCheckList(ref xmlwWriter, strTestName, true);
                    xmlwWriter.WriteEndElement();
                }
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch
            {
            }
        }


        private void CreateOptionsInCheckList(ref XmlWriter xmlwWriter, string strTestName, bool boolCreateStatus)
        {
            // With boolCreateStatus false the options carry their labels as text, for the Options
            // list. With true they carry Status attributes, for a step.
            xmlwWriter.WriteStartElement("Option");
            WriteAtt(xmlwWriter, "ID", "1");
            if (!boolCreateStatus)
            {
                xmlwWriter.WriteString("Pass");
            }
            else
            {
                WriteAtt(xmlwWriter, "Status", "Pass");
            }
            xmlwWriter.WriteEndElement();//Option

            xmlwWriter.WriteStartElement("Option");
            WriteAtt(xmlwWriter, "ID", "2");
            if (!boolCreateStatus)
            {
                xmlwWriter.WriteString("Fail");
            }
            else
            {
                WriteAtt(xmlwWriter, "Status", "Fail");
            }
            xmlwWriter.WriteEndElement();//Option


            // Only CHECKPFNA checklists offer a third "NA" option.
            if (strTestName.Contains("CHECKPFNA"))
            {
                xmlwWriter.WriteStartElement("Option");
                WriteAtt(xmlwWriter, "ID", "3");
                if (!boolCreateStatus)
                {
                    xmlwWriter.WriteString("NA");
                }
                else
                {
                    WriteAtt(xmlwWriter, "Status", "Not Applicable");
                }
                xmlwWriter.WriteEndElement();//Option
            }
        }
        #endregion

        #region Overall Result

        private void UpdateOverallStatus(ref ArrayList alDataValues)
        {
            try
            {
                // Rewrites a record list in place into the layout that AddRecord and
                // SaveToCSVformat read. It inserts a CONT marker, START, one status per element
                // and the overall status.
                if (alDataValues != null)
                {
                    string strAppliedType;
                    //If Test are AP insert CONT-Y-AP
                    if (alDataValues.Count > 6 && alDataValues[2].ToString() != "300")
                    {

                        // Container lists begin with "AP-Y-..." or "AP-N-...", so they become
                        // "CONT-Y-AP-Y-..." and so on. A long stand-alone list, which begins with
                        // its element ID, gets "CONT-Y" inserted instead.
                        if (alDataValues[0].ToString().Contains("AP"))
                        {
                            strAppliedType = alDataValues[0].ToString();
                            alDataValues[0] = "CONT-Y-" + strAppliedType;
                        }
                        else
                        {
                            alDataValues.Insert(0, "CONT-Y");
                        }
                    }
                    else
                    {
                        // Short lists, and lists whose entry at index 2 is "300", are marked
                        // CONT-N.
                        alDataValues.Insert(0, "CONT-N");
                    }
                    string strCurrentStatus = string.Empty;
                    string strOverallStatus = string.Empty;
                    // Resulting layout: [0] "CONT-..." marker, then the overall status (inserted
                    // at the end), then "START", then the original entries with a status placed
                    // after each preceding marker. AddRecord and SaveToCSVformat index into this
                    // layout by fixed offsets such as [4], [5] and [6].
                    alDataValues.Insert(1, "START");
                    int intCount = 0;
                    // Example: the six entries [id, "ESA615", testID, desc, "h,l,O0.05,P", "DONE"]
                    // become [CONT-N, START, ...]. The result line sets "P", DONE inserts "P" at
                    // index 2, and the overall "P" goes to index 1, giving [CONT-N, P, START, P,
                    // id, ESA615, testID, desc, line, DONE].
                    for (int intCounter = 0; intCounter < alDataValues.Count; intCounter++)
                    {
                        if (alDataValues[intCounter].ToString().Contains("START"))
                        {
                            intCount = intCounter;
                        }
                        else if (alDataValues[intCounter].ToString().Contains(","))
                        {
                            int intTest = alDataValues[intCounter].ToString().Split(',').Length - 1;
                            // Checklist results (plugin "AVPI", test ID 200) carry their pass/fail
                            // in the first field, not the last. This mirrors the CHECKPF handling
                            // in AddTestElement.
                            if (alDataValues[3].ToString().Trim().Equals("AVPI") && alDataValues[4].ToString().Trim().Equals("200"))
                            {
                                intTest = 0;
                            }
                            if (strCurrentStatus != "F")
                            {
                                // A "-" in the status field counts as a pass, as does any field
                                // without "F". Once an element's status is "F" it stays so until
                                // that element's DONE.
                                if (alDataValues[intCounter].ToString().Split(',')[intTest].Contains("P") ||
                                    alDataValues[intCounter].ToString().Split(',')[intTest].Contains("-"))
                                {
                                    strCurrentStatus = "P";
                                }
                                else if (alDataValues[intCounter].ToString().Split(',')[intTest].Contains("F"))
                                {
                                    strCurrentStatus = "F";
                                }
                                else
                                {
                                    strCurrentStatus = "P";
                                }
                            }
                        }
                        else if (alDataValues[intCounter].ToString().Contains("DONE"))
                        {
                            // The test status is inserted just after the last "START" or "DONE"
                            // marker seen. The counter then skips past the inserted slot and the
                            // current "DONE", so the loop does not read the new entry again.
                            alDataValues.Insert(++intCount, strCurrentStatus);
                            if (strOverallStatus != "F")
                            {
                                strOverallStatus = strCurrentStatus;
                            }
                            // Both indices move by one to account for the status inserted above.
                            // Without this, every later marker would be one position off.
                            intCounter = intCount = intCounter + 1;
                            strCurrentStatus = string.Empty;
                        }
                    }
                    // The overall status goes to index 1, ahead of "START", after all per-test
                    // statuses are known. It stays "F" once any test has failed. Otherwise it
                    // follows the last test's status.
                    alDataValues.Insert(1, strOverallStatus);
                }
            }
            catch { }
        }
        #endregion
        private void WriteAtt(XmlWriter tw, string sAtt, string sVal)
        {
            try
            {
                // Empty values and the markers "-1" and "-9999" are never written, so the
                // attribute is simply left out. Any exception while writing is swallowed, so a
                // failed attribute does not stop the document.
                if (sVal.Length > 0 && sVal != "-1" && sVal != "-9999")
                {
                    tw.WriteStartAttribute(sAtt);
                    tw.WriteValue(sVal);
                    tw.WriteEndAttribute();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// To Save File in CSV format
        /// </summary>
        /// <param name="itdTemplateData"></param>
        /// <param name="sFileName"></param>
        /// <param name="intFileType"></param>
        /// <returns></returns>
        internal string SaveToCSVformat(InstrumentTemplateData itdTemplateData, string sFileName, int intFileType)
        {
            // Produces the CSV text in three parts: a setup section with operator, DUT and
            // template settings, an applied-part table, and rows per test and measurement taken
            // from the record lists. Row order and cell positions are what CovertCSVToMTR reads
            // back, so both must change together.
            _intFileType = intFileType;
            // The XML is written only to fill the record data used below. The file is then deleted
            // and only the CSV text is returned.
            SaveToAnsurFile(itdTemplateData, sFileName, true);
            // File.Delete does not throw when the file is absent. An exception from the XML pass
            // above reaches the caller before this line, because that call is outside the try.
            File.Delete(sFileName);
            string strReportResultString;
            string strValue;
            try
            {
                string strMinuteString = string.Empty;

                string strTemp = string.Empty;
                string strHighLimit = string.Empty;
                string strLowLimit = string.Empty;
                // As Hashtable doesn't allow duplicate keys, not able to have mulitpe limits for measurements. Using Disctionary to have key value pair
                Dictionary<string, int> htLimitData = new Dictionary<string, int>();
                //Create Report String
                strReportResultString = string.Empty;
                strValue = string.Empty;
                strMinuteString = "";
                // The first row puts "Date :" and today's date in short format together in the
                // eighth cell.
                strReportResultString = ",,,,,,,Date :";
                strMinuteString = DateTime.Today.ToShortDateString();
                strReportResultString = strReportResultString + strMinuteString + "\r\n\r\n";
                string strTempDate = string.Empty;
                string strTempTime = string.Empty;
                string strDate = string.Empty;
                strReportResultString = strReportResultString + "Test Setup\r\n";
                strReportResultString = strReportResultString + ",,,,,DUT Information\r\n\r\n";
                // Preamble
                strReportResultString = strReportResultString + "Operator ID :";
                // Commas in free-text values are handed to StringHelper.Replace with ";" so each
                // value stays in one cell. Each row pairs a left label and value (fields 0 and 2)
                // with a right label and value (fields 5 and 7), which CovertCSVToMTR reads as
                // field 2 and the last field.
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "ESA615OPID"), ",", ";");
                strReportResultString = strReportResultString + ",,,Equipment Number :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "DUTEQUIPNUM"), ",", ";") + "\r\n";
                strReportResultString = strReportResultString + "Calibration Tech :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "ESA615CALTECH"), ",", ";");
                strReportResultString = strReportResultString + ",,,Serial Number :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "DUTSN"), ",", ";") + "\r\n";
                strReportResultString = strReportResultString + "Calibration Date :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "ESA615CALDATE"), ",", ";");
                strReportResultString = strReportResultString + ",,,Manufacturer :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "DUTMANF"), ",", ";") + "\r\n";
                strReportResultString = strReportResultString + "Firmware Version :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "ESA615UIFW"), ",", ";");
                strReportResultString = strReportResultString + ",,,Model :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "DUTMODEL"), ",", ";") + "\r\n";
                strReportResultString = strReportResultString + "Serial Number :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "ESA615SN"), ",", ";");
                strReportResultString = strReportResultString + ",,,Location :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "DUTLOC"), ",", ";") + "\r\n";
                strTempDate = (string)_itdInstrumentData.Item(true, "DATEOFTEST");
                strTempTime = (string)_itdInstrumentData.Item(true, "TIMEOFTEST");
                // An empty date or time shows as "-", so the cell has text on both sides of " & ".
                if (string.IsNullOrEmpty(strTempDate))
                {
                    strTempDate = "-";
                }
                if (string.IsNullOrEmpty(strTempTime))
                {
                    strTempTime = "-";
                }
                strReportResultString = strReportResultString + "Date & Time :,," + strTempDate + " & " + strTempTime;
                strReportResultString = strReportResultString + ",,,Other :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "OTHER"), ",", ";") + "\r\n";
                strReportResultString = strReportResultString + "JOB Name :";
                strReportResultString = strReportResultString + ",," + Framework.Util.StringHelper.Replace((string)_itdInstrumentData.Item(true, "JOBORDERPATH"), ",", ";") + "\r\n\r\n\r\n";
                strReportResultString = strReportResultString + "Template Information\r\n\r\n";
                strReportResultString = strReportResultString + "Template Name :";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "MASTERFILE");
                strReportResultString = strReportResultString + ",,,Standard :";
                strValue = (string)_itdInstrumentData.Item(true, "STANDARD");
                strReportResultString = strReportResultString + ",," + strValue + "\r\n";
                strReportResultString = strReportResultString + "Pause after Power ON:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "PAUSEAFTERON");
                strReportResultString = strReportResultString + ",,,Pause before Power OFF:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "PAUSEBEFOREOFF") + "\r\n";
                strReportResultString = strReportResultString + "Power ON delay:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "PONDELAY");
                strReportResultString = strReportResultString + ",,,Power OFF delay:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "POFFDELAY") + "\r\n";
                strReportResultString = strReportResultString + "Test Speed:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "TSPEED");
                strReportResultString = strReportResultString + ",,,Test Mode:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "TMODE") + "\r\n";
                strReportResultString = strReportResultString + "Halt on Test Failure:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "HALTONFAIL");
                strReportResultString = strReportResultString + ",,,Multi PE Test:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "MULTIPETEST") + "\r\n";
                strReportResultString = strReportResultString + "Include Time:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "INCLUDETIME");
                strReportResultString = strReportResultString + ",,,Multi Resstore:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "MULTIRESSTORE") + "\r\n";
                strReportResultString = strReportResultString + "Insulation Resistance Voltage:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "INSVOLTAGE");
                strReportResultString = strReportResultString + ",,,Reverse Polarity:";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "REVERSEPOL") + "\r\n";
                strReportResultString = strReportResultString + "Multi Enclosure Test :";
                strReportResultString = strReportResultString + ",," + (string)_itdInstrumentData.Item(true, "MULTIENCLTEST");
                strReportResultString = strReportResultString + ",,,Classification:";
                strTemp = (string)_itdInstrumentData.Item(true, "CLASSIFICATION");


                strReportResultString = strReportResultString + ",," + strTemp + "\r\n\r\n\r\n\r\n";
                // Blank lines are not counted by CovertCSVToMTR. This heading is its row 20, the
                // column heading its row 21, and the first applied part its row 22.
                strReportResultString = strReportResultString + "PLC Configuration-Applied part setup\r\n\r\n";
                strReportResultString = strReportResultString + "AP Name";
                strReportResultString = strReportResultString + ",AP Type";
                strReportResultString = strReportResultString + ",AP Num\r\n\r\n";
                int intCounter = 0;
                // Up to five applied parts are listed. An APNAME with fewer comma fields throws
                // here, and the catch returns an empty report.
                for (intCounter = 0; intCounter <= 4; intCounter++)
                {
                    String strApName;
                    strDate = string.Empty;
                    // The settings are read inside the loop. A null APNAME ends the table.
                    strApName = (string)_itdInstrumentData.Item(true, "APNAME");
                    if (strApName == null)
                        break;
                    string[] sAPName = strApName.Split(',');
                    // Empty names are skipped, so unused slots leave no row.
                    if (sAPName[intCounter] != "")
                    {
                        strReportResultString = strReportResultString + sAPName[intCounter];

                        String strApType;

                        strApType = string.Empty;
                        strApType = (string)_itdInstrumentData.Item(true, "APTYPE");
                        string[] sAPType = strApType.Split(',');
                        strReportResultString = strReportResultString + "," + sAPType[intCounter];

                        String strNumOfAps;
                        strTemp = string.Empty;


                        strNumOfAps = string.Empty;
                        strNumOfAps = (string)_itdInstrumentData.Item(true, "NUMAP");
                        string[] sNumOfAps = strNumOfAps.Split(',');
                        strReportResultString = strReportResultString + "," + sNumOfAps[intCounter] + "\r\n";

                    }

                }
                strReportResultString = strReportResultString + "\r\nESA615 Test Results\r\n\r\n";
                // The overall note is stored under "OVERALL:1" and printed above the result table.
                strValue = string.Format("{0}:{1}", "OVERALL", 1);
                if (_itdInstrumentData.Notes.ContainsKey(strValue))
                {
                    strReportResultString += "Note:" + GenerateNoteText(_itdInstrumentData.Notes[strValue]) + "\r\n";
                }
                strReportResultString = strReportResultString + "Test Name";
                // Result files get the columns Test Name, Value, High, Low and Status. Templates
                // get only Test Name and the limits, with High at the same column as in result
                // files.
                if (intFileType == ((int)FileType.DataFile))
                    strReportResultString = strReportResultString + ",,,,,Value";
                if (intFileType == ((int)FileType.DataFile))
                {
                    strReportResultString = strReportResultString + ",High Limits";
                }
                else
                    strReportResultString = strReportResultString + ",,,,,,High Limits";
                if (intFileType == ((int)FileType.DataFile))
                {
                    strReportResultString = strReportResultString + ",Low Limits";
                }
                else
                    strReportResultString = strReportResultString + ",Low Limits\r\n\r\n";
                if (intFileType == ((int)FileType.DataFile))
                {
                    strReportResultString = strReportResultString + ",Status\r\n\r\n";
                }
                string strBufLang = string.Empty;
                string strTempNotes = string.Empty;
                // boolHigh is true only for the first row printed from each record list. That row
                // shows the list's overall status, index 1, instead of an element status.
                bool boolHigh = false;
                if (_htRecordData != null)
                {
                    for (int intCount = 1; intCount <= _htRecordData.Count; intCount++)
                    {
                        ArrayList alData = (System.Collections.ArrayList)_htRecordData[intCount.ToString()];
                        if (alData != null)
                        {
                            boolHigh = true;
                            // Stops one before the end because the body reads entries after the
                            // marker.
                            for (int intCounter1 = 0; intCounter1 < alData.Count - 1; intCounter1++)
                            {
                                // Example: START at index 2 moves intCounter1 to 7, the first
                                // description. A DONE at 11 moves it to 16, the next description.
                                if (alData[intCounter1].ToString().Contains("START") || alData[intCounter1].ToString().Contains("DONE"))
                                {
                                    strTempNotes = string.Empty;
                                    // The description sits five entries after "START" or "DONE"
                                    // (after status, ID, plugin, test ID and one more). Indices
                                    // above 11 are later measurements, whose commas become '-' so
                                    // they do not split CSV cells.
                                    intCounter1 = intCounter1 + 5;
                                    // Counts how far past the description the current result line
                                    // is; 1 points at the first result line.
                                    int intResultOffset = 1;
                                    if (intCounter1 < alData.Count)
                                    {
                                        if (intCounter1 > 11)
                                        {
                                            strBufLang = strBufLang + "," + alData[intCounter1].ToString().Replace(",", "-");
                                            strTempNotes = alData[intCounter1].ToString().Replace(",", "-");
                                        }
                                        else
                                        {
                                            strBufLang = strBufLang + alData[intCounter1];
                                            strTempNotes = (string)alData[intCounter1];
                                        }
                                        // Stand-alone records print every description with values.
                                        // Container records print values only from index 11
                                        // onward, so the container header row shows no value.
                                        if (alData[0].ToString().Contains("CONT-N") || intCounter1 > 10)
                                        {
                                            string[] strResult = alData[intCounter1 + 1].ToString().Split(',');
                                            int intLocation = 2;
                                            // The value column position depends on how many fields
                                            // the result line has: 3 for lines with 3 fields or
                                            // more than 4, otherwise 2.
                                            if (strResult.Length > 4 || strResult.Length == 3)
                                            {
                                                intLocation = 3;
                                            }
                                            else if (strResult.Length == 4 || strResult.Length == 2)
                                            {
                                                intLocation = 2;
                                            }
                                            bool boolHeader = true;
                                            bool boolValue = true;
                                            // A description followed directly by DONE has no
                                            // result line and prints an empty row.
                                            if (alData[intCounter1 + 1].ToString() != "DONE")
                                            {
                                                // A single result line in a non-AP-Y record, or one
                                                // with test ID 800, goes on the description's own
                                                // row. Otherwise the description row is closed with
                                                // its status, and each result line gets a row of its
                                                // own.
                                                if (alData[intCounter1 + 1 + intResultOffset].ToString() == "DONE" &&
                                                    (intResultOffset != 1 || !alData[0].ToString().Trim().Contains("AP-Y") || alData[6].ToString().Trim().Equals("800")))
                                                {
                                                    boolHeader = false;
                                                }
                                                else
                                                {
                                                    strBufLang = strBufLang + ",,,,,,,";
                                                    if (intFileType == ((int)FileType.DataFile))
                                                    {
                                                        // Data files show the element status, found four
                                                        // entries before the description, on the header row.
                                                        strBufLang = strBufLang + alData[intCounter1 - 4];
                                                    }
                                                    strBufLang = strBufLang + "\r\n";
                                                }
                                            }
                                            else
                                            {
                                                boolValue = false;
                                                boolHeader = false;
                                                strBufLang = strBufLang + ",,,,,,,";
                                            }
                                            // Writes one result line per pass. boolValue follows
                                            // boolHeader, so without a header row the loop runs
                                            // once.
                                            while (boolValue)
                                            {
                                                boolValue = boolHeader;
                                                if (boolHeader)
                                                {
                                                    // Each result row starts with the line's first
                                                    // field, the applied-part name in AP-Y records.
                                                    strBufLang = strBufLang + "," + strResult[0];
                                                }
                                                // Records whose first entry ends in "AP-Y" take the
                                                // shorter branch below. All others add the unit with
                                                // the flag suffixes: "U12" in an MEA-A, UAP-C record
                                                // gives " 12 uAAC-GND".
                                                if (!alData[0].ToString().EndsWith("AP-Y"))
                                                {
                                                    if (!alData[0].ToString().Contains("CONT-Y"))
                                                    {
                                                        strBufLang = strBufLang + ",";
                                                    }
                                                    if (strResult.Length > 3)
                                                    {
                                                        if (strResult[intLocation].Length >= 2)
                                                        {
                                                            if (strResult[intLocation].Contains("!"))
                                                            {
                                                                // Over-range readings print as XXXX, which
                                                                // GetValueUnit turns back into "!21".
                                                                strBufLang = strBufLang + ",,,, XXXX";
                                                            }
                                                            else
                                                            {
                                                                strBufLang = strBufLang + ",,,, " + strResult[intLocation].Substring(1) + " ";
                                                                switch (strResult[intLocation].Substring(0, 1))
                                                                {
                                                                    case "U":
                                                                        strBufLang = strBufLang + "uA";
                                                                        break;
                                                                    case "O":
                                                                        strBufLang = strBufLang + "Ohm";
                                                                        break;
                                                                    case "M":
                                                                        strBufLang = strBufLang + "MOhm";
                                                                        break;
                                                                    case "L":
                                                                        strBufLang = strBufLang + "mA";
                                                                        break;
                                                                    default:
                                                                        strBufLang = strBufLang + strResult[intLocation].Substring(0, 1);
                                                                        break;
                                                                }
                                                                strBufLang = strBufLang + GetMeasurementType((string)alData[0]);
                                                                strBufLang = strBufLang + GetUnusedAppliedPart((string)alData[0]);
                                                                strBufLang = strBufLang + GetMainsOnAppliedPart((string)alData[0]);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strBufLang = strBufLang + ",,,,";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        strBufLang = strBufLang + ",,,,";
                                                    }
                                                }
                                                else
                                                {
                                                    if (strResult.Length >= 4)
                                                    {
                                                        if (strResult[intLocation].Length > 2)
                                                        {
                                                            if (strResult[intLocation].Contains("!"))
                                                            {
                                                                strBufLang = strBufLang + ",,,, XXXX";
                                                            }
                                                            else
                                                            {
                                                                strBufLang = strBufLang + ",,,, " + strResult[intLocation].Substring(1) + " ";
                                                                switch (strResult[intLocation].Substring(0, 1))
                                                                {
                                                                    case "U":
                                                                        strBufLang = strBufLang + "uA";
                                                                        break;
                                                                    case "O":
                                                                        strBufLang = strBufLang + "Ohm";
                                                                        break;
                                                                    case "M":
                                                                        strBufLang = strBufLang + "MOhm";
                                                                        break;
                                                                    case "L":
                                                                        strBufLang = strBufLang + "mA";
                                                                        break;
                                                                    default:
                                                                        strBufLang = strBufLang + strResult[intLocation].Substring(0, 1);
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strBufLang = strBufLang + ",,,,";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        strBufLang = strBufLang + ",,,,";
                                                    }
                                                }
                                                // AVPI test-ID-200 rows print the step status and
                                                // then a second row holding the step text.
                                                // Test-ID-500 rows do the same with the message
                                                // text.
                                                if (alData[5].ToString() == "AVPI" && alData[6].ToString() == "200")
                                                {
                                                    if (intFileType == (int)FileType.DataFile)
                                                    {
                                                        strBufLang = strBufLang + ",,," + alData[intCounter1 - 4];
                                                        strBufLang = strBufLang + "\r\n";
                                                        strBufLang = strBufLang + "," + strResult[intLocation - 1] + ",,,,,,";
                                                    }
                                                    else if (intFileType == (int)FileType.TemplateFile)
                                                    {
                                                        strBufLang = strBufLang + ",,,\r\n";
                                                        strBufLang = strBufLang + "," + strResult[intLocation - 2] + ",,,,,";
                                                    }
                                                }
                                                else if (alData[5].ToString() == "AVPI" && alData[6].ToString() == "500")
                                                {
                                                    strBufLang = strBufLang + ",,," + alData[intCounter1 - 4];
                                                    strBufLang = strBufLang + "\r\n";
                                                    strBufLang = strBufLang + "," + strResult[intLocation - 2] + ",,,,,,";
                                                }
                                                else
                                                {
                                                    // Ordinary rows add the high and low limits, the two
                                                    // fields before the value.
                                                    strBufLang = strBufLang + "," + strResult[intLocation - 2];
                                                    strBufLang = strBufLang + "," + strResult[intLocation - 1];
                                                }
                                                intResultOffset++;
                                                if (alData[intCounter1 + intResultOffset].ToString() == "DONE")
                                                {
                                                    if (boolHeader)
                                                    {
                                                        // A header row's leading cell layout is shifted one
                                                        // column to the right so the first measurement lines
                                                        // up under its test name.
                                                        strBufLang = strBufLang.Replace("\r\n," + strResult[0] + ",,", "\r\n,," + strResult[0] + ",");
                                                        // The status field follows the value, and "-" prints
                                                        // as P.
                                                        if (strResult.Length > intLocation + 1)
                                                        {
                                                            if (strResult[intLocation + 1].Equals("-"))
                                                            {
                                                                strBufLang = strBufLang + ",P\r\n";
                                                            }
                                                            else
                                                            {
                                                                strBufLang = strBufLang + "," + strResult[intLocation + 1] + "\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strBufLang = strBufLang + ",\r\n";
                                                        }
                                                        boolHeader = false;
                                                        boolValue = boolHeader;
                                                    }
                                                }
                                                else
                                                {
                                                    if (boolHeader)
                                                    {
                                                        strBufLang = strBufLang.Replace("\r\n," + strResult[0] + ",,", "\r\n,," + strResult[0] + ",");
                                                        if (strResult.Length > intLocation + 1)
                                                        {
                                                            if (strResult[intLocation + 1].Equals("-"))
                                                            {
                                                                strBufLang = strBufLang + ",P\r\n";
                                                            }
                                                            else
                                                            {
                                                                strBufLang = strBufLang + "," + strResult[intLocation + 1] + "\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strBufLang = strBufLang + ",\r\n";
                                                        }
                                                        // Moves on to the next result line for the following
                                                        // pass.
                                                        strResult = alData[intCounter1 + intResultOffset].ToString().Split(',');
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            strBufLang = strBufLang + ",,,,,,,";
                                        }
                                        if (intFileType == (int)FileType.DataFile)
                                        {
                                            // In data files the row ends with a status: the first
                                            // row of a record gets the overall status, later rows
                                            // the element status. AP-Y rows with per-line entries
                                            // add none here.
                                            if ((intResultOffset == 2 || intResultOffset == 1) && boolHigh)
                                            {
                                                boolHigh = false;
                                                strBufLang = strBufLang + "," + alData[intCounter1 - 6] + "\r\n";
                                            }
                                            else if ((intResultOffset == 2 || intResultOffset == 1) && !boolHigh && !(intResultOffset == 2 && alData[0].ToString().Trim().Contains("AP-Y") && !alData[6].ToString().Trim().Equals("800")))
                                            {
                                                strBufLang = strBufLang + "," + alData[intCounter1 - 4] + "\r\n";
                                            }
                                        }
                                        else
                                        {
                                            // Templates end the row with an empty status cell,
                                            // except for AP-Y rows with per-line entries.
                                            if (!(intResultOffset >= 2 && alData[0].ToString().Trim().Contains("AP-Y") && !alData[6].ToString().Trim().Equals("800")))
                                            {
                                                strBufLang = strBufLang + ",\r\n";
                                            }
                                        }
                                    }
                                    int intLimitCount = 1;
                                    // Notes are keyed "<test name>:<n>", where n counts repeats of
                                    // the same test name. This is the same scheme CovertCSVToMTR
                                    // uses when reading notes back.
                                    if (htLimitData.ContainsKey(strTempNotes.Trim()))
                                    {
                                        intLimitCount = htLimitData[strTempNotes.Trim()] + 1;
                                    }
                                    else
                                    {
                                        htLimitData.Add(strTempNotes.Trim(), intLimitCount);
                                    }
                                    strValue = string.Format("{0}:{1}", strTempNotes.Trim(), intLimitCount);
                                    if (_itdInstrumentData.Notes.ContainsKey(strValue))
                                    {
                                        // A test note follows as its own ",Note:" row, the shape
                                        // CovertCSVToMTR looks for.
                                        strBufLang = strBufLang + ",Note:" + GenerateNoteText(_itdInstrumentData.Notes[strValue]);
                                    }
                                }
                            }
                            strReportResultString = strReportResultString + strBufLang;
                            strBufLang = string.Empty;
                        }
                    }
                }
                // A signature line closes the report. CovertCSVToMTR skips it by its underscores.
                strReportResultString = strReportResultString + "\r\n\r\n\r\n\r\n\r\n ,,,,,,, _________ \r\n ,,,,,,,Signature";
                return strReportResultString;
            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
            }
            // Errors in the report part are logged, and an empty string is returned.
            return string.Empty;
        }
        private string GetMainsOnAppliedPart(string strValue)
        {
            // Suffix for the CSV unit cell. MakeTestTags strips it again to rebuild the test key.
            string strTempResult = "";
            if (strValue.Contains("MAP-N"))
            {
                strTempResult = "-MAPN";
            }
            else if (strValue.Contains("MAP-R"))
            {
                strTempResult = "-MAPR";
            }
            return strTempResult;
        }
        private string GetUnusedAppliedPart(string strValue)
        {
            // Suffix for the CSV unit cell, read back by MakeTestTags as the GND or OPEN part of
            // the key.
            string strTempResult = "";
            if (strValue.Contains("UAP-C"))
            {
                strTempResult = "-GND";
            }
            else if (strValue.Contains("UAP-O"))
            {
                strTempResult = "-OPEN";
            }
            return strTempResult;
        }
        private string GetMeasurementType(string strValue)
        {
            // Also used for XML units, where "U12" in an MEA-D record becomes "uADC".
            string strTempResult = "";
            if (strValue.Contains("MEA-A"))
            {
                strTempResult = "AC";
            }
            else if (strValue.Contains("MEA-D"))
            {
                strTempResult = "DC";
            }
            return strTempResult;
        }
        private string GenerateNoteText(ArrayList arrayList)
        {
            // Joins note lines with spaces and ends with one line feed, so a note stays on one CSV
            // row.
            StringBuilder strNotes = new StringBuilder("");
            for (int intCount = 0; intCount < arrayList.Count; intCount++)
            {
                strNotes.Append((string)arrayList[intCount]).Append(" ");
            }
            strNotes.Append("\n");
            return strNotes.ToString();
        }

        /// <summary>
        /// Adds the general list record with the operator ID.
        /// </summary>
        /// <param name="xmlwWriter"></param>
        private void AddGeneralListRecord(ref XmlWriter xmlwWriter)
        {
            try
            {
                // Result for element 2, the general list. It is always Passed, with the operator
                // ID as text value and step type 6 to match the step written by
                // AddGeneralListTest.
                xmlwWriter.WriteStartElement("ResultItem");
                WriteAtt(xmlwWriter, "ElementID", (2).ToString());
                xmlwWriter.WriteStartElement("Status");
                xmlwWriter.WriteString("Passed");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Measurement");
                WriteAtt(xmlwWriter, "Key", "S1");
                xmlwWriter.WriteStartElement("Description");
                xmlwWriter.WriteString("Operator ID");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Value");
                WriteAtt(xmlwWriter, "Type", "Text");
                xmlwWriter.WriteString(_itdInstrumentData.Item(true, "ESA615OPID").ToString());
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Status");
                xmlwWriter.WriteString("Passed");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("StepType");
                xmlwWriter.WriteString("6");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }
        private void AddCheckListRecord(ref XmlWriter xmlwWriter)
        {
            try
            {

                // Writes an operator-ID measurement in the same form as the one in
                // AddGeneralListRecord.
                xmlwWriter.WriteStartElement("Measurement");
                WriteAtt(xmlwWriter, "Key", "S1");
                xmlwWriter.WriteStartElement("Description");
                xmlwWriter.WriteString("Operator ID");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Value");
                WriteAtt(xmlwWriter, "Type", "Text");
                xmlwWriter.WriteString(_itdInstrumentData.Item(true, "ESA615OPID").ToString());
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("Status");
                xmlwWriter.WriteString("Passed");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteStartElement("StepType");
                xmlwWriter.WriteString("6");
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
                xmlwWriter.WriteEndElement();
            }
            catch { }
        }



        /// <summary>
        /// Covert CSV file format to mtr file format and save to same file path with the same file name
        /// </summary>
        /// <param name="strFileName"></param>
        internal string CovertCSVToMTR(string strFileName)
        {
            // The reader is closed in finally on every path, so the CSV file is not left open.
            StreamReader sr = null;
            // Reads a report written by SaveToCSVformat line by line and rebuilds template data
            // from its fixed rows and test rows. It saves the result as a .mtr file next to the
            // input and returns that path, or an empty string after logging any error.
            try
            {
                sr = new StreamReader(strFileName);
                bool bStart = false;
                bool bMultiPE = false;
                ArrayList arList = null;
                int iCounter = 1;
                string strBufLine = string.Empty;
                string strBufTestName = string.Empty;
                string strBufNotes = string.Empty;
                string strData = string.Empty;
                // A fresh data object whose settings start empty. Only values found in the report
                // are filled in.
                InstrumentTemplateData itdInstrumentData = new InstrumentTemplateData(string.Empty);
                itdInstrumentData.CustomData = new Hashtable();
                itdInstrumentData.TestElementData = new Hashtable();
                Dictionary<string, int> htNotes = new Dictionary<string, int>();
                bool boolData = false;
                int intBufVariable = 1;
                // Every expected setting gets a key, so the writers find each one even when the
                // report lacks its row.
                string strDoc = "NAME,STANDARD,APNAME,NUMAP,APTYPE,PAUSEAFTERON," +
                    "PAUSEBEFOREOFF,PONDELAY,POFFDELAY,TSPEED,TMODE,HALTONFAIL,MULTIPETEST,INCLUDETIME,MULTIRESSTORE," +
                    "INSVOLTAGE,DUTEQUIPNUM,DUTSN,DUTMANF,DUTMODEL,DUTLOC,OTHER,ESA615SN,ESA615OPID,JOBORDERPATH,DATEOFTEST,TIMEOFTEST,REVERSEPOL,MULTIENCLTEST,CLASSIFICATION";
                string[] strTemp = strDoc.Split(',');
                for (int intVal = 0; intVal < strTemp.Length; intVal++)
                {
                    itdInstrumentData.CustomData.Add(strTemp[intVal], string.Empty);
                }
                // Defaults that stay in place until row 9 supplies the date and time.
                itdInstrumentData.CustomData["DATEOFTEST"] = "00/00/0000";
                itdInstrumentData.CustomData["TIMEOFTEST"] = "00:00am";

                while (!sr.EndOfStream)
                {
                    strBufLine = sr.ReadLine();
                    // Blank lines are not counted, so the row numbers below refer to non-empty
                    // lines of the report written by SaveToCSVformat.
                    if (strBufLine.Trim().Length > 0)
                    {
                        // As we are aware that the file will be having some static rows in the top, just read them to get required data
                        switch (intBufVariable)
                        {
                            // Row 4 holds the operator ID in field 2 and the equipment number in
                            // the last field. Rows 5 to 8 follow the same left/right pattern.
                            case 4:
                                itdInstrumentData.CustomData["ESA615OPID"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DUTEQUIPNUM"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 5:
                                itdInstrumentData.CustomData["ESA615CALTECH"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DUTSN"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 6:
                                itdInstrumentData.CustomData["ESA615CALDATE"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DUTMANF"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 7:
                                itdInstrumentData.CustomData["ESA615UIFW"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DUTMODEL"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 8:
                                itdInstrumentData.CustomData["ESA615SN"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DUTLOC"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 9:
                                strData = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["DATEOFTEST"] = strData.Split('&')[0];
                                // The date-and-time cell is split at '&'. A cell without '&'
                                // throws, and the conversion returns an empty string.
                                itdInstrumentData.CustomData["TIMEOFTEST"] = strData.Split('&')[1];
                                itdInstrumentData.CustomData["OTHER"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            // Row 12: template name and standard. Rows 13 to 18 hold the test
                            // settings in the same pattern.
                            case 12:
                                itdInstrumentData.CustomData["MASTERFILE"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["STANDARD"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 13:
                                itdInstrumentData.CustomData["PAUSEAFTERON"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["PAUSEBEFOREOFF"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 14:
                                itdInstrumentData.CustomData["PONDELAY"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["POFFDELAY"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 15:
                                itdInstrumentData.CustomData["TSPEED"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["TMODE"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 16:
                                itdInstrumentData.CustomData["HALTONFAIL"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["MULTIPETEST"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 17:
                                itdInstrumentData.CustomData["INCLUDETIME"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["MULTIRESSTORE"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 18:
                                itdInstrumentData.CustomData["INSVOLTAGE"] = strBufLine.Split(',')[2];
                                itdInstrumentData.CustomData["REVERSEPOL"] = strBufLine.Split(',')[strBufLine.Split(',').Length - 1];
                                break;
                            case 19:
                                string[] strAppliedResult = strBufLine.Split(',');
                                itdInstrumentData.CustomData["CLASSIFICATION"] = strBufLine.Split(',')[strAppliedResult.Length - 1];
                                break;

                            // Row 22 is the first applied-part row. Following three-field rows are
                            // appended comma-separated until a row with another shape appears.
                            case 22:
                                // The first applied-part row has exactly three fields: name, type
                                // and count.
                                if (strBufLine.Split(',').Length == 3)
                                {
                                    bStart = true;
                                    itdInstrumentData.CustomData["APNAME"] = strBufLine.Split(',')[0] + ",";
                                    itdInstrumentData.CustomData["APTYPE"] = strBufLine.Split(',')[1] + ",";
                                    itdInstrumentData.CustomData["NUMAP"] = strBufLine.Split(',')[2] + ",";
                                }
                                break;
                            default:
                                if (bStart)
                                {
                                    if (strBufLine.Split(',').Length == 3)
                                    {
                                        itdInstrumentData.CustomData["APNAME"] = itdInstrumentData.CustomData["APNAME"] + strBufLine.Split(',')[0] + ",";
                                        itdInstrumentData.CustomData["APTYPE"] = itdInstrumentData.CustomData["APTYPE"] + strBufLine.Split(',')[1] + ",";
                                        itdInstrumentData.CustomData["NUMAP"] = itdInstrumentData.CustomData["NUMAP"] + strBufLine.Split(',')[2] + ",";
                                        break;
                                    }
                                    else { bStart = false; }
                                }
                                // Evaluated for every row past the settings, after row 16 has set
                                // MULTIPETEST.
                                bMultiPE = (itdInstrumentData.CustomData["MULTIPETEST"].ToString() == "YES") ? true : false;

                                // Rows with seven or more fields are test rows. A non-empty first
                                // field starts a new test group and flushes the previous one into
                                // test elements.
                                if (strBufLine.Split(',').Length >= 7 && !strBufLine.Contains("_________"))
                                {
                                    if (strBufLine.Split(',')[0] != string.Empty)
                                    {
                                        boolData = true;
                                        if (arList != null)
                                        {
                                            if (arList.Count > 0)
                                            {
                                                strBufTestName = MakeTestTags(arList, itdInstrumentData.TestElementData, ref iCounter, bMultiPE);
                                            }
                                            else
                                            {
                                                boolData = false;
                                            }
                                        }
                                        arList = new ArrayList();
                                    }
                                    if (boolData)
                                    {
                                        // Rows of a test group, header first, are kept in order
                                        // for MakeTestTags.
                                        arList.Add(strBufLine);
                                    }
                                }
                                else
                                {
                                    // Any other row ends the current group, which is turned into
                                    // test elements before the row itself is examined.
                                    if (arList != null)
                                    {
                                        if (arList.Count > 0)
                                        {
                                            strBufTestName = MakeTestTags(arList, itdInstrumentData.TestElementData, ref iCounter, bMultiPE);
                                        }
                                    }
                                    arList = null;
                                    // A "Note:" row holds the overall note, stored under
                                    // "OVERALL:1".
                                    if (strBufLine.StartsWith("Note:"))
                                    {
                                        // Case where Notes should be added to a Record.
                                        ArrayList notes = new ArrayList();
                                        notes.Add(strBufLine.Replace("Note:", ""));
                                        // to add to a overall Note
                                        strBufNotes = string.Format("{0}:{1}", "OVERALL", 1);
                                        itdInstrumentData.Notes.Add(strBufNotes, notes);
                                        strBufTestName = string.Empty;
                                    }
                                    else if (strBufLine.StartsWith(",Note:"))
                                    {
                                        // A ",Note:" row belongs to the test just flushed; its
                                        // name comes from MakeTestTags. Repeats of the same name
                                        // are numbered 1, 2 and so on, matching the keys
                                        // SaveToCSVformat reads.
                                        int intLimitCount = 1;
                                        if (htNotes.ContainsKey(strBufTestName))
                                        {
                                            intLimitCount = htNotes[strBufTestName] + 1;
                                        }
                                        else
                                        {
                                            htNotes.Add(strBufTestName, intLimitCount);
                                        }
                                        strBufNotes = string.Format("{0}:{1}", strBufTestName, intLimitCount);
                                        // Case where Notes should be added to a specific test..
                                        ArrayList notes = new ArrayList();
                                        notes.Add(strBufLine.Replace(",Note:", ""));
                                        htNotes[strBufTestName] = intLimitCount;
                                        itdInstrumentData.Notes.Add(strBufNotes, notes);
                                        // Cleared after use, so a second note row with no new test
                                        // in between is keyed on an empty name.
                                        strBufTestName = string.Empty;
                                    }
                                }
                                break;

                        }
                        intBufVariable++;
                    }
                }
                // Switching to DataFile makes the save below write a Record section built from the
                // rebuilt tests.
                _flType = FileType.DataFile;
                // The .mtr file replaces the last four characters of the input name. It is written
                // as a result file from the rebuilt data.
                SaveToAnsurFile(itdInstrumentData, strFileName.Substring(0, strFileName.Length - 4) + ".mtr", false);
                return strFileName.Substring(0, strFileName.Length - 4) + ".mtr";
            }
            catch (Exception ex)
            {
                Framework.Application.LogData.WriteLog("  Exception :: " + ex.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Making Test elements
        /// </summary>
        /// <param name="alData"></param>
        /// <param name="htElementData"></param>
        /// <param name="intTestElementCounter"></param>
        /// <returns></returns>
        private string MakeTestTags(ArrayList alData, Hashtable htElementData, ref int intTestElementCounter, bool IsMultiPETest)
        {
            // Turns one group of report rows into test entries (Hashtables keyed 1 for kind, 2 for
            // test key, 3 onward for result lines). They are added to htElementData under
            // consecutive string keys. Returns the last test name seen, which the caller uses to
            // key a following note.
            string strBufTagName = string.Empty;
            string value = string.Empty;
            string strBufTestName = string.Empty;
            try
            {
                for (int int1 = 0; int1 < alData.Count; int1++)
                {
                    Hashtable htTest = new Hashtable();
                    Hashtable htMei = new Hashtable();
                    // Every entry starts as TEST. Patient, auxiliary, direct applied-part,
                    // single-fault and shorted-mains tests are changed to TESTAP below.
                    htTest.Add(1, "TEST");
                    // A group of one named row is a single-line test, and its first field is the
                    // test name.
                    if (alData.Count == 1 && alData[int1].ToString().Split(',')[0] != string.Empty)
                    {
                        strBufTestName = alData[0].ToString().Split(',')[0];
                        htTest.Add(3, GetValueUnit(alData[0].ToString(), alData[0].ToString().Split(',').Length));
                    }
                    else
                    {
                        // In multi-row groups the first row's first field is the container name,
                        // and each later row's second field is a measurement name.
                        strBufTagName = alData[0].ToString().Split(',')[0];
                        string[] strResult = alData[int1].ToString().Split(',');
                        // Checklist and user-message rows are rewritten to the shape GetValueUnit
                        // expects, with the text in field 5 and the status in field 8.
                        if (strBufTagName.Equals("Checklist") && int1 == 1)
                        {
                            string strBuf = string.Empty;
                            strBuf = string.Format(",Checklist,,,,{0},-,-,{1}", strResult[1], strResult[8]);
                            alData[1] = strBuf;
                        }
                        if (strBufTagName.Equals("User message") && int1 == 1)
                        {
                            string strBuf = string.Empty;
                            strBuf = string.Format(",User message,,,,{0},-,-,{1}", strResult[1], "P");
                            alData[1] = strBuf;
                        }
                        strBufTestName = alData[int1].ToString().Split(',')[1];
                        if (strBufTestName.Length > 0)
                        {
                            bool boolMeasurements = false;
                            int intMeasCount = 3;
                            // Rows whose third field is set are result lines of the current
                            // measurement. Collection stops before the next row that names a new
                            // measurement in its second field.
                            for (int int2 = int1; int2 < alData.Count; int2++)
                            {
                                if (alData[int2].ToString().Split(',')[2] != string.Empty)
                                {
                                    htTest.Add(intMeasCount, GetValueUnit(alData[int2].ToString(), alData[int2].ToString().Split(',').Length));
                                    intMeasCount++;
                                    // Consumed rows are skipped by the outer loop through this
                                    // increment.
                                    int1++;
                                    boolMeasurements = true;
                                    if (int2 + 1 != alData.Count)
                                    {
                                        if (alData[int2 + 1].ToString().Split(',')[1] != string.Empty)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // A measurement without extra lines takes its own row as its only
                            // result.
                            if (!boolMeasurements)
                            {
                                htTest.Add(3, GetValueUnit(alData[int1].ToString(), alData[int1].ToString().Split(',').Length));
                            }

                        }
                    }
                    // Defaults when a value names no measurement, unused-part or MAP suffix: ACDC,
                    // OPEN and MAPN.
                    string strValue = "ACDC";
                    string strAPDetails = "-OPEN";
                    string strMeasAPType = "-MAPN";
                    int intCount = 0;
                    for (int int2 = 0; int2 < htTest.Count; int2++)
                    {
                        intCount = int2 + 3;
                        if (htTest.ContainsKey(intCount))
                        {
                            // The unit words are shortened back to the one-letter codes used in
                            // the device data ("uA" to U, "MOhm" to M, "Ohm" to O, "mA" to L).
                            // MOhm is replaced before Ohm so it is not cut to "MO".
                            string strDataHigh = ((string)htTest[int2 + 3]);
                            // Example: "h,l,uAAC-GND12,P" sets AC and "-GND". Removing those
                            // leaves "h,l,uA12,P", and strAPDetails becomes "GND-". The unit step
                            // below then gives "h,l,U12,P", and the key becomes
                            // "LPAT-GND-AC-PNECNC" for a patient leakage measurement.
                            if (!strBufTestName.Trim().Equals(""))
                            {
                                if (strDataHigh.Contains("AC"))
                                {
                                    strValue = "AC";
                                }
                                else if (strDataHigh.Contains("DC"))
                                {
                                    strValue = "DC";
                                }

                                if (strDataHigh.Contains("-MAPN"))
                                {
                                    strMeasAPType = "-MAPN";
                                }
                                else if (strDataHigh.Contains("-MAPR"))
                                {
                                    strMeasAPType = "-MAPR";
                                }

                                if (strDataHigh.Contains("-GND"))
                                {
                                    strAPDetails = "-GND";
                                }
                                else if (strDataHigh.Contains("-OPEN"))
                                {
                                    strAPDetails = "-OPEN";
                                }

                                // The AC/DC, GND/OPEN and MAPN/MAPR suffixes read from the value
                                // are removed and kept to build the test key below, such as
                                // "LPAT-GND-AC-PNECNC".
                                strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, strValue, "");
                                strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, strAPDetails, "");
                                strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, strMeasAPType, "");
                                strAPDetails = Framework.Util.StringHelper.Replace(strAPDetails, "-", "");
                                strAPDetails += "-";
                            }
                            strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, "uA", "U");
                            strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, "MOhm", "M");
                            strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, "Ohm", "O");
                            strDataHigh = Framework.Util.StringHelper.Replace(strDataHigh, "mA", "L");
                            htTest[intCount] = strDataHigh;
                            continue;
                        }
                    }
                    #region Assign Test Element ID
                    // The measurement or test name picks the device key. For leakage names, the
                    // container name in strBufTagName decides which family of key is built.
                    switch (strBufTestName)
                    {
                        #region Continuty
                        case "Live to Neutral":
                            htTest.Add(2, "VOLTSLN");
                            break;
                        case "Neutral to Earth":
                            htTest.Add(2, "VOLTSNE");
                            break;
                        case "Live to Earth":
                            htTest.Add(2, "VOLTSLE");
                            break;
                        case "Protective Earth Resistance":
                            htTest.Add(2, "PERE");
                            break;
                        case "Equipment Current":
                            htTest.Add(2, "EQUIP");
                            break;

                        case "Mains to Protective Earth":
                            htTest.Add(2, "INSM-PE");
                            break;
                        case "Applied Parts to Protective Earth":
                            htTest.Add(2, "INSAP-PE");
                            break;
                        case "Mains to Applied Parts":
                            htTest.Add(2, "INSM-AP");
                            break;
                        case "Mains to Non-Earth Accessible Conductive Part":
                            htTest.Add(2, "INSM-NE");
                            break;
                        case "Applied Parts to Non-Earth Accessible Conductive Part":
                            htTest.Add(2, "INS-APNE");
                            break;
                        #endregion

                        #region Normal Condition
                        case "Normal Condition":
                            switch (strBufTagName)
                            {
                                case "Earth Leakage Current":
                                    htTest.Add(2, "LE-" + strAPDetails + strValue + "-PNNC");
                                    break;
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PNECNC");
                                    break;
                                case "Patient Leakage Current":
                                    // TESTAP marks per-applied-part tests, which AddTestElement
                                    // treats as measurements.
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PNECNC");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PNECNC");
                                    break;
                                case "Differential Leakage":
                                    htTest.Add(2, "DIFF-PNECNC");
                                    break;
                                case "Direct Equipment Leakage":
                                    htTest.Add(2, "DIRL-" + strValue + "-PNECNC");
                                    break;
                                case "Direct Applied Part Leakage":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "DMAP-" + strValue + "-PNECNC");
                                    break;
                            }
                            break;
                        #endregion

                        #region Open Neutral
                        case "Open Neutral":
                            switch (strBufTagName)
                            {
                                case "Earth Leakage Current":
                                    htTest.Add(2, "LE-" + strAPDetails + strValue + "-PNNO");
                                    break;
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PNECNO");
                                    break;
                                case "Patient Leakage Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PNECNO");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PNECNO");
                                    break;
                            }
                            break;
                        #endregion

                        #region Open Earth
                        case "Open Earth":
                            switch (strBufTagName)
                            {
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PNEONC");
                                    break;
                                case "Patient Leakage Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PNEONC");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PNEONC");
                                    break;
                                case "Differential Leakage":
                                    htTest.Add(2, "DIFF-PNEONC");
                                    break;
                                case "Direct Equipment Leakage":
                                    htTest.Add(2, "DIRL-" + strValue + "-PNEONC");
                                    break;
                                case "Alternative Equipment Leakage":
                                    htTest.Add(2, "LSAF-" + strValue + "-AEO");
                                    break;
                            }
                            break;
                        #endregion

                        #region Normal Condition-Reversed Mains
                        case "Normal Condition- Reversed Mains":
                            switch (strBufTagName)
                            {
                                case "Earth Leakage Current":
                                    htTest.Add(2, "LE-" + strAPDetails + strValue + "-PRNC");
                                    break;
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PRECNC");
                                    break;
                                case "Patient Leakage Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PRECNC");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PRECNC");
                                    break;
                                case "Differential Leakage":
                                    htTest.Add(2, "DIFF-PRECNC");
                                    break;
                                case "Direct Equipment Leakage":
                                    htTest.Add(2, "DIRL-" + strValue + "-PRECNC");
                                    break;
                                case "Direct Applied Part Leakage":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "DMAP-" + strValue + "-PRECNC");
                                    break;
                            }
                            break;
                        #endregion

                        #region Open Neutral-Reversed Mains
                        case "Open Neutral- Reversed Mains":
                            switch (strBufTagName)
                            {
                                case "Earth Leakage Current":
                                    htTest.Add(2, "LE-" + strAPDetails + strValue + "-PRNO");
                                    break;
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PRECNO");
                                    break;
                                case "Patient Leakage Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PRECNO");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PRECNO");
                                    break;
                            }
                            break;
                        #endregion

                        #region Open Earth- Reversed Mains
                        case "Open Earth- Reversed Mains":
                            switch (strBufTagName)
                            {
                                case "Enclosure Leakage Current":
                                    htTest.Add(2, "LENC-" + strAPDetails + strValue + "-PREONC");
                                    break;
                                case "Patient Leakage Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LPAT-" + strAPDetails + strValue + "-PREONC");
                                    break;
                                case "Patient Auxiliary Current":
                                    htTest[1] = "TESTAP";
                                    htTest.Add(2, "LAUX-" + strAPDetails + strValue + "-PREONC");
                                    break;
                                case "Differential Leakage":
                                    htTest.Add(2, "DIFF-PREONC");
                                    break;
                                case "Direct Equipment Leakage":
                                    htTest.Add(2, "DIRL-" + strValue + "-PREONC");
                                    break;
                            }
                            break;
                        #endregion

                        #region Single Fault Condition
                        case "Single Fault Condition":
                            htTest[1] = "TESTAP";
                            htTest.Add(2, "LMAP-" + strAPDetails + "PNECNC" + strMeasAPType);
                            break;
                        #endregion

                        #region Single Fault Condition-Reversed Mains
                        case "Single Fault Condition- Reversed Mains":
                            htTest[1] = "TESTAP";
                            htTest.Add(2, "LMAP-" + strAPDetails + "PRECNC" + strMeasAPType);
                            break;
                        #endregion

                        #region Shorted Mains
                        case "Shorted Mains":
                            htTest[1] = "TESTAP";
                            htTest.Add(2, "SPAT-" + strValue + "-ECNC");
                            break;
                        #endregion

                        #region Closed Earth
                        case "Closed Earth":
                            htTest.Add(2, "LSAF-" + strValue + "-AEC");
                            break;
                        #endregion

                        #region General List
                        case "Checklist":
                            htTest.Add(2, "CHECKPF");
                            // Checklist results ",-,-,text,status" are reordered to "status,text",
                            // with the status first as the XML writer reads it.
                            string strTempResult = (string)htTest[3];
                            string[] strResultValues = strTempResult.Split(',');
                            if (strResultValues.Length >= 5)
                            {
                                strTempResult = string.Format("{0},{1}", strResultValues[4], strResultValues[3]);
                                htTest[3] = strTempResult;
                            }
                            break;
                        case "User message":
                            htTest.Add(2, "USERMSG");
                            // User-message results keep only the text from field 3.
                            string strTempResult3 = (string)htTest[3];
                            string[] strResultValues1 = strTempResult3.Split(',');
                            if (strResultValues1.Length >= 4)
                            {
                                htTest[3] = string.Format("{0}{1}", strResultValues1[3], "");
                            }
                            break;
                        #endregion
                    }
                    #endregion
                    if (htTest.Count > 2)
                    {
                        if (IsMultiPETest && htTest[2].ToString() == "PERE")
                        {
                            // For multi-PE data, a "PE-MSGE" element is placed before each PE
                            // resistance so UpdatePETests-style grouping can find it.
                            htMei.Add(1, "TEST");
                            // The message entry carries a reading whose first field is "I", so
                            // AddTestElement writes no element for it.
                            htMei.Add(2, "PE-MSGE");
                            htMei.Add(3, "I,-,-,-");
                            htElementData.Add(intTestElementCounter.ToString(), htMei);
                            intTestElementCounter++;
                        }
                        htElementData.Add(intTestElementCounter.ToString(), htTest);
                        intTestElementCounter++;
                    }
                }

            }
            catch
            {
            }
            // The caller uses this name as the key for a note row that follows.
            return strBufTestName;
        }
        private string GetValueUnit(string strValue, int intArrayLength)
        {
            // Converts one report row back to a device result line
            // "high,low,<unit><value>,status". Rows with an applied-part name in the third field
            // keep that name in front.
            string result = string.Empty;
            try
            {
                if (!strValue.Contains("Checklist") && !strValue.Contains("User message"))
                {
                    string strDataHigh = strValue;
                    if (!strValue.Split(',')[0].Equals(""))
                    {
                        // Format item {0} is not used, so for rows with a name in the first field
                        // only the limit fields are kept.
                        strDataHigh = string.Format("{1},{2},", strValue.Split(',')[2], strValue.Split(',')[intArrayLength - 3], strValue.Split(',')[intArrayLength - 2]);

                    }
                    else if (strValue.Split(',')[1].Equals(""))
                    {
                        strDataHigh = string.Format("{0},{1},{2},", strValue.Split(',')[2], strValue.Split(',')[intArrayLength - 3], strValue.Split(',')[intArrayLength - 2]);
                    }
                    else
                    {
                        strDataHigh = string.Format("{0},{1},", strValue.Split(',')[intArrayLength - 3], strValue.Split(',')[intArrayLength - 2]);
                    }
                    // Example: "desc,,,,, 12 uAAC,h,l,P" (nine fields) gives "h,l," + "uAAC" +
                    // "12" + ",P", that is "h,l,uAAC12,P". MakeTestTags then strips AC and
                    // shortens uA to U.
                    if (strValue.Split(',')[intArrayLength - 4].Trim().Split(' ').Length > 1)
                    {
                        // Only a bare unit word is mapped here. A word with suffixes, such as
                        // "uAAC", is appended whole and shortened later in MakeTestTags.
                        switch (strValue.Split(',')[intArrayLength - 4].Trim().Split(' ')[1])
                        {
                            case "uA":
                                strDataHigh = strDataHigh + "U";
                                break;
                            case "Ohm":
                                strDataHigh = strDataHigh + "O";
                                break;
                            case "mA":
                                strDataHigh = strDataHigh + "L";
                                break;
                            default:
                                strDataHigh = strDataHigh + strValue.Split(',')[intArrayLength - 4].Trim().Split(' ')[1];
                                break;
                        }

                    }
                    // "XXXX" (an over-range value in the report) is turned back into "!21", whose
                    // "!" the writer detects.
                    strDataHigh = strDataHigh + ((!strValue.Split(',')[intArrayLength - 4].Trim().Split(' ')[0].Contains("XXXX")) ? strValue.Split(',')[intArrayLength - 4].Trim().Split(' ')[0] : "!21") + ",";
                    strDataHigh = strDataHigh + strValue.Split(',')[intArrayLength - 1];
                    result = strDataHigh;
                }
                else
                {
                    // Checklist and user-message rows keep fields 5 and 8 behind "-" limits.
                    result = string.Format(",-,-,{0},{1}", strValue.Split(',')[5], strValue.Split(',')[8]);
                }
            }
            catch
            {
                // Any row with too few fields ends here with an empty result.
                return string.Empty;
            }
            return result;
        }
        #region Dispose methods

        void IDisposable.Dispose()
        {
            // Explicit IDisposable implementation, so callers reach it through an IDisposable
            // reference or a using block.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the template data and clears the collections once. Later calls do nothing.
        /// </summary>
        private void Dispose(bool boolDisposing)
        {
            if (!_boolDispose)
            {
                if (boolDisposing)
                {
                    // The template data given to SaveToAnsurFile, or built by CovertCSVToMTR, is
                    // disposed together with this object.
                    if (_itdInstrumentData != null)
                    {
                        ((IDisposable)_itdInstrumentData).Dispose();
                    }
                    if (_htRecordData != null)
                    {
                        _htRecordData.Clear();
                    }
                    if (_alRecordData != null)
                    {
                        _alRecordData.Clear();
                    }
                    _itdInstrumentData = null;
                    _htRecordData = null;
                    _alRecordData = null;
                }
            }
            _boolDispose = true;
        }
        #endregion
        #region enum
        /// <summary>
        /// Member order sets the integers the constructor casts from: DataFile 0, TemplateFile 1,
        /// CSVToMtrFile 2.
        /// </summary>
        private enum FileType
        {
            DataFile,
            TemplateFile,
            CSVToMtrFile
        }
        /// <summary>
        /// Passed is both the default value and the constructor's start value.
        /// </summary>
        private enum TestStatus
        {
            Passed,
            Failed,
            NotApplicable
        }
        #endregion
    }
}
