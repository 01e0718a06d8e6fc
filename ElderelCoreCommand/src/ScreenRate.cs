/*
 * Manages screen-resolution rows in the SQLite table EB_SCREEN_RATE through one static access
 * block shared by all instances. The command entry points read an operation name from args[0] and
 * a key from args[1]. Only ExecuteSelect with "GetScreenRateInfo" and ExecuteInsert with
 * "InsertScreenRate" run a query; the other entry points return null. The static methods can also
 * be called directly. They build SQL text with single quotes doubled, and the write methods report
 * failure as false instead of throwing.
 */
using System;
using Elderel.SqliteData;
using System.Data;
using Elderel.Core.Command.Codes;

namespace Elderel.Core.Command
{
    public class ScreenRate:CommandBase
    {
        /// <summary>
        /// Static, so every instance and every static method use the same access block.
        /// </summary>
        public static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");

        public override object Execute(params object[] args)
        {
            object result = null;
            string method = args[0].ToString();
            switch (method)
            {
                case "GetConfigInfo":
                    break;
                default:
                    break;
            }
            return result;
        }
        public override object ExecuteSelect(params object[] args)
        {
            // Starts as an empty DataSet, so an unknown operation name returns an empty set, not
            // null.
            DataSet ds = new DataSet();
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "GetScreenRateInfo":
                    ds = GetScreenRateInfo();
                    break;
                default:
                    break;

            }

            return ds;
        }
        public override object ExecuteInsert(params object[] args)
        {
            object result = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "InsertScreenRate":
                    // The values of each row are passed as the params array, in column order,
                    // so InsertScreenRate reads them as args[0..7].
                    bool inserted = true;
                    // args[2] must be a DataTable whose columns are in the insert's order: ID,
                    // width, height, rate, note, creator, create time, then SR_Alter.
                    foreach (DataRow row in ((DataTable)args[2]).Rows)
                        inserted = InsertScreenRate(row.ItemArray) && inserted;
                    result = inserted;
                    break;
                default:
                    break;

            }

            return result;
        }
        public override object ExecuteDelete(params object[] args)
        {
            object result = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "DeleteResourceData":
                    break;

                default:
                    break;
            }

            return result;
        }

        public override object ExecuteEasy(params object[] args)
        {
            object result = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "GetResourceInfoData":
                    break;

                default:
                    break;
            }

            return result;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteIdList(string ids)
        {
            // Null, empty or whitespace-only input gives an empty string.
            if (ids == null || ids.Trim().Length == 0) { return string.Empty; }
            // Turns a comma-separated ID list into quoted SQL literals, e.g. a, 'b',c'd gives
            // 'a','b','c''d'. An item already wrapped in quotes is unwrapped and un-doubled first,
            // so it isn't quoted twice.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string id = parts[i].Trim();
                if (id.Length >= 2 && id[0] == '\'' && id[id.Length - 1] == '\'')
                    id = id.Substring(1, id.Length - 2).Replace("''", "'");
                parts[i] = "'" + EscapeSql(id) + "'";
            }
            return string.Join(",", parts);
        }

        #region 获取屏幕分辨率列表
        public static DataSet GetScreenRateInfo()
        {
            DataSet ds = new DataSet();
            // Newest first by SR_CREATETIME; with no arguments, string.Format just returns the
            // text.
            string sel = string.Format("SELECT * FROM EB_SCREEN_RATE ORDER BY SR_CREATETIME DESC");

            ds = Sqlite.ExecuteDateSet(sel);

            return ds;
        }

        /// <summary>
        /// 根据屏幕分辨率获取记录
        /// </summary>
        /// <param name="screenRate"></param>
        /// <param name="creater"></param>
        /// <returns></returns>
        public static DataSet GetScreenRateInfoBySRC(string screenRate, string creater)
        {
            DataSet ds = new DataSet();
            // Matches on both the resolution text and the creator, so the same resolution from
            // different creators comes back as separate rows.
            string sel = string.Format("SELECT * FROM EB_SCREEN_RATE  WHERE  SR_SCREENRATE ='{0}' AND SR_CREATER ='{1}' ", EscapeSql(screenRate), EscapeSql(creater));

            ds = Sqlite.ExecuteDateSet(sel);

            return ds;
        }


        /// <summary>
        /// 删除屏幕分辨率
        /// </summary>
        /// <param name="IDs">删除列表</param>
        public static bool DeleteScreenRate(string IDs)
        {
            try
            {
                // Any exception from the delete is caught and reported as false; true means the
                // statement ran, not that any row matched.
                Sqlite.ExecuteNoquery(string.Format("DELETE FROM EB_SCREEN_RATE WHERE SR_ID in ({0}) ", QuoteIdList(IDs)));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 增加屏幕分辨率
        /// </summary>
        /// <param name="args">分辨率信息</param>
        /// <returns>是否插入成功</returns>
        public static bool InsertScreenRate(params object[] args)
        {
            try
            {
                // Eight quoted placeholders are filled in args order. Index 7 goes through
                // Convert.ToString, so a null SR_Alter becomes an empty string. A null at indexes
                // 0 to 6 throws on ToString and is reported as false.
                string columns = "'{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}'";
                string columnValues = string.Format(columns, EscapeSql(args[0].ToString()), EscapeSql(args[1].ToString()), EscapeSql(args[2].ToString()),
                         EscapeSql(args[3].ToString()), EscapeSql(args[4].ToString()), EscapeSql(args[5].ToString()), EscapeSql(args[6].ToString()), EscapeSql(Convert.ToString(args[7])));
                string sql = string.Format("INSERT INTO EB_SCREEN_RATE (SR_ID,SR_WIDTH,SR_HEIGHT,SR_SCREENRATE,SR_NOTE,SR_CREATER,SR_CREATETIME,SR_Alter) VALUES( {0} ) ", columnValues);
                Sqlite.ExecuteNoquery(sql);
                return true;
            }
            catch
            {
                return false;
            }

        }
        #endregion

    }
}
