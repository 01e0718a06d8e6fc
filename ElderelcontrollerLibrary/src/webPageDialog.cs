/*
 * Modal dialog that collects a web address, a refresh interval in minutes and a display size, and
 * keeps a history of entered addresses in application settings. A scheme prefix from comboBox1 and
 * the address typed in linkEdit combine into URL, which label1 echoes whenever either changes. The
 * size comes from the resolution given to the constructor when full screen is checked, or from the
 * custom text boxes otherwise, and the radio buttons enable or disable those boxes. On confirm the
 * interval is checked, non-numeric sizes are replaced, the history is saved, Accepted is set and
 * the form closes. Callers then read URL, Width, Height and Min.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elderel.ResourceLib;
using Elderel.Controller;
using Elderel.Core.Command;
using ComboBox = System.Windows.Forms.ComboBox;

namespace Elderel.controllerLibrary
{
    public class webPageDialog : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Button cancelButton;
        private Button OKButton;
        private ComboBox comboBox1;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private TextBox txtWidth1;
        private TextBox txtHeight1;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lal_min;
        private TextBox txt_min;
        private Label lal_uptime;
        private Label label6;
        private TextBox txtHeight;
        private Label labHeight;
        private Label label7;
        private TextBox txtWidth;
        private Label labWidth;
        private RadioButton rbCustomize;
        private RadioButton rbFullScreen;
        private ComboBox linkEdit;

        private bool _accepted = false;

        /// <summary>
        /// Starts at 800×600 and is read and written only through IframeResolution.
        /// </summary>
        private Size fIframeResolution = new Size(800,600);

        /// <summary>
        /// The size that Width and Height report while full screen is checked.
        /// </summary>
        public Size _resolution;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.linkEdit = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lal_min = new System.Windows.Forms.Label();
            this.txt_min = new System.Windows.Forms.TextBox();
            this.lal_uptime = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.labHeight = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.labWidth = new System.Windows.Forms.Label();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtHeight1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtWidth1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Text = Resource.wdCancel;
            this.cancelButton.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.cancelButton.Location = new System.Drawing.Point(254, 168);
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Text = Resource.wdConfirm;
            this.OKButton.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.OKButton.Location = new System.Drawing.Point(174, 168);
            this.OKButton.Size = new System.Drawing.Size(75, 21);
            this.OKButton.TabIndex = 1;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "http://",
            "https://"});
            this.comboBox1.Text = "http://";
            this.comboBox1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.comboBox1.Location = new System.Drawing.Point(16, 26);
            this.comboBox1.Size = new System.Drawing.Size(67, 20);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // linkEdit
            // 
            this.linkEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.linkEdit.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.linkEdit.FormattingEnabled = true;
            this.linkEdit.Location = new System.Drawing.Point(102, 38);
            this.linkEdit.Size = new System.Drawing.Size(221, 20);
            this.linkEdit.TabIndex = 4;
            this.linkEdit.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.linkEdit.Name = "linkEdit";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lal_min);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.txt_min);
            this.groupBox1.Controls.Add(this.lal_uptime);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtHeight);
            this.groupBox1.Controls.Add(this.labHeight);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtWidth);
            this.groupBox1.Controls.Add(this.labWidth);
            this.groupBox1.Controls.Add(this.rbCustomize);
            this.groupBox1.Controls.Add(this.rbFullScreen);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(13, 12);
            this.groupBox1.Size = new System.Drawing.Size(316, 150);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.Text = "URL";
            this.groupBox1.Font = new System.Drawing.Font(Resource.wdFontFaimlyT, 10.5f);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lal_min
            // 
            this.lal_min.Location = new System.Drawing.Point(269, 64);
            this.lal_min.Size = new System.Drawing.Size(37, 12);
            this.lal_min.TabIndex = 19;
            this.lal_min.Text = Resource.wdMinute;
            this.lal_min.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lal_min.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.lal_min.AutoSize = false;
            this.lal_min.Name = "lal_min";
            // 
            // txt_min
            // 
            this.txt_min.Location = new System.Drawing.Point(235, 60);
            this.txt_min.Size = new System.Drawing.Size(32, 21);
            this.txt_min.TabIndex = 18;
            this.txt_min.Text = "60";
            this.txt_min.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.txt_min.Name = "txt_min";
            // 
            // lal_uptime
            // 
            this.lal_uptime.Location = new System.Drawing.Point(22, 63);
            this.lal_uptime.Size = new System.Drawing.Size(211, 12);
            this.lal_uptime.TabIndex = 17;
            this.lal_uptime.Text = Resource.wdReFlashTime;
            this.lal_uptime.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.lal_uptime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lal_uptime.AutoSize = false;
            this.lal_uptime.Name = "lal_uptime";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(280, 113);
            this.label6.Size = new System.Drawing.Size(25, 25);
            this.label6.TabIndex = 16;
            this.label6.Text = "px";
            this.label6.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label6.Name = "label6";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(246, 109);
            this.txtHeight.Size = new System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 15;
            this.txtHeight.Text = "600";
            this.txtHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.txtHeight.Name = "txtHeight";
            // 
            // labHeight
            // 
            this.labHeight.Location = new System.Drawing.Point(206, 113);
            this.labHeight.Size = new System.Drawing.Size(37, 12);
            this.labHeight.TabIndex = 14;
            this.labHeight.Text = Resource.wdHeight;
            this.labHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.labHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labHeight.AutoSize = false;
            this.labHeight.Name = "labHeight";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(185, 113);
            this.label7.Size = new System.Drawing.Size(25, 25);
            this.label7.TabIndex = 13;
            this.label7.Text = "px";
            this.label7.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label7.Name = "label7";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(152, 109);
            this.txtWidth.Size = new System.Drawing.Size(30, 21);
            this.txtWidth.TabIndex = 12;
            this.txtWidth.Text = "800";
            this.txtWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.txtWidth.Name = "txtWidth";
            // 
            // labWidth
            // 
            this.labWidth.Location = new System.Drawing.Point(112, 113);
            this.labWidth.Size = new System.Drawing.Size(37, 12);
            this.labWidth.TabIndex = 11;
            this.labWidth.Text = Resource.wdWidth;
            this.labWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.labWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labWidth.AutoSize = false;
            this.labWidth.Name = "labWidth";
            // 
            // rbCustomize
            // 
            this.rbCustomize.Location = new System.Drawing.Point(16, 112);
            this.rbCustomize.Size = new System.Drawing.Size(95, 16);
            this.rbCustomize.TabIndex = 10;
            this.rbCustomize.Text = Resource.wdCustomizeSize;
            this.rbCustomize.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbCustomize_CheckedChanged);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Location = new System.Drawing.Point(16, 85);
            this.rbFullScreen.Size = new System.Drawing.Size(77, 16);
            this.rbFullScreen.TabIndex = 9;
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.rbFullScreen.Checked = true;
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.TabStop = true;
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rbFullScreen_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 31);
            this.label1.Size = new System.Drawing.Size(67, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            this.label1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label1.Name = "label1";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(185, 195);
            this.label5.Size = new System.Drawing.Size(25, 25);
            this.label5.TabIndex = 6;
            this.label5.Visible = false;
            this.label5.Text = "px";
            this.label5.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.AutoSize = false;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(86, 195);
            this.label4.Size = new System.Drawing.Size(25, 25);
            this.label4.TabIndex = 5;
            this.label4.Visible = false;
            this.label4.Text = "px";
            this.label4.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.AutoSize = false;
            this.label4.Name = "label4";
            // 
            // txtHeight1
            // 
            this.txtHeight1.Location = new System.Drawing.Point(150, 191);
            this.txtHeight1.Size = new System.Drawing.Size(32, 21);
            this.txtHeight1.TabIndex = 4;
            this.txtHeight1.Visible = false;
            this.txtHeight1.Text = "768";
            this.txtHeight1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.txtHeight1.Name = "txtHeight1";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(110, 195);
            this.label3.Size = new System.Drawing.Size(37, 12);
            this.label3.TabIndex = 3;
            this.label3.Visible = false;
            this.label3.Text = Resource.wdHeight;
            this.label3.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.AutoSize = false;
            this.label3.Name = "label3";
            // 
            // txtWidth1
            // 
            this.txtWidth1.Location = new System.Drawing.Point(51, 191);
            this.txtWidth1.Size = new System.Drawing.Size(32, 21);
            this.txtWidth1.TabIndex = 2;
            this.txtWidth1.Visible = false;
            this.txtWidth1.Text = "1024";
            this.txtWidth1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.txtWidth1.Name = "txtWidth1";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 195);
            this.label2.Size = new System.Drawing.Size(37, 12);
            this.label2.TabIndex = 1;
            this.label2.Visible = false;
            this.label2.Text = Resource.wdWidth;
            this.label2.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.AutoSize = false;
            this.label2.Name = "label2";
            // 
            // webPageDialog
            // 
            this.AcceptButton = this.OKButton;
            this.Text = Resource.wdInPage;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9);
            this.ClientSize = new System.Drawing.Size(345, 216);
            this.MaximizeBox = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.linkEdit);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtWidth1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtHeight1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "webPageDialog";
            this.Icon = Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LinkDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The scheme prefix is joined with the trimmed address as is, with no separator added.
        /// </summary>
        public string URL
        {
            get
            {
                return comboBox1.Text + linkEdit.Text.Trim();
            }
        }

        /// <summary>
        /// The trimmed address alone, without the scheme prefix.
        /// </summary>
        public string URI
        {
            get
            {
                return linkEdit.Text.Trim();
            }
        }

        /// <summary>
        /// Returned as text. The custom value is trimmed but not validated here, so read it only
        /// after the confirm check has run.
        /// </summary>
        public string Width
        {
            get 
            {
                if (rbFullScreen.Checked)
                {
                    return _resolution.Width.ToString();
                }
                else
                    return txtWidth.Text.Trim();
            }
        }

        public string Height
        {
            get
            {
                if (rbFullScreen.Checked)
                {
                    return _resolution.Height.ToString();
                }
                else
                    return txtHeight.Text.Trim();
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text. The confirm handler rejects
        /// such input first, so read this only when Accepted is true.
        /// </summary>
        public string Min
        {
            get
            {
                // Converts minutes to milliseconds, for example "60" becomes 3600000.
                return (Convert.ToInt32(txt_min.Text.Trim()) * 60 * 1000).ToString();
            }
        }

        public Size IframeResolution
        {
            get
            {
                return fIframeResolution;
            }
            set
            {
                fIframeResolution = value;
            }
        }

        /// <summary>
        /// LoadUrls fills the history before the TextChanged handler is attached. Setting
        /// SelectedIndex to 0 then raises SelectedIndexChanged, which refreshes label1.
        /// </summary>
        public webPageDialog()
        {
            InitializeComponent();

			// The designer checks rbFullScreen before its CheckedChanged handler is attached, so
			// the initial disabled state is set here.
			txtHeight.Enabled = false;
			txtWidth.Enabled = false;
            LoadUrls();
			
            linkEdit.TextChanged += new EventHandler(linkEdit_TextChanged);
           
			comboBox1.SelectedIndex = 0;
		}

        public webPageDialog(int width, int height)
            : this()
        {
            // _resolution is set only here. With the parameterless constructor it stays 0×0, and
            // full-screen Width and Height return "0".
            _resolution = new Size(width, height);
        }

        /// <summary>
        /// Keeps the label1 preview in step with each keystroke in the address box.
        /// </summary>
        private void linkEdit_TextChanged(object sender, EventArgs e)
        {
            label1.Text = URL;
        }


        /// <summary>
        /// True only after a confirm that passed the interval check.
        /// </summary>
        public bool Accepted
        {
            get { return _accepted; }
        }


        private void LinkDialog_Load(object sender, EventArgs e)
        {
			label1.Text = URL;
			// Deferred until Load has finished, because focusing a control on a form that is not
			// yet shown has no effect.
			this.BeginInvoke(new MethodInvoker(delegate
			{
				linkEdit.Focus();
			}));
        }

        /// <summary>
        /// Each saved address becomes one suggestion for linkEdit's autocomplete.
        /// </summary>
        private void LoadUrls()
        {
			string urls = Properties.Settings.Default.LinkDialogURLs;
			// Split() with no arguments splits on any whitespace, so the "\n" separators written
			// on confirm are read back here. An empty setting still yields one empty item in the
			// list.
			string[] urlsStr = urls.Split();
			if (urlsStr != null)
			{
				foreach (string url in urlsStr)
				{
					linkEdit.Items.Add(url);
				}
			}
		}


        /// <summary>
        /// The new history string is built first but written only after validation. The remaining
        /// steps run in order: check the interval, patch the size boxes, save, then close.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            string url = linkEdit.Text;

			string urls = Properties.Settings.Default.LinkDialogURLs;
			if (urls == null) urls = "";
            // This is a substring test, so an address contained in an already saved one is not
            // appended again.
            if (!urls.Contains(url))
            {
                if (urls.Length > 0) urls += "\n";
                urls += url;
            }

            // Tools.Instance().CheckNumber decides what counts as a number. On failure the message
            // is shown, focus returns to the box and the dialog stays open.
            if (!Tools.Instance().CheckNumber(txt_min.Text.Trim())) 
            {
                MessageBox.Show("请输入数字");
                txt_min.Focus();
                return;
            }

            // Non-numeric sizes are replaced in the custom text boxes with the editor's own size.
            if (!Tools.Instance().CheckNumber(Width) || !Tools.Instance().CheckNumber(Height))
            {
                // Only the custom boxes are overwritten. In full-screen mode Width and Height
                // still come from _resolution.
                txtHeight.Text = EditorUtil.Instance.EditorHeight.ToString();
                txtWidth.Text = EditorUtil.Instance.EditorWidth.ToString();
            }

			// The history is saved only after the interval check passes. A rejected interval
			// leaves the dialog open and persists nothing.
			Properties.Settings.Default.LinkDialogURLs = urls;
			Properties.Settings.Default.Save();
            // Callers read Accepted after the dialog closes. Cancel and closing the window leave
            // it false.
            _accepted = true;
            // OKButton has no DialogResult, so a ShowDialog caller cannot tell confirm from cancel
            // by the return value. Accepted is what tells them apart.
            this.Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult of Cancel would also close a modal dialog. The explicit
            // reset keeps Accepted false.
            _accepted = false;
            this.Close();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            label1.Text = URL;
        }

        /// <summary>
        /// Runs on both checking and unchecking, without reading Checked. Width and Height ignore
        /// these boxes while full screen is checked.
        /// </summary>
        private void rbFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            txtWidth.Enabled = false;
            txtHeight.Enabled = false;
        }

        /// <summary>
        /// Runs on both checking and unchecking, without reading Checked, and enables the boxes
        /// that Width and Height read when full screen is not checked.
        /// </summary>
        private void rbCustomize_CheckedChanged(object sender, EventArgs e)
        {
            txtWidth.Enabled = true;
            txtHeight.Enabled = true;
        }
    }
}
