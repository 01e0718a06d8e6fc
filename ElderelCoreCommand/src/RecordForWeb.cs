/*
 * Writes and reads rows of the SQLite table EB_RecordForWeb, which tracks records by product ID
 * and a type code. Each new row gets a generated GUID as BR_ID, a creation time and an upload flag
 * of '0'. Every statement is built as text, and string values pass through EscapeSql. The plain
 * inserts skip a product and type pair that already exists, while the time-record and type "7"
 * inserts always add a row. UpdateRecordForWebTime later moves one row's close time forward.
 * ExecuteEasy is the command entry point and routes only "InsertRecord".
 */
using System;
using Elderel.SqliteData;
using System.Data;
using System.Windows.Forms;
using Elderel.Core.Command.Codes;

namespace Elderel.Core.Command
{
    public class RecordForWeb : CommandBase
    {
        private static string fID = "";
        /// <summary>
        /// Static, so the product ID set by the proID constructor is shared by every instance.
        /// </summary>
        private static string fProductID = "";
        private static string fType = "";
        /// <summary>
        /// Lazily built description of the RWInfo columns, shared by all instances; each
        /// constructor call resets it to null, so the next RWTableInfo read rebuilds it.
        /// </summary>
        private static System.Data.DataTable fRWTableInfo;
        private string myGuid;


        public static DataTable RWTableInfo
        {
            get
            {
                if (fRWTableInfo == null)
                {
                    // Built through DataSetUtil with column names taken from the BR_ columns of
                    // EB_RecordForWeb.
                    fRWTableInfo = DataSetUtil.Instance().CreateDataTable("RWInfo",
                        "BR_ID", "BR_ProductID", "BR_Type", "BR_IsUpload", "BR_CreateTime","BR_UploadTime",
                        "BR_Alter", "BR_Alter1");
                }
                return fRWTableInfo;
            }
            set { fRWTableInfo = value; }
        }



        /// <summary>
        /// Each instance creates its own access block with CreateBlock(""), whereas ScreenRate
        /// shares one static block.
        /// </summary>
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        public RecordForWeb()
        {
            fRWTableInfo = null;
        }

        public string MyGuid
        {
            get { return myGuid; }
            set { myGuid = value; }
        }


