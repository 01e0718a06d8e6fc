using Elderel.ResourceLib;

namespace Elderel.controllerLibrary
{
    partial class ImageDialog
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
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnImageSrc = new System.Windows.Forms.Button();
            this.txtImageSrc = new System.Windows.Forms.TextBox();
            this.lblImageSrc = new System.Windows.Forms.Label();
            this.resourceTab = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new ResourcePanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.labHeight = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.labWidth = new System.Windows.Forms.Label();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.rbOriginal = new System.Windows.Forms.RadioButton();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.rbCustomScale = new System.Windows.Forms.RadioButton();
            this.labScaleHeight = new System.Windows.Forms.Label();
            this.txtScaleWidth = new System.Windows.Forms.TextBox();
            this.labScaleWidth = new System.Windows.Forms.Label();
            this.txtScaleHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.resourceTab.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSubmit
            // 
            this.btnSubmit.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnSubmit.Location = new System.Drawing.Point(417, 379);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 3;
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnImageSrc
            // 
            this.btnImageSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnImageSrc.Location = new System.Drawing.Point(504, 344);
            this.btnImageSrc.Name = "btnImageSrc";
            this.btnImageSrc.Size = new System.Drawing.Size(75, 23);
            this.btnImageSrc.TabIndex = 5;
            this.btnImageSrc.Text = Resource.wdLocalImage;
            this.btnImageSrc.UseVisualStyleBackColor = true;
            this.btnImageSrc.Click += new System.EventHandler(this.btnImageSrc_Click);
            // 
            // txtImageSrc
            // 
            this.txtImageSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtImageSrc.Location = new System.Drawing.Point(213, 344);
            this.txtImageSrc.Name = "txtImageSrc";
            this.txtImageSrc.Size = new System.Drawing.Size(279, 21);
            this.txtImageSrc.TabIndex = 4;
            this.txtImageSrc.TextChanged += new System.EventHandler(this.txtImageSrc_TextChanged);
            // 
            // lblImageSrc
            // 
            this.lblImageSrc.AutoSize = false;
            this.lblImageSrc.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.lblImageSrc.Location = new System.Drawing.Point(134, 348);
            this.lblImageSrc.Name = "lblImageSrc";
            this.lblImageSrc.Size = new System.Drawing.Size(77, 12);
            this.lblImageSrc.TabIndex = 3;
            this.lblImageSrc.Text = Resource.wdImageSource;
            this.lblImageSrc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // resourceTab
            // 
            this.resourceTab.Controls.Add(this.resourcePanel1);
            this.resourceTab.Font = new System.Drawing.Font(Resource.wdFontFaimlyT, 10.5F, System.Drawing.FontStyle.Bold);
            this.resourceTab.Location = new System.Drawing.Point(4, 22);
            this.resourceTab.Name = "resourceTab";
            this.resourceTab.Padding = new System.Windows.Forms.Padding(3);
            this.resourceTab.Size = new System.Drawing.Size(602, 301);
            this.resourceTab.TabIndex = 0;
            this.resourceTab.Text = Resource.wdResource;
            this.resourceTab.UseVisualStyleBackColor = true;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.resourcePanel1.Location = new System.Drawing.Point(3, 3);
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.OldResourceSrcs = Resource.wdFieldTips;
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.Size = new System.Drawing.Size(596, 295);
            this.resourcePanel1.TabIndex = 0;
            this.resourcePanel1.ResourceDoubleClick += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceDoubleClick);
            this.resourcePanel1.ResourceSelect += new System.EventHandler<ResourcePanel.ResourceSelectEventArgs>(this.resourcePanel1_ResourceSelect);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.resourceTab);
            this.tabControl1.Location = new System.Drawing.Point(1, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnCancel.Location = new System.Drawing.Point(504, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label1.Location = new System.Drawing.Point(309, 385);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 25);
            this.label1.TabIndex = 8;
            this.label1.Text = "px";
            // 
            // txtHeight
            // 
            this.txtHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtHeight.Location = new System.Drawing.Point(275, 381);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 7;
            this.txtHeight.Text = "600";
            // 
            // labHeight
            // 
            this.labHeight.AutoSize = false;
            this.labHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.labHeight.Location = new System.Drawing.Point(236, 384);
            this.labHeight.Name = "labHeight";
            this.labHeight.Size = new System.Drawing.Size(37, 12);
            this.labHeight.TabIndex = 6;
            this.labHeight.Text = Resource.wdHeight;
            this.labHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label2.Location = new System.Drawing.Point(212, 385);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 25);
            this.label2.TabIndex = 5;
            this.label2.Text = "px";
            // 
            // txtWidth
            // 
            this.txtWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtWidth.Location = new System.Drawing.Point(177, 381);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(32, 21);
            this.txtWidth.TabIndex = 4;
            this.txtWidth.Text = "800";
            // 
            // labWidth
            // 
            this.labWidth.AutoSize = false;
            this.labWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.labWidth.Location = new System.Drawing.Point(138, 384);
            this.labWidth.Name = "labWidth";
            this.labWidth.Size = new System.Drawing.Size(37, 12);
            this.labWidth.TabIndex = 3;
            this.labWidth.Text = Resource.wdWidth;
            this.labWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbCustomize
            // 
            this.rbCustomize.Checked = true;
            this.rbCustomize.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbCustomize.Location = new System.Drawing.Point(28, 382);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new System.Drawing.Size(114, 16);
            this.rbCustomize.TabIndex = 2;
            this.rbCustomize.TabStop = true;
            this.rbCustomize.Text = Resource.wdCustomizeSize;
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rbCustomize_CheckedChanged);
            // 
            // rbOriginal
            // 
            this.rbOriginal.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbOriginal.Location = new System.Drawing.Point(28, 362);
            this.rbOriginal.Name = "rbOriginal";
            this.rbOriginal.Size = new System.Drawing.Size(114, 16);
            this.rbOriginal.TabIndex = 1;
            this.rbOriginal.Text = Resource.wdOrginalSize;
            this.rbOriginal.UseVisualStyleBackColor = true;
            this.rbOriginal.CheckedChanged += new System.EventHandler(this.rbOriginal_CheckedChanged);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbFullScreen.Location = new System.Drawing.Point(28, 340);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new System.Drawing.Size(114, 16);
            this.rbFullScreen.TabIndex = 0;
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rbFullScreen_CheckedChanged);
            // 
            // rbCustomScale
            // 
            this.rbCustomScale.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbCustomScale.Location = new System.Drawing.Point(28, 402);
            this.rbCustomScale.Name = "rbCustomScale";
            this.rbCustomScale.Size = new System.Drawing.Size(114, 24);
            this.rbCustomScale.TabIndex = 9;
            this.rbCustomScale.TabStop = true;
            this.rbCustomScale.Text = Resource.wdCustomizePer;
            this.rbCustomScale.UseVisualStyleBackColor = true;
            this.rbCustomScale.CheckedChanged += new System.EventHandler(this.rbCustomScale_CheckedChanged);
            // 
            // labScaleHeight
            // 
            this.labScaleHeight.AutoSize = false;
            this.labScaleHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.labScaleHeight.Location = new System.Drawing.Point(236, 407);
            this.labScaleHeight.Name = "labScaleHeight";
            this.labScaleHeight.Size = new System.Drawing.Size(37, 12);
            this.labScaleHeight.TabIndex = 10;
            this.labScaleHeight.Text = Resource.wdHeight;
            this.labScaleHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtScaleWidth
            // 
            this.txtScaleWidth.Enabled = false;
            this.txtScaleWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtScaleWidth.Location = new System.Drawing.Point(177, 404);
            this.txtScaleWidth.Name = "txtScaleWidth";
            this.txtScaleWidth.Size = new System.Drawing.Size(32, 21);
            this.txtScaleWidth.TabIndex = 11;
            this.txtScaleWidth.Text = "100";
            // 
            // labScaleWidth
            // 
            this.labScaleWidth.AutoSize = false;
            this.labScaleWidth.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.labScaleWidth.Location = new System.Drawing.Point(138, 407);
            this.labScaleWidth.Name = "labScaleWidth";
            this.labScaleWidth.Size = new System.Drawing.Size(37, 12);
            this.labScaleWidth.TabIndex = 12;
            this.labScaleWidth.Text = Resource.wdWidth;
            this.labScaleWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtScaleHeight
            // 
            this.txtScaleHeight.Enabled = false;
            this.txtScaleHeight.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtScaleHeight.Location = new System.Drawing.Point(275, 404);
            this.txtScaleHeight.Name = "txtScaleHeight";
            this.txtScaleHeight.Size = new System.Drawing.Size(32, 21);
            this.txtScaleHeight.TabIndex = 13;
            this.txtScaleHeight.Text = "100";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label3.Location = new System.Drawing.Point(309, 409);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 25);
            this.label3.TabIndex = 14;
            this.label3.Text = "%";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label4.Location = new System.Drawing.Point(212, 409);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 25);
            this.label4.TabIndex = 15;
            this.label4.Text = "%";
            // 
            // ImageDialog
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(613, 431);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.btnImageSrc);
            this.Controls.Add(this.labHeight);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtImageSrc);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.lblImageSrc);
            this.Controls.Add(this.labWidth);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.rbCustomize);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.rbOriginal);
            this.Controls.Add(this.rbFullScreen);
            this.Controls.Add(this.rbCustomScale);
            this.Controls.Add(this.labScaleHeight);
            this.Controls.Add(this.txtScaleWidth);
            this.Controls.Add(this.labScaleWidth);
            this.Controls.Add(this.txtScaleHeight);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Resource.newmicon;
            this.MaximizeBox = false;
            this.Name = "ImageDialog";
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Resource.wdImage;
            this.Load += new System.EventHandler(this.ImageDialog_Load);
            this.resourceTab.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnImageSrc;
        private System.Windows.Forms.Label lblImageSrc;
        private System.Windows.Forms.TabPage resourceTab;
        private ResourcePanel resourcePanel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.RadioButton rbOriginal;
        private System.Windows.Forms.RadioButton rbFullScreen;
        private System.Windows.Forms.Label labHeight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label labWidth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.TextBox txtImageSrc;
        private System.Windows.Forms.RadioButton rbCustomScale;
        private System.Windows.Forms.Label labScaleHeight;
        private System.Windows.Forms.TextBox txtScaleWidth;
        private System.Windows.Forms.Label labScaleWidth;
        private System.Windows.Forms.TextBox txtScaleHeight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
