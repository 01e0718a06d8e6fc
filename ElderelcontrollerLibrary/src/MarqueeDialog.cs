/*
 * Runs a dialog where the user sets marquee text, font, size, colour, boldness, scroll direction,
 * scroll behaviour and speed, then turns those settings into HTML or into an array of values. The
 * hidden styleLabel1 holds the chosen font and colour. Three string fields hold the HTML marquee
 * attributes, and fDirection, fScrollStyle and fSpeed hold the same choices as numbers for the
 * live preview. Every setting handler updates those fields and then calls editMarquee. editMarquee
 * places label_Marquee at its start position inside panel1 and restarts fTimer, and fTimer_Tick
 * moves the label one pixel per tick. On confirm, an edit session fills ReturnOfModify. A new
 * marquee instead writes full HTML to the public lb_result.Text and a bare marquee to ViewHtml.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Data.OleDb;
using Elderel.Core.Command;

using Elderel.controllerLibrary;
using mshtml;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 跑马灯设置对话框。
    /// </summary>
    public partial class MarqueeDialog : System.Windows.Forms.Form
    {

        #region 构造函数
        /// <summary>
        /// Each Setup method sets SelectedIndex to 0 before it hooks its SelectedIndexChanged
        /// handler, so building the lists fires no handler. The public constructors chain here, so
        /// the handlers are already hooked when they select values.
        /// </summary>
        private MarqueeDialog() {
            InitializeComponent();
            InitFont();
            SetupFontSizeComboBox();
            SetupFontComboBox();
            SetupScrollComboBox();
            SetupScrollTypeComboBox();
            SetupScrollSpeedComboBox();
            fIsModify = false;
        }

        /// <summary>
        /// Reopens an existing marquee. vals holds: 0 the text, 1 the font name, 2 the size without
        /// "pt", 3 an HTML colour, 4 a bold flag (any non-empty string means bold), 5 the direction
        /// keyword, 6 the behaviour keyword and 7 the speed digit. It can also hold 8 an id and 9 a
        /// z-index. Each SelectedIndex assignment fires that combo's handler, which updates the
        /// fields and redraws the preview.
        /// </summary>
        public MarqueeDialog(string[] vals)
            : this() {
            fIsModify = true;
            textBox1.Text = vals[0];
            this.cbb_font.SelectedIndex = GetIndex(null, cbb_font, vals[1]);
            // The size list holds items such as "12pt", so a value of "12" must get the suffix to
            // match.
            this.cbb_fontsize.SelectedIndex = GetIndex(null, cbb_fontsize, vals[2]+"pt");
            this.ColorTextBox.BackColor = System.Drawing.ColorTranslator.FromHtml(vals[3]);
            this.styleLabel1.ForeColor = this.ColorTextBox.BackColor;
            // Redraws the preview now so that it shows the restored colour. The font and size
            // handlers above have already run.
            editMarquee();
            if (vals[4].Length > 0)
                this.ckb_bold.Checked = true;
            // GetIndex returns the first match. Both the "default" item at index 0 and the item at
            // index 1 carry "left", so a stored "left" selects index 0. In the same way, "scroll"
            // selects the default behaviour item.
            this.cbb_scroll.SelectedIndex = GetIndex(this.cbb_scroll, null, vals[5]);
            this.cbb_scrolltype.SelectedIndex = GetIndex(this.cbb_scrolltype, null, vals[6]);
            this.cbb_scrollspeed.SelectedIndex = GetIndex(null, cbb_scrollspeed, vals[7]);
            // The id and the z-index are optional trailing entries, and each is read only when the
            // array is long enough to hold it.
            if (vals.Length >= 9) {
                _MarqueeID = vals[8];
            }
            if (vals.Length >= 10) {
                // A z-index that does not parse falls back to 0.
                if (!int.TryParse(vals[9], out _ZIndex)) {
                    _ZIndex = 0;
                };
            }
        }

        /// <summary>
        /// Starts a new marquee with a caller-chosen element id and z-index. fIsModify stays false,
        /// so confirming produces HTML.
        /// </summary>
        public MarqueeDialog(string id,int zindex)
            : this() {
            _MarqueeID = id;
            _ZIndex = zindex;
        }

        /// <summary>
        /// Finds the first item whose value equals value and returns its position, or -1 if none
        /// matches. When control1 is given, items are compared by their ListItem Value. Otherwise
        /// each item's ToString() in control2 is compared. A -1 result, assigned to SelectedIndex,
        /// clears the selection.
        /// </summary>
        private int GetIndex(ComboBox control1, ComboBox control2, string value) {
            if (control1 != null) {
                int i = -1;
                int j = 0;
                foreach (ListItem li in control1.Items) {
                    if (li.Value == value) {
                        i = j; break;
                    }
                    j++;
                }
                return i;
            }
            else {
                int i = -1;
                int j = 0;
                foreach (Object li in control2.Items) {
                    if (li.ToString() == value) {
                        i = j; break;
                    }
                    j++;
                }
                return i;
            }
        }
        #endregion

        #region 初始字体

        /// <summary>
        /// 初始字体
        /// </summary>
        private void InitFont() {
            System.Drawing.Font ft = null;
            // The 28-point Times New Roman font is the starting style. It stays in effect until
            // the user picks another font, size or boldness, so "default" in the lists means
            // "leave the current value".
            ft = new System.Drawing.Font("Times New Roman", float.Parse("28"));
            this.styleLabel1.Font = ft;

        }
        #endregion

        #region 字体大小

        /// <summary>
        /// 设置字体大小下拉列表的值
        /// </summary>
        private void SetupFontSizeComboBox() {
            // x starts at 10 and gains 2 before each add. The 15 passes therefore yield "12pt"
            // through "40pt", and after the default entry is inserted these sit at indexes 1 to
            // 15.
            float x = 10;
            for (int i = 1; i <= 15; i++) {
                x += 2;
                this.cbb_fontsize.Items.Add(x.ToString() + "pt");
            }
            this.cbb_fontsize.Items.Insert(0, Elderel.ResourceLib.Resource.wdDefault);
            this.cbb_fontsize.SelectedIndex = 0;
            this.cbb_fontsize.SelectedIndexChanged += new EventHandler(this.cbb_fontsize_TextChanged);
        }
        #endregion

        #region 字体

        /// <summary>
        /// 设置字体列表的值
        /// </summary>
        private void SetupFontComboBox() {
            // Lists every installed font family and also feeds the names to the combo's
            // autocomplete suggestions. The default entry is inserted afterwards at index 0.
            AutoCompleteStringCollection autoComplete = new AutoCompleteStringCollection();
            FontFamily[] fonts = FontFamily.Families;
            foreach (FontFamily font in fonts) {
                this.cbb_font.Items.Add(font.Name);
                autoComplete.Add(font.Name);
            }
            this.cbb_font.Items.Insert(0, Elderel.ResourceLib.Resource.wdDefault);
            this.cbb_font.SelectedIndex = 0;
            this.cbb_font.SelectedIndexChanged += new EventHandler(this.cbb_font_TextChanged);
            this.cbb_font.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cbb_font.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.cbb_font.AutoCompleteCustomSource = autoComplete;
        }
        #endregion

        #region 滚动方向
        /// <summary>
        /// 设置滚动方向列表的值
        /// </summary>
        private void SetupScrollComboBox() {
            // Each item pairs the HTML direction keyword, which is read back through Value, with a
            // resource caption. After the insert the order is default(left), left, right, up,
            // down, and the index doubles as the preview direction code.
            this.cbb_scroll.Items.Add(new ListItem("left", Elderel.ResourceLib.Resource.wdScrollLeft));
            this.cbb_scroll.Items.Add(new ListItem("right", Elderel.ResourceLib.Resource.wdScrollRight));
            this.cbb_scroll.Items.Add(new ListItem("up", Elderel.ResourceLib.Resource.wdScrollUP));
            this.cbb_scroll.Items.Add(new ListItem("down", Elderel.ResourceLib.Resource.wdScrollDown));
            this.cbb_scroll.Items.Insert(0, new ListItem("left", Elderel.ResourceLib.Resource.wdDefault));
            this.cbb_scroll.SelectedIndex = 0;
            this.cbb_scroll.DisplayMember = "Text";
            this.cbb_scroll.ValueMember = "Value";
            this.cbb_scroll.SelectedIndexChanged += new EventHandler(this.cbb_scroll_TextChanged);
        }
        #endregion

        #region 滚动类型
        /// <summary>
        /// 设置滚动类型列表的值
        /// </summary>
        private void SetupScrollTypeComboBox() {
            // After the insert the order is default(scroll), scroll, slide, alternate. Indexes 1
            // to 3 become the preview styles 1 to 3.
            this.cbb_scrolltype.Items.Add(new ListItem("scroll", Elderel.ResourceLib.Resource.wdRepeatScroll));
            this.cbb_scrolltype.Items.Add(new ListItem("slide", Elderel.ResourceLib.Resource.wdScrollOne));
            this.cbb_scrolltype.Items.Add(new ListItem("alternate", Elderel.ResourceLib.Resource.wdScrollBF));
            this.cbb_scrolltype.Items.Insert(0, new ListItem("scroll", Elderel.ResourceLib.Resource.wdDefault));
            this.cbb_scrolltype.SelectedIndex = 0;
            this.cbb_scrolltype.DisplayMember = "Text";
            this.cbb_scrolltype.ValueMember = "Value";
            this.cbb_scrolltype.SelectedIndexChanged += new EventHandler(this.cbb_scrolltype_TextChanged);
        }
        #endregion

        #region 滚动速度
        /// <summary>
        /// 设置滚动速度列表的值
        /// </summary>
        private void SetupScrollSpeedComboBox() {
            // Adds "1", "2" and "3", then puts the default entry at index 0.
            int num = 3;
            for (int i = 1; i <= num; i++) {
                this.cbb_scrollspeed.Items.Add(i.ToString());
            }
            this.cbb_scrollspeed.Items.Insert(0, Elderel.ResourceLib.Resource.wdDefault);
            this.cbb_scrollspeed.SelectedIndex = 0;
            this.cbb_scrollspeed.DisplayMember = "Text";
            this.cbb_scrollspeed.ValueMember = "Value";
            this.cbb_scrollspeed.SelectedIndexChanged += new EventHandler(this.cbb_scrollspeed_TextChanged);
        }
        #endregion

        #region 选定更改字体

        private void cbb_font_TextChanged(object sender, System.EventArgs e) {
            try {
                System.Drawing.Font ft = null;
                // Index 0 is the default entry and leaves the current font untouched. The
                // try/catch means any failure while building the font keeps the previous font and
                // skips the redraw.
                if (this.cbb_font.SelectedIndex != 0) {
                    if (this.styleLabel1.Font.Bold) {
                        ft = new System.Drawing.Font(this.cbb_font.Text, this.styleLabel1.Font.Size, System.Drawing.FontStyle.Bold);
                    }
                    else {
                        ft = new System.Drawing.Font(this.cbb_font.Text, this.styleLabel1.Font.Size);
                    }
                    this.setTimeFont(ft);
                    editMarquee();
                }
            }
            catch { }
        }
        #endregion
        #region 选定更改字体大小

        private void cbb_fontsize_TextChanged(object sender, System.EventArgs e) {
            System.Drawing.Font ft = null;
            // The selected text is parsed after "pt" is removed, so "18pt" becomes 18. The default
            // entry does not restore 28 and simply keeps the current size.
            if (this.cbb_fontsize.SelectedIndex > 0) {
                if (this.styleLabel1.Font.Bold) {
                    ft = new System.Drawing.Font(this.styleLabel1.Font.FontFamily, float.Parse(this.cbb_fontsize.Text.Replace("pt", "")), System.Drawing.FontStyle.Bold);
                }
                else {
                    ft = new System.Drawing.Font(this.styleLabel1.Font.FontFamily, float.Parse(this.cbb_fontsize.Text.Replace("pt", "")));
                }
                this.setTimeFont(ft);
                editMarquee();
            }
        }
        #endregion

        #region 选定更改滚动方向
        /// <summary>
        /// 滚动方向更改方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbb_scroll_TextChanged(object sender, EventArgs e) {
            // Produces strings such as " direction=right ". fDirection takes the index, so
            // right=2, up=3 and down=4, while both default and left give 1.
            if (this.cbb_scroll.SelectedIndex != 0)
                this.fmarqueeDirection = string.Format(" direction={0} ", ((ListItem)this.cbb_scroll.Items[this.cbb_scroll.SelectedIndex]).Value);
            else
                this.fmarqueeDirection = string.Format(" direction={0} ", "left");
            switch (this.cbb_scroll.SelectedIndex) {
                case 0: this.fDirection = 1; break;
                default: this.fDirection = this.cbb_scroll.SelectedIndex; break;
            }
            editMarquee();
        }
        #endregion

        #region 选定更改滚动类型
        /// <summary>
        /// 滚动类型更改方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbb_scrolltype_TextChanged(object sender, EventArgs e) {
            // Produces strings such as " behavior=slide ". fScrollStyle becomes 1 for scroll or
            // default, 2 for slide and 3 for alternate.
            if (this.cbb_scrolltype.SelectedIndex != 0)
                this.fmarqueeBehavior = string.Format(" behavior={0} ", ((ListItem)this.cbb_scrolltype.Items[this.cbb_scrolltype.SelectedIndex]).Value);
            else
                this.fmarqueeBehavior = string.Format(" behavior={0} ", "scroll");
            switch (this.cbb_scrolltype.SelectedIndex) {
                case 0:
                    this.fScrollStyle = 1;
                    break;
                default:
                    this.fScrollStyle = this.cbb_scrolltype.SelectedIndex;
                    break;
            }
            editMarquee();
        }
        #endregion

        #region 选定更改滚速度
        /// <summary>
        /// 滚动速度更改方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbb_scrollspeed_TextChanged(object sender, EventArgs e) {
            // The chosen digit goes into the HTML scrollAmount attribute, while the default entry
            // writes 3.
            if (this.cbb_scrollspeed.SelectedIndex != 0)
                this.fmarqueeScrollAmount = string.Format(" scrollAmount={0} ", this.cbb_scrollspeed.SelectedItem);
            else
                this.fmarqueeScrollAmount = string.Format(" scrollAmount={0} ", "3");
            // fSpeed is the preview timer interval in milliseconds, so a larger digit means a
            // shorter interval and a faster preview: 1 gives 30, 2 gives 20 and 3 gives 10. The
            // default entry uses 30.
            switch (this.cbb_scrollspeed.SelectedIndex) {
                case 0: this.fSpeed = 30; break;
                case 1: this.fSpeed = 30; break;
                case 2: this.fSpeed = 20; break;
                case 3: this.fSpeed = 10; break;
            }
            editMarquee();

        }
        #endregion

        #region 事件处理
        /// <summary>
        /// The box's back colour is only a swatch. styleLabel1.ForeColor is the value that the
        /// preview and the HTML read.
        /// </summary>
        private void ColorTextBox_Click(object sender, EventArgs e) {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK) {
                ColorTextBox.BackColor = colorDialog1.Color;
                this.styleLabel1.ForeColor = this.colorDialog1.Color;
                editMarquee();
            }
        }

        /// <summary>
        /// Rebuilds the font with the current family and size, changing only its style.
        /// </summary>
        private void ckb_bold_CheckedChanged(object sender, EventArgs e) {
            System.Drawing.Font ft = null;
            if (ckb_bold.Checked) {
                ft = new System.Drawing.Font(this.styleLabel1.Font.FontFamily, this.styleLabel1.Font.Size, FontStyle.Bold);
            }
            else {
                ft = new System.Drawing.Font(this.styleLabel1.Font.FontFamily, this.styleLabel1.Font.Size);
            }
            this.setTimeFont(ft);
            editMarquee();
        }
        /// <summary>
        /// 设置时间字体
        /// </summary>
        /// <param name="font"></param>
        private void setTimeFont(Font font) {
            // styleLabel1.Font is the single source of family, size and weight for both the
            // preview and the output.
            this.styleLabel1.Font = font;
        }
        #endregion
        #region
        private void btn_confirm_Click(object sender, EventArgs e) {
            // Text that is blank after trimming shows a message and returns before DialogResult is
            // set, so the dialog stays open.
            if (textBox1.Text.Trim() != "") {
                // WebColorConverter renders the colour as an HTML colour string for the style
                // attribute.
                ColorConverter colorConvertor = new System.Web.UI.WebControls.WebColorConverter();
                string ft2;
                if (this.styleLabel1.Font.Bold)
                    ft2 = "bold";
                else
                    ft2 = "";

                if (fIsModify) {
                    // Edit mode returns eight values in the same order as the constructor's vals.
                    // Line breaks become spaces ("\r\n" turns into " \n"), and the size gets a
                    // "px" suffix, so 28 yields "28px".
                    string v1 = this.textBox1.Text.Trim().Replace("\r", " ");
                    string v2 = this.styleLabel1.Font.Name.ToString();
                    string v3 = this.styleLabel1.Font.Size.ToString() + "px";
                    string v4 = colorConvertor.ConvertToString(this.styleLabel1.ForeColor);
                    string v5 = ft2;
                    // Splitting " direction=right " on '=' and trimming the second part yields
                    // "right". The same applies to the behaviour and scrollAmount strings.
                    string v6 = this.fmarqueeDirection.Split('=')[1].Trim();
                    string v7 = this.fmarqueeBehavior.Split('=')[1].Trim();
                    string v8 = this.fmarqueeScrollAmount.Split('=')[1].Trim();
                    this.fReturnOfModify = new string[] { v1, v2, v3, v4, v5, v6, v7, v8 };
                }
                else {
                    // Joins the three attribute strings, for example " direction=left
                    // behavior=scroll  scrollAmount=1 ", for the marquee tag.
                    string ahead = this.fmarqueeDirection + this.fmarqueeBehavior + this.fmarqueeScrollAmount;

                    string lastmqi = Elderel.Core.Command.Tools.Instance().RandomCode(5);
                    string divid = string.Empty;
                    string mqid = string.Empty;

                    // Without a caller-supplied id, the random suffix names the marquee and its
                    // div. With an id, the marquee uses the id itself and the div uses the id plus
                    // "Div".
                    if (string.IsNullOrEmpty(_MarqueeID)) {
                        divid = "div_marquee_" + lastmqi;
                        mqid = "marquee_" + lastmqi;
                    }
                    else {
                        divid = this._MarqueeID + "Div";
                        mqid = this._MarqueeID;
                    }

                    StringBuilder sb_quote = new StringBuilder();
                    // The script runs in the page. When both elements exist, it copies the
                    // marquee's markup and its position, size and z-index into the div, then
                    // blanks the marquee's content. Any script error is swallowed.
                    sb_quote.Append("<script id=\"" + this._MarqueeID + "Script\" type=\"text/javascript\">");
                    sb_quote.Append("try{");
                    sb_quote.Append("var div_m = document.getElementById(\"" + divid + "\");");
                    sb_quote.Append("var m = document.getElementById(\"" + mqid + "\");");
                    sb_quote.Append("if(m && div_m) {");
                    //原来的text直接拷例贝
                    sb_quote.Append("div_m.innerHTML=m.outerHTML;");
                    sb_quote.Append("div_m.style.top=m.style.top;");
                    sb_quote.Append("div_m.style.left=m.style.left;");
                    sb_quote.Append("div_m.style.width=m.style.width;");
                    sb_quote.Append("div_m.style.height=m.style.height;");
                    sb_quote.Append("div_m.style.zIndex=m.style.zIndex;");
                    sb_quote.Append("m.innerHTML=\" \";");
                    sb_quote.Append("}}catch(e){}");
                    sb_quote.Append("</script>");

                    // Placeholders: {0} is the font size written as px, {1} the colour, {2} the
                    // family, {3} the weight, {4} the marquee attributes, {5} the text, {6} the
                    // random suffix for the paragraph id and {7} the script. The script sits
                    // inside a zero-sized div placed just off-page.
                    string styleStr = "<marquee id=\"" + mqid + "\" style=\"z-index:" + _ZIndex + ";POSITION: absolute;left: 10px; top:10px;width: 400px;height: 100px\"  {4} ><p id=\"marquee_span_{6}\" style=\"FONT-SIZE: {0}px; COLOR: {1}; FONT-FAMILY: {2}; font-Weight:{3};\">{5}</p></marquee><div id=\"" + divid + "\" style=\"POSITION: absolute; WIDTH: 0px; HEIGHT: 0px; TOP: -1px; LEFT: -1px\">{7}</div>";

                    string resultmq = string.Format(styleStr
                        , this.styleLabel1.Font.Size.ToString()
                        , colorConvertor.ConvertToString(this.styleLabel1.ForeColor)
                        , this.styleLabel1.Font.Name.ToString()
                        , ft2
                        , ahead
                        , this.textBox1.Text.Trim().Replace("\r", "<br />")
                        , lastmqi
                        , sb_quote.ToString());
                    // The bare marquee has the same id and text but no styling, and callers read
                    // it through ViewHtml.
                    b = "<marquee id=\"" + mqid + "\" ><p>" + (this.textBox1.Text.Trim().Replace("\r", "<br />")) + "</p></marquee>";

                    // lb_result is public and hidden, so the caller reads the generated HTML from
                    // its Text after the dialog returns.
                    lb_result.Text = resultmq;
                }
            }
            else {
                lb_result.Text = "";
                MessageBox.Show("1091: " + Elderel.ResourceLib.Resource.tipsPlsEnterCont);
                return;
            }
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e) {
            // Closing a modal form without setting DialogResult returns Cancel, so neither
            // ReturnOfModify nor lb_result gets new content.
            this.Close();
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            // Every keystroke restarts the preview from its start position.
            editMarquee();
        }
        private void textBox1_Leave(object sender, System.EventArgs e) {
        }

        private void editMarquee() {
            ColorConverter colorConvertor = new System.Web.UI.WebControls.WebColorConverter();
            string ft2;
            if (this.styleLabel1.Font.Bold)
                ft2 = "bold";
            else
                ft2 = "";
            // The preview is a moving label drawn by the timer, not an HTML marquee.
            string ahead = this.fmarqueeDirection + this.fmarqueeBehavior + this.fmarqueeScrollAmount;
            string resultmq = string.Format("<marquee style=\"POSITION: absolute;left: 10px; top:10px;\"  {4} ><span style=\"FONT-SIZE: {0}px; COLOR: {1}; FONT-FAMILY: {2}; font-Weight:{3};\">{5}</span></marquee>", this.styleLabel1.Font.Size.ToString(), colorConvertor.ConvertToString(this.styleLabel1.ForeColor), this.styleLabel1.Font.Name.ToString(), ft2, ahead, this.textBox1.Text.Trim().Replace("\r", "<br />"));

            string cont = textBox1.Text.Trim().Replace("\r", string.Empty);
            // Estimates how many characters fit across the panel. With the 345-pixel panel and 28
            // pt, 345/28*1.3 gives about 16.02, which becomes 16. Longer text is then cut to its
            // first 15 characters plus "...".
            int index = (int)(panel1.Width / this.styleLabel1.Font.Size * 1.3);
            if (cont.Length > index) {
                cont = cont.Substring(0, index - 1) + "...";
            }

            this.label_Marquee.Text = cont;
            this.label_Marquee.ForeColor = this.styleLabel1.ForeColor;
            FontStyle fontstyle = this.styleLabel1.Font.Bold ? FontStyle.Bold : FontStyle.Regular;
            this.label_Marquee.Font = new System.Drawing.Font(new FontFamily(this.styleLabel1.Font.Name), this.styleLabel1.Font.Size, fontstyle);

            // Puts the label just outside the panel on the side it enters from. Left scrolling
            // starts at x = panel width, and right scrolling starts at x = minus the label width.
            // Up and down start below and above the panel, centred on the other axis.
            switch (this.fDirection) {
                case 1:
                    this.label_Marquee.Location = new Point(panel1.Width, panel1.Height / 2 - this.label_Marquee.Height / 2); break;
                case 2:
                    this.label_Marquee.Location = new Point(-label_Marquee.Width, panel1.Height / 2 - this.label_Marquee.Height / 2); break;
                case 3:
                    this.label_Marquee.Location = new Point(panel1.Width / 2 - this.label_Marquee.Width / 2, panel1.Height); break;
                case 4:
                    this.label_Marquee.Location = new Point(panel1.Width / 2 - this.label_Marquee.Width / 2, -this.label_Marquee.Height); break;
            }
            // fAhead is reset so that an alternating preview always starts moving in the chosen
            // direction. The timer is stopped and restarted so that a changed interval takes
            // effect.
            this.fAhead = true;
            this.fTimer.Stop();
            this.fTimer.Enabled = false;
            this.fTimer.Interval = this.fSpeed;
            this.fTimer.Enabled = true;
            this.fTimer.Start();

        }

        /// <summary>
        /// Each tick moves the label one pixel. The exact equality tests depend on that step size:
        /// a larger step could skip past a boundary.
        /// </summary>
        private void fTimer_Tick(object sender, EventArgs e) {
            switch (this.fDirection) {
                case 1:
                    switch (this.fScrollStyle) {
                        case 1:
                            // Scroll style: once the label's right edge reaches 0, it jumps back
                            // to the right side of the panel and repeats.
                            if (label_Marquee.Right == 0)
                                label_Marquee.Left = panel1.Width;
                            else
                                label_Marquee.Left -= 1;
                            break;
                        case 2:
                            // Slide style: the label stops at the left edge and the timer is
                            // turned off until editMarquee starts it again.
                            if (label_Marquee.Left == 0) {
                                this.fTimer.Stop();
                                this.fTimer.Enabled = false;
                            }
                            else
                                label_Marquee.Left -= 1;
                            break;
                        case 3:
                            // Alternate style: fAhead flips when the label reaches the left edge,
                            // and flips back when its right edge meets the panel's right edge.
                            if (this.fAhead) {
                                if (label_Marquee.Left == 0)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Left -= 1;
                            }
                            else {
                                if (label_Marquee.Right == panel1.Width)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Left += 1;
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (this.fScrollStyle) {
                        case 1:
                            // Right scrolling mirrors case 1. The label wraps to minus its width
                            // once its left edge reaches the panel width.
                            if (label_Marquee.Left == panel1.Width)
                                label_Marquee.Left = -label_Marquee.Width;
                            else
                                label_Marquee.Left += 1;
                            break;
                        case 2:
                            if (label_Marquee.Right == panel1.Width) {
                                this.fTimer.Stop();
                                this.fTimer.Enabled = false;
                            }
                            else
                                label_Marquee.Left += 1;
                            break;
                        case 3:
                            if (this.fAhead) {
                                if (label_Marquee.Right == panel1.Width)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Left += 1;
                            }
                            else {
                                if (label_Marquee.Left == 0)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Left -= 1;
                            }
                            break;
                    }
                    break;
                case 3:
                    // Upward movement uses Top and Bottom against the panel height in the same way
                    // as the horizontal cases use Left and Right.
                    switch (this.fScrollStyle) {
                        case 1:
                            if (label_Marquee.Bottom == 0)
                                label_Marquee.Top = panel1.Height;
                            else
                                label_Marquee.Top -= 1;
                            break;
                        case 2:
                            if (label_Marquee.Top == 0) {
                                this.fTimer.Stop();
                                this.fTimer.Enabled = false;
                            }
                            else
                                label_Marquee.Top -= 1;
                            break;
                        case 3:
                            if (this.fAhead) {
                                if (label_Marquee.Top == 0)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Top -= 1;
                            }
                            else {
                                if (label_Marquee.Bottom == panel1.Height)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Top += 1;
                            }
                            break;
                    }
                    break;
                case 4:
                    // Downward movement wraps to minus the label height, stops when its bottom
                    // meets the panel bottom, or bounces between the two edges.
                    switch (this.fScrollStyle) {
                        case 1:
                            if (label_Marquee.Top == panel1.Height)
                                label_Marquee.Top = -label_Marquee.Height;
                            else
                                label_Marquee.Top += 1;
                            break;
                        case 2:
                            if (label_Marquee.Bottom == panel1.Height) {
                                this.fTimer.Stop();
                                this.fTimer.Enabled = false;
                            }
                            else
                                label_Marquee.Top += 1;
                            break;
                        case 3:
                            if (this.fAhead) {
                                if (label_Marquee.Bottom == panel1.Height)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Top += 1;
                            }
                            else {
                                if (label_Marquee.Top == 0)
                                    this.fAhead = !this.fAhead;
                                else
                                    label_Marquee.Top -= 1;
                            }
                            break;
                    }
                    break;
            }
        }
        #endregion

    }
}
