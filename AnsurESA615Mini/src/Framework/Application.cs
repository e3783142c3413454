/*
 * Runs one-time startup setup and keeps the results in static state that other code reads.
 * OnApplicationStart runs five steps in a fixed order: it creates the log data object, reads the
 * host executable's file version, fills the shared code-to-label dictionary in GlobalDataClass,
 * builds the label-to-report-text dictionary, and sets the monitor flag from a registry value.
 * Only the last two steps catch their own exceptions, so a failure in the version lookup or in
 * filling the test names ends startup and leaves the later state unset. The two dictionaries are
 * linked through their data, since every label stored for a test code is also a key of
 * _languageTranslator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using AnsurESA615Mini.Framework.Util;
using AnsurESA615Mini.Framework.CustomException;


namespace AnsurESA615Mini.Framework
{
    /// <summary>
    /// All members are static, so the class is one holder for the whole process. OnApplicationStart
    /// fills its state, and other code reads it through the static properties and the public
    /// _languageTranslator field.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Stays null until OnApplicationStart assigns it, so LogData returns null to any caller
        /// that runs earlier.
        /// </summary>
        private static LOGData _lgData = null;
        /// <summary>
        /// Public and writable by any code. It is null until LoadReportDictionary runs, and each
        /// run replaces it with a new dictionary instead of adding to the old one. Keys are report
        /// labels, and values are a number, then "::", then the label text.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> _languageTranslator;

        /// <summary>
        /// Does nothing, so creating an instance neither runs OnApplicationStart nor touches the
        /// static state.
        /// </summary>
        public Application() 
        {

        }

        /// <summary>
        /// Returns the object made in OnApplicationStart. A second start call replaces it with a
        /// new LOGData, and callers that kept the earlier reference still hold the old object.
        /// </summary>
        public static LOGData LogData
        {
            get
            {
                return _lgData;
            }
        }

        /// <summary>
        /// Holds the string built by GetAnsurversion. It stays empty until that call succeeds, so
        /// the version property returns an empty string before startup or after a failed lookup.
        /// </summary>
        private static string _strAnsurVersion = string.Empty;

        public static string ReturnAnsurVesrion
        {
            get
            {
                return _strAnsurVersion;
            }
        }

        /// <summary>
        /// Must run before anything reads LogData, the version, the test-name labels or
        /// _languageTranslator. An exception from the version lookup or from
        /// InitializeTestElementNames reaches the caller and skips every later step, because
        /// neither call is wrapped in a try.
        /// </summary>
        public static void OnApplicationStart()
        {
            // Runs ahead of the steps that can throw, so LogData is set even if a later step
            // fails.
            _lgData = new LOGData();
            // Throws, for example FileNotFoundException from FileVersionInfo, if the executable is
            // not found two folders above the startup folder, and that ends startup at this point.
            _strAnsurVersion = GetAnsurversion();
            // Fills a shared dictionary with Add, which throws on a key that is already present.
            // Calling OnApplicationStart again without that dictionary being emptied first
            // therefore throws here and skips the last two steps.
            InitializeTestElementNames();
            // Swallows its own errors, so startup continues to the monitor flag even if building
            // the translator fails partway.
            LoadReportDictionary();
            // Runs last, so the monitor flag is read from the registry only after every earlier
            // step has succeeded.
            EnableLogFeature();
        }

        /// <summary>
        /// Sets GlobalDataClass.__boolMonitorData from a registry value. A value of 1 turns the
        /// flag on, and any other value that converts to an unsigned number turns it off. A value
        /// that cannot be read or converted leaves the flag as it was, because nothing in the catch
        /// block assigns it.
        /// </summary>
        private static void EnableLogFeature()
        {
            try
            {
                string strRegKey = @"Software\Selmetra\Ansur";
                string strRegValue = "ESA615MonitorData";

                // Convert.ToUInt32 turns a null object into 0, so a null result from the helper
                // turns the flag off. A negative number throws OverflowException and non-numeric
                // text throws FormatException, and the empty catch below drops both.
                if (Convert.ToUInt32(RegistryHelper.GetRegistryValue(strRegKey, strRegValue)) == 1)
                {
                    GlobalDataClass.__boolMonitorData = true;
                }
                else
                {
                    // Both branches assign the flag, so each successful read overwrites it, and a
                    // stored 0 clears a flag that was set before.
                    GlobalDataClass.__boolMonitorData = false;
                }

            }
            catch
            {
                // if fails default value will be false
            }
        }

        /// <summary>
        /// Adds test-element codes as keys and display labels as values to
        /// GlobalDataClass._htTestNames. Many codes share one label, and every label is also a key
        /// of _languageTranslator, so a code can be mapped to its label and the label to its report
        /// text. Add throws ArgumentException on an existing key and nothing here catches it, so a
        /// repeated code or a second call stops the method and keeps only the entries added before
        /// that point.
        /// </summary>
        private static void InitializeTestElementNames()
        {
            IDictionary<string, string> dic = GlobalDataClass._htTestNames;
            // Each of the three mains-voltage codes has its own label.
            dic.Add("VOLTSLN", "Live to Neutral");
            dic.Add("VOLTSNE", "Neutral to Earth");
            dic.Add("VOLTSLE", "Live to Earth");
            // PERE and GWRE share one label, so the label alone cannot tell the two codes apart.
            dic.Add("PERE", "Protective Earth Resistance");
            dic.Add("GWRE", "Protective Earth Resistance");
            dic.Add("EQUIP", "Equipment Current");

            // Insulation codes, and each label in this group belongs to exactly one code.
            dic.Add("INSM-PE", "Mains to Protective Earth");
            dic.Add("INSAP-PE", "Applied Parts to Protective Earth");
            dic.Add("INSM-AP", "Mains to Applied Parts");
            dic.Add("INSM-NE", "Mains to Non-Earth Accessible Conductive Part");
            dic.Add("INS-APNE", "Applied Parts to Non-Earth Accessible Conductive Part");
            // The codes are built from a prefix, then OPEN or GND, then AC, DC or ACDC, then a
            // condition suffix. In this block the label depends only on the suffix: PNNC gives
            // Normal Condition, PNNO gives Open Neutral, and PRNC and PRNO give the same two with
            // "- Reversed Mains". Each suffix has nine codes: LE-OPEN, LE-GND and GWL, each with
            // AC, DC and ACDC. GWL has no OPEN or GND part.
            dic.Add("LE-OPEN-AC-PNNC", "Normal Condition");
            dic.Add("LE-OPEN-DC-PNNC", "Normal Condition");
            dic.Add("LE-OPEN-ACDC-PNNC", "Normal Condition");
            dic.Add("LE-GND-AC-PNNC", "Normal Condition");
            dic.Add("LE-GND-DC-PNNC", "Normal Condition");
            dic.Add("LE-GND-ACDC-PNNC", "Normal Condition");
            dic.Add("GWL-AC-PNNC", "Normal Condition");
            dic.Add("GWL-DC-PNNC", "Normal Condition");
            dic.Add("GWL-ACDC-PNNC", "Normal Condition");
            dic.Add("LE-OPEN-AC-PNNO", "Open Neutral");
            dic.Add("LE-OPEN-DC-PNNO", "Open Neutral");
            dic.Add("LE-OPEN-ACDC-PNNO", "Open Neutral");
            dic.Add("LE-GND-AC-PNNO", "Open Neutral");
            dic.Add("LE-GND-DC-PNNO", "Open Neutral");
            dic.Add("LE-GND-ACDC-PNNO", "Open Neutral");
            dic.Add("GWL-AC-PNNO", "Open Neutral");
            dic.Add("GWL-DC-PNNO", "Open Neutral");
            dic.Add("GWL-ACDC-PNNO", "Open Neutral");
            // The reversed-mains labels keep a space after the hyphen. That text has to match the
            // key in _languageTranslator character for character, because that dictionary uses the
            // default case-sensitive comparison.
            dic.Add("LE-OPEN-AC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-OPEN-DC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-OPEN-ACDC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-GND-AC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-GND-DC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-GND-ACDC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("GWL-AC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("GWL-DC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("GWL-ACDC-PRNC", "Normal Condition- Reversed Mains");
            dic.Add("LE-OPEN-AC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("LE-OPEN-DC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("LE-OPEN-ACDC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("LE-GND-AC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("LE-GND-DC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("LE-GND-ACDC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("GWL-AC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("GWL-DC-PRNO", "Open Neutral- Reversed Mains");
            dic.Add("GWL-ACDC-PRNO", "Open Neutral- Reversed Mains");

            // The second leakage family has six suffixes instead of four: PNECNC, PNECNO, PNEONC
            // and their PR forms. Each suffix is repeated for LENC-OPEN, LENC-GND, TENC-OPEN,
            // TENC-GND and CHAL, each over AC, DC and ACDC, which gives fifteen codes per suffix.
            // CHAL has no OPEN or GND part.
            dic.Add("LENC-OPEN-AC-PNECNC", "Normal Condition");
            dic.Add("LENC-OPEN-DC-PNECNC", "Normal Condition");
            dic.Add("LENC-OPEN-ACDC-PNECNC", "Normal Condition");
            dic.Add("LENC-GND-AC-PNECNC", "Normal Condition");
            dic.Add("LENC-GND-DC-PNECNC", "Normal Condition");
            dic.Add("LENC-GND-ACDC-PNECNC", "Normal Condition");
            dic.Add("TENC-OPEN-AC-PNECNC", "Normal Condition");
            dic.Add("TENC-OPEN-DC-PNECNC", "Normal Condition");
            dic.Add("TENC-OPEN-ACDC-PNECNC", "Normal Condition");
            dic.Add("TENC-GND-AC-PNECNC", "Normal Condition");
            dic.Add("TENC-GND-DC-PNECNC", "Normal Condition");
            dic.Add("TENC-GND-ACDC-PNECNC", "Normal Condition");
            dic.Add("CHAL-AC-PNECNC", "Normal Condition");
            dic.Add("CHAL-DC-PNECNC", "Normal Condition");
            dic.Add("CHAL-ACDC-PNECNC", "Normal Condition");

            dic.Add("LENC-OPEN-AC-PNECNO", "Open Neutral");
            dic.Add("LENC-OPEN-DC-PNECNO", "Open Neutral");
            dic.Add("LENC-OPEN-ACDC-PNECNO", "Open Neutral");
            dic.Add("LENC-GND-AC-PNECNO", "Open Neutral");
            dic.Add("LENC-GND-DC-PNECNO", "Open Neutral");
            dic.Add("LENC-GND-ACDC-PNECNO", "Open Neutral");
            dic.Add("TENC-OPEN-AC-PNECNO", "Open Neutral");
            dic.Add("TENC-OPEN-DC-PNECNO", "Open Neutral");
            dic.Add("TENC-OPEN-ACDC-PNECNO", "Open Neutral");
            dic.Add("TENC-GND-AC-PNECNO", "Open Neutral");
            dic.Add("TENC-GND-DC-PNECNO", "Open Neutral");
            dic.Add("TENC-GND-ACDC-PNECNO", "Open Neutral");
            dic.Add("CHAL-AC-PNECNO", "Open Neutral");
            dic.Add("CHAL-DC-PNECNO", "Open Neutral");
            dic.Add("CHAL-ACDC-PNECNO", "Open Neutral");

            // The PNEONC suffix brings in the Open Earth label, which no code in the first leakage
            // family uses.
            dic.Add("LENC-OPEN-AC-PNEONC", "Open Earth");
            dic.Add("LENC-OPEN-DC-PNEONC", "Open Earth");
            dic.Add("LENC-OPEN-ACDC-PNEONC", "Open Earth");
            dic.Add("LENC-GND-AC-PNEONC", "Open Earth");
            dic.Add("LENC-GND-DC-PNEONC", "Open Earth");
            dic.Add("LENC-GND-ACDC-PNEONC", "Open Earth");
            dic.Add("TENC-OPEN-AC-PNEONC", "Open Earth");
            dic.Add("TENC-OPEN-DC-PNEONC", "Open Earth");
            dic.Add("TENC-OPEN-ACDC-PNEONC", "Open Earth");
            dic.Add("TENC-GND-AC-PNEONC", "Open Earth");
            dic.Add("TENC-GND-DC-PNEONC", "Open Earth");
            dic.Add("TENC-GND-ACDC-PNEONC", "Open Earth");
            dic.Add("CHAL-AC-PNEONC", "Open Earth");
            dic.Add("CHAL-DC-PNEONC", "Open Earth");
            dic.Add("CHAL-ACDC-PNEONC", "Open Earth");
            // From here on, the PR suffixes give the same three conditions with "- Reversed Mains"
            // appended. For example, LENC-GND-DC-PRECNC gives "Normal Condition- Reversed Mains".
            dic.Add("LENC-OPEN-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LENC-OPEN-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LENC-OPEN-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LENC-GND-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LENC-GND-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LENC-GND-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-OPEN-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-OPEN-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-OPEN-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-GND-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-GND-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("TENC-GND-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("CHAL-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("CHAL-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("CHAL-ACDC-PRECNC", "Normal Condition- Reversed Mains");

            dic.Add("LENC-OPEN-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LENC-OPEN-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LENC-OPEN-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LENC-GND-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LENC-GND-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LENC-GND-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-OPEN-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-OPEN-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-OPEN-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-GND-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-GND-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("TENC-GND-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("CHAL-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("CHAL-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("CHAL-ACDC-PRECNO", "Open Neutral- Reversed Mains");

            dic.Add("LENC-OPEN-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LENC-OPEN-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LENC-OPEN-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LENC-GND-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LENC-GND-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LENC-GND-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-OPEN-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-OPEN-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-OPEN-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-GND-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-GND-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("TENC-GND-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("CHAL-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("CHAL-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("CHAL-ACDC-PREONC", "Open Earth- Reversed Mains");

            // This group has seven codes per suffix: six LPAT codes with OPEN or GND and a current
            // type, plus one LGND code with neither.
            dic.Add("LPAT-OPEN-AC-PNECNC", "Normal Condition");
            dic.Add("LPAT-OPEN-DC-PNECNC", "Normal Condition");
            dic.Add("LPAT-OPEN-ACDC-PNECNC", "Normal Condition");
            dic.Add("LPAT-GND-AC-PNECNC", "Normal Condition");
            dic.Add("LPAT-GND-DC-PNECNC", "Normal Condition");
            dic.Add("LPAT-GND-ACDC-PNECNC", "Normal Condition");
            // LGND has only the suffix after its prefix, so it gets the same condition label as
            // the LPAT codes listed just before it.
            dic.Add("LGND-PNECNC", "Normal Condition");


            // Same seven-code pattern with the PNECNO suffix, giving Open Neutral.
            dic.Add("LPAT-OPEN-AC-PNECNO", "Open Neutral");
            dic.Add("LPAT-OPEN-DC-PNECNO", "Open Neutral");
            dic.Add("LPAT-OPEN-ACDC-PNECNO", "Open Neutral");
            dic.Add("LPAT-GND-AC-PNECNO", "Open Neutral");
            dic.Add("LPAT-GND-DC-PNECNO", "Open Neutral");
            dic.Add("LPAT-GND-ACDC-PNECNO", "Open Neutral");
            dic.Add("LGND-PNECNO", "Open Neutral");


            dic.Add("LPAT-OPEN-AC-PNEONC", "Open Earth");
            dic.Add("LPAT-OPEN-DC-PNEONC", "Open Earth");
            dic.Add("LPAT-OPEN-ACDC-PNEONC", "Open Earth");
            dic.Add("LPAT-GND-AC-PNEONC", "Open Earth");
            dic.Add("LPAT-GND-DC-PNEONC", "Open Earth");
            dic.Add("LPAT-GND-ACDC-PNEONC", "Open Earth");
            dic.Add("LGND-PNEONC", "Open Earth");
            // The reversed-mains suffixes for the LPAT and LGND codes start here, with no blank
            // line after the Open Earth codes.
            dic.Add("LPAT-OPEN-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LPAT-OPEN-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LPAT-OPEN-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LPAT-GND-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LPAT-GND-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LPAT-GND-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LGND-PRECNC", "Normal Condition- Reversed Mains");

            dic.Add("LPAT-OPEN-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LPAT-OPEN-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LPAT-OPEN-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LPAT-GND-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LPAT-GND-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LPAT-GND-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LGND-PRECNO", "Open Neutral- Reversed Mains");

            dic.Add("LPAT-OPEN-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LPAT-OPEN-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LPAT-OPEN-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LPAT-GND-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LPAT-GND-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LPAT-GND-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LGND-PREONC", "Open Earth- Reversed Mains");

            // Here PNECNC and PRECNC give Single Fault Condition labels instead of Normal
            // Condition. Across groups, the label therefore depends on both the prefix and the
            // suffix, not on the suffix alone.
            dic.Add("LMAP-OPEN-PNECNC", "Single Fault Condition");
            dic.Add("LMAP-GND-PNECNC", "Single Fault Condition");
            dic.Add("LISO-PNECNC", "Single Fault Condition");
            dic.Add("LMAP-OPEN-PRECNC", "Single Fault Condition- Reversed Mains");
            dic.Add("LMAP-GND-PRECNC", "Single Fault Condition- Reversed Mains");
            dic.Add("LISO-PRECNC", "Single Fault Condition- Reversed Mains");

            // Same layout as the LPAT group: six LAUX codes plus LDLK, which has no OPEN or GND
            // part and no current type.
            dic.Add("LAUX-OPEN-AC-PNECNC", "Normal Condition");
            dic.Add("LAUX-OPEN-DC-PNECNC", "Normal Condition");
            dic.Add("LAUX-OPEN-ACDC-PNECNC", "Normal Condition");
            dic.Add("LAUX-GND-AC-PNECNC", "Normal Condition");
            dic.Add("LAUX-GND-DC-PNECNC", "Normal Condition");
            dic.Add("LAUX-GND-ACDC-PNECNC", "Normal Condition");
            dic.Add("LDLK-PNECNC", "Normal Condition");

            dic.Add("LAUX-OPEN-AC-PNECNO", "Open Neutral");
            dic.Add("LAUX-OPEN-DC-PNECNO", "Open Neutral");
            dic.Add("LAUX-OPEN-ACDC-PNECNO", "Open Neutral");
            dic.Add("LAUX-GND-AC-PNECNO", "Open Neutral");
            dic.Add("LAUX-GND-DC-PNECNO", "Open Neutral");
            dic.Add("LAUX-GND-ACDC-PNECNO", "Open Neutral");
            dic.Add("LDLK-PNECNO", "Open Neutral");

            dic.Add("LAUX-OPEN-AC-PNEONC", "Open Earth");
            dic.Add("LAUX-OPEN-DC-PNEONC", "Open Earth");
            dic.Add("LAUX-OPEN-ACDC-PNEONC", "Open Earth");
            dic.Add("LAUX-GND-AC-PNEONC", "Open Earth");
            dic.Add("LAUX-GND-DC-PNEONC", "Open Earth");
            dic.Add("LAUX-GND-ACDC-PNEONC", "Open Earth");
            dic.Add("LDLK-PNEONC", "Open Earth");
            // The reversed-mains LAUX and LDLK codes follow the Open Earth lines directly.
            dic.Add("LAUX-OPEN-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LAUX-OPEN-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LAUX-OPEN-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LAUX-GND-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LAUX-GND-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LAUX-GND-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("LDLK-PRECNC", "Normal Condition- Reversed Mains");

            dic.Add("LAUX-OPEN-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LAUX-OPEN-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LAUX-OPEN-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LAUX-GND-AC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LAUX-GND-DC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LAUX-GND-ACDC-PRECNO", "Open Neutral- Reversed Mains");
            dic.Add("LDLK-PRECNO", "Open Neutral- Reversed Mains");

            dic.Add("LAUX-OPEN-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LAUX-OPEN-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LAUX-OPEN-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LAUX-GND-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LAUX-GND-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LAUX-GND-ACDC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("LDLK-PREONC", "Open Earth- Reversed Mains");

            // The ECNC, AEC and AEO suffixes appear only in these small groups of three, one code
            // per current type.
            dic.Add("SPAT-AC-ECNC", "Shorted Mains");
            dic.Add("SPAT-DC-ECNC", "Shorted Mains");
            dic.Add("SPAT-ACDC-ECNC", "Shorted Mains");

            dic.Add("LSAF-AC-AEC", "Closed Earth");
            dic.Add("LSAF-DC-AEC", "Closed Earth");
            dic.Add("LSAF-ACDC-AEC", "Closed Earth");

            // Here the AEO suffix leads to Open Earth, while in the leakage families PNEONC does,
            // so one label is reached from several suffixes.
            dic.Add("LSAF-AC-AEO", "Open Earth");
            dic.Add("LSAF-DC-AEO", "Open Earth");
            dic.Add("LSAF-ACDC-AEO", "Open Earth");

            // DIFF codes have no current-type part, so there is one code for each condition.
            dic.Add("DIFF-PNECNC", "Normal Condition");
            dic.Add("DIFF-PNEONC", "Open Earth");
            dic.Add("DIFF-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DIFF-PREONC", "Open Earth- Reversed Mains");

            // DIRL covers four conditions over three current types, twelve codes in all, and none
            // of them is an Open Neutral code.
            dic.Add("DIRL-AC-PNECNC", "Normal Condition");
            dic.Add("DIRL-DC-PNECNC", "Normal Condition");
            dic.Add("DIRL-ACDC-PNECNC", "Normal Condition");
            dic.Add("DIRL-AC-PNEONC", "Open Earth");
            dic.Add("DIRL-DC-PNEONC", "Open Earth");
            dic.Add("DIRL-ACDC-PNEONC", "Open Earth");
            dic.Add("DIRL-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DIRL-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DIRL-ACDC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DIRL-AC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("DIRL-DC-PREONC", "Open Earth- Reversed Mains");
            dic.Add("DIRL-ACDC-PREONC", "Open Earth- Reversed Mains");

            // DMAP has only the normal condition, once forward and once reversed, for each current
            // type.
            dic.Add("DMAP-AC-PNECNC", "Normal Condition");
            dic.Add("DMAP-DC-PNECNC", "Normal Condition");
            dic.Add("DMAP-ACDC-PNECNC", "Normal Condition");
            dic.Add("DMAP-AC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DMAP-DC-PRECNC", "Normal Condition- Reversed Mains");
            dic.Add("DMAP-ACDC-PRECNC", "Normal Condition- Reversed Mains");

            // Three keys map to the Checklist label, one of them the label text itself.
            dic.Add("CHECKPF", "Checklist");
            dic.Add("CHECKPFNA", "Checklist");
            dic.Add("Checklist", "Checklist");
            dic.Add("USERMSG", "User message");
            // OVERALL maps to itself, so its label is also a key in _languageTranslator, like
            // every other label here.
            dic.Add("OVERALL", "OVERALL");
        }

        /// <summary>
        /// Builds _languageTranslator from scratch, creating a new Dictionary first so that a
        /// repeated call does not collide with keys from an earlier run. Any exception inside is
        /// caught and dropped, such as ArgumentException from adding a key twice. The dictionary
        /// then keeps only the entries added before the failing line, and no error reaches the
        /// caller.
        /// </summary>
        private static void LoadReportDictionary()
        {
            try
            {
                // Assigned inside the try, so if a later Add fails, the field still refers to the
                // partly filled dictionary.
                _languageTranslator = new Dictionary<string, string>();

                // Each value is a number, then "::", then text. Keys use the default ordinal,
                // case-sensitive comparison.
                _languageTranslator.Add("Test Setup", "28084::Test Setup");
                _languageTranslator.Add("DUT Information", "28043::DUT Information");
                // Keys keep their exact spacing. "Operator ID :" has a space before the colon
                // while its value text does not, and "Pause after Power ON:" below has no such
                // space, so a lookup with different spacing finds nothing.
                _languageTranslator.Add("Operator ID :", "28044::Operator ID:");
                _languageTranslator.Add("Equipment Number :", "28045::Equipment Number:");
                _languageTranslator.Add("Calibration Tech :", "28046::Calibration Tech :");
                _languageTranslator.Add("Serial Number :", "28047::Serial Number :");
                _languageTranslator.Add("Calibration Date :", "28048::Calibration Date :");
                _languageTranslator.Add("Manufacturer :", "28049::Manufacturer:");
                _languageTranslator.Add("Firmware Version :", "28050::Firmware Version :");
                _languageTranslator.Add("Model :", "28051::Model:");
                _languageTranslator.Add("Location :", "28052::Location:");
                _languageTranslator.Add("Date & Time :", "28091::Date & Time :");
                _languageTranslator.Add("Other :", "28053::Other:");
                _languageTranslator.Add("JOB Name :", "28054::JOB Name:");
                _languageTranslator.Add("Template Information", "28055::Template Information");
                _languageTranslator.Add("Template Name :", "28056::Template Name:");
                _languageTranslator.Add("Pause after Power ON:", "28058::Pause after Power ON:");
                _languageTranslator.Add("Pause before Power OFF:", "28059::Pause before Power OFF:");
                _languageTranslator.Add("Power ON delay:", "28060::Power ON delay:");
                _languageTranslator.Add("Power OFF delay:", "28061::Power OFF delay:");
                _languageTranslator.Add("Test Speed:", "28062::Test Speed:");
                _languageTranslator.Add("Test Mode:", "28063::Test Mode:");
                _languageTranslator.Add("Halt on Test Failure:", "28064::Halt on Test Failure:");
                _languageTranslator.Add("Multi PE Test:", "28065::Multi PE Test:");
                _languageTranslator.Add("Include Time:", "28066::Include Time:");
                _languageTranslator.Add("Multi Resstore:", "28067::Multi Resstore:");
                _languageTranslator.Add("Insulation Resistance Voltage:", "28068::Insulation Resistance Voltage:");
                _languageTranslator.Add("Reverse Polarity:", "28069::Reverse Polarity:");
                _languageTranslator.Add("Multi Enclosure Test :", "28070::Multi Enclosure Test :");
                _languageTranslator.Add("PLC Configuration-Applied part setup", "28071::PLC Configuration-Applied part setup");
                _languageTranslator.Add("AP Name", "28072::AP Name");
                _languageTranslator.Add("AP Type", "28073::AP Type");
                _languageTranslator.Add("AP Num", "28074::AP Num");
                _languageTranslator.Add("ESA615 Test Results", "28075::ESA615 Test Results");
                // This key matches the label that InitializeTestElementNames stores for the
                // OVERALL code.
                _languageTranslator.Add("OVERALL", "28076::OVERALL");
                _languageTranslator.Add("Test Name", "28078::Test Name");
                _languageTranslator.Add("Value", "28079::Value");
                _languageTranslator.Add("High Limits", "28080::High Limits");
                _languageTranslator.Add("Low Limits", "28081::Low Limits");
                _languageTranslator.Add("Status", "28082::Status");
                _languageTranslator.Add("Signature", "28083::Signature");
                _languageTranslator.Add("Mains Voltage", "28001::Mains Voltage");
                _languageTranslator.Add("Insulation Resistance", "28007::Insulation Resistance");
                _languageTranslator.Add("Earth Leakage Current", "28008::Earth Leakage Current");
                _languageTranslator.Add("Enclosure Leakage Current", "28009::Enclosure Leakage Current");
                _languageTranslator.Add("Patient Leakage Current", "28010::Patient Leakage Current");
                _languageTranslator.Add("Mains on Applied Parts", "28011::Mains on Applied Parts");
                _languageTranslator.Add("Patient Auxiliary Current", "28012::Patient Auxiliary Current");
                _languageTranslator.Add("Alternative Applied Part Leakage", "28013::Alternative Applied Part Leakage");
                _languageTranslator.Add("Alternative Equipment Leakage", "28014::Alternative Equipment Leakage");
                _languageTranslator.Add("Differential Leakage", "28015::Differential Leakage");
                _languageTranslator.Add("Direct Equipment Leakage", "28016::Direct Equipment Leakage");
                _languageTranslator.Add("Direct Applied Part Leakage", "28017::Direct Applied Part Leakage");
                // From here through Closed Earth, the keys are the labels stored in
                // GlobalDataClass._htTestNames, so every test code's label has an entry.
                _languageTranslator.Add("Live to Neutral", "28019::Live to Neutral");
                _languageTranslator.Add("Neutral to Earth", "28020::Neutral to Earth");
                _languageTranslator.Add("Live to Earth", "28021::Live to Earth");
                _languageTranslator.Add("Protective Earth Resistance", "28002::Protective Earth Resistance");
                _languageTranslator.Add("Equipment Current", "28003::Equipment Current");
                _languageTranslator.Add("Mains to Protective Earth", "28022::Mains to Protective Earth");
                _languageTranslator.Add("Applied Parts to Protective Earth", "28023::Applied Parts to Protective Earth");
                _languageTranslator.Add("Mains to Applied Parts", "28024::Mains to Applied Parts");
                _languageTranslator.Add("Mains to Non-Earth Accessible Conductive Part", "28025::Mains to Non-Earth Accessible Conductive Part");
                _languageTranslator.Add("Applied Parts to Non-Earth Accessible Conductive Part", "28026::Applied Parts to Non-Earth Accessible Conductive Part");
                _languageTranslator.Add("Normal Condition", "28027::Normal Condition");
                _languageTranslator.Add("Open Neutral", "28028::Open Neutral");
                // The key is written "- Reversed Mains" with a space, to match the stored labels,
                // while the text after "::" is written differently. Only the key form finds the
                // entry.
                _languageTranslator.Add("Normal Condition- Reversed Mains", "28030::Normal Condition-Reversed mains");
                _languageTranslator.Add("Open Neutral- Reversed Mains", "28031::Open Neutral-Reversed Mains");
                _languageTranslator.Add("Open Earth", "28029::Open Earth");
                _languageTranslator.Add("Open Earth- Reversed Mains", "28032::Open Earth-Reversed Mains");
                _languageTranslator.Add("Single Fault Condition", "28036::Single Fault Condition");
                _languageTranslator.Add("Single Fault Condition- Reversed Mains", "28033::Single Fault Condition-Reversed Mains");
                _languageTranslator.Add("Shorted Mains", "28034::Shorted Mains");
                _languageTranslator.Add("Closed Earth", "28035::Closed Earth");
                // Checklist and User message complete the set of labels used by the test codes.
                _languageTranslator.Add("Checklist", "28085::Checklist");
                _languageTranslator.Add("User message", "28086::User message");
                _languageTranslator.Add("Standard :", "28057::Standard:");
                _languageTranslator.Add("Date :", "28042::Date :");
                _languageTranslator.Add("Classification:", "28092::Classification:");


                _languageTranslator.Add("Test Results in ESA615", "28087::Test Results in ESA615");
                _languageTranslator.Add("Test Sequences in ESA615", "28089::Test Sequences in ESA615");
                _languageTranslator.Add("Job Orders in ESA615", "28088::Job Orders in ESA615");



            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the host exe path by dropping the last two folders from the startup path. For
        /// example C:\A\B\Plugins\X gives C:\A\B\Ansur.exe (and /A/B/Ansur.exe off Windows).
        /// </summary>
        private static string GetAnsurversion()
        {
            // Application.StartupPath is the folder that holds the running executable.
            string strExePath = System.Windows.Forms.Application.StartupPath;
            // Splits on both separator kinds, so mixed separators still give one segment per
            // folder. For C:\A\B\Plugins\X this gives five segments, and the loop keeps the first
            // three.
            string[] strExeDirs = strExePath.Split('\\', '/');

            string strAnsurPath = string.Empty;
            // intCount is Length minus 2. A path with two or fewer segments gives zero or fewer
            // passes, so the path becomes only "Ansur.exe".
            for (int intCount = strExeDirs.Length - 2, intIndex = 0; intIndex < intCount; intIndex++)
            {
                // Each kept segment gets the platform separator after it, so the drive segment C:
                // becomes C:\ and the path ends in a separator, ready for the file name.
                strAnsurPath = strAnsurPath + strExeDirs[intIndex] + System.IO.Path.DirectorySeparatorChar;
            }

            // GetVersionInfo throws FileNotFoundException when no file exists at the built path,
            // and neither this method nor OnApplicationStart catches it.
            System.Diagnostics.FileVersionInfo v = System.Diagnostics.FileVersionInfo.GetVersionInfo(strAnsurPath + "Ansur.exe");
            // FileBuildPart is left out, so a file version of 5.2.0.1234 gives "5.2.1234".
            return string.Format("{0}.{1}.{2}", v.FileMajorPart, v.FileMinorPart, v.FilePrivatePart);
        }
    }
}
