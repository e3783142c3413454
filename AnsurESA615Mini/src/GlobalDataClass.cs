using System.Collections.Generic;

namespace AnsurESA615Mini
{
   public class GlobalDataClass
   {
       /// <summary>
       /// Process-wide static flag that starts false until other code sets it.
       /// </summary>
       public static bool __boolMonitorData = false;

       public static Dictionary<string, string> _htTestNames = new Dictionary<string, string>();

       /// <summary>
       /// Returns the field's own dictionary, so edits through either name change the same shared
       /// map.
       /// </summary>
       public static Dictionary<string, string> TestNames
       {
           get { return _htTestNames; }
       }
    }
}
