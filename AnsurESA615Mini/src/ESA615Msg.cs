/*
 * Holds the plug-in's user-facing text as constants, each written as a numeric id, two colons,
 * then English text, so splitting at the first "::" gives the id and a readable default. Dialog
 * and progress messages sit at class level, grouped by test results, test sequences, job orders
 * and general connection or conversion prompts. Labels for printed test records sit in the nested
 * RECORD_LANG_ID struct, with unit labels nested once more in UNITS. Every member is const, so its
 * value is built into each calling assembly at compile time, and changing one means rebuilding
 * those callers.
 */
using System;
using System.Linq;

namespace AnsurESA615Mini
{
    public static class ESA615Msg
    {
        #region UserMessages
        /// <summary>
        /// Test result messages: 22080 is the dialog title, and 27101 to 27109 run through the
        /// download, delete and print prompts. 27102, 27103 and 27107 end with a space, so a name
        /// or location can be joined straight after them.
        /// </summary>
        public const string LIDG_TESTRES = "22080::Test Result";

        public const string LIDG_DOWNLOAD_TESTRESULTS = "27101::Getting files from ESA615, please wait...";

        public const string LIDG_TESTRES_DOWNLOAD_FAILED = "27102::Failed to download the Test Result(s) ";

        public const string LIDG_TESTRES_DOWNLOAD_SUCCESS = "27103::Test Result(s) are downloaded at the location ";

        public const string LIDG_DELETE_TESTRES = "27104::Are you sure, you want to delete the selected Test Result(s) from ESA615?";

        public const string LIDG_TESTRES_DELETE = "27105::Deleting Test Result(s) from ESA615, please wait...";

        public const string LIDG_TESTRES_DEL_SUCCESS = "27106::Test Result(s) deleted successfully";

        public const string LIDG_TESTREST_DEL_FAILED = "27107::Failed to delete the Test Result(s) ";

        public const string LIDG_DATA_SAVED = "27108::Click on 'Print' to print the Test Result(s)";

        public const string LIDG_NO_TESTRES_SEL = "27109::No Test Result(s) are selected. Please select Test Result(s) and try again.";

        /// <summary>
        /// Test sequence messages: 22094 is the title, and 27111 to 27125 follow with no gap in the
        /// numbering.
        /// </summary>
        public const string LIDG_TESTSEQ = "22094::Test Sequence";

        public const string LIDG_MORE_TESTSEQ = "27111::Please select only one Test Sequence for modification";

        public const string LIDG_DOWNLOAD_TEST_SEQUENCES = "27112::Getting Test Sequence(s) from ESA615, please wait...";

        public const string LIDG_TESTSEQ_DOWNLOAD_SUCCESS = "27113::Test Sequence(s) are downloaded at the location ";

        public const string LIDG_FAILED_TESTSEQ_DOWNLOAD = "27114::Failed to download the Test Sequence(s) ";

        public const string LIDG_DELETE_TESTSEQ = "27115::Are you sure, you want to delete the selected Test Sequence(s) from ESA615?";

        public const string LIDG_TESTSEQ_DELETE = "27116::Deleting Test Sequence(s) from ESA615, please wait...";

        public const string LIDG_TESTSEQ_DEL_SUCCESS = "27117::Test Sequence(s) deleted successfully";

        public const string LIDG_TESTSEQ_DEL_FAILED = "27118::Failed to delete the Test Sequence(s)";

        public const string LIDG_NO_TESTSEQ_DELETE = "27119::No Test Sequence(s) are selected to delete";

        public const string LIDG_NO_TESTSEQ_AVAIL_DELETE = "27120::No Test Sequence(s) are available to delete";

        public const string LIDG_UPLOAD_TESTSEQ = "27121::Sending Test Sequence(s) to ESA615, please wait...";

        public const string LIDG_TESTSEQ_UPLOAD_SUCCESS = "27122::Test Sequence(s) sent successfully to ESA615";

