/*
 * Drives the HtmlEditor plug-in's dialog through Modal and reads back the items it adds to a fresh
 * concourse. Confirmed text becomes one absolutely positioned 400 by 250 div, whose id and z-index
 * come from the item, with an html.gif preview. Cancel or an empty box adds nothing.
 */
using System.Windows.Forms;
using Elderel.HtmlEdit;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Plugins
{
    public class HtmlEditTests
    {
        [Fact]
        public void TypedHtmlIsInsertedAsOneScrollingBlock()
        {
            var plugin = new HtmlEditor();
            var builder = Modal.Builder(plugin);
            // Under Mono the browser renders nothing: confirming takes the typed text.
            Modal.Drive<HtmlEditorDialog>(() => plugin.Insert(null), d =>
            {
                MessageBoxes.Find<RichTextBox>(d, "tbx_edit").Text = "<b>news</b>";
                MessageBoxes.Find<Button>(d, "btn_confirm").PerformClick();
            });

            var item = Assert.Single(Modal.Items(builder, plugin));
            Assert.StartsWith("<div id=\"" + item.ID() + "\" style=\"z-index: " + item.ZIndex() + ";position: absolute;width:400px;height:250px;", item.Content());
            Assert.EndsWith("><b>news</b></div>", item.Content());
            Assert.Contains("html.gif", item.ViewContent());
        }

        [Fact]
        public void CancelOrEmptyTextInsertsNothing()
        {
            var plugin = new HtmlEditor();
            var builder = Modal.Builder(plugin);
            Modal.Drive<HtmlEditorDialog>(() => plugin.Insert(null), d =>
            {
                MessageBoxes.Find<RichTextBox>(d, "tbx_edit").Text = "<b>news</b>";
                MessageBoxes.Find<Button>(d, "btn_cancel").PerformClick();
            });
            // Confirming with the box left empty is the second case that must add nothing.
            Modal.Drive<HtmlEditorDialog>(() => plugin.Insert(null), d => MessageBoxes.Find<Button>(d, "btn_confirm").PerformClick());

            Assert.Empty(Modal.Items(builder, plugin));
            // Neither attempt used up an id, so the next new item is still numbered htmlCode1.
            Assert.Equal("htmlCode1", builder.NewControllerItem(plugin).ID());
        }
    }
}
