/*
 * Drives the OnlineTv plug-in's dialog through Modal and checks the player markup it inserts. The
 * address lands in the script's FileName, and the player's width and height come from the custom
 * size or, with full screen chosen, from the editor's size. An empty address or a non-numeric
 * width keeps the dialog open with a message.
 */
using System.Linq;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.OnlineTV;
using Elderel.OnlineTV.Dialog;
using Elderel.ResourceLib;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Plugins
{
    public class OnlineTVTests
    {
        [Fact]
        public void TheAddressIsPlayedInABlockOfTheChosenSize()
        {
            var plugin = new OnlineTv();
            var builder = Modal.Builder(plugin);
            Modal.Drive<OnlineTVDialog>(() => plugin.Insert(null), d =>
            {
                MessageBoxes.Find<TextBox>(d, "txtUrl").Text = "mms://127.0.0.1/tv";
                MessageBoxes.Find<TextBox>(d, "txtWidth").Text = "320";
                MessageBoxes.Find<TextBox>(d, "txtHeight").Text = "240";
                MessageBoxes.Find<Button>(d, "btnOK").PerformClick();
            });

            var item = Assert.Single(Modal.Items(builder, plugin));
            // The player element's id is the item id plus "Img", and the typed 320 by 240 becomes
            // its inline width and height.
            Assert.Contains("fullscreen=\"no\" id=\"" + item.ID() + "Img\" style=\"z-index: " + item.ZIndex() + ";width:320px;height:240px;", item.Content());
            Assert.Contains("oONLINETV.FileName ='mms://127.0.0.1/tv';", item.Content());
            // GetID maps the container element's id, the item id plus "Container", back to the
            // item id.
            Assert.Equal(item.ID(), plugin.GetID(item.ID() + "Container"));
        }

        [Fact]
        public void FullScreenTakesTheEditorSize()
        {
            // The shared editor size is set before inserting, so full screen yields 1280 by 720.
            EditorUtil.Instance.EditorWidth = 1280;
            EditorUtil.Instance.EditorHeight = 720;
            var plugin = new OnlineTv();
            var builder = Modal.Builder(plugin);
            Modal.Drive<OnlineTVDialog>(() => plugin.Insert(null), d =>
            {
                MessageBoxes.Find<TextBox>(d, "txtUrl").Text = "mms://127.0.0.1/tv";
                MessageBoxes.Find<RadioButton>(d, "rbFullScreen").Checked = true;
                MessageBoxes.Find<Button>(d, "btnOK").PerformClick();
            });

            Assert.Contains("fullscreen=\"yes\"", Assert.Single(Modal.Items(builder, plugin)).Content());
            Assert.Contains("width:1280px;height:720px;", Modal.Items(builder, plugin)[0].Content());
        }

        [Fact]
        public void AnEmptyAddressOrABadSizeIsRefused()
        {
            var dialog = new OnlineTVDialog();
            dialog.Show();
            var ok = MessageBoxes.Find<Button>(dialog, "btnOK");
            // Pressing OK with the address empty gives the first message. After an address is
            // filled in, "wide" in the width gives the number message. Url stays empty because
            // nothing was accepted.
            var messages = MessageBoxes.Answer(() => ok.PerformClick());
            MessageBoxes.Find<TextBox>(dialog, "txtUrl").Text = "mms://127.0.0.1/tv";
            MessageBoxes.Find<TextBox>(dialog, "txtWidth").Text = "wide";
            messages.AddRange(MessageBoxes.Answer(() => ok.PerformClick()));

            Assert.Equal(new[] { string.Format(Resource.tipsEnterST, "地址"), Resource.tipsEnterNum }, messages);
            Assert.True(dialog.Visible);
            Assert.Equal("", dialog.Url);
            dialog.Close();
        }
    }
}