        public const string LIDG_TESTSEQ_UPLOAD_FAILED = "27123::Failed to send Test Sequence to ESA615";

        /// <summary>
        /// 27124 carries only the bare word, distinct from the full sentence held by 27123.
        /// </summary>
        public const string LIDG_TESTSEQ_UPLOAD_FAIL = "27124::Failed";

        public const string LIDG_NO_TESTSEQ_SEL = "27125::No Test Sequence(s) are selected. Please select Test Sequence(s) and try again.";

        /// <summary>
        /// Job order messages: 22107 is the title, then 27127 to 27134, with 271171 and 27149
        /// placed further down in this group.
        /// </summary>
        public const string LIDG_JOBORDER = "22107::Job Order";

        /// <summary>
        /// The text here reads 'ESA615 Job Order', and the constant belongs to the job-order group.
        /// </summary>
        public const string LIDG_ESA615_TEST_RESULTS = "27127::ESA615 Job Order";

        public const string LIDG_DELETE_JOBORDER = "27128::Are you sure, you want to delete the selected Job Order(s) from ESA615?";

        public const string LIDG_JO_DELETE = "27129::Deleting Job Order(s) from ESA615, please wait...";

        public const string LIDG_JOBORD_DEL_FAILED = "27130::Failed to delete the Job Order(s)";

        public const string LIDG_NOJOB_AVAIL_DELETE = "27131::No Job Order(s) are available to delete";

        public const string LIDG_UPLOAD_JOBORDER = "27132::Sending Job order(s) to ESA615, please wait...";

        public const string LIDG_JOBORDER_UPLOAD_SUCCESS = "27133::Job Order(s) sent successfully to ESA615";

        public const string LIDG_JOBORDER_UPLOAD_FAILED = "27134::Failed to send Job Order to ESA615";

        /// <summary>
        /// The id before "::" here is 271171, six digits, so code that splits on "::" reads it
        /// whole, while code assuming a five-digit id would not.
        /// </summary>
        public const string LIDG_DOWNLOAD_JOB_ORDER = "271171::Getting Job Order(s) from ESA615, please wait...";

        public const string LIDG_JOB_DEL_SUCCESS = "27149::Job Order(s) deleted successfully";

        /// <summary>
        /// General plug-in messages, 27135 to 27139: the plug-in title, then the prompts for a
        /// missing instrument, a connection check, connecting in progress and a missing plug-in.
        /// </summary>
        public const string LIDG_ESA615_MINI_PLUGIN = "27135::ESA615 Mini Plug-In";

        public const string LIDG_ESA615_NOT_FOUND = "27136::Instrument not found. Please check that ESA615 is connected and powered ON.";

        public const string LIDG_CHK_CONNECTION = "27137::Please check ESA615 is connected and powered ON, and click 'Refresh'.";

        public const string LIDG_CONNECTING = "27138::Connecting with ESA615, please wait...";

        public const string LIDG_PLUGIN_NOT_FOUND = "27139::ESA615 Plug-In not found, please install and try again.";

        /// <summary>
        /// 27140 ends with a space, while 27143 and 27145 begin with one after the colons, so each
        /// reads correctly when a path or file name is joined on that side.
        /// </summary>
        public const string LIDG_NO_TEMPLATE = "27140::Template does not exist in ";

        /// <summary>
        /// The embedded \n splits this prompt into two lines wherever newlines are honored.
        /// </summary>
        public const string LIDG_NO_TEST_ELE = "27141::There are no test elements in the template. Would you like to send any way?\n Clik 'OK' to send the template and 'Cancel' to modify the template.";

        public const string LIDG_FILE_NOT_EXIST = "27143:: does not exists";

        public const string LIDG_FAILED_TO_OVERWRITE = "27144::Failed to overwrite the file";

        public const string LIDG_FILE_EXISTS = "27145:: already exists. Would you like to replace the existing file?";

