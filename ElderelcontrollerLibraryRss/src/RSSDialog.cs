/*
 * Lets the user configure an RSS view against a live preview: a WebBrowser shows a local RSS.htm
 * page, and changes to count, display mode, font, size and color go to that page's script
 * functions through InvokeScript. Construction runs in a fixed order: the window handle is
 * created, a BackgroundWorker resolves the page path, its completion navigates the browser, and
 * the first DocumentCompleted loads the feed named in the address box. Scroll settings are applied
 * by moving DOM nodes: while editing, the rssDatas div is wrapped in a marquee inside
 * RSSMarqueeBlock; on confirm, the marquee and a relocation script are placed beside rssDataBox
 * instead. Confirm then serializes the body's HTML, patches a few literal strings, keeps the
 * result in lb_result.Text and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.WebControls;
using mshtml;
using Elderel.Core.Command;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Rss
{
    public partial class RSSDialog : Form
    {
        /// <summary>
        /// Attribute fragments shaped like " name=value "; cbb_scroll_TextChanged rebuilds
        /// fmarqueeDirection from the selected scroll item's Value.
        /// </summary>
        String fmarqueeDirection = " direction=left ";
        String fmarqueeScrollAmount = " scrollAmount=1 ";
        String fmarqueeBehavior = " behavior=scroll ";
        /// <summary>
        /// Mirrors the scroll combo's selected index, except that index 0 (no scrolling) is stored
        /// as 1.
        /// </summary>
        int fDirection = 1;

        /// <summary>
        /// 跑马灯滚动样式
        /// </summary>
        int fScrollStyle = 1;

        /// <summary>
        /// 滚动速率
        /// </summary>
        int fSpeed = 30;

        bool fAhead = true;
        
        /// <summary>
        /// Stacking order given to the two-argument constructor; btn_confirm_Click writes it onto
        /// rssDataBox's style before the markup is serialized.
        /// </summary>
        private int zIndex = 0;

        /// <summary>
        /// Backing field for SearchUrl; DoSearchRss copies it into the address box only when it is
        /// neither null nor empty.
        /// </summary>
        string _SearchUrl = string.Empty;//搜索引擎网址
        public string SearchUrl//搜索引擎网址
        {
            get { return _SearchUrl; }
            set { _SearchUrl = value; }
        }

        /// <summary>
        /// 构造RSS视图属性对话框
        /// </summary>
        public RSSDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each Setup method sets its default SelectedIndex before attaching its change handler, so
        /// filling in defaults never calls InvokeScript on the preview, which is not loaded yet at
        /// this point.
        /// </summary>
        public RSSDialog(String url, int index) 
            : this()
        {
            zIndex = index;
            //初始化URL及下拉列表绑定数据
            SearchUrl = url;
            //初始化预览按钮
            CreateHandle(); // the window exists before the preview page is set
            // Returns at once; the page is loaded later by the worker's completion handler, so the
            // handlers attached below must not fire before then.
            SetupBrowser();

            SetupCountComboBox();
            SetupModleComboBox();

            SetupFontSizeComboBox();
            SetupFontComboBox();

            // Leaves the speed combo disabled because the default scroll entry means no scrolling.
            InitCBBScroll();
            InitCBBScrollSpeed();
            // The address is filled before its handler is attached; the feed loads once the
            // preview page has.
            DoSearchRss("");
            // Also forwards focus from the browser control to the page body.
            SetupEvents();
        }

        /// <summary>
        /// 绑定URL数据到下拉列表
        /// </summary>
        private void BindRSSData()
        {
            // Adds SearchUrl as a single item, so index 0 always exists when it is selected on the
            // next line.
            txt_rssAddress.Items.AddRange(new object[] { SearchUrl });
            txt_rssAddress.SelectedIndex = 0;
        }

        /// <summary>
        /// 根据下拉列表联动预览以及其它下拉列表值改变联动预览
        /// </summary>
        private void SetupEvents()
        {
            // Passes focus on to the page body so keyboard input reaches the page content rather
            // than stopping at the browser control.
            webBrowserResult.GotFocus += webBrowserResult_GotFocus;

            txt_rssAddress.TextChanged += txt_rssAddress_TextChanged;
        }

        void webBrowserResult_GotFocus(object sender, EventArgs e)
        {
            // Before the first navigation completes, Document or its Body can be null, so focus is
            // forwarded only once both exist.
            if (webBrowserResult.Document != null && webBrowserResult.Document.Body != null)
                webBrowserResult.Document.Body.Focus();
        }

        /// <summary>
        /// Fires on every keystroke. Each non-blank value reloads the feed through the page's
        /// RSSXMLLoad; a blank value warns and returns focus.
        /// The preview document must already be loaded.
        /// </summary>
        void txt_rssAddress_TextChanged(object sender, EventArgs e)
        {
            if (txt_rssAddress.Text.Trim() != "")
            {

                // Only the trimmed text is sent; for example "  feed.xml " reaches RSSXMLLoad as
                // "feed.xml". Typing a ten-character address calls the script ten times, once with
                // each longer prefix.
                webBrowserResult.Document.InvokeScript("RSSXMLLoad", new object[] { txt_rssAddress.Text.Trim() });

            }
            else
            {
                // Deleting the whole address therefore raises a message box straight away, after
                // which focus goes back to the box.
                MessageBox.Show(Resource.wdEnterRSSFeed);
                txt_rssAddress.Focus();
            }
        }

        #region 初始化预览浏览器
        /// <summary>
        /// 异步初始化预览浏览器
        /// </summary>
        private void SetupBrowser()
        {
            // A new worker is created on each call; started from the UI thread, its
            // RunWorkerCompleted handler runs back on the UI thread, where the browser can be
            // touched.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += back_DoWork;
            worker.RunWorkerCompleted += back_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 异步加载预览页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void back_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {

                // Only the folder under the startup path is ensured to exist; the code then builds
                // a Uri pointing at RSS.htm inside it.
                string dir = System.IO.Path.Combine(Application.StartupPath, @"Project\Temp\Html");
                Tools.Instance().CheckAndCreateDir(dir);
                string path = System.IO.Path.Combine(dir, "RSS.htm");
                e.Result = new Uri(path);
            }
            catch
            {
                // Any failure stores the string "500" instead of a Uri; the completed handler's
                // "as Uri" then yields null, so no navigation happens and the preview stays empty.
                e.Result = "500";
            }
        }

        /// <summary>
        /// 异步加载完成后，任务完成方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void back_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The load step catches its own exceptions, so an error is not expected here;
            // rethrowing raises it on the UI thread.
            if (e.Error != null)
                throw e.Error;
            // Treats both a null result and the "500" marker as "do not navigate".
            Uri uri = e.Result as Uri;
            if (uri != null)
            {
                // The feed is loaded into the preview page once the page has loaded.
                webBrowserResult.DocumentCompleted += webBrowserResult_DocumentCompleted;
                // The DocumentCompleted handler is attached before Url is assigned, so the
                // completion of this navigation cannot be missed.
                webBrowserResult.Url = uri;
            }
        }

        private void webBrowserResult_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Detaches itself first, so the feed is loaded only for the first completed document.
            webBrowserResult.DocumentCompleted -= webBrowserResult_DocumentCompleted;
            // With an empty address (no SearchUrl was given) the page keeps its own content and no
            // feed is requested.
            if (txt_rssAddress.Text.Trim() != "")
                webBrowserResult.Document.InvokeScript("RSSXMLLoad", new object[] { txt_rssAddress.Text.Trim() });
        }
        #endregion

        #region 绑定RSS视图的数据

        /// <summary>
        /// 绑定RSS显示条数的数据
        /// </summary>
        private void SetupCountComboBox()
        {
            // Items "1" to "9"; SelectedIndex 5 makes "6" the default count.
            for (int i = 1; i <= 9; i++)
            {
                cbb_showcount.Items.Add(i.ToString());
            }
            cbb_showcount.SelectedIndex = 5;

            cbb_showcount.SelectedIndexChanged += cbb_showcount_TextChanged;
        }

        /// <summary>
        /// 显示条数值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbb_showcount_TextChanged(object sender, EventArgs e)
        {
            // Passes the selected text, for example "6", to the page; the preview document must
            // already be loaded.
            webBrowserResult.Document.InvokeScript("changeshowCount", new object[] { cbb_showcount.SelectedItem.ToString() });
        }

        /// <summary>
        /// 绑定RSS显示模式的数据
        /// </summary>
        private void SetupModleComboBox()
        {
            // Three entries in fixed order; the change handler identifies them by comparing the
            // text with the same resource strings.
            cbb_modle.Items.Clear();
            cbb_modle.Items.Add(Resource.wdTitle);
            cbb_modle.Items.Add(Resource.wdDescription);
            cbb_modle.Items.Add(Resource.wdTitleAndDisc);

            cbb_modle.SelectedIndex = 0;

            cbb_modle.SelectedIndexChanged += cbb_modle_TextChanged;
        }

        /// <summary>
        /// 显示模式值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbb_modle_TextChanged(object sender, EventArgs e)
        {
            // Maps the title entry to "title", the description entry to "description", and
            // anything else, the combined entry included, to "title|description".
            string str = cbb_modle.SelectedItem.ToString();
            string temp;
            if (str == Resource.wdTitle)
                temp = "title";
            else if (str == Resource.wdDescription)
                temp = "description";
            else
                temp = "title|description";
            webBrowserResult.Document.InvokeScript("changeshowType", new object[] { temp });
        }


        /// <summary>
        /// Example: choosing index 3 (up) gives " direction=up " and fDirection 3; choosing index 0
        /// gives " direction=left " and fDirection 1.
        /// </summary>
        void cbb_scroll_TextChanged(object sender, EventArgs e)
        {
            if (cbb_scroll.SelectedIndex != 0)
            {
                fmarqueeDirection = " direction=" + ((ListItem)cbb_scroll.Items[cbb_scroll.SelectedIndex]).Value + " ";
            }
            else
            {
                fmarqueeDirection = " direction=" + "left" + " ";
            }
            if (cbb_scroll.SelectedIndex == 0)
            {
                fDirection = 1;
                return;
            }
            fDirection = cbb_scroll.SelectedIndex;
        }
        #endregion
 
        #region 绑定FONT的数据
        /// <summary>
        /// 绑定字号的数据
        /// </summary>
        private void SetupFontSizeComboBox()
        {
            // Starts at 10 and adds 2 before each insertion, giving 12px to 40px in 15 steps;
            // after Default is inserted at index 0, item i holds 10+2i px, so index 3 is "16px".
            float size = 10;
            for (int i = 1; i <= 15; i++)
            {
                size = size+2;
                cbb_fontsize.Items.Add(size.ToString() + "px");
            }
            cbb_fontsize.Items.Insert(0, Resource.wdDefault);
            cbb_fontsize.SelectedIndex = 0;
            cbb_fontsize.SelectedIndexChanged += cbb_fontsize_TextChanged;
        }

        /// <summary>
        /// 绑定字体的数据
        /// </summary>
        private void SetupFontComboBox()
        {
            // Lists every installed font family by name, and the same names feed the suggest-style
            // autocomplete used when a name is typed into the box.
            AutoCompleteStringCollection autoCompleteData = new AutoCompleteStringCollection();
            foreach (FontFamily fontFamily in FontFamily.Families)
            {
                cbb_font.Items.Add(fontFamily.Name);
                autoCompleteData.Add(fontFamily.Name);
            }
            cbb_font.Items.Insert(0, Resource.wdDefault);
            cbb_font.SelectedIndex = 0;
            cbb_font.SelectedIndexChanged += cbb_font_TextChanged;

            cbb_font.AutoCompleteMode = AutoCompleteMode.Suggest;
            cbb_font.AutoCompleteSource = AutoCompleteSource.CustomSource;
            cbb_font.AutoCompleteCustomSource = autoCompleteData;
        }

        /// <summary>
        /// 字号值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbb_fontsize_TextChanged(object sender, EventArgs e)
        {
            Font font = null;
            // The Default entry (index 0) sends nothing, so the page keeps whatever size was last
            // applied.
            if (cbb_fontsize.SelectedIndex != 0)
            {
                if (styleLabel1.Font.Bold)
                {
                    // Strips the suffix, so "16px" parses to 16; the current family and boldness
                    // are read from the hidden styleLabel1, which holds the font state shared by
                    // all font handlers.
                    font = new Font(styleLabel1.Font.FontFamily, float.Parse(cbb_fontsize.Text.Replace("px", "")), FontStyle.Bold);
                }
                else
                {
                    font = new Font(styleLabel1.Font.FontFamily, float.Parse(cbb_fontsize.Text.Replace("px", "")));
                }
                setTimeFont(font);
            }
        }

        /// <summary>
        /// 字体值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbb_font_TextChanged(object sender, EventArgs e)
        {
            // Any exception while building the font or updating the page is swallowed, leaving the
            // previous style in place; a typed name that is not a real family could raise one.
            try
            {
                Font font = null;
                if (cbb_font.SelectedIndex != 0)
                {
                    if (styleLabel1.Font.Bold)
                    {
                        // Keeps the current size and boldness and changes only the family.
                        font = new Font(cbb_font.Text, styleLabel1.Font.Size, FontStyle.Bold);
                    }
                    else
                    {
                        font = new Font(cbb_font.Text, styleLabel1.Font.Size);
                    }
                    setTimeFont(font);
                }
            }
            catch
            {
            }
        }

        void ColorTextBox_Click(object sender, EventArgs e)
        {
            // Shows the new color in the swatch box and stores it in styleLabel1.ForeColor, then
            // passes null so the font itself stays as it is.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                ColorTextBox.BackColor = colorDialog1.Color;
                styleLabel1.ForeColor = colorDialog1.Color;
                setTimeFont(null);
            }

        }

        /// <summary>
        /// 加粗值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ckb_bold_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the font with the same family and size, as either bold or regular.
            Font font = null;
            if (ckb_bold.Checked)
            {
                font = new Font(styleLabel1.Font.FontFamily, styleLabel1.Font.Size, FontStyle.Bold);
            }
            else
            {
                font = new Font(styleLabel1.Font.FontFamily, styleLabel1.Font.Size);
            }
            setTimeFont(font);
        }
        #endregion

        /// <summary>
        /// 根据html字体设置显示来设置各个显示控件
        /// </summary>
        /// <param name="font"></param>
        private void setTimeFont(Font font)
        {
            // A null argument keeps the current font, which lets a color-only change reuse this
            // method.
            if (font != null)
            {
                styleLabel1.Font = font;
            }

            // WebColorConverter writes named colors by name and other colors in #RRGGBB form.
            ColorConverter color = new WebColorConverter();
            String style = " font-size:{0}px; font-family:{1}; color:{2}; font-Weight:{3};";
            // Example: Arial, size 16, Red, bold gives " font-size:16px; font-family:Arial;
            // color:Red; font-Weight:bold;". Font.Size is the size in the font's unit (points for
            // fonts built with the constructors above) but is written as px, and non-bold writes
            // an empty font-Weight value.
            String _style = string.Format(style, styleLabel1.Font.Size.ToString(), styleLabel1.Font.Name.ToString(), color.ConvertToString(styleLabel1.ForeColor), styleLabel1.Font.Bold ? "bold" : "");
            webBrowserResult.Document.InvokeScript("changesTableStyle", new object[] { _style });
        }

        /// <summary>
        /// 取消按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Closing a modally shown form without setting DialogResult reports Cancel to the
            // caller.
            this.Close();
        }

        /// <summary>
        /// 搜索RSS内容
        /// </summary>
        public void DoSearchRss(object obj)
        {
            // Only _SearchUrl is read; when it is null or empty the address box keeps its current
            // text.
            if (!string.IsNullOrEmpty(_SearchUrl))
            {
                txt_rssAddress.Text = _SearchUrl;
            }
        }

        /// <summary>
        /// OK按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_confirm_Click(object sender, EventArgs e)
        {
            // The "no scrolling" entry has an empty Value and removes the marquee; any direction
            // rebuilds it in confirm mode (isedit false), which places it outside rssDataBox.
            String direction = ((ListItem)cbb_scroll.Items[cbb_scroll.SelectedIndex]).Value;
            if (!string.IsNullOrEmpty(direction))
            {
                // The selected speed text, "1" to "3", becomes the marquee's scrollAmount
                // attribute.
                String speed = cbb_scrollspeed.SelectedItem as string;
                ResetMarqueeBlock(direction, speed, false);
            }
            else
            {
                ClearMarqueeBlock();
            }
            try
            {
                // zIndex is written through the MSHTML style object; any exception here is ignored
                // so that confirming still goes ahead.
                HtmlElement rssDataBox = webBrowserResult.Document.GetElementById("rssDataBox");
                if (rssDataBox != null)
                {
                    IHTMLElement iRssDataBox = rssDataBox.DomElement as IHTMLElement;
                    if (iRssDataBox != null)
                    {
                        iRssDataBox.style.zIndex = this.zIndex;
                    }
                }
            }
            catch
            { }

            // The serialized body, including any marquee and relocation script added above, is the
            // dialog's result.
            string strResult = webBrowserResult.Document.Body.InnerHtml;
            // Plain text replacements that change only exact matches, so spacing and case must
            // agree with the page markup.
            strResult = strResult.Replace("var isDialog =true;", "var isDialog =false;");
            strResult = strResult.Replace("Can Not Find The Feed. Check RSS source or network connection.", Resource.tipsCheckRssWeb);
            // A blank address shows a message, returns focus and leaves before DialogResult is
            // set, so the dialog stays open.
            if (txt_rssAddress.Text.Trim() != "")
            {
                // Chinese UI cultures (zh-CN, zh-TW, zh-CHS) replace one built-in default feed
                // address, all other cultures another; only that exact text is swapped for the
                // trimmed address.
                if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN" || (Thread.CurrentThread.CurrentUICulture.Name == "zh-TW" || (Thread.CurrentThread.CurrentUICulture.Name == "zh-CHS")))
                {
                    strResult = strResult.Replace("http://cn.reuters.com/rssFeed/wtNews", txt_rssAddress.Text.Trim());
                }
                else
                    strResult = strResult.Replace("http://online.wsj.com/xml/rss/3_7086.xml", txt_rssAddress.Text.Trim());
            }
            else
            { MessageBox.Show(Resource.wdEnterRSSFeed); txt_rssAddress.Focus(); return; }
            // lb_result is public, so the final markup can be read from outside the dialog once it
            // returns OK.
            lb_result.Text = strResult;
            // Writes the patched markup back so the preview shows exactly what was saved.
            webBrowserResult.Document.Body.InnerHtml = strResult;
            // Setting DialogResult on a modally shown form also closes it.
            DialogResult = DialogResult.OK;
        }
        #region Row3 滚动控制
        private void InitCBBScroll()
        {
            // The first entry's empty Value means no scrolling, and its text is a literal rather
            // than a resource string; the other four Values become the marquee direction
            // attribute.
            cbb_scroll.Items.Add(new ListItem("", " 不翻动 "));
            cbb_scroll.Items.Add(new ListItem("left", Resource.wdScrollLeft));
            cbb_scroll.Items.Add(new ListItem("right", Resource.wdScrollRight));
            cbb_scroll.Items.Add(new ListItem("up", Resource.wdScrollUP));
            cbb_scroll.Items.Add(new ListItem("down", Resource.wdScrollDown));

            // Items are ListItem objects, so the combo shows their Text while handlers read Value
            // by casting the selected item.
            cbb_scroll.DisplayMember = "Text";
            cbb_scroll.ValueMember = "Value";
            cbb_scroll.SelectedIndex = 0;
            cbb_scrollspeed.Enabled = false;
            cbb_scroll.SelectedIndexChanged += cbb_scroll_SelectedIndexChanged;
        }
        /// <summary>
        /// An empty Value disables the speed combo and removes the marquee; a direction enables the
        /// combo and applies the marquee to the live preview in edit mode.
        /// </summary>
        private void cbb_scroll_SelectedIndexChanged(object sender, EventArgs e)
        {
            String direction = ((ListItem)cbb_scroll.Items[cbb_scroll.SelectedIndex]).Value;
            if (!string.IsNullOrEmpty(direction))
            {
                cbb_scrollspeed.Enabled = true;
                String speed = cbb_scrollspeed.SelectedItem as string;
                SetMarqueeBlock(direction, speed);
            }
            else
            {
                cbb_scrollspeed.Enabled = false;
                ClearMarqueeBlock();
            }
        }
        private void InitCBBScrollSpeed()
        {
            // Speeds "1" to "3"; the first, "1", is selected by default.
            int maxSpeed = 3;
            for (int i = 1; i <= maxSpeed; i++)
            {
                cbb_scrollspeed.Items.Add(i.ToString());
            }
            cbb_scrollspeed.SelectedIndex = 0;
            cbb_scrollspeed.SelectedIndexChanged += cbb_scrollspeed_SelectedIndexChanged;
        }
        private void cbb_scrollspeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while the combo is disabled, that is while no direction is selected,
            // are ignored.
            if (cbb_scrollspeed.Enabled)
            {
                String direction = ((ListItem)cbb_scroll.Items[cbb_scroll.SelectedIndex]).Value;
                if (!string.IsNullOrEmpty(direction))
                {
                    String speed = cbb_scrollspeed.SelectedItem as string;
                    SetMarqueeBlock(direction, speed);
                }
                else
                {
                    ClearMarqueeBlock();
                }
            }
        }
        /// <summary>
        /// Rebuilds the edit-mode block, then makes sure rssDataBox holds three scripts found by
        /// id: the jQuery library, the marquee plugin from the local js folder, and an inline
        /// starter. Looking them up by id keeps repeated calls from adding duplicates. rssDataBox
        /// always exists here because ResetMarqueeBlock creates it when missing.
        /// </summary>
        private void SetMarqueeBlock(String direction, String speed)
        {
            HtmlDocument doc = webBrowserResult.Document;
            HtmlElement jQueryScriptEle, marqueeScriptEle;
            if (doc != null)
            {
                ResetMarqueeBlock(direction, speed, true);
                HtmlElement div = doc.GetElementById("rssDataBox");
                //插入JS脚本来控制滚动
                jQueryScriptEle = doc.GetElementById("marqueeScript1");
                if (jQueryScriptEle == null)
                {
                    jQueryScriptEle = doc.CreateElement("script");
                    jQueryScriptEle.Id = "marqueeScript1";
                    jQueryScriptEle.SetAttribute("type", "text/javascript");
                    div.AppendChild(jQueryScriptEle);
                    String jqueryPath = Application.StartupPath + "\\Project\\js\\jquery-1.6.2.min.js";
                    jQueryScriptEle.SetAttribute("src", jqueryPath);
                }
                marqueeScriptEle = doc.GetElementById("marqueeScript2");
                if (marqueeScriptEle == null)
                {
                    marqueeScriptEle = doc.CreateElement("script");
                    marqueeScriptEle.Id = "marqueeScript2";
                    marqueeScriptEle.SetAttribute("type", "text/javascript");
                    div.AppendChild(marqueeScriptEle);
                    String marqueePath = Application.StartupPath + "\\Project\\js\\jquery.marquee.js";
                    marqueeScriptEle.SetAttribute("src", marqueePath);
                }

                HtmlElement marqueeStartScriptEle = doc.GetElementById("marqueeScript3");
                if (marqueeStartScriptEle == null)
                {
                    marqueeStartScriptEle = doc.CreateElement("script");
                    marqueeStartScriptEle.Id = "marqueeScript3";
                    marqueeStartScriptEle.SetAttribute("type", "text/javascript");
                    IHTMLScriptElement iSE = (IHTMLScriptElement)marqueeStartScriptEle.DomElement;
                    // On DOM ready, starts the plugin on every marquee element in the page.
                    iSE.text = "$(function () { $('marquee').marquee(); });";
                    div.AppendChild(marqueeStartScriptEle);
                }
                else
                {
                    // Once the starter exists, later changes restart scrolling through the page's
                    // runMarquee function instead of adding another starter.
                    webBrowserResult.Document.InvokeScript("runMarquee");
                }
            }
        }
        /// <summary>
        /// Puts rssDatas back at the front of rssDataBox and deletes the edit block; the three
        /// scripts are removed only when their parent is rssDataBox, and if rssDataBox is absent,
        /// Equals(null) is false and they stay.
        /// </summary>
        private void ClearMarqueeBlock()
        {
            HtmlDocument doc = webBrowserResult.Document;
            if (doc != null)
            {
                HtmlElement marqueeBlockEle, dataDivEle, rssDatasEle;
                marqueeBlockEle = doc.GetElementById("RSSMarqueeBlock");
                dataDivEle = doc.GetElementById("rssDataBox");
                rssDatasEle = doc.GetElementById("rssDatas");
                if (marqueeBlockEle != null && dataDivEle != null && rssDatasEle != null)
                {
                    // rssDatas must be moved out before the block is deleted, since it sits inside
                    // the block's marquee and would be removed with it.
                    InsertFirstHtmlElement(rssDatasEle, dataDivEle);
                    DeleteHtmlElement(marqueeBlockEle);
                }
                HtmlElement jQueryScriptEle = doc.GetElementById("marqueeScript1");
                if (jQueryScriptEle != null && jQueryScriptEle.Parent.Equals(dataDivEle))
                {
                    DeleteHtmlElement(jQueryScriptEle);
                }
                HtmlElement marqueeLibEle = doc.GetElementById("marqueeScript2");
                if (marqueeLibEle != null && marqueeLibEle.Parent.Equals(dataDivEle))
                {
                    DeleteHtmlElement(marqueeLibEle);
                }
                HtmlElement startMarqueeScriptEle = doc.GetElementById("marqueeScript3");
                if (startMarqueeScriptEle != null && startMarqueeScriptEle.Parent.Equals(dataDivEle))
                {
                    DeleteHtmlElement(startMarqueeScriptEle);
                }
            }
        }
        /// <summary>
        /// 重建滚动区域：编辑时放入滚动块，确认时生成可迁移的滚动元素
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="speed"></param>
        /// <param name="isedit"></param>
        private void ResetMarqueeBlock(String direction, String speed, bool isedit)
        {
            // Ensures an absolutely positioned rssDataBox on the body with rssDatas inside it,
            // drops any previous edit block, then builds a fresh marquee around rssDatas. In edit
            // mode the marquee goes into a new RSSMarqueeBlock at the front of rssDataBox; on
            // confirm it goes next to rssDataBox together with a hidden relocation wrapper.
            HtmlDocument doc = webBrowserResult.Document;
            if (doc != null)
            {
                HtmlElement rssDataBox = doc.GetElementById("rssDataBox");
                if (rssDataBox == null)
                {
                    rssDataBox = doc.CreateElement("div");
                    rssDataBox.Id = "rssDataBox";
                    rssDataBox.SetAttribute("style", "POSITION: absolute;");
                    doc.Body.AppendChild(rssDataBox);
                }
                HtmlElement dataDivEle = doc.GetElementById("rssDatas");
                if (dataDivEle == null)
                {
                    dataDivEle = doc.CreateElement("div");
                    dataDivEle.Id = "rssDatas";
                    //添加数据到页面数据区
                    InsertFirstHtmlElement(dataDivEle, rssDataBox);
                }
                // rssDatas may still sit inside the previous call's marquee; moving it back first
                // keeps the deletion of RSSMarqueeBlock below from removing the data with it.
                if (!dataDivEle.Parent.Equals(rssDataBox))
                {
                    InsertFirstHtmlElement(dataDivEle, rssDataBox);
                }
                HtmlElement marqueeBlockEle = doc.GetElementById("RSSMarqueeBlock");
                if (marqueeBlockEle != null)
                {
                    DeleteHtmlElement(marqueeBlockEle);
                }
                HtmlElement marqueeEle = doc.CreateElement("marquee");
                marqueeEle.Id = "RSSMarquee";
                marqueeEle.SetAttribute("direction", direction);
                marqueeEle.SetAttribute("scrollAmount", speed);
                // The fixed 390 by 260 size is close to the 393 by 263 preview panel.
                marqueeEle.Style = "position:absolute;width:390px;height:260px;";
                // AppendChild moves the existing rssDatas node into the marquee rather than
                // copying it.
                marqueeEle.AppendChild(dataDivEle);
                if (isedit)
                {
                    marqueeBlockEle = doc.CreateElement("div");
                    marqueeBlockEle.Id = "RSSMarqueeBlock";
                    InsertFirstHtmlElement(marqueeBlockEle, rssDataBox);
                    marqueeBlockEle.AppendChild(marqueeEle);
                }
                else
                {
                    HtmlElement rssMarqueeTemp = doc.GetElementById("");//像这样默认一个找不到的元素，得到的对象为NULL，把该对象当做数据对象来传递（因为后面通过ID很难操作对象），由于该对象没有当前文档的引用所以脚本执行中不需要在doc中查找。
                    if (rssMarqueeTemp != null) DeleteHtmlElement(rssMarqueeTemp);
                    // A new wrapper is created on every confirm-mode call; its id is baked into
                    // the script text below.
                    rssMarqueeTemp = doc.CreateElement("div");
                    rssMarqueeTemp.Id = "div_RSSMarquee";
                    // Zero-sized and placed at -1,-1, so the wrapper is invisible until its script
                    // copies the marquee's size and position onto it.
                    rssMarqueeTemp.Style = "POSITION: absolute; WIDTH: 0px; HEIGHT: 0px; TOP: -1px; LEFT: -1px;";
                    StringBuilder moveCodes = new StringBuilder();
                    moveCodes.Append("try{");
                    // When run, the script copies the marquee's outerHTML into the wrapper, copies
                    // top, left, width, height and zIndex, then removes the original; both ids
                    // must match the elements created here.
                    moveCodes.Append("var div_rssmarquee = document.getElementById(\"" + rssMarqueeTemp.Id + "\");");
                    moveCodes.Append("var rssmarquee = document.getElementById(\"" + marqueeEle.Id + "\");");
                    moveCodes.Append("if(div_rssmarquee&&rssmarquee)");
                    moveCodes.Append("{");
                    moveCodes.Append("div_rssmarquee.innerHTML = rssmarquee.outerHTML;");
                    moveCodes.Append("div_rssmarquee.style.top=rssmarquee.style.top;");
                    moveCodes.Append("div_rssmarquee.style.left=rssmarquee.style.left;");
                    moveCodes.Append("div_rssmarquee.style.width=rssmarquee.style.width;");
                    moveCodes.Append("div_rssmarquee.style.height=rssmarquee.style.height;");
                    moveCodes.Append("div_rssmarquee.style.zIndex=rssmarquee.style.zIndex;");
                    moveCodes.Append("rssmarquee.parentNode.removeChild(rssmarquee)");
                    moveCodes.Append("}");
                    // Script errors are swallowed, so a missing element leaves the markup as it
                    // is.
                    moveCodes.Append("}catch(e){}");
                    HtmlElement taggleMarquee = doc.CreateElement("script");
                    taggleMarquee.SetAttribute("type", "text/javascript");
                    IHTMLScriptElement _ie = (IHTMLScriptElement)taggleMarquee.DomElement;
                    _ie.text = moveCodes.ToString();
                    rssMarqueeTemp.AppendChild(taggleMarquee);
                    // Each insert goes to the front, so after both calls the parent's children
                    // start with the marquee, then the wrapper, then the earlier children.
                    InsertFirstHtmlElement(rssMarqueeTemp, rssDataBox.Parent);
                    //拖动元素不能锁定到某个父元素中，因为很多内部DIV元素的变动，导致定位不精确
                    InsertFirstHtmlElement(marqueeEle, rssDataBox.Parent);
                }
            }
        }
        /// <summary>
        /// 删除某一个元素
        /// </summary>
        /// <param name="element"></param>
        private void DeleteHtmlElement(HtmlElement element)
        {
            //不能删除根节点，否则下面的元素将大范围影响
            if (element != null && !element.Equals(element.Document.Body))
            {
                // Removal works on the MSHTML node: through its parent when it has one, otherwise
                // with removeNode(true), which also removes its children.
                IHTMLDOMNode thisNode = element.DomElement as IHTMLDOMNode;
                if (thisNode != null)
                {
                    if (thisNode.parentNode != null)
                    {
                        thisNode.parentNode.removeChild(thisNode);
                    }
                    else
                    {
                        thisNode.removeNode(true);
                    }
                }
            }
        }
        /// <summary>
        /// 插入某一个元素到父元素的第一个子元素之前
        /// </summary>
        /// <param name="element"></param>
        /// <param name="mather"></param>
        private void InsertFirstHtmlElement(HtmlElement element, HtmlElement mather)
        {
            // Puts element before the parent's first child, or appends it when the parent has
            // none; a null parent means the body. Example: children [A, B] plus X gives [X, A, B].
            // insertBefore moves a node that is already in the document.
            if (element != null)
            {
                if (mather == null)
                {
                    mather = element.Document.Body;
                }
                if (mather.Children != null && mather.Children.Count > 0)
                {
                    IHTMLDOMNode material = element.DomElement as IHTMLDOMNode;
                    IHTMLDOMNode matherMaterial = mather.DomElement as IHTMLDOMNode;
                    if (material != null && matherMaterial != null)
                    {
                        matherMaterial.insertBefore(material, matherMaterial.firstChild);
                    }
                    else//AppendChild当mather是Document.Body时，程序会出异常
                    {
                        mather.AppendChild(element);
                    }
                }
                else
                {
                    mather.AppendChild(element);
                }
            }
        }
        #endregion
    }
}
