/*
 * Exercises SqliteAccessBlock on throwaway database files in the temp folder. It covers
 * parameterized writes and reads, the single-value lookup by table, column and key, writing edits
 * back from a DataSet, and creating a database from schema.sql without touching one that already
 * exists.
 */
using System;
using System.Data;
using System.IO;
using Elderel.SqliteData;
using Xunit;

namespace Elderel.Tests.SqliteData
{
    public class SqliteAccessBlockTests
    {
        [Fact]
        public void CreatesWritesAndReadsADatabaseFileWithParameters()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3");
            // The file does not exist yet; the File.Exists check after the first statements shows
            // that using the block creates it.
            SqliteAccessBlock db = SqliteAccessBlock.CreateBlock("Data Source=" + file);
            db.ExecuteNonQuery("CREATE TABLE T (ID TEXT PRIMARY KEY, NAME TEXT)");
            db.ExecuteNonQuery("INSERT INTO T (ID, NAME) VALUES (@id, @name)",
                db.GetParameter("@id", DbType.String, 0, ParameterDirection.Input, "1"),
                db.GetParameter("@name", DbType.String, 0, ParameterDirection.Input, "场景 1"));

            Assert.True(File.Exists(file));
            // This ExecuteScalar overload takes a table, a column, a key column and a key value
            // instead of SQL.
            Assert.Equal("场景 1", db.ExecuteScalar("T", "NAME", "ID", "1"));
            DataSet ds = db.ExecuteDataset("SELECT NAME FROM T WHERE ID=@id",
                db.GetParameter("@id", DbType.String, 0, ParameterDirection.Input, "1"));
            Assert.Equal("场景 1", ds.Tables[0].Rows[0][0]);

            ds.Tables[0].TableName = "T";
            DataSet all = db.ExecuteDataset("SELECT ID, NAME FROM T");
            all.Tables[0].Rows[0]["NAME"] = "改名";
            // UpdateDataset gets the same SELECT, so the edited NAME in row 0 is written back to
            // the row with ID 1.
            Assert.True(db.UpdateDataset(all, "SELECT ID, NAME FROM T"));
            Assert.Equal("改名", db.ExecuteScalar("SELECT NAME FROM T WHERE ID='1'"));
        }

        [Fact]
        public void DatabaseIsMadeFromTheShippedSchemaOnlyWhenThereIsNone()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "schema.sql"), Path.Combine(folder, "schema.sql"));
            SqliteAccessBlock.CreateDatabase(folder);
            SqliteAccessBlock db = SqliteAccessBlock.CreateBlock("Data Source=" + Path.Combine(folder, "DataBase.db3"));
            db.ExecuteNonQuery("INSERT INTO SYS_XML_SETUP (SM_ID, SM_TYPE) VALUES ('1', 'Users')");

            // The second call finds DataBase.db3 and leaves it alone, so the inserted row remains.
            // SQLite's COUNT comes back as a long.
            SqliteAccessBlock.CreateDatabase(folder);
            Assert.Equal(1L, db.ExecuteScalar("SELECT COUNT(*) FROM SYS_XML_SETUP"));
        }
    }
}
