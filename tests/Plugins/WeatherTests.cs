/*
 * Drives the Weather plug-in's dialog through Modal and checks the forecast frame it inserts. A
 * city picked from the province and city lists, or a name typed in textBox1, sets the city code in
 * the frame's address. The default size is 280 by 135, and a custom size that is empty or not a
 * number falls back to the editor's size.
 */
using System.Data;
using System.Windows.Forms;
using Elderel.Controller;
using ComboBox = System.Windows.Forms.ComboBox;
using Elderel.Tests.CoreCommand;
using Elderel.Weather;
using Elderel.Tests.Dialogs;
using Xunit;

namespace Elderel.Tests.Plugins
{
    [Collection("CoreCommand")]
    public class WeatherTests
    {
        /// <summary>
        /// Runs the given setup on the open dialog, presses OK, and returns the content of the
        /// single inserted item.
        /// </summary>
        private static string Insert(WeatherDialogWork work)
        {
            var plugin = new Weather.Weather();
            var builder = Modal.Builder(plugin);
            Modal.Drive<WeatherDialog>(() => plugin.Insert(null), d =>
            {
                work(d);
                MessageBoxes.Find<Button>(d, "btn_OK").PerformClick();
            });
            return Assert.Single(Modal.Items(builder, plugin)).Content();
        }

        private delegate void WeatherDialogWork(WeatherDialog dialog);

        /// <summary>
        /// Selects the row whose column matches the value. With duplicates the last match wins;
        /// with no match the selection is left as it was.
        /// </summary>
        private static void Choose(ComboBox combo, string column, string value)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (((DataRowView)combo.Items[i]).Row[column].ToString() == value) combo.SelectedIndex = i;
            }
        }

        [Fact]
        public void ACityFromTheListGivesItsForecastFrameAtTheDefaultSize()
        {
            string frame = Insert(d =>
            {
                Choose(MessageBoxes.Find<ComboBox>(d, "cmbox_Province"), "CODE_PROVIDE", "广东");
                Choose(MessageBoxes.Find<ComboBox>(d, "cmbox_City"), "CODE_CITY", "广州");
            });

            // The part after '|' is escaped with Uri.EscapeDataString, so the non-ASCII province
            // and city names appear percent-encoded.
            Assert.Contains("src='http://www.56iq.net/weather/weather.aspx?citycode=CHXX0037|" + System.Uri.EscapeDataString("广东 - 广州") + "'", frame);
            Assert.Contains("width:280px;height:135px;", frame);
        }

        [Fact]
        public void AnEmptyOrNonNumberCustomSizeFallsBackToTheEditorSize()
        {
            EditorUtil.Instance.EditorWidth = 1280;
            EditorUtil.Instance.EditorHeight = 720;
            string empty = Insert(d =>
            {
                MessageBoxes.Find<RadioButton>(d, "rbCustomize").Checked = true;
                MessageBoxes.Find<TextBox>(d, "txtWidth").Text = "";
                MessageBoxes.Find<TextBox>(d, "txtHeight").Text = "";
            });
            string word = Insert(d =>
            {
                MessageBoxes.Find<RadioButton>(d, "rbCustomize").Checked = true;
                MessageBoxes.Find<TextBox>(d, "txtWidth").Text = "wide";
            });

            // With 1280 by 720 set on EditorUtil, both fallbacks give that size.
            Assert.Contains("width:1280px;height:720px;", empty);
            Assert.Contains("width:1280px;height:720px;", word);
        }

        [Fact]
        public void ATypedCityNameOverridesTheList()
        {
            string frame = Insert(d => MessageBoxes.Find<TextBox>(d, "textBox1").Text = "Wuhan");

            Assert.Contains("citycode=CHXX0138|", frame);
        }
    }
}
