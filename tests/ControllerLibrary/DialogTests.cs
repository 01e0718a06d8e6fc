/*
 * Drives the editor's insert dialogs the way a user would: each test shows a dialog, sets controls
 * found by name, presses its confirm button, and reads the result the dialog exposes, such as URL,
 * Component or ReturnOfModify. Refusals are checked through MessageBoxes.Answer, which runs the
 * click and returns the message texts shown during it. Most of these texts are a numeric code, a
 * colon and a resource string. The tests belong to the "CoreCommand" collection, so xUnit runs
 * them one at a time alongside the other tests that use the default database.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.controllerLibrary;
using Elderel.ResourceLib;
using Elderel.Tests.CoreCommand;
using Elderel.Tests.Dialogs;
using Xunit;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;

namespace Elderel.Tests.ControllerLibrary
{
    /// <summary>
    /// The dialogs of the ElderelcontrollerLibrary plug-ins, driven through their own controls. Each dialog lists the
    /// resource library from the default database while it loads.
    /// </summary>
    [Collection("CoreCommand")]
    public class DialogTests
    {
        /// <summary>
        /// Looks up a control by its name inside the dialog, so the tests rely on the designer
        /// names such as "OKButton" and "btnSubmit".
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control
        {
            return MessageBoxes.Find<T>(form, name);
        }

        /// <summary>
        /// Writes a blank PNG of the given pixel size to the temp folder, with a fresh id in its
        /// name, for dialogs that read an image's dimensions.
        /// </summary>
        private static string NewImage(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "img" + CoreDatabase.NewId() + ".png");
            using (Bitmap bitmap = new Bitmap(width, height)) bitmap.Save(file);
            return file;
        }

        [Fact]
        public void LinkDialog_BuildsTheAddressOfASceneOrAPageAndKeepsThePageInItsHistory()
        {
            // A random project id keeps this scene the only row of its project, so the combo is
            // expected to hold just the placeholder and "Scene A".
            string project = new Random().Next(100000, 999999).ToString();
            CoreDatabase.Execute("INSERT INTO EB_PROJECT_ITEM (IT_PJ_ID, IT_NAME, IT_URL, IT_PLAYORDER) VALUES (@p0, @p1, @p2, 1)",
                project, "Scene A", "\\Project\\ProjectPage\\" + project + "\\a.htm");
            EditorUtil.Instance.ProjectId = project;
            var dialog = new LinkDialog();
            dialog.Show();

            var scenes = Find<ComboBox>(dialog, "innerSceneEdit");
            Assert.Equal(new[] { Resource.wdSelect, "Scene A" }, scenes.Items.Cast<object>().Select(i => i.ToString()));
            scenes.SelectedIndex = 1;
            // The scene's stored relative path is joined to the startup path, and the URL is
            // expected with every backslash doubled.
            string scene = Path.Combine(Application.StartupPath, "Project\\ProjectPage\\" + project + "\\a.htm");
            Assert.Equal(scene.Replace("\\", "\\\\"), dialog.URL);

            string host = "www.h" + CoreDatabase.NewId() + ".com";
            Find<RadioButton>(dialog, "externalLinkRadioButton").Checked = true;
            Find<ComboBox>(dialog, "externalLinkEdit").Text = host;
            Assert.Equal("http://" + host, dialog.URL);
            Assert.Equal(host, dialog.URI);
            Find<Button>(dialog, "OKButton").PerformClick();

            Assert.True(dialog.Accepted);
            // A second dialog, never shown, already lists the accepted host among its external
            // links.
            var next = new LinkDialog();
            Assert.Contains(host, Find<ComboBox>(next, "externalLinkEdit").Items.Cast<object>());
            next.Dispose();
        }

        [Fact]
        public void WebPageDialog_RefusesARefreshTimeThatIsNotANumber()
        {
            var dialog = new webPageDialog(1024, 768);
            dialog.Show();
            Find<ComboBox>(dialog, "linkEdit").Text = "www.example.com";
            var minutes = Find<TextBox>(dialog, "txt_min");
            minutes.Text = "ten";

            // A refresh time that is not a number shows one message and leaves the dialog
            // unaccepted.
            Assert.Equal(new[] { "请输入数字" }, MessageBoxes.Answer(() => Find<Button>(dialog, "OKButton").PerformClick()));
            Assert.False(dialog.Accepted);

            minutes.Text = "2";
            Assert.Equal("http://www.example.com", dialog.URL);
            Find<Button>(dialog, "OKButton").PerformClick();
            Assert.True(dialog.Accepted);
            Assert.Equal("120000", dialog.Min);
            Assert.Equal("1024", dialog.Width);
        }

        [Fact]
        public void WebPageDialog_RefusesAnEmptyRefreshTime()
        {
            var dialog = new webPageDialog(1024, 768);
            dialog.Show();
            Find<ComboBox>(dialog, "linkEdit").Text = "www.example.com";
            // An empty refresh time is refused with the same single message as a non-numeric one.
            Find<TextBox>(dialog, "txt_min").Text = "";

            Assert.Equal(new[] { "请输入数字" }, MessageBoxes.Answer(() => Find<Button>(dialog, "OKButton").PerformClick()));
            Assert.False(dialog.Accepted);
        }

        [Fact]
        public void ImageDialog_TurnsAScaleIntoTheComponentSize()
        {
            // A 400×200 image at 25 % width and 10 % height gives 400 × 0.25 = 100 by 200 × 0.10 =
            // 20, stored with the Customscale mode.
            string file = NewImage(400, 200);
            var dialog = new ImageDialog(1024, 768);
            dialog.Show();
            Find<TextBox>(dialog, "txtImageSrc").Text = file;
            Find<RadioButton>(dialog, "rbCustomScale").Checked = true;
            Find<TextBox>(dialog, "txtScaleWidth").Text = "25";
            Find<TextBox>(dialog, "txtScaleHeight").Text = "10";
            Find<Button>(dialog, "btnSubmit").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(file, dialog.Component.FilePath);
            Assert.Equal(DisplayMode.Customscale, dialog.Component.DisplayMode);
            Assert.Equal(new Size(100, 20), dialog.Component.DisplayZoom);
        }

        [Fact]
        public void ImageDialog_RefusesASpecialCharacterInTheNameAndFallsBackForASizeThatIsNotANumber()
        {
            var dialog = new ImageDialog(1024, 768);
            dialog.Show();
            var source = Find<TextBox>(dialog, "txtImageSrc");
            // This file does not exist; the refusal, with code 1030, comes from the '&' in its
            // name.
            source.Text = Path.Combine(Path.GetTempPath(), "a&b.png");

            Assert.Equal(new[] { "1030: " + Resource.tipsFileNameContainSC }, MessageBoxes.Answer(() => Find<Button>(dialog, "btnSubmit").PerformClick()));
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

            // With a valid image but a width that is not a number, the dialog falls back to
            // CustomSize at 800×600.
            source.Text = NewImage(10, 10);
            Find<TextBox>(dialog, "txtWidth").Text = "wide";
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal(DisplayMode.CustomSize, dialog.Component.DisplayMode);
            Assert.Equal(new Size(800, 600), dialog.Component.DisplayZoom);
        }

        [Fact]
        public void ADImageDialog_JoinsTheImagesInOrderAndRefusesASpecialCharacterInAName()
        {
            var dialog = new ADImageDialog();
            dialog.Show();
            var source = Find<TextBox>(dialog, "txtImagesSrc");
            // Several images are joined with '*', and one bad name ('!') refuses the whole list
            // with code 1028.
            source.Text = "C:\\ad\\one.png*C:\\ad\\tw!o.png";

            Assert.Equal(new[] { "1028: " + Resource.tipsFileNameContainSC }, MessageBoxes.Answer(() => Find<Button>(dialog, "btnSubmit").PerformClick()));
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

            // These files are never written, yet the dialog is expected to accept them. An
            // interval that is not a number falls back to 9, and the size comes out as 600×400.
            string one = Path.Combine(Path.GetTempPath(), "one.png"), two = Path.Combine(Path.GetTempPath(), "two.png");
            source.Text = one + "*" + two;
            Find<TextBox>(dialog, "txtTime").Text = "x";
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(one + "*" + two, dialog.Component.FilePath);
            Assert.Equal(9, dialog.Component.Interval);
            Assert.Equal(new Size(600, 400), dialog.Component.DisplayZoom);
        }

        [Fact]
        public void VideoDialog_KeepsTheSizeOfAZoomedVideoAndSwitchesToFullPage()
        {
            // An existing zoomed component confirmed without changes keeps its 320×240 size. A new
            // dialog with the full-screen box checked gives FullPage.
            var component = new VideoComponent { FilePath = "C:\\v\\clip.wmv", DisplayMode = DisplayMode.Zoom, DisplayZoom = new Size(320, 240) };
            var dialog = new VideoDialog(component);
            dialog.Show();
            Assert.Equal("C:\\v\\clip.wmv", Find<TextBox>(dialog, "txtVideoSrc").Text);
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal(new Size(320, 240), component.DisplayZoom);

            var insert = new VideoDialog();
            insert.Show();
            Find<TextBox>(insert, "txtVideoSrc").Text = "C:\\v\\new.wmv";
            Find<CheckBox>(insert, "ckFullScreen").Checked = true;
            Find<Button>(insert, "btnSubmit").PerformClick();
            Assert.Equal(DialogResult.OK, insert.DialogResult);
            Assert.Equal("C:\\v\\new.wmv", insert.Component.FilePath);
            Assert.Equal(DisplayMode.FullPage, insert.Component.DisplayMode);
        }

        [Fact]
        public void FlashDialog_RefusesASpecialCharacterInTheNameAndResetsAZoomedFlashTo300By200()
        {
            // Starting from a full-screen 640×480 flash, a name with '$' is refused with code
            // 1029. Clearing full screen then gives Zoom, reset to 300×200, and the flash-mode box
            // sets IsTransparent.
            var component = new FlashComponent { DisplayMode = DisplayMode.FullScreen, DisplayZoom = new Size(640, 480) };
            var dialog = new FlashDialog(component);
            dialog.Show();
            var source = Find<TextBox>(dialog, "txtFlashSrc");
            source.Text = "C:\\fl\\a$b.swf";
            Assert.Equal(new[] { "1029: " + Resource.tipsFileNameContainSC }, MessageBoxes.Answer(() => Find<Button>(dialog, "btnSubmit").PerformClick()));

            source.Text = "C:\\fl\\intro.swf";
            Find<CheckBox>(dialog, "ckFullScreen").Checked = false;
            Find<CheckBox>(dialog, "chkFlashMode").Checked = true;
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("C:\\fl\\intro.swf", component.FilePath);
            Assert.True(component.IsTransparent);
            Assert.Equal(DisplayMode.Zoom, component.DisplayMode);
            Assert.Equal(new Size(300, 200), component.DisplayZoom);
        }

        [Fact]
        public void FlashAndVideo_UpdateWithNoElementSelectedOpensNoDialog()
        {
            // Update with null for no selected element is expected to leave no FlashDialog
            // visible.
            new flash().Update(null);
            new video().Update(null);
            Assert.Empty(Application.OpenForms.OfType<FlashDialog>().Where(f => f.Visible));
        }

        [Fact]
        public void FlashDialog_OpensWithNoFileChosen()
        {
            // With no file chosen, the component's path is the empty string rather than null.
            var dialog = new FlashDialog();
            dialog.Show();
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal("", dialog.Component.FilePath);
        }

        [Fact]
        public void BGImageDialog_GivesTheChosenImageAndRefusesASpecialCharacterInItsName()
        {
            var dialog = new BGImageDialog();
            dialog.Show();
            var source = Find<TextBox>(dialog, "txtImageSrc");
            // A '#' is refused with code 1030, as in the image dialog, and a plain name is passed
            // through exactly as typed.
            source.Text = "C:\\bg\\a#b.png";
            Assert.Equal(new[] { "1030: " + Resource.tipsFileNameContainSC }, MessageBoxes.Answer(() => Find<Button>(dialog, "btnSubmit").PerformClick()));

            source.Text = "C:\\bg\\sky.png";
            Find<Button>(dialog, "btnSubmit").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("C:\\bg\\sky.png", dialog.Component.FilePath);
        }

        [Fact]
        public void MarqueeDialog_ReturnsTheEditedSettings()
        {
            // The first installed font family is used so the font combo can hold it. The settings
            // array runs text, font, size, colour, weight, direction, behaviour and speed, and the
            // size comes back with "px" appended.
            string font = FontFamily.Families[0].Name;
            var dialog = new MarqueeDialog(new[] { "Hello", font, "16", "#123456", "bold", "right", "alternate", "2" });
            dialog.Show();
            Find<Button>(dialog, "btn_confirm").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(new[] { "Hello", font, "16px", "#123456", "bold", "right", "alternate", "2" }, dialog.ReturnOfModify);
        }

        [Fact]
        public void MarqueeDialog_OpensOnAFontSizeThatIsNotInTheList()
        {
            // A size of 13 must not stop the dialog from opening and confirming.
            var dialog = new MarqueeDialog(new[] { "Hello", FontFamily.Families[0].Name, "13", "#123456", "", "left", "scroll", "2" });
            dialog.Show();
            Find<Button>(dialog, "btn_confirm").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }

        [Fact]
        public void MarqueeDialog_RefusesAnEmptyTextAndBuildsTheMarqueeOfANewOne()
        {
            // A new marquee takes its id and z-index from the constructor, and an empty text is
            // refused with code 1091.
            var dialog = new MarqueeDialog("marquee7", 5);
            dialog.Show();
            Assert.Equal(new[] { "1091: " + Resource.tipsPlsEnterCont }, MessageBoxes.Answer(() => Find<Button>(dialog, "btn_confirm").PerformClick()));
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

            Find<TextBox>(dialog, "textBox1").Text = "News";
            // Scroll index 3 and speed index 2 yield direction=up, behavior=scroll and
            // scrollAmount=2 in the stored markup, which also holds a div named after the id.
            // ViewHtml is the bare marquee around the text.
            Find<ComboBox>(dialog, "cbb_scroll").SelectedIndex = 3;
            Find<ComboBox>(dialog, "cbb_scrollspeed").SelectedIndex = 2;
            Find<Button>(dialog, "btn_confirm").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.StartsWith("<marquee id=\"marquee7\" style=\"z-index:5;", dialog.lb_result.Text);
            Assert.Contains(" direction=up  behavior=scroll  scrollAmount=2 ", dialog.lb_result.Text);
            Assert.Contains("<div id=\"marquee7Div\"", dialog.lb_result.Text);
            Assert.Equal("<marquee id=\"marquee7\" ><p>News</p></marquee>", dialog.ViewHtml);
        }

        [Fact]
        public void TimeDialog_StylesSetTheirColoursAndSizes()
        {
            var dialog = new TimeDialog();
            dialog.Show();
            // Style 2 shows the style panel with a white 24-point label. Switching to style 1
            // hides the panel and shows a black "12:00".
            dialog.styleComboBox.SelectedIndex = 2;
            Assert.True(dialog.panelStyle.Visible);
            Assert.Equal(Color.White, dialog.styleLabel1.ForeColor);
            Assert.Equal(24, dialog.styleLabel1.Font.Size);
            dialog.rbLarge.Checked = true;

            dialog.styleComboBox.SelectedIndex = 1;
            Assert.False(dialog.panelStyle.Visible);
            Assert.Equal("12:00", dialog.styleLabel1.Text);
            Assert.Equal(Color.Black, dialog.styleLabel1.ForeColor);
            // Font size index 2 sets the first label to 14 points, while the second label stays at
            // 9.
            Find<ComboBox>(dialog, "fontSizeComboBox").SelectedIndex = 2;
            Assert.Equal(14, dialog.styleLabel1.Font.Size);
            Assert.Equal(9, Find<Label>(dialog, "styleLabel2").Font.Size);
        }
    }
}
