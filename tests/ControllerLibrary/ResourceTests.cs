/*
 * Checks how the resource panel, the template dialog and the loading handler behave against
 * resource rows in the default database. Each test adds its own rows through AddRow, which writes
 * a real image only when a size is given, so a row can point at a file that exists or at one that
 * does not. The panel or dialog is then shown, and its ImageListView items, each tagged with its
 * DataRow, are compared with the added paths. Selections arrive through the ResourceSelect event
 * as the startup folder plus the stored path.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elderel.controllerLibrary;
using Elderel.Core.Command;
using Elderel.Tests.CoreCommand;
using Elderel.Tests.Dialogs;
using Manina.Windows.Forms;
using Xunit;

namespace Elderel.Tests.ControllerLibrary
{
    /// <summary>
    /// The resource library as the dialogs show it: the files are kept under the program folder
    /// and the rows hold their paths from there, as "\Resource\Image\a.png".
    /// </summary>
    [Collection("CoreCommand")]
    public class ResourceTests
    {
        /// <summary>Adds a library row; with a size, an image of that size is written as its file.</summary>
        private static string AddRow(string type, string table, string prefix, Size? size, string tmSize)
        {
            // The file name is a fresh id, so each row's path is unique and a test can pick its
            // own rows out of a shared table.
            string name = CoreDatabase.NewId() + ".png";
            string path = "\\Resource\\" + type + "\\" + name;
            if (size.HasValue)
            {
                string folder = Path.Combine(Application.StartupPath, "Resource", type);
                Directory.CreateDirectory(folder);
                using (Bitmap bitmap = new Bitmap(size.Value.Width, size.Value.Height)) bitmap.Save(Path.Combine(folder, name));
            }
            // The columns carry no prefix. InsertResourceData is given the table and prefix, and
            // rows read back carry prefixed names such as IM_FILE_PATH.
            DataTable rows = new DataTable();
            foreach (string column in new[] { "ID", "FILE_NAME", "FILE_SIZE", "FILE_PATH", "PLAY_TIME", "UPLOAD_TIME", "CREATE_ID", "CREATE_DATE", "NOTE", "SIZE" })
            {
                rows.Columns.Add(column);
            }
            // SIZE holds a "w*h" text that is set separately from the pixel size of any image
            // written.
            rows.Rows.Add(CoreDatabase.NewId(), name, "2KB", path, "0", "2024-01-01 10:00:00", "1", "2024-01-01 10:00:00", "", tmSize);
            Assert.True(ResourceManageClass.InsertResourceData(type, rows, table, prefix));
            return path;
        }

        private static ImageListView List(Control owner)
        {
            return MessageBoxes.Find<ImageListView>(owner, "lvDisplayList");
        }

        private static void Click(ResourcePanel panel, ImageListViewItem item)
        {
            // Calls the panel's private ItemClick handler by reflection with a left-button click
            // on the item, as the list would on a mouse click.
            typeof(ResourcePanel).GetMethod("lvDisplayList_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(panel, new object[] { List(panel), new ItemClickEventArgs(item, Point.Empty, MouseButtons.Left) });
        }

        [Fact]
        public void ResourcePanel_ListsTheImagesWhoseFilesExistAndReportsTheClickedOne()
        {
            string present = AddRow("Image", "EB_IMAGE_MANAGE", "IM", new Size(64, 48), "64*48");
            string missing = AddRow("Image", "EB_IMAGE_MANAGE", "IM", null, "64*48");
            var form = new Form();
            var panel = new ResourcePanel { Type = "Image" };
            string selected = null;
            panel.ResourceSelect += (s, e) => selected = e.FilePath;
            form.Controls.Add(panel);
            form.Show();

            // Of the two rows added, only the one whose file exists is expected in the list.
            // Clicking it reports its absolute path and shows its SIZE text.
            var items = List(panel).Items.Where(i => ((DataRow)i.Tag)["IM_FILE_PATH"].ToString() == present || ((DataRow)i.Tag)["IM_FILE_PATH"].ToString() == missing).ToList();
            ImageListViewItem item = Assert.Single(items);
            item.Selected = true;
            Click(panel, item);
            Assert.Equal(Application.StartupPath + present, selected);
            Assert.Equal("64*48", MessageBoxes.Find<Label>(panel, "labPixelData").Text);
            form.Close();
        }

        [Fact]
        public void ResourcePanel_MultiSelectPreselectsTheGivenPathsAndDropsAClickedOffOne()
        {
            string first = Application.StartupPath + AddRow("Image", "EB_IMAGE_MANAGE", "IM", new Size(8, 8), "8*8");
            string second = Application.StartupPath + AddRow("Image", "EB_IMAGE_MANAGE", "IM", new Size(8, 8), "8*8");
            var form = new Form();
            // Paths given in OldResourceSrcs, joined with '*', are preselected when the panel
            // loads and reported together. Unselecting one and clicking leaves only the other.
            var panel = new ResourcePanel { Type = "Image", MutiSelect = true, OldResourceSrcs = first + "*" + second };
            string selected = null;
            panel.ResourceSelect += (s, e) => selected = e.FilePath;
            form.Controls.Add(panel);
            form.Show();

            Assert.Equal(first + "*" + second, selected);
            ImageListViewItem item = List(panel).Items.Single(i => Application.StartupPath + ((DataRow)i.Tag)["IM_FILE_PATH"] == first);
            Assert.True(item.Selected);
            item.Selected = false;
            Click(panel, item);
            Assert.Equal(second, selected);
            form.Close();
        }

        [Fact]
        public void TemplateDialog_ListsTheTemplatesOfItsSizeAndDeletesTheRowsWhoseFilesAreGone()
        {
            // A row of another size stands before them in the table.
            AddRow("Template", "EB_TEMPLATE_MANAGE", "TM", new Size(20, 10), "800*600");
            string present = AddRow("Template", "EB_TEMPLATE_MANAGE", "TM", new Size(20, 10), "640*480");
            string missing = AddRow("Template", "EB_TEMPLATE_MANAGE", "TM", null, "640*480");
            var dialog = new TemplateDialog(new Size(640, 480));
            dialog.Show();

            // Only the present 640*480 row is listed. The row whose file is gone is also deleted
            // from the table, while the present row stays.
            var listed = MessageBoxes.Find<ImageListView>(dialog, "imageListView1").Items.Select(i => ((DataRow)i.Tag)["TM_FILE_PATH"].ToString()).ToList();
            Assert.Contains(present, listed);
            Assert.DoesNotContain(missing, listed);
            Assert.Null(CoreDatabase.Scalar("SELECT TM_ID FROM EB_TEMPLATE_MANAGE WHERE TM_FILE_PATH = @p0", missing));
            Assert.NotNull(CoreDatabase.Scalar("SELECT TM_ID FROM EB_TEMPLATE_MANAGE WHERE TM_FILE_PATH = @p0", present));
            dialog.Close();
        }

        [Fact]
        public void LoadingHandler_RunsTheWorkAwayFromTheWindowAndReturnsWhenItEnds()
        {
            var owner = new Form();
            owner.Show();
            // Show is expected to run the work on another thread yet return only after it ends, so
            // workThread is set and the arguments report Completion by the time the asserts run.
            int uiThread = Thread.CurrentThread.ManagedThreadId, workThread = 0;
            LoadingArgs seen = null;
            LoadingHandler.Show(owner, LoadingStyle.Progress, args =>
            {
                workThread = Thread.CurrentThread.ManagedThreadId;
                args.Value = 50;
                args.Change();
                seen = args;
            });

            Assert.NotEqual(0, workThread);
            Assert.NotEqual(uiThread, workThread);
            Assert.Equal(LoadingState.Completion, seen.State);
            owner.Close();
        }
    }
}
