namespace UpdateLibrary
{
    partial class StartForm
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

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labStatus = new System.Windows.Forms.Label();
            this.picTitle = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelP = new System.Windows.Forms.Label();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.picFinish = new System.Windows.Forms.PictureBox();
            this.picFlash = new System.Windows.Forms.PictureBox();
            this.picContext = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lbl_Update = new System.Windows.Forms.Label();
            this.table.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picContext)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 1;
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table.Controls.Add(this.panelTitle, 0, 0);
            this.table.Controls.Add(this.panel2, 0, 1);
            this.table.Controls.Add(this.panel3, 0, 2);
            this.table.Controls.Add(this.panel4, 0, 3);
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 0);
            this.table.Margin = new System.Windows.Forms.Padding(0);
            this.table.Name = "table";
            this.table.RowCount = 4;
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.table.Size = new System.Drawing.Size(372, 226);
            this.table.TabIndex = 5;
            // 
            // panelTitle
            // 
            this.panelTitle.BackgroundImage = global::Elderel.ResourceLib.Resource.head_bg;
            this.panelTitle.Controls.Add(this.label1);
            this.panelTitle.Controls.Add(this.btnClose);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitle.Location = new System.Drawing.Point(1, 1);
            this.panelTitle.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(370, 23);
            this.panelTitle.TabIndex = 0;
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font(global::Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(9, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = global::Elderel.ResourceLib.Resource.wd56iq;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.BackgroundImage = global::Elderel.ResourceLib.Resource.lost_close;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(313, -1);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(45, 17);
            this.btnClose.TabIndex = 0;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::Elderel.ResourceLib.Resource.bg1;
            this.panel2.Controls.Add(this.labStatus);
            this.panel2.Controls.Add(this.picTitle);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 24);
            this.panel2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(370, 40);
            this.panel2.TabIndex = 1;
            // 
            // labStatus
            // 
            this.labStatus.AutoSize = true;
            this.labStatus.BackColor = System.Drawing.Color.Transparent;
            this.labStatus.Font = new System.Drawing.Font(global::Elderel.ResourceLib.Resource.wdFontFaimlyC, 10.5F, System.Drawing.FontStyle.Bold);
            this.labStatus.Location = new System.Drawing.Point(69, 14);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(143, 12);
            this.labStatus.TabIndex = 1;
            this.labStatus.Text = global::Elderel.ResourceLib.Resource.tipsCheckingUpdate;
            // 
            // picTitle
            // 
            this.picTitle.BackColor = System.Drawing.Color.Transparent;
            this.picTitle.Image = global::Elderel.ResourceLib.Resource.title;
            this.picTitle.Location = new System.Drawing.Point(8, 2);
            this.picTitle.Margin = new System.Windows.Forms.Padding(0);
            this.picTitle.Name = "picTitle";
            this.picTitle.Size = new System.Drawing.Size(45, 35);
            this.picTitle.TabIndex = 0;
            this.picTitle.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::Elderel.ResourceLib.Resource.bg2;
            this.panel3.Controls.Add(this.lbl_Update);
            this.panel3.Controls.Add(this.labelP);
            this.panel3.Controls.Add(this.pBar);
            this.panel3.Controls.Add(this.picFinish);
            this.panel3.Controls.Add(this.picFlash);
            this.panel3.Controls.Add(this.picContext);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(1, 64);
            this.panel3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(370, 123);
            this.panel3.TabIndex = 2;
            // 
            // labelP
            // 
            this.labelP.AutoSize = true;
            this.labelP.BackColor = System.Drawing.Color.Transparent;
            this.labelP.Location = new System.Drawing.Point(43, 40);
            this.labelP.Name = "labelP";
            this.labelP.Size = new System.Drawing.Size(0, 12);
            this.labelP.TabIndex = 4;
            // 
            // pBar
            // 
            this.pBar.BackColor = System.Drawing.Color.White;
            this.pBar.Location = new System.Drawing.Point(43, 58);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(289, 10);
            this.pBar.TabIndex = 3;
            // 
            // picFinish
            // 
            this.picFinish.BackColor = System.Drawing.Color.Transparent;
            this.picFinish.Image = global::Elderel.ResourceLib.Resource.finished;
            this.picFinish.Location = new System.Drawing.Point(110, 9);
            this.picFinish.Margin = new System.Windows.Forms.Padding(0);
            this.picFinish.Name = "picFinish";
            this.picFinish.Size = new System.Drawing.Size(150, 104);
            this.picFinish.TabIndex = 2;
            this.picFinish.TabStop = false;
            // 
            // picFlash
            // 
            this.picFlash.BackColor = System.Drawing.Color.Transparent;
            this.picFlash.Image = global::Elderel.ResourceLib.Resource.flash;
            this.picFlash.Location = new System.Drawing.Point(135, 25);
            this.picFlash.Name = "picFlash";
            this.picFlash.Size = new System.Drawing.Size(105, 76);
            this.picFlash.TabIndex = 1;
            this.picFlash.TabStop = false;
            // 
            // picContext
            // 
            this.picContext.BackColor = System.Drawing.Color.Transparent;
            this.picContext.Image = global::Elderel.ResourceLib.Resource.context;
            this.picContext.Location = new System.Drawing.Point(16, 0);
            this.picContext.Margin = new System.Windows.Forms.Padding(0);
            this.picContext.Name = "picContext";
            this.picContext.Size = new System.Drawing.Size(338, 123);
            this.picContext.TabIndex = 0;
            this.picContext.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::Elderel.ResourceLib.Resource.bg3;
            this.panel4.Controls.Add(this.btnFinish);
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(1, 187);
            this.panel4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(370, 38);
            this.panel4.TabIndex = 3;
            // 
            // btnFinish
            // 
            this.btnFinish.BackgroundImage = global::Elderel.ResourceLib.Resource.button;
            this.btnFinish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFinish.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnFinish.FlatAppearance.BorderSize = 0;
            this.btnFinish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFinish.Location = new System.Drawing.Point(270, 9);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(0);
            this.btnFinish.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 9F);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(80, 23);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Text = Elderel.ResourceLib.Resource.wdClose;
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.MouseLeave += new System.EventHandler(this.btnFinish_MouseLeave);
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            this.btnFinish.MouseEnter += new System.EventHandler(this.btnFinish_MouseEnter);
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = global::Elderel.ResourceLib.Resource.button;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(270, 9);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 9F);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = Elderel.ResourceLib.Resource.wdCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new System.EventHandler(this.btnCancel_MouseEnter);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // lbl_Update
            // 
            this.lbl_Update.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Update.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 10F, System.Drawing.FontStyle.Bold);
            this.lbl_Update.Location = new System.Drawing.Point(8, 9);
            this.lbl_Update.Name = "lbl_Update";
            this.lbl_Update.Size = new System.Drawing.Size(341, 50);
            this.lbl_Update.TabIndex = 2;
            this.lbl_Update.Text = Elderel.ResourceLib.Resource.tipsDlAndInstNewVer;
            this.lbl_Update.Visible = false;
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(372, 226);
            this.Controls.Add(this.table);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "StartForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.Text = Elderel.ResourceLib.Resource.wdDownloadupdate;
            this.TopMost = true;
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.Load += new System.EventHandler(this.StartForm_Load);
            this.table.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFinish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picContext)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel table;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox picTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picContext;
        private System.Windows.Forms.PictureBox picFlash;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.PictureBox picFinish;

        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label labelP;
        private System.Windows.Forms.Label lbl_Update;
    }
}
