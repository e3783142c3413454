/*
 * Static string utilities: one cuts a string into fixed-width pieces numbered from 1, one replaces
 * a trimmed substring, and one turns each listed substring into a space.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnsurESA615Mini.Framework.Util
{
    /// <summary>
    /// 字串操作類
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// 根據字符長度拆分字符串
        /// </summary>
        /// <param name="strValue">源字符串</param>
        /// <returns></returns>
        public static Dictionary<int, string> SplitWithNewLine(string strValue, int intCharCount)
        {
            // Keys start at 1 and follow the order of the pieces, so callers can read them back as
            // line numbers.
            Dictionary<int, string> lines = new Dictionary<int, string>();
            int i;

            // Integer division counts the full-width pieces. For a length of 10 and a width of 4,
            // this gives 10/4 = 2, so key 1 holds characters 0-3 and key 2 holds characters 4-7. A
            // width of 0 throws DivideByZeroException, and an empty string gives an empty
            // dictionary.
            for (i = 0; i < strValue.Length / intCharCount; i++)
            {
                lines.Add(i + 1, strValue.Substring(i * intCharCount, intCharCount));
            }

            // The short tail is added only when characters remain. In the example, 10 > 8, so key
            // 3 gets the last 2 characters. An exact multiple adds no empty entry.
            if (strValue.Length > i * intCharCount)
            {
                lines.Add(i + 1, strValue.Substring(i * intCharCount, strValue.Length - i * intCharCount));
            }

            return lines;
        }

        /// <summary>
        /// 將源字符串中的原始子字符串替換為新的字符串
        /// </summary>
        /// <param name="strValue">源字符串</param>
        /// <param name="strOld">原始子字符串</param>
        /// <param name="strNew">新的字符串</param>
        /// <returns></returns>
        public static string Replace(string strValue, string strOld, string strNew)
        {
            // Both strOld and strNew are trimmed, so whitespace around them is ignored. A null
            // source is returned as null.
            if (strValue != null && strValue.Contains(strOld.Trim()))
            {
                strValue = strValue.Replace(strOld.Trim(), strNew.Trim());
            }
            return strValue;
        }

        /// <summary>
        /// 將字符串中指定的字符替換為空格
        /// </summary>
        /// <param name="strValue">源字符串</param>
        /// <param name="strChars">字符數組</param>
        /// <returns></returns>
        public static string Discard(string strValue, string[] strChars)
        {
            // Replacements run in array order on the growing result, so Discard("a,b;c", new[]
            // {",", ";"}) gives "a b c".
            foreach (string Splitstr in strChars)
            {
                strValue = strValue.Replace(Splitstr, " ");
            }
            return strValue;
        }
    }
}