        public const string LIDG_NO_DATA = "27146::Data is not available in the selected file";

        /// <summary>
        /// 27147 ends with a space and 27148 both begins and ends with one, so the two read as one
        /// sentence when placed in sequence with text between and after them.
        /// </summary>
        public const string LIDG_CONVERT_CSV = "27147::The *.csv file(s) are converted to ";

        public const string LIDG_SAVE = "27148:: and saved at the location ";

        /// <summary>
        /// The text is a lead sentence, a blank line, seven numbered items each ended by \n,
        /// another blank line and a closing prompt. Item 2 escapes a double quote and a backslash,
        /// so the shown character list includes both.
        /// </summary>
        public const string LIDG_TESTSEQ_WARNING = "27150::The ESA615 cannot accept following items from the template (or Test Sequence)\n\n1. Procedure text of any test elements are discarded except User message- plain format\n2. User message test element with RTF, HTML, Link formats and special characters like !@$ %^&()_+<>\"?'{}|\\ are discarded\n3. Any test elements other than ESA615 Plug-In are discarded except Checklist and User message\n4. ESA615 test elements - Point to Point Voltage, Point to Point Leakage, Point to Point Resistance and ECG and performance waveform selection\n5. 'Floating' option is sent to device, if 'Both' option of Unused Applied Part is selected in the custom setup of ESA615 test elements\n6. High and Low limits of first standard selected in Apply when tab is only accepted, other standards if selected are discarded\n7.User message text exceed 100 character are discarded\n\nClick 'OK' to discard and send.";

        /// <summary>
        /// The id is in the 22xxx range, not 27xxx. Because the string is not verbatim, \\ shows as
        /// one backslash, giving eight listed characters; the text has single colons but no further
        /// "::", so splitting at "::" still yields 22151 and the full sentence.
        /// </summary>
        public const string LIDG_FILENAME_INVALID = "22151::File name cannot contain any of the following characters : \\ / : * ? < > | ";

        public const string LIDG_WITHOUT_AUTOSEQUENCE = "27152::The first test element in the template (or Test Sequence) should be always ESA615 Autosequence. Rearrange the test elements under Autosequence and try again.";

        public const string LIDG_DOWNLOAD_TEST_RESULTS = "27153::Getting Test Result(s) from ESA615, please wait...";

        public const string LIDG_TESTSEQ_MORE_EXE = "27154::More than one Test Sequence cannot execute";

        /// <summary>
        /// The wording states a limit of 10 leads, so if the allowed count changes, this text must
        /// change with it.
        /// </summary>
        public const string LIDG_MORE_APPLIEDPART_LEADS = "27155::Applied Part group contains more than 10 leads to tie. Reduce to 10 or lesser and try again.";

        public const string LIDG_SAME_APPLIEDPART_NAMES = "27156::Two Applied Parts cannot have same Applied Part Name (A.P.Name). Use different Applied Part Name (A.P Name) and try again.";

        public const string LIDG_JOBORD_DOWNLOAD_FAILED = "27157::Failed to download the Job Order(s) ";

        /// <summary>
        /// Short field labels, 27158 to 27163.
        /// </summary>
        public const string LIDG_INSTRUMENT = "27158::Instrument";

        /// <summary>
        /// LIDG_FILENAME and LIDG_FNAME hold the identical string, both with id 27163, so either
        /// gives the same id and text.
        /// </summary>
        public const string LIDG_FILENAME = "27163::File Name";

        public const string LIDG_BLANK_NAME = "27160::Name cannot be blank";

        public const string LIDG_NAME = "27161::Name";

        public const string LIDG_LOCATION = "27162::Location";

        public const string LIDG_FNAME = "27163::File Name";

        /// <summary>
        /// The text here is 'Combined view'; the next constant carries 'Split view', and the two
        /// hints after them describe each view.
        /// </summary>
        public const string LIDG_PRINT_SPLIT = "27164::Combined view";

