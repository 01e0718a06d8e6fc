/*
 * Runs SQL against a SQLite database through short-lived connections: each public call opens its
 * own connection, runs one command or adapter, and closes it, so the connection string is the only
 * state shared between calls. Write commands and the untyped scalar query run inside a
 * TransactionScope that is completed only after the command returns. CreateDatabase goes through
 * CreateBlock and ExecuteNonQuery to build the database from schema.sql when the file is missing.
 * ExecuteDataRow is built on ExecuteDateSet, and ExecuteBinaryQuery combines GetBinaryPar with the
 * params overload of ExecuteNonQuery.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
using SQLiteDataAdapter = Mono.Data.Sqlite.SqliteDataAdapter;
using SQLiteParameter = Mono.Data.Sqlite.SqliteParameter;
using SQLiteCommandBuilder = Mono.Data.Sqlite.SqliteCommandBuilder;
using System.Data;

namespace Elderel.SqliteData
{
    /// <summary>
    /// SQLite数据 访问控件
    /// </summary>
    public class SqliteAccessBlock
    {
        /// <summary>
        /// Connection string used by every call; it is set once in the constructor and never
        /// changed afterwards.
        /// </summary>
        string connStr;

        /// <summary>
        /// Leaves connStr null; instances are created through CreateBlock instead.
        /// </summary>
        private SqliteAccessBlock() { }

        private SqliteAccessBlock(string connStr)
        {
            this.connStr = connStr;
            // A null, empty or whitespace-only value such as "   " falls back to the default
            // DataBase.db3 settings; any other value is kept unchanged.
            if (string.IsNullOrEmpty(connStr) || string.IsNullOrEmpty(connStr.Trim()))
            {
                // The path is joined with the platform's separator, for example
                // C:\App\data\DataBase.db3, since native SQLite opens it as given.
                this.connStr = string.Format("Data Source={0};New=False;Compress=True;Synchronous=Off;UTF8Encoding=True;Version=3", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "DataBase.db3"));
            }
        }

        /// <summary>
        ///   创建数据访问实例
        /// </summary>
        public static SqliteAccessBlock CreateBlock(string connStr)
        {
            // Each call builds an independent instance, since all of its state is the connection
            // string.
            return new SqliteAccessBlock(connStr);
        }

        /// <summary>
        ///   没有数据库 DataBase.db3 时，按同一目录下发布的表结构 schema.sql 创建；主程序和微博采集启动时都调用
        /// </summary>
        /// <param name="dataFolder">数据目录</param>
        public static void CreateDatabase(string dataFolder)
        {
            string file = Path.Combine(dataFolder, "DataBase.db3");
            // Only existence is checked: an existing file, even an empty one, is left alone and
            // schema.sql is not read.
            if (!File.Exists(file))
            {
                // The whole text of schema.sql is sent as one command; a missing schema.sql makes
                // ReadAllText throw before any connection is made.
                CreateBlock("Data Source=" + file).ExecuteNonQuery(File.ReadAllText(Path.Combine(dataFolder, "schema.sql")));
            }
        }

        /// <summary>
        /// 传入SQL语句，返回DataSet
        /// </summary>
        public DataSet ExecuteDateSet(string sql)
        {
            DataSet Dataset = new DataSet();

            // The using block disposes the connection even when Fill throws, so the explicit Close
            // is reached only on success.
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                conn.Open();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, conn);
                // Fill adds one table per result set; ExecuteDataRow relies on Tables[0] holding
                // the first one.
                adapter.Fill(Dataset);
                conn.Close();

            }
            return Dataset;
        }

        /// <summary>
        ///   传入SQL语句，返回首行首列
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回object对象值</returns>
        public object ExecuteScalar(string sql)
        {

            object result = null;
            // Complete is reached only if the command returns; on an exception the scope is
            // disposed without completion.
            using (TransactionScope scope = new TransactionScope())
            {
                using (SQLiteConnection conn = new SQLiteConnection(connStr))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand(sql, conn);
                    // Yields the first column of the first row, or null when the query returns no
                    // rows.
                    result = command.ExecuteScalar();
                    conn.Close();
                }
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        /// 按主键查询指定字段的值
        /// </summary>
        public string ExecuteScalar(string tableName, string colName, string idName, string id) {
            string result = string.Empty;
            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                try
                {
                    conn.Open();
                    // Table, column and key names are inserted as text, and only the key value is
                    // bound as @id; for example ("users","name","id","5") gives "select name from
                    // users where id=@id" with @id = "5".
                    SQLiteCommand command = new SQLiteCommand(string.Format("select {0} from {1} where {2}=@id", colName, tableName, idName), conn);
                    command.Parameters.Add(new SQLiteParameter("@id", id));
                    object _obj = command.ExecuteScalar();
                    // A missing row gives null, which is mapped to an empty string.
                    result = _obj == null ? "" : _obj.ToString();
                }
                finally
                {
                    conn.Close();
                }
            }

            return result;


        }

        /// <summary>
        /// 传入SQL语句，执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public void ExecuteNoquery(string sql)
        {
            // Same steps as ExecuteNonQuery(string), but the affected row count is discarded.
            using (TransactionScope scope = new TransactionScope())
            {
                using (SQLiteConnection conn = new SQLiteConnection(connStr))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand(sql, conn);
                    command.ExecuteNonQuery();
                    conn.Close();
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// 传入SQL语句，执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>返回执行行数</returns>
        public int ExecuteNonQuery(string sql)
        {
            int result = 0;
            using (TransactionScope scope = new TransactionScope())
            {
                using (SQLiteConnection conn = new SQLiteConnection(connStr))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand(sql, conn);
                    result = command.ExecuteNonQuery();
                    conn.Close();
                }
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        ///  传入带?号的SQL,以及参数数组，执行语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="p">SQL参数</param>
        /// <returns>返回操作影响行数</returns>
        public int ExecuteNonQuery(string sql, params object[] p)
        {
            int result = 0;
            using (TransactionScope scope = new TransactionScope())
            {
                using (SQLiteConnection conn = new SQLiteConnection(connStr))
                {
                    conn.Open();
                    SQLiteCommand command = new SQLiteCommand(sql, conn);
                    // An explicit null array skips binding; each element is added to Parameters as
                    // given, so the elements should be parameter objects such as those from
                    // GetParameter or GetBinaryPar.
                    if (p != null)
                    {
                        foreach (var obj in p)
                        {
                            command.Parameters.Add(obj);
                        }
                    }
                    result = command.ExecuteNonQuery();
                    conn.Close();
                }
                scope.Complete();
            }

            return result;
        }

        /// <summary>
        /// 返回首行DataRow,无数据时返回null
        /// </summary>
        public DataRow ExecuteDataRow(string cmdText)
        {
            // The whole query is filled and only the first row is kept; any further rows are read
            // and dropped.
            DataSet ds = ExecuteDateSet(cmdText);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0];
            else
                return null;
        }

        public SQLiteParameter GetParameter(string parameterName, DbType dbType, int parameterSize, ParameterDirection direction, string value)
        {
            // Not nullable, with precision and scale 0, no source column and the current row
            // version; value is always bound as a string.
            SQLiteParameter parameter = new SQLiteParameter(parameterName, dbType, parameterSize, direction, false, (byte)0, (byte)0, null, DataRowVersion.Current, value);
            return parameter;
        }

        /// <summary>
        /// 自动更新DataSet
        /// </summary>
        /// <param name="NewDataSet">内存中的DS数据</param>
        /// <param name="cmdText">查询SQL</param>
        public bool UpdateDataset(DataSet NewDataSet, string cmdText)
        {
            bool blFlag = false;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connStr))
                {
                    conn.Open();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmdText, connStr);
                    // The builder derives INSERT, UPDATE and DELETE commands from the select in
                    // cmdText, and Update picks one of them for each changed row according to its
                    // row state.
                    SQLiteCommandBuilder CommandBuilder = new SQLiteCommandBuilder(da);

                    da.Update(NewDataSet);

                    // Reached only after Update succeeds; it resets row states so the same rows
                    // are not written again.
                    NewDataSet.AcceptChanges();

                    blFlag = true;

                    conn.Close();
                }

                return blFlag;
            }
            catch
            {
                // Any exception from opening, building commands or Update becomes false, and
                // NewDataSet keeps its pending changes because AcceptChanges was not reached.
                return false;
            }
        }

        /// <summary>
        /// 附件到数据库
        /// </summary>
        public void ExecuteBinaryQuery(string SqlText, string ParamName, byte[] FileByte)
        {
            // The bytes are bound under the name @p through GetBinaryPar, so SqlText must use @p
            // as its placeholder.
            ExecuteNonQuery(SqlText, GetBinaryPar(FileByte));
        }

        /// <summary>
        /// 获取二进制流参数
        /// </summary>
        /// <param name="FileByte">流字段</param>
        public static SQLiteParameter GetBinaryPar(byte[] FileByte)
        {
            // Size is the array length, for example 1024 for a 1 KB file; a null FileByte throws
            // at FileByte.Length.
            SQLiteParameter p = new SQLiteParameter("@p", DbType.Binary, FileByte.Length, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Current, FileByte);
            return p;
        }

        public DataSet ExecuteDataset(string cmdText, params object[] p)
        {
            DataSet ds = new DataSet();
            SQLiteCommand cmd = new SQLiteCommand();

            using (SQLiteConnection conn = new SQLiteConnection(connStr))
            {
                conn.Open();
                cmd = new SQLiteCommand(cmdText, conn);
                if (p != null)
                {
                    foreach (var obj in p)
                    {
                        cmd.Parameters.Add(obj);
                    }
                }
                // The adapter reuses the prepared command with its bound parameters and fills the
                // results while conn is still open.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                adapter.Fill(ds);
                conn.Close();

            }
            return ds;
        }

    }
}
