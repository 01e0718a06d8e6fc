/*
 * Presents a dialog for choosing a Weibo template from a resource panel and previewing it in an
 * embedded browser. A single click copies the template's ID, HTML class name, CSS and JS paths and
 * best size from the item's DataRow into private fields, then navigates the browser to a fixed
 * preview page. When that page loads, the DocumentCompleted handler reads those fields, injects
 * jQuery plus the template's script and stylesheet, zooms the body to fit, and writes sample
 * markup. A double-click or OK closes the dialog with OK only when the ID, CSS path and JS path
 * are all set, and Cancel clears the strings. Callers read the choice through the read-only
 * properties.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elderel.ResourceLib;
using Elderel.controllerLibrary;

namespace Elderel.Weibo
{
    public class WeiboUnit : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Selection state that the item click handlers fill from the chosen DataRow and that
        /// Cancel resets to empty.
        /// </summary>
        private string _UnitID = string.Empty;
        private string _HtmlClassName = string.Empty;
        private string _CSSPath = string.Empty;
        private string _JSPath = string.Empty;
        /// <summary>
        /// Best preview size from the row; 0 means the value was missing or unparsable, and the
        /// properties below then substitute defaults.
        /// </summary>
        private int _WeiboWidth = 0;
        private int _WeiboHeight = 0;
        public string UnitID { get { return _UnitID; } }
        public string HtmlClassName { get { return _HtmlClassName; } }
        public string CSSPath { get { return _CSSPath; } }
        public string JSPath { get { return _JSPath; } }
        /// <summary>
        /// A stored width of 0 or less, for example from an empty WUC_BEST_WIDTH, is reported as
        /// 670; the height property does the same with 430.
        /// </summary>
        public int WeiboWidth { get { return _WeiboWidth < 1 ? 670 : _WeiboWidth; } }
        public int WeiboHeight { get { return _WeiboHeight < 1 ? 430 : _WeiboHeight; } }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 界面组件
        /// <summary>
        /// 整个选项卡
        /// </summary>
        private TabControl tcontrol_resouce;
        /// <summary>
        /// 资源管理
        /// </summary>
        private TabPage tpage_unitresource;
        private Button btn_ok;
        private Button btn_cancel;
        /// <summary>
        /// 左侧的组件列表
        /// </summary>
        private GroupBox gbox_left;
        /// <summary>
        /// 右侧展示的组
        /// </summary>
        private GroupBox gbox_rigth;
        /// <summary>
        /// 右侧，显示随机选择的组件的样式
        /// </summary>
        private WebBrowser wbrowser_show;
        /// <summary>
        /// 左侧组件列表里的控件
        /// </summary>
        private ResourcePanel rpanel_unit;
        #endregion

        #region 界面组件函数
        /// <summary>
        /// Places the template list in the left 415 px and a 390x430 preview browser on the right;
        /// that 390x430 box is the fit target hard-coded in the zoom calculation.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcontrol_resouce = new System.Windows.Forms.TabControl();
            this.tpage_unitresource = new System.Windows.Forms.TabPage();
            this.gbox_rigth = new System.Windows.Forms.GroupBox();
            this.wbrowser_show = new System.Windows.Forms.WebBrowser();
            this.gbox_left = new System.Windows.Forms.GroupBox();
            this.rpanel_unit = new controllerLibrary.ResourcePanel();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.tcontrol_resouce.SuspendLayout();
            this.tpage_unitresource.SuspendLayout();
            this.gbox_rigth.SuspendLayout();
            this.gbox_left.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcontrol_resouce
            // 
            this.tcontrol_resouce.Controls.Add(this.tpage_unitresource);
            this.tcontrol_resouce.Location = new System.Drawing.Point(3, 2);
            this.tcontrol_resouce.Margin = new System.Windows.Forms.Padding(1);
            this.tcontrol_resouce.Name = "tcontrol_resouce";
            this.tcontrol_resouce.SelectedIndex = 0;
            this.tcontrol_resouce.Size = new System.Drawing.Size(834, 480);
            this.tcontrol_resouce.TabIndex = 0;
            // 
            // tpage_unitresource
            // 
            this.tpage_unitresource.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tpage_unitresource.Controls.Add(this.gbox_rigth);
            this.tpage_unitresource.Controls.Add(this.gbox_left);
            this.tpage_unitresource.Location = new System.Drawing.Point(4, 22);
            this.tpage_unitresource.Name = "tpage_unitresource";
            this.tpage_unitresource.Padding = new System.Windows.Forms.Padding(3);
            this.tpage_unitresource.Size = new System.Drawing.Size(826, 454);
            this.tpage_unitresource.TabIndex = 0;
            this.tpage_unitresource.Text = ResourceLib.Resource.wdResource;
            // 
            // gbox_rigth
            // 
            this.gbox_rigth.Controls.Add(this.wbrowser_show);
            this.gbox_rigth.Location = new System.Drawing.Point(420, 0);
            this.gbox_rigth.Name = "gbox_rigth";
            this.gbox_rigth.Size = new System.Drawing.Size(400, 453);
            this.gbox_rigth.TabIndex = 3;
            this.gbox_rigth.TabStop = false;
            this.gbox_rigth.Text = ResourceLib.Resource.wdPreview;
            // 
            // wbrowser_show
            // 
            this.wbrowser_show.AllowWebBrowserDrop = false;
            this.wbrowser_show.Location = new System.Drawing.Point(5, 20);
            this.wbrowser_show.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbrowser_show.Name = "wbrowser_show";
            this.wbrowser_show.ScrollBarsEnabled = false;
            this.wbrowser_show.Size = new System.Drawing.Size(390, 430);
            this.wbrowser_show.TabIndex = 2;
            // 
            // gbox_left
            // 
            this.gbox_left.BackColor = System.Drawing.Color.Transparent;
            this.gbox_left.Controls.Add(this.rpanel_unit);
            this.gbox_left.Location = new System.Drawing.Point(0, 0);
            this.gbox_left.Name = "gbox_left";
            this.gbox_left.Size = new System.Drawing.Size(415, 453);
            this.gbox_left.TabIndex = 2;
            this.gbox_left.TabStop = false;
            this.gbox_left.Text = ResourceLib.Resource.wdTempl;
            // 
            // rpanel_unit
            // 
            this.rpanel_unit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rpanel_unit.Location = new System.Drawing.Point(5, 20);
            this.rpanel_unit.MutiSelect = false;
            this.rpanel_unit.Name = "rpanel_unit";
            this.rpanel_unit.Showcheckbox = false;
            this.rpanel_unit.Size = new System.Drawing.Size(405, 430);
            this.rpanel_unit.TabIndex = 2;
            this.rpanel_unit.TextExt = null;
            this.rpanel_unit.Type = null;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(636, 487);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = ResourceLib.Resource.wdConfirm;
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(718, 487);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = ResourceLib.Resource.wdCancel;
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // WeiboUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(839, 516);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.tcontrol_resouce);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.ShowIcon = false;
            this.Name = "WeiboUnit";
            this.Text = ResourceLib.Resource.wdWbComp + "  " + ResourceLib.Resource.wdForWindows;
            this.tcontrol_resouce.ResumeLayout(false);
            this.tpage_unitresource.ResumeLayout(false);
            this.gbox_rigth.ResumeLayout(false);
            this.gbox_left.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 模板相关
        /// <summary>
        /// 构造函数用于初始化界面
        /// </summary>
        public WeiboUnit()
        {
            InitializeComponent();

            this.wbrowser_show.ScrollBarsEnabled = false;
            // Suppressing script errors keeps broken template scripts in the preview from raising
            // error dialogs.
            this.wbrowser_show.ScriptErrorsSuppressed = true;
            this.wbrowser_show.ScrollBarsEnabled = false;
            this.wbrowser_show.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wbrowser_show_DocumentCompleted);
            rpanel_unit.Type = "Weibo";
            // Single selection keeps the fields below describing exactly one template.
            rpanel_unit.MutiSelect = false;
            rpanel_unit.ItemPresentation = false;
            rpanel_unit.ItemClick += new Manina.Windows.Forms.ItemClickEventHandler(this.rpanel_unit_ItemClick);
            // The Load handler preselects the first item so the preview is filled as soon as the
            // dialog opens.
            rpanel_unit.Load += new EventHandler(rpanel_unit_Load);
            rpanel_unit.ItemDoubleClick += new Manina.Windows.Forms.ItemDoubleClickEventHandler(rpanel_unit_ItemDoubleClick);

        }
        
        /// <summary>
        /// Reads the same columns as a single click, then closes the dialog with OK if the template
        /// has an ID, a CSS path and a JS path; otherwise it shows an invalid-template message and
        /// the dialog stays open.
        /// </summary>
        private void rpanel_unit_ItemDoubleClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
        {
            DataRow dr = (e.Item.Tag as DataRow);
            if (dr != null)
            {
                try
                {
                    // Each column read has its own try, because a missing column throws: that
                    // field becomes empty while the others are still read. A DBNull value becomes
                    // an empty string through ToString.
                    _UnitID = dr["WUC_ID"].ToString();
                }
                catch
                {
                    _UnitID = string.Empty;
                }
                try
                {
                    _HtmlClassName = dr["WUC_HTML_ClASSNAME"].ToString();
                }
                catch
                {
                    _HtmlClassName = string.Empty;
                }
                try
                {
                    _CSSPath = dr["WUC_CSSPATH"].ToString();
                }
                catch
                {
                    _CSSPath = string.Empty;
                }
                try
                {
                    _JSPath = dr["WUC_JSPATH"].ToString();
                }
                catch
                {
                    _JSPath = string.Empty;
                }

                try
                {
                    // TryParse writes 0 for non-numeric text, so the catch only covers a missing
                    // column; in either case 0 makes WeiboWidth fall back to 670.
                    int.TryParse(dr["WUC_BEST_WIDTH"].ToString(), out _WeiboWidth);
                }
                catch
                {
                    _WeiboWidth = 0;
                }

                try
                {
                    int.TryParse(dr["WUC_BEST_HEIGHT"].ToString(), out _WeiboHeight);
                }
                catch
                {
                    _WeiboHeight = 0;
                }
                if (!string.IsNullOrEmpty(UnitID) && !string.IsNullOrEmpty(CSSPath) && !string.IsNullOrEmpty(JSPath))
                {
                    // Setting DialogResult on a modally shown form closes it.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(ResourceLib.Resource.wdTempInvail);
                }
            }

            
        }

        /// <summary>
        /// 显示右侧弹出页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wbrowser_show_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser webcontrol = sender as WebBrowser;
            if (webcontrol != null)
            {
                // Nothing is injected unless a template is selected, because the ID and the paths
                // go straight into the page.
                if (!string.IsNullOrEmpty(this.UnitID) && !string.IsNullOrEmpty(this.CSSPath) && !string.IsNullOrEmpty(this.JSPath))
                {

                    //添加script信息
                    HtmlElement jqueryscript = webcontrol.Document.CreateElement("script");
                    jqueryscript.Id = "marqueeScript1";
                    // Paths are joined to Application.StartupPath with no separator added, so a
                    // stored path such as \js\a.js yields StartupPath\js\a.js.
                    jqueryscript.SetAttribute("src", Application.StartupPath + "\\Project\\js\\jquery-1.6.2.min.js");
                    jqueryscript.SetAttribute("type", "text/javascript");
                            
                    HtmlElement weiboscript = webcontrol.Document.CreateElement("script");
                    weiboscript.Id = "script_weiboData";
                    weiboscript.SetAttribute("src", Application.StartupPath + JSPath);
                    weiboscript.SetAttribute("type", "text/javascript");

                    HtmlElement weibocss = webcontrol.Document.CreateElement("link");
                    weibocss.Id = "cssLink_weibo";
                    weibocss.SetAttribute("href", Application.StartupPath + CSSPath);
                    weibocss.SetAttribute("type", "text/css");
                    weibocss.SetAttribute("rel", "stylesheet");

                    //添加head信息
                    HtmlElement head = null;
                    // If the page has no head element, no scripts are added and the body content
                    // is left as loaded, though the zoom below is still applied.
                    HtmlElementCollection hlc = webcontrol.Document.GetElementsByTagName("head");
                    if (hlc != null && hlc.Count > 0)
                    {
                        head = hlc[0];
                    }

                    //设置body样式
                    HtmlElement body = null;
                    HtmlElementCollection hlc1 = webcontrol.Document.GetElementsByTagName("body");
                    if (hlc1 != null && hlc1.Count > 0)
                    {

                        // These are the preview browser's dimensions; the zoom scales the
                        // template's best size so that it fits inside them.
                        double cww = 390d;
                        double cwh = 430d;

                        double ww = this.WeiboWidth;
                        double wh = this.WeiboHeight;

                        int zp = 100;
                        // A cross-multiplied ratio test: when the template is relatively wider
                        // than the box, width limits the zoom; otherwise height does. With the
                        // default 670x430, 390*430=167700 is less than 670*430=288100, so zoom is
                        // 390/670*100, truncated to 58%. With 300x600, 234000 is not less than
                        // 129000, so zoom is 430/600*100, truncated to 71%. Max keeps the zoom at
                        // 1% or more.
                        if (cww * wh < ww * cwh)
                        {
                            zp = (int)Math.Max((cww / ww) * 100, 1);
                        }
                        else
                        {
                            zp = (int)Math.Max((cwh / wh) * 100, 1);
                        }
                        body = hlc1[0];
                        // The zoom is set on the body's style attribute, which the later InnerHtml
                        // replacement leaves intact.
                        body.Style = "zoom:" + zp + "%;";
                    }
                    if (head != null)
                    {
                        //塞入head标签
                        head.AppendChild(jqueryscript);
                        head.AppendChild(weiboscript);
                        head.AppendChild(weibocss);

                        // A static image sized to the template's best size is placed at the
                        // top-left of the wrapper as the preview backdrop.
                        string previewimgpath = string.Format("{0}\\Images\\weibo.jpg", Application.StartupPath);
                        //设置效果图
                        string wstring = this.WeiboWidth.ToString(), hstring = this.WeiboHeight.ToString();
                        string backgroudimg = "<img id=\"weiboImg\" src=\"" + previewimgpath + "\"  style=\"position:absolute; left:0px; top:0px; width:" + wstring + "px; height:" + hstring + "px;\" />";
                        string classname = HtmlClassName;

                        // A hidden div with an empty list, carrying the template's class name and
                        // the weibotype and weiboname attributes, is written into the page for its
                        // scripts to find.
                        string weibocontent = "<DIV style=\"display: none; visibility: hidden\"  id=\"weiboData_Div\" class=\"" + classname + "\" weibotype=\"Topics\" weiboname=\"#56iq在线版#\"><ul></ul></DIV>";
                        string htmlstring = "<div style='width:" + wstring + "px;height:" + hstring + "px;text-align:center;margin:auto auto;'>" + backgroudimg + weibocontent + "</div>";

                        // This replaces everything the preview page had in its body; the page's
                        // weiboRun function is then invoked to render the template.
                        webcontrol.Document.Body.InnerHtml = htmlstring;

                        //返回方法中js
                        webcontrol.Document.InvokeScript("weiboRun");

                    }
                }


            }
        }



        /// <summary>
        /// Stores the row's template fields and reloads the fixed preview page; the injection runs
        /// later in DocumentCompleted, which reads these fields.
        /// </summary>
        private void rpanel_unit_ItemClick(object sender, Manina.Windows.Forms.ItemClickEventArgs e)
        {
            DataRow dr = (e.Item.Tag as DataRow);
            if (dr != null)
            {
                try
                {
                    _UnitID = dr["WUC_ID"].ToString();
                }
                catch
                {
                    _UnitID = string.Empty;
                }
                try
                {
                    _HtmlClassName = dr["WUC_HTML_ClASSNAME"].ToString();
                }
                catch
                {
                    _HtmlClassName = string.Empty;
                }
                try
                {
                    _CSSPath = dr["WUC_CSSPATH"].ToString();
                }
                catch
                {
                    _CSSPath = string.Empty;
                }
                try
                {
                    _JSPath = dr["WUC_JSPATH"].ToString();
                }
                catch
                {
                    _JSPath = string.Empty;
                }

                try
                {
                    int.TryParse(dr["WUC_BEST_WIDTH"].ToString(), out _WeiboWidth);
                }
                catch
                {
                    _WeiboWidth = 0;
                }

                try
                {
                    int.TryParse(dr["WUC_BEST_HEIGHT"].ToString(), out _WeiboHeight);
                }
                catch
                {
                    _WeiboHeight = 0;
                }

                // Navigation is asynchronous, so the fields must be assigned before this call for
                // DocumentCompleted to see the new template.
                wbrowser_show.Navigate(Application.StartupPath + "\\Project\\Temp\\Html\\weibopreview.html");
            }
        }

        /// <summary>
        /// Selects the first item once the panel has items; an empty or null list leaves the
        /// preview blank.
        /// </summary>
        private void rpanel_unit_Load(object sender, EventArgs e)
        {
            if (this.rpanel_unit.Items != null && this.rpanel_unit.Items.Count > 0 )
            {
                this.rpanel_unit.Items[0].Selected = true;
                // Calls the click handler directly with a synthetic left click on item 0, so its
                // fields are set and the preview page loads.
                rpanel_unit_ItemClick(this.rpanel_unit, new Manina.Windows.Forms.ItemClickEventArgs(this.rpanel_unit.Items[0], Point.Empty, MouseButtons.Left));
            }
          
        }
        #endregion



        /// <summary>
        /// Chains to the parameterless constructor, which builds the layout and wires the events.
        /// </summary>
        public WeiboUnit(Size wsize)
            : this()
        {
        }

        /// <summary>
        ///提供给外围编辑使用
        /// </summary>
        /// <param name="id"></param>
        public WeiboUnit(string id,Size wsize=new Size())
            : this(wsize)
        {
            
        }

        /// <summary>
        ///确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // OK requires the ID, CSS path and JS path; the HTML class name and size may be empty,
            // since the size properties fall back to defaults.
            if (!string.IsNullOrEmpty(this.UnitID) && !string.IsNullOrEmpty(this.CSSPath) && !string.IsNullOrEmpty(this.JSPath))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(ResourceLib.Resource.tipsPlsSelTemp);
            }
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Clears the string fields so callers see an empty UnitID after Cancel; width and
            // height keep their last values.
            this._UnitID = string.Empty;
            this._CSSPath = string.Empty;
            this._JSPath = string.Empty;
            this._HtmlClassName = string.Empty;
            DialogResult = DialogResult.Cancel;
        }

    }


}
