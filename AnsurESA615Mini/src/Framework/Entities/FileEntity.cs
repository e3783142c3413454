/*
 * Plain holder that pairs a file's text with a status flag. Both properties read and write their
 * fields without checks, and Status starts as false.
 */
namespace AnsurESA615Mini.Framework.Entities
{
    public class FileEntity
    {
        #region variables
        string _strFileContent;
        bool _blnstatus;
        #endregion

        #region Properties
        public string FileContent
        {
            set { _strFileContent = value; }
            get { return _strFileContent; }
        }

        public bool Status
        {
            set { _blnstatus = value; }
            get { return _blnstatus; }
        }


        #endregion
    }
}
