using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using AnsurESA615Mini.Framework.Util;
using AnsurESA615Mini.Framework.Xml;
namespace AnsurESA615Mini
{
    /// <summary>
    /// This class converts one template or job order into a keyed header and body table of test
    /// commands. Rows are keyed by a running counter.
    /// </summary>
    class ReaderXMLData: BaseXmlData, IDisposable
    {
        #region Declaration And Initialization

        /// <summary>
        /// Checked when the first TestID attribute of a read is met: CreateTestElement throws
        /// unless that id is the autosequence id "100", then clears the flag for every later
        /// PlugIn. ReadFile sets it back to true at its start, so the nested template read of a job
        /// order applies the check to the template's first element, and the job-order pass then
        /// continues with whatever value the nested read left behind, normally false.
        /// </summary>
        bool _boolIsFirstElement = true;
        /// <summary>
        /// Static, so it is shared by all instances, and its value comes from whichever user
        /// message or checklist description was read last. It is true when the text returned by
        /// StringHelper.Discard for the listed characters differs from the raw text and false
        /// otherwise, so an earlier detection is replaced by a later text that has no such
        /// character.
        /// </summary>
        public static bool _IsSpecialCharDetected;
        /// <summary>
        /// Latches on the first Standard node met in any ExpectedResult. After that
        /// ReadExpectedResult no longer writes the STANDARD header value, so the header keeps the
        /// _strStandard value present at that moment, or stays empty and is defaulted later if
        /// _strStandard was empty then.
        /// </summary>
        private bool _boolReadStandard;
        private bool _boolIsCustomInfoRead;
        /// <summary>
        /// Latches after the first TestVoltage attribute that ReadTestOptions accepts, so
        /// INSVOLTAGE keeps that first value for the rest of the read, even if later insulation
        /// elements carry a different setting.
        /// </summary>
        private bool _boolIsTestVoltage;
        /// <summary>
        /// Latches on the first Delay node, so PONDELAY and POFFDELAY come from it alone. The latch
        /// is set even when the node carries neither On nor Off, which then leaves both values to
        /// the header defaults.
        /// </summary>
        private bool _boolIsPowerDelay;
        /// <summary>
        /// Latches on the first PLConfiguration attribute found in any TestOptions node, so
        /// MULTIRESSTORE reflects only that attribute and later elements cannot change it.
        /// </summary>
        private bool _boolIsPLConfiguration;
        private bool _boolDisplayNotValidTestMsg;    // to display not valid test messagebox
        /// <summary>
        /// Latches on the first HaltOnFail attribute of a Run node; HALTONFAIL then keeps the YES
        /// or NO written from it for the rest of the read.
        /// </summary>
        private bool _boolIsHaltOnFail;
        /// <summary>
        /// Latches on the first MultiPE attribute of a Run node, which decides MULTIPETEST and so
        /// whether every later PE element is expanded into the multi-PE prompt series.
        /// </summary>
        private bool _boolIsMultiPE;
        /// <summary>
        /// Set when an element uses a plug-in name or test id that CreateTestElement does not
        /// convert, or an AVPI user message whose Procedure is not Format "2". Only the constructor
        /// or the IsWarning setter clear it, so it stays true after the first such element for the
        /// rest of the instance's life.
        /// </summary>
        private bool _boolDisplayWarningMsg;
        private bool _boolReadModulSetup;
        /// <summary>
        /// Latches on the first StopOnPC node, whose Before and After attributes fill
        /// PAUSEBEFOREOFF and PAUSEAFTERON; StopOnPC nodes in later elements are skipped entirely.
        /// </summary>
        private bool _boolIsPausePower;
        /// <summary>
        /// Turned on by the first Opt attribute equal to "true" in any Run node, or by the
        /// IsTestOptimization setter. While on, CreateTestElement leaves out some power-off and
        /// reverse-polarity prompts, and ReadFile passes the finished body through
        /// ArrangeTestElements instead of copying it unchanged.
        /// </summary>
        private bool _boolIsTestOptimization;
        /// <summary>
        /// Set when a job order's Setup names a template file that exists on disk. Together with
        /// _flType it lets ReadFile tell the nested template pass, which must return before
        /// building any output, from the outer job-order pass that builds it.
        /// </summary>
        private bool _boolIsJobOrderTemplateExists;
        private bool _boolIsCommaInAP;  // To find invalid APNames which contains comma within the name. To make the APNames are unique while decintion multiple applied parts during the Decision Run in the machine.
        private bool _boolElementBodyNotExists; //To find, when checklist test element is not exists
        /// <summary>
        /// Latches once any PlugIn has TestID "800" and is never cleared. ReadTestOptions accepts
        /// TestVoltage only after that, so a TestVoltage on an element read before the first "800"
        /// element is ignored, and one on any later element is still taken if no voltage was stored
        /// yet.
        /// </summary>
        private bool _boolIsInsulationResistance;
        private bool _boolIsBothUApSelected;    // If SF1926(Insulation Resistance test) selects both Ground and Open measurements(UApType) then ESA615 is allowed to run this test 2 times, separately for Ground and Open measurements respectively.
        /// <summary>
        /// _chtCustomInformation holds header values under the names added in the constructor and
        /// is read both by key and by position; its insertion order is the header order.
        /// _chtTestInformation holds body rows keyed by the running counter as text, so its
        /// insertion order is the row order of the body.
        /// </summary>
        private CustomHashTable _chtCustomInformation, _chtTestInformation;
        /// <summary>
        /// Measurement-type segment of leakage test codes: ACDC, AC or DC. Every MeasType attribute
        /// overwrites it, so an element without MeasType reuses the value of the last element that
        /// had one.
        /// </summary>
        private string _strMeasType = string.Empty;
        /// <summary>
        /// Applied-part mode segment, OPEN or GND, used in LE, LENC, LPAT, LAUX and LMAP codes.
        /// Like the measurement type it carries over from element to element until a new
        /// AppliedParts attribute replaces it.
        /// </summary>
        private string _strAppliedParts = string.Empty;
        /// <summary>
        /// MAP polarity suffix, MAPN or MAPR, appended to LMAP and LISO codes; only TestOptions on
        /// a "1200" element change it, and the value then holds for every later MAP code.
        /// </summary>
        private string _strMapPolarity = string.Empty;
        /// <summary>
        /// _strTemplateFilePath is the directory taken from a job order's Setup/Template value; it
        /// also becomes JOBORDERPATH and is exposed through JOTemplateFilePath. _strStandard starts
        /// empty, can be set through Standard before reading, decides the LMAP or LISO form in
        /// GetMAPcmd during parsing, and is replaced by the header STANDARD value at the end of
        /// ReadFile.
        /// </summary>
        private string _strTemplateFilePath = string.Empty, _strStandard = string.Empty;
        /// <summary>
        /// Guards Dispose so the two tables are disposed at most once.
        /// </summary>
        private bool _boolDispose;
        /// <summary>
        /// Pre-incremented before every body Add, so the first row key is "1" and keys never
        /// repeat. It is never reset, so the nested template read and the job-order pass share one
        /// sequence, and a second ReadFile on the same instance continues numbering where the first
        /// stopped.
        /// </summary>
        private int _intElementCounter;
        /// <summary>
        /// Number of Standard elements in the most recent ExpectedResult node read, exposed through
        /// StandardCount.
        /// </summary>
        private int _intStandardCount;
        /// <summary>
        /// Selects the header key set in the constructor. ReadFile switches it to TemplateFile
        /// after a job order's nested template read returns, which is what lets the outer pass go
        /// on to build the output.
        /// </summary>
        private FileType _flType;

        // Enum to decide which type of file to read i.e. Either *.est or *.jp
        private enum FileType 
        {
           /// <summary>
           /// The numeric values match the int passed to the constructor, which casts it straight
           /// to this enum.
           /// </summary>
           TemplateFile=0,
           JobOrderFile=1
        }
        
        #endregion

        #region Constructor
        /// <summary>
        /// 0 reads a template, and 1 reads a job order, which also has DUT and job-order path keys.
        /// The key order here fixes the header row order.
        /// </summary>
        public ReaderXMLData(int intFileType)
        {
            // Each instance starts without a warning; reading can only set the flag to true.
            _boolDisplayWarningMsg = false;
            _chtTestInformation = new CustomHashTable();
            _chtCustomInformation = new CustomHashTable();
            String strHashTable = string.Empty;

            // No range check is made: any value other than 0 takes the job-order branch below,
            // since only TemplateFile is tested for.
            _flType = (FileType)intFileType;

            //Default value initialization
            if (_flType.Equals(FileType.TemplateFile))
            {
                // Nineteen keys. TSPEED, TMODE and MULTIENCLTEST are neither read from the XML nor
                // given defaults in ReadFile, so their header rows come out with empty values,
                // such as "TSPEED=".
                strHashTable = "NAME,STANDARD,CLASSIFICATION,APNAME,NUMAP,APTYPE,PAUSEAFTERON,PAUSEBEFOREOFF,PONDELAY,POFFDELAY,TSPEED,TMODE,HALTONFAIL,MULTIPETEST,MULTIENCLTEST,INCLUDETIME,MULTIRESSTORE,INSVOLTAGE,REVERSEPOL";
            }
            else
            {
                // The same nineteen keys followed by seven job-order keys: the six DUT values
                // filled by ReadDUT and JOBORDERPATH filled from OutputDir. The DUT keys have no
                // default in ReadFile, so a job order without matching DUT items leaves them empty
                // in the header.
                strHashTable = "NAME,STANDARD,CLASSIFICATION,APNAME,NUMAP,APTYPE,PAUSEAFTERON,PAUSEBEFOREOFF,PONDELAY,POFFDELAY,TSPEED,TMODE,HALTONFAIL,MULTIPETEST,MULTIENCLTEST,INCLUDETIME,MULTIRESSTORE,INSVOLTAGE,REVERSEPOL,DUTEQUIPNUM,DUTSN,DUTMANF,DUTMODEL,DUTLOC,OTHER,JOBORDERPATH";
            }

            // Each name becomes a key with an empty value. ReadFile later walks this table by
            // position, so the order of these Add calls is the order of the header rows.
            string[] split = strHashTable.Split(new Char[] { ',' });
            for (int i = 0; i < split.Length; i++)
            {
                _chtCustomInformation.Add(split[i], string.Empty);
            }
            _chtCustomInformation[0].ToString();

            // REVERSEPOL and INCLUDETIME start as YES, because the header-default pass fills only
            // empty values.
            _chtCustomInformation["REVERSEPOL"] = "YES";
            _chtCustomInformation["INCLUDETIME"] = "YES";
            // These defaults make test codes such as "LE-OPEN-ACDC-..." and "MAPN" when
            // TestOptions gives no value.
            _strMeasType = "ACDC";
            _strAppliedParts = "OPEN";
            _strMapPolarity = "MAPN";
        }

        #endregion

        #region Create Test Elements

        /// <summary>
        /// This function builds all the test events for .csv file
        /// </summary>
        private void CreateTestElement(XmlReader xmlReader)
        {
            try
            {
                // These locals describe the single element being read and start empty on every
                // call. A nested TestElement gets its own call and its own locals, so its PlugIn,
                // limits and steps never mix with the parent's.
                string strPlugInName = string.Empty, sTestId = string.Empty;
                string sMeasData = string.Empty;
                string strExtraName = string.Empty;
                // Set by the ExpectedResult node when the test id is in the applied-part list. It
                // selects the TESTAP tag form and the per-part row expansion, and stays false for
                // an element without ExpectedResult or for one whose id is not in the list.
                bool isAPTest = false;
                // boolIsPlugIn is decided from the PlugIn node and gates every later child:
                // Procedure, ModuleOptions, TestOptions, ExpectedResult, Steps, PlugInData and
                // nested TestElement nodes are all ignored while it is false. boolIsPLTemplate
                // marks AVPI user messages whose Procedure is not Format "2".
                bool boolIsPlugIn = false, boolIsPLTemplate = false;
                // Stays false unless a "300" element's PlugInData carries SkipCalibration "-1";
                // false means the zero-calibration prompts are written before the PE rows.
                bool boolSkipCalibration = false;

                #region while (xmlReader.Read()) ...
                // The reader starts on this element's start node, so the first Read moves into its
                // children; the loop then reads forward until the TestElement check at the bottom
                // stops it.
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.Name)
                            {
                                #region case XML NODE - "PlugIn":
                                case "PlugIn":
                                    // The Name and TestID attributes are collected in whatever
                                    // order they appear, before the conversion test below, which
                                    // needs both.
                                    while (xmlReader.MoveToNextAttribute())
                                    {
                                        switch (xmlReader.Name)
                                        {
                                            case "Name":
                                                strPlugInName = xmlReader.Value;
                                                break;
                                            case "TestID":
                                                sTestId = xmlReader.Value;
                                                // The first PlugIn met across the file must be the
                                                // ESA615 Autosequence element (TestID "100").
                                                // Otherwise the whole read fails.
                                                // _boolIsFirstElement is reset per ReadFile.
                                                if(_boolIsFirstElement && !sTestId.Equals(ANSURSTATICVARIABLES.strAutosequenceTestId))
                                                    throw new Exception(ANSURSTATICVARIABLES.strFirstElementErrorMessage);

                                                // Cleared after the first TestID of any plug-in, so
                                                // only the very first PlugIn of the read is held to
                                                // the autosequence rule.
                                                _boolIsFirstElement = false;
                                                break;
                                        }
                                    }

                                    // Booleans used to read plugInName parameter
                                    if ((strPlugInName == ANSURSTATICVARIABLES.strPlugInNameESA615 && sTestId != ANSURSTATICVARIABLES.strLimitUserMsgTestIDAutoSquence && sTestId != ANSURSTATICVARIABLES.strLimitCheckTestIdAutoSquence && sTestId != ANSURSTATICVARIABLES.strLimitUserMsgPowerReferenceTestIdAutoSquence && sTestId != ANSURSTATICVARIABLES.strLimitUserMsgTestId) ||
                                        (strPlugInName == ANSURSTATICVARIABLES.strPlusInNameAVPI && (sTestId == ANSURSTATICVARIABLES.strAVPITestIDManualThermometerTest || sTestId == ANSURSTATICVARIABLES.strAVPITestIDUserMessageTest)))
                                    {
                                        // An element is converted when its plug-in is
                                        // strPlugInNameESA615 and its TestID is none of "1900",
                                        // "600", "700" or "500", or when its plug-in is
                                        // strPlusInNameAVPI with TestID "200" or "500". For
                                        // example "1010" under the first name converts and "600"
                                        // does not. The autosequence element "100" also converts,
                                        // which is what lets its nested TestElement children be
                                        // read.
                                        boolIsPlugIn = true;
                                    }
                                    else boolIsPlugIn = false;

                                    // This will add tags for Insulation resistance test element
                                    if (sTestId == ANSURSTATICVARIABLES.strInsulationResistanceTestId)
                                    {
                                        // This latch is set on the PlugIn node, so when an
                                        // element's TestOptions comes after its PlugIn, that
                                        // element's own TestVoltage is already accepted.
                                        _boolIsInsulationResistance = true;
                                    }
                                    break;
                                #endregion case XML NODE - "PlugIn":

                                #region XML NODE - "Parameter"
                                // Parameter nodes carry nothing this conversion needs; the loop
                                // reads past them and their children.
                                case "Parameter":
                                    break;
                                #endregion XML NODE - "Parameter"

                                #region XML NODE - "Procedure"
                                case "Procedure":
                                    if (boolIsPlugIn)
                                    {
                                        if (sTestId == ANSURSTATICVARIABLES.strAVPITestIDUserMessageTest && strPlugInName == ANSURSTATICVARIABLES.strPlusInNameAVPI)
                                        {
                                            // GetAttribute reads the value without moving off the
                                            // Procedure node, so ReadString below still reads this
                                            // element's text.
                                            string strTempNode = xmlReader.GetAttribute("Format");
                                            // Only Format "2" user messages are taken as plain
                                            // text. Any other format marks the element as a PL
                                            // template, and the final condition then drops it.
                                            if (!string.IsNullOrEmpty(strTempNode) && strTempNode.Equals("2"))
                                            {
                                                // ReadString moves the reader past the text. The
                                                // message becomes the element's data, and the final
                                                // loop writes each non-empty '%'-separated piece of
                                                // it as a row, so a plain message gives one row.
                                                sMeasData = xmlReader.ReadString();
                                                boolIsPLTemplate = false;
                                                string strData = string.Empty;

                                                // Newlines are stripped before the special-character
                                                // check. A message that differs only by newlines is
                                                // therefore not flagged.
                                                if (sMeasData.Contains("\n"))
                                                {
                                                    sMeasData = sMeasData.Replace("\n", "");
                                                }

                                                // The listed characters only decide the detection
                                                // flag: strData is compared and then dropped, so the
                                                // stored message keeps them. Checklist descriptions
                                                // in ReadSteps are treated the other way and store
                                                // the stripped text.
                                                string[] strToDiscard = { "!", "@", "$", "%", "^", "&", "(", ")", "_", "+", "<", ">", "\"", "?", "\'", "{", "}", "|", "\\", "~", ";", ",", "[", "]", "#", "/", "*" };
                                                strData = StringHelper.Discard(sMeasData, strToDiscard);
                                                // _IsSpecialCharDetected is static and is
                                                // overwritten on every message and description. It
                                                // reflects only the last text read by any instance.
                                                if (sMeasData != strData)
                                                    _IsSpecialCharDetected = true;
                                                else
                                                    _IsSpecialCharDetected = false;
                                                // Messages over 100 characters are cut to 97 and
                                                // given the continuation marker, so the result is
                                                // exactly 100 characters.
                                                if (sMeasData.Length > 100)
                                                {
                                                    sMeasData = sMeasData.Substring(0, 97) + ANSURSTATICVARIABLES.strAccessnxt2Line;
                                                }
                                            }
                                            else
                                            {
                                                // The break leaves only this switch, so the
                                                // element's remaining children are still read. At
                                                // the end the element fails the final condition and
                                                // falls into the branch that sets
                                                // _boolDisplayWarningMsg, writing no rows.
                                                boolIsPLTemplate = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                #endregion XML NODE - "Procedure"

                                #region XML NODE - "ModuleOptions"
                                case "ModuleOptions":
                                    if (boolIsPlugIn)
                                    {
                                        // ReadModuleOptions reads up to the ModuleOptions end node
                                        // and passes each ModuleSetup it meets to ReadModuleSetup,
                                        // which appends applied-part names, types and lead counts
                                        // to the header. Those header lists are what this and
                                        // later elements read back as APNAME and APTYPE.
                                        ReadModuleOptions(xmlReader);
                                    }
                                    break;
                                #endregion XML NODE - "ModuleOptions"

                                #region XML NODE - "TestOptions"
                                case "TestOptions":
                                    if (!boolIsPlugIn) break;

                                    // Only the TestOptions node's own attributes are walked here;
                                    // its child nodes are left for ReadTestOptions below.
                                    while (xmlReader.MoveToNextAttribute())
                                    {
                                        // Only the first PLConfiguration in the file sets
                                        // MULTIRESSTORE. "1" means ALL, and any other value means
                                        // WORST/LAST.
                                        if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLPLCONFIGURATIONTAG && !_boolIsPLConfiguration)
                                        {
                                            // For example PLConfiguration="1" writes ALL, while
                                            // "0" or any other value writes WORST/LAST.
                                            switch (xmlReader.Value)
                                            {
                                                case "0":
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOMULTIRESSTORE] = "WORST/LAST";
                                                    break;
                                                case "1":
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOMULTIRESSTORE] = ANSURSTATICVARIABLES.strCUSTOMINFOALL;
                                                    break;
                                                default:
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOMULTIRESSTORE] = "WORST/LAST";
                                                    break;
                                            }
                                            _boolIsPLConfiguration = true;
                                            // Skips the MAPPolarity test below for this attribute
                                            // and goes on to the next attribute.
                                            continue;
                                        }

                                        // MAPPolarity is honoured only on elements whose TestID
                                        // text is exactly "1200". The resulting MAPN or MAPR is
                                        // used by every later MAP test code until changed.
                                        if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLMAPPOLARITYTAG && sTestId == ANSURSTATICVARIABLES.strTestIDMAPTest)
                                        {
                                            // For example MAPPolarity="1" on a "1200" element
                                            // gives MAPR, so every following LMAP or LISO code
                                            // ends in "-MAPR" until another "1200" element changes
                                            // it.
                                            switch (xmlReader.Value)
                                            {
                                                case "0":
                                                    _strMapPolarity = ANSURSTATICVARIABLES.strNORMALMAP;
                                                    break;
                                                case "1":
                                                    _strMapPolarity = ANSURSTATICVARIABLES.strREVERSEMAP;
                                                    break;
                                                default:
                                                    _strMapPolarity = ANSURSTATICVARIABLES.strNORMALMAP;
                                                    break;
                                            }
                                            // This break ends the attribute walk, so attributes
                                            // that follow MAPPolarity on the same node are not
                                            // examined. ReadTestOptions' first Read then moves
                                            // from the attribute to the next node in the document.
                                            break;
                                        }
                                    }
                                    // ReadTestOptions continues from the TestOptions node to read
                                    // its child Run, StopOnPC and Delay nodes. Attribute reading
                                    // above must happen first, while the reader is still on the
                                    // node.
                                    ReadTestOptions(xmlReader);
                                    break;
                                #endregion XML NODE - "TestOptions"

