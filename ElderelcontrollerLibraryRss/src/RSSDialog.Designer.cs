using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Rss
{
    partial class RSSDialog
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
            this.gb_base = new System.Windows.Forms.GroupBox();
            this.cbb_scroll = new System.Windows.Forms.ComboBox();
            this.lb_scroll = new System.Windows.Forms.Label();
            this.lb_scrollspeed = new System.Windows.Forms.Label();
            this.cbb_scrollspeed = new System.Windows.Forms.ComboBox();
            this.cbb_modle = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbb_showcount = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_rssAddress = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckb_bold = new System.Windows.Forms.CheckBox();
            this.gb_preview = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.webBrowserResult = new System.Windows.Forms.WebBrowser();
            this.cbb_fontsize = new System.Windows.Forms.ComboBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lb_result = new System.Windows.Forms.Label();
            this.ColorTextBox = new System.Windows.Forms.TextBox();
            this.styleLabel1 = new System.Windows.Forms.Label();
            this.gb_font = new System.Windows.Forms.GroupBox();
            this.cbb_font = new System.Windows.Forms.ComboBox();
            this.lb_fontbold = new System.Windows.Forms.Label();
            this.lb_fontcolor = new System.Windows.Forms.Label();
            this.lb_fontsize = new System.Windows.Forms.Label();
            this.lb_font = new System.Windows.Forms.Label();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.gb_base.SuspendLayout();
            this.gb_preview.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gb_font.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_base
            // 
            this.gb_base.Controls.Add(this.cbb_scroll);
            this.gb_base.Controls.Add(this.lb_scroll);
            this.gb_base.Controls.Add(this.lb_scrollspeed);
            this.gb_base.Controls.Add(this.cbb_scrollspeed);
            this.gb_base.Controls.Add(this.cbb_modle);
            this.gb_base.Controls.Add(this.label3);
            this.gb_base.Controls.Add(this.cbb_showcount);
            this.gb_base.Controls.Add(this.label2);
            this.gb_base.Controls.Add(this.txt_rssAddress);
            this.gb_base.Controls.Add(this.label1);
            this.gb_base.Location = new System.Drawing.Point(19, 19);
            this.gb_base.Name = "gb_base";
            this.gb_base.Size = new System.Drawing.Size(399, 111);
            this.gb_base.TabIndex = 21;
            this.gb_base.TabStop = false;
            this.gb_base.Text = Resource.wdBaseSettting;
            this.gb_base.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 10.5f);
            // 
            // cbb_scroll
            // 
            this.cbb_scroll.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_scroll.FormattingEnabled = true;
            this.cbb_scroll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_scroll.Location = new System.Drawing.Point(65, 85);
            this.cbb_scroll.Name = "cbb_scroll";
            this.cbb_scroll.Size = new System.Drawing.Size(121, 20);
            this.cbb_scroll.TabIndex = 7;
            this.cbb_scroll.Visible = true;
            // 
            // lb_scroll
            // 
            this.lb_scroll.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_scroll.AutoSize = false;
            this.lb_scroll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_scroll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_scroll.Location = new System.Drawing.Point(11, 88);
            this.lb_scroll.Name = "lb_scroll";
            this.lb_scroll.Size = new System.Drawing.Size(53, 12);
            this.lb_scroll.TabIndex = 6;
            this.lb_scroll.Text = Resource.wdScrollDirection;
            this.lb_scroll.Visible = true;
            // 
            // lb_scrollspeed
            // 
            this.lb_scrollspeed.Text = Resource.wdScrollSpeed;
            this.lb_scrollspeed.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_scrollspeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_scrollspeed.AutoSize = false;
            this.lb_scrollspeed.Location = new System.Drawing.Point(213, 88);
            this.lb_scrollspeed.Size = new System.Drawing.Size(53, 12);
            this.lb_scrollspeed.TabIndex = 7;
            this.lb_scrollspeed.Name = "lb_scrollspeed";
            // 
            // cbb_scrollspeed
            // 
            this.cbb_scrollspeed.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_scrollspeed.FormattingEnabled = true;
            this.cbb_scrollspeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_scrollspeed.Location = new System.Drawing.Point(268, 85);
            this.cbb_scrollspeed.Name = "cbb_scrollspeed";
            this.cbb_scrollspeed.Size = new System.Drawing.Size(121, 20);
            this.cbb_scrollspeed.TabIndex = 7;
            this.cbb_scrollspeed.Visible = true;
            // 
            // cbb_modle
            // 
            this.cbb_modle.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_modle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_modle.FormattingEnabled = true;
            this.cbb_modle.Location = new System.Drawing.Point(268, 58);
            this.cbb_modle.Name = "cbb_modle";
            this.cbb_modle.Size = new System.Drawing.Size(121, 20);
            this.cbb_modle.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.label3.AutoSize = false;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(196, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = Resource.wdRSSViewMode;
            // 
            // cbb_showcount
            // 
            this.cbb_showcount.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_showcount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_showcount.FormattingEnabled = true;
            this.cbb_showcount.Location = new System.Drawing.Point(65, 57);
            this.cbb_showcount.Name = "cbb_showcount";
            this.cbb_showcount.Size = new System.Drawing.Size(120, 20);
            this.cbb_showcount.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.label2.AutoSize = false;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(17, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = Resource.wdRSSFeeds;
            // 
            // txt_rssAddress
            // 
            this.txt_rssAddress.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.txt_rssAddress.Location = new System.Drawing.Point(65, 27);
            this.txt_rssAddress.Name = "txt_rssAddress";
            this.txt_rssAddress.Size = new System.Drawing.Size(323, 20);
            this.txt_rssAddress.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.label1.AutoSize = false;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(17, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = Resource.wdRSSAdd;
            // 
            // ckb_bold
            // 
            this.ckb_bold.AutoSize = true;
            this.ckb_bold.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ckb_bold.Location = new System.Drawing.Point(271, 63);
            this.ckb_bold.Name = "ckb_bold";
            this.ckb_bold.Size = new System.Drawing.Size(15, 14);
            this.ckb_bold.TabIndex = 15;
            this.ckb_bold.UseVisualStyleBackColor = true;
            // 
            // gb_preview
            // 
            this.gb_preview.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 10.5f);
            this.gb_preview.Controls.Add(this.panel1);
            this.gb_preview.Location = new System.Drawing.Point(424, 19);
            this.gb_preview.Name = "gb_preview";
            this.gb_preview.Size = new System.Drawing.Size(399, 283);
            this.gb_preview.TabIndex = 23;
            this.gb_preview.TabStop = false;
            this.gb_preview.Text = Resource.wdPreview;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.webBrowserResult);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(393, 263);
            this.panel1.TabIndex = 0;
            // 
            // webBrowserResult
            // 
            this.webBrowserResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserResult.Location = new System.Drawing.Point(0, 0);
            this.webBrowserResult.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowserResult.MinimumSize = new System.Drawing.Size(23, 25);
            this.webBrowserResult.Name = "webBrowserResult";
            this.webBrowserResult.Size = new System.Drawing.Size(393, 263);
            this.webBrowserResult.TabIndex = 0;
            // 
            // cbb_fontsize
            // 
            this.cbb_fontsize.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_fontsize.FormattingEnabled = true;
            this.cbb_fontsize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_fontsize.Location = new System.Drawing.Point(270, 27);
            this.cbb_fontsize.Name = "cbb_fontsize";
            this.cbb_fontsize.Size = new System.Drawing.Size(86, 20);
            this.cbb_fontsize.TabIndex = 14;
            // 
            // btn_cancel
            // 
            this.btn_cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_cancel.Location = new System.Drawing.Point(336, 262);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 27;
            this.btn_cancel.Text = Resource.wdCancel;
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lb_result
            // 
            this.lb_result.AutoSize = true;
            this.lb_result.Font = new System.Drawing.Font(Resource.wdSongTi, 18f);
            this.lb_result.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_result.Location = new System.Drawing.Point(118, 241);
            this.lb_result.Name = "lb_result";
            this.lb_result.Size = new System.Drawing.Size(22, 24);
            this.lb_result.TabIndex = 25;
            this.lb_result.Text = " ";
            this.lb_result.Visible = false;
            // 
            // ColorTextBox
            // 
            this.ColorTextBox.BackColor = System.Drawing.Color.Black;
            this.ColorTextBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ColorTextBox.Location = new System.Drawing.Point(66, 58);
            this.ColorTextBox.Name = "ColorTextBox";
            this.ColorTextBox.ReadOnly = true;
            this.ColorTextBox.Size = new System.Drawing.Size(25, 21);
            this.ColorTextBox.TabIndex = 16;
            this.ColorTextBox.Click += new System.EventHandler(this.ColorTextBox_Click);
            // 
            // styleLabel1
            // 
            this.styleLabel1.AutoSize = true;
            this.styleLabel1.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 10.5f);
            this.styleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.styleLabel1.Location = new System.Drawing.Point(18, 241);
            this.styleLabel1.Name = "styleLabel1";
            this.styleLabel1.Size = new System.Drawing.Size(94, 24);
            this.styleLabel1.TabIndex = 24;
            this.styleLabel1.Text = "FontSet";
            this.styleLabel1.Visible = false;
            // 
            // gb_font
            // 
            this.gb_font.Controls.Add(this.ColorTextBox);
            this.gb_font.Controls.Add(this.ckb_bold);
            this.gb_font.Controls.Add(this.cbb_fontsize);
            this.gb_font.Controls.Add(this.cbb_font);
            this.gb_font.Controls.Add(this.lb_fontbold);
            this.gb_font.Controls.Add(this.lb_fontcolor);
            this.gb_font.Controls.Add(this.lb_fontsize);
            this.gb_font.Controls.Add(this.lb_font);
            this.gb_font.Location = new System.Drawing.Point(19, 136);
            this.gb_font.Name = "gb_font";
            this.gb_font.Size = new System.Drawing.Size(399, 99);
            this.gb_font.TabIndex = 22;
            this.gb_font.TabStop = false;
            this.gb_font.Text = Resource.wdFontAttr;
            this.gb_font.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 10.5f);
            // 
            // cbb_font
            // 
            this.cbb_font.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.cbb_font.FormattingEnabled = true;
            this.cbb_font.Location = new System.Drawing.Point(66, 26);
            this.cbb_font.Name = "cbb_font";
            this.cbb_font.Size = new System.Drawing.Size(121, 20);
            this.cbb_font.TabIndex = 13;
            // 
            // lb_fontbold
            // 
            this.lb_fontbold.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_fontbold.AutoSize = false;
            this.lb_fontbold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontbold.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_fontbold.Location = new System.Drawing.Point(217, 62);
            this.lb_fontbold.Name = "lb_fontbold";
            this.lb_fontbold.Size = new System.Drawing.Size(53, 12);
            this.lb_fontbold.TabIndex = 12;
            this.lb_fontbold.Text = Resource.wdIsBold;
            // 
            // lb_fontcolor
            // 
            this.lb_fontcolor.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_fontcolor.AutoSize = false;
            this.lb_fontcolor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontcolor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_fontcolor.Location = new System.Drawing.Point(4, 61);
            this.lb_fontcolor.Name = "lb_fontcolor";
            this.lb_fontcolor.Size = new System.Drawing.Size(61, 12);
            this.lb_fontcolor.TabIndex = 11;
            this.lb_fontcolor.Text = Resource.wdFontColor;
            // 
            // lb_fontsize
            // 
            this.lb_fontsize.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_fontsize.AutoSize = false;
            this.lb_fontsize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontsize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_fontsize.Location = new System.Drawing.Point(202, 30);
            this.lb_fontsize.Name = "lb_fontsize";
            this.lb_fontsize.Size = new System.Drawing.Size(67, 12);
            this.lb_fontsize.TabIndex = 10;
            this.lb_fontsize.Text = Resource.wdFontSize;
            // 
            // lb_font
            // 
            this.lb_font.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.lb_font.AutoSize = false;
            this.lb_font.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_font.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lb_font.Location = new System.Drawing.Point(4, 29);
            this.lb_font.Name = "lb_font";
            this.lb_font.Size = new System.Drawing.Size(61, 12);
            this.lb_font.TabIndex = 9;
            this.lb_font.Text = Resource.wdFont;
            // 
            // btn_confirm
            // 
            this.btn_confirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_confirm.Location = new System.Drawing.Point(245, 262);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(75, 23);
            this.btn_confirm.TabIndex = 26;
            this.btn_confirm.Text = Resource.wdConfirm;
            this.btn_confirm.UseVisualStyleBackColor = true;
            this.btn_confirm.Click += new System.EventHandler(this.btn_confirm_Click);
            // 
            // RSSDialog
            // 
            this.Font = new System.Drawing.Font(Resource.wdFontFaimlyC, 9f);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 321);
            this.MaximizeBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.Add(this.gb_base);
            this.Controls.Add(this.gb_preview);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.lb_result);
            this.Controls.Add(this.styleLabel1);
            this.Controls.Add(this.gb_font);
            this.Controls.Add(this.btn_confirm);
            this.Name = "RSSDialog";
            this.ShowIcon = true;
            this.Icon = Resource.newmicon;
            this.Text = Resource.wdRSS;
            this.gb_base.ResumeLayout(false);
            this.gb_base.PerformLayout();
            this.gb_preview.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gb_font.ResumeLayout(false);
            this.gb_font.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox gb_base;
        private System.Windows.Forms.ComboBox cbb_scroll;
        private System.Windows.Forms.Label lb_scrollspeed;
        private System.Windows.Forms.ComboBox cbb_scrollspeed;
        private System.Windows.Forms.Label lb_scroll;
        private System.Windows.Forms.ComboBox cbb_modle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbb_showcount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox txt_rssAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckb_bold;
        private System.Windows.Forms.GroupBox gb_preview;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.WebBrowser webBrowserResult;
        private System.Windows.Forms.ComboBox cbb_fontsize;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
        public System.Windows.Forms.Label lb_result;
        private System.Windows.Forms.TextBox ColorTextBox;
        private System.Windows.Forms.Label styleLabel1;
        private System.Windows.Forms.GroupBox gb_font;
        private System.Windows.Forms.ComboBox cbb_font;
        private System.Windows.Forms.Label lb_fontbold;
        private System.Windows.Forms.Label lb_fontcolor;
        private System.Windows.Forms.Label lb_fontsize;
        private System.Windows.Forms.Label lb_font;
        private System.Windows.Forms.Button btn_confirm;
    }
}
