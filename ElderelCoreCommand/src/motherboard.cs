/*
 * Records uploaded motherboard files in the SQLite table EB_MOTHERBOARD_MANAGE. Callers use three
 * dispatchers: ExecuteSelect reads all rows, ExecuteUpdate rewrites a row's path and sizes, and
 * ExecuteEasy checks a file name or inserts a row. Each dispatcher takes an operation name in
 * args[0] and a key id in args[1] before its own arguments. Every insert and update stamps the
 * current user, the current date and the application's startup folder. The id and the in-memory
 * table layout are static, so all instances share them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Elderel.Core.Command.Codes;
using Elderel.SqliteData;

namespace Elderel.Core.Command
{
    /// <summary>
    /// 控制类:主板
    /// </summary>
    public class motherboard : CommandBase
    {
    // Define members.

        ///<summary>主板编号</summary>
        private static string fMotherboardId = "";

        ///<summary>数据类型</summary>
        private static string fdataType = "";

        ///<summary>主板表</summary>
        private static DataTable fMBTableInfo = null;
        /// <summary>数据表设置</summary>
        public static DataTable MBTableInfo
        {
            get
            {
                if (fMBTableInfo == null)
                {
                    // Built on first read as an in-memory DataTable named MBInfo, whose column
                    // names mirror EB_MOTHERBOARD_MANAGE. It stays cached until the setter or a
                    // constructor replaces or clears it.
                    fMBTableInfo = DataSetUtil.Instance().CreateDataTable("MBInfo",
                    new string[] { 
                         "BM_ID",                //ID
                         "BM_FILE_NAME",         //文件名称 other
                         "BM_ALIAS_NAME",        //别名
                         "BM_FILE_PHYSICAL_PATH",//真文件物理路径 other
                         "BM_ALIAS_PHYSICAL_PATH",//假文件的物理路径
                         "BM_IMG_FILE_PATH",     //上传文件缩略图相应的路径 other
                         "BM_FILE_PATH",         //上传文件的虚拟路径  other
                         "BM_ALIAS_VIRTUAL_PATH", //假文件的虚拟路径
                         "BM_FILE_SIZE",        //文件大小 other
                         "BM_PLAY_LENGTH",      //播放时长
                         "BM_Size",              //主板文件大小
                         "BM_type",             //文件类型
                         "BM_ZipName",          //压缩包名称
                         "BM_UPLOAD_TIME",     //添加日期 other
                         "BM_CREATE_ID",         //创建者
                         "BM_CREATE_ORG",        //创建人所属单位
                         "BM_CREATE_DATE",       //创建日期 other
                         "BM_UPDATE_ID",         //修改者ID other
                         "BM_UPDATE_ORG",        //修改者所属单位
                         "BM_UPDATE_DATE",       //最后修改时间 other
                         "BM_NOTE",              //备注  other
                         "BM_BAK_FIELD"          //备用字段
                     });
                }
                return fMBTableInfo;
            }
            set
            {
                fMBTableInfo = value;
            }
        }

        /// <summary>
        /// Each instance gets its own access block from CreateBlock, and all SQL below runs through
        /// it.
        /// </summary>
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");

        public motherboard()
        {
            // Clears the static cached table for every instance, so the next MBTableInfo read
            // rebuilds it.
            fMBTableInfo = null;
        }

        public motherboard(string BMId)
            : this()
        {
            // The id is static, so constructing with an id changes it for every instance.
            fMotherboardId = BMId;
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Object Execute(params Object[] args)
        {
            // This entry point does nothing and always returns null; work goes through the Select,
            // Update and Easy variants.
            return null;
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Object ExecuteSelect(params Object[] args)
        {
            DataSet dataSet = null;
            source = args[0].ToString();  //调用来源
            KeyID = args[1].ToString();   //传输的KeyID

            // An empty key id keeps the previously stored static id instead of clearing it.
            if (!string.IsNullOrEmpty(KeyID))  //判断传值的KeyId是否为空
            {
                fMotherboardId = KeyID;
            }
            // 指定操作
            switch (source)
            {
                //获取内置密码的主板入库信息
                case "GetMotherboardInfo":
                    dataSet = GetMotherboardInfo();
                    break;
            }
            // Stays null when the operation name is not GetMotherboardInfo.
            return dataSet;
        }

        /// <summary>
        /// 更行执行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Object ExecuteUpdate(params Object[] args)
        {
            source = args[0].ToString();  //调用来源
            KeyID = args[1].ToString();   //传输的KeyID

            if (!string.IsNullOrEmpty(KeyID))  //判断传值的KeyId是否为空
            {
                fMotherboardId = KeyID;
            }
            // 指定操作
            switch (source)
            {
                //更新主板信息
                case "UpdateItemInfo":
                    // args[2] to args[5] are the path, motherboard size, id and file size, in that
                    // order. The dispatcher returns the empty string for any operation.
                    UpdateItemInfo(args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString()); //虚拟路径，上传文件大小，更新编号，文件
                    break;
            }
            return "";
        }
        /// <summary>
        /// 简单执行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Object ExecuteEasy(params Object[] args)
        {
            Object obj = null;
            source = args[0].ToString();  //调用来源
            KeyID = args[1].ToString();   //传输的KeyID

            if (!string.IsNullOrEmpty(KeyID))  //判断传值的KeyId是否为空
            {
                fMotherboardId = KeyID;
            }
            // 指定操作
            switch (source)
            {
                //判断主板名称是否存在
                case "IsExistMBName":
                    obj = IsExistMBName(args[2].ToString());
                    break;
                //主板入库
                case "InsertItemReturnId":
                    // args[2] to args[7] are the id, name, file path, thumbnail path, file size
                    // and motherboard size. The result is the new row id as a string, and an
                    // unknown operation returns null.
                    obj = InsertItemReturnId(args[2].ToString(), args[3].ToString(), args[4].ToString(), args[5].ToString(), args[6].ToString(), args[7].ToString());
                    break;
            }
            return obj;
        }

        /// <summary>
        /// 主板入库  编号，名称，上传文件地址，缩略图隔列，文件大小
        /// </summary>
        /// <param name="BMid">主板编号</param>
        /// <param name="filename">主板名称</param>
        /// <param name="virtualPath">上传文件地址</param>
        /// <param name="virtualImgPath">缩略图虚拟路径</param>
        /// <param name="fileSize">文件大小</param>
        /// <param name="BMSize">主板文件大小</param>
        /// <returns>自动加1的ID</returns>
        public string InsertItemReturnId(string BMid, string filename, string virtualPath, string virtualImgPath, string fileSize, string BMSize)
        {
            // Parameters reach the columns out of order: virtualImgPath fills BM_IMG_FILE_PATH
            // ({2}) and virtualPath fills BM_FILE_PATH ({3}). The appended SELECT
            // last_insert_rowid() makes the scalar result the rowid of the inserted row.
            const string sql = "INSERT INTO EB_MOTHERBOARD_MANAGE (BM_ID,BM_FILE_NAME,BM_IMG_FILE_PATH,BM_FILE_PATH,BM_FILE_SIZE,BM_Size,BM_UPLOAD_TIME,BM_CREATE_ID,BM_CREATE_DATE,BM_UPDATE_ID,BM_NOTE) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}');SELECT last_insert_rowid();";
            // The create and update ids are both the current UserInfo.UserID, and both dates are
            // today via DateChange. BM_NOTE holds the startup folder. Only the caller's strings
            // pass through EscapeSql.
            string cmd = string.Format(sql, EscapeSql(BMid), EscapeSql(filename), EscapeSql(virtualImgPath), EscapeSql(virtualPath), EscapeSql(fileSize), EscapeSql(BMSize), DateChange.GetDate(DateTime.Now), UserInfo.UserID, DateChange.GetDate(DateTime.Now), UserInfo.UserID, EscapeSql(Application.StartupPath));
            return Sqlite.ExecuteScalar(cmd).ToString();
        }

        /// <summary>
        /// 更新主板信息   虚拟路径，主间大小，上传文件大小，id编号 
        /// </summary>
        public void UpdateItemInfo(string virtualPath, string BMSize, string BMid, string fileSize)
        {
            // Placeholders are not in argument order: {5} is BMid in the WHERE clause, and {6} is
            // the startup folder written to BM_NOTE. A BMid that matches no row changes nothing.
            const string sql = "UPDATE EB_MOTHERBOARD_MANAGE SET BM_FILE_PATH='{0}',BM_Size='{1}',BM_FILE_SIZE='{2}',BM_UPDATE_ID='{3}',BM_UPDATE_DATE='{4}',BM_NOTE='{6}' WHERE BM_ID='{5}'";
            string cmd = string.Format(sql, EscapeSql(virtualPath), EscapeSql(BMSize), EscapeSql(fileSize), UserInfo.UserID, DateChange.GetDate(DateTime.Now), EscapeSql(BMid), EscapeSql(Application.StartupPath));

            Sqlite.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 判断主板名是否存在
        /// </summary>
        /// <param name="name">主板名</param>
        /// <returns></returns>
        public bool IsExistMBName(string name)
        {
            try
            {
                // Counts rows with exactly this file name; any count above zero means the name
                // exists.
                string sql = string.Format("SELECT COUNT(*) FROM EB_MOTHERBOARD_MANAGE WHERE BM_FILE_NAME ='{0}'", EscapeSql(name));
                if (System.Convert.ToInt32(Sqlite.ExecuteScalar(sql)) > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                // Any failure, including a database error, reports the name as absent, so callers
                // cannot tell an error from a free name.
                return false;
            }
        }

        /// <summary>
        /// 获取主板资源信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetMotherboardInfo()
        {
            DataSet dataSet = new DataSet();
            // Returns every row; neither the stored id nor any argument filters the query.
            dataSet = Sqlite.ExecuteDateSet("SELECT * FROM EB_MOTHERBOARD_MANAGE");
            return dataSet;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes, so it's becomes it''s inside the quoted literal. Null stays
            // null, and string.Format then writes it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