        public RecordForWeb(string proID):this()
        {
            fProductID = proID;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'Neil
            // becomes O''Neil; null stays null, which string.Format writes as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        public override object Execute(params object[] args)
        {
            return null;
        }
        public override object ExecuteEasy(params object[] args)
        {
            object result = null;
            // args[0] selects the operation and args[1] goes into KeyID; "InsertRecord" then reads
            // the product ID and type from args[2] and args[3]. The result is null in every case.
            source = args[0].ToString();
            KeyID = args[1].ToString();
            switch (source)
            {
                case "InsertRecord":
                    InsertRecord(args[2].ToString(),args[3].ToString());
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// 插入web产品记录信息
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="type"></param>
        public void InsertRecord(string proID,string type)
        {
            if (!string.IsNullOrEmpty(proID))
            {
                // The existence check is keyed on product ID and type; a count above zero skips
                // the insert, so a second call with the same pair adds nothing.
                string strSql = string.Format("SELECT COUNT(*) FROM EB_RecordForWeb WHERE BR_ProductID ='{0}' AND BR_Type='{1}' ", EscapeSql(proID), EscapeSql(type));
                if (Convert.ToInt32(Sqlite.ExecuteScalar(strSql)) > 0)
                { 
                }
                else
                {//如果不存在，则插入新的
                    // BR_IsUpload starts at '0', and BR_CreateTime is the current local time in
                    // DateChange's yyyy-MM-dd HH:mm:ss text form.
                    string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload) VALUES ('{0}','{1}','{2}','{3}','0'); ";
                    string sql = string.Format(strSql0, Guid.NewGuid().ToString(), EscapeSql(proID), EscapeSql(type),DateChange.GetDate(DateTime.Now)); 
                    Sqlite.ExecuteNonQuery(sql,null);
                }
            }
        }
         /// <summary>
        /// 插入web产品记录信息
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="type"></param>
        public void InsertRecord(string proID, string type,string email,string company,string tel)
        {
            // Same check-then-insert as the two-argument overload, but it also stores the email in
            // BR_Alter, along with company and tel.
            if (!string.IsNullOrEmpty(proID))
            {
                string strSql = string.Format("SELECT COUNT(*) FROM EB_RecordForWeb WHERE BR_ProductID ='{0}' AND BR_Type='{1}' ", EscapeSql(proID), EscapeSql(type));
                if (Convert.ToInt32(Sqlite.ExecuteScalar(strSql)) > 0)
                {
                }
                else
                {//如果不存在，则插入新的
                    string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload,BR_Alter,BR_Company,BR_Tel) VALUES ('{0}','{1}','{2}','{3}','0','{4}','{5}','{6}'); ";
                    string sql = string.Format(strSql0, Guid.NewGuid().ToString(), EscapeSql(proID), EscapeSql(type), DateChange.GetDate(DateTime.Now), EscapeSql(email), EscapeSql(company), EscapeSql(tel));
                    Sqlite.ExecuteNonQuery(sql, null);
                }
            }
        }
        /// <summary>
        /// 更新email
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="email"></param>
        public void UpdateEmail(string proID, string email)
        {
            if (!string.IsNullOrEmpty(proID))
            {
                // Updates every row for the product whatever its type, writing the email into
                // BR_Alter.
                string strSql = string.Format("UPDATE EB_RecordForWeb SET BR_Alter='{0}' WHERE BR_ProductID='{1}' ",EscapeSql(email),EscapeSql(proID));
                Sqlite.ExecuteNonQuery(strSql,null);
            }
        }
         /// <summary>
        /// 更新email
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="email"></param>
        public void UpdateEmail(string proID, string email, string company, string tel)
        {
            if (!string.IsNullOrEmpty(proID))
            {
                // Placeholder numbers follow the argument order, not their position: {0} is the
                // email, {1} the product ID, {2} the company and {3} the tel.
                string strSql0 = "UPDATE EB_RecordForWeb SET BR_Alter='{0}',BR_Company='{2}', BR_Tel='{3}' WHERE BR_ProductID='{1}' ";
                string strSql = string.Format(strSql0, EscapeSql(email), EscapeSql(proID), EscapeSql(company), EscapeSql(tel));
                Sqlite.ExecuteNonQuery(strSql, null);
            }
        }

        /// <summary>
        /// Set only by the three-argument InsertTimeRecord, to the scalar its insert returns.
        /// </summary>
        public string ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }
        /// <summary>
        /// 插入web产品时间记录信息
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="type"></param>
        public void InsertTimeRecord(string proID, string type,string email)
        {
            if (!string.IsNullOrEmpty(proID))
            {
                // Only type "1" inserts; any other type returns without writing anything or
                // changing ProjectID.
                if (type == "1")//作品
                {
                    // Creation, begin and close times all reuse the {3} timestamp. The statement
                    // ends with SELECT last_insert_rowid(), and the scalar result is kept in
                    // projectID as text.
                    string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload,BR_BeginTime,BR_CloseTime,BR_Alter) VALUES ('{0}','{1}','{2}','{3}','0','{3}','{3}','{4}');SELECT last_insert_rowid(); ";
                    string sql = string.Format(strSql0, Guid.NewGuid().ToString(), EscapeSql(proID), EscapeSql(type), DateChange.GetDate(DateTime.Now),EscapeSql(email));
                    projectID = Sqlite.ExecuteScalar(sql).ToString();
                }
            }
        }

