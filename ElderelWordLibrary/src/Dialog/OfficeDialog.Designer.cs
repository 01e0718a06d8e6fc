using Elderel.ResourceLib;
namespace Elderel.WordLibrary.Dialog
{
    partial class OfficeDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(OfficeDialog));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.resourcePanel1 = new global::Elderel.controllerLibrary.ResourcePanel();
            this.lbl_OfficeTip = new System.Windows.Forms.Label();
            this.rbCustomize = new System.Windows.Forms.RadioButton();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.rbFullScreen = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtOfficeSrc = new System.Windows.Forms.TextBox();
            this.btnChoose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label1.Location = new global::System.Drawing.Point(19, 345);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = Resource.wdFileFrom;
            this.label1.AutoSize = false;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtOfficeSrc
            // 
            this.txtOfficeSrc.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtOfficeSrc.Location = new global::System.Drawing.Point(75, 342);
            this.txtOfficeSrc.Name = "txtOfficeSrc";
            this.txtOfficeSrc.Size = new global::System.Drawing.Size(444, 21);
            this.txtOfficeSrc.TabIndex = 7;
            this.txtOfficeSrc.TabStop = false;
            // 
            // btnChoose
            // 
            this.btnChoose.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnChoose.Location = new global::System.Drawing.Point(534, 342);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new global::System.Drawing.Size(75, 23);
            this.btnChoose.TabIndex = 8;
            this.btnChoose.TabStop = false;
            this.btnChoose.Text = Resource.wdLocalFile;
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // label2
            // 
            this.label2.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label2.Location = new global::System.Drawing.Point(187, 373);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(40, 25);
            this.label2.TabIndex = 13;
            this.label2.Text = Resource.wdWidth;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.AutoSize = false;
            // 
            // label3
            // 
            this.label3.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.label3.Location = new global::System.Drawing.Point(265, 373);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(40, 25);
            this.label3.TabIndex = 12;
            this.label3.Text = Resource.wdHeight;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.AutoSize = false;
            // 
            // txtWidth
            // 
            this.txtWidth.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtWidth.Location = new global::System.Drawing.Point(229, 375);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new global::System.Drawing.Size(32, 21);
            this.txtWidth.TabIndex = 2;
            this.txtWidth.TabStop = false;
            this.txtWidth.Text = "800";
            // 
            // txtHeight
            // 
            this.txtHeight.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.txtHeight.Location = new global::System.Drawing.Point(307, 375);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new global::System.Drawing.Size(32, 21);
            this.txtHeight.TabIndex = 3;
            this.txtHeight.TabStop = false;
            this.txtHeight.Text = "600";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnSubmit.Location = new global::System.Drawing.Point(444, 374);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new global::System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = Resource.wdConfirm;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // chkUpdate
            // 
            this.chkUpdate.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.chkUpdate.Location = new global::System.Drawing.Point(362, 373);
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Size = new global::System.Drawing.Size(77, 25);
            this.chkUpdate.TabIndex = 10;
            this.chkUpdate.TabStop = false;
            this.chkUpdate.Text = Resource.wdUpdate;
            this.chkUpdate.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new global::System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new global::System.Drawing.Size(610, 327);
            this.tabControl1.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.resourcePanel1);
            this.tabPage1.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyT, 10.5F, global::System.Drawing.FontStyle.Bold);
            this.tabPage1.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Size = new global::System.Drawing.Size(602, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = Resource.wdResource;
            // 
            // resourcePanel1
            // 
            this.resourcePanel1.MutiSelect = false;
            this.resourcePanel1.OldResourceSrcs = "";
            this.resourcePanel1.Showcheckbox = false;
            this.resourcePanel1.TextExt = null;
            this.resourcePanel1.Type = null;
            this.resourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcePanel1.Location = new global::System.Drawing.Point(0, 0);
            this.resourcePanel1.Name = "resourcePanel1";
            this.resourcePanel1.Size = new global::System.Drawing.Size(602, 301);
            this.resourcePanel1.TabIndex = 0;
            this.resourcePanel1.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.btnCancel.Location = new global::System.Drawing.Point(533, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rbFullScreen
            // 
            this.rbFullScreen.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbFullScreen.Location = new global::System.Drawing.Point(20, 373);
            this.rbFullScreen.Name = "rbFullScreen";
            this.rbFullScreen.Size = new global::System.Drawing.Size(97, 25);
            this.rbFullScreen.TabIndex = 4;
            this.rbFullScreen.Text = Resource.wdFullScreen;
            this.rbFullScreen.UseVisualStyleBackColor = true;
            this.rbFullScreen.CheckedChanged += new System.EventHandler(this.rdb_FullScreen_CheckedChanged);
            // 
            // rbCustomize
            // 
            this.rbCustomize.Checked = true;
            this.rbCustomize.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.rbCustomize.Location = new global::System.Drawing.Point(105, 373);
            this.rbCustomize.Name = "rbCustomize";
            this.rbCustomize.Size = new global::System.Drawing.Size(77, 25);
            this.rbCustomize.TabIndex = 1;
            this.rbCustomize.TabStop = true;
            this.rbCustomize.Text = Resource.wdCustomize;
            this.rbCustomize.UseVisualStyleBackColor = true;
            this.rbCustomize.CheckedChanged += new System.EventHandler(this.rdb_Customize_CheckedChanged);
            // 
            // lbl_OfficeTip
            // 
            this.lbl_OfficeTip.AutoSize = false;
            this.lbl_OfficeTip.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.lbl_OfficeTip.ForeColor = global::System.Drawing.Color.Red;
            this.lbl_OfficeTip.Location = new global::System.Drawing.Point(116, 409);
            this.lbl_OfficeTip.Name = "lbl_OfficeTip";
            this.lbl_OfficeTip.Size = new global::System.Drawing.Size(498, 14);
            this.lbl_OfficeTip.TabIndex = 0;
            this.lbl_OfficeTip.Text = Resource.tipsOffinceShow;
            this.lbl_OfficeTip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_OfficeTip.Visible = false;
            // 
            // OfficeDialog
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new global::System.Drawing.Size(619, 430);
            this.Controls.Add(this.lbl_OfficeTip);
            this.Controls.Add(this.rbCustomize);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.rbFullScreen);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtOfficeSrc);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.chkUpdate);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Font = new global::System.Drawing.Font(Resource.wdFontFaimlyC, 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "OfficeDialog";
            this.ShowInTaskbar = false;
            this.ShowIcon = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Icon = Resource.newmicon;
            this.Text = Resource.wdOfficeFiles;
            this.tabPage1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label lbl_OfficeTip;
        private System.Windows.Forms.RadioButton rbCustomize;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.RadioButton rbFullScreen;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtOfficeSrc;
        private System.Windows.Forms.Button btnChoose;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox chkUpdate;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Elderel.controllerLibrary.ResourcePanel resourcePanel1;  
    }
}
