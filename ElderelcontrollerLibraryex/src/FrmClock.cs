/*
 * Builds a clock-insertion dialog in code from three inputs: a style list filled from clock*.swf
 * files in the flash folder under the startup path, a time-zone list from the system zones, and a
 * transparency box. On OK the choices go into the public static fields FlashName, Zone and
 * Transparent. The Clock passed to the constructor is then told to insert. Because the statics are
 * assigned before insertClock is called, they also keep the last confirmed choice for the next
 * dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.ex
{
    /// <summary>
    /// 插入时钟对话框：选择时钟样式（程序目录 flash 下的 clock*.swf）、时区和是否透明，
    /// 确定后由 Clock.insertClock 按这里的静态设置插入页面
    /// </summary>
    public class FrmClock : Form
    {
        /// <summary>
        /// 时钟 Flash 的文件名，在程序目录的 flash 下
        /// </summary>
        public static string FlashName = string.Empty;
        /// <summary>
        /// 时区：与 UTC 相差的小时数，作为 Flash 的 para1
        /// </summary>
        public static string Zone = string.Empty;
        /// <summary>
        /// Flash 的 WMode：transparent 或 window
        /// </summary>
        public static string Transparent = "window";

        private Clock _Clock;
        private ComboBox cbxStyle = new ComboBox();
        private ComboBox cbxZone = new ComboBox();
        private CheckBox chkTransparent = new CheckBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public FrmClock(Clock clock)
        {
            _Clock = clock;
            this.Text = Resource.wdInsertInterClock;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(330, 150);

            AddRow(Resource.wdStyle, cbxStyle, 15);
            AddRow(Resource.wdTimeZone, cbxZone, 45);
            chkTransparent.Text = Resource.wdTransparent;
            chkTransparent.SetBounds(90, 75, 200, 22);
            this.Controls.Add(chkTransparent);

            // A missing flash folder leaves the style list empty, which in turn keeps OK disabled.
            string dir = Path.Combine(Application.StartupPath, "flash");
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "clock*.swf"))
                {
                    string name = Path.GetFileName(file);
                    cbxStyle.Items.Add(new ComboxItem(Path.GetFileNameWithoutExtension(name), name));
                }
            }
            // 默认选中本机时区，找不到时选与本机同偏移的第一个
            TimeZoneInfo local = TimeZoneInfo.Local;
            foreach (TimeZoneInfo tz in TimeZoneInfo.GetSystemTimeZones())
            {
                TimeSpan offset = tz.BaseUtcOffset;
                // The hh:mm format drops the sign of a TimeSpan, so the sign is added explicitly:
                // a zone at -8 hours shows as (UTC-08:00) followed by its Id. The item value is
                // the total hours, for example 5.5 for +05:30.
                string text = string.Format("(UTC{0}{1:hh\\:mm}) {2}", offset < TimeSpan.Zero ? "-" : "+", offset, tz.Id);
                int index = cbxZone.Items.Add(new ComboxItem(text, offset.TotalHours.ToString()));
                // An exact Id match always takes the selection, even over an earlier zone with the
                // same offset. A same-offset match is taken only while nothing is selected yet.
                if (tz.Id == local.Id || (cbxZone.SelectedIndex < 0 && offset == local.BaseUtcOffset))
                {
                    cbxZone.SelectedIndex = index;
                }
            }
            // Hooked before the first selection below, so the enabled state follows every later
            // change.
            cbxStyle.SelectedIndexChanged += delegate { btnOK.Enabled = cbxStyle.SelectedItem != null; };
            if (cbxStyle.Items.Count > 0)
            {
                cbxStyle.SelectedIndex = 0;
            }
            if (cbxZone.SelectedIndex < 0 && cbxZone.Items.Count > 0)
            {
                cbxZone.SelectedIndex = 0;
            }

            btnOK.Text = Resource.wdConfirm;
            btnOK.SetBounds(150, 110, 75, 26);
            // 没有可选的时钟样式时不能确定
            btnOK.Enabled = cbxStyle.SelectedItem != null;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = Resource.wdCancel;
            btnCancel.SetBounds(235, 110, 75, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void AddRow(string text, ComboBox combo, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(15, top + 3, 75, 20);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DisplayMember = "DisplayMember";
            combo.SetBounds(90, top, 220, 22);
            this.Controls.Add(label);
            this.Controls.Add(combo);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FlashName = ((ComboxItem)cbxStyle.SelectedItem).ValueMember;
            ComboxItem zone = cbxZone.SelectedItem as ComboxItem;
            Zone = zone == null ? string.Empty : zone.ValueMember;
            Transparent = chkTransparent.Checked ? "transparent" : "window";
            // Setting DialogResult closes a modally shown form once this handler returns, so
            // insertClock runs while the dialog is still open, after the static fields are
            // updated.
            this.DialogResult = DialogResult.OK;
            _Clock.insertClock();
        }
    }
}
