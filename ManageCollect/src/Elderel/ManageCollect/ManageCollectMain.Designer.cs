namespace Elderel.ManageCollect
{
    partial class ManageCollectMain
    {
        private System.Windows.Forms.Label lbl_next_spantip;
        private System.Windows.Forms.TextBox tbx_time;
        private System.Windows.Forms.Button btn_stop;
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.Label lbl_prev_spantip;
        private System.Windows.Forms.Label lbl_title;

        private void InitializeComponent()
        {
            this.lbl_next_spantip = new System.Windows.Forms.Label();
            this.tbx_time = new System.Windows.Forms.TextBox();
            this.btn_stop = new System.Windows.Forms.Button();
            this.btn_start = new System.Windows.Forms.Button();
            this.lbl_prev_spantip = new System.Windows.Forms.Label();
            this.lbl_title = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_next_spantip
            // 
            this.lbl_next_spantip.AutoSize = true;
            this.lbl_next_spantip.Location = new System.Drawing.Point(151, 54);
            this.lbl_next_spantip.Name = "lbl_next_spantip";
            this.lbl_next_spantip.Size = new System.Drawing.Size(29, 12);
            this.lbl_next_spantip.TabIndex = 11;
            this.lbl_next_spantip.Text = "分钟";
            // 
            // tbx_time
            // 
            this.tbx_time.Location = new System.Drawing.Point(102, 50);
            this.tbx_time.Name = "tbx_time";
            this.tbx_time.Size = new System.Drawing.Size(43, 21);
            this.tbx_time.TabIndex = 10;
            this.tbx_time.Text = "0.5";
            // 
            // btn_stop
            // 
            this.btn_stop.Location = new System.Drawing.Point(129, 86);
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(75, 23);
            this.btn_stop.TabIndex = 9;
            this.btn_stop.Text = "停止";
            this.btn_stop.UseVisualStyleBackColor = true;
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // btn_start
            // 
            this.btn_start.Location = new System.Drawing.Point(28, 86);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(75, 23);
            this.btn_start.TabIndex = 8;
            this.btn_start.Text = "开始";
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            // 
            // lbl_prev_spantip
            // 
            this.lbl_prev_spantip.AutoSize = true;
            this.lbl_prev_spantip.Location = new System.Drawing.Point(43, 54);
            this.lbl_prev_spantip.Name = "lbl_prev_spantip";
            this.lbl_prev_spantip.Size = new System.Drawing.Size(53, 12);
            this.lbl_prev_spantip.TabIndex = 7;
            this.lbl_prev_spantip.Text = "采集频率";
            // 
            // lbl_title
            // 
            this.lbl_title.AutoSize = true;
            this.lbl_title.Location = new System.Drawing.Point(86, 17);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(65, 12);
            this.lbl_title.TabIndex = 6;
            this.lbl_title.Text = "微博配置器";
            // 
            // ManageCollectMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(234, 137);
            this.Controls.Add(this.lbl_next_spantip);
            this.Controls.Add(this.tbx_time);
            this.Controls.Add(this.btn_stop);
            this.Controls.Add(this.btn_start);
            this.Controls.Add(this.lbl_prev_spantip);
            this.Controls.Add(this.lbl_title);
            this.MaximizeBox = false;
            this.Name = "ManageCollectMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "管理端采集";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageCollectMain_FormClosing);
            this.Shown += new System.EventHandler(this.ManageCollectMain_Shown);
            this.VisibleChanged += new System.EventHandler(this.ManageCollectMain_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
