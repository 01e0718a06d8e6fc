/*
 * Each test works the 3D image form as the resource panel and the editor would. The tests set the
 * image source text to asterisk-joined paths, reach designer controls by name through
 * MessageBoxes.Find, click submit, and then check the form's DialogResult, Component and
 * FinalImg3Ds. One test goes through the plug-in's Insert instead, driving the modal dialog with
 * Modal.Drive, to show that cancelling leaves the page's gallery as it was.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elderel._3DImage;
using Elderel.Controller;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Plugins
{
    [Collection("CoreCommand")]
    public class ThreeDImageTests
    {
        [Fact]
        public void ThreeLibraryImagesBecomeTheGalleryItemsInOrder()
        {
            // Nothing here creates the folder, so the checks rest only on the names and the order
            // of the paths. The new id keeps these paths apart from those of other runs.
            string dir = Path.Combine(Path.GetTempPath(), "3d" + Tests.CoreCommand.CoreDatabase.NewId());
            string[] images = { Path.Combine(dir, "sea.png"), Path.Combine(dir, "hill.png"), Path.Combine(dir, "sky.png") };
            var form = new _3DImageForm();
            form.Show();
            // What the resource panel hands on when three library images are picked.
            form.txtImagesSrc.Text = string.Join("*", images);
            // Checking the customize option is expected to show the width label with the library's
            // width text before submitting.
            MessageBoxes.Find<RadioButton>(form, "rbCustomize").Checked = true;
            Assert.Equal(Elderel.ResourceLib.Resource.wdWidth, MessageBoxes.Find<Label>(form, "lblWidth").Text);
            MessageBoxes.Find<Button>(form, "btnSubmit").PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(string.Join("*", images), form.Component.FilePath);
            Assert.Equal(DisplayMode.Customize, form.Component.DisplayMode);
            // No size is typed in, so 600 by 400 is the zoom the form is expected to give on its
            // own in customize mode.
            Assert.Equal(new System.Drawing.Size(600, 400), form.Component.DisplayZoom);
            // Each item reads as id, file name and title. Ids count from 1 in list order, and the
            // title is the file name without its extension.
            Assert.Equal(new[] { "1 sea.png sea", "2 hill.png hill", "3 sky.png sky" },
                form.FinalImg3Ds.Select(i => i.Id + " " + i.ImgName + " " + i.ImgTitle));
        }

        [Fact]
        public void AnImageMovedUpKeepsItsNameAndTitle()
        {
            string dir = Path.Combine(Path.GetTempPath(), "3d" + Tests.CoreCommand.CoreDatabase.NewId());
            string[] images = { Path.Combine(dir, "sea.png"), Path.Combine(dir, "hill.png"), Path.Combine(dir, "sky.png") };
            var form = new _3DImageForm();
            form.Show();
            form.txtImagesSrc.Text = string.Join("*", images);
            // Selecting the third entry and moving it up swaps it with the second, so the order
            // becomes sea, sky, hill. The ids are renumbered, but each image keeps its name and
            // title.
            MessageBoxes.Find<ListBox>(form, "lstbxOrder").SelectedIndex = 2;
            MessageBoxes.Find<Button>(form, "btnUp").PerformClick();
            MessageBoxes.Find<Button>(form, "btnSubmit").PerformClick();

            Assert.Equal(string.Join("*", images[0], images[2], images[1]), form.Component.FilePath);
            Assert.Equal(new[] { "1 sea.png sea", "2 sky.png sky", "3 hill.png hill" },
                form.FinalImg3Ds.Select(i => i.Id + " " + i.ImgName + " " + i.ImgTitle));
        }

        [Fact]
        public void CancellingTheInsertKeepsTheGalleryOfThePage()
        {
            var plugin = new _3DImage._3DImage();
            var builder = Modal.Builder(plugin);
            // The gallery item is made effective and added to the concourse before the click, so
            // the page already holds one item of this plug-in.
            IControllerConcourseItem gallery = builder.NewControllerItem(plugin);
            builder.EffectiveNewControllerItem(gallery);
            builder.Concourse().AddItem(gallery);

            // Insert shows the dialog modally. On a timer tick Drive finds the newly opened dialog
            // and clicks cancel, which ends the modal loop and lets Insert return.
            Modal.Drive<_3DImageForm>(() => plugin.Insert(null), d => MessageBoxes.Find<Button>(d, "btnCancel").PerformClick());

            // Assert.Single returns the only item of this plug-in, and it must be the same
            // instance, so cancelling neither added an item nor replaced the existing one.
            Assert.Same(gallery, Assert.Single(Modal.Items(builder, plugin)));
        }

        [Fact]
        public void NoImagesClosesAsCancel()
        {
            var form = new _3DImageForm();
            form.Show();
            MessageBoxes.Find<Button>(form, "btnSubmit").PerformClick();

            // With no image text set, submit closes the form as Cancel and leaves the component's
            // path null.
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            Assert.Null(form.Component.FilePath);
        }
    }
}
