/*
 * Opens WeiboUnit with one listed template and with none. With a template row whose preview image
 * exists, OK returns that template's fields. With none, OK shows one message and the dialog result
 * stays other than OK. The inserted row and the image are removed in finally.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elderel.ResourceLib;
using Elderel.Tests.CoreCommand;
using Elderel.Weibo;
using Xunit;

namespace Elderel.Tests.Dialogs
{
    [Collection("WinForms")]
    public class WeiboUnitTests : IClassFixture<CoreDatabase>
    {
        [Fact]
        public void Open_SelectsTheListedTemplate_AndOkReturnsIt()
        {
            // A template is listed only when its preview image exists at program folder + WUC_PREVIEW_IMG.
            string image = Path.Combine(Path.GetTempPath(), CoreDatabase.NewId() + ".png");
            new Bitmap(4, 4).Save(image, ImageFormat.Png);
            // Adds one "/.." for each part of the startup path, then the absolute image path, so
            // the program folder plus this value climbs to the root and down to the image. For a
            // startup path of /opt/app and the image /tmp/x.png, this gives /../../tmp/x.png.
            string preview = string.Concat(Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(s => "/..")) + image;
            string id = CoreDatabase.NewId();
            // WUC_BEST_WIDTH is stored as the text '500' and comes back as the number 500.
            CoreDatabase.Execute("INSERT INTO EB_WEIBO_UCONTROL (WUC_ID, WUC_NAME, WUC_HTML_ClASSNAME, WUC_CSSPATH, WUC_JSPATH, WUC_PREVIEW_IMG, WUC_BEST_WIDTH, WUC_BEST_HEIGHT, WUC_CREATE_ID, WUC_CREATE_DATE) VALUES (@p0, 'T', 'weibo1', '\\w.css', '\\w.js', @p1, '500', '', '1', '2000-01-01')", id, preview);
            try
            {
                var unit = new WeiboUnit();
                unit.Show();
                // OK is clicked without choosing a template, so an OK result shows one was
                // selected when the dialog opened.
                MessageBoxes.Find<Button>(unit, "btn_ok").PerformClick();

                Assert.Equal(DialogResult.OK, unit.DialogResult);
                Assert.Equal(new object[] { id, "weibo1", "\\w.css", "\\w.js", 500, 430 },
                    new object[] { unit.UnitID, unit.HtmlClassName, unit.CSSPath, unit.JSPath, unit.WeiboWidth, unit.WeiboHeight });
                unit.Close();
            }
            finally
            {
                CoreDatabase.Execute("DELETE FROM EB_WEIBO_UCONTROL WHERE WUC_ID = @p0", id);
                File.Delete(image);
            }
        }

        [Fact]
        public void Ok_WithoutATemplate_IsRefused()
        {
            var unit = new WeiboUnit();
            unit.Show();
            // Answer catches the refusal message while the click runs.
            var messages = MessageBoxes.Answer(() => MessageBoxes.Find<Button>(unit, "btn_ok").PerformClick());

            Assert.Equal(new[] { Resource.tipsPlsSelTemp }, messages);
            Assert.NotEqual(DialogResult.OK, unit.DialogResult);
            unit.Close();
        }
    }
}
