using Elderel.Controller;

namespace Elderel.controllerLibrary
{
    partial class ADImageDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTime = new System.Windows.Forms.Label();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new ResourcePanel();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lstbxOrder = new System.Windows.Forms.ListBox();
            this.btnImagesSrc = new System.Windows.Forms.Button();
            this.txtImagesSrc = new System.Windows.Forms.TextBox();
            this.lblImagesSrc = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.resourceTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.lblTime.Location = new System.Drawing.Point(379, 379);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(87, 12);
            this.lblTime.TabIndex = 3;
            this.lblTime.Text = Elderel.ResourceLib.Resource.wdChangingTime;
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTime
            // 
            this.txtTime.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.txtTime.Location = new System.Drawing.Point(468, 376);
            this.txtTime.MaxLength = 2;
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(32, 21);
            this.txtTime.TabIndex = 4;
            this.txtTime.Text = "9";
            // 
            // lblUnit
            // 
            this.lblUnit.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.lblUnit.Location = new System.Drawing.Point(502, 380);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(25, 25);
            this.lblUnit.TabIndex = 5;
            this.lblUnit.Text = Elderel.ResourceLib.Resource.wdSec;
            // 
            // lblWidth
            // 
            this.lblWidth.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.lblWidth.Location = new System.Drawing.Point(188, 379);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(37, 12);
            this.lblWidth.TabIndex = 6;
            this.lblWidth.Text = Elderel.ResourceLib.Resource.wdWidth;
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWidth
            // 
            this.txtWidth.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.txtWidth.Location = new System.Drawing.Point(227, 376);
            this.txtWidth.MaxLength = 4;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(32, 21);
            this.txtWidth.TabIndex = 7;
            this.txtWidth.Text = "600";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.label1.Location = new System.Drawing.Point(262, 379);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 25);
            this.label1.TabIndex = 8;
            this.label1.Text = "px";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.label2.Location = new System.Drawing.Point(290, 379);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = Elderel.ResourceLib.Resource.wdHeight;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtHeight
            // 
            this.txtHeight.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.txtHeight.Location = new System.Drawing.Point(329, 376);
            this.txtHeight.MaxLength = 4;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 10;
            this.txtHeight.Text = "400";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.label3.Location = new System.Drawing.Point(363, 379);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 25);
            this.label3.TabIndex = 11;
            this.label3.Text = "px";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.btnSubmit.Location = new System.Drawing.Point(552, 374);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 12;
            this.btnSubmit.Text = Elderel.ResourceLib.Resource.wdConfirm;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Title = Elderel.ResourceLib.Resource.wdSelectImg;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.resourceTab);
            this.tabControl1.Location = new System.Drawing.Point(2, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(588, 327);
            this.tabControl1.TabIndex = 13;
            // 
            // resourceTab
            // 
            this.resourceTab.Controls.Add(this.resourcePanel1);
            this.resourceTab.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 10.5F);
            this.resourceTab.Location = new System.Drawing.Point(4, 22);
            this.resourceTab.Name = "resourceTab";
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(580, 301);
            this.resourceTab.TabIndex = 0;
            this.resourceTab.Text = Elderel.ResourceLib.Resource.wdResource;
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.Location = new System.Drawing.Point(3, 3);
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.OldResourceSrcs = "";
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.Size = new System.Drawing.Size(574, 295);
            this.resourcePanel1.TabIndex = 0;
            this.resourcePanel1.TextExt = null;
            this.resourcePanel1.Type = null;
            this.resourcePanel1.ResourceSelect += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = Elderel.ResourceLib.Resource.btnDown;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Location = new System.Drawing.Point(758, 97);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(39, 39);
            this.btnDown.TabIndex = 2;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = Elderel.ResourceLib.Resource.btnUp;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Location = new System.Drawing.Point(758, 53);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(39, 39);
            this.btnUp.TabIndex = 1;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lstbxOrder
            // 
            this.lstbxOrder.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.lstbxOrder.FormattingEnabled = true;
            this.lstbxOrder.ItemHeight = 12;
            this.lstbxOrder.Location = new System.Drawing.Point(615, 25);
            this.lstbxOrder.Name = "lstbxOrder";
            this.lstbxOrder.Size = new System.Drawing.Size(137, 304);
            this.lstbxOrder.TabIndex = 0;
            // 
            // btnImagesSrc
            // 
            this.btnImagesSrc.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.btnImagesSrc.Location = new System.Drawing.Point(446, 342);
            this.btnImagesSrc.Name = "btnImagesSrc";
            this.btnImagesSrc.Size = new System.Drawing.Size(75, 23);
            this.btnImagesSrc.TabIndex = 8;
            this.btnImagesSrc.Text = Elderel.ResourceLib.Resource.wdLocalImage;
            this.btnImagesSrc.UseVisualStyleBackColor = true;
            this.btnImagesSrc.Click += new System.EventHandler(this.btnImagesSrc_Click);
            // 
            // txtImagesSrc
            // 
            this.txtImagesSrc.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.txtImagesSrc.Location = new System.Drawing.Point(79, 343);
            this.txtImagesSrc.Name = "txtImagesSrc";
            this.txtImagesSrc.Size = new System.Drawing.Size(358, 21);
            this.txtImagesSrc.TabIndex = 7;
            this.txtImagesSrc.TextChanged += new System.EventHandler(this.txtImagesSrc_TextChanged);
            // 
            // lblImagesSrc
            // 
            this.lblImagesSrc.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.lblImagesSrc.Location = new System.Drawing.Point(5, 347);
            this.lblImagesSrc.Name = "lblImagesSrc";
            this.lblImagesSrc.Size = new System.Drawing.Size(73, 12);
            this.lblImagesSrc.TabIndex = 6;
            this.lblImagesSrc.Text = Elderel.ResourceLib.Resource.wdImageSource;
            this.lblImagesSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.btnCancel.Location = new System.Drawing.Point(638, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = Elderel.ResourceLib.Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.rbFullScreen.Location = new System.Drawing.Point(26, 378);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new System.Drawing.Size(97, 16);
            this.rbFullScreen.TabIndex = 15;
            this.rbFullScreen.TabStop = true;
            this.rbFullScreen.Text = Elderel.ResourceLib.Resource.wdFullScreen;
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rbFullScreen_CheckedChanged);
            // 
            // rbCustomize
            // 
            this.rbCustomize.Checked = true;
            this.rbCustomize.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.rbCustomize.Location = new System.Drawing.Point(109, 378);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new System.Drawing.Size(77, 16);
            this.rbCustomize.TabIndex = 16;
            this.rbCustomize.TabStop = true;
            this.rbCustomize.Text = Elderel.ResourceLib.Resource.wdCustomize;
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbCustomize_CheckedChanged);
            // 
            // ADImageDialog
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(817, 430);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.txtTime);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.lstbxOrder);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.rbCustomize);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnImagesSrc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbFullScreen);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.txtImagesSrc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblImagesSrc);
            this.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdSongTi, 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.MaximizeBox = false;
            this.Name = "ADImageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Elderel.ResourceLib.Resource.wdAdImage;
            this.Load += new System.EventHandler(this.ADImageDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.resourceTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTime;
        public System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private System.Windows.Forms.Button btnImagesSrc;
        public System.Windows.Forms.TextBox txtImagesSrc;
        private System.Windows.Forms.Label lblImagesSrc;
        private System.Windows.Forms.ListBox lstbxOrder;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbFullScreen;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.TextBox txtHeight;
    }
}
