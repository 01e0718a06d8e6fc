/*
 * Lets the user choose a font family, size, bold weight, colour and one of five time layouts, and
 * previews the choice live. Styles 1–2 preview as two WinForms labels with fixed sample text,
 * while styles 3–5 hide the labels and draw an HTML tile with the current date into an embedded
 * browser. styleLabel1's font and fore colour hold the current choice: every handler reads family,
 * size or weight back from it, and ShowTime turns it into CSS through changeStyle, which packs
 * four '$'-separated parts that ShowTime splits again. ColorTextBox.BackColor keeps the picked
 * colour. The constructor fills each list before hooking its handler and points the browser at its
 * page last.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Elderel.Core.Command;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// A modal dialog: btnOK sets DialogResult to OK, btnCancle carries Cancel, and AcceptButton
    /// and CancelButton map Enter and Esc to those two buttons.
    /// </summary>
    public class TimeDialog : Form
    {
        #region form init
        public TimeDialog()
        {
            InitializeComponent();
            // InitFont runs before the style list is filled, so setTimeFont sees an empty style
            // text and takes its default branch, setting both labels.
            InitFont();
            // Each Setup method fills its list and selects the default entry before it attaches
            // the handler, so none of these steps runs a preview handler.
            SetupFontComboBox();
            SetupFontSizeComboBox();
            SetupStyleComboBox();
            SetupEvents();
            // This comes last; the preview handlers call ShowTime, which writes into this
            // browser's document.
            SetupBrowser();
        }
        /// <summary>
        /// 事件绑定
        /// </summary>
        private void SetupEvents()
        {
            webShow.GotFocus += new EventHandler(webShow_GotFocus);
        }
        /// <summary>
        /// webShow获得焦点时把焦点交给页面正文
        /// </summary>
        private void webShow_GotFocus(object sender, EventArgs e)
        {
            // Before the page has loaded, Document or Body is null and focus stays on the control
            // itself.
            if (webShow.Document != null && webShow.Document.Body != null)
                webShow.Document.Body.Focus();
        }
        /// <summary>
        /// 通过Url挂载本地HTML
        /// </summary>
        private void SetupBrowser()
        {
            // Application.StartupPath is the folder of the running executable, so the page sits at
            // <startup>\Project\Temp\Html\Time.htm.
            string htmlDir = System.IO.Path.Combine(Application.StartupPath, "Project\\Temp\\Html");
            // The folder is created if absent. Time.htm itself is not written here.
            Tools.Instance().CheckAndCreateDir(htmlDir);
            string TimeHtml = System.IO.Path.Combine(htmlDir, "Time.htm");
            // Navigation runs after this returns, so the page is not necessarily loaded when the
            // constructor ends.
            webShow.Url = new Uri(TimeHtml);
        }
        /// <summary>
        /// 设置表单字体
        /// </summary>
        private void InitFont()
        {
            Font font = null;
            // Times New Roman 24 matches what the default entries of both font lists stand for.
            font = new Font("Times New Roman", 24);
            setTimeFont(font);
        }
        #endregion
        #region  窗体事件
        /// <summary>
        /// 绑定选择字号下拉列表
        /// </summary>
        private void SetupFontSizeComboBox()
        {
            float size = 10;
            // This adds 15 sizes from 12pt to 40pt in steps of 2. Index 0 is the default entry,
            // which stands for 24.
            for (int _index = 1; _index <= 15; _index++)
            {
                size += 2;
                fontSizeComboBox.Items.Add(size.ToString() + "pt");
            }
            // Inserting the default at index 0 shifts the sizes to indexes 1–15, so index 1 is
            // 12pt and index 15 is 40pt.
            fontSizeComboBox.Items.Insert(0, Elderel.ResourceLib.Resource.wdDefault);
            fontSizeComboBox.SelectedIndex = 0;
            // From here on, any change of SelectedIndex runs fontSizeComboBox_TextChanged,
            // including the resets to index 0 in BindInfo.
            fontSizeComboBox.SelectedIndexChanged += new EventHandler(fontSizeComboBox_TextChanged);
        }
        /// <summary>
        /// 绑定选择字体列表
        /// </summary>
        private void SetupFontComboBox()
        {
            AutoCompleteStringCollection strcollection = new AutoCompleteStringCollection();
            // FontFamily.Families lists the installed families, and each name goes both to the
            // drop-down and to the autocomplete source.
            foreach (FontFamily _fmy in FontFamily.Families)
            {
                fontComboBox.Items.Add(_fmy.Name);
                strcollection.Add(_fmy.Name);
            }
            fontComboBox.Items.Insert(0, Elderel.ResourceLib.Resource.wdDefault);
            // SelectedIndex is set before the handler is attached, so building the form does not
            // fire the handler or call ShowTime before the browser is set up.
            fontComboBox.SelectedIndex = 0;
            fontComboBox.SelectedIndexChanged += new EventHandler(fontComboBox_TextChanged);
            // Suggest with a custom source shows matching family names in a list as the user
            // types.
            fontComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            fontComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            fontComboBox.AutoCompleteCustomSource = strcollection;
        }
        /// <summary>
        /// 绑定选择样式列表
        /// </summary>
        private void SetupStyleComboBox()
        {
            // The texts "1" to "5" are the keys that the switch statements in
            // styleComboBox_TextChanged, BindInfo and setTimeFont compare against, so renaming an
            // entry changes which branch runs.
            styleComboBox.Items.Add("1");
            styleComboBox.Items.Add("2");
            styleComboBox.Items.Add("3");
            styleComboBox.Items.Add("4");
            styleComboBox.Items.Add("5");
            // Index 0 selects style 1 without running the handler, so the labels keep their
            // designer text and the browser stays hidden until the user picks a style.
            styleComboBox.SelectedIndex = 0;
            styleComboBox.SelectedIndexChanged += new EventHandler(styleComboBox_TextChanged);
        }
        /// <summary>
        /// These start values match style 3 at the small size.
        /// </summary>
        private string imgSrc = "blueBG";
        private string wStr = "125";
        private string hStr = "140";
        /// <summary>
        /// Holds the last result of changeStyle. ShowTime overwrites it before each use.
        /// </summary>
        private string styleStr = string.Empty;
        #region 控件
        /// <summary>
        /// 字号下拉列表事件
        /// </summary>
        private void fontSizeComboBox_TextChanged(object sender, EventArgs e)
        {
            Font _font = null;
            if (fontSizeComboBox.SelectedIndex != 0)
            {
                // Boldness is read from styleLabel1's current font, so a size change keeps the
                // weight that borderCheckBox last set.
                if (styleLabel1.Font.Bold)
                {
                    // The "pt" suffix added at setup is stripped so the number parses, e.g. "16pt"
                    // becomes 16.
                    _font = new Font(styleLabel1.Font.FontFamily, float.Parse(fontSizeComboBox.Text.Replace("pt", "")), FontStyle.Bold);
                }
                else
                {
                    _font = new Font(styleLabel1.Font.FontFamily, float.Parse(fontSizeComboBox.Text.Replace("pt", "")));
                }
            }
            else
            {
                // The default entry keeps the family at size 24 with regular style.
                _font = new Font(styleLabel1.Font.FontFamily, 24);
            }
            // setTimeFont decides which labels take the new font, then ShowTime rebuilds the
            // browser tile from styleLabel1.
            setTimeFont(_font);
            ShowTime();
        }
        /// <summary>
        /// 字体下拉列表事件
        /// </summary>
        private void fontComboBox_TextChanged(object sender, EventArgs e)
        {
            // Any exception while building or applying the font is dropped here, and the labels
            // keep their previous font. For example, GDI+ throws for a family that has no face in
            // the requested style.
            try
            {
                Font _font = null;
                if (fontComboBox.SelectedIndex != 0)
                {
                    if (styleLabel1.Font.Bold)
                    {
                        _font = new Font(fontComboBox.Text, styleLabel1.Font.Size, FontStyle.Bold);
                    }
                    else
                    {
                        // Only the family changes. The size carries over from styleLabel1.
                        _font = new Font(fontComboBox.Text, styleLabel1.Font.Size);
                    }
                }
                else
                {
                    // The default entry maps to Times New Roman, matching InitFont and the style
                    // handler.
                    _font = new Font("Times New Roman", styleLabel1.Font.Size);
                }
                setTimeFont(_font);
                ShowTime();
            }
            catch { }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        private void ColorTextBox_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // The swatch's BackColor keeps the chosen colour, and styleComboBox_TextChanged
                // reads it back when the style changes.
                ColorTextBox.BackColor = colorDialog1.Color;

                // Both labels change at once. For styles 3–5, ShowTime puts styleLabel1.ForeColor
                // into the tile CSS.
                styleLabel1.ForeColor = colorDialog1.Color;
                styleLabel2.ForeColor = colorDialog1.Color;
                ShowTime();
            }
        }
        /// <summary>
        /// 字体加粗
        /// </summary>
        private void borderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Font _font = null;
            if (borderCheckBox.Checked)
            {
                // Family and size come from styleLabel1, so the font and size chosen last are kept
                // and only the weight flips.
                _font = new Font(styleLabel1.Font.FontFamily, styleLabel1.Font.Size, FontStyle.Bold);
            }
            else
            {
                _font = new Font(styleLabel1.Font.FontFamily, styleLabel1.Font.Size);
            }
            setTimeFont(_font);
            ShowTime();
        }
        /// <summary>
        /// 样式选择
        /// </summary>
        private void styleComboBox_TextChanged(object sender, EventArgs e)
        {
            // Arial is only an initial value, because both branches below replace it.
            string sFontName = "Arial";
            // The colour is read before BindInfo runs. BindInfo then resets it to white for styles
            // 3–5 and black for styles 1–2.
            System.Drawing.Color color = ColorTextBox.BackColor;
            float faSize = 9;
            FontStyle fStyle = FontStyle.Regular;
            if (fontComboBox.SelectedIndex != 0)
            {
                sFontName = fontComboBox.Text;
            }
            else
            {
                sFontName = "Times New Roman";
            }
            if (fontSizeComboBox.SelectedIndex != 0)
            {
                faSize = float.Parse(fontSizeComboBox.Text.Replace("pt", ""));
            }
            else
            {
                faSize = 24;
            }
            if (borderCheckBox.Checked)
            {
                fStyle = FontStyle.Bold;
            }
            // The font is rebuilt from the controls rather than from styleLabel1, because style 2
            // gives styleLabel2 a fixed Arial 9.
            Font font = new Font(sFontName, faSize, fStyle);
            setTimeFont(font);
            // These lines restore the colour read above. BindInfo in the switch then overrides
            // styleLabel1's colour for every style.
            styleLabel1.ForeColor = color;
            styleLabel2.ForeColor = color;
            // Each case first lets BindInfo switch the visible preview and colours, then fills
            // what that style shows: label text for styles 1–2, or the tile image for 3–5.
            switch (styleComboBox.Text)
            {
                case "1":
                    BindInfo(false, styleComboBox.Text);
                    // The label texts are fixed samples, not the current time. Only the browser
                    // tile uses DateTime.Now.
                    styleLabel1.Text = "2008. 06. 01";
                    styleLabel2.Text = Elderel.ResourceLib.Resource.wdSunday + " 12:00";
                    break;
                case "2":
                    BindInfo(false, styleComboBox.Text);
                    styleLabel1.Text = "12:00";
                    styleLabel2.Text = "2008.06.01 " + Elderel.ResourceLib.Resource.wdSunday;
                    break;
                case "3":
                    // BindInfo's own ShowTime for style 3 runs with the previous imgSrc, and the
                    // ShowTime below redraws with blueBG.
                    BindInfo(true, styleComboBox.Text);
                    // imgSrc must be set before this ShowTime, which builds the tile image path
                    // from it.
                    imgSrc = "blueBG";
                    ShowTime();
                    break;
                case "4":
                    BindInfo(true, styleComboBox.Text);
                    imgSrc = "grayBG";
                    ShowTime();
                    break;
                case "5":
                    BindInfo(true, styleComboBox.Text);
                    imgSrc = "orangeBG";
                    ShowTime();
                    break;
            }
        }
        /// <summary>
        /// 绑定样式选择下拉列表触发事件
        /// </summary>
        private void BindInfo(bool isShow, string type)
        {
            // Styles 1–2 show the two text labels. Styles 3–5 show the browser tile and the size
            // buttons instead. panelpic is always hidden.
            styleLabel2.Visible = styleLabel1.Visible = !isShow;
            panelStyle.Visible = rbSmall.Visible = rbMedium.Visible = rbLarge.Visible = isShow;
            webShow.Visible = isShow;
            panelpic.Visible = false;
            // On every call the browser is reset to 160x160 at x=140, whatever size button is
            // checked. Only the size button handlers set other widths.
            webShow.Left = 140;
            webShow.Width = 160;
            webShow.Height = 160;
            // type is the style text. "1", "2" and any other value take the default branch.
            switch (type)
            {
                case "3":
                    panelpic.Left = 140;
                    panelpic.Width = 125;
                    panelpic.Height = 140;
                    // If the selection changes, this fires fontSizeComboBox_TextChanged, which
                    // resets the font to 24 and refreshes the preview.
                    fontSizeComboBox.SelectedIndex = 0;
                    // ColorTextBox and styleLabel1 turn white. styleLabel2 is hidden for these
                    // styles and keeps its colour.
                    ColorTextBox.BackColor = System.Drawing.Color.White;
                    styleLabel1.ForeColor = System.Drawing.Color.White;
                    // Only style 3 redraws here. Styles 4 and 5 rely on the ShowTime their caller
                    // runs after setting imgSrc.
                    ShowTime();
                    break;
                case "4":
                    panelpic.Left = 140;
                    panelpic.Width = 125;
                    panelpic.Height = 140;
                    fontSizeComboBox.SelectedIndex = 0;
                    ColorTextBox.BackColor = System.Drawing.Color.White;
                    styleLabel1.ForeColor = System.Drawing.Color.White;
                    break;
                case "5":
                    panelpic.Left = 140;
                    panelpic.Width = 125;
                    panelpic.Height = 140;
                    fontSizeComboBox.SelectedIndex = 0;
                    ColorTextBox.BackColor = System.Drawing.Color.White;
                    styleLabel1.ForeColor = System.Drawing.Color.White;
                    break;
                default:
                    // Styles 1–2 return the swatch and both labels to black.
                    ColorTextBox.BackColor = System.Drawing.Color.Black;
                    styleLabel1.ForeColor = System.Drawing.Color.Black;
                    styleLabel2.ForeColor = System.Drawing.Color.Black;
                    break;
            }
        }
        #endregion
        #region 显示时间
        /// <summary>
        /// 组装预览区域时间字符串
        /// </summary>
        private string changeStyle()
        {
            // WebColorConverter turns the label colour into an HTML colour string for the inline
            // CSS.
            System.Drawing.ColorConverter color = new System.Web.UI.WebControls.WebColorConverter();
            // From styleLabel1 only the bold flag, family name and colour reach the HTML. The font
            // size from fontSizeComboBox does not, because the tile sizes come from the size
            // buttons.
            string ztStr = styleLabel1.Font.Bold ? "bold" : "";
            // If no size button is checked, the previous sizes are kept. rbSmall starts checked,
            // so the first call gets 18/70 and 125x140, giving "width:125px;height:140px;".
            if (rbSmall.Checked)
            {
                // Each size sets four values: text size, day-number size, tile width and tile
                // height. For example, medium gives 22, 110, 180 and 200.
                allfontSize = "18";
                datefontSize = "70";
                wStr = "125";
                hStr = "140";
            }
            else if (rbMedium.Checked)
            {
                allfontSize = "22";
                datefontSize = "110";
                wStr = "180";
                hStr = "200";
            }
            else if (rbLarge.Checked)
            {
                allfontSize = "36";
                datefontSize = "140";
                wStr = "230";
                hStr = "280";
            }
            // The image path is relative to Time.htm in Project\Temp\Html, so
            // "../../../images/blueBG.png" resolves to images\blueBG.png under the startup folder.
            string str = @"../../../images/{0}.png$width:{1}px;height:{2}px;$font-size: {3}px; color: {4}; font-family: {5}; font-weight:{6};$font-size:{7};";
            // For style 4 at large size with regular weight this yields
            // "../../../images/grayBG.png", "width:230px;height:280px;", "font-size: 36px; color:
            // ...; font-family: ...; font-weight:;" and "font-size:140;".
            return string.Format(str, imgSrc, wStr, hStr, allfontSize, color.ConvertToString(styleLabel1.ForeColor), styleLabel1.Font.Name.ToString(), ztStr, datefontSize);
        }
        /// <summary>
        /// These hold the tile's text size and day-number size. changeStyle writes them and formats
        /// them in the same call.
        /// </summary>
        string allfontSize;
        string datefontSize;
        /// <summary>
        /// 显示当前时间到预览区域
        /// </summary>
        private void ShowTime()
        {
            StringBuilder sb = new StringBuilder();
            // changeStyle also updates wStr, hStr and the two size fields before the splits below
            // read its result.
            styleStr = changeStyle();
            // This pads single digits to two, so June gives "06". The year follows with &nbsp;
            // between year and month.
            string month = DateTime.Now.Month.ToString().Length < 2 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
            string day = DateTime.Now.Day.ToString().Length < 2 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
            // GetDayName gives the full name in the current culture, e.g. "Sunday" under en-US.
            // The shortening below checks CurrentUICulture instead.
            string dayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DateTime.Now.DayOfWeek);
            // Only for en-US, the full day name is cut to three letters, so "Sunday" becomes
            // "Sun".
            if (System.Globalization.CultureInfo.CurrentUICulture.Name == "en-US")
            {
                dayOfWeek = dayOfWeek.Substring(0, 3);
            }
            // styleStr holds four '$'-separated parts in the order changeStyle writes them: [0]
            // image path, [1] width/height CSS, [2] font CSS, [3] date font size. Reordering the
            // format string breaks every index here.
            sb.Append(@"<div id=""datepic_div"" style=""position: absolute;top:0px; left:0px;" + styleStr.Split('$')[1] + " \">");
            // The image gets the same width and height as its container, so the tile picture fills
            // the box.
            sb.Append("<img src=" + styleStr.Split('$')[0] + "  style=\" position: absolute;" + styleStr.Split('$')[1] + " \" />");
            // The text layer lies over the image in the same box and carries the font CSS from
            // part [2].
            sb.Append("<div  style=\"position: absolute;  list-style-type:none; " + styleStr.Split('$')[1] + styleStr.Split('$')[2] + " \">");
            // Three lines are written top to bottom: the day name, the two-digit day in Arial
            // Black at the size from part [3], then the year and month.
            sb.Append(@"<li style=""margin:25,0,0,-10;width:95%;text-align:center; "">" + dayOfWeek
                + @"</li><li style=""font-family:Arial Black;  margin:-20,0,0,0;text-align:left; " + styleStr.Split('$')[3] + @""">" + day
                + @"</li><li style=""text-align:center;margin:-15,0,0,0; "">" + DateTime.Now.Year.ToString() + "&nbsp;" + month + "</li></div>");
            sb.Append("</div>");
            // The preview is written only once the page from SetupBrowser is loaded; without a
            // browser engine (Mono) there is no document and the preview stays empty.
            if (webShow.Document != null && webShow.Document.Body != null)
                webShow.Document.Body.InnerHtml = sb.ToString();
        }
        #endregion
        /// <summary>
        /// 根据选择的样式重置时间字体
        /// </summary>
        private void setTimeFont(Font font)
        {
            // Only style 2 differs. Style 1 and any other text, including the empty text before
            // the list is filled, put the same font on both labels.
            switch (styleComboBox.Text)
            {
                case "1":
                    styleLabel1.Font = font;
                    styleLabel2.Font = font;
                    break;
                case "2":
                    styleLabel1.Font = font;
                    // Style 2 keeps its second line at Arial 9 whatever font is chosen.
                    styleLabel2.Font = new Font("Arial", 9);
                    break;
                default:
                    styleLabel1.Font = font;
                    styleLabel2.Font = font;
                    break;
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog with OK. Cancel closes through btnCancle,
            // whose DialogResult is Cancel.
            this.DialogResult = DialogResult.OK;
        }
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // A form shown with Show rather than ShowDialog is not closed by its DialogResult, so
            // in that case this Close is what ends it.
            this.Close();
        }
        /// <summary>
        /// CheckedChanged also fires on the button being unchecked.
        /// </summary>
        private void rbSmall_CheckedChanged(object sender, EventArgs e)
        {
            // When the check moves, both the button losing it and the one gaining it run their
            // handlers. ShowTime reads the Checked states, so the tile follows the checked button,
            // while webShow.Width is left by whichever handler runs last.
            webShow.Width = 154;
            ShowTime();
        }
        private void rbMedium_CheckedChanged(object sender, EventArgs e)
        {
            // Medium and large give the browser 205 and 260 pixels, against tile widths of 180 and
            // 230 in changeStyle.
            webShow.Width = 205;
            ShowTime();
        }
        private void rbLarge_CheckedChanged(object sender, EventArgs e)
        {
            webShow.Width = 260;
            ShowTime();
        }
        #endregion

        #region Windows 窗体设计器生成的代码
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
            // components holds designer-created components. The child controls are disposed by
            // base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fontSizeComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fontComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelStyle = new System.Windows.Forms.Panel();
            this.rbSmall = new System.Windows.Forms.RadioButton();
            this.rbMedium = new System.Windows.Forms.RadioButton();
            this.rbLarge = new System.Windows.Forms.RadioButton();
            this.styleComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.borderCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ColorTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.webShow = new System.Windows.Forms.WebBrowser();
            this.panelpic = new System.Windows.Forms.Panel();
            this.styleLabel2 = new System.Windows.Forms.Label();
            this.styleLabel1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancle = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelStyle.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fontSizeComboBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.fontComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 10.5F);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(417, 64);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Elderel.ResourceLib.Resource.wdFontAttr;
            // 
            // fontSizeComboBox
            // 
            this.fontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontSizeComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.fontSizeComboBox.FormattingEnabled = true;
            this.fontSizeComboBox.Location = new System.Drawing.Point(300, 27);
            this.fontSizeComboBox.Name = "fontSizeComboBox";
            this.fontSizeComboBox.Size = new System.Drawing.Size(90, 20);
            this.fontSizeComboBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = false;
            this.label2.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label2.Location = new System.Drawing.Point(221, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 25);
            this.label2.TabIndex = 2;
            this.label2.Text = Elderel.ResourceLib.Resource.wdFontSize;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fontComboBox
            // 
            this.fontComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Location = new System.Drawing.Point(87, 27);
            this.fontComboBox.Name = "fontComboBox";
            this.fontComboBox.Size = new System.Drawing.Size(120, 20);
            this.fontComboBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = false;
            this.label1.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label1.Location = new System.Drawing.Point(8, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = Elderel.ResourceLib.Resource.wdFont;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panelStyle);
            this.groupBox2.Controls.Add(this.styleComboBox);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.borderCheckBox);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.ColorTextBox);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(12, 82);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(417, 84);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // panelStyle
            // 
            this.panelStyle.Controls.Add(this.rbSmall);
            this.panelStyle.Controls.Add(this.rbMedium);
            this.panelStyle.Controls.Add(this.rbLarge);
            this.panelStyle.Location = new System.Drawing.Point(227, 53);
            this.panelStyle.Name = "panelStyle";
            this.panelStyle.Size = new System.Drawing.Size(186, 25);
            this.panelStyle.TabIndex = 6;
            this.panelStyle.Visible = false;
            // 
            // rbSmall
            // 
            this.rbSmall.Checked = true;
            this.rbSmall.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.rbSmall.Location = new System.Drawing.Point(1, 2);
            this.rbSmall.Name = "rbSmall";
            this.rbSmall.Size = new System.Drawing.Size(55, 20);
            this.rbSmall.TabIndex = 7;
            this.rbSmall.TabStop = true;
            this.rbSmall.Text = Elderel.ResourceLib.Resource.wdSmall;
            this.rbSmall.UseVisualStyleBackColor = true;
            this.rbSmall.Visible = false;
            this.rbSmall.CheckedChanged += new System.EventHandler(this.rbSmall_CheckedChanged);
            // 
            // rbMedium
            // 
            this.rbMedium.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.rbMedium.Location = new System.Drawing.Point(60, 2);
            this.rbMedium.Name = "rbMedium";
            this.rbMedium.Size = new System.Drawing.Size(70, 20);
            this.rbMedium.TabIndex = 8;
            this.rbMedium.TabStop = true;
            this.rbMedium.Text = Elderel.ResourceLib.Resource.wdMedium;
            this.rbMedium.UseVisualStyleBackColor = true;
            this.rbMedium.CheckedChanged += new System.EventHandler(this.rbMedium_CheckedChanged);
            // 
            // rbLarge
            // 
            this.rbLarge.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.rbLarge.Location = new System.Drawing.Point(133, 2);
            this.rbLarge.Name = "rbLarge";
            this.rbLarge.Size = new System.Drawing.Size(55, 20);
            this.rbLarge.TabIndex = 9;
            this.rbLarge.TabStop = true;
            this.rbLarge.Text = Elderel.ResourceLib.Resource.wdLarge;
            this.rbLarge.UseVisualStyleBackColor = true;
            this.rbLarge.CheckedChanged += new System.EventHandler(this.rbLarge_CheckedChanged);
            // 
            // styleComboBox
            // 
            this.styleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleComboBox.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.styleComboBox.FormattingEnabled = true;
            this.styleComboBox.Location = new System.Drawing.Point(300, 27);
            this.styleComboBox.Name = "styleComboBox";
            this.styleComboBox.Size = new System.Drawing.Size(90, 20);
            this.styleComboBox.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = false;
            this.label5.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label5.Location = new System.Drawing.Point(241, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 25);
            this.label5.TabIndex = 4;
            this.label5.Text = Elderel.ResourceLib.Resource.wdStyle;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // borderCheckBox
            // 
            this.borderCheckBox.Location = new System.Drawing.Point(188, 30);
            this.borderCheckBox.Name = "borderCheckBox";
            this.borderCheckBox.Size = new System.Drawing.Size(15, 14);
            this.borderCheckBox.TabIndex = 3;
            this.borderCheckBox.UseVisualStyleBackColor = true;
            this.borderCheckBox.CheckedChanged += new System.EventHandler(this.borderCheckBox_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = false;
            this.label4.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label4.Location = new System.Drawing.Point(129, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 25);
            this.label4.TabIndex = 2;
            this.label4.Text = Elderel.ResourceLib.Resource.wdIsBold;
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ColorTextBox
            // 
            this.ColorTextBox.BackColor = System.Drawing.Color.Black;
            this.ColorTextBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ColorTextBox.Location = new System.Drawing.Point(87, 27);
            this.ColorTextBox.Name = "ColorTextBox";
            this.ColorTextBox.Size = new System.Drawing.Size(21, 21);
            this.ColorTextBox.TabIndex = 1;
            this.ColorTextBox.Click += new System.EventHandler(this.ColorTextBox_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = false;
            this.label3.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.label3.Location = new System.Drawing.Point(8, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 25);
            this.label3.TabIndex = 0;
            this.label3.Text = Elderel.ResourceLib.Resource.wdFontColor;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.webShow);
            this.groupBox3.Controls.Add(this.panelpic);
            this.groupBox3.Controls.Add(this.styleLabel2);
            this.groupBox3.Controls.Add(this.styleLabel1);
            this.groupBox3.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.groupBox3.Location = new System.Drawing.Point(12, 172);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(416, 165);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = Elderel.ResourceLib.Resource.wdStylePreview;
            // 
            // webShow
            // 
            this.webShow.Location = new System.Drawing.Point(5, 20);
            this.webShow.MinimumSize = new System.Drawing.Size(20, 20);
            this.webShow.Name = "webShow";
            this.webShow.Size = new System.Drawing.Size(154, 123);
            this.webShow.TabIndex = 3;
            this.webShow.Visible = false;
            this.webShow.WebBrowserShortcutsEnabled = false;
            // 
            // panelpic
            // 
            this.panelpic.BackColor = System.Drawing.Color.Transparent;
            this.panelpic.Location = new System.Drawing.Point(283, 20);
            this.panelpic.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panelpic.Name = "panelpic";
            this.panelpic.Size = new System.Drawing.Size(130, 123);
            this.panelpic.TabIndex = 2;
            this.panelpic.Visible = false;
            // 
            // styleLabel2
            // 
            this.styleLabel2.Location = new System.Drawing.Point(23, 20);
            this.styleLabel2.Name = "styleLabel2";
            this.styleLabel2.Size = new System.Drawing.Size(367, 110);
            this.styleLabel2.TabIndex = 1;
            this.styleLabel2.Text = Elderel.ResourceLib.Resource.wdSunday + " 12:00";
            this.styleLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // styleLabel1
            // 
            this.styleLabel1.Location = new System.Drawing.Point(23, 20);
            this.styleLabel1.Name = "styleLabel1";
            this.styleLabel1.Size = new System.Drawing.Size(367, 110);
            this.styleLabel1.TabIndex = 0;
            this.styleLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btnOK.Location = new System.Drawing.Point(266, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = Elderel.ResourceLib.Resource.wdConfirm;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.btnCancle.Location = new System.Drawing.Point(352, 347);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 4;
            this.btnCancle.Text = Elderel.ResourceLib.Resource.wdCancel;
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.FullOpen = true;
            // 
            // TimeDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.Font = new System.Drawing.Font(Elderel.ResourceLib.Resource.wdFontFaimlyC, 9F);
            this.ClientSize = new System.Drawing.Size(441, 383);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.MaximizeBox = false;
            this.Name = "TimeDialog";
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Elderel.ResourceLib.Resource.wdTime;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelStyle.ResumeLayout(false);
            this.panelStyle.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private Label label1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button btnOK;
        private Button btnCancle;
        private ComboBox fontComboBox;
        private ComboBox fontSizeComboBox;
        private Label label2;
        private Label label3;
        private Label label5;
        private CheckBox borderCheckBox;
        private Label label4;
        private TextBox ColorTextBox;
        private ColorDialog colorDialog1;
        /// <summary>
        /// Unlike the other controls, these members are public, so code outside the form can read
        /// or change them directly.
        /// </summary>
        public ComboBox styleComboBox;
        public Label styleLabel1;
        private Label styleLabel2;
        private Panel panelpic;
        public RadioButton rbMedium;
        public RadioButton rbSmall;
        public RadioButton rbLarge;
        public Panel panelStyle;
        private WebBrowser webShow;
    }
    /// <summary>
    /// This pairs a hidden value with display text. ToString returns the text, so list controls
    /// show Text.
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// Both start as empty strings and become null only if the constructor or a setter is given
        /// null.
        /// </summary>
        private string fvalue = string.Empty;
        private string ftext = string.Empty;

        public ListItem(string value, string text)
        {
            fvalue = value;
            ftext = text;
        }

        /// <summary>
        /// ComboBox and ListBox call ToString on the items they display, so an added ListItem shows
        /// Text, and Value is reached by casting SelectedItem back to ListItem.
        /// </summary>
        public override string ToString()
        {
            return ftext;
        }

        /// <summary>
        /// The setter stores any value, including null or duplicates of other items.
        /// </summary>
        public string Value
        {
            get
            {
                return fvalue;
            }
            set
            {
                fvalue = value;
            }
        }

        public string Text
        {
            get
            {
                return ftext;
            }
            set
            {
                ftext = value;
            }
        }
    }
}
