/*
 * Lets the user pick a channel or type an address, and choose between the editor's size and a
 * custom width and height; on confirm it stores them in Component and Url. The constructor builds
 * the controls and fills the channel list. OnLoad then copies the caller's preset Component values
 * into the radio buttons and size boxes, so those values must be set before the dialog is shown.
 * btnOK_Click validates the input, writes the results and closes with OK. Cancel closes through
 * the button's DialogResult without touching Component or Url.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.Core.Command;
using Elderel.ResourceLib;

namespace Elderel.OnlineTV.Dialog
{
    /// <summary>
    /// 网络电视对话框：从频道列表（Project\Temp\sources\OnlineTv.xml 的 name、url）选取或输入电视地址，
    /// 并设置显示模式和大小
    /// </summary>
    public class OnlineTVDialog : Form
    {
        private System.Windows.Forms.ListView lvChannels;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.RadioButton rbFullScreen;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Double-clicking a channel is wired to btnOK_Click, so it confirms with the clicked
        /// channel's address. Enter and Esc map to OK and Cancel through AcceptButton and
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvChannels = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.colName.Text = "频道";
            this.colName.Width = 380;
            this.lvChannels.Columns.Add(this.colName);
            this.lvChannels.FullRowSelect = true;
            this.lvChannels.HideSelection = false;
            this.lvChannels.MultiSelect = false;
            this.lvChannels.View = System.Windows.Forms.View.Details;
            this.lvChannels.Location = new System.Drawing.Point(12, 12);
            this.lvChannels.Name = "lvChannels";
            this.lvChannels.Size = new System.Drawing.Size(400, 200);
            this.lvChannels.SelectedIndexChanged += new System.EventHandler(this.lvChannels_SelectedIndexChanged);
            this.lvChannels.DoubleClick += new System.EventHandler(this.btnOK_Click);
            this.lblUrl.Location = new System.Drawing.Point(12, 224);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(60, 21);
            this.lblUrl.Text = "地址：";
            this.lblUrl.TextAlign = ContentAlignment.MiddleRight;
            this.txtUrl.Location = new System.Drawing.Point(75, 224);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(337, 21);
            this.rbFullScreen.Location = new System.Drawing.Point(12, 256);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new System.Drawing.Size(60, 25);
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rbDisplayMode_CheckedChanged);
            this.rbCustomize.Location = new System.Drawing.Point(75, 256);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new System.Drawing.Size(90, 25);
            this.rbCustomize.Text = Resource.wdCustomizeSize;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbDisplayMode_CheckedChanged);
            this.lblWidth.Location = new System.Drawing.Point(170, 256);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(45, 25);
            this.lblWidth.Text = Resource.wdWidth;
            this.lblWidth.TextAlign = ContentAlignment.MiddleRight;
            this.txtWidth.Location = new System.Drawing.Point(217, 258);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(45, 21);
            this.lblHeight.Location = new System.Drawing.Point(270, 256);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(45, 25);
            this.lblHeight.Text = Resource.wdHeight;
            this.lblHeight.TextAlign = ContentAlignment.MiddleRight;
            this.txtHeight.Location = new System.Drawing.Point(317, 258);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(45, 21);
            this.btnOK.Location = new System.Drawing.Point(256, 294);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = Resource.wdConfirm;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 329);
            this.Controls.Add(this.lvChannels);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.rbFullScreen);
            this.Controls.Add(this.rbCustomize);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Resource.newmicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineTVDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "网络电视  " + Resource.wdForWindows;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One instance lives for the dialog's lifetime, so the caller's preset values and the
        /// confirmed results share this object.
        /// </summary>
        private OnlineTVComponent _component = new OnlineTVComponent();
        /// <summary>
        /// 显示设置；打开前由调用者填入，确定后带回所选的模式和大小
        /// </summary>
        public OnlineTVComponent Component
        {
            get { return _component; }
        }

        /// <summary>
        /// Assigned only after btnOK_Click validates the input, so it stays empty when the dialog
        /// is cancelled.
        /// </summary>
        private string _url = string.Empty;
        /// <summary>
        /// 确定时的电视地址
        /// </summary>
        public string Url
        {
            get { return _url; }
        }

        public OnlineTVDialog()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it adds items to lvChannels.
            BindChannels();
        }

        /// <summary>
        /// 频道列表：每行的 name 为显示名，url 为地址。没有频道文件时列表为空，地址可直接输入
        /// </summary>
        private void BindChannels()
        {
            DataTable dt = ResourceManageClass.GetResourceManageData("OnlineTV", null).Tables[0];
            if (!dt.Columns.Contains("name") || !dt.Columns.Contains("url")) return;
            foreach (DataRow row in dt.Rows)
            {
                ListViewItem item = new ListViewItem(row["name"].ToString());
                // The address is kept in Tag and cast back to string in
                // lvChannels_SelectedIndexChanged.
                item.Tag = row["url"].ToString();
                lvChannels.Items.Add(item);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The caller sets the component between construction and ShowDialog.
            rbFullScreen.Checked = Component.DisplayMode == DisplayMode.NomalDisplay;
            // Exactly one radio button ends up checked; any mode other than NomalDisplay is shown
            // as Customize.
            rbCustomize.Checked = !rbFullScreen.Checked;
            txtWidth.Text = Component.DisplayZoom.Width.ToString();
            txtHeight.Text = Component.DisplayZoom.Height.ToString();
            // Setting Checked to its current value raises no CheckedChanged event, so this direct
            // call makes sure the enabled state of the size boxes matches the mode.
            rbDisplayMode_CheckedChanged(this, EventArgs.Empty);
        }

        private void lvChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection leaves whatever address is already in the text box.
            if (lvChannels.SelectedItems.Count > 0)
                txtUrl.Text = (string)lvChannels.SelectedItems[0].Tag;
        }

        private void rbDisplayMode_CheckedChanged(object sender, EventArgs e)
        {
            txtWidth.Enabled = rbCustomize.Checked;
            txtHeight.Enabled = rbCustomize.Checked;
        }

        /// <summary>
        /// 地址为空或自定义大小不是大于 0 的数字时提示，对话框不关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string url = txtUrl.Text.Trim();
            if (url.Length == 0)
            {
                // The label text has its trailing full-width colon removed before it is formatted
                // into the prompt.
                MessageBox.Show(string.Format(Resource.tipsEnterST, lblUrl.Text.TrimEnd('：')));
                return;
            }
            int width = 0, height = 0;
            if (rbCustomize.Checked)
            {
                // Both boxes must parse as integers greater than 0; for example, "abc", "0" or
                // "-5" shows the prompt and the dialog stays open. If the width fails to parse,
                // the height is not parsed at all.
                if (!int.TryParse(txtWidth.Text.Trim(), out width) || !int.TryParse(txtHeight.Text.Trim(), out height) || width <= 0 || height <= 0)
                {
                    MessageBox.Show(Resource.tipsEnterNum);
                    return;
                }
                Component.DisplayMode = DisplayMode.Customize;
                Component.DisplayZoom = new Size(width, height);
            }
            else
            {
                // Only the mode changes here; DisplayZoom keeps its previous size.
                Component.DisplayMode = DisplayMode.NomalDisplay;
            }
            _url = url;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
