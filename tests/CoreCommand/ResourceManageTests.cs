/*
 * Inserts one image row from a DataTable whose file name holds an apostrophe. It finds the row
 * through a listing filtered by the name's prefix and checks its size and the creator's login. It
 * then deletes the row and checks that a full listing no longer has it.
 */
using System.Data;
using System.Linq;
using Elderel.Core.Command;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    [Collection("CoreCommand")]
    public class ResourceManageTests
    {
        [Fact]
        public void ImageRowIsListedAndDeleted()
        {
            // The apostrophe checks that the SQL these methods build copes with quotes; NewId
            // keeps the name unique.
            string name = "pic'" + CoreDatabase.NewId() + ".png";
            DataTable upload = new DataTable();
            // The columns are unprefixed; the "IM" passed below gives the table's column prefix.
            foreach (string column in new[] { "ID", "FILE_NAME", "FILE_SIZE", "FILE_PATH", "PLAY_TIME", "UPLOAD_TIME", "CREATE_ID", "CREATE_DATE", "NOTE", "SIZE" })
            {
                upload.Columns.Add(column);
            }
            upload.Rows.Add(CoreDatabase.NewId(), name, "1024", "\\Resource\\Image\\" + name, "0", "2024-01-01 10:00:00", "1", "2024-01-01 10:00:00", "", "640*480");
            Assert.True(ResourceManageClass.InsertResourceData("Image", upload, "EB_IMAGE_MANAGE", "IM"));

            DataRow listed = ResourceManageClass.GetResourceManageData("Image", "pic'").Tables[0].Rows.Cast<DataRow>()
                .Single(r => r["IM_FILE_NAME"].ToString() == name);
            Assert.Equal("640*480", listed["IM_SIZE"]);
            // The CREATE_ID of "1" is listed with the login name admin.
            Assert.Equal("admin", listed["USER_LOGIN_NAME"]);

            // DeleteResourceData takes a SQL literal, so the apostrophe is doubled and the name
            // wrapped in quotes.
            Assert.True(ResourceManageClass.DeleteResourceData("Image", "'" + name.Replace("'", "''") + "'"));
            Assert.DoesNotContain(ResourceManageClass.GetResourceManageData("Image", "").Tables[0].Rows.Cast<DataRow>(),
                r => r["IM_FILE_NAME"].ToString() == name);
        }
    }
}
