/*
 * Plain value record of a name, a lead count, a type string and a group flag.
 */
namespace AnsurESA615Mini
{
    public struct AppliedPart
    {
        public string _strName;

        public int _intLeads;

        public string _strType;

        public bool _blnGroup;
    }
}
