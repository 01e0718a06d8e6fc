/*
 * Serves resource-management commands over a shared SQLite block. The four Execute overrides read
 * a command name from args[0] and a key from args[1], then pass the remaining arguments to static
 * methods. Those methods build SQL text for each resource type: video, image, music, flash, text,
 * template and motherboard, plus weibo and an XML-backed online TV list. Caller values go into the
 * SQL only after EscapeSqlText or QuoteSqlTextList has doubled their quotes. Reads come back as
 * DataSets or a single file name; inserts go through a DataSet update and deletes through a
 * non-query.
 */
using Elderel.SqliteData;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 资源管理
    /// </summary>
    public class ResourceManageClass : CommandBase
    {

        /// <summary>
        /// Single SQLite access block shared by every static method below; as a static field it is
        /// created once when the type is initialized, so all instances and calls go through the
        /// same block.
        /// </summary>
        public static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        #region ICommand 成员
        /// <summary>
        /// Returns null without reading args; no command is routed through this generic entry point
        /// here.
        /// </summary>
        public override object Execute(params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Expects args as [command, key, resource type, name filter]; args[0] and args[1] must be
        /// non-null because ToString is called on both before the switch. Only
        /// "GetResourceManageData" is routed, and any other command name returns the empty DataSet
        /// created above.
        /// </summary>
        public override object ExecuteSelect(params object[] args)
        {
            System.Data.DataSet dataset = new System.Data.DataSet();

            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "GetResourceManageData":
                    dataset = GetResourceManageData(args[2].ToString(), args[3].ToString());
                    break;
            }

            return dataset;

        }

        /// <summary>
        /// Expects args as [command, key, resource type, source DataTable, target table name,
        /// column prefix]; args[3] is cast directly, so anything but a DataTable throws
        /// InvalidCastException. An unmatched command returns null rather than false.
        /// </summary>
        public override object ExecuteInsert(params object[] args)
        {
            object Status = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();

            switch (source)
            {
                case "InsertResourceData":
                    Status = InsertResourceData(args[2].ToString(), (System.Data.DataTable)args[3], args[4].ToString(), args[5].ToString());
                    break;



            }

            return Status;
        }

        /// <summary>
        /// Expects [command, key, resource type, quoted name list] and returns the bool from
        /// DeleteResourceData, or null when the command name is not matched.
        /// </summary>
        public override object ExecuteDelete(params object[] args)
        {
            object Status = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "DeleteResourceData":
                    Status = DeleteResourceData(args[2].ToString(), args[3].ToString());
                    break;



            }

            return Status;
        }

        /// <summary>
        /// Expects [command, key, resource type, web name] and returns the file name string from
        /// GetResourceInfoData, or null for an unmatched command.
        /// </summary>
        public override object ExecuteEasy(params object[] args)
        {
            object Status = null;
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "GetResourceInfoData":
                    Status = GetResourceInfoData(args[2].ToString(), args[3].ToString());
                    break;
            }

            return Status;
        }
        #endregion

        #region 资源管理 视频管理 静态资源管理

        /// <summary>
        /// SQL 字符串值转义
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g.
            // O'Neil becomes O''Neil; null passes through as null, which string.Format then
            // renders as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// SQL 字符串值列表转义 e.g:'a.mp4','b.jpg'
        /// </summary>
        private static string QuoteSqlTextList(string list)
        {
            // Null input yields an empty list rather than null, because null is the result
            // reserved for malformed input.
            if (list == null)
            {
                return string.Empty;
            }
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
            int i = 0;
            // Parses a list of single-quoted SQL literals separated by commas or whitespace and
            // rebuilds it, so only quoted items reach an IN (...) clause. Example: "'a.mp4',
            // 'it''s.jpg'" yields the items a.mp4 and it's.jpg, which are re-quoted as
            // "'a.mp4','it''s.jpg'".
            while (i < list.Length)
            {
                char c = list[i];
                if (c == ',' || char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c != '\'')
                {
                    // A bare token such as a.mp4 without quotes rejects the whole list with null.
                    return null;
                }
                System.Text.StringBuilder item = new System.Text.StringBuilder();
                i++;
                while (true)
                {
                    if (i >= list.Length)
                    {
                        // Reaching the end before a closing quote, as in "'a.mp4", also rejects
                        // the list.
                        return null;
                    }
                    if (list[i] == '\'')
                    {
                        // A doubled quote inside an item is an escaped literal quote, so it is
                        // unescaped here and re-escaped by EscapeSqlText below; a lone quote ends
                        // the item.
                        if (i + 1 < list.Length && list[i + 1] == '\'')
                        {
                            item.Append('\'');
                            i += 2;
                            continue;
                        }
                        i++;
                        break;
                    }
                    item.Append(list[i]);
                    i++;
                }
                items.Add("'" + EscapeSqlText(item.ToString()) + "'");
            }
            // Items are joined with bare commas; input that is empty or holds only separators
            // gives an empty string.
            return string.Join(",", items);
        }

        /// <summary>
        /// 资源管理 视频管理 静态资源管理 DataSet
        /// </summary>
        /// <param name="Type">e.g:Video Image Music Flash Text</param>
        /// <param name="strName">缺省名称为""</param>
        /// <returns>资源管理 视频管理信息 DataSet</returns>
        public static System.Data.DataSet GetResourceManageData(string Type, string strName)
        {
            System.Data.DataSet dSet = new System.Data.DataSet();
            string strSql = "";
            // Each known Type picks its table and column prefix, joins UR_USERS on the creator ID,
            // and adds a LIKE '%name%' filter only when strName is non-empty. Video rows have no
            // ORDER BY, while the other table-backed types sort by creation date ascending. An
            // unknown Type leaves dSet as the empty DataSet created above.
            switch (Type)
            {
                case "Video":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_VIDEO_MANAGE INNER JOIN UR_USERS ON VM_CREATE_ID = USER_ID");
                    }
                    else
                    {
                        // Escaping keeps a quote in the search text inside the literal; LIKE
                        // wildcards such as % or _ in strName are not escaped, so they still act
                        // as patterns.
                        strSql = string.Format("SELECT * FROM EB_VIDEO_MANAGE INNER JOIN UR_USERS ON VM_CREATE_ID = USER_ID WHERE VM_FILE_NAME LIKE '%{0}%'", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Image":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_IMAGE_MANAGE INNER JOIN UR_USERS ON IM_CREATE_ID = USER_ID ORDER BY IM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_IMAGE_MANAGE INNER JOIN UR_USERS ON IM_CREATE_ID = USER_ID WHERE IM_FILE_NAME LIKE '%{0}%' ORDER BY IM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Music":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_MUSIC_MANAGE INNER JOIN UR_USERS ON MM_CREATE_ID = USER_ID ORDER BY MM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_MUSIC_MANAGE INNER JOIN UR_USERS ON MM_CREATE_ID = USER_ID WHERE MM_FILE_NAME LIKE '%{0}%' ORDER BY MM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Flash":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_FLASH_MANAGE INNER JOIN UR_USERS ON FM_CREATE_ID = USER_ID ORDER BY FM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_FLASH_MANAGE INNER JOIN UR_USERS ON FM_CREATE_ID = USER_ID WHERE FM_FILE_NAME LIKE '%{0}%' ORDER BY FM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Text":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_TEXT_MANAGE INNER JOIN UR_USERS ON TM_CREATE_ID = USER_ID ORDER BY TM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_TEXT_MANAGE INNER JOIN UR_USERS ON TM_CREATE_ID = USER_ID WHERE TM_FILE_NAME LIKE '%{0}%' ORDER BY TM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Template":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_TEMPLATE_MANAGE INNER JOIN UR_USERS ON TM_CREATE_ID = USER_ID ORDER BY TM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_TEMPLATE_MANAGE INNER JOIN UR_USERS ON TM_CREATE_ID = USER_ID WHERE TM_FILE_NAME LIKE '%{0}%' ORDER BY TM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                case "Motherboard":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM eb_motherboard_manage INNER JOIN UR_USERS ON BM_CREATE_ID = USER_ID ORDER BY BM_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM eb_motherboard_manage INNER JOIN UR_USERS ON BM_CREATE_ID = USER_ID WHERE BM_FILE_NAME LIKE '%{0}%' ORDER BY BM_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                // Weibo filters on WUC_NAME rather than on a file-name column.
                case "Weibo":
                    if (strName == "" || strName == null)
                    {
                        strSql = string.Format("SELECT * FROM EB_WEIBO_UCONTROL INNER JOIN UR_USERS ON WUC_CREATE_ID = USER_ID ORDER BY WUC_CREATE_DATE ASC");
                    }
                    else
                    {
                        strSql = string.Format("SELECT * FROM EB_WEIBO_UCONTROL INNER JOIN UR_USERS ON WUC_CREATE_ID = USER_ID WHERE WUC_NAME LIKE '%{0}%' ORDER BY WUC_CREATE_DATE ASC", EscapeSqlText(strName));
                    }
                    dSet = Sqlite.ExecuteDateSet(strSql);
                    break;
                // OnlineTV reads an XML file under the application startup folder instead of the
                // database.
                case "OnlineTV":
                    System.Data.DataTable tableA = new System.Data.DataTable("OnlineTV");                 
                    System.Data.DataSet dtSetA = new System.Data.DataSet("online");

                    string xmlPath = System.Windows.Forms.Application.StartupPath + "\\Project\\Temp\\sources\\OnlineTv.xml";
                    if (System.IO.File.Exists(xmlPath))
                    {
                        string filePath = xmlPath;

                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.Load(filePath);

                        // Column names come from the child elements of the first OnlineTV node
                        // under the online root; children <Name> and <Url> would give columns Name
                        // and Url.
                        System.Xml.XmlNode root = doc.SelectSingleNode("/online/OnlineTV[1]");

                        if (root != null)               //判断是否有节点，当然要先判断
                        {
                            string s2;
                            //遍历一级子节点
                            for (int i = 0; i < root.ChildNodes.Count; i++)
                            {
                                s2 = root.ChildNodes.Item(i).Name; //name是就是子节点中数据的标识
                                tableA.Columns.Add(s2);
                            }
                        }

                        // The table is added before ReadXml so that OnlineTV elements load into
                        // this pre-built table, whose name matches the element name.
                        dtSetA.Tables.Add(tableA);
                        dtSetA.ReadXml(filePath);

                        dSet = dtSetA;
                    }
                    else
                    {
                        // A missing file returns a DataSet named online holding an empty,
                        // column-less OnlineTV table, so callers still find Tables[0].
                        dtSetA.Tables.Add(tableA);
                        return dtSetA;
                    }
                    break;
            }

            return dSet;
        }


        /// <summary>
        /// 资源管理 视频管理 静态资源管理 更新
        /// </summary>
        /// <param name="tableName">e.g VIDEO IMAGE MUSIC FLASH TEXT</param>
        /// <param name="columnName">修改的列名</param>
        /// <param name="colummValue">修改的值</param>
        public static void UpdateResourceManageDate(string tableName, string columnName, string colummValue)
        {
            // Only the value passes through EscapeSqlText; the table and column names are placed
            // into the statement as given.
            string strSql = string.Format("UPDATE {0} SET {1}='{2}' ", tableName, columnName, EscapeSqlText(colummValue));
            Sqlite.ExecuteNonQuery(strSql, null);
        }

        /// <summary>
        /// 插入视频数据 Video Image Music Flash Text
        /// </summary>
        /// <param name="rTable">数据源</param>
        /// <param name="Type">类型</param>
        public static bool InsertResourceData(string Type, System.Data.DataTable rTable, string tableName, string fieldPreName)
        {
            // An empty source table returns false without touching the database.
            if (rTable.Rows.Count == 0)
            {
                return false;
            }
            System.Data.DataSet dSet = new System.Data.DataSet();
            System.Data.DataTable tableA = null;
            string strSql = "";
            strSql = "SELECT * FROM " + tableName;

            // The target table comes from DataSetUtil by name, and the prefixed column names set
            // below must exist in it, since assigning an unknown column name on a DataRow throws
            // ArgumentException.
            tableA = DataSetUtil.Instance().CreateDataTable(tableName);
            for (int j = 0; j < rTable.Rows.Count; j++)
            {
                System.Data.DataRow row = tableA.NewRow();

                // Source columns are unprefixed and are renamed by prefix: with fieldPreName "VM",
                // ID fills VM_ID and FILE_NAME fills VM_FILE_NAME. Every listed source column must
                // exist in rTable.
                row[fieldPreName + "_ID"] = rTable.Rows[j]["ID"];
                row[fieldPreName + "_FILE_NAME"] = rTable.Rows[j]["FILE_NAME"];
                row[fieldPreName + "_FILE_SIZE"] = rTable.Rows[j]["FILE_SIZE"];
                row[fieldPreName + "_FILE_PATH"] = rTable.Rows[j]["FILE_PATH"];
                row[fieldPreName + "_PLAY_TIME"] = rTable.Rows[j]["PLAY_TIME"];
                row[fieldPreName + "_UPLOAD_TIME"] = rTable.Rows[j]["UPLOAD_TIME"];

                row[fieldPreName + "_CREATE_ID"] = rTable.Rows[j]["CREATE_ID"];
                row[fieldPreName + "_CREATE_DATE"] = rTable.Rows[j]["CREATE_DATE"];
                row[fieldPreName + "_NOTE"] = rTable.Rows[j]["NOTE"];
                // SIZE is the one optional source column and is copied only when rTable has it.
                if (rTable.Columns.Contains("SIZE"))
                    row[fieldPreName + "_SIZE"] = rTable.Rows[j]["SIZE"];
                tableA.Rows.Add(row);
            }

            dSet.Tables.Add(tableA);

            // The filled DataSet and the SELECT for the target table are handed to UpdateDataset,
            // whose result is returned as is.
            bool state = Sqlite.UpdateDataset(dSet, strSql);

            return state;
        }
        /// <summary>
        /// 删除视频信息 Video Image Music Flash Text
        /// </summary>
        public static bool DeleteResourceData(string Type, string strName)
        {
            string strSql = "";
            // The name list is checked and re-quoted first; malformed input returns false before
            // any SQL is built.
            strName = QuoteSqlTextList(strName);
            if (strName == null)
            {
                return false;
            }
            // Each matched Type deletes the rows whose file name is in the list. For example,
            // Video with "'a.mp4','b.jpg'" gives DELETE FROM EB_VIDEO_MANAGE WHERE VM_FILE_NAME IN
            // ('a.mp4','b.jpg').
            if (Type == "Video")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_VIDEO_MANAGE WHERE VM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_VIDEO_MANAGE");
                }
            }
            if (Type == "Image")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_IMAGE_MANAGE WHERE IM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_IMAGE_MANAGE");
                }
            }
            if (Type == "Music")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_MUSIC_MANAGE WHERE MM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_MUSIC_MANAGE");
                }
            }
            if (Type == "Flash")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_FLASH_MANAGE WHERE FM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_FLASH_MANAGE");
                }
            }
            if (Type == "Text")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_TEXT_MANAGE WHERE TM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_TEXT_MANAGE");
                }
            }
            if (Type == "Template")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_TEMPLATE_MANAGE WHERE TM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_TEMPLATE_MANAGE");
                }
            }
            if (Type == "Motherboard")
            {
                if (strName != "" || strName != null)
                {
                    strSql = string.Format("DELETE FROM EB_MOTHERBOARD_MANAGE WHERE BM_FILE_NAME IN ({0})", strName);
                }
                else
                {
                    strSql = string.Format("DELETE FROM EB_MOTHERBOARD_MANAGE");
                }
            }
            // Any exception from the delete is caught and reported as false.
            try
            {
                Sqlite.ExecuteNonQuery(strSql, null);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the file name of a downloaded resource (IS_DOWNLOAD='1') by its web name. It
        /// returns the first column of the first row, or an empty string when nothing matches.
        /// </summary>
        public static string GetResourceInfoData(string Type, string strName)
        {
            System.Data.DataSet dSet = new System.Data.DataSet();
            string strSql = "";
            switch (Type)
            {
                case "Video":
                    strSql = string.Format("SELECT VM_FILE_NAME FROM EB_VIDEO_MANAGE WHERE VM_IS_DOWNLOAD='1' AND VM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Image":
                    strSql = string.Format("SELECT IM_FILE_NAME FROM EB_IMAGE_MANAGE WHERE IM_IS_DOWNLOAD='1' AND IM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Music":
                    strSql = string.Format("SELECT MM_FILE_NAME FROM EB_MUSIC_MANAGE WHERE MM_IS_DOWNLOAD='1' AND MM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Flash":
                    strSql = string.Format("SELECT FM_FILE_NAME FROM EB_FLASH_MANAGE WHERE FM_IS_DOWNLOAD='1' AND FM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Text":
                    strSql = string.Format("SELECT TM_FILE_NAME FROM EB_TEXT_MANAGE WHERE TM_IS_DOWNLOAD='1' AND TM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Template":
                    strSql = string.Format("SELECT TM_FILE_NAME FROM EB_TEMPLATE_MANAGE WHERE TM_IS_DOWNLOAD='1' AND TM_WebName='{0}'", EscapeSqlText(strName));
                    break;
                case "Motherboard":
                    // Motherboard matches WebName against the given name plus .html, so "home" is
                    // compared with 'home.html'.
                    strSql = string.Format("SELECT BM_FILE_NAME FROM EB_MOTHERBOARD_MANAGE WHERE BM_IS_DOWNLOAD='1' AND BM_WebName='{0}.html'", EscapeSqlText(strName));
                    break;
            }
            dSet = Sqlite.ExecuteDateSet(strSql);
            // When several rows share the web name, only the first row's file name is returned.
            if (dSet.Tables[0].Rows.Count > 0)
            {
                return dSet.Tables[0].Rows[0][0].ToString();
            }
            return "";
        }
        #endregion
    }
}
