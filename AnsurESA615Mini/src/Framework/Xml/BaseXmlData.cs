/*
 * Base class for XML data handlers, giving subclasses a way to build AppliedPart objects and to
 * convert applied-part classes between the numeric codes "1"-"5" and text labels such as "BF".
 * InitializeApplierPart passes the class through GetAppliedPartClassName, so the stored type is
 * always the label form when the code is known. The two mapping methods are nearly inverse, but
 * "CF-Pad" maps to "3" while "3" maps back to "CF", so that round trip does not return the input.
 */
using Microsoft.Win32;
using AnsurESA615Mini.Framework.Entities;

namespace AnsurESA615Mini.Framework.Xml
{
    /// <summary>
    /// 基本XML數據操作類
    /// </summary>
    public class BaseXmlData
    {
        #region 初始化Applied Part 電極子模塊
        /// <summary>
        /// 初始化Applied Part 電極子模塊
        /// </summary>
        protected AppliedPart InitializeApplierPart(string strAppliedPartName, string strClassName, int intLeads, bool blnGroup)
        {
            // The class is converted before it is stored. For example, "2" becomes "BF", while a
            // value that is already a label, such as "BF", is stored unchanged.
            return new AppliedPart()
            {
                _strName = strAppliedPartName,
                _strType = GetAppliedPartClassName(strClassName),
                _intLeads = intLeads,
                _blnGroup = blnGroup
            };
        }
        #endregion

        #region 根據AppliedPart類別	(1=B, 2=BF, 3=CF, 4= non Isol, 5=ISOL)獲得對應的Wifi固件中類別字符
        protected string GetAppliedPartClassName(string strClassName)
        {
            // The result starts as the input, so any unknown value, including null (which falls to
            // default), comes back as given.
            string strClassValue = strClassName;

            switch (strClassName)
            {
                case "1":
                    strClassValue = "B";
                    break;
                case "2":
                    strClassValue = "BF";
                    break;
                case "3":
                    strClassValue = "CF";
                    break;
                case "4":
                    strClassValue = "Non Isol";
                    break;
                case "5":
                    strClassValue = "Isol";
                    break;
                default:
                    break;
            }

            return strClassValue;
        }
        #endregion

        #region 根據Wifi固件中類別字符串獲得對應的AppliedPart類別(1=B, 2=BF, 3=CF, 4= non Isol, 5=ISOL) 
        protected string GetAppliedPartClassNumber(string strClassName)
        {
            // As in the mapping above, unrecognised labels pass through unchanged instead of being
            // rejected.
            string strClassValue = strClassName;

            switch (strClassName)
            {
                case "B":
                    strClassValue = "1";
                    break;
                case "BF":
                    strClassValue = "2";
                    break;
                case "CF":
                // Two labels share code "3", so this mapping is many-to-one.
                case "CF-Pad":
                    strClassValue = "3";
                    break;
                case "Non Isol":
                    strClassValue = "4";
                    break;
                case "Isol":
                    strClassValue = "5";
                    break;
                default:
                    break;
            }

            return strClassValue;
        }
        #endregion
    }
}
