/*
 * Offers table helpers through one lazily created instance, reached either by direct calls or by
 * the string-keyed Execute override of CommandBase. The helpers build a DataTable from given
 * column names or from a database table's schema, copy a row between tables by column name, push a
 * DataSet back through an update command, and run a plain statement. All database work goes
 * through the public static Sqlite block.
 */
using System;
using System.Data;
using Elderel.SqliteData;
using Elderel.Core.Command;

namespace Elderel.Core.Command
{
    public class DataSetUtil : CommandBase
    {
        #region 属性
        public static SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        #endregion

        #region 构造函数

        private DataSetUtil() { }

        /// <summary>
        /// Creates the single instance on the first call and returns that same object afterwards;
        /// the constructor is private, so this is the only way to get one.
        /// </summary>
        public static DataSetUtil Instance()
        {
            if (_dataSetUtil == null)
            {
                _dataSetUtil = new DataSetUtil();
            }
            return _dataSetUtil;
        }
        #endregion

        private static DataSetUtil _dataSetUtil = null;
        /// <summary>
        /// args[0] names the operation and later entries are its arguments, cast directly to the
        /// types each helper expects. Only CreateDataTable and UpdateDataSet give a result; the
        /// other commands and any unknown name return null.
        /// </summary>
        public override object Execute(params object[] args)
        {
            object tmp = null;
            string command = args[0].ToString();
            switch (command)
            {
                case "CreateDataTable":
                    // A non-null args[2] is taken as a string array of column names; null instead
                    // reads the columns of the database table named in args[1].
                    if (args[2] != null)
                    {
                        tmp = CreateDataTable(args[1].ToString(), (string[])args[2]);
                    }
                    else
                    {
                        tmp = CreateDataTable(args[1].ToString());
                    }
                    break;
                case "CopyRow":
                    this.CopyRow((DataRow)args[1], (DataRow)args[2]);
                    break;
                case "UpdateDataSet":
                    tmp = this.UpdateDataSet((DataSet)args[1], args[2].ToString());
                    break;
                case "CloseOrRestart":
                    this.UpdateCloseRestartTaskStatus(args[1].ToString());
                    break;
                default:
                    break;
            }
            return tmp;
        }

        /// <summary>
        /// Every column is typed object, so any value can be stored without conversion; a repeated
        /// name makes Columns.Add throw.
        /// </summary>
        public DataTable CreateDataTable(string tableName, params string[] fieldNames)
        {
            DataTable dt = new DataTable(tableName);
            foreach (string filedName in fieldNames)
            {
                dt.Columns.Add(new DataColumn(filedName, typeof(object)));
            }
            return dt;
        }
        public DataTable CreateDataTable(string tableName)
        {
            // WHERE 1=0 matches no rows, so the query returns only the column layout; Clone then
            // copies that structure into a new empty table.
            string cmdText = string.Format("SELECT * FROM {0} WHERE 1=0", QuoteIdentifier(tableName));
            DataSet ds = Sqlite.ExecuteDateSet(cmdText);
            return ds.Tables[0].Clone();
        }
        /// <summary>
        /// Wraps the name in double quotes and doubles any inner quote, so my"t becomes "my""t" and
        /// is read as one identifier; null becomes the empty identifier "".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// Walks the destination columns and fills each one the source also has, matching by name;
        /// columns present in only one of the tables are left untouched.
        /// </summary>
        public void CopyRow(DataRow srcRow, DataRow dstRow)
        {
            DataColumnCollection dstColumns = dstRow.Table.Columns;
            DataColumnCollection srcColumns = srcRow.Table.Columns;

            foreach (DataColumn dstColumn in dstColumns)
            {
                if ( srcColumns.Contains(dstColumn.ColumnName) )
                {
                    object val = srcRow[dstColumn.ColumnName];
                    // Values whose text form is empty are stored as DBNull, which covers empty
                    // strings and DBNull itself, since DBNull.Value.ToString() returns an empty
                    // string.
                    if (val.ToString() == string.Empty)
                        dstRow[dstColumn] = System.DBNull.Value;
                    else
                        dstRow[dstColumn] = val;
                }
            }
        }

        /// <summary>
        /// Passes the DataSet and command text straight to the block and returns its success flag.
        /// </summary>
        public bool UpdateDataSet(DataSet dataSet, string cmdText)
        {
            return Sqlite.UpdateDataset(dataSet, cmdText);
        }

        public DataSet ExecuteDataset(string cmdText, params object[] p)
        {
            DataSet ds = new DataSet();
            return ds;
        }

        /// <summary>
        /// Runs the given text as-is as a non-query statement on the shared block.
        /// </summary>
        public void UpdateCloseRestartTaskStatus(string sql)
        {
            Sqlite.ExecuteNoquery(sql);
        }

    }
   
}
