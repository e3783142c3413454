/*
 * Keeps string entries in a Hashtable while also recording the order they were added, so they can
 * be read back by position as well as by key. Add appends each key to a comma-terminated string,
 * and the int indexer and GetKeyName split that string to turn a position into a key. Disposing
 * clears the table. CSVData only holds one instrument data field.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using FTD2XX_NET;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;



namespace AnsurESA615Mini
{
    internal class CSVData
    {
        //-------------------------------------------------------------------------
        InstrumentTemplateData _itdInstrumentData; // 硬體環境資料
        //-------------------------------------------------------------------------
    }
    //------------------------------------------------------------------------------
    // 指令集的 Collection
    internal class CustomHashTable : Hashtable, IDisposable
    {
        //--------------------------------------------------------------------------
        private bool _boolDispose = false;
        //--------------------------------------------------------------------------
        private string _strKeys = String.Empty; // 儲存目前 Hashtable 中存在的索引
        //--------------------------------------------------------------------------
        internal object this[int intIndex]
        {
            // Position follows the order of Add calls: with keys "A" and "B" stored as "A,B,",
            // Split gives "A", "B", "", so index 1 looks up the value under "B", while a negative
            // index or one past the parts returns null.
            get
            {
                int intI = 0;
                string[] arrayKeys = _strKeys.Split(',');
                for (intI = 0; intI < arrayKeys.Length; intI++)
                {
                    if (intI == intIndex)
                    {
                        return this[(object)arrayKeys[intI]];
                    }
                }
                return null;
            }
        }
        //--------------------------------------------------------------------------
        internal string GetKeyName(int intIndex)
        {
            // Same position walk as the indexer, but it returns the key itself, or an empty string
            // when the index falls outside the split parts.
            int intI = 0;
            string[] arrayKeys = _strKeys.Split(',');
            for (intI = 0; intI < arrayKeys.Length; intI++)
            {
                if (intI == intIndex)
                {
                    return arrayKeys[intI];
                }
            }
            return String.Empty;
        }
        //--------------------------------------------------------------------------
        internal void Add(string strKey, string strValue)
        {
            // A duplicate key makes base.Add throw before the key string changes, so each key is
            // recorded once.
            base.Add(strKey, strValue);
            // A key that itself contains a comma would split into extra positions.
            _strKeys += strKey + ",";
        }
        //--------------------------------------------------------------------------
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);//告訴 GC 不要呼叫解構函式
        }
        //--------------------------------------------------------------------------
        private void Dispose(bool boolDisposing)
        {
            // Clear runs only on the explicit Dispose path, and the flag is set either way, so
            // later calls do nothing.
            if (!_boolDispose)
            {
                if (boolDisposing && this != null)
                {
                    this.Clear();
                }
            }
            _boolDispose = true;
        }
        //---------------------------------------------------------------------------
    }

}
