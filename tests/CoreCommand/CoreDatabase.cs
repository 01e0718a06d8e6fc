using System;
using System.Data;
using System.IO;
using Elderel.SqliteData;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    /// <summary>
    /// The core commands use the default database, data/DataBase.db3 under the test folder; it is
    /// made once from the shipped schema, as the program makes it when there is none.
    /// </summary>
    public class CoreDatabase
    {
        public CoreDatabase()
        {
            SqliteAccessBlock.CreateDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Runs SQL on the default database with the values bound as @p0, @p1, ...
        /// </summary>
        public static int Execute(string sql, params string[] values)
        {
            return SqliteAccessBlock.CreateBlock("").ExecuteNonQuery(sql, Params(values));
        }

        public static object Scalar(string sql, params string[] values)
        {
            DataTable table = SqliteAccessBlock.CreateBlock("").ExecuteDataset(sql, Params(values)).Tables[0];
            return table.Rows.Count > 0 ? table.Rows[0][0] : null;
        }

        private static object[] Params(string[] values)
        {
            SqliteAccessBlock db = SqliteAccessBlock.CreateBlock("");
            object[] p = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                p[i] = db.GetParameter("@p" + i, DbType.String, 0, ParameterDirection.Input, values[i]);
            }
            return p;
        }
    }

    [CollectionDefinition("CoreCommand")]
    public class CoreCommandCollection : ICollectionFixture<CoreDatabase>
    {
    }
}
