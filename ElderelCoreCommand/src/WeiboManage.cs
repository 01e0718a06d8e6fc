/*
 * Command object for the EB_WEIBO_MANAGE table in SQLite. Callers pass an action name in args[0]
 * and a key in args[1] to ExecuteSelect, ExecuteUpdate or ExecuteEasy, each of which routes to the
 * matching query method. A non-empty key replaces the stored Weibo ID before dispatch. An action
 * name that no switch knows returns null, or an empty string from ExecuteUpdate. WBTableInfo
 * builds, on first use, an empty table with the WM_ column layout.
 */
using System;
using System.Data;
using Elderel.Core.Facade;
using Elderel.Core.Command.Codes;
using System.Windows.Forms;


namespace Elderel.Core.Command
{
    public class WeiboManage : CommandBase
    {
        private DataTable fWBTableInfo;

        public DataTable WBTableInfo
        {
            get
            {
                // Built on first read and cached; assigning null through the setter makes the next
                // read build it again.
                if(fWBTableInfo==null)
                {
                    fWBTableInfo = DataSetUtil.Instance().CreateDataTable("WBInfo",
                        "WM_ID",
                        "WM_FILE_NAME",
                        "WM_ALIAS_NAME",
                        "WM_FILE_PHYSICAL_PATH",
                        "WM_ALIAS_PHYSICAL_PATH",
                        "WM_IMG_FILE_PATH",
                        "WM_FILE_PATH",
                        "WM_ALIAS_VIRTUAL_PATH",
                        "WM_FILE_SIZE",
                        "WM_PLAY_LENGTH",
                        "WM_Size",
                        "WM_type",
                        "WM_ZipName",
                        "WM_UPLOAD_TIME",
                        "WM_CREATE_ID",
                        "WM_CREATE_ORG",
                        "WM_CREATE_DATE",
                        "WM_UPDATE_ID",
                        "WM_UPDATE_ORG",
                        "WM_UPDATE_DATE",
                        "WM_NOTE",
                        "WM_BAK_FIELD");
                }
                return fWBTableInfo;
            }
            set
            {
                fWBTableInfo = value;
            }
        }

        private string fWeiboId = "";

        /// <summary>
        /// 要处理的数据类型
        /// </summary>
        private string fdataType = "";
        /// <summary>
        /// Per-instance access block, created with an empty name like the static block in
        /// TaskProcess.
        /// </summary>
        public Elderel.SqliteData.SqliteAccessBlock Sqlite = Elderel.SqliteData.SqliteAccessBlock.CreateBlock("");

        public WeiboManage()
        {
            fWBTableInfo = null;
        }
        public WeiboManage(string ID)
            : this()
        {
            // Stores the Weibo ID; the Execute methods overwrite it whenever they receive a
            // non-empty key.
            fWeiboId = ID;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Plain Execute handles no actions and returns null.
        /// </summary>
        public override object Execute(params object[] args)
        {
            return null;
        }

        public override object ExecuteSelect(params object[] args)
        {
            DataSet ds = null;
            // args[0] names the action and args[1] is the key; both must be non-null, since
            // ToString is called on them.
            source = args[0].ToString();
            KeyID = args[1].ToString();
            if (!string.IsNullOrEmpty(KeyID))
            {
                fWeiboId = KeyID;
            }
            switch (source)
            {
                case "GetWeiboInfo":
                    ds = this.GetWeiboInfo();
                    break;
                default:
                    break;
            }
            return ds;
        }

        public override object ExecuteUpdate(params object[] args)
        {
            source = args[0].ToString();
            KeyID = args[1].ToString();
            if (!string.IsNullOrEmpty(KeyID))
            {
                fWeiboId = KeyID;
            }
            switch (source)
            {
                case "UpdateItemInfo":
                    // args[2] is the virtual path, args[3] the size, args[4] the Weibo ID and
                    // args[5] the file size, in the order UpdateItemInfo declares.
                    UpdateItemInfo(args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString());
                    break;
                default:
                    break;
            }
            return "";
        }

        public override object ExecuteEasy(params object[] args)
        {
            object tempReturn = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            if (!string.IsNullOrEmpty(KeyID))
            {
                fWeiboId = KeyID;
            }
            switch (source)
            {
                case "IsExistWBName":
                    tempReturn = IsExistWBName(args[2].ToString());
                    break;
                case "InsertItemReturnId":
                    // args[2] to args[7] map in order to the six parameters of InsertItemReturnId.
                    tempReturn = InsertItemReturnId(args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString(), args[6].ToString(), args[7].ToString());
                    break;
                default:
                    break;
            }
            return tempReturn;
        }

        /// <summary>
        /// 添加微博
        /// </summary>
        public string InsertItemReturnId(string WMid, string filename, string virtualPath, string virtualImgPath, string fileSize, string WMSize)
        {
            // The insert and last_insert_rowid run as one command, so the returned scalar is the
            // SQLite rowid of the new row, not WMid; WM_NOTE receives the application startup
            // path.
            string sql = "INSERT INTO EB_WEIBO_MANAGE (WM_ID,WM_FILE_NAME,WM_IMG_FILE_PATH,WM_FILE_PATH,WM_FILE_SIZE,WM_Size,WM_UPLOAD_TIME,WM_CREATE_ID,WM_CREATE_DATE,WM_UPDATE_ID,WM_NOTE) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}');SELECT last_insert_rowid();";

            sql = string.Format(sql, EscapeSql(WMid), EscapeSql(filename), EscapeSql(virtualImgPath), EscapeSql(virtualPath), EscapeSql(fileSize), EscapeSql(WMSize), DateChange.GetDate(DateTime.Now), UserInfo.UserID, DateChange.GetDate(DateTime.Now), UserInfo.UserID, EscapeSql(Application.StartupPath));

            return Sqlite.ExecuteScalar(sql).ToString();
        }

        /// <summary>
        /// 覆盖
        /// </summary>
        public void UpdateItemInfo(string virtualPath, string WMSize, string WMid, string fileSize)
        {
            // Placeholders {5} and {6} are out of SET order: {5} is the WM_ID in the WHERE clause
            // and {6} is the startup path written to WM_NOTE.
            string sql = "UPDATE EB_WEIBO_MANAGE SET WM_FILE_PATH='{0}',WM_Size='{1}',WM_FILE_SIZE='{2}',WM_UPDATE_ID='{3}',WM_UPDATE_DATE='{4}',WM_NOTE='{6}' WHERE WM_ID='{5}'";
            sql = string.Format(sql, EscapeSql(virtualPath), EscapeSql(WMSize), EscapeSql(fileSize), UserInfo.UserID, DateChange.GetDate(DateTime.Now), EscapeSql(WMid), EscapeSql(Application.StartupPath));
            Sqlite.ExecuteNonQuery(sql);
        }

        public bool IsExistWBName(string name)
        {
            try
            {
                string Sql = string.Format("SELECT COUNT(*) FROM EB_WEIBO_MANAGE WHERE WM_FILE_NAME ='{0}'", EscapeSql(name));
                // Any positive count means the name is already taken; a failed query is reported
                // as false.
                if (Convert.ToInt32(Sqlite.ExecuteScalar(Sql)) > 0) return true;
                return false;
            }
            catch { return false; }
        }

        public DataSet GetWeiboInfo()
        {
            DataSet ds = new DataSet();
            // Returns every row of EB_WEIBO_MANAGE; the query result replaces the empty DataSet
            // created just before.
            ds = Sqlite.ExecuteDateSet("SELECT * FROM EB_WEIBO_MANAGE");
            return ds;
        }

    }
}