                                #region XML NODE - "ExpectedResult"
                                case "ExpectedResult":
                                    if (boolIsPlugIn)
                                    {
                                        // Convert.ToInt32 throws if the PlugIn had no numeric
                                        // TestID. The exception propagates out of ReadFile.
                                        switch (Convert.ToInt32(sTestId))
                                        {
                                            // These eighteen ids form the applied-part list. An id
                                            // here sets isAPTest before ReadExpectedResult runs,
                                            // so the limits come back with a leading type such as
                                            // "BF," on each row.
                                            case ANSURSTATICVARIABLES.intTestID_normalPolLPECA:
                                            case ANSURSTATICVARIABLES.intTestID_patientAuxLeakage:
                                            case ANSURSTATICVARIABLES.intTestID_patientAuxPEOffState:
                                            case ANSURSTATICVARIABLES.intLEAKPATPRECNC:
                                            case ANSURSTATICVARIABLES.intLEAKPATPRNO:
                                            case ANSURSTATICVARIABLES.intLEAKPATPRENNC:
                                            case ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210:
                                            case ANSURSTATICVARIABLES.intInsulationPACTest:
                                            case ANSURSTATICVARIABLES.intTestID_LAUX:
                                            case ANSURSTATICVARIABLES.intTestID_normalPolLPACA:
                                            case ANSURSTATICVARIABLES.intLAUXPNCNO:
                                            case ANSURSTATICVARIABLES.intLAUXPNEONC:
                                            case ANSURSTATICVARIABLES.intLAUXPRECNC:
                                            case ANSURSTATICVARIABLES.intLAUXPRNO:
                                            case ANSURSTATICVARIABLES.intLEAKAUXOFFSTATE:
                                            case ANSURSTATICVARIABLES.intTestIDSPAT:
                                            case ANSURSTATICVARIABLES.intTestID_MapTest_normalPolQuestion:
                                            case ANSURSTATICVARIABLES.intDMAPPRECNC:
                                                // isAPTest is never cleared within the element, so a
                                                // second ExpectedResult in the same element is read
                                                // in the same applied-part form.
                                                isAPTest = true;
                                                break;
                                        }
                                        // The AVPI user message takes its text from Procedure, so
                                        // its expected result is not read. Reading it would append
                                        // limit text to the message.
                                        if (!(sTestId == ANSURSTATICVARIABLES.strAVPITestIDUserMessageTest && strPlugInName == ANSURSTATICVARIABLES.strPlusInNameAVPI))
                                        {
                                            switch (Convert.ToInt32(sTestId))
                                            {
                                                // These insulation tests carry no applied-part type
                                                // in their limit rows even if they are in an AP
                                                // list. Each row is just "high,low%".
                                                case (ANSURSTATICVARIABLES.intTestID_Iso_APPE):
                                                case (ANSURSTATICVARIABLES.intTestID_Iso_MSAP):
                                                case (ANSURSTATICVARIABLES.intTestID_Iso_APNA):
                                                    // For 820, 830 and 850 the limits come back in the
                                                    // plain "high,low%" form without a type prefix.
                                                    sMeasData += ReadExpectedResult(xmlReader, false, Convert.ToInt32(sTestId));
                                                    break;
                                                default:
                                                    // The limit text is appended to sMeasData, so with
                                                    // two ExpectedResult nodes in one element the second
                                                    // node's rows follow the first's. For a "1110"
                                                    // element with BF and CF limits the data might read
                                                    // "BF,50,-%CF,10,-%".
                                                    sMeasData += ReadExpectedResult(xmlReader, isAPTest, Convert.ToInt32(sTestId));
                                                    break;
                                            }
                                        }
                                    }
                                    break;
                                #endregion XML NODE - "ExpectedResult"

                                #region XML NODE - "Steps"
                                case "Steps":
                                    if (!(boolIsPlugIn)) break;

                                    // ReadSteps returns "PF~text%" or "PFNA~text%". The part
                                    // before '~' becomes the extra name, so the check test code
                                    // becomes "CHECKPF" or "CHECKPFNA". The part after it is the
                                    // row data.
                                    sMeasData = ReadSteps(xmlReader);

                                    // For example "PF~Check cable%" gives the extra name "PF" and,
                                    // below, the data "Check cable%", which becomes a single row
                                    // under the code CHECKPF.
                                    strExtraName = sMeasData.Split(new Char[] { '~' })[0];

                                    // ReadSteps always places a '~' right after its prefix, so
                                    // this branch is taken for its output.
                                    if (sMeasData.Split(new Char[] { '~' }).Length > 1)
                                    {
                                        // Only the piece between the first and second '~' is kept.
                                        // ReadSteps writes a '~' only before its first
                                        // description, so this piece holds the description rows.
                                        sMeasData = sMeasData.Split(new Char[] { '~' })[1];
                                    }

                                    break;
                                #endregion XML NODE - "Steps"

                                #region XML NODE - "PlugInData"
                                // ReadCalibrationFlag reads forward to the PlugInData end node.
                                // For elements other than "300" the PlugInData children are left
                                // to this loop, which passes over them.
                                case "PlugInData":
                                    // The SkipCalibration flag is read only for the element with
                                    // TestID "300".
                                    if (boolIsPlugIn&&sTestId==ANSURSTATICVARIABLES.strXMLPlugInDataTestIdForStoreTest)
                                        boolSkipCalibration = ReadCalibrationFlag(xmlReader);
                                    break;
                                #endregion  XML NODE - "PlugInData"

                                #region XML NODE - "TestElement"
                                case "TestElement":
                                    // The nested call reads the child element and returns with the
                                    // reader on a TestElement node, so the name check after this
                                    // switch also ends the parent's loop. Children that follow are
                                    // then met by ReadFile's loop, which hands each one to a fresh
                                    // call.
                                    if (boolIsPlugIn)
                                        CreateTestElement(xmlReader);
                                    break;
                                #endregion  XML NODE - "TestElement"

                                default:
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            break;
                    }

