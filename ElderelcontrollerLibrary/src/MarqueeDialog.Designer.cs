using System.Windows.Forms;

namespace Elderel.controllerLibrary
{
    partial class MarqueeDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gb_text = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.gb_Font = new System.Windows.Forms.GroupBox();
            this.ColorTextBox = new System.Windows.Forms.TextBox();
            this.ckb_bold = new System.Windows.Forms.CheckBox();
            this.cbb_fontsize = new System.Windows.Forms.ComboBox();
            this.cbb_font = new System.Windows.Forms.ComboBox();
            this.lb_fontbold = new System.Windows.Forms.Label();
            this.lb_fontcolor = new System.Windows.Forms.Label();
            this.lb_fontsize = new System.Windows.Forms.Label();
            this.lb_font = new System.Windows.Forms.Label();
            this.gb_preview = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_Marquee = new Label();
            this.styleLabel1 = new System.Windows.Forms.Label();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.gb_scroll = new System.Windows.Forms.GroupBox();
            this.cbb_scrollspeed = new System.Windows.Forms.ComboBox();
            this.cbb_scrolltype = new System.Windows.Forms.ComboBox();
            this.cbb_scroll = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_scrollspeed = new System.Windows.Forms.Label();
            this.lb_scrolltype = new System.Windows.Forms.Label();
            this.lb_scroll = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lb_result = new System.Windows.Forms.Label();
            this.fTimer = new System.Windows.Forms.Timer(this.components);
            this.gb_text.SuspendLayout();
            this.gb_Font.SuspendLayout();
            this.gb_preview.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gb_scroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_text
            // 
            this.gb_text.Controls.Add(this.textBox1);
            this.gb_text.Text = Elderel.ResourceLib.Resource.wdTextInput;
            this.gb_text.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.gb_text.Location = new System.Drawing.Point(12, 12);
            this.gb_text.Size = new System.Drawing.Size(376, 89);
            this.gb_text.TabIndex = 0;
            this.gb_text.Name = "gb_text";
            this.gb_text.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(9, 18);
            this.textBox1.Multiline = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(354, 65);
            this.textBox1.TabIndex = 0;
            this.textBox1.Name = "textBox1";
            this.textBox1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // gb_Font
            // 
            this.gb_Font.Controls.Add(this.ColorTextBox);
            this.gb_Font.Controls.Add(this.ckb_bold);
            this.gb_Font.Controls.Add(this.cbb_fontsize);
            this.gb_Font.Controls.Add(this.cbb_font);
            this.gb_Font.Controls.Add(this.lb_fontbold);
            this.gb_Font.Controls.Add(this.lb_fontcolor);
            this.gb_Font.Controls.Add(this.lb_fontsize);
            this.gb_Font.Controls.Add(this.lb_font);
            this.gb_Font.Text = Elderel.ResourceLib.Resource.wdFontAttr;
            this.gb_Font.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.gb_Font.Location = new System.Drawing.Point(12, 116);
            this.gb_Font.Size = new System.Drawing.Size(376, 110);
            this.gb_Font.TabIndex = 1;
            this.gb_Font.Name = "gb_Font";
            this.gb_Font.TabStop = false;
            // 
            // ColorTextBox
            // 
            this.ColorTextBox.BackColor = System.Drawing.Color.Black;
            this.ColorTextBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ColorTextBox.Location = new System.Drawing.Point(78, 67);
            this.ColorTextBox.Size = new System.Drawing.Size(25, 21);
            this.ColorTextBox.TabIndex = 8;
            this.ColorTextBox.Name = "ColorTextBox";
            this.ColorTextBox.ReadOnly = true;
            this.ColorTextBox.Click += new System.EventHandler(this.ColorTextBox_Click);
            // 
            // ckb_bold
            // 
            this.ckb_bold.Location = new System.Drawing.Point(262, 70);
            this.ckb_bold.Size = new System.Drawing.Size(15, 14);
            this.ckb_bold.TabIndex = 7;
            this.ckb_bold.Name = "ckb_bold";
            this.ckb_bold.UseVisualStyleBackColor = true;
            this.ckb_bold.CheckedChanged += new System.EventHandler(this.ckb_bold_CheckedChanged);
            // 
            // cbb_fontsize
            // 
            this.cbb_fontsize.FormattingEnabled = true;
            this.cbb_fontsize.Location = new System.Drawing.Point(262, 34);
            this.cbb_fontsize.Size = new System.Drawing.Size(86, 20);
            this.cbb_fontsize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbb_fontsize.TabIndex = 5;
            this.cbb_fontsize.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbb_fontsize.Name = "cbb_fontsize";
            // 
            // cbb_font
            // 
            this.cbb_font.FormattingEnabled = true;
            this.cbb_font.Location = new System.Drawing.Point(78, 33);
            this.cbb_font.Size = new System.Drawing.Size(111, 20);
            this.cbb_font.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbb_font.TabIndex = 4;
            this.cbb_font.Name = "cbb_font";
            // 
            // lb_fontbold
            // 
            this.lb_fontbold.Location = new System.Drawing.Point(192, 64);
            this.lb_fontbold.Size = new System.Drawing.Size(67, 25);
            this.lb_fontbold.TabIndex = 3;
            this.lb_fontbold.Text = Elderel.ResourceLib.Resource.wdIsBold;
            this.lb_fontbold.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_fontbold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontbold.AutoSize = false;
            this.lb_fontbold.Name = "lb_fontbold";
            // 
            // lb_fontcolor
            // 
            this.lb_fontcolor.Text = Elderel.ResourceLib.Resource.wdFontColor;
            this.lb_fontcolor.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_fontcolor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontcolor.AutoSize = false;
            this.lb_fontcolor.Location = new System.Drawing.Point(8, 64);
            this.lb_fontcolor.Size = new System.Drawing.Size(67, 25);
            this.lb_fontcolor.TabIndex = 2;
            this.lb_fontcolor.Name = "lb_fontcolor";
            // 
            // lb_fontsize
            // 
            this.lb_fontsize.Location = new System.Drawing.Point(192, 31);
            this.lb_fontsize.Size = new System.Drawing.Size(67, 25);
            this.lb_fontsize.TabIndex = 1;
            this.lb_fontsize.Text = Elderel.ResourceLib.Resource.wdFontSize;
            this.lb_fontsize.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_fontsize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_fontsize.AutoSize = false;
            this.lb_fontsize.Name = "lb_fontsize";
            // 
            // lb_font
            // 
            this.lb_font.Location = new System.Drawing.Point(8, 31);
            this.lb_font.Size = new System.Drawing.Size(67, 25);
            this.lb_font.TabIndex = 0;
            this.lb_font.Text = Elderel.ResourceLib.Resource.wdFont;
            this.lb_font.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_font.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_font.AutoSize = false;
            this.lb_font.Name = "lb_font";
            // 
            // gb_preview
            // 
            this.gb_preview.Controls.Add(this.panel1);
            this.gb_preview.Location = new System.Drawing.Point(390, 12);
            this.gb_preview.Size = new System.Drawing.Size(357, 327);
            this.gb_preview.TabIndex = 4;
            this.gb_preview.Text = Elderel.ResourceLib.Resource.wdPreview;
            this.gb_preview.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.gb_preview.Name = "gb_preview";
            this.gb_preview.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label_Marquee);
            this.panel1.Location = new System.Drawing.Point(6, 20);
            this.panel1.Size = new System.Drawing.Size(345, 301);
            this.panel1.TabIndex = 2;
            this.panel1.Name = "panel1";
            // 
            // label_Marquee
            // 
            this.label_Marquee.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label_Marquee.AutoSize = true;
            this.label_Marquee.Location = new System.Drawing.Point(246, 112);
            this.label_Marquee.Size = new System.Drawing.Size(0, 12);
            this.label_Marquee.TabIndex = 0;
            this.label_Marquee.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Marquee.BackColor = System.Drawing.Color.Transparent;
            this.label_Marquee.Name = "label_Marquee";
            // 
            // styleLabel1
            // 
            this.styleLabel1.Location = new System.Drawing.Point(18, 362);
            this.styleLabel1.Size = new System.Drawing.Size(57, 12);
            this.styleLabel1.TabIndex = 0;
            this.styleLabel1.Visible = false;
            this.styleLabel1.Text = "Marquee";
            this.styleLabel1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.styleLabel1.Name = "styleLabel1";
            // 
            // btn_confirm
            // 
            this.btn_confirm.Location = new System.Drawing.Point(489, 361);
            this.btn_confirm.Size = new System.Drawing.Size(75, 23);
            this.btn_confirm.TabIndex = 5;
            this.btn_confirm.Text = Elderel.ResourceLib.Resource.wdConfirm;
            this.btn_confirm.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.UseVisualStyleBackColor = true;
            this.btn_confirm.Click += new System.EventHandler(this.btn_confirm_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(593, 361);
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 6;
            this.btn_cancel.Text = Elderel.ResourceLib.Resource.wdCancel;
            this.btn_cancel.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // gb_scroll
            // 
            this.gb_scroll.Controls.Add(this.cbb_scrollspeed);
            this.gb_scroll.Controls.Add(this.cbb_scrolltype);
            this.gb_scroll.Controls.Add(this.cbb_scroll);
            this.gb_scroll.Controls.Add(this.label4);
            this.gb_scroll.Controls.Add(this.lb_scrollspeed);
            this.gb_scroll.Controls.Add(this.lb_scrolltype);
            this.gb_scroll.Controls.Add(this.lb_scroll);
            this.gb_scroll.Text = Elderel.ResourceLib.Resource.wdScrollSetting;
            this.gb_scroll.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.gb_scroll.Location = new System.Drawing.Point(12, 241);
            this.gb_scroll.Size = new System.Drawing.Size(376, 98);
            this.gb_scroll.TabIndex = 2;
            this.gb_scroll.Name = "gb_scroll";
            this.gb_scroll.TabStop = false;
            // 
            // cbb_scrollspeed
            // 
            this.cbb_scrollspeed.FormattingEnabled = true;
            this.cbb_scrollspeed.Location = new System.Drawing.Point(66, 61);
            this.cbb_scrollspeed.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbb_scrollspeed.Size = new System.Drawing.Size(90, 20);
            this.cbb_scrollspeed.TabIndex = 6;
            this.cbb_scrollspeed.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbb_scrollspeed.Name = "cbb_scrollspeed";
            // 
            // cbb_scrolltype
            // 
            this.cbb_scrolltype.FormattingEnabled = true;
            this.cbb_scrolltype.Location = new System.Drawing.Point(238, 31);
            this.cbb_scrolltype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbb_scrolltype.Size = new System.Drawing.Size(130, 20);
            this.cbb_scrolltype.TabIndex = 5;
            this.cbb_scrolltype.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbb_scrolltype.Name = "cbb_scrolltype";
            // 
            // cbb_scroll
            // 
            this.cbb_scroll.FormattingEnabled = true;
            this.cbb_scroll.Location = new System.Drawing.Point(66, 30);
            this.cbb_scroll.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbb_scroll.Size = new System.Drawing.Size(90, 20);
            this.cbb_scroll.TabIndex = 4;
            this.cbb_scroll.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.cbb_scroll.Name = "cbb_scroll";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(157, 68);
            this.label4.Size = new System.Drawing.Size(173, 25);
            this.label4.TabIndex = 3;
            this.label4.Text = Elderel.ResourceLib.Resource.wdLargerNumFaster;
            this.label4.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label4.Name = "label4";
            // 
            // lb_scrollspeed
            // 
            this.lb_scrollspeed.Text = Elderel.ResourceLib.Resource.wdScrollSpeed;
            this.lb_scrollspeed.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_scrollspeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_scrollspeed.AutoSize = false;
            this.lb_scrollspeed.Location = new System.Drawing.Point(6, 59);
            this.lb_scrollspeed.Size = new System.Drawing.Size(59, 25);
            this.lb_scrollspeed.TabIndex = 2;
            this.lb_scrollspeed.Name = "lb_scrollspeed";
            // 
            // lb_scrolltype
            // 
            this.lb_scrolltype.Location = new System.Drawing.Point(159, 29);
            this.lb_scrolltype.Size = new System.Drawing.Size(77, 25);
            this.lb_scrolltype.TabIndex = 1;
            this.lb_scrolltype.Text = Elderel.ResourceLib.Resource.wdScrollType;
            this.lb_scrolltype.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_scrolltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_scrolltype.AutoSize = false;
            this.lb_scrolltype.Name = "lb_scrolltype";
            // 
            // lb_scroll
            // 
            this.lb_scroll.Location = new System.Drawing.Point(6, 27);
            this.lb_scroll.Size = new System.Drawing.Size(59, 25);
            this.lb_scroll.TabIndex = 0;
            this.lb_scroll.Text = Elderel.ResourceLib.Resource.wdScrollDirection;
            this.lb_scroll.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.lb_scroll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_scroll.AutoSize = false;
            this.lb_scroll.Name = "lb_scroll";
            // 
            // lb_result
            // 
            this.lb_result.Location = new System.Drawing.Point(77, 342);
            this.lb_result.Size = new System.Drawing.Size(11, 12);
            this.lb_result.TabIndex = 7;
            this.lb_result.Visible = false;
            this.lb_result.Name = "lb_result";
            this.lb_result.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            // 
            // fTimer
            // 
            this.fTimer.Tick += new System.EventHandler(this.fTimer_Tick);
            // 
            // MarqueeDialog
            // 
            this.ClientSize = new System.Drawing.Size(754, 402);
            this.MaximizeBox = false;
            this.Text = Elderel.ResourceLib.Resource.wdMarquee;
            this.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_result);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.styleLabel1);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.gb_preview);
            this.Controls.Add(this.gb_scroll);
            this.Controls.Add(this.gb_Font);
            this.Controls.Add(this.gb_text);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "MarqueeDialog";
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.gb_text.ResumeLayout(false);
            this.gb_text.PerformLayout();
            this.gb_Font.ResumeLayout(false);
            this.gb_Font.PerformLayout();
            this.gb_preview.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gb_scroll.ResumeLayout(false);
            this.gb_scroll.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox gb_text;
        private TextBox textBox1;
        private GroupBox gb_Font;
        private GroupBox gb_preview;
        private Button btn_confirm;
        private Button btn_cancel;
        private GroupBox gb_scroll;
        private Label lb_font;
        private Label lb_fontbold;
        private Label lb_fontcolor;
        private Label lb_fontsize;
        private ComboBox cbb_fontsize, cbb_font;
        private CheckBox ckb_bold;
        private ComboBox cbb_scrollspeed, cbb_scrolltype, cbb_scroll;
        private Label label4, lb_scrollspeed, lb_scrolltype, lb_scroll;
        private Label styleLabel1;
        public Label lb_result;
        private TextBox ColorTextBox;
        private ColorDialog colorDialog1;
        private Panel panel1;
        private Label label_Marquee;
        private int _ZIndex = 0;
        private string fmarqueeDirection = " direction=left ";
        private string fmarqueeScrollAmount = " scrollAmount=1 ";
        private string fmarqueeBehavior = " behavior=scroll ";
        private int fDirection = 1;
        private int fScrollStyle = 1;
        private int fSpeed = 30;
        private bool fAhead = true;
        private Timer fTimer;
        private string _MarqueeID = null;

        private bool fIsModify = false;
        private string[] fReturnOfModify = null;
        #region 
        mshtml.IHTMLDocument2 doc;
        private string b;

        public string ViewHtml
        {
            get { return b; }
            set { b = value; }
        }

        public string[] ReturnOfModify
        {
            get
            {
                return fReturnOfModify;
            }
        }
        #endregion
    }
}