        public const string LIDG_PRINT_NORMAL = "27165::Split view";

        public const string LIDG_PREVIEW_COMBINE = "27166::Click on 'Combine view' to view all the results continuously";

        public const string LIDG_PREVIEW_SPLIT = "27167::Click on 'Split view' to view all the results in separate page";

        public const string LIDG_FROM_ESA615 = "27168:: from ESA615";

        /// <summary>
        /// 27169 and 27170 reject content the instrument cannot take; 27170 lists five tests as
        /// numbered lines separated by \n after a blank line.
        /// </summary>
        public const string LIDG_MULTIPLE_CHK_LIST = "27169::ESA615 cannot accept Checklist with multiple rows. Please separate them into multiple Checklist test elements and try again.";

        public const string LIDG_EMPTY_APTYPE = "27170::ESA615 cannot accept following test elements without Applied Part Setup. Please configure and try once again.\n\n1. Patient Leakage Current test\n2. Patient Auxiliary Current test\n3. Mains On Applied Parts test\n4. Alternative Applied Part Leakage test\n5. Direct Applied Part Leakage test";

        /// <summary>
        /// Conversion labels 27180 to 27185, naming the source and target formats in the text.
        /// </summary>
        public const string LIDG_CONVERT_CSV_MTR = "27180::Convert *.csv to Ansur format(*.mtr)";

        public const string LIDG_CONVERT_DTA_CSV = "27181::Convert *.dta to *.csv format";

        public const string LIDG_CONVERT_DTA_MTR = "27182::Convert *.dta to Ansur format(*.mtr)";

        public const string LIDG_BROWSE_RESULT_FILE = "27183::Browse for Test Result file(s)";

        public const string LIDG_CONVERT_DTA = "27184::The *.dta file(s) are converted to ";

        public const string LIDG_FAIL_CONVERT = "27185::Please select *.csv or *.dta file(s)";

        /// <summary>
        /// Ends with a space so the item that failed to send can be joined after it; the text
        /// states a 50-character limit.
        /// </summary>
        public const string LIDG_FILESIZE_EXCEED = "27189::File name exceeded 50 characters. Failed to send the ";

        /// <summary>
        /// 28090 falls within the record-label numbering but belongs to the outer class;
        /// RECORD_LANG_ID skips from 28089 to 28091 around it.
        /// </summary>
        public const string FAILED_TO_CONVERT = "28090::Failed to convert ";
        #endregion

        /// <summary>
        /// Groups record labels under ESA615Msg.RECORD_LANG_ID; as a struct with only const members
        /// it holds no instance data, and callers reach each label through the type name. Ids rise
        /// from 28000 in declaration order, ending with 28092 after the region.
        /// </summary>
        public struct RECORD_LANG_ID
        {
            #region TestRecord
            /// <summary>
            /// 28000 to 28018 follow the same order as the top-level test ids 100 to 1900 in
            /// ESA615TestIDConstants, so label id = 28000 + test id / 100 − 1; for example,
            /// protective earth resistance, test 300, gives 28002.
            /// </summary>
            public const string AUTOSEQUENCE = "28000::Autosequence";

            public const string MAINS_VOLTAGE = "28001::Mains Voltage";

            public const string PROTECTIVE_EARTH_RESIS = "28002::Protective Earth Resistance";

            public const string EQUIPENT_CURRENT = "28003::Equipment Current";

            public const string POINT_TO_POINT_VOLT = "28004::Point to Point Voltage";

            public const string POINT_TO_POINT_RESIST = "28005::Point to Point Resistance";

            public const string POINT_TO_POINT_LEAKAGE = "28006::Point to Point Leakage";

            public const string INSULATION_RESISTANCE = "28007::Insulation Resistance";

            public const string EARTH_LEAKAGE_CURRENT = "28008::Earth Leakage Current";