                    // The loop ends on any node named TestElement, whether start or end. It also
                    // ends on a node the reader lands on after a nested call returns. This is how
                    // one test element's body is delimited.
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLTestElenmentTag)
                    {
                        // The element's end node meets this check, so the caller's next Read
                        // starts after it.
                        break;
                    }
                }
                #endregion while (xmlReader.Read()) ...

                // This repeats the plug-in test without the limit-id exclusions. An ESA615 limit
                // element such as "600" passes here with boolIsPlugIn false and sets the not-valid
                // flag instead of the warning.
                if ((strPlugInName == ANSURSTATICVARIABLES.strPlugInNameESA615 && sTestId != ANSURSTATICVARIABLES.strLimitUserMsgTestIDAutoSquence) ||
                    (strPlugInName == ANSURSTATICVARIABLES.strPlusInNameAVPI && (sTestId == ANSURSTATICVARIABLES.strAVPITestIDManualThermometerTest || sTestId == ANSURSTATICVARIABLES.strAVPITestIDUserMessageTest) && !boolIsPLTemplate))
                {
                    // Reached only for strPlugInNameESA615 elements with TestID "600", "700" or
                    // "500". "1900" fails both conditions and goes to the warning branch, and
                    // every AVPI element that passes the condition has boolIsPlugIn set.
                    if (!boolIsPlugIn)
                    {
                        _boolDisplayNotValidTestMsg = true;
                        // Such an element writes no rows at all; the flag is read through
                        // IsValidNotTest.
                        return;
                    }

                    string strExtractedTestName = string.Empty;
                    // Empty when the id has no case in GetTestIDName, such as the autosequence id
                    // 100; that element then writes no rows of its own and only serves as the
                    // parent of its nested elements.
                    strExtractedTestName = GetTestIDName(strPlugInName, Convert.ToInt32(sTestId), strExtraName);
                    // The raw id is used below, without GetTestIDName's 5000 shift. AVPI ids 200
                    // and 500 match none of the prompt, validation or applied-part cases, so AVPI
                    // elements get neither power prompts nor applied-part handling.
                    int intTestID = Convert.ToInt32(sTestId);
                    // APTYPE and APNAME hold whatever ModuleSetup nodes have been read so far,
                    // including those of a job order's template, and have not been defaulted yet;
                    // before any ModuleSetup both are empty strings.
                    string sAPType = _chtCustomInformation["APTYPE"].ToString();
                    string sAPName = _chtCustomInformation["APNAME"].ToString();

                    bool bPACAPNEmpty = false;
                    bool bMAPAPNEmpty = false;
                    // With MULTIPETEST=YES in the header, a "300" element maps to PERE and gets
                    // the multi-PE series; with NO it gets a single PE pair.
                    bool bMultiPETest = false;

                    // Multi-PE applies only when the header says YES and this element maps to the
                    // PERE code.
                    bMultiPETest = _chtCustomInformation["MULTIPETEST"].ToString() == ANSURSTATICVARIABLES.strCUSTOMINFOYES && strExtractedTestName.ToString() == ANSURSTATICVARIABLES.strCUSTOMINFOPERE;

                    switch (intTestID)
                    {
                        // For example APNAME "Probe,Probe,Lead,," has a repeated name, so
                        // ValidatePACTest returns false and the test is kept; "Probe,Lead,,," has
                        // none, so it returns true and the element is dropped.
                        case ANSURSTATICVARIABLES.intTestID_normalPolLPACA:
                        case ANSURSTATICVARIABLES.intLAUXPNCNO:
                        case ANSURSTATICVARIABLES.intLAUXPNEONC:
                        case ANSURSTATICVARIABLES.intLAUXPRECNC:
                        case ANSURSTATICVARIABLES.intLAUXPRNO:
                        case ANSURSTATICVARIABLES.intLEAKAUXOFFSTATE:
                            // For these auxiliary-current tests, ValidatePACTest returning true
                            // means no AP name occurs twice. The element then produces no rows.
                            bPACAPNEmpty = ValidatePACTest(sAPName);
                            break;
                    }
                    switch (intTestID)
                    {
                        // For example APTYPE "B,,,," gives true and the element is dropped, while
                        // "B,BF,,," gives false and it is kept. "Isol" entries count as CF once
                        // mapped.
                        case ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210:
                        case ANSURSTATICVARIABLES.intInsulationPACTest:
                        case ANSURSTATICVARIABLES.intTestIDSPAT:
                        case ANSURSTATICVARIABLES.intTestID_MapTest_normalPolQuestion:
                        case ANSURSTATICVARIABLES.intDMAPPRECNC:
                            // For these MAP-style tests, ValidateMAPTest returning true means
                            // there is no BF or CF part. The element then produces no rows.
                            bMAPAPNEmpty = ValidateMAPTest(sAPType);
                            break;
                    }

                    // When either check drops the element, nothing is written for it: no prompts,
                    // no tags and no data rows.
                    if (!bPACAPNEmpty && !bMAPAPNEmpty)
                    {
                        // The prompts added here come before the element's own rows, so the
                        // operator is asked to change power or polarity before the measurement.
                        switch (intTestID)
                        {
                            // The prompt choice uses the raw id. Ids in this first group are
                            // preceded by the six-row power-on pair.
                            case ANSURSTATICVARIABLES.intTestIDRiso:
                            case ANSURSTATICVARIABLES.intTestIDLoad:
                            case ANSURSTATICVARIABLES.intTestID_normalPolLNCA:
                            case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatientPEOffstate:
                            case ANSURSTATICVARIABLES.intTestID_normalPolLPECA:
                            case ANSURSTATICVARIABLES.intTestID_patientAuxPEOffState:
                            case ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210:
                            case ANSURSTATICVARIABLES.intTestID_normalPolLPACA:
                            case ANSURSTATICVARIABLES.intLAUXPNEONC:
                            case ANSURSTATICVARIABLES.intTestID_DPNECNC:
                            case ANSURSTATICVARIABLES.intDPEONC:
                            case ANSURSTATICVARIABLES.intTestIDDirLeak:
                            case ANSURSTATICVARIABLES.intDIRTLPEONC:
                            case ANSURSTATICVARIABLES.intTestID_MapTest_normalPolQuestion:
                                // Six rows: PWR-ON1-MSGE and PWR-ON1H-MSGE, each as an opening
                                // tag, "I,-" and a closing tag.
                                AddPowerOnTags();
                                break;
                            // Reversed-mains ids: without optimization they get REVPOLNOW, three
                            // rows, followed by the reversed-mains block; with it they get the
                            // block alone.
                            case ANSURSTATICVARIABLES.intLEAKENCPRO:
                            case ANSURSTATICVARIABLES.intLPAPMeasurenOnPatientPEOnstate:
                            case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalOffstate:
                            case ANSURSTATICVARIABLES.intLEAKPATPRECNC:
                            case ANSURSTATICVARIABLES.intLEAKPATPRENNC:
                            case ANSURSTATICVARIABLES.intInsulationPACTest:
                            case ANSURSTATICVARIABLES.intLAUXPRECNC:
                            case ANSURSTATICVARIABLES.intLEAKAUXOFFSTATE:
                            case ANSURSTATICVARIABLES.intDPRECNC:
                            case ANSURSTATICVARIABLES.intDPEONC_8:
                            case ANSURSTATICVARIABLES.intDIRTLPRECNC:
                            case ANSURSTATICVARIABLES.intDIRTLPEOFFstate:
                            case ANSURSTATICVARIABLES.intDMAPPRECNC:
                                // With optimization on, the reverse-polarity prompt is omitted
                                // here, because the regrouping puts reversed-mains tests together.
                                if (!_boolIsTestOptimization) AddReversePolTags();
                                // AddTagsForReversedMains writes the power-off pair and then the
                                // second power-on pair, twelve rows.
                                AddTagsForReversedMains();
                                break;
                            // These four ids get only the six-row power-off pair.
                            case ANSURSTATICVARIABLES.intLEAKENCPNNO:
                            case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatient:
                            case ANSURSTATICVARIABLES.intTestID_patientAuxLeakage:
                            case ANSURSTATICVARIABLES.intLAUXPNCNO:
                                AddPowerOffTags();
                                break;
                            case ANSURSTATICVARIABLES.intLEAKENCPRNO:
                            case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalPRNOtype:
                            case ANSURSTATICVARIABLES.intLEAKPATPRNO:
                            case ANSURSTATICVARIABLES.intLAUXPRNO:
                                // Without optimization the power-off pair comes first. REVPOLNOW
                                // follows in both cases, so these ids always get the
                                // reverse-polarity prompt.
                                if (!_boolIsTestOptimization) AddPowerOffTags();
                                AddReversePolTags();
                                break;
                        }

                        // Multi-PE emits seven PE prompt and PERE pairs. A plain PE test emits
                        // one. Both use the same limit data with '%' trimmed.
                        if (bMultiPETest)
                            AddProtectiveEarthTags(sMeasData, ANSURSTATICVARIABLES.intiPECount, boolSkipCalibration);
                        else if (intTestID == ANSURSTATICVARIABLES.intTestIdProtective)
                            AddProtectiveEarthTags(sMeasData, 1, boolSkipCalibration);

                        switch (intTestID)
                        {
                            // These six ids get an enclosure message after any power prompts and
                            // before their own opening row. Repeats across elements are removed
                            // only on the optimized path, inside ArrangeTestElements.
                            case ANSURSTATICVARIABLES.intTestID_normalPolLNCA:
                            case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatient:
                            case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatientPEOffstate:
                            case ANSURSTATICVARIABLES.intLPAPMeasurenOnPatientPEOnstate:
                            case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalPRNOtype:
                            case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalOffstate:
                                AddEnclossureMessageTags();
                                break;
                        }

                        // PERE rows were already emitted by AddProtectiveEarthTags. An empty code
                        // means GetTestIDName did not recognise the id, so nothing is written for
                        // it.
                        if (strExtractedTestName != string.Empty && strExtractedTestName != ANSURSTATICVARIABLES.strCUSTOMINFOPERE)
                        {
                            // The opening row is "<TEST=code>", or "<TESTAP=code>" for AP tests,
                            // for example "<TESTAP=LPAT-OPEN-ACDC-PNECNC>". The matching close is
                            // written after the data rows.
                            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strCUSTOMINFOTest + (isAPTest ? ANSURSTATICVARIABLES.strCUSTOMINFOAP : string.Empty) + ANSURSTATICVARIABLES.strEqualSign + strExtractedTestName + ANSURSTATICVARIABLES.strXMLTestElenmentStartingTagend);

                            // "Non Isol" is replaced before "Isol" because it contains "Isol". The
                            // reverse order would turn it into "Non CF".
                            if (sAPType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol))
                                sAPType = sAPType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPB);

                            // For example "Non Isol,Isol,BF,," becomes "B,CF,BF,," after both
                            // replacements.
                            if (sAPType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol))
                                sAPType = sAPType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPCF);

                            // AP tests need at least one applied part type. Without a module
                            // setup, APTYPE is still empty at this point, because the ",,,,"
                            // default is applied only when the header is built.
                            if(isAPTest && sAPType == string.Empty)
                                throw new Exception(ANSURSTATICVARIABLES.strAutosequenceCannotacceptTests);

                            //To indentify duplicate AP names in one sequence which leads to create invalid WFL.
                            Dictionary<string, bool> dicAppliedPart = GetAppliedPartTypeState(sAPType);
                            // Rebuilt below for every part position as type plus index, such as
                            // "CF2", to look up dicAppliedPart.
                            string strAPKey = string.Empty;
                            // Example data "BF,50,-%CF,10,-%" splits into "BF,50,-", "CF,10,-" and
                            // an empty last piece, so two limit rows are processed. The string is
                            // split again on each use and gives the same pieces each time.
                            for (int j = 0; j < sMeasData.Split(new Char[] { '%' }).Length; j++)
                            {
                                // Limit data ends with '%', so the last split piece is empty and
                                // skipped.
                                if (sMeasData.Split(new Char[] { '%' })[j] == string.Empty)
                                    continue;

                                // For AP tests each limit row is matched against the parts in
                                // APTYPE; the generic write below is reached for an AP test only
                                // when its data has no '%' at all.
                                if (isAPTest)
                                {
                                    // At least one limit row plus the trailing empty piece is
                                    // required before per-AP rows are produced. Otherwise the data
                                    // is written unchanged below.
                                    if (sMeasData.Split(new Char[] { '%' }).Length >= 2)
                                    {
                                        //Multiple APTestOption will be appedned here.
                                        for (int iCount = 0; iCount < sAPType.Split(new Char[] { ',' }).Length; iCount++)
                                        {
                                            // The four flags are worked out afresh for each part
                                            // position: bPACNotInRE excludes B parts from
                                            // MAP-style tests, and the other three apply only to
                                            // the auxiliary tests.
                                            bool bPACNotInRE = false, bPACisInsulationTest = false, bPACMoreThanTwoLead = false, bPACNotMoreThanTwoLead = false;
                                            // For type "BF" at index 1 this gives "BF1", the same
                                            // form GetAppliedPartTypeState used for its keys.
                                            strAPKey = string.Format(ANSURSTATICVARIABLES.stringformat, sAPType.Split(new Char[] { ',' })[iCount].Trim(), iCount);

                                            // A B-type part is not used for the MAP-style tests
                                            // listed here. Its limit row is neither copied nor
                                            // padded.
                                            if (sAPType.Split(new Char[] { ',' })[iCount] == ANSURSTATICVARIABLES.strCUSTOMINFOAPB)
                                            {
                                                // The five ids here are the same ones
                                                // ValidateMAPTest was applied to.
                                                if (intTestID == ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210 || intTestID == ANSURSTATICVARIABLES.intInsulationPACTest ||
                                                    intTestID == ANSURSTATICVARIABLES.intTestIDSPAT || intTestID == ANSURSTATICVARIABLES.intTestID_MapTest_normalPolQuestion || intTestID == ANSURSTATICVARIABLES.intDMAPPRECNC)
                                                    bPACNotInRE = true;
                                            }
                                            // The six ids here are the same ones ValidatePACTest
                                            // was applied to.
                                            if (intTestID == ANSURSTATICVARIABLES.intTestID_normalPolLPACA || intTestID == ANSURSTATICVARIABLES.intLAUXPNCNO || intTestID == ANSURSTATICVARIABLES.intLAUXPNEONC || intTestID == ANSURSTATICVARIABLES.intLAUXPRECNC || intTestID == ANSURSTATICVARIABLES.intLAUXPRNO || intTestID == ANSURSTATICVARIABLES.intLEAKAUXOFFSTATE)
                                            {
                                                bPACisInsulationTest = true;
                                                // These checks count how often an AP name occurs in
                                                // the AP name list. They pass the name at this
                                                // position as the item to look up.
                                                bPACMoreThanTwoLead = IsPacLeadsGreterThanTwo(sAPName, sAPName.Split(new Char[] { ',' })[iCount]);
                                                // True when the name at this position occurs exactly
                                                // once in APNAME, and that position then gets no row
                                                // from either branch below. APNAME and APTYPE are
                                                // built side by side by ReadModuleSetup, so one
                                                // index names the same part in both lists.
                                                bPACNotMoreThanTwoLead = IsPACLeadsLessThanTwo(sAPName, sAPName.Split(new Char[] { ',' })[iCount]);
                                            }

                                            // The limit row's leading type must equal this part's
                                            // type. For example, "BF,50,-" for a BF part named
                                            // "Probe" is written as "Probe,50,-".
                                            if (sAPType.Split(new Char[] { ',' })[iCount] == sMeasData.Split(new Char[] { '%' })[j].Split(new Char[] { ',' })[0] && !bPACNotInRE && !bPACNotMoreThanTwoLead)
                                            {
                                                // Keys continue from the counter, so rows appear in
                                                // limit order and, within one limit row, in part
                                                // order. Example: APTYPE "BF,CF,CF,," with names
                                                // "Probe,LeadA,LeadB,," and data "BF,50,-%CF,10,-%"
                                                // writes "Probe,50,-", then "LeadA,10,-" and
                                                // "LeadB,10,-".
                                                _chtTestInformation.Add((++_intElementCounter).ToString(), sMeasData.Split(new Char[] { '%' })[j].Replace(sMeasData.Split(new Char[] { '%' })[j].Split(new Char[] { ',' })[0], sAPName.Split(new Char[] { ',' })[iCount]));

                                                // For auxiliary tests where this name occurs at most
                                                // twice, only one row is written per limit entry.
                                                if (bPACisInsulationTest && !bPACMoreThanTwoLead)
                                                    break;

                                                // Auxiliary tests whose name occurs more than twice
                                                // go on to later positions, which can receive a copy
                                                // of the same limit row.
                                                if (bPACisInsulationTest)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    // B and BF limits are written once, for the first
                                                    // matching part. CF limits are repeated for every CF
                                                    // part.
                                                    if (sAPType.Split(new Char[] { ',' })[iCount] != ANSURSTATICVARIABLES.strCUSTOMINFOAPCF)
                                                        break;
                                                }
                                            }
                                            else if (sAPType.Split(new Char[] { ',' })[iCount].Trim() != "")
                                            {
                                                //Avoid adding duplicate or pacs which placed on invalid positions.
                                                if (!sMeasData.Contains(sAPType.Split(new Char[] { ',' })[iCount].Trim() + ",") && dicAppliedPart[strAPKey] == false && !bPACNotInRE && !bPACNotMoreThanTwoLead)
                                                {
                                                    // Writes a placeholder such as "Lead,-,-" for a part
                                                    // whose type has no limit row anywhere in the data,
                                                    // so the part still gets a row, with both bounds
                                                    // empty.
                                                    _chtTestInformation.Add((++_intElementCounter).ToString(), string.Format(ANSURSTATICVARIABLES.stringappendformat, sAPName.Split(new Char[] { ',' })[iCount]));
                                                    // The outer loop repeats for every limit row;
                                                    // marking the key keeps this part's placeholder to a
                                                    // single row across all of them.
                                                    dicAppliedPart[strAPKey] = true;

                                                    if (bPACisInsulationTest && !bPACMoreThanTwoLead)
                                                        break;

                                                    // As in the matching branch, only CF positions let
                                                    // the part loop go on after a row is written.
                                                    if (!bPACisInsulationTest && sAPType.Split(new Char[] { ',' })[iCount] != ANSURSTATICVARIABLES.strCUSTOMINFOAPCF)
                                                        break;
                                                }
                                            }
                                        }
                                        // Skips the generic write below; for AP tests every row
                                        // comes from the part loop above.
                                        continue;
                                    }
                                }
                                //For AVPI, MAP, ES615 user message, ES615 power off, ES615 power on, ES615 reverse polarity
                                _chtTestInformation.Add((++_intElementCounter).ToString(), sMeasData.Split(new Char[] { '%' })[j]);
                            }
                            // Closes the test with "<\TESTAP>" or "<\TEST>", matching the form of
                            // the opening row.
                            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strCUSTOMINFOEndTest + (isAPTest ? ANSURSTATICVARIABLES.strCUSTOMINFOAP : string.Empty) + ANSURSTATICVARIABLES.strXMLTestElenmentEndingTagend);
                        }
                    }
                }
                else
                {
                    // Elements of other plug-ins, strPlugInNameESA615 elements with "1900", AVPI
                    // ids other than "200" and "500", and AVPI user messages not in Format "2" end
                    // here: nothing is written and only the warning flag is set.
                    _boolDisplayWarningMsg = true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method returns test result final string , with measType if the AP type is not blank else returns the raw measContent. 
        /// </summary>
        /// <param name="strAPType"></param>
        /// <param name="strTestData"></param>
        /// <returns></returns>
        private string ReturnMeasurment(string strAPType, string strTestData)
        {
            string strMeasurment = string.Empty;
            //Convert the applied part types given in Estimator to Ansur format
            if (strAPType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol))
                strAPType = strAPType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPB);
            if (strAPType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol))
                strAPType = strAPType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPCF);

            if (strAPType != string.Empty)
                strMeasurment = (strAPType.Split(new Char[] { ',' })[0] + "," + strTestData);
            else
                strMeasurment = strTestData;

            return strMeasurment;
        }

        /// <summary>
        /// This method is used to add tags required for ENCL-MSGE test element 
        /// </summary>
       private void AddEnclossureMessageTags()
        {
            // Writes three rows: "<TEST=ENCL-MSGE>", "I,-" and "<\TEST>". The opening row equals
            // strENCL_MSGE exactly, which is the text the duplicate removal in ArrangeTestElements
            // compares whole rows against.
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strCUSTOMINFOENCLOSURE_MSG + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

        }

        /// <summary>
        /// This method is used to add tags required for REVPOLNOW test element 
        /// </summary>
        private void AddReversePolTags()
        {
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // The opening row contains "REVPOLNOW"; ArrangeTestElements starts its
            // reverse-polarity group on that text and skips this three-row prompt when it repeats.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615RevPolNowTesetcode + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

        }

        /// <summary>
        /// This method is used to add tags required for PWR-OFF1H and PWR-OFF1T test element 
        /// </summary>
        private void AddPowerOffTags()
        {
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // Each prompt is written as three rows: an opening tag, the expected value "I,-" and a
            // closing tag. ArrangeTestElements relies on this three-row layout.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOffTestcodeCheckList + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

            // The second prompt must stay directly after the first: ArrangeTestElements recognises
            // the pair by the PWR-OFF1H-MSGE row and skips six rows when it repeats.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOffTestcodePower + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
        }

        /// <summary>
        /// This method reads the Calibration Flag for PE test form PlugInData node
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns></returns>
        private bool ReadCalibrationFlag(XmlReader xmlReader)
        {
            try
            {
                // Reads forward inside PlugInData. Returning early leaves the reader on the
                // SkipCalibration attribute; CreateTestElement's next Read moves on from there to
                // the following node.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case ANSURSTATICVARIABLES.strXMLESA615TestResOptionsTag:
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    if ((xmlReader.Name == ANSURSTATICVARIABLES.strCUSTOMINFOSkipCalibration))
                                    {
                                        string strSkipCalibration = xmlReader.Value;
                                        // "-1" means skip and "0" means do not skip. Any other
                                        // value keeps searching. With no ResOptions flag, the
                                        // result is false, so the zero-calibration prompts are
                                        // written.
                                        if (strSkipCalibration == ANSURSTATICVARIABLES.strSkipCalibration_False)
                                        {
                                            return false;
                                        }
                                        else if (strSkipCalibration == ANSURSTATICVARIABLES.strSkipCalibration_True)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    // Reading stops at the PlugInData start or end node.
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLPlugInDataTag)
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }

            // Reached when PlugInData ends without a value of "0" or "-1".
            return false;
        }

        #endregion

        #region ValidateMAP&PAC
        /// <summary>
        /// If the AP type contains atleast one BF or one CF, then AP names cannot be empty.
        /// Atleast one B - AP name should not be empty.
        /// <param name="strApType"></param>
        /// </summary>
        private bool ValidateMAPTest(string strApType)
        {
            // Returns true when the type list has no BF and no CF entry, which the caller treats
            // as nothing to measure.
            bool boolIsAPNameEmpty = false;

            int BFCount = 0;
            int CFCount = 0;
            int BCount = 0;
            if (strApType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol))
                strApType = strApType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPNonIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPB);
            if (strApType.Contains(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol))
                strApType = strApType.Replace(ANSURSTATICVARIABLES.strCUSTOMINFOAPIsol, ANSURSTATICVARIABLES.strCUSTOMINFOAPCF);

            // Each comma-separated entry is counted; empty entries and unrecognised types are
            // ignored. Example: "B,BF,CF,," counts B 1, BF 1 and CF 1 and returns false.
            for (int i = 0; i <= strApType.Split(new Char[] { ',' }).Length - 1; i++)
            {
                string strType = strApType.Split(new Char[] { ',' })[i];
                if (strType != string.Empty)
                {
                    if (strType.ToString() == ANSURSTATICVARIABLES.strCUSTOMINFOBF)
                    {
                        BFCount++;
                    }
                    else if (strType.ToString() == ANSURSTATICVARIABLES.strCUSTOMINFOAPB)
                    {
                        BCount++;
                    }
                    else if (strType.ToString() == ANSURSTATICVARIABLES.strCUSTOMINFOAPCF)
                    {
                        CFCount++;
                    }
                }
            }

            // B-only or empty type lists return true, and the caller then drops the test. Types
            // are compared after the Isol names are mapped to B and CF.
            if (BFCount == 0 && CFCount == 0)
            {
                boolIsAPNameEmpty = true;
            }

            return boolIsAPNameEmpty;
        }

        /// <summary>
        /// Checks whether the AP names are unique in case of more than 2 leads of particular AP type mentioned in the sequence
        /// <param name="strAPType"></param>
        /// <param name="strCurrentType"></param>
        /// </summary>
        private bool IsPacLeadsGreterThanTwo(string strAPType, string strCurrentType)
        {
            // Counts every entry of the comma-separated list, empty ones included, which
            // CreateTestElement fills with APNAME, and reports whether the given name occurs more
            // than twice.
            bool boolReturnValue = false;
            Dictionary<string, int> dic = new Dictionary<string, int>();

            for (int i = 0; i <= strAPType.Split(new Char[] { ',' }).Length - 1; i++)
            {
                string strType = strAPType.Split(new Char[] { ',' })[i];

                // Empty entries from trailing commas are counted too, under the key "".
                if (!dic.ContainsKey(strType))
                    dic.Add(strType, 1);
                else
                    dic[strType] = dic[strType] + 1;
            }

            // For example "Probe,Probe,Probe,Lead," with "Probe" gives 3 and returns true, and
            // with "Lead" gives 1 and returns false. A name not in the list returns false.
            if (dic.ContainsKey(strCurrentType.Trim()))
                boolReturnValue = dic[strCurrentType.Trim()] > 2;

            return boolReturnValue;
        }

        /// <summary>
        /// Checks whether the AP names are unique in case of two leads of All types mentioned in the sequence
        /// <param name="strAPName"></param>
        /// </summary>
        private bool ValidatePACTest(string strAPName)
        {
            bool boolIsAPNameNotUnique = false;
            Dictionary<string, int> dic = new Dictionary<string, int>();

            // Example: "Probe,Probe,Lead,," counts Probe 2 and Lead 1; the empty pieces are not
            // counted, so the method returns false.
            for (int i = 0; i <= strAPName.Split(new Char[] { ',' }).Length - 1; i++)
            {
                string key = strAPName.Split(new Char[] { ',' })[i];

                if (key != string.Empty)
                {
                    // Empty names are skipped, so padding commas do not count as a repeated name.
                    if (!dic.ContainsKey(key) && key != string.Empty)
                        dic.Add(key, 1);
                    else
                        dic[key] = dic[key] + 1;
                }
            }

            // The result is false as soon as any name occurs two or more times. It is true only if
            // every name occurs once. An empty list gives false.
            foreach (KeyValuePair<string, int> kvp in dic)
            {
                // The result does not depend on enumeration order: any count of two or more stops
                // the loop with false, and otherwise the last value written is true.
                boolIsAPNameNotUnique = kvp.Value < 2;
                if (!boolIsAPNameNotUnique) break;
            }

            return boolIsAPNameNotUnique;
        }
        #endregion

        #region AddTagsFormultipleTestForAP

        /// <summary>
        /// This method adds multiple protective eartch tags in the test information table
        /// <param name="sMeasData"></param>
        /// <param name="iCount"></param>
        /// </summary>
        private void AddProtectiveEarthTags(string sMeasData, int iCount, bool boolSkipCalibration)
        {
            // Every prompt and PE test is written as three rows: opening tag, expected value and
            // closing tag.
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // Unless calibration is skipped, one zero-calibration prompt and a ZERO-M test with
            // expected "2,-" come before the PE loop.
            if (!boolSkipCalibration)
            {
                // Calibration block: a ZERO-MSGE prompt, then ZERO-M with expected value "2,-",
                // six rows.
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615UserMsgShortTestcode + ">");
                _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strPLUGIN_CODE_ZERO_M + ">");
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strESA615PECalExpValue);
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
            }

            // Each pass writes a PE-MSGE prompt and a PERE test, six rows. With calibration not
            // skipped, multi-PE gives 6 + 7 × 6 = 48 rows and a single PE test gives 12.
            for (int i = 0; i < iCount; i++)
            {
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615UserMsgPETestcode + ">");
                _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strCUSTOMINFOPERE + ">");
                // Trim removes only leading and trailing '%', so limit data "0.2,-%" becomes
                // "0.2,-". The PERE limit is written as one row taken from the whole data.
                _chtTestInformation.Add((++_intElementCounter).ToString(), sMeasData.Trim('%'));
                _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
            }

        }

        /// <summary>
        /// This function returns true if the given applied part occurs fewer than two times in the list.
        /// </summary>
        private bool IsPACLeadsLessThanTwo(string strAPType, string strCurrentType)
        {
            // Counts every entry of the comma-separated list, empty ones included, and reports
            // whether the given name occurs fewer than two times. Example: "Probe,Lead,Lead,,"
            // with "Probe" gives 1 and true, with "Lead" gives 2 and false; a name missing from
            // the list gives false.
            bool boolReturnValue = false;
            Dictionary<string, int> dic = new Dictionary<string, int>();

            for (int i = 0; i <= strAPType.Split(new Char[] { ',' }).Length - 1; i++)
            {
                string strType = strAPType.Split(new Char[] { ',' })[i];

                if (!dic.ContainsKey(strType))
                    dic.Add(strType, 1);
                else
                    dic[strType] = dic[strType] + 1;
            }

            if (dic.ContainsKey(strCurrentType.Trim()))
                boolReturnValue = dic[strCurrentType.Trim()] < 2;

            return boolReturnValue;
        }

        /// <summary>
        /// This function returns true if the given applied part occurs two or more times in the list.
        /// </summary>
        private bool IsPACLeadsGreaterTwo(string strAPType, string strCurrentType)
        {
            bool boolReturnValue = false;
            Dictionary<string, int> dic = new Dictionary<string, int>();

            for (int i = 0; i <= strAPType.Split(new Char[] { ',' }).Length - 1; i++)
            {
                string strType = strAPType.Split(new Char[] { ',' })[i];

                if (!dic.ContainsKey(strType))
                    dic.Add(strType, 1);
                else
                    dic[strType] = dic[strType] + 1;
            }

            if (dic.ContainsKey(strCurrentType.Trim()))
                boolReturnValue = dic[strCurrentType.Trim()] >= 2;

            return boolReturnValue;
        }


        /// <summary>
        /// This method returns unique applied part names and its testsequence ordere.
        /// </summary>
        private Dictionary<string, string> GetUniqueAppliedPartsInTheSameSequence(string strAPType)
        {
            /*
             strapname (SIP-SOP) has been reading from XML file and we are splitting here and then we are adding it to a dictionary to remove 
             the duplicate to show to the user with the order in which they are appearing in the educated test sequence.  
             */
            string[] sAPType = strAPType.Split(new Char[] { ',' });
            Dictionary<string, string> dicTemp1 = new Dictionary<string, string>();

            for (int i = 0; i < sAPType.Length; i++)
            {
                string key = sAPType[i];

                // Only the first occurrence of each type is kept. Later duplicates are ignored.
                if (!dicTemp1.ContainsKey(key))
                {
                    dicTemp1.Add(key, key);
                }
            }

            return dicTemp1;

        }

        #endregion

        #region AddTagsForReverseMains
        /// <summary>
        /// This method adds tags in the hastable for reversed mains test
        /// </summary>
        private void AddTagsForReversedMains()
        {
            // Twelve rows in all: the six-row power-off pair from AddPowerOffTags, then the
            // six-row second power-on pair below.
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // Reversed-mains tests get power-off prompts first, then the second power-on pair.
            AddPowerOffTags();

            // PWR-ON2-MSGE opens the second-power group in ArrangeTestElements, which skips six
            // rows when it repeats, so its partner PWR-ON2H-MSGE has to follow directly.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOn2TestcodeCheckList + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOn2TestcodePower + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
        }
        #endregion

        #region AddEquipmentCurrentTags
        /// <summary>
        /// This function returns a map which contains whether the AP state has been already added to the string or not
        /// </summary>
        private Dictionary<string, bool> GetAppliedPartTypeState(string strAppliedPartType)
        {
            // Maps each non-blank position of the type list to false, meaning no placeholder row
            // has been written for that part yet.
            Dictionary<string, bool> boolAPTypeStates = new Dictionary<string, bool>();

            for (int i = 0; i < strAppliedPartType.Split(new Char[] { ',' }).Length; i++)
            {
                if (!strAppliedPartType.Split(new Char[] { ',' })[i].Trim().Equals(ANSURSTATICVARIABLES.strEmpty))
                {
                    // The key format matches the one CreateTestElement builds, type plus index, so
                    // lookups line up. Blank entries get no key.
                    string strAPKey = string.Format(ANSURSTATICVARIABLES.stringformat, strAppliedPartType.Split(new Char[] { ',' })[i].Trim(), i);
                    // Including the index keeps keys distinct when a type repeats: "CF,CF,B,,"
                    // gives CF0, CF1 and B2, so Add never meets a key twice.
                    boolAPTypeStates.Add(strAPKey, false);
                }
            }
            return boolAPTypeStates;
        }

        /// <summary>
        /// This method adds tags in the hastable for PWR-ON1 and PWR-ON1H test elements
        /// </summary>
    
        private void AddPowerOnTags()
        {
            // Six rows, in the same three-row form as the other prompts.
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // PWR-ON1-MSGE opens the power-on group in ArrangeTestElements; PWR-ON1H-MSGE has to
            // follow it directly for the six-row skip of a repeat to stay aligned.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOnTestcodeCheckList + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOnTestcodePower + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
        }
        #endregion

        #region Read Template Name


        /// <summary>
        /// This method is a function to find out Template name in file.
        /// </summary>
        private string ReadTemplateFileName(XmlReader xmlReader)
        {
            try
            {
                while (xmlReader.MoveToNextAttribute())
                {
                    if ((xmlReader.Name == ANSURSTATICVARIABLES.strXMLTemplateTag))
                    {
                        return xmlReader.Value;
                    }
                    //After StartService Event it'll break the loop 
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLServiceEventsTag) // "ServiceEvents"
                    {
                        break;
                    }
                }
            }

            catch { }
            return string.Empty;

        }
        #endregion
        #region Get Test Name
        /// <summary>
        /// This method is a function to find out Checklist Test element name depending on attributes values in file.
        /// </summary>
        private string GetTestIDName(string strPlugInName, int intTestID, string strExtraName)
        {
            // Contains, not equality, so any plug-in name that includes the AVPI text gets the
            // shift.
            if (strPlugInName.Contains(ANSURSTATICVARIABLES.strPlusInNameAVPI))
            {
                // AVPI ids are shifted by 5000, so AVPI "200" becomes 5200 (check) and "500"
                // becomes 5500 (user message).
                intTestID += 5000;
            }
            try
            {
                // Each case returns a fixed code or builds one from _strAppliedParts, _strMeasType
                // and _strMapPolarity. These hold the values from the most recent TestOptions
                // read, which is the element's own when it has one.
                switch (intTestID)

                {
                    case ANSURSTATICVARIABLES.intTestID_Voltage_SN_E:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeVoltsSNTypeE;
                    case ANSURSTATICVARIABLES.intTestID_Voltage_AN_E:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeVoltsANTypeE;
                    case ANSURSTATICVARIABLES.intTestID_Voltage_AS_E:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeVoltsASTypeE;
                    // 300 maps to PERE; CreateTestElement recognises that code and writes the PE
                    // rows through AddProtectiveEarthTags instead of a tag pair.
                    case ANSURSTATICVARIABLES.intTestIdProtective:      
                        return ANSURSTATICVARIABLES.strESA615TestcodePERE;
                    case ANSURSTATICVARIABLES.intTestIDRiso:      
                        return ANSURSTATICVARIABLES.strESA615TestcodeEQUIP;
                    case ANSURSTATICVARIABLES.intTestID_Iso_MSPE:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeInsulationMSPE;
                    case ANSURSTATICVARIABLES.intTestID_Iso_APPE:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeInsulationAPPE;
                    case ANSURSTATICVARIABLES.intTestID_Iso_MSAP:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeInsulationMSAP;
                    case ANSURSTATICVARIABLES.intTestID_Iso_MSNA:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeInsulationMSNA;
                    case ANSURSTATICVARIABLES.intTestID_Iso_APNA:     
                        return ANSURSTATICVARIABLES.strESA615TestcodeInsulationAPNA;
                    case ANSURSTATICVARIABLES.intTestIDLoad:    
                        // With defaults this gives "LE-OPEN-ACDC-PNNC". Applied-part and
                        // measurement-type values are taken from the latest TestOptions read.
                        return ANSURSTATICVARIABLES.strESA615TestcodeLE + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNNC;
                    // Example with AppliedParts "1" and MeasType "1": "LENC-GND-AC-PNECNC".
                    case ANSURSTATICVARIABLES.intTestID_normalPolLNCA: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNC;
                    case ANSURSTATICVARIABLES.intTestID_normalPolLPECA: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNC;
                    case ANSURSTATICVARIABLES.intTestID_normalPolLPACA: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNC;
                    case ANSURSTATICVARIABLES.intTestID_DPNECNC: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIFFPNECNC;
                    // DIRL codes leave out the applied-part mode, for example "DIRL-ACDC-PNECNC"
                    // with defaults.
                    case ANSURSTATICVARIABLES.intTestIDDirLeak:
                        
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIRLCode + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNC;
                    // DMAP codes leave out the applied-part mode too, for example "DMAP-DC-PNECNC"
                    // after MeasType "2".
                    case ANSURSTATICVARIABLES.intTestID_MapTest_normalPolQuestion:  
                        return ANSURSTATICVARIABLES.strESA615TestcodeDMAP + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNC;
                    case ANSURSTATICVARIABLES.intLEAKENCPNNO: //PN NO
                        return ANSURSTATICVARIABLES.strESA615TestcodeLE + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNNO;
                    case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatient: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNO;
                    case ANSURSTATICVARIABLES.intTestID_patientAuxLeakage: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNO;
                    case ANSURSTATICVARIABLES.intLAUXPNCNO: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNECNO;
                    case ANSURSTATICVARIABLES.intLPAPNMeasurenOnPatientPEOffstate: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNEONC;
                    case ANSURSTATICVARIABLES.intTestID_patientAuxPEOffState:    
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNEONC;
                    case ANSURSTATICVARIABLES.intLAUXPNEONC:    //PN EO NC
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNEONC;
                    case ANSURSTATICVARIABLES.intDPEONC: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIFFPEONC;
                    case ANSURSTATICVARIABLES.intDIRTLPEONC:  //Direct Leakage
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIRLCode + _strMeasType + "-" + ANSURSTATICVARIABLES.strPNEONC;
                    case ANSURSTATICVARIABLES.intLEAKENCPRO:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLE + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRNC;
                    case ANSURSTATICVARIABLES.intLPAPMeasurenOnPatientPEOnstate:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNC;
                    case ANSURSTATICVARIABLES.intLEAKPATPRECNC:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNC;
                    case ANSURSTATICVARIABLES.intLAUXPRECNC:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNC;
                    case ANSURSTATICVARIABLES.intDPRECNC:
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIFFPRECNC;
                    case ANSURSTATICVARIABLES.intDIRTLPRECNC:  //Direct Leakage
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIRLCode + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNC;
                    case ANSURSTATICVARIABLES.intDMAPPRECNC: //DMAP
                        return ANSURSTATICVARIABLES.strESA615TestcodeDMAP + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNC;
                    case ANSURSTATICVARIABLES.intLEAKENCPRNO:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLE + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRNO;
                    case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalPRNOtype:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNO;
                    case ANSURSTATICVARIABLES.intLEAKPATPRNO:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNO;
                    case ANSURSTATICVARIABLES.intLAUXPRNO:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPRECNO;
                    case ANSURSTATICVARIABLES.intLPAPMsrPatientLeaCuncturalOffstate:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLENC + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPREONC;
                    case ANSURSTATICVARIABLES.intLEAKPATPRENNC:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLPAT + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPREONC;
                    case ANSURSTATICVARIABLES.intLEAKAUXOFFSTATE:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLAUX + _strAppliedParts + "-" + _strMeasType + "-" + ANSURSTATICVARIABLES.strPREONC;
                    case ANSURSTATICVARIABLES.intDPEONC_8:
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIFFPREONC;
                    case ANSURSTATICVARIABLES.intDIRTLPEOFFstate:
                        return ANSURSTATICVARIABLES.strESA615TestcodeDIRLCode + _strMeasType + "-" + ANSURSTATICVARIABLES.strPREONC;

                    case ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210:
                        // 1210 and 1220 share GetMAPTestTags, which adds the polarity suffix and
                        // picks the LMAP or LISO form from the standard.
                        return GetMAPTestTags(intTestID, _strAppliedParts, _strMapPolarity); 
                    case ANSURSTATICVARIABLES.intInsulationPACTest:
                        return GetMAPTestTags(intTestID, _strAppliedParts, _strMapPolarity); 
                    // With defaults this gives "SPAT-ACDC-ECNC".
                    case ANSURSTATICVARIABLES.intTestIDSPAT:  
                        return ANSURSTATICVARIABLES.strESA615TestcodeSPAT + _strMeasType + "-" + ANSURSTATICVARIABLES.strECNC;
                    // strAEC already starts with "-", so with defaults the result is
                    // "LSAF-ACDC-AEC".
                    case ANSURSTATICVARIABLES.intTLSAFMsr:
                        return ANSURSTATICVARIABLES.strESA615TestcodeLSAF + _strMeasType + ANSURSTATICVARIABLES.strAEC;  
                    case ANSURSTATICVARIABLES.intTLSAFMsrA1: 
                        return ANSURSTATICVARIABLES.strESA615TestcodeLSAF + _strMeasType + ANSURSTATICVARIABLES.strAEO;     //WFL = LSAF-ACDC-AEO
                    // 5500 is reached from AVPI "500" after the shift and gives the USERMSG code.
                    case ANSURSTATICVARIABLES.intUserMsgTest:
                        return ANSURSTATICVARIABLES.strESA615TestcodeUserMassage;           //WFL = USERMSG
                    // 5200 is reached from AVPI "200" after the shift.
                    case ANSURSTATICVARIABLES.intPerformanceCheckTestID:
                        // The extra name is the prefix from ReadSteps, giving "CHECKPF" or
                        // "CHECKPFNA".
                        return ANSURSTATICVARIABLES.strESA615TestcodeCheck + strExtraName;
                    default:
                        // Unknown ids return an empty string. The caller then writes no rows for
                        // the element.
                        return string.Empty;

                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// This method returns the test case tag based on the standard selection.
        /// </summary>
        private string GetMAPTestTags(int intTestID, string strAppliedParts, string strMapPolarity)
        {
            // 1210 takes the PNECNC segment and 1220 PRECNC; any other id falls back to PNECNC.
            switch (intTestID)
            {
                case ANSURSTATICVARIABLES.intEquipmentCurrentTEST1210:  
                    return GetMAPcmd(strAppliedParts,ANSURSTATICVARIABLES.strPNECNC, strMapPolarity);
                case ANSURSTATICVARIABLES.intInsulationPACTest:  
                    return GetMAPcmd(strAppliedParts, ANSURSTATICVARIABLES.strPRECNC, strMapPolarity);
                default:
                    return GetMAPcmd(strAppliedParts, ANSURSTATICVARIABLES.strPNECNC, strMapPolarity);
            }
        }

        /// <summary>
        /// This method is used to return TESTID (PLUGIN_CODE) based on the standard selected in template XML  
        /// </summary>
        private string GetMAPcmd(string strAppliedParts, string strPNcmd, string strMapPolarity)
        {
            // The switch reads the field, so the standard in effect is whatever _strStandard held
            // while the element was parsed: the value given through Standard, or empty.
            switch (_strStandard)
            {
                case ANSURSTATICVARIABLES.strStandard3psch:
                case ANSURSTATICVARIABLES.strStandard4psch:   
                case ANSURSTATICVARIABLES.strStandard5psch:
                case ANSURSTATICVARIABLES.strStandard6psch:
                case ANSURSTATICVARIABLES.strStandard7psch:
                case ANSURSTATICVARIABLES.strStandard8psch:
                    // These standards use LMAP with the applied-part mode, for example
                    // "LMAP-OPEN-PNECNC-MAPN". The two standards below drop the mode and use LISO.
                    return ANSURSTATICVARIABLES.strESA615TesteobjectidLMAP + strAppliedParts + "-" + strPNcmd + "-" + strMapPolarity;
                case ANSURSTATICVARIABLES.strStandard1psch:
                case ANSURSTATICVARIABLES.strStandard2psch:
                    // Example for NFPA99 with MAPPolarity "1" on a 1220 element:
                    // "LISO-PRECNC-MAPR".
                    return ANSURSTATICVARIABLES.strESA615TesteobjectidLISO + strPNcmd + "-" + strMapPolarity;
            }
            // An empty or unlisted standard falls back to the LMAP form.
            return ANSURSTATICVARIABLES.strESA615TesteobjectidLMAP + strAppliedParts + "-" + strPNcmd + "-" + strMapPolarity;
        }

        #endregion

        #region Read Module Options
        /// <summary>
        /// This method reads the tags from XML Module Options node.
        /// </summary>
        private void ReadModuleOptions(XmlReader xmlReader)
        {
            try 
            {
                // Reads forward inside ModuleOptions; every ModuleSetup child found is handled in
                // turn.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLModuleSetupTag)
                        {
                             // ReadModuleSetup consumes the whole ModuleSetup subtree through
                             // ReadOuterXml.
                             ReadModuleSetup(xmlReader);
                        }
                    }

                    // After ReadModuleSetup the reader already sits on the node following
                    // ModuleSetup, and this check runs on that node in the same pass, so a
                    // ModuleOptions end right there still stops the loop.
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLModuleOptionsTag)
                    {
                        break;
                    }
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        #endregion

        #region Read Expected Result Process
        /// <summary>
        /// This method reads the tags from XML ExpectedResult node. It returns the string in out[a-b,c-d,e-f%]. 
        /// </summary>
        private string ReadExpectedResult(XmlReader xmlReader, bool boolIsAP, int intTElementId)
        {
            // Returns the limits as '%'-terminated rows; an ExpectedResult with no written limit
            // returns an empty string.
            string sResult = string.Empty;
            try
            {
                string sHigh = string.Empty;
                string sLow = string.Empty;
                string strAPType = string.Empty;

                bool boolIsExpectValues = false;
                bool boolIsExpectedResultRead = false;

                // The count is reset per ExpectedResult node, so StandardCount reports only the
                // last node read.
                _intStandardCount = 0;

                // Reads forward from the ExpectedResult start node until a node named
                // ExpectedResult, normally its end.
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.Name)
                            {
                                // Every Standard start element is counted toward StandardCount,
                                // including those whose limits are ignored.
                                case "Standard":
                                    _intStandardCount++;
                                    if (!(_boolReadStandard))
                                    {
                                        // This copies _strStandard into the header only once. The
                                        // standard's name in the XML is not read here.
                                        _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOSTANDARD] = _strStandard;
                                        _boolReadStandard = true;
                                    }
                                    break;

                                // Example: a Value element whose attribute value is "High" and
                                // whose text is "100" sets sHigh to "100". The bound is held until
                                // the enclosing Limit closes.
                                case "Value":
                                    while (xmlReader.MoveToNextAttribute())
                                    {
                                        // High and Low are chosen by attribute value, not
                                        // attribute name.
                                        switch (xmlReader.Value)
                                        {
                                            case "High":
                                                sHigh = xmlReader.ReadString();
                                                break;
                                            case "Low":
                                                sLow = xmlReader.ReadString();
                                                break;
                                        }
                                    }
                                    break;

                                // The Key attribute marks the limit for writing; for AP tests its
                                // value also gives the part type, for example "::BF_AC" gives
                                // "BF".
                                case "Limit":

                                    while (xmlReader.MoveToNextAttribute())
                                    {
                                        switch (xmlReader.Name)
                                        {
                                            case "Key":
                                                boolIsExpectValues = true;
                                                if (boolIsAP)
                                                {
                                                    switch (xmlReader.Value)
                                                    {
                                                        // Plain, _AC and _DC keys map to the same type, so
                                                        // separate AC and DC limits for one type each become
                                                        // their own row with the same prefix.
                                                        case ANSURSTATICVARIABLES.strSNApplPar:
                                                        case ANSURSTATICVARIABLES.strSNApplPar_AC:
                                                        case ANSURSTATICVARIABLES.strSNApplPar_DC:
                                                            strAPType = ANSURSTATICVARIABLES.strSNType;
                                                            break;
                                                        case ANSURSTATICVARIABLES.strSIPSOPApplPar:
                                                        case ANSURSTATICVARIABLES.strSIPSOPApplPar_AC:
                                                        case ANSURSTATICVARIABLES.strSIPSOPApplPar_DC:
                                                            strAPType = ANSURSTATICVARIABLES.strSIPSOPType;
                                                            break;
                                                        case ANSURSTATICVARIABLES.strCFApplPar:
                                                        case ANSURSTATICVARIABLES.strCFApplPar_AC:
                                                        case ANSURSTATICVARIABLES.strCFApplPar_DC:
                                                            strAPType = ANSURSTATICVARIABLES.strCFType;
                                                            break;
                                                        default:
                                                            strAPType = string.Empty;
                                                            // An AP limit with an unrecognised key is not
                                                            // written at all.
                                                            boolIsExpectValues = false;
                                                            break;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    break;

                            }
                            break;
                        case XmlNodeType.EndElement:
                            switch (xmlReader.Name)
                            {
                                case ANSURSTATICVARIABLES.strXMLLimitTag:
                                    // Only limits that close before the first Standard end element
                                    // are written. Later standards are ignored.
                                    if (!boolIsExpectedResultRead)
                                    {
                                        // The type prefix is written only for the three recognised
                                        // keys, since every other key clears strAPType.
                                        if (boolIsAP && strAPType != string.Empty)
                                        {
                                            sResult += strAPType + ",";
                                            strAPType = string.Empty;
                                        }
                                        if (boolIsExpectValues)
                                        {
                                            // Each limit gives "type,high,low%" for AP tests or
                                            // "high,low%" otherwise. A missing bound becomes "-",
                                            // for example "B,100,-%".
                                            sResult += (sHigh == string.Empty ? ANSURSTATICVARIABLES.strHyphen : sHigh) + "," +
                                                       (sLow == string.Empty ? ANSURSTATICVARIABLES.strHyphen : sLow) + "%";

                                            // Bounds are cleared after each written limit, so a
                                            // following limit without Low prints "-" rather than
                                            // the previous limit's value.
                                            sLow = string.Empty;
                                            sHigh = string.Empty;
                                        }
                                    }

                                    break;
                                case ANSURSTATICVARIABLES.strXMLStandardTag:
                                    boolIsExpectedResultRead = true;
                                    break;
                            }
                            break;
                    }

                    // Stops on the ExpectedResult node; CreateTestElement resumes reading from
                    // there.
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLExepectedResultTag)
                    {
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
            // Example: an AP test with a BF limit High 50 and a CF limit High 10, both without
            // Low, gives "BF,50,-%CF,10,-%"; the same limits in a non-AP test give "50,-%10,-%".
            return sResult;
        }

        #endregion
        #region Read Test Options Process
        /// <summary>
        /// This method reads the tags from XML Test Options node.
        /// </summary>
        private void ReadTestOptions(XmlReader xmlReader)
        {
            try
            {
                // Reads the nodes that follow the TestOptions node until a node named TestOptions,
                // normally its end element.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            // Run attributes carry the options; HaltOnFail, MultiPE and
                            // TestVoltage keep their first accepted value, while MeasType and
                            // AppliedParts overwrite on every read.
                            case ANSURSTATICVARIABLES.strXMLRunTag:
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    switch (xmlReader.Name)
                                    {
                                        case ANSURSTATICVARIABLES.strHALTONFAILTAG:
                                            // Only the first HaltOnFail and MultiPE in the file
                                            // are used. The comparison ignores case.
                                            if (!(_boolIsHaltOnFail))
                                            {
                                                // Lower-casing first makes "True" or "TRUE" give
                                                // YES; any other value, empty included, gives NO.
                                                if (string.Compare(xmlReader.Value.ToLower(), ANSURSTATICVARIABLES.strlowTrue) == 0)
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOHALTONFAIL] = ANSURSTATICVARIABLES.strCUSTOMINFOYES;
                                                else
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOHALTONFAIL] = ANSURSTATICVARIABLES.strCUSTOMINFONO;

                                                _boolIsHaltOnFail = true;
                                            }
                                            break;
                                        case ANSURSTATICVARIABLES.strMultiPETag:
                                            if (!(_boolIsMultiPE))
                                            {
                                                if (string.Compare(xmlReader.Value.ToLower(), ANSURSTATICVARIABLES.strlowTrue) == 0)
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOTMULTIPETEST] = ANSURSTATICVARIABLES.strCUSTOMINFOYES;
                                                else
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOTMULTIPETEST] = ANSURSTATICVARIABLES.strCUSTOMINFONO;

                                                _boolIsMultiPE = true;
                                            }
                                            break;
                                        case ANSURSTATICVARIABLES.strMeasTypeTag:
                                            // Not latched: every MeasType overwrites the value.
                                            // "1" gives AC, "2" DC, and "0" or anything else ACDC.
                                            switch (xmlReader.Value)
                                            {
                                                case "0":
                                                    _strMeasType = ANSURSTATICVARIABLES.strACDC;
                                                    break;
                                                case "1":
                                                    _strMeasType = ANSURSTATICVARIABLES.strAC;
                                                    break;
                                                case "2":
                                                    _strMeasType = ANSURSTATICVARIABLES.strDC;
                                                    break;
                                                default:
                                                    _strMeasType = ANSURSTATICVARIABLES.strACDC;
                                                    break;
                                            }

                                            break;
                                        case ANSURSTATICVARIABLES.strTestVoltageTag:
                                            // This function will add insulation voltage in custom information 
                                            if (!_boolIsInsulationResistance||_boolIsTestVoltage)
                                                break;

                                            // "0" gives 500V, "1" gives 250V, and any other value
                                            // 500V.
                                            switch (xmlReader.Value)
                                            {
                                                case "0":
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOINSVOLTAGE] = ANSURSTATICVARIABLES.strInsVoltage500;
                                                    break;
                                                case "1":
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOINSVOLTAGE] = ANSURSTATICVARIABLES.strInsVoltage250;
                                                    break;
                                                default:
                                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOINSVOLTAGE] = ANSURSTATICVARIABLES.strInsVoltage500;
                                                    break;
                                            }
                                            _boolIsTestVoltage = true;
                                            break;
                                        case ANSURSTATICVARIABLES.strAppliedPartsTag:
                                            // "1" gives GND; "0", "2" and any other value give
                                            // OPEN.
                                            switch (xmlReader.Value)
                                            {
                                                case "0":
                                                    _strAppliedParts = ANSURSTATICVARIABLES.strUnGnd;
                                                    break;
                                                case "1":
                                                    _strAppliedParts = ANSURSTATICVARIABLES.strGnd;
                                                    break;
                                                case "2":
                                                    // "2" runs the ungrounded form and records that both
                                                    // forms were asked for. Callers use this to run the
                                                    // test a second time.
                                                    _boolIsBothUApSelected = true;
                                                    _strAppliedParts = ANSURSTATICVARIABLES.strUnGnd;
                                                    break;
                                                default:
                                                    _strAppliedParts = ANSURSTATICVARIABLES.strUnGnd;
                                                    break;
                                            }
                                            break;
                                        case "Opt":
                                            // Once any Run node turns optimization on, later nodes
                                            // cannot turn it off.
                                            if (_boolIsTestOptimization)
                                                break;
                                            else if (String.Compare(xmlReader.Value.ToLower(), "true") == 0)
                                                 _boolIsTestOptimization = true;
                                            else
                                                _boolIsTestOptimization = false;
                                            break;
                                    }
                                }
                                break;
                            case ANSURSTATICVARIABLES.strTestOptionsStopOnPCTag:
                                // Only the first StopOnPC node is read. Values containing "true"
                                // (lowercased) mean YES.
                                if (_boolIsPausePower) break;
                                // Before and After are both optional; an absent one leaves its
                                // header value empty, which ReadFile later defaults to NO.
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    switch (xmlReader.Name)
                                    {
                                        case ANSURSTATICVARIABLES.strBEFORETag:
                                            // Contains, so any value whose lower-case form
                                            // includes "true" gives YES; "True" does, for example.
                                            if (xmlReader.Value.ToLower().Contains(ANSURSTATICVARIABLES.strlowTrueOringinal))
                                                _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEBEFOREOFF] = ANSURSTATICVARIABLES.strCUSTOMINFOYES;
                                            else
                                                _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEBEFOREOFF] = ANSURSTATICVARIABLES.strCUSTOMINFONO;
                                            break;
                                        case ANSURSTATICVARIABLES.strAfterTag:
                                            if (xmlReader.Value.ToLower().Contains(ANSURSTATICVARIABLES.strlowTrueOringinal))
                                                _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEAFTERON] = ANSURSTATICVARIABLES.strCUSTOMINFOYES;
                                            else
                                                _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEAFTERON] = ANSURSTATICVARIABLES.strCUSTOMINFONO;
                                            break;
                                    }
                                }
                                // Set even when neither attribute was present, so the first
                                // StopOnPC decides both values.
                                _boolIsPausePower = true;
                                break;
                            case ANSURSTATICVARIABLES.strDelayTag:
                                // Only the first Delay node is read. On and Off values are stored
                                // as given.
                                if (_boolIsPowerDelay) break;
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    switch (xmlReader.Name)
                                    {
                                        case ANSURSTATICVARIABLES.strOnTag:
                                            // Stored as given, for example On="5" gives
                                            // PONDELAY=5, with no numeric check. An absent On or
                                            // Off is later defaulted to "2" or "0".
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPONDELAY] = xmlReader.Value;
                                            break;
                                        case ANSURSTATICVARIABLES.strOffTag:
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOPOFFDELAY] = xmlReader.Value;
                                            break;
                                    }
                                }
                                _boolIsPowerDelay = true;
                                break;
                        }
                    }
                    // Ends on a TestOptions node; CreateTestElement's loop continues after it.
                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLTestOptionsTag)
                    {
                        break;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Read Modules Setup for .csv
        /// <summary>
        /// This function Reads Modules setup information form xml file.
        /// </summary>
        private void ReadModuleSetup(XmlReader xmlReader)
        {
            try
            {
                // Three parallel comma lists are built, one entry per applied part, in the order
                // the parser returns them.
                string sAPName = string.Empty;
                string sAPType = string.Empty;
                string sNumAP = string.Empty;

                // ReadOuterXml returns the whole ModuleSetup markup and moves the reader past its
                // end, so ReadModuleOptions continues after it.
                ArrayList lstAppliedPart = ParseAndPrepareModuelRawData(xmlReader.ReadOuterXml());

                for (int i = 0; i < lstAppliedPart.Count; i++)
                {
                    AppliedPart tempAPart = (AppliedPart)lstAppliedPart[i];
                    // Commas are removed from names because the lists below are comma-separated.
                    if (tempAPart._strName.Contains(ANSURSTATICVARIABLES.strComma))
                    {
                        tempAPart._strName = tempAPart._strName.Replace(ANSURSTATICVARIABLES.strComma, string.Empty);
                    }
                    // Each part adds "name,", so three parts give "A,B,C," with a trailing comma.
                    sAPName += tempAPart._strName + ",";
                    sAPType += tempAPart._strType + ",";
                    // The lead count is 1 for ungrouped modules and untied groups, and the number
                    // of child modules for a tied group.
                    sNumAP += tempAPart._intLeads.ToString() + ",";
                }

                // With no parts the header values are left as they were.
                if (lstAppliedPart.Count > 0)
                {
                    string sTemp = string.Empty;
                    // Split length is part count plus one because of the trailing comma. Fewer
                    // than five parts are padded to five fields, for example "A," + ",,," gives
                    // "A,,,,".
                    switch (sAPType.Split(new Char[] { ',' }).Length)
                    {
                        case 2:
                            sTemp = ",,,";
                            break;
                        case 3:
                            // Two parts: "A,B," plus ",," gives "A,B,,,"; three parts: "A,B,C,"
                            // plus "," gives "A,B,C,,". Each case ends with five fields.
                            sTemp = ",,";
                            break;
                        case 4:
                            sTemp = ",";
                            break;
                        // Five parts have their trailing comma trimmed, leaving five fields.
                        case 6:
                            sAPName = sAPName.Substring(0, sAPName.Length - 1);
                            sAPType = sAPType.Substring(0, sAPType.Length - 1);
                            sNumAP = sNumAP.Substring(0, sNumAP.Length - 1);
                            break;
                        default:
                            break;
                    }

                    // More than five parts are cut to the first five.
                    if (sAPType.Split(new Char[] { ',' }).Length > 6)
                    {
                        // Example: seven parts split into eight pieces, and joining the first five
                        // gives "P1,P2,P3,P4,P5" with no trailing comma; sTemp stays empty.
                        sAPName = string.Join(ANSURSTATICVARIABLES.strComma, sAPName.Split(new Char[] { ',' }), 0, 5);
                        sAPType = string.Join(ANSURSTATICVARIABLES.strComma, sAPType.Split(new Char[] { ',' }), 0, 5);
                        sNumAP = string.Join(ANSURSTATICVARIABLES.strComma, sNumAP.Split(new Char[] { ',' }), 0, 5);
                    }

                    // Values are appended to what is already there, so a second ModuleSetup adds
                    // to the first.
                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME] = _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME] + sAPName + sTemp;
                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE] = _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE] + sAPType + sTemp;
                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP] = _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP] + sNumAP + sTemp;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This function Rearrange a(6) AP names, AP Types, and NumAP into three (two) sets as per applied part Type B(non-isol), BF, and CF(isol) form xml file.
        /// </summary>
        private void ReArrangeTheModules()
        {
            string checkString = string.Empty;
            string bString = string.Empty;
            string numBString = string.Empty;
            string apNamebString = string.Empty;

            string bfString = string.Empty;
            string numbfString = string.Empty;
            string apNamebfString = string.Empty;

            string cfString = string.Empty;
            string numcfString = string.Empty;
            string apNamecfString = string.Empty;
            string altAppliedPartString = string.Empty;

            altAppliedPartString = (string)_chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE];

            for (int i = 0; i < altAppliedPartString.Split(new Char[] { ',' }).Length; i++)
            {
                switch (altAppliedPartString.Split(new Char[] { ',' })[i].Trim().ToUpper())
                {
                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPB:
                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPNONISOL:
                        bString = bString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE].ToString().Split(new Char[] { ',' })[i] + ",";
                        numBString = numBString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP].ToString().Split(new Char[] { ',' })[i] + ",";
                        apNamebString = apNamebString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME].ToString().Split(new Char[] { ',' })[i] + ",";
                        break;

                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPBF:
                        bfString = bfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE].ToString().Split(new Char[] { ',' })[i] + ",";
                        numbfString = numbfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP].ToString().Split(new Char[] { ',' })[i] + ",";
                        apNamebfString = apNamebfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME].ToString().Split(new Char[] { ',' })[i] + ",";
                        break;

                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPCF:
                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPCFPAD:
                    case ANSURSTATICVARIABLES.strCUSTOMINFOAPISOL:
                        cfString = cfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE].ToString().Split(new Char[] { ',' })[i] + ",";
                        numcfString = numcfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP].ToString().Split(new Char[] { ',' })[i] + ",";
                        apNamecfString = apNamecfString + _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME].ToString().Split(new Char[] { ',' })[i] + ",";
                        break;
                }
            }

            // Types are regrouped as all B, then BF, then CF. Only the CF group has its trailing
            // comma removed, so "CF,B,BF" becomes "B,BF,CF".
            checkString = bString + bfString + (cfString.Length > 0 ? cfString.Substring(0, cfString.Length - 1) : string.Empty);
            numBString = numBString + numbfString + (numcfString.Length > 0 ? numcfString.Substring(0, numcfString.Length - 1) : string.Empty);
            apNamebString = apNamebString + apNamebfString + (apNamecfString.Length > 0 ? apNamecfString.Substring(0, apNamecfString.Length - 1) : string.Empty);

            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE] = checkString;
            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONUMAP] = numBString;
            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME] = apNamebString;
        }



        /// <summary>
        /// This function Initialize AppliedPart object from xml file and use it.
        /// </summary>
        private ArrayList ParseAndPrepareModuelRawData(string strXmlModuleSetup)
        {
            // Parses the ModuleSetup markup into a list of AppliedPart objects in document order.
            ArrayList lstAppliedPart = new ArrayList();
            XmlDocument xmlDoc = new XmlDocument();
            // External resolution is disabled, so DTDs or entities in the module setup are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strXmlModuleSetup);

            // DocumentElement is the ModuleSetup element itself, so its direct children are
            // walked.
            ParseModuleSetupData(lstAppliedPart, xmlDoc.DocumentElement.ChildNodes);

            return lstAppliedPart;
        }

        private ArrayList ParseModuleSetupData(ArrayList response, XmlNodeList xmlNodeList)
        {
            // Only direct children named Module are used; any other node is ignored, and a Module
            // without children is skipped.
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                // An ungrouped module (no Group, or Group false) with Leads N gives N one-lead
                // entries with the same name. A name already present throws.
                if (xmlNode.Name.Equals(ANSURSTATICVARIABLES.strMODULE) && (xmlNode.Attributes[ANSURSTATICVARIABLES.strGROUP] == null ||
                          !Convert.ToBoolean(xmlNode.Attributes[ANSURSTATICVARIABLES.strGROUP].Value)) && xmlNode.HasChildNodes)
                {
                    // The module's first child node supplies the part name through InnerText.
                    XmlNode xmlMinNode = xmlNode.ChildNodes[0];
                    // int.Parse throws on a missing or non-numeric Leads value.
                    int iTempLeads = int.Parse(xmlNode.Attributes[ANSURSTATICVARIABLES.strLEADS].Value);

                    // The name is checked once per module, before its entries are added, so the
                    // repeated entries of one module pass; a second module with the same name
                    // throws.
                    if (IsAppliedPartPresent(response, xmlMinNode.InnerText))
                    {
                        throw new Exception(ANSURSTATICVARIABLES.strAppliedPartSameNameError);
                    }

                    // Example: Leads "3" with the name "Probe" adds three one-lead "Probe"
                    // entries, so APNAME gets "Probe,Probe,Probe"; this repetition is what the
                    // auxiliary-test checks in CreateTestElement count. Leads "0" adds none.
                    for (int i = 0; i < iTempLeads; i++)
                    {
                        // The part type comes from the module's Class attribute.
                        response.Add(InitializeApplierPart(xmlMinNode.InnerText, xmlNode.Attributes[ANSURSTATICVARIABLES.strCLASS].Value, 1, false));
                    }
                }
                else if (xmlNode.Name.Equals(ANSURSTATICVARIABLES.strMODULE) && xmlNode.Attributes[ANSURSTATICVARIABLES.strGROUP] != null &&
                          Convert.ToBoolean(xmlNode.Attributes[ANSURSTATICVARIABLES.strGROUP].Value) && xmlNode.HasChildNodes)
                {
                    // Group="true" modules go to the group parser; Convert.ToBoolean accepts
                    // "true" or "false" in any letter case and throws on other text.
                    ParseModuleSetupGroupData(response, xmlNode, xmlNode.ChildNodes);
                }
            }

            return response;
        }

        private bool IsAppliedPartPresent(ArrayList response, string strAppliedPartName)
        {
            // Compares trimmed names exactly, so " Probe" and "Probe" count as the same but
            // "probe" does not; the loop stops at the first match.
            bool bPresent = false;

            for (int i = 0; i < response.Count && !bPresent; i++)
            {
                bPresent = ((AppliedPart)response[i])._strName.Trim().Equals(strAppliedPartName.Trim());
            }

            return bPresent;
        }

        private void ParseModuleSetupGroupData(ArrayList response, XmlNode parentNode, XmlNodeList xmlNodeList)
        {
            // Leads of the group node; int.Parse throws on a missing or non-numeric value.
            int iTiedLeads = int.Parse(parentNode.Attributes[ANSURSTATICVARIABLES.strLEADS].Value);
            // A group with Leads "1" is tied: it becomes one entry whose lead count is the number
            // of child modules. Otherwise it gives Leads one-lead entries.
            bool bTied = iTiedLeads == 1;

            // Groups of more than 10 child modules are rejected.
            if (parentNode.ChildNodes.Count > 10)
            {
                // The count covers every child node of the group, so eleven children throw.
                throw new Exception(ANSURSTATICVARIABLES.strAppliedParatError);
            }

            // The group's name is taken from its first child's first node.
            if (IsAppliedPartPresent(response, parentNode.ChildNodes[0].ChildNodes[0].InnerText))
            {
                throw new Exception(ANSURSTATICVARIABLES.strAppliedPartSameNameError);
            }

            if (bTied)
            {
                // Example: a tied group of four child modules gives one entry with lead count 4.
                response.Add(InitializeApplierPart(parentNode.ChildNodes[0].ChildNodes[0].InnerText, parentNode.Attributes[ANSURSTATICVARIABLES.strCLASS].Value, parentNode.ChildNodes.Count, false));
            }
            else
            {
                // Example: Leads "3" gives three one-lead entries with the group's name; the
                // number of child modules does not matter here.
                for (int i = 1; i <= iTiedLeads; i++)
                {
                    response.Add(InitializeApplierPart(parentNode.ChildNodes[0].ChildNodes[0].InnerText, parentNode.Attributes[ANSURSTATICVARIABLES.strCLASS].Value, 1, false));
                }
            }
        }

        #endregion

        #region Read Steps Step
        /// <summary>
        /// This method reads the tags from XML Steps node.
        /// </summary>
        private string ReadSteps(XmlReader xmlReader)
        {
            // Returns a prefix, a '~' and the descriptions as '%'-terminated rows, for example
            // "PF~Check cable%".
            string sPlugInData = string.Empty;
            try
            {
                sPlugInData = string.Empty;
                bool boolIsSetPFH = false;

                string sStatus = string.Empty;
                string sComment = string.Empty;

                sStatus = string.Empty;

                // Reads forward from the Steps start node until a node named Steps, normally its
                // end.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "Description":
                                // The first description is preceded by '~' so the caller can split
                                // off the PF or PFNA prefix.
                                if (!boolIsSetPFH)
                                {
                                    sComment += ANSURSTATICVARIABLES.stringTilde;
                                }

                                string[] strToDiscard = { "!", "@", "$", "%", "^", "&", "(", ")", "_", "+", "<", ">", "\"", "?", "\'", "{", "}", "|", "\\", "~", ";", ",", "[", "]", "#", "/", "*" };
                                string strDesc = xmlReader.ReadString();
                                // The stripped text, not the raw text, is what gets stored, unlike
                                // user messages in CreateTestElement.
                                string strTempDesc = StringHelper.Discard(strDesc, strToDiscard);
                                if (strDesc != strTempDesc)
                                    _IsSpecialCharDetected = true;
                                else
                                    _IsSpecialCharDetected = false;
                                // Descriptions over 100 characters become 96 characters plus
                                // "...", 99 in all.
                                if (strTempDesc.Length > 100)
                                {
                                    strTempDesc = strTempDesc.Substring(0, 96) + ANSURSTATICVARIABLES.stringEllipsis;
                                }

                                // Each description becomes one '%'-terminated row, so two
                                // descriptions give "~First%Second%".
                                sComment += strTempDesc + ANSURSTATICVARIABLES.strPercentage;
                                if (sComment.Contains("\n"))
                                {
                                    // Newlines are removed from the whole accumulated text after
                                    // each append.
                                    sComment = sComment.Replace("\n", "");
                                }

                                // After the first description no further '~' is added.
                                boolIsSetPFH = true;
                                break;

                            case "Option":
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLStatus)
                                    {
                                        // Pass and Fail leave the default PF prefix unchanged.
                                        switch (xmlReader.Value)
                                        {
                                            case ANSURSTATICVARIABLES.strXMLPassValue: break;
                                            case ANSURSTATICVARIABLES.strXMLFailValue: break;
                                            // Only a Not Applicable option changes the result,
                                            // turning the prefix into PFNA.
                                            case ANSURSTATICVARIABLES.strXMLStatusNotApplicable: sStatus = ANSURSTATICVARIABLES.strNA; break;
                                        }
                                    }
                                }
                                break;

                            case "Step":
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    // Any step key other than "S1" means a multi-row checklist,
                                    // which is rejected.
                                    if (xmlReader.Name.Trim().Equals("Key") && !xmlReader.Value.Trim().Equals("S1"))
                                        throw new Exception(ANSURSTATICVARIABLES.AutosequenceMsgChecklist);
                                }
                                break;

                        }
                    }

                    if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLStepsTag)
                    {
                        break;
                    }
                }

                // sStatus is set only by a Not Applicable option, anywhere inside Steps.
                if (sStatus != string.Empty)
                {
                    sPlugInData += ANSURSTATICVARIABLES.strPFNA + sComment;
                }
                else
                {
                    sPlugInData += ANSURSTATICVARIABLES.strPF + sComment;
                }

                // With no description, "~%" is added so the caller's split still yields an empty
                // data part.
                if (sComment.Trim() == string.Empty) { sPlugInData += ANSURSTATICVARIABLES.stringTildePercentage; }
            }
            catch (Exception exception)
            {
                throw exception;
            }

            // Example: one Not Applicable option and the description "Check cable" give
            // "PFNA~Check cable%", which becomes the CHECKPFNA code with the row "Check cable".
            return sPlugInData;
        }

        #endregion
        #region Read .ect/.jb File

        /// <summary>
        /// This function reads the .jo/.ect file
        /// It is an attribute-driven XML form.
        /// </summary>
        internal CustomHashTable ReadFile(string sFileName)
        {
            // chtAnsurEstimator becomes the returned table: header markers and KEY=value rows,
            // body markers, any standard prompts and the body rows.
            CustomHashTable chtAnsurEstimator = null;
            CustomHashTable chtTestOptimized = null;
            _boolIsFirstElement = true;
            // Shared pieces for the standard-specific prompts built after the header.
            string strExptVal = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;  
            string strTestTag = ANSURSTATICVARIABLES.strXMLTestTag;
            string strTagEnd = ANSURSTATICVARIABLES.strXMLTestElenmentStartingTagend;
            string strEnd = ANSURSTATICVARIABLES.strXMLEndtag;
            // Declared outside the try so the finally block can close it when reading throws.
            System.Xml.XmlReader xmlReader = null;

            try
            {
                // A nested call for a job order's template opens its own reader, so this reader
                // keeps its position.
                xmlReader = System.Xml.XmlReader.Create(sFileName);

                while (xmlReader.Read())
                {
                    // Each TestElement is handed to CreateTestElement, which reads forward on the
                    // same reader. Everything that element consumes, including nested TestElement
                    // nodes, is therefore never seen by this loop.
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.Name)
                            {
                                case "TestElement":
                                    // CreateTestElement consumes the element and leaves the reader
                                    // on a TestElement node; this loop's next Read continues after
                                    // it.
                                    CreateTestElement(xmlReader);
                                    break;

                                case "Setup":
                                    // Only the Template attribute of Setup is used.
                                    if (xmlReader.HasAttributes)
                                    {
                                        while (xmlReader.MoveToNextAttribute())
                                        {
                                            if (xmlReader.Name == ANSURSTATICVARIABLES.strXMLTemplateTag)  //"Template"
                                            {
                                                string sTempFileName = xmlReader.Value;

                                                // strEscapeString is a single backslash, so only
                                                // backslash-separated paths are split here.
                                                if (sTempFileName.Contains(ANSURSTATICVARIABLES.strEscapeString))
                                                {
                                                    _strTemplateFilePath = sTempFileName;
                                                    // The directory is everything before the last
                                                    // backslash. The file name is what follows it. With
                                                    // no backslash, _strTemplateFilePath keeps its
                                                    // earlier value and the template is looked up
                                                    // relative to that.
                                                    _strTemplateFilePath = sTempFileName.Substring(0, sTempFileName.LastIndexOf(ANSURSTATICVARIABLES.strEscapeString));
                                                    sTempFileName = sTempFileName.Substring(sTempFileName.LastIndexOf(ANSURSTATICVARIABLES.strEscapeString) + 1);
                                                }
                                                // The last four characters are dropped as the
                                                // extension. For example, "Path\\Seq1.ect" leaves
                                                // "Seq1" after the directory is cut off above. A
                                                // name shorter than four characters makes Substring
                                                // throw.
                                                _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFONAME] = sTempFileName.Substring(0, sTempFileName.Length - 4);

                                                FileInfo fileInfoTemplate = null;
                                                // Example: Template "Dir\Seq1.ect" gives the
                                                // directory "Dir", NAME "Seq1", and the file checked
                                                // here is "Dir\Seq1.ect".
                                                fileInfoTemplate = new FileInfo(_strTemplateFilePath + ANSURSTATICVARIABLES.strEscapeString + sTempFileName);
                                                if (fileInfoTemplate.Exists)
                                                {
                                                    _boolIsJobOrderTemplateExists = true;
                                                    // A job order names its template in Setup/Template.
                                                    // The template is read first, by a recursive
                                                    // ReadFile on this same instance, so its custom
                                                    // information and test rows go into the same two
                                                    // tables that the job-order pass keeps filling. The
                                                    // nested call stops before the header and body are
                                                    // built, and returns null.
                                                    ReadFile(_strTemplateFilePath + ANSURSTATICVARIABLES.strEscapeString + sTempFileName);
                                                    // The recursive read ran with the job-order file
                                                    // type set. The type is switched to TemplateFile
                                                    // only after that read returns.
                                                    _flType = FileType.TemplateFile;
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case "OutputDir":
                                    // The job-order path is the template directory found in Setup.
                                    // If Setup has not been read yet, it is an empty string.
                                    _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOJobOrderPath] = _strTemplateFilePath;
                                    break;

                                case "DUT":
                                    // ReadDUT reads the Item children and stops at the DUT end
                                    // node; the DUT keys exist only in the job-order key set.
                                    ReadDUT(xmlReader);
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            break;
                    }
                }
                // Closed and cleared here so the finally block does not close it a second time on
                // the normal path.
                xmlReader.Close();
                xmlReader = null;

                // The template read nested in a job order's read ends here: the job order's own
                // read, once its Setup is done, fills the header defaults and closes the body.
                if (_boolIsJobOrderTemplateExists && _flType != FileType.TemplateFile)
                {
                    // The outer call ignores this null; only what the nested pass left in the two
                    // shared tables is used.
                    return null;
                }

                // Fresh output tables on every call; only the body counter, the body rows and the
                // header table carry over.
                chtAnsurEstimator = new CustomHashTable();
                chtTestOptimized = new CustomHashTable();

                // Header marker row, keyed "HSTART" with the value "<HEADER>".
                chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringStartingH, "<HEADER>");
                // Header rows are emitted in the key order set up in the constructor. Any key
                // still empty gets its default here, so the header never carries a blank value for
                // these keys.
                for (int i = 0; i < _chtCustomInformation.Count; i++)
                {
                    // Examples: without a Delay node PONDELAY=2 and POFFDELAY=0; without
                    // ModuleSetup APTYPE=,,,,; with an empty STANDARD, STANDARD=9. REVERSEPOL and
                    // INCLUDETIME already hold YES from the constructor.
                    if (_chtCustomInformation[i].ToString().Length == 0)
                    {
                        // Keys with no case here, namely TSPEED, TMODE, MULTIENCLTEST,
                        // JOBORDERPATH and the DUT keys, keep empty values.
                        switch (_chtCustomInformation.GetKeyName(i).ToString())
                        {
                            case ANSURSTATICVARIABLES.strCUSTOMINFOSTANDARD:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultStandard;
                                break;
                            case ANSURSTATICVARIABLES.strCustominfoClassification:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFOI;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOAPNAME:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultapName;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFONUMAP:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultnumberOfAP;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOAPTYPE:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultApType;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEAFTERON:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFONO;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOPAUSEBEFOREOFF:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFONO;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOPONDELAY:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultpOnDelay;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOPOFFDELAY:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strstringdefaultpOffDelay;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOHALTONFAIL:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.stringdefaultNEVER;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOTMULTIPETEST: 
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFONO;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOINCLUDETIMETESTIDtagname: 
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFOYES;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOMULTIRESSTORE:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strCUSTOMINFOWORSTPREVAL;
                                break;
                            case ANSURSTATICVARIABLES.strCUSTOMINFOINSVOLTAGE:
                                _chtCustomInformation[_chtCustomInformation.GetKeyName(i)] = ANSURSTATICVARIABLES.strInsVoltage500;
                                break;
                        }
                    }

                    // Each header row is "KEY=value", for example "HALTONFAIL=NO".
                    chtAnsurEstimator.Add(_chtCustomInformation.GetKeyName(i).ToString(), _chtCustomInformation.GetKeyName(i).ToString() + ANSURSTATICVARIABLES.strEqualSign + _chtCustomInformation[i].ToString());
                }
                // The close markers are written as "<\HEADER>" and, later, "<\BODY>", with a
                // backslash rather than a slash.
                chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringHeaderClose, "<\\HEADER>");

                chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringBodyOpen, "<BODY>");

                // _strStandard is overwritten from the header only after all test elements are
                // built. GetMAPcmd therefore used whatever value the Standard property held during
                // parsing.
                _strStandard = (string)_chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFOSTANDARD];

                // The two standards checked here get LOADAAMI and GFI5 prompts. The six in the
                // next block get LOAD601 and GFI10. A standard in neither list, such as the
                // default "9", gets neither pair.
                if (_strStandard == ANSURSTATICVARIABLES.strStandard1psch || _strStandard == ANSURSTATICVARIABLES.strStandard2psch)
                {
                    // Six prompt rows under fixed keys, LOADAAMI and GFI5, each as opening tag,
                    // "I,-" and closing tag; they come before every body row.
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringALOAD, strTestTag + ANSURSTATICVARIABLES.strALOAD + strTagEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringALOADV, strExptVal);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringALOADC, strEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringAGFI, strTestTag + ANSURSTATICVARIABLES.strAGFI + strTagEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringAGFIV, strExptVal);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringAGFIC, strEnd);
                }

                if (_strStandard == ANSURSTATICVARIABLES.strStandard3psch || _strStandard == ANSURSTATICVARIABLES.strStandard4psch ||
                    _strStandard == ANSURSTATICVARIABLES.strStandard5psch || _strStandard == ANSURSTATICVARIABLES.strStandard6psch ||
                    _strStandard == ANSURSTATICVARIABLES.strStandard7psch || _strStandard == ANSURSTATICVARIABLES.strStandard8psch)
                {
                    // The other six standards get LOAD601 and GFI10 prompts in the same six-row
                    // form.
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringBIEC, strTestTag + ANSURSTATICVARIABLES.strTesteobjectidLOAD + strTagEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringBIEC_VALUE, strExptVal);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringEIEC, strEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringBGFIEC, strTestTag + ANSURSTATICVARIABLES.strGFI10 + strTagEnd);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringGFIEC_VALUE, strExptVal);
                    chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringEGFIEC, strEnd);
                }

                // This is recorded before AddTagsAtTheEnd runs, because that call always adds nine
                // rows and would make the count non-zero.
                if (_chtTestInformation.Count == 0)
                {
                    // Exposed as IsElementBodyNotExists; true when no element produced rows, even
                    // though the body still receives the closing block.
                    _boolElementBodyNotExists = true;
                }

                // The closing power-off prompts are appended before optimization so that
                // ArrangeTestElements can group them with the other power-off prompts.
                AddTagsAtTheEnd();

                // With optimization on, rows come from the regrouped table, which has its own
                // keys. Otherwise the raw rows are copied with their counter keys.
                if (_boolIsTestOptimization)
                {
                    // Returns a new table keyed from "1", with prompts grouped by power state and
                    // repeated enclosure messages removed.
                    chtTestOptimized = ArrangeTestElements(_chtTestInformation);

                    for (int i = 0; i < chtTestOptimized.Count; i++)
                    {
                        chtAnsurEstimator.Add(chtTestOptimized.GetKeyName(i).ToString(), chtTestOptimized[i].ToString());
                    }
                }
                else
                {
                    for (int i = 0; i < _chtTestInformation.Count; i++)
                    {
                        // For a job order whose Setup comes before its TestElement nodes, the
                        // template's rows come first, because the nested read filled the table
                        // before the job order's own elements.
                        chtAnsurEstimator.Add(_chtTestInformation.GetKeyName(i).ToString(), _chtTestInformation[i].ToString());
                    }
                }

                // Body close marker, keyed "BCLOSE" with the value "<\BODY>".
                chtAnsurEstimator.Add(ANSURSTATICVARIABLES.stringBodyClose, "<\\BODY>");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes the reader when an exception left it open.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
            // Null only for the nested template pass of a job order.
            return chtAnsurEstimator;
        }


        /// <summary>
        /// This method is used to remove the multiple enclosure messages for non Optimization test case
        /// because this affects for throwing error while doing Simulation and even while displaying wfl in oaanalyzer. 
        /// </summary>
       private CustomHashTable RemoveMultipleEncloureTagForNonOptimiseTest(CustomHashTable chtRawTemplate)
       {
           int counter = 1;
           int iCount = 1;
           List<string> list = new List<string>();
           CustomHashTable chtTemparray = new CustomHashTable();

           for (int i = 0; i < chtRawTemplate.Count; i++)
           {
               list.Add(chtRawTemplate[i].ToString());
           }
           for (int i = 0; i < list.Count; i++)
           {
               // The first ENCL-MSGE and its rows are kept. Each later ENCL-MSGE is dropped with
               // its next two rows (value and close).
               if (list[i] == ANSURSTATICVARIABLES.strENCL_MSGE)
               {
                   counter++;
                   if (counter > 2)
                   {
                       i = i + 2;
                   }
                   else if (counter == 2)
                   {
                       chtTemparray.Add((iCount).ToString(), list[i]);
                       iCount ++;
                   }
               }
               else
               {
                   chtTemparray.Add((iCount).ToString(), list[i]);
                   iCount++;
               }
           }
           return chtTemparray;
       }
        #endregion
        #region Arrange Test Elements

        /// <summary>
        /// Method is used to group the test element events according to the Test options chosed in the tempalte for Optimization Test Case.
        /// </summary>
        private CustomHashTable ArrangeTestElements(CustomHashTable chtRawTemplate)
        {
            // Rows are sorted into a main list and four groups by the prompt rows that begin each
            // block; a row that begins no block joins whichever group the last prompt selected.
            CustomHashTable chtMainRows = new CustomHashTable();
            CustomHashTable chtPowerOnRows = new CustomHashTable();
            CustomHashTable chtPowerOffRows = new CustomHashTable();
            CustomHashTable chtReversePolRows = new CustomHashTable();
            CustomHashTable chtSecondPowerRows = new CustomHashTable();
            CustomHashTable chtMergedRows = new CustomHashTable();
            // Remembers each prompt row already seen by its text, so a later identical prompt is
            // recognised as a repeat.
            Dictionary<string, string> chtTemparray = new Dictionary<string, string>();
            CustomHashTable chtTemparray1 = new CustomHashTable();
            bool boolInPowerOn = false;
            bool boolInPowerOff = false;
            bool boolInReversePol = false;
            bool boolInSecondPower = false;

            bool boolSkipRepeatPowerOff = false;
            bool boolSkipRepeatPowerOn = false;

            bool boolSkipRepeatSecondPower = false;

            bool boolSkipRepeatReversePol = false;

            string sKey = string.Empty;

            try
            {
                for (int i = 0; i < chtRawTemplate.Count; i++)
                {
                    // sKey is the row's text, not its key.
                    sKey = chtRawTemplate[i].ToString();

                    #region ---------------
                    // Tests that need no power change reset all groups, so their rows stay in the
                    // main list in order.
                    if (sKey.Contains("VOLTSLN") || sKey.Contains("VOLTSNE") || sKey.Contains("VOLTSLE") || sKey.Contains("PERE")
                        || sKey.Contains("ZERO-MSGE") || sKey.Contains("ZERO-M") || sKey.Contains("PE-MSGE") || sKey.Contains("INSM-PE")
                        || sKey.Contains("INSAP-PE") || sKey.Contains("INSM-AP") || sKey.Contains("INSM-NE") || sKey.Contains("INS-APNE")
                        || sKey.Contains("SPAT") || sKey.Contains("LSAF"))
                    {
                        // Example: "<TEST=PERE>" contains "PERE", so a PE test and its rows go
                        // back to the main list even after a power-on prompt.
                        boolInPowerOn = false;
                        boolInPowerOff = false;
                        boolInReversePol = false;
                        boolInSecondPower = false;
                    }
                    #endregion  --------------

                    #region ---------
                    else if (sKey.Contains("PWR-ON1-MSGE")) //  --------EC1C1C2C
                    {
                        // The first power-on prompt is kept. A repeat is skipped together with its
                        // partner prompt, six rows in all.
                        if (!(chtTemparray.ContainsKey(sKey)))
                        {
                            // The first PWR-ON1-MSGE row is recorded and kept with its group.
                            chtTemparray.Add(sKey, sKey);
                        }

                        else
                        {
                            boolSkipRepeatPowerOn = true;
                        }

                        // The rows that follow, the partner prompt and the measurement rows, join
                        // the power-on group until another prompt or a main-list code changes the
                        // state.
                        boolInPowerOn = true;
                        boolInPowerOff = false;
                        boolInReversePol = false;
                        boolInSecondPower = false;
                    }
                    #endregion --------

                    #region ---------
                    else if (sKey.Contains("PWR-OFF1H-MSGE")) //  -------EC1OFF1C2OFF2
                    {
                        if (!(chtTemparray.ContainsKey(sKey)))
                        {
                            chtTemparray.Add(sKey, sKey);
                        }
                        else
                        {
                            boolSkipRepeatPowerOff = true;
                        }
                        boolInPowerOn = false;
                        boolInPowerOff = true;
                        boolInReversePol = false;
                        boolInSecondPower = false;
                    }
                    #endregion ---------

                    #region -----------------
                    else if (sKey.Contains("REVPOLNOW")) //  --------- EC1C2C1REVPOL EC2C3C2REVPOL 
                    {
                        if (!(chtTemparray.ContainsKey(sKey)))
                        {
                            chtTemparray.Add(sKey, sKey);
                        }
                        else
                        {
                            boolSkipRepeatReversePol = true;
                        }
                        boolInPowerOn = false;
                        boolInPowerOff = false;
                        boolInReversePol = true;
                        boolInSecondPower = false;
                    }
                    #endregion ------------

                    #region -------
                    else if (sKey.Contains("PWR-ON2-MSGE") || sKey.Contains("PWR-OFF2H-MSGE")) // ------ APF APC APS  REVPOL EC1C2C1PENA EC2C3C2PENA  
                    {
                        // PWR-ON2-MSGE and PWR-OFF2H-MSGE share the second-power group. Because
                        // AddTagsAtTheEnd writes PWR-OFF2H-MSGE, the closing block lands in this
                        // group, which is output last.
                        if (!(chtTemparray.ContainsKey(sKey)))
                        {
                            chtTemparray.Add(sKey, sKey);
                        }
                        else
                        {
                            boolSkipRepeatSecondPower = true;
                        }
                        boolInPowerOn = false;
                        boolInPowerOff = false;
                        boolInReversePol = false;
                        boolInSecondPower = true;
                    }
                    #endregion -------

                    #region -------
                    else if (sKey.Contains("USERMSG") || sKey.Contains("CHECKPF") || sKey.Contains("CHECKPFNA"))
                    {
                        // A user message is three rows, so i + 3 is the next element's opening
                        // row. The message joins that element's group.
                        if (chtRawTemplate[i + 3].ToString().Contains("PWR-ON1-MSGE"))
                        {
                            boolInPowerOn = true;
                            boolInPowerOff = false;
                            boolInReversePol = false;
                            boolInSecondPower = false;
                        }
                        else if (chtRawTemplate[i + 3].ToString().Contains("PWR-OFF1H-MSGE"))
                        {
                            boolInPowerOn = false;
                            boolInPowerOff = true;
                            boolInReversePol = false;
                            boolInSecondPower = false;
                        }
                        else if (chtRawTemplate[i + 3].ToString().Contains("REVPOLNOW"))
                        {
                            boolInPowerOn = false;
                            boolInPowerOff = false;
                            boolInReversePol = true;
                            boolInSecondPower = false;
                        }
                        else if (chtRawTemplate[i + 3].ToString().Contains("PWR-ON2-MSGE") || chtRawTemplate[i + 3].ToString().Contains("PWR-OFF2H-MSGE"))
                        {
                            boolInPowerOn = false;
                            boolInPowerOff = false;
                            boolInReversePol = false;
                            boolInSecondPower = true;
                        }
                    }
                    #endregion

                    // Each row goes to the group its flags select; with no flag set it goes to the
                    // main list.
                    if (boolInPowerOn == true)
                    {
                        if (boolSkipRepeatPowerOn == false)
                        {
                            // Rows keep their raw keys inside the group tables; the merge below
                            // renumbers them.
                            chtPowerOnRows.Add(chtRawTemplate.GetKeyName(i).ToString(), chtRawTemplate[i].ToString());
                        }
                        else
                        {
                            // Five more rows are skipped after this one, covering the repeated
                            // pair of three-row prompts.
                            i = i + 5;
                            boolSkipRepeatPowerOn = false;
                        }
                    }

                    else if (boolInPowerOff == true)
                    {
                        if (boolSkipRepeatPowerOff == false)
                        {
                            chtPowerOffRows.Add(chtRawTemplate.GetKeyName(i).ToString(), chtRawTemplate[i].ToString());
                        }
                        else
                        {
                            boolSkipRepeatPowerOff = false;
                            // The same six-row skip, for a repeated power-off pair.
                            i = i + 5;
                        }
                    }

                    else if (boolInReversePol == true)
                    {
                        if (boolSkipRepeatReversePol == false)
                        {
                            chtReversePolRows.Add(chtRawTemplate.GetKeyName(i).ToString(), chtRawTemplate[i].ToString());
                        }
                        else
                        {
                            // The reverse-polarity prompt is a single three-row element, so two
                            // more rows are skipped.
                            i = i + 2;
                            boolSkipRepeatReversePol = false;
                        }

                    }

                    else if (boolInSecondPower == true)
                    {
                        if (boolSkipRepeatSecondPower == false)
                        {
                            chtSecondPowerRows.Add(chtRawTemplate.GetKeyName(i).ToString(), chtRawTemplate[i].ToString());
                        }
                        else
                        {
                            boolSkipRepeatSecondPower = false;
                            // The same six-row skip, for a repeated second-power pair.
                            i = i + 5;
                        }
                    }
                    else
                    {
                        chtMainRows.Add(chtRawTemplate.GetKeyName(i).ToString(), chtRawTemplate[i].ToString());
                    }

                }

                // Output order is the main list, then the power-on, power-off, reverse-polarity
                // and second-power groups. Keys are renumbered from 0.
                int sortKey = 0;

                // Main rows take keys from 0, and sortKey then continues through each group in
                // turn.
                for (int i = 0; i < chtMainRows.Count; i++)
                {
                    chtMergedRows.Add(i.ToString(), chtMainRows[i].ToString());
                    sortKey = i;
                }

                if (chtPowerOnRows != null)
                {
                    for (int i = 0; i < chtPowerOnRows.Count; i++)
                    {
                        sortKey++;
                        chtMergedRows.Add((sortKey).ToString(), chtPowerOnRows[i].ToString());
                    }
                }

                if (chtPowerOffRows != null)
                {
                    for (int i = 0; i < chtPowerOffRows.Count; i++)
                    {
                        sortKey++;
                        chtMergedRows.Add((sortKey).ToString(), chtPowerOffRows[i].ToString());
                    }
                }
                if (chtReversePolRows != null)
                {
                    for (int i = 0; i < chtReversePolRows.Count; i++)
                    {
                        sortKey++;
                        chtMergedRows.Add((sortKey).ToString(), chtReversePolRows[i].ToString());
                    }
                }
                if (chtSecondPowerRows != null)
                {
                    for (int i = 0; i < chtSecondPowerRows.Count; i++)
                    {
                        sortKey++;
                        chtMergedRows.Add((sortKey).ToString(), chtSecondPowerRows[i].ToString());
                    }
                }

                // iCounter starts at 1, so the first ENCL-MSGE makes it 2 and is kept; from the
                // second on, the row and the two after it are skipped. Keys restart at 1 in
                // chtTemparray1.
                int iCounter = 1;
                int xCount = 1;
                List<string> list = new List<string>();
                for (int i = 0; i < chtMergedRows.Count; i++)
                {
                    list.Add(chtMergedRows[i].ToString());
                }
                // The duplicate ENCL-MSGE removal is repeated on the regrouped list, with the same
                // three-row rule.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == ANSURSTATICVARIABLES.strENCL_MSGE)
                    {
                        iCounter++;
                        if (iCounter > 2)
                        {
                            i = i + 2;
                        }
                        else if (iCounter == 2)
                        {
                            chtTemparray1.Add((xCount).ToString(), list[i]);
                            xCount++;
                        }
                    }
                    else
                    {
                        chtTemparray1.Add((xCount).ToString(), list[i]);
                        xCount++;
                    }
                }
            }

            catch (Exception)
            {
            }

            // Example: two "1010" elements, each with a power-on pair and an enclosure message,
            // come out as one power-on pair, one enclosure message and both tests' rows, all in
            // the power-on group.
            return chtTemparray1;
        }

        #endregion
        #region Add extra test Element EndScript
        /// <summary>
        /// This method is used to add tags to the hash table rom standard file end script. 
        /// </summary>
        private void AddTagsAtTheEnd()
        {
            // Nine rows are appended on every read, whether or not any element produced rows.
            string strExpValue = ANSURSTATICVARIABLES.strESA615UserMessageTestExpValue;

            // Every body ends with two power-off prompts and a final power-off message.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOffTestcode2h + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

            // PWR-OFF2T-MSGE and PWR-OFF-MSGE match no grouping text, so on the optimized path
            // they follow PWR-OFF2H-MSGE into the second-power group.
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615PowerOffTestcode2t + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);

            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentStartingTag + ANSURSTATICVARIABLES.strESA615UserMsgTestcodePowerOffType + ">");
            _chtTestInformation.Add((++_intElementCounter).ToString(), strExpValue);
            _chtTestInformation.Add((++_intElementCounter).ToString(), ANSURSTATICVARIABLES.strXMLTestElenmentEndingTag);
        }
        #endregion

        #region Read DUT tags

        /// <summary>
        /// This method reads required tags from DUT node.(only in *.jo)
        /// </summary>
        private void ReadDUT(XmlReader xmlReader)
        {
            try
            {
                // Reads forward from the DUT start node until a node named DUT, normally its end.
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "Item":
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    // Items are matched by attribute value. Both "Serial No" and
                                    // "Serial Number" fill DUTSN.
                                    switch (xmlReader.Value)
                                    {
                                        case "Serial No":
                                        case "Serial Number":
                                            // ReadString returns the Item element's text; a later
                                            // Item with the same attribute value overwrites the
                                            // earlier one.
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTSN] = xmlReader.ReadString();
                                            break;

                                        case "Manufacturer":
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTMANF] = xmlReader.ReadString();
                                            break;

                                        case "Location":
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTLOC] = xmlReader.ReadString();
                                            break;

                                        case "Appliance code":
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTEQUIPNUM] = xmlReader.ReadString();
                                            break;
                                        case "Model":
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTMODEL] = xmlReader.ReadString();
                                            break;
                                        case "Other":
                                            _chtCustomInformation[ANSURSTATICVARIABLES.strCUSTOMINFODUTOTHERTag] = xmlReader.ReadString();
                                            break;
                                    }
                                }
                                break;
                        }
                    }

                    // Reading stops at the DUT start or end node.
                    if (xmlReader.Name == "DUT")
                    {
                        break;
                    }
                }
            }
            catch { }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting this before ReadFile gives the directory used when the Template value has no
        /// backslash; after a job-order read it holds the template's directory.
        /// </summary>
        internal string JOTemplateFilePath
        {
            get
            {
                return _strTemplateFilePath;
            }
            set
            {
                _strTemplateFilePath = value;
            }
        }

        /// <summary>
        /// Gets and sets whether there is any warning message
        /// </summary>
        internal bool IsWarning
        {
            get
            {
                return _boolDisplayWarningMsg;
            }
            set
            {
                _boolDisplayWarningMsg = value;
            }
        }

        /// <summary>
        /// Gets and sets whether there is any not valid summary report message
        /// </summary>
        internal bool IsValidNotTest
        {
            // True after any strPlugInNameESA615 element with TestID "600", "700" or "500";
            // reading never clears it.
            get
            {
                return _boolDisplayNotValidTestMsg;
            }
            set
            {
                _boolDisplayNotValidTestMsg = value;
            }
        }

        /// <summary>
        /// True when a job order's template was found and read.
        /// </summary>
        internal bool IsJOTemplateExists
        {
            get
            {
                return _boolIsJobOrderTemplateExists;
            }
            set
            {
                _boolIsJobOrderTemplateExists = value;
            }
        }

        internal bool IsAPCommaDiscard
        {
            get
            {
                return _boolIsCommaInAP;
            }
            set
            {
                _boolIsCommaInAP = value;
            }
        }

        /// <summary>
        /// True once any AppliedParts value "2" was read; the code for that element was still built
        /// with OPEN.
        /// </summary>
        internal bool IsBothUApSelected
        {
            get
            {
                return _boolIsBothUApSelected;
            }
            set
            {
                _boolIsBothUApSelected = value;
            }
        }

        /// <summary>
        /// True when the latest ReadFile found no element rows; reading never sets it back to
        /// false.
        /// </summary>
        internal bool IsElementBodyNotExists
        {
            get
            {
                return _boolElementBodyNotExists;
            }
            set
            {
                _boolElementBodyNotExists = value;
            }
        }
        /// <summary>
        /// Reports the number of Standard elements in the most recent ExpectedResult.
        /// </summary>
        internal int StandardCount
        {
            get
            {
                return _intStandardCount;
            }
            set
            {
                _intStandardCount = value;
            }
        }
        /// <summary>
        /// Get and Set the standard to estimate
        /// </summary>
        public string Standard
        {
            // Setting this before ReadFile makes LMAP or LISO codes follow that standard and
            // supplies the STANDARD header at the first Standard node; ReadFile replaces it with
            // the header value at the end.
            get
            {
                return _strStandard;
            }
            set
            {
                _strStandard = value;
            }
        }

        /// <summary>
        /// Get and Set the optimization status to true
        /// </summary>
        public bool IsTestOptimization
        {
            // Setting it true before ReadFile has the same effect as an Opt="true" attribute,
            // since reading cannot turn it off.
            get
            {
                return _boolIsTestOptimization;
            }
            set
            {
                _boolIsTestOptimization = value;
            }
        }

        #endregion

        #region Dispose

        void IDisposable.Dispose()
        {
            // Dispose of the managed and unmanaged resources
            // used by the current instance of the ReaderXMLData class.
            Dispose(true);

            // This object will be cleaned up by the dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool boolDisposing)
        {
            // The tables are disposed only once. Later calls only set the flag again.
            if (!_boolDispose)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (boolDisposing)
                {
                    if (_chtCustomInformation != null)
                    {
                        ((IDisposable)_chtCustomInformation).Dispose();
                    }
                    if (_chtTestInformation != null)
                    {
                        ((IDisposable)_chtTestInformation).Dispose();
                    }

                    _chtCustomInformation = null;
                    _chtTestInformation = null;
                }
            }

            _boolDispose = true;
        }

        #endregion
    }
    /// <summary>
    /// These are constants for test ids, test codes, XML tag names, header keys and messages. Test
    /// ids compared as strings are listed separately from the integer ids.
    /// </summary>
    internal class ANSURSTATICVARIABLES
    {
        #region Exception Messages

        /// <summary>
        /// Texts thrown by CreateTestElement, ParseModuleSetupData, ParseModuleSetupGroupData and
        /// ReadSteps.
        /// </summary>
        public const string strAutosequenceCannotacceptTests = "27170::ESA615 cannot accept following test elements without Applied Part Setup. Please configure and try once again.\n\n1. Patient Leakage Current test\n2. Patient Auxiliary Current test\n3. Mains On Applied Parts test\n4. Alternative Applied Part Leakage test\n5. Direct Applied Part Leakage test";
        public const string strAppliedParatError = "27155::Applied Part group contains more than 10 leads to tie. Reduce to 10 or lesser and try again.";
        public const string strAppliedPartSameNameError = "27156::Two Applied Parts cannot have same Applied Part Name (A.P.Name). Use different Applied Part Name (A.P Name) and try again.";
        public const string strFirstElementErrorMessage = "27152::The first test element in the template (or Test Sequence) should be always ESA615 Autosequence. Rearrange the test elements under Autosequence and try again.";
        public const string AutosequenceMsgChecklist = "27169::ESA615 cannot accept Checklist with multiple rows. Please separate them into multiple Checklist test elements and try again.";

        #endregion

        #region PlugIn names and test ids
        /// <summary>
        /// Plug-in names compared exactly with the PlugIn Name attribute, except that GetTestIDName
        /// tests the AVPI name with Contains.
        /// </summary>
        public const string strPlugInNameESA615 = "ESA615";
        public const string strPlusInNameAVPI = "AVPI";

        /// <summary>
        /// TestID values compared as text. "500" appears twice: once as a limit id for
        /// strPlugInNameESA615 and once as the AVPI user message.
        /// </summary>
        public const string strAutosequenceTestId = "100";
        public const string strAVPITestIDManualThermometerTest = "200";
        public const string strXMLPlugInDataTestIdForStoreTest = "300";
        public const string strLimitUserMsgTestId = "500";
        public const string strAVPITestIDUserMessageTest = "500";
        public const string strLimitCheckTestIdAutoSquence = "600";
        public const string strLimitUserMsgPowerReferenceTestIdAutoSquence = "700";
        public const string strInsulationResistanceTestId = "800";
        public const string strTestIDMAPTest = "1200";
        public const string strLimitUserMsgTestIDAutoSquence = "1900";
        #endregion

        #region Estimator Cases

        /// <summary>
        /// Integer ids compared after Convert.ToInt32 of the TestID text, in the switches of
        /// CreateTestElement and GetTestIDName.
        /// </summary>
        public const int intTestID_Voltage_SN_E = 210;
        public const int intTestID_Voltage_AN_E = 220;
        public const int intTestID_Voltage_AS_E = 230;
        public const int intTestIdProtective = 300;
        public const int intTestIDRiso = 400;
        public const int intTestID_Iso_MSPE = 810;
        public const int intTestID_Iso_APPE = 820;
        public const int intTestID_Iso_MSAP = 830;
        public const int intTestID_Iso_MSNA = 840;
        public const int intTestID_Iso_APNA = 850;
        public const int intTestIDLoad = 910;
        public const int intLEAKENCPNNO = 920;
        public const int intLEAKENCPRO = 930;
        public const int intLEAKENCPRNO = 940;
        public const int intTestID_normalPolLNCA = 1010;
        public const int intLPAPNMeasurenOnPatient = 1020;
        public const int intLPAPNMeasurenOnPatientPEOffstate = 1030;
        public const int intLPAPMeasurenOnPatientPEOnstate = 1040;
        public const int intLPAPMsrPatientLeaCuncturalPRNOtype = 1050;
        public const int intLPAPMsrPatientLeaCuncturalOffstate = 1060;
        public const int intTestID_normalPolLPECA = 1110;
        public const int intTestID_patientAuxLeakage = 1120;
        public const int intTestID_patientAuxPEOffState = 1130;
        public const int intLEAKPATPRECNC = 1140;
        public const int intLEAKPATPRNO = 1150;
        public const int intLEAKPATPRENNC = 1160;
        public const int intEquipmentCurrentTEST1210 = 1210;
        public const int intInsulationPACTest = 1220;
        public const int intTestID_LAUX = 1300;
        public const int intTestID_normalPolLPACA = 1310;
        public const int intLAUXPNCNO = 1320;
        public const int intLAUXPNEONC = 1330;
        public const int intLAUXPRECNC = 1340;
        public const int intLAUXPRNO = 1350;
        public const int intLEAKAUXOFFSTATE = 1360;
        public const int intTestIDSPAT = 1410;
        public const int intTLSAFMsr = 1510;
        public const int intTLSAFMsrA1 = 1520;
        public const int intTestID_DPNECNC = 1610;
        public const int intDPEONC = 1620;
        public const int intDPRECNC = 1630;
        public const int intDPEONC_8 = 1640;
        public const int intTestIDDirLeak = 1710;
        public const int intDIRTLPEONC = 1720;
        public const int intDIRTLPRECNC = 1730;
        public const int intDIRTLPEOFFstate = 1740;
        public const int intTestID_MapTest_normalPolQuestion = 1810;
        public const int intDMAPPRECNC = 1820;
        /// <summary>
        /// Reachable only through GetTestIDName's 5000 shift of AVPI ids.
        /// </summary>
        public const int intPerformanceCheckTestID = 5200;
        public const int intUserMsgTest = 5500;

        /// <summary>
        /// Number of PE tests written when multi-PE is on.
        /// </summary>
        public const int intiPECount = 7;
        #endregion

        #region Test codes
        /// <summary>
        /// Fixed test codes. ArrangeTestElements matches several of these texts with Contains, so
        /// changing one can move its rows between groups.
        /// </summary>
        public const string strESA615TestcodeVoltsSNTypeE = "VOLTSLN";
        public const string strESA615TestcodeVoltsANTypeE = "VOLTSNE";
        public const string strESA615TestcodeVoltsASTypeE = "VOLTSLE";
        public const string strESA615TestcodePERE = "PERE";
        public const string strESA615TestcodeEQUIP = "EQUIP";
        public const string strESA615TestcodeInsulationMSPE = "INSM-PE";
        public const string strESA615TestcodeInsulationAPPE = "INSAP-PE";
        public const string strESA615TestcodeInsulationMSAP = "INSM-AP";
        public const string strESA615TestcodeInsulationMSNA = "INSM-NE";
        public const string strESA615TestcodeInsulationAPNA = "INS-APNE";
        /// <summary>
        /// Prefixes ending in "-" that GetTestIDName completes with mode, measurement type and
        /// state segment.
        /// </summary>
        public const string strESA615TestcodeLE = "LE-";
        public const string strESA615TestcodeLENC = "LENC-";
        public const string strESA615TestcodeLPAT = "LPAT-";
        public const string strESA615TestcodeLAUX = "LAUX-";
        public const string strESA615TestcodeDIRLCode = "DIRL-";
        public const string strESA615TestcodeDMAP = "DMAP-";
        public const string strESA615TestcodeSPAT = "SPAT-";
        public const string strESA615TestcodeLSAF = "LSAF-";
        public const string strESA615TestcodeDIFFPNECNC = "DIFF-PNECNC";
        public const string strESA615TestcodeDIFFPEONC = "DIFF-PNEONC";
        public const string strESA615TestcodeDIFFPRECNC = "DIFF-PRECNC";
        public const string strESA615TestcodeDIFFPREONC = "DIFF-PREONC";
        public const string strESA615TestcodeUserMassage = "USERMSG";
        public const string strESA615TestcodeCheck = "CHECK";
        public const string strESA615TesteobjectidLMAP = "LMAP-";
        public const string strESA615TesteobjectidLISO = "LISO-";

        /// <summary>
        /// State segments placed last in leakage codes, for example "PNECNC" in
        /// "LPAT-OPEN-ACDC-PNECNC".
        /// </summary>
        public const string strPNNC = "PNNC";
        public const string strPNNO = "PNNO";
        public const string strPNECNC = "PNECNC";
        public const string strPNECNO = "PNECNO";
        public const string strPNEONC = "PNEONC";
        public const string strPRNC = "PRNC";
        public const string strPRNO = "PRNO";
        public const string strPRECNC = "PRECNC";
        public const string strPRECNO = "PRECNO";
        public const string strPREONC = "PREONC";
        public const string strECNC = "ECNC";
        public const string strAEC = "-AEC";
        public const string strAEO = "-AEO";

        /// <summary>
        /// Polarity suffixes appended to LMAP and LISO codes.
        /// </summary>
        public const string strNORMALMAP = "MAPN";
        public const string strREVERSEMAP = "MAPR";

        /// <summary>
        /// Prompt codes. ArrangeTestElements finds group starts by these texts inside the opening
        /// rows.
        /// </summary>
        public const string strCUSTOMINFOENCLOSURE_MSG = "ENCL-MSGE";
        public const string strESA615RevPolNowTesetcode = "REVPOLNOW";
        public const string strESA615PowerOffTestcodeCheckList = "PWR-OFF1H-MSGE";
        public const string strESA615PowerOffTestcodePower = "PWR-OFF1T-MSGE";
        public const string strESA615PowerOnTestcodeCheckList = "PWR-ON1-MSGE";
        public const string strESA615PowerOnTestcodePower = "PWR-ON1H-MSGE";
        public const string strESA615PowerOn2TestcodeCheckList = "PWR-ON2-MSGE";
        public const string strESA615PowerOn2TestcodePower = "PWR-ON2H-MSGE";
        public const string strESA615UserMsgShortTestcode = "ZERO-MSGE";
        public const string strPLUGIN_CODE_ZERO_M = "ZERO-M";
        public const string strESA615UserMsgPETestcode = "PE-MSGE";
        public const string strCUSTOMINFOPERE = "PERE";
        public const string strESA615PowerOffTestcode2h = "PWR-OFF2H-MSGE";
        public const string strESA615PowerOffTestcode2t = "PWR-OFF2T-MSGE";
        public const string strESA615UserMsgTestcodePowerOffType = "PWR-OFF-MSGE";
        #endregion

        #region Expected Result

        /// <summary>
        /// "I,-" is the expected value of every prompt; "2,-" is used only for ZERO-M.
        /// </summary>
        public const string strESA615UserMessageTestExpValue = "I,-";
        public const string strESA615PECalExpValue = "2,-";
        #endregion

        #region Test element tags
        /// <summary>
        /// In C# "&lt;\\TEST&gt;" is the text &lt;\TEST&gt;; body rows close with a backslash, not
        /// a slash.
        /// </summary>
        public const string strXMLTestElenmentStartingTag = "<TEST=";
        public const string strXMLTestElenmentEndingTag = "<\\TEST>";
        public const string strXMLTestElenmentStartingTagend = ">";
        public const string strXMLTestElenmentEndingTagend = ">";
        public const string strXMLTestTag = "<TEST=";
        public const string strXMLEndtag = "<\\TEST>";
        /// <summary>
        /// Combined with strCUSTOMINFOAP, "=" and "&gt;" to build "&lt;TEST=code&gt;",
        /// "&lt;TESTAP=code&gt;", "&lt;\TEST&gt;" and "&lt;\TESTAP&gt;".
        /// </summary>
        public const string strCUSTOMINFOTest = "<TEST";
        public const string strCUSTOMINFOEndTest = "<\\TEST";
        public const string strCUSTOMINFOAP = "AP";
        public const string strEqualSign = "=";
        /// <summary>
        /// Must equal strXMLTestElenmentStartingTag + strCUSTOMINFOENCLOSURE_MSG + "&gt;", because
        /// the duplicate removal compares whole rows with it.
        /// </summary>
        public const string strENCL_MSGE = "<TEST=ENCL-MSGE>";
        #endregion

        #region Standards
        /// <summary>
        /// Compared with _strStandard: the first two select LISO codes and the LOADAAMI and GFI5
        /// prompts, the other six select LMAP codes and the LOAD601 and GFI10 prompts.
        /// </summary>
        public const string strStandard1psch = "AAMI/ANSI ES-1:1993";
        public const string strStandard2psch = "NFPA99";
        public const string strStandard3psch = "IEC60601-1-2nd Ed";
        public const string strStandard4psch = "IEC60601-1-3rd Ed";
        public const string strStandard5psch = "AS/NZS 3551";
        public const string strStandard6psch = "IEC62353-Alternative";
        public const string strStandard7psch = "IEC62353-Direct";
        public const string strStandard8psch = "IEC62353-Differential";
        #endregion

        #region variables used to initialize constant values

        /// <summary>
        /// Fixed output keys for the header and body marker rows.
        /// </summary>
        public const string stringStartingH = "HSTART";
        public const string stringHeaderClose = "HCLOSE";
        public const string stringBodyOpen = "BSTART";
        public const string stringBodyClose = "BCLOSE";

        /// <summary>
        /// Output keys and codes for the standard-specific prompts; the B and E keys hold opening
        /// and closing rows.
        /// </summary>
        public const string stringALOAD = "BLOADAAMI";
        public const string stringALOADV = "LOADAAMI_VALUE";
        public const string stringALOADC = "ELOADAAMI";
        public const string stringAGFI = "BGFI5";
        public const string stringAGFIV = "GFI5_VALUE";
        public const string stringAGFIC = "EGFI5";
        public const string strALOAD = "LOADAAMI";
        public const string strAGFI = "GFI5";

        public const string stringBIEC = "BLOADIEC";
        public const string stringBIEC_VALUE = "BLOADIEC_VALUE";
        public const string stringEIEC = "ELOADIEC";
        public const string stringBGFIEC = "BGFI10";
        public const string stringGFIEC_VALUE = "GFI10_VALUE";
        public const string stringEGFIEC = "EGFI10";
        public const string strTesteobjectidLOAD = "LOAD601";
        public const string strGFI10 = "GFI10";
        #endregion

        #region Custom information
        /// <summary>
        /// Header keys; these texts match the names in the constructor's key lists, so a change has
        /// to be made in both places.
        /// </summary>
        public const string strCUSTOMINFONAME = "NAME";
        public const string strCUSTOMINFOSTANDARD = "STANDARD";
        public const string strCustominfoClassification = "CLASSIFICATION";
        public const string strCUSTOMINFOAPNAME = "APNAME";
        public const string strCUSTOMINFONUMAP = "NUMAP";
        public const string strCUSTOMINFOAPTYPE = "APTYPE";
        public const string strCUSTOMINFOPAUSEAFTERON = "PAUSEAFTERON";
        public const string strCUSTOMINFOPAUSEBEFOREOFF = "PAUSEBEFOREOFF";
        public const string strCUSTOMINFOPONDELAY = "PONDELAY";
        public const string strCUSTOMINFOPOFFDELAY = "POFFDELAY";
        public const string strCUSTOMINFOHALTONFAIL = "HALTONFAIL";
        public const string strCUSTOMINFOTMULTIPETEST = "MULTIPETEST";
        public const string strCUSTOMINFOINCLUDETIMETESTIDtagname = "INCLUDETIME";
        public const string strCUSTOMINFOMULTIRESSTORE = "MULTIRESSTORE";
        public const string strCUSTOMINFOJobOrderPath = "JOBORDERPATH";
        public const string strCUSTOMINFOINSVOLTAGE = "INSVOLTAGE";
        public const string strCUSTOMINFODUTEQUIPNUM = "DUTEQUIPNUM";
        public const string strCUSTOMINFODUTSN = "DUTSN";
        public const string strCUSTOMINFODUTMANF = "DUTMANF";
        public const string strCUSTOMINFODUTMODEL = "DUTMODEL";
        public const string strCUSTOMINFODUTLOC = "DUTLOC";
        public const string strCUSTOMINFODUTOTHERTag = "OTHER";

        /// <summary>
        /// Header values written for flags and multi-result storage.
        /// </summary>
        public const string strCUSTOMINFOYES = "YES";
        public const string strCUSTOMINFONO = "NO";
        public const string strCUSTOMINFOALL = "ALL";
        public const string strCUSTOMINFOWORSTPREVAL = "WORST/LAST";
        public const string strCUSTOMINFOI = "I";

        /// <summary>
        /// Defaults applied to empty header values. The four-comma lists give five empty
        /// applied-part fields.
        /// </summary>
        public const string strstringdefaultStandard = "9";
        public const string strstringdefaultApType = ",,,,";
        public const string strstringdefaultnumberOfAP = ",,,,";
        public const string strstringdefaultapName = ",,,,";
        public const string strstringdefaultpOnDelay = "2";
        public const string strstringdefaultpOffDelay = "0";
        public const string stringdefaultNEVER = "NO";
        public const string strInsVoltage500 = "500V";
        public const string strInsVoltage250 = "250V";
        #endregion

        #region Applied parts
        /// <summary>
        /// For AP limits the Limit Key text maps to these type letters, for example "::B_DC" to
        /// "B".
        /// </summary>
        public const string strSNType = "B";
        public const string strSNApplPar = "::B";
        public const string strSNApplPar_AC = "::B_AC";
        public const string strSNApplPar_DC = "::B_DC";

        public const string strSIPSOPType = "BF";
        public const string strSIPSOPApplPar = "::BF";
        public const string strSIPSOPApplPar_AC = "::BF_AC";
        public const string strSIPSOPApplPar_DC = "::BF_DC";

        public const string strCFType = "CF";
        public const string strCFApplPar = "::CF";
        public const string strCFApplPar_AC = "::CF_AC";
        public const string strCFApplPar_DC = "::CF_DC";

        /// <summary>
        /// Type names that CreateTestElement and ValidateMAPTest map: "Non Isol" to B and "Isol" to
        /// CF.
        /// </summary>
        public const string strCUSTOMINFOAPNonIsol = "Non Isol";
        public const string strCUSTOMINFOAPIsol = "Isol";
        public const string strCUSTOMINFOAPNONISOL = "NON ISOL";
        public const string strCUSTOMINFOAPISOL = "ISOL";
        public const string strCUSTOMINFOAPB = "B";
        public const string strCUSTOMINFOAPBF = "BF";
        public const string strCUSTOMINFOBF = "BF";
        public const string strCUSTOMINFOAPCF = "CF";
        public const string strCUSTOMINFOAPCFPAD = "CF-PAD";
        #endregion

        #region XML tags in .ect/.jo file
        /// <summary>
        /// Element and attribute names in the template and job-order XML.
        /// </summary>
        public const string strXMLTestElenmentTag = "TestElement";
        public const string strXMLTemplateTag = "Template";
        public const string strXMLServiceEventsTag = "ServiceEvents";
        public const string strXMLModuleOptionsTag = "ModuleOptions";
        public const string strXMLModuleSetupTag = "ModuleSetup";
        public const string strXMLTestOptionsTag = "TestOptions";
        public const string strXMLExepectedResultTag = "ExpectedResult";
        public const string strXMLLimitTag = "Limit";
        public const string strXMLStandardTag = "Standard";
        public const string strXMLStepsTag = "Steps";
        public const string strXMLPlugInDataTag = "PlugInData";
        public const string strXMLESA615TestResOptionsTag = "ResOptions";
        public const string strCUSTOMINFOSkipCalibration = "SkipCalibration";
        /// <summary>
        /// SkipCalibration values: "0" keeps the calibration prompts and "-1" skips them.
        /// </summary>
        public const string strSkipCalibration_False = "0";
        public const string strSkipCalibration_True = "-1";
        public const string strXMLPLCONFIGURATIONTAG = "PLConfiguration";
        public const string strXMLMAPPOLARITYTAG = "MAPPolarity";

        public const string strXMLRunTag = "Run";
        public const string strHALTONFAILTAG = "HaltOnFail";
        public const string strMultiPETag = "MultiPE";
        public const string strMeasTypeTag = "MeasType";
        public const string strTestVoltageTag = "TestVoltage";
        public const string strAppliedPartsTag = "AppliedParts";
        public const string strTestOptionsStopOnPCTag = "StopOnPC";
        public const string strBEFORETag = "Before";
        public const string strAfterTag = "After";
        public const string strDelayTag = "Delay";
        public const string strOnTag = "On";
        public const string strOffTag = "Off";

        public const string strXMLStatus = "Status";
        public const string strXMLPassValue = "Pass";
        public const string strXMLFailValue = "Fail";
        public const string strXMLStatusNotApplicable = "Not Applicable";

        public const string strMODULE = "Module";
        public const string strGROUP = "Group";
        public const string strLEADS = "Leads";
        public const string strCLASS = "Class";
        #endregion

        #region Global variables
        public const string strlowTrue = "true";
        public const string strlowTrueOringinal = "true";
        /// <summary>
        /// Measurement-type and applied-part segments used in test codes.
        /// </summary>
        public const string strACDC = "ACDC";
        public const string strAC = "AC";
        public const string strDC = "DC";
        public const string strUnGnd = "OPEN";
        public const string strGnd = "GND";
        public const string strHyphen = "-";
        public const string strNA = "NA";
        public const string strPF = "PF";
        public const string strPFNA = "PFNA";
        /// <summary>
        /// "{0}{1}" joins type and index, for example "BF1"; "{0},-,-" builds a placeholder row,
        /// for example "Lead,-,-".
        /// </summary>
        public const string stringformat = "{0}{1}";
        public const string stringappendformat = "{0},-,-";
        public const string strEmpty = "";
        public const string strComma = ",";
        public const string strPercentage = "%";
        public const string stringTilde = "~";
        public const string stringTildePercentage = "~%";
        public const string stringEllipsis = "...";
        /// <summary>
        /// Three characters, so a cut user message ends at exactly 100 characters.
        /// </summary>
        public const string strAccessnxt2Line = "...";
        /// <summary>
        /// A single backslash in C#, used to split and join template paths.
        /// </summary>
        public const string strEscapeString = "\\";
        #endregion
    }
}
