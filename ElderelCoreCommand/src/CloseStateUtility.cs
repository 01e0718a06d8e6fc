/*
 * Stores yes/no settings that can also be unset, using the AppSetUtility key/value store. One
 * shared instance handles a fixed CloseState key and one key for each RemindName member. Each
 * value is written as "1" for true, "0" for false, or null to clear it, and is read back the same
 * way. This lets callers tell an unset setting from an explicit false. Execute sends the
 * GetRemindState and SetRemindState command names to the matching methods.
 */
using Elderel.Core.Model;
using System.Windows.Forms;
using Elderel.Core.Command.Codes;
using Elderel.SqliteData;
using Elderel.Core.Command;
namespace Elderel.Core.Command
{
    /// <summary>
    /// 关机弹出设置状态类  
    /// </summary>
    public class CloseStateUtility : CommandBase 
    { 
        private CloseStateUtility() { }
        private static CloseStateUtility _closeStateUtility = null;

        /// <summary>
        /// Created lazily on the first call and then reused, so every caller shares one instance.
        /// </summary>
        public static CloseStateUtility Instance()
        { 
            if (_closeStateUtility == null)
            {
                _closeStateUtility = new CloseStateUtility();
                 
            }
            return _closeStateUtility;
             
        }

        public override object Execute(params object[] args)
        {
            object obj = null;
            // args[0] names the operation. args[1] must be a boxed RemindName, and for a set
            // args[2] must be a bool or null, or the cast throws. Unknown names and every set
            // return null.
            string type = args[0].ToString();
            switch (type)
            {
                case "GetRemindState":
                    obj = GetRemindState((RemindName)args[1]);
                    break;
                case "SetRemindState":
                    SetRemindState((RemindName)args[1], (bool?)args[2]);
                    break; 
            }
            return obj;
        }
         
        #region 属性
        /// <summary>
        /// 关机专用参数
        /// 从数据库获取close状态
        /// </summary>
        public bool? CloseState
        {
            get 
            {
                // Uses the same "1"/"0"/null encoding as the remind keys, under the fixed key
                // "CloseState".
                string strState = AppSetUtility.Instance().GetValue("CloseState");
                if (strState == null)
                {
                    return null;
                }
                return strState == "1";
            }
            set
            {
                string strState = null;
                if (value != null)
                {
                    strState = value == true ? "1" : "0";
                }
                AppSetUtility.Instance().SetValue("CloseState", strState);
            }
        }
         
        public bool? GetRemindState(RemindName name)
        {
            // The storage key is the enum member's name, so renaming a RemindName member moves its
            // setting to a new key.
            string strState = AppSetUtility.Instance().GetValue(name.ToString());
            if (strState == null)
            {
                return null;
            }
            // Any stored text other than "1" reads as false.
            return strState == "1";
        }
         
        public void SetRemindState(RemindName name,bool? value)
        {
            string strState = null;
            if (value != null)
            {
                strState = value == true ? "1" : "0";
            }
            AppSetUtility.Instance().SetValue(name.ToString(),strState);
        }
        #endregion
    }
}