        private string projectID;
        /// <summary>
        /// 插入web产品时间记录信息
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="type"></param>
        public void InsertTimeRecord(string proID, string type, string email, string company, string tel)
        {
            // The GUID is generated even when nothing is inserted.
            string id = Guid.NewGuid().ToString();
            if (!string.IsNullOrEmpty(proID))
             {
                // Only type "6" inserts; unlike the type "1" overload, the scalar result is
                // discarded and ProjectID is left unchanged.
                if (type == "6")//作品
                {
                    string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload,BR_BeginTime,BR_CloseTime,BR_Alter,BR_Company,BR_Tel) VALUES ('{0}','{1}','{2}','{3}','0','{3}','{3}','{4}','{5}','{6}');SELECT last_insert_rowid(); ";
                    string sql = string.Format(strSql0, id, EscapeSql(proID), EscapeSql(type), DateChange.GetDate(DateTime.Now), EscapeSql(email),EscapeSql(company),EscapeSql(tel));
                    Sqlite.ExecuteScalar(sql).ToString();
                }
            }

        }
         /// <summary>
        /// 插入web产品时间记录信息
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="type"></param>
        public string InsertTimeRecordSix(string proID, string type, string email, string company, string tel)
        {
            // Same insert as the overload above, but it returns the BR_ID GUID, which a caller can
            // later pass to UpdateRecordForWebTime. The GUID is returned even when proID is empty
            // or type isn't "6", and in that case no row has it.
            string id = Guid.NewGuid().ToString();
            if (!string.IsNullOrEmpty(proID))
             {
                if (type == "6")//作品
                {
                    string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload,BR_BeginTime,BR_CloseTime,BR_Alter,BR_Company,BR_Tel) VALUES ('{0}','{1}','{2}','{3}','0','{3}','{3}','{4}','{5}','{6}');SELECT last_insert_rowid(); ";
                    string sql = string.Format(strSql0, id, EscapeSql(proID), EscapeSql(type), DateChange.GetDate(DateTime.Now), EscapeSql(email), EscapeSql(company), EscapeSql(tel));
                    Sqlite.ExecuteScalar(sql).ToString();
                }
            }
            return id;
        }

        public DataSet SelectRecordForWebTypeSeven(string ID)
        {
            // Returns every type "7" row for the product, i.e. the rows
            // InsertRecordForWebTypeSeven creates.
            return Sqlite.ExecuteDateSet(string.Format("SELECT * FROM EB_RecordForWeb WHERE BR_Type='7' AND BR_ProductID='{0}'", EscapeSql(ID)));
        }

        /// <summary>
        /// 插入Type为7的记录 只有作品添加
        /// </summary>
        /// <param name="id"></param>
        /// <param name="email"></param>
        /// <param name="company"></param>
        /// <param name="tel"></param>
        public void InsertRecordForWebTypeSeven(string id, string email, string company, string tel)
        {
            // Always inserts, with the type fixed to "7" and no existence check, so repeated calls
            // add repeated rows; SelectRecordForWebTypeSeven shows what already exists.
            string strSql0 = "INSERT INTO EB_RecordForWeb (BR_ID,BR_ProductID,BR_Type,BR_CreateTime,BR_IsUpload,BR_Alter,BR_Company,BR_Tel) VALUES ('{0}','{1}','{2}','{3}','0','{4}','{5}','{6}'); ";
            string sql = string.Format(strSql0, Guid.NewGuid().ToString(), EscapeSql(id),"7", DateChange.GetDate(DateTime.Now), EscapeSql(email), EscapeSql(company), EscapeSql(tel));
            Sqlite.ExecuteNonQuery(sql, null);
        }

        public void UpdateRecordForWebTime(string myGuid,string productid)
        {
            // Stamps the current time as BR_CloseTime on the row matching both the GUID and the
            // product ID. The statement runs through ExecuteDateSet, and the DataSet it returns is
            // dropped.
            string sql = string.Format("UPDATE EB_RecordForWeb SET BR_CloseTime='{0}' WHERE BR_ID='{1}' AND BR_ProductID='{2}'",DateChange.GetDate(DateTime.Now),EscapeSql(myGuid),EscapeSql(productid));
            Sqlite.ExecuteDateSet(sql);
        }
    }
}