            public const string ENCLOSURE_LEAKAGE_CURR = "28009::Enclosure Leakage Current";

            public const string PATIENT_LEAKAGE_CURR = "28010::Patient Leakage Current";

            public const string MAINS_APPLIED_PARTS = "28011::Mains on Applied Parts";

            public const string PATIENT_AUX_CURR = "28012::Patient Auxiliary Current";

            public const string ALT_APP_PARTS_LEAKAGE = "28013::Alternative Applied Part Leakage";

            public const string ALT_EQU_LEAKAGE = "28014::Alternative Equipment Leakage";

            public const string DIFFERENTIAL_LEAKAGE = "28015::Differential Leakage";

            public const string DIRECT_EQUIPMENT_LEAKAGE = "28016::Direct Equipment Leakage";

            public const string DIRECT_APP_PARTS_LEAKAGE = "28017::Direct Applied Part Leakage";

            public const string ECG_PERFORM_WAVE_SELECTION = "28018::ECG & performance waveforms selection";

            /// <summary>
            /// 28019 to 28021 follow the same order as the mains-voltage sub-ids 210, 220 and 230.
            /// </summary>
            public const string LIVE_NEUTRAL = "28019::Live to Neutral";

            public const string NEUTRAL_EARTH = "28020::Neutral to Earth";

            public const string LIVE_EARTH = "28021::Live to Earth";

            /// <summary>
            /// 28022 to 28026 follow the same order as the insulation sub-ids 810 to 850.
            /// </summary>
            public const string MAIN_PROTECTIVE_EARTH = "28022::Mains to Protective Earth";

            public const string APP_PARTS_PROTECTIVE_EARTH = "28023::Applied Parts to Protective Earth";

            public const string MAINS_APP_PARTS = "28024::Mains to Applied Parts";

            public const string MAINS_NON_EARTH = "28025::Mains to Non-Earth Accessible Conductive Part";

            public const string APP_PART_NON_EARTH = "28026::Applied Parts to Non-Earth Accessible Conductive Part";

            /// <summary>
            /// 28027 to 28036 name test conditions. Each appears once here, although the test ids
            /// repeat a condition under several tests, for example normal condition at 910, 1010
            /// and 1110.
            /// </summary>
            public const string NORMAL_CONDITION = "28027::Normal Condition";

            public const string OPEN_NEUTRAL = "28028::Open Neutral";

            public const string OPEN_EARTH = "28029::Open Earth";

            public const string NORMAL_CONDITION_REVERSE = "28030::Normal Condition-Reversed mains";

            public const string OPEN_NUETRAL_REVERSE = "28031::Open Neutral-Reversed Mains";

            public const string OPEN_EARTH_REVERSE = "28032::Open Earth-Reversed Mains";

            public const string SINGLE_FAULT_CONDITION = "28033::Single Fault Condition-Reversed Mains";

            public const string SHORTED_MAIN = "28034::Shorted Mains";

            public const string CLOSED_EARTH = "28035::Closed Earth";

            public const string SINGLE_FAULT = "28036::Single Fault Condition";

            /// <summary>
            /// Nested one level deeper, so a unit is written ESA615Msg.RECORD_LANG_ID.UNITS.OHM;
            /// its ids 28037 to 28041 sit between the condition labels and DATE.
            /// </summary>
            public struct UNITS
            {
                public const string VOLT = "28037::V";

                public const string OHM = "28038::Ohm";

                public const string MOHM = "28039::MOhm";

                public const string UA = "28040::uA";

                public const string AMP = "28041::A";
            }

            /// <summary>
            /// 28042 to 28054 are header field labels, each ending in a colon, to be followed by a
            /// value.
            /// </summary>
            public const string DATE = "28042::Date:";

            public const string DUT_INFORMATION = "28043::DUT Information";

            public const string OPERATOR_ID = "28044::Operator ID:";

