namespace Elderel.controllerLibrary
{
    partial class ResourcePanel
    {
        /// <summary>
        /// 必需的設計器變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應釋放託管資源，為 true；否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計器生成的程式碼

        private void InitializeComponent()
        {
            this.lvDisplayList = new Manina.Windows.Forms.ImageListView();
            this.lalPromptMessage = new System.Windows.Forms.Label();
            this.lalPlayLength = new System.Windows.Forms.Label();
            this.lalPlayLengthData = new System.Windows.Forms.Label();
            this.lalFileSizeData = new System.Windows.Forms.Label();
            this.lalFileSize = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.labPixel = new System.Windows.Forms.Label();
            this.labPixelData = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvDisplayList
            // 
            this.lvDisplayList.BackColor = System.Drawing.Color.White;
            this.lvDisplayList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvDisplayList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lvDisplayList.DefaultImage = null;
            this.lvDisplayList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDisplayList.ErrorImage = null;
            this.lvDisplayList.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lvDisplayList.HeaderFont = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvDisplayList.Location = new System.Drawing.Point(0, 0);
            this.lvDisplayList.Margin = new System.Windows.Forms.Padding(0);
            this.lvDisplayList.Name = "lvDisplayList";
            this.lvDisplayList.Size = new System.Drawing.Size(596, 263);
            this.lvDisplayList.SortColumn = Manina.Windows.Forms.ColumnType.FocalLength;
            this.lvDisplayList.TabIndex = 0;
            this.lvDisplayList.Text = "";
            this.lvDisplayList.ItemClick += new Manina.Windows.Forms.ItemClickEventHandler(this.lvDisplayList_ItemClick);
            this.lvDisplayList.ItemDoubleClick += new Manina.Windows.Forms.ItemDoubleClickEventHandler(this.lvDisplayList_ItemDoubleClick);
            // 
            // lalPromptMessage
            // 
            this.lalPromptMessage.Location = new System.Drawing.Point(337, 5);
            this.lalPromptMessage.Name = "lalPromptMessage";
            this.lalPromptMessage.Size = new System.Drawing.Size(17, 12);
            this.lalPromptMessage.TabIndex = 9;
            // 
            // lalPlayLength
            // 
            this.lalPlayLength.AutoSize = false;
            this.lalPlayLength.Text = Elderel.ResourceLib.Resource.wdPlayDuration;
            this.lalPlayLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lalPlayLength.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F, System.Drawing.FontStyle.Bold);
            this.lalPlayLength.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lalPlayLength.Location = new System.Drawing.Point(135, 5);
            this.lalPlayLength.Name = "lalPlayLength";
            this.lalPlayLength.Size = new System.Drawing.Size(60, 12);
            this.lalPlayLength.TabIndex = 3;
            // 
            // lalPlayLengthData
            // 
            this.lalPlayLengthData.AutoSize = true;
            this.lalPlayLengthData.Text = "-";
            this.lalPlayLengthData.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lalPlayLengthData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lalPlayLengthData.Location = new System.Drawing.Point(180, 5);
            this.lalPlayLengthData.Name = "lalPlayLengthData";
            this.lalPlayLengthData.TabIndex = 4;
            // 
            // lalFileSizeData
            // 
            this.lalFileSizeData.AutoSize = true;
            this.lalFileSizeData.Text = "-";
            this.lalFileSizeData.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lalFileSizeData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lalFileSizeData.Location = new System.Drawing.Point(90, 5);
            this.lalFileSizeData.Name = "lalFileSizeData";
            this.lalFileSizeData.TabIndex = 1;
            // 
            // lalFileSize
            // 
            this.lalFileSize.AutoSize = false;
            this.lalFileSize.Text = Elderel.ResourceLib.Resource.wdFileSize;
            this.lalFileSize.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F, System.Drawing.FontStyle.Bold);
            this.lalFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lalFileSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lalFileSize.Location = new System.Drawing.Point(3, 5);
            this.lalFileSize.Name = "lalFileSize";
            this.lalFileSize.Size = new System.Drawing.Size(60, 12);
            this.lalFileSize.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.lalFileSize);
            this.flowLayoutPanel1.Controls.Add(this.lalFileSizeData);
            this.flowLayoutPanel1.Controls.Add(this.lalPlayLength);
            this.flowLayoutPanel1.Controls.Add(this.lalPlayLengthData);
            this.flowLayoutPanel1.Controls.Add(this.labPixel);
            this.flowLayoutPanel1.Controls.Add(this.labPixelData);
            this.flowLayoutPanel1.Controls.Add(this.lalPromptMessage);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 266);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(590, 25);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // labPixel
            // 
            this.labPixel.AutoSize = false;
            this.labPixel.Text = Elderel.ResourceLib.Resource.wdImgResolution;
            this.labPixel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPixel.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F, System.Drawing.FontStyle.Bold);
            this.labPixel.Location = new System.Drawing.Point(230, 5);
            this.labPixel.Name = "labPixel";
            this.labPixel.Size = new System.Drawing.Size(60, 12);
            this.labPixel.TabIndex = 6;
            // 
            // labPixelData
            // 
            this.labPixelData.AutoSize = true;
            this.labPixelData.Text = "-";
            this.labPixelData.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.labPixelData.Location = new System.Drawing.Point(290, 5);
            this.labPixelData.Name = "labPixelData";
            this.labPixelData.TabIndex = 7;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lvDisplayList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 263F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(596, 299);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ResourcePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ResourcePanel";
            this.Size = new System.Drawing.Size(596, 299);
            this.Load += new System.EventHandler(this.ResourcePanel_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Manina.Windows.Forms.ImageListView lvDisplayList;
        private System.Windows.Forms.Label lalPromptMessage;
        private System.Windows.Forms.Label lalPlayLength;
        private System.Windows.Forms.Label lalPlayLengthData;
        private System.Windows.Forms.Label lalFileSizeData;
        private System.Windows.Forms.Label lalFileSize;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label labPixel;
        private System.Windows.Forms.Label labPixelData;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
