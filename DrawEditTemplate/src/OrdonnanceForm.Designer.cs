namespace DrawEditTemplate
{
    partial class OrdonnanceForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrdonnanceForm));
            this.lbl_ResolutionApart = new System.Windows.Forms.Label();
            this.tbx_resolution_height = new System.Windows.Forms.TextBox();
            this.tbx_resolution_width = new System.Windows.Forms.TextBox();
            this.lbl_resolution = new System.Windows.Forms.Label();
            this.lbl_Participator = new System.Windows.Forms.Label();
            this.rtbx_Participators = new System.Windows.Forms.RichTextBox();
            this.btn_Confirm = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_RuleTip = new System.Windows.Forms.Label();
            this.lll_help = new System.Windows.Forms.LinkLabel();
            this.tbx_ContentTitle = new System.Windows.Forms.TextBox();
            this.lbl_ContentTitle = new System.Windows.Forms.Label();
            this.pbx_pview = new System.Windows.Forms.PictureBox();
            this.btn_SelectBackgroundImg = new System.Windows.Forms.Button();
            this.lbl_BackgroundImg = new System.Windows.Forms.Label();
            this.ofdg_SelectBackgroundImg = new System.Windows.Forms.OpenFileDialog();
            this.pnl_Content = new System.Windows.Forms.Panel();
            this.pantitle = new System.Windows.Forms.Panel();
            this.btnclose = new System.Windows.Forms.PictureBox();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.lbl_Ico = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbx_pview)).BeginInit();
            this.pnl_Content.SuspendLayout();
            this.pantitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnclose)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_ResolutionApart
            // 
            this.lbl_ResolutionApart.AutoSize = true;
            this.lbl_ResolutionApart.Location = new System.Drawing.Point(193, 48);
            this.lbl_ResolutionApart.Name = "lbl_ResolutionApart";
            this.lbl_ResolutionApart.Size = new System.Drawing.Size(11, 12);
            this.lbl_ResolutionApart.TabIndex = 12;
            this.lbl_ResolutionApart.Text = "*";
            // 
            // tbx_resolution_height
            // 
            this.tbx_resolution_height.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbx_resolution_height.Location = new System.Drawing.Point(207, 44);
            this.tbx_resolution_height.Name = "tbx_resolution_height";
            this.tbx_resolution_height.Size = new System.Drawing.Size(82, 21);
            this.tbx_resolution_height.TabIndex = 3;
            this.tbx_resolution_height.Text = "768";
            // 
            // tbx_resolution_width
            // 
            this.tbx_resolution_width.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbx_resolution_width.Location = new System.Drawing.Point(107, 44);
            this.tbx_resolution_width.Name = "tbx_resolution_width";
            this.tbx_resolution_width.Size = new System.Drawing.Size(82, 21);
            this.tbx_resolution_width.TabIndex = 2;
            this.tbx_resolution_width.Text = "1024";
            // 
            // lbl_resolution
            // 
            this.lbl_resolution.AutoSize = true;
            this.lbl_resolution.Location = new System.Drawing.Point(15, 48);
            this.lbl_resolution.Name = "lbl_resolution";
            this.lbl_resolution.Size = new System.Drawing.Size(83, 12);
            this.lbl_resolution.TabIndex = 9;
            this.lbl_resolution.Text = "抽奖屏分辨率:";
            // 
            // lbl_Participator
            // 
            this.lbl_Participator.AutoSize = true;
            this.lbl_Participator.Location = new System.Drawing.Point(15, 79);
            this.lbl_Participator.Name = "lbl_Participator";
            this.lbl_Participator.Size = new System.Drawing.Size(59, 12);
            this.lbl_Participator.TabIndex = 13;
            this.lbl_Participator.Text = "参与用户:";
            // 
            // rtbx_Participators
            // 
            this.rtbx_Participators.Location = new System.Drawing.Point(12, 100);
            this.rtbx_Participators.Name = "rtbx_Participators";
            this.rtbx_Participators.Size = new System.Drawing.Size(470, 307);
            this.rtbx_Participators.TabIndex = 5;
            this.rtbx_Participators.Text = "";
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Location = new System.Drawing.Point(295, 418);
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.Size = new System.Drawing.Size(75, 23);
            this.btn_Confirm.TabIndex = 7;
            this.btn_Confirm.Text = "确定";
            this.btn_Confirm.UseVisualStyleBackColor = true;
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(399, 418);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_RuleTip
            // 
            this.lbl_RuleTip.AutoSize = true;
            this.lbl_RuleTip.Location = new System.Drawing.Point(229, 79);
            this.lbl_RuleTip.Name = "lbl_RuleTip";
            this.lbl_RuleTip.Size = new System.Drawing.Size(209, 12);
            this.lbl_RuleTip.TabIndex = 17;
            this.lbl_RuleTip.Text = "格式(名字:号码) 以回车区分下条数据";
            // 
            // lll_help
            // 
            this.lll_help.AutoSize = true;
            this.lll_help.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lll_help.LinkColor = System.Drawing.Color.Black;
            this.lll_help.Location = new System.Drawing.Point(447, 80);
            this.lll_help.Name = "lll_help";
            this.lll_help.Size = new System.Drawing.Size(31, 12);
            this.lll_help.TabIndex = 6;
            this.lll_help.TabStop = true;
            this.lll_help.Text = "示例";
            this.lll_help.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lll_help_LinkClicked);
            // 
            // tbx_ContentTitle
            // 
            this.tbx_ContentTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbx_ContentTitle.Location = new System.Drawing.Point(107, 12);
            this.tbx_ContentTitle.Name = "tbx_ContentTitle";
            this.tbx_ContentTitle.Size = new System.Drawing.Size(182, 21);
            this.tbx_ContentTitle.TabIndex = 1;
            this.tbx_ContentTitle.Text = "现场抽奖";
            // 
            // lbl_ContentTitle
            // 
            this.lbl_ContentTitle.AutoSize = true;
            this.lbl_ContentTitle.Location = new System.Drawing.Point(39, 16);
            this.lbl_ContentTitle.Name = "lbl_ContentTitle";
            this.lbl_ContentTitle.Size = new System.Drawing.Size(59, 12);
            this.lbl_ContentTitle.TabIndex = 19;
            this.lbl_ContentTitle.Text = "屏幕名称:";
            // 
            // pbx_pview
            // 
            this.pbx_pview.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pbx_pview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbx_pview.Enabled = false;
            this.pbx_pview.Location = new System.Drawing.Point(322, 32);
            this.pbx_pview.Name = "pbx_pview";
            this.pbx_pview.Size = new System.Drawing.Size(151, 33);
            this.pbx_pview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbx_pview.TabIndex = 23;
            this.pbx_pview.TabStop = false;
            this.pbx_pview.Visible = false;
            // 
            // btn_SelectBackgroundImg
            // 
            this.btn_SelectBackgroundImg.Enabled = false;
            this.btn_SelectBackgroundImg.Location = new System.Drawing.Point(384, 6);
            this.btn_SelectBackgroundImg.Name = "btn_SelectBackgroundImg";
            this.btn_SelectBackgroundImg.Size = new System.Drawing.Size(89, 23);
            this.btn_SelectBackgroundImg.TabIndex = 4;
            this.btn_SelectBackgroundImg.Text = "选择背景图片";
            this.btn_SelectBackgroundImg.UseVisualStyleBackColor = true;
            this.btn_SelectBackgroundImg.Visible = false;
            this.btn_SelectBackgroundImg.Click += new System.EventHandler(this.btn_SelectBackgroundImg_Click);
            // 
            // lbl_BackgroundImg
            // 
            this.lbl_BackgroundImg.AutoSize = true;
            this.lbl_BackgroundImg.Enabled = false;
            this.lbl_BackgroundImg.Location = new System.Drawing.Point(320, 11);
            this.lbl_BackgroundImg.Name = "lbl_BackgroundImg";
            this.lbl_BackgroundImg.Size = new System.Drawing.Size(59, 12);
            this.lbl_BackgroundImg.TabIndex = 21;
            this.lbl_BackgroundImg.Text = "背景图片:";
            this.lbl_BackgroundImg.Visible = false;
            // 
            // pnl_Content
            // 
            this.pnl_Content.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnl_Content.Controls.Add(this.pbx_pview);
            this.pnl_Content.Controls.Add(this.btn_SelectBackgroundImg);
            this.pnl_Content.Controls.Add(this.lbl_BackgroundImg);
            this.pnl_Content.Controls.Add(this.tbx_ContentTitle);
            this.pnl_Content.Controls.Add(this.lbl_ContentTitle);
            this.pnl_Content.Controls.Add(this.lll_help);
            this.pnl_Content.Controls.Add(this.lbl_RuleTip);
            this.pnl_Content.Controls.Add(this.btn_Cancel);
            this.pnl_Content.Controls.Add(this.btn_Confirm);
            this.pnl_Content.Controls.Add(this.rtbx_Participators);
            this.pnl_Content.Controls.Add(this.lbl_Participator);
            this.pnl_Content.Controls.Add(this.lbl_ResolutionApart);
            this.pnl_Content.Controls.Add(this.tbx_resolution_height);
            this.pnl_Content.Controls.Add(this.tbx_resolution_width);
            this.pnl_Content.Controls.Add(this.lbl_resolution);
            this.pnl_Content.Location = new System.Drawing.Point(0, 29);
            this.pnl_Content.Name = "pnl_Content";
            this.pnl_Content.Size = new System.Drawing.Size(494, 450);
            this.pnl_Content.TabIndex = 0;
            // 
            // pantitle
            // 
            this.pantitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pantitle.BackgroundImage")));
            this.pantitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pantitle.Controls.Add(this.btnclose);
            this.pantitle.Controls.Add(this.lbl_Title);
            this.pantitle.Controls.Add(this.lbl_Ico);
            this.pantitle.Location = new System.Drawing.Point(0, 0);
            this.pantitle.Name = "pantitle";
            this.pantitle.Size = new System.Drawing.Size(494, 29);
            this.pantitle.TabIndex = 0;
            this.pantitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pantitle_MouseDown);
            // 
            // btnclose
            // 
            this.btnclose.BackColor = System.Drawing.SystemColors.Control;
            this.btnclose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnclose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnclose.Image = ((System.Drawing.Image)(resources.GetObject("btnclose.Image")));
            this.btnclose.Location = new System.Drawing.Point(460, 2);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(23, 23);
            this.btnclose.TabIndex = 2;
            this.btnclose.TabStop = false;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Title.ForeColor = System.Drawing.Color.White;
            this.lbl_Title.Location = new System.Drawing.Point(40, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(53, 12);
            this.lbl_Title.TabIndex = 1;
            this.lbl_Title.Text = "抽奖设置";
            // 
            // lbl_Ico
            // 
            this.lbl_Ico.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Ico.Image")));
            this.lbl_Ico.Location = new System.Drawing.Point(12, 1);
            this.lbl_Ico.Name = "lbl_Ico";
            this.lbl_Ico.Size = new System.Drawing.Size(22, 22);
            this.lbl_Ico.TabIndex = 0;
            // 
            // OrdonnanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(494, 479);
            this.Controls.Add(this.pantitle);
            this.Controls.Add(this.pnl_Content);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "OrdonnanceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "抽奖设置";
            this.Load += new System.EventHandler(this.OrdonnanceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbx_pview)).EndInit();
            this.pnl_Content.ResumeLayout(false);
            this.pnl_Content.PerformLayout();
            this.pantitle.ResumeLayout(false);
            this.pantitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnclose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbl_ResolutionApart;
        private System.Windows.Forms.TextBox tbx_resolution_height;
        private System.Windows.Forms.RichTextBox rtbx_Participators;
        private System.Windows.Forms.Button btn_Confirm;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label lbl_RuleTip;
        private System.Windows.Forms.LinkLabel lll_help;
        private System.Windows.Forms.TextBox tbx_ContentTitle;
        private System.Windows.Forms.Label lbl_ContentTitle;

        private System.Windows.Forms.PictureBox pbx_pview;
        private System.Windows.Forms.Button btn_SelectBackgroundImg;
        private System.Windows.Forms.Label lbl_BackgroundImg;
        private System.Windows.Forms.OpenFileDialog ofdg_SelectBackgroundImg;

        private System.Windows.Forms.Panel pnl_Content;
        private System.Windows.Forms.Panel pantitle;
        private System.Windows.Forms.Label lbl_Ico;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.PictureBox btnclose;
        private System.Windows.Forms.TextBox tbx_resolution_width;
        private System.Windows.Forms.Label lbl_resolution;
        private System.Windows.Forms.Label lbl_Participator;
    }
}
