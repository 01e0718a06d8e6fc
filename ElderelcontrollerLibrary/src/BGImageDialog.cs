/*
 * Lets the user choose a page background image from the resource panel or from a local file. Both
 * routes write the path into txtImageSrc. Confirming checks the file name and stores the trimmed
 * path in Component.FilePath before closing with OK; double-clicking a resource confirms straight
 * away.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 背景图片对话框：从资源库或本地选择页面的背景图片
    /// </summary>
    public class BGImageDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ImageComponent _component = null;

        /// <summary>
        /// Created on first read, so a caller can read it after the dialog closes without having
        /// set it first.
        /// </summary>
        public ImageComponent Component
        {
            get
            {
                if (_component == null)
                    _component = new ImageComponent();
                return _component;
            }
        }

        public BGImageDialog()
        {
            InitializeComponent();
            openFileDialog1.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
            // Limits the resource panel to image resources.
            resourcePanel1.Type = "Image";
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Only the file name without folder or extension is checked; a true result from
            // CheckString rejects the path.
            if (!Elderel.Core.Command.Tools.Instance().CheckString(System.IO.Path.GetFileNameWithoutExtension(txtImageSrc.Text.Trim())))
            {
                Component.FilePath = txtImageSrc.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The dialog stays open so the user can pick another file.
                MessageBox.Show("1030: " + Resource.tipsFileNameContainSC);
            }
        }

        private void btnImageSrc_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtImageSrc.Text = this.openFileDialog1.FileName;
            }
        }

        private void resourcePanel1_ResourceSelect(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            txtImageSrc.Text = e.FilePath;
        }

        private void resourcePanel1_ResourceDoubleClick(object sender, ResourcePanel.ResourceSelectEventArgs e)
        {
            // Passes nulls because btnSubmit_Click uses neither argument.
            btnSubmit_Click(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel; this handler sets the result and closes
            // explicitly.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new Elderel.controllerLibrary.ResourcePanel();
            this.btnImageSrc = new System.Windows.Forms.Button();
            this.lblImageSrc = new System.Windows.Forms.Label();
            this.txtImageSrc = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.resourceTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Title = Resource.wdSelectImg;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.resourceTab);
            this.tabControl1.Location = new System.Drawing.Point(3, 4);
            this.tabControl1.Size = new System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Name = "tabControl1";
            // 
            // resourceTab
            // 
            this.resourceTab.Controls.Add(this.resourcePanel1);
            this.resourceTab.Text = Resource.wdResource;
            this.resourceTab.Font = new Font(Resource.wdFontFaimlyT, 10.5F, System.Drawing.FontStyle.Bold);
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(602, 301);
            this.resourceTab.Name = "resourceTab";
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.ResourceDoubleClick += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceDoubleClick);
            this.resourcePanel1.ResourceSelect += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            // 
            // lblImageSrc
            // 
            this.lblImageSrc.Text = Resource.wdImageSource;
            this.lblImageSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblImageSrc.Location = new System.Drawing.Point(20, 351);
            this.lblImageSrc.Size = new System.Drawing.Size(91, 16);
            this.lblImageSrc.Name = "lblImageSrc";
            // 
            // txtImageSrc
            // 
            this.txtImageSrc.Location = new System.Drawing.Point(113, 348);
            this.txtImageSrc.Size = new System.Drawing.Size(375, 21);
            this.txtImageSrc.TabIndex = 1;
            this.txtImageSrc.Name = "txtImageSrc";
            // 
            // btnImageSrc
            // 
            this.btnImageSrc.Text = Resource.wdLocalImage;
            this.btnImageSrc.Location = new System.Drawing.Point(499, 346);
            this.btnImageSrc.Size = new System.Drawing.Size(75, 23);
            this.btnImageSrc.TabIndex = 2;
            this.btnImageSrc.Name = "btnImageSrc";
            this.btnImageSrc.Click += new System.EventHandler(this.btnImageSrc_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.Location = new System.Drawing.Point(413, 377);
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.Location = new System.Drawing.Point(499, 377);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BGImageDialog
            // 
            this.ClientSize = new System.Drawing.Size(615, 406);
            this.Text = Resource.wdBackImg;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.AcceptButton = this.btnSubmit;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblImageSrc);
            this.Controls.Add(this.txtImageSrc);
            this.Controls.Add(this.btnImageSrc);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "BGImageDialog";
            this.Icon = Resource.newmicon;
            this.ShowInTaskbar = false;
            this.tabControl1.ResumeLayout(false);
            this.resourceTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button btnSubmit;
        private Button btnCancel;
        private OpenFileDialog openFileDialog1;
        private TabControl tabControl1;
        private TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private Button btnImageSrc;
        private Label lblImageSrc;
        private TextBox txtImageSrc;
    }
}