            public const string EQU_NUM = "28045::Equipment Number:";

            public const string CALIBRATION_TECH = "28046::Calibration Tech :";

            public const string SERAIL_NUM = "28047::Serial Number :";

            public const string CALIBRATION_DATE = "28048::Calibration Date :";

            public const string MANUFACTURER = "28049::Manufacturer:";

            public const string FIRMWARE_VERSION = "28050::Firmware Version :";

            public const string MODEL = "28051::Model:";

            public const string LOCATION = "28052::Location:";

            public const string OTHER = "28053::Other:";

            public const string JOB_NAME = "28054::JOB Name:";

            /// <summary>
            /// 28055 is a section title and 28056 to 28070 are the template settings under it,
            /// again ending in colons.
            /// </summary>
            public const string TEMPLATE_INFO = "28055::Template Information";

            public const string TEMPLATE_NAME = "28056::Template Name:";

            public const string STANDARD = "28057::Standard:";

            public const string PAUSE_POWER_ON = "28058::Pause after Power ON:";

            public const string PAUSE_POWER_OFF = "28059::Pause before Power OFF:";

            public const string POWER_ON_DELAY = "28060::Power ON delay:";

            public const string POWER_OFF_DELAY = "28061::Power OFF delay:";

            public const string TEST_SPEED = "28062::Test Speed:";

            public const string TEST_MODE = "28063::Test Mode:";

            public const string HALT_TEST_FAILURE = "28064::Halt on Test Failure:";

            public const string MULTI_PE_TEST = "28065::Multi PE Test:";

            public const string INCLUDE_TIME = "28066::Include Time:";

            public const string MULTI_RESTORE = "28067::Multi Resstore:";

            public const string INSULATION_RESISTANCE_VOLT = "28068::Insulation Resistance Voltage:";

            public const string REVERSE_POLARITY = "28069::Reverse Polarity:";

            public const string MULTI_ENCL_TEST = "28070::Multi Enclosure Test :";

            /// <summary>
            /// 28071 titles the applied-part table and 28072 to 28074 are its column headings,
            /// without colons.
            /// </summary>
            public const string PLC_CONFI_APP_SETUP = "28071::PLC Configuration-Applied part setup";

            public const string AP_NAME = "28072::AP Name";

            public const string AP_TYPE = "28073::AP Type";

            public const string AP_NUM = "28074::AP Num";

            /// <summary>
            /// 28075 to 28083 title the results section and its columns, among them the overall
            /// verdict, a note prefix and a signature line.
            /// </summary>
            public const string ESA615_TEST_RESULT = "28075::ESA615 Test Results";

            public const string OVERALL = "28076::OVERALL";

            public const string NOTE = "28077::Note: ";

            public const string TEST_NAME = "28078::Test Name";

            public const string VALUE = "28079::Value";

            public const string HIGH_LIMIT = "28080::High Limits";

            public const string LOW_LIMIT = "28081::Low Limits";

            public const string STATUS = "28082::Status";

            public const string SIGNATURE = "28083::Signature";

            public const string TEST_SETUP = "28084::Test Setup";

            public const string CHECKLIST = "28085::Checklist";

            public const string USERMESSAGE = "28086::User message";

            /// <summary>
            /// 28087 to 28089 title the lists of results, job orders and sequences held on the
            /// instrument.
            /// </summary>
            public const string TEST_RESULT_ESA615 = "28087::Test Results in ESA615";

            public const string JOB_ORDER_ESA615 = "28088::Job Orders in ESA615";

            public const string TEST_SEQ_ESA615 = "28089::Test Sequences in ESA615";

            public const string DATE_TIME = "28091::Date & Time";
            #endregion

            /// <summary>
            /// Declared after the region, yet it continues the numbering at 28092.
            /// </summary>
            public const string CLASSIFICATION = "28092::Classification:";
        }
    }
}
