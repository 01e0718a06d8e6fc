/*
 * Reads setup data through a static SQLite access block: master rows from SYS_XML_SETUP, detail
 * rows from SYS_XML_SETUP_DETAIL, and any named table with an optional clause. Every reader
 * returns null on failure, including when Sqlite has not been set, because the resulting exception
 * is caught. The field starts as null and is assigned in the private constructor. GetParamValue
 * queries nothing; it filters a detail table the caller has already loaded.
 */
using System.Data;
using Elderel.SqliteData;

namespace Elderel.Core.Command
{
    public class XmlDataSetup 
    {
        /// <summary>
        /// 连接访问配置 全局静态变量
        /// </summary>
        public static Elderel.SqliteData.SqliteAccessBlock Sqlite = null;

        #region private
        private string fDataType;
        #endregion

        #region

        private XmlDataSetup()
        {
            string path = "http://res.elbelor.example/basefile/data/elbelor.db";
            // Each construction replaces the shared Sqlite block used by every static method in
            // this class.
            Sqlite = Elderel.SqliteData.SqliteAccessBlock.CreateBlock(path);
        }
        /// <summary>
        /// 得到dataset，Master表
        /// </summary>
        /// <returns></returns>
        public static DataSet GetSetupDataSet()
        {
            try
            {
                DataSet _dataSet = new DataSet();
                _dataSet = Sqlite.ExecuteDateSet(string.Format(@"SELECT SM_ID,SM_TYPE,SM_XML_SETUP,SM_UPDATE_TIME FROM SYS_XML_SETUP"));
                return _dataSet;
            }
            catch
            {
                // A failed query or a null Sqlite gives null, not an empty DataSet, so callers
                // must check for null.
                return null;
            }
        }

        /// <summary>
        /// 得到dataset，Detail表
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDetailDataSet()
        {
            try
            {
                DataSet _dataSet = new DataSet();
                _dataSet = Sqlite.ExecuteDateSet(string.Format(@"SELECT * FROM SYS_XML_SETUP_DETAIL"));
                return _dataSet;

            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 通过传入的参数获得指定参数值。
        /// </summary>
        /// <param name="paramTable">包含所有参数的Table</param>
        /// <param name="paramName">需要参数的名称</param>
        /// <returns>返回DataRow</returns>
        public static DataRow GetParamValue(DataTable paramTable, string paramName,string dataType)
        {
            //按指定的Param name筛选
            DataRow[] _rows = paramTable.Select(" SMD_KEY = '" + Global.EscapeSql(paramName) + "' AND SMD_TYPE = '"+Global.EscapeSql(dataType)+"'");

            if (_rows.Length > 0)
            {
                return _rows[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 数据库操作

        public static DataTable GetDataTable(string tableName,string whereCase)
        {
            try
            {
                DataSet _dataSet = new DataSet();
                // tableName and whereCase are inserted verbatim, so whereCase must be either empty
                // or a complete clause such as "WHERE SM_TYPE = 'A'". A result with no tables
                // makes Tables[0] throw, and the catch returns null.
                _dataSet = Sqlite.ExecuteDateSet(string.Format(@"SELECT * FROM {0} {1}",tableName , whereCase));
                return _dataSet.Tables[0];
            }
            catch
            {
                return null;
            }
        }

        #endregion

    }
}
