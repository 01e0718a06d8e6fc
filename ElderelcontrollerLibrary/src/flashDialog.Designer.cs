using System.Windows.Forms;
using Elderel.ResourceLib;
using System;
using System.Drawing;
using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    partial class FlashDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.chkFlashMode = new System.Windows.Forms.CheckBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ckFullScreen = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new Elderel.controllerLibrary.ResourcePanel();
            this.btnFlashSrc = new System.Windows.Forms.Button();
            this.lblFlashSrc = new System.Windows.Forms.Label();
            this.txtFlashSrc = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();


            this.tabControl1.SuspendLayout();
            this.resourceTab.SuspendLayout();
            this.SuspendLayout();

            //
            // chkFlashMode
            // 

            this.chkFlashMode.Location = new System.Drawing.Point(113, 377);
            this.chkFlashMode.Size = new System.Drawing.Size(77, 25);
            this.chkFlashMode.TabIndex = 3;
            this.chkFlashMode.Text = Resource.wdTransparent;
            this.chkFlashMode.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.chkFlashMode.Name = "chkFlashMode";
            this.chkFlashMode.UseVisualStyleBackColor = true;

            // 
            // btnSubmit
            // 
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnSubmit.Location = new System.Drawing.Point(413, 377);
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            //
            // openFileDialog1
            //
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Title = Resource.wdSelectFlash;
            //
            // ckFullScreen
            //
            this.ckFullScreen.Text = Resource.wdFullScreen;
            this.ckFullScreen.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.ckFullScreen.Location = new System.Drawing.Point(198, 377);
            this.ckFullScreen.Size = new System.Drawing.Size(97, 25);
            this.ckFullScreen.TabIndex = 5;
            this.ckFullScreen.Name = "ckFullScreen";
            this.ckFullScreen.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Location = new System.Drawing.Point(3, 4);
            this.tabControl1.Size = new System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.Controls.Add(this.resourceTab);

            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // resourceTab
            // 
            this.resourceTab.Text = Resource.wdResource;
            this.resourceTab.Font = new Font(Resource.wdFontFaimlyT, 10.5F, System.Drawing.FontStyle.Bold);
            this.resourceTab.Location = new System.Drawing.Point(4, 22);
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(602, 301);
            this.resourceTab.TabIndex = 0;
            this.resourceTab.Controls.Add(this.resourcePanel1);

            this.resourceTab.Name = "resourceTab";
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.Location = new System.Drawing.Point(3, 3);
            this.resourcePanel1.Size = new System.Drawing.Size(596, 295);
            this.resourcePanel1.TabIndex = 0;
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.OldResourceSrcs = Resource.wdFieldTips;
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.TextExt = null;
            this.resourcePanel1.Type = null;
            this.resourcePanel1.ResourceDoubleClick += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceDoubleClick);
            this.resourcePanel1.ResourceSelect += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            //
            // btnFlashSrc
            //
            this.btnFlashSrc.Text = Resource.wdLocalFlash;
            this.btnFlashSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnFlashSrc.Location = new System.Drawing.Point(499, 346);
            this.btnFlashSrc.Size = new System.Drawing.Size(75, 23);
            this.btnFlashSrc.TabIndex = 5;
            this.btnFlashSrc.Name = "btnFlashSrc";
            this.btnFlashSrc.UseVisualStyleBackColor = true;
            this.btnFlashSrc.Click += new System.EventHandler(this.btnFlashSrc_Click);
            //
            // lblFlashSrc
            //
            this.lblFlashSrc.Text = Resource.wdFlashSource;
            this.lblFlashSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.lblFlashSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblFlashSrc.AutoSize = false;
            this.lblFlashSrc.Location = new System.Drawing.Point(34, 353);
            this.lblFlashSrc.Size = new System.Drawing.Size(77, 12);
            this.lblFlashSrc.TabIndex = 4;
            this.lblFlashSrc.Name = "lblFlashSrc";

            // 
            // txtFlashSrc
            // 
            this.txtFlashSrc.Location = new System.Drawing.Point(113, 348);
            this.txtFlashSrc.Size = new System.Drawing.Size(375, 21);
            this.txtFlashSrc.TabIndex = 3;
            this.txtFlashSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtFlashSrc.Name = "txtFlashSrc";
            //
            // btnCancel
            // 
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnCancel.Location = new System.Drawing.Point(499, 377);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // FlashDialog
            //
            this.ClientSize = new System.Drawing.Size(615, 406);
            this.Text = Resource.wdFlash;
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.MaximizeBox = false;
            this.AcceptButton = this.btnSubmit;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnFlashSrc);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblFlashSrc);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.txtFlashSrc);
            this.Controls.Add(this.ckFullScreen);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.chkFlashMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "FlashDialog";
            this.Icon = Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.tabControl1.ResumeLayout(false);
            this.resourceTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        private Button btnSubmit;
        private OpenFileDialog openFileDialog1;
        private TabControl tabControl1;
        private TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private Button btnFlashSrc;
        private Label lblFlashSrc;
        private Button btnCancel;
        private CheckBox chkFlashMode;
        private CheckBox ckFullScreen;
        private TextBox txtFlashSrc;

    }
}
