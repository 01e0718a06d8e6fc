/*
 * Opens RSSDialog forms and checks three things. The given feed fills the address box. A blank
 * address brings up one message box. The scroll speed box is enabled only while a scroll direction
 * is chosen. The class runs in the WinForms collection, apart from other tests.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Elderel.controllerLibrary.Rss;
using Elderel.ResourceLib;
using Xunit;

namespace Elderel.Tests.Dialogs
{
    [Collection("WinForms")]
    public class RSSDialogTests
    {
        [Fact]
        public void Open_PutsTheGivenFeedIntoTheAddressBox()
        {
            // The preview page's script is not reached: under Mono the browser has no document.
            var dialog = new RSSDialog("http://127.0.0.1/rss.xml", 3);
            dialog.Show();
            var address = MessageBoxes.Find<ComboBox>(dialog, "txt_rssAddress");
            // Events are pumped until the address box is filled or 5 s have passed.
            var watch = Stopwatch.StartNew();
            while (address.Text == "" && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();

            Assert.Equal("http://127.0.0.1/rss.xml", address.Text);
            Assert.Equal("6", MessageBoxes.Find<ComboBox>(dialog, "cbb_showcount").Text);
            dialog.Close();
        }

        [Fact]
        public void BlankAddress_IsRefused()
        {
            var dialog = new RSSDialog("", 0);
            dialog.Show();
            // Typing a single space counts as a blank address; Answer closes the box and returns
            // its text.
            var messages = MessageBoxes.Answer(() => MessageBoxes.Find<ComboBox>(dialog, "txt_rssAddress").Text = " ");

            Assert.Equal(new[] { Resource.wdEnterRSSFeed }, messages);
            dialog.Close();
        }

        [Fact]
        public void ScrollSpeed_IsOnlyOfferedWithADirection()
        {
            var dialog = new RSSDialog("", 0);
            dialog.Show();
            var scroll = MessageBoxes.Find<ComboBox>(dialog, "cbb_scroll");
            var speed = MessageBoxes.Find<ComboBox>(dialog, "cbb_scrollspeed");

            // Index 1 is a scroll direction, and index 0 turns scrolling off.
            scroll.SelectedIndex = 1;
            Assert.Equal(Resource.wdScrollLeft, scroll.Text);
            Assert.True(speed.Enabled);
            scroll.SelectedIndex = 0;
            Assert.False(speed.Enabled);
            dialog.Close();
        }
    }
}
