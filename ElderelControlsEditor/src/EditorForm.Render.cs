/*
 * Implements the editor's menu and toolbar actions on the MSHTML document: enabling items by
 * controller target, copy and paste of selections, font probing, the side panel toggle, undo and
 * redo, z-order, scaling and zoom, the thumbnail/screen switch, template libraries and the layer
 * window toggle. Most actions change the document through execCommand or inline styles and then
 * call SetScreenPreview; content changes also call changedContent. Switching between the screen
 * and thumbnail kinds rebuilds the controllers with InitialController followed by
 * InitialControllerBuilder, in that order. Whether the layer window is meant to be shown is
 * tracked in btn_layer.Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using mshtml;
using CNN.SwfToImg;
using Elderel.Controls.Editor.Libs;
using Elderel.Controller;
using Elderel.Controls.Editor.Basis;

namespace Elderel.Controls.Editor
{
    /// <summary>
    /// 场景编辑器
    /// </summary>
    public partial class EditorForm : Form
    {
        #region method
        #region initialization
        #region initialize menu

        /// <summary>
        /// Runs only while the project detail form is shown. Rename, change background and settings
        /// are enabled when every bit of the current target is in their controller's mask, the same
        /// test TargetChanged uses. Items without a BaseController Tag keep their state.
        /// </summary>
        private void InitialMenuState()
        {
            if (isShowProjectDetailForm)
            {
                //重命名
                if (this.renameToolStripMenuItem.Tag is BaseController)
                {
                    BaseController bc = this.renameToolStripMenuItem.Tag as BaseController;
                    if (bc != null)
                    {
                        this.renameToolStripMenuItem.Enabled = ((bc.GetAegisTargets() & this._CurrentTarget) == this._CurrentTarget);
                    }
                }
                //更换背景
                if (this.changeToolStripMenuItem.Tag is BaseController)
                {
                    BaseController bc = this.changeToolStripMenuItem.Tag as BaseController;
                    if (bc != null)
                    {
                        this.changeToolStripMenuItem.Enabled = ((bc.GetAegisTargets() & this._CurrentTarget) == this._CurrentTarget);
                    }
                }
                //设置
                if (this.btnEditConfig.Tag is BaseController)
                {
                    BaseController bc = this.btnEditConfig.Tag as BaseController;
                    if (bc != null)
                    {
                        this.btnEditConfig.Enabled = ((bc.GetAegisTargets() & this._CurrentTarget) == this._CurrentTarget);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 编辑器初始化
        /// </summary>
        /// <param name="projectId">项目ID</param>
        /// <param name="itemId">场景ID</param>
        public void InitEditor(string projectId, string itemId)
        {
            // Restores the saved zoom, initialises the controllers and tool strip events, and
            // hooks the closing of three drop-down menus.
            _Zoom = Configer.Instance.ZOOM;
            this.InitBaseController();
            this.InitToolStripControlEvents();
            tsmi90PreSee.DropDownClosed += new EventHandler(tsmi90PreSee_Closed);
            templateToolStripMenuItem.DropDownClosed += new EventHandler(templateToolStripMenuItem_Closed);
            tsmi308PreSee.DropDownClosed += new EventHandler(tsmi308PreSee_Closed);
        }

        #endregion initialization 

        #region copy-paste

        /// <summary>
        /// Copies the current selection to the clipboard and pastes the clipboard back over it. It
        /// then reinitialises embedded media, the tool selection and the preview, marks the content
        /// changed and calls MarkDoc.
        /// </summary>
        private void PasteSublaye()
        {
            doc.execCommand("Copy", false, null);
            doc.execCommand("Paste", false, null);
            InitSwf();
            InitialToolSelected();
            SetScreenPreview();
            changedContent();
            MarkDoc();
        }

        private void pasteSublaye_Click(object sender, EventArgs e)
        {
            PasteSublaye();
        }

        /// <summary>
        /// Puts the selected text on the clipboard; if that throws, nothing is pasted. PasteSublaye
        /// then issues its own Copy, which replaces the clipboard with the selection again.
        /// </summary>
        private void showClipboard_Click(object sender, EventArgs e)
        {
            if (doc == null) return;
            string txt = ((IHTMLTxtRange)doc.selection.createRange()).text;
            try
            {
                Clipboard.SetText(txt);
            }
            catch
            {
                return;
            }
            PasteSublaye();
        }

        #endregion

        #region pictures window

        private void picturesWindow_Click(object sender, EventArgs e)
        {
            string str;
            // The preview is refreshed only when the material library call reports success.
            bool flag = OpenMaterialLibrary_(out str, false);
            if (flag)
                SetScreenPreview();
        }
        #endregion

        #region pictures library

        private void pictureLibrary_Click(object sender, EventArgs e)
        {
            PictureLibrary(string.Empty);
        }

        #endregion
        #region find and replace

        private void findReplace_Click(object sender, EventArgs e)
        {
            // doc is declared as IHTMLDocument2, so this test fails only when doc is null; in that
            // case the dialog is hidden.
            if (doc is IHTMLDocument2)
            {
                findAndReplace.HTMLDocument = doc;
                findAndReplace.FormBorderStyle = FormBorderStyle.FixedSingle;
                findAndReplace.Show();
            }
            else findAndReplace.Hide();
            SetScreenPreview();
            changedContent();
        }

        #endregion
        #region font show and set
        private void copyFonts()
        {
            if (doc != null)
            {
                // FontName falls back to an empty string when the command reports no value.
                fontName.Text = doc.queryCommandValue("FontName") == null ? "" : doc.queryCommandValue("FontName").ToString();
                if (doc.queryCommandValue("FontSize") == null)
                {
                    this.fontSize.Text = "";
                }
                else
                {
                    // Maps the document's font size number into the size list: a reported 3 shows
                    // as 3 * 4 + 6 = 18, and a reported 1 shows as 10.
                    fontSize.Text = (int.Parse(doc.queryCommandValue("FontSize").ToString()) * 4 + 6).ToString();
                }
            }
        }

        private void SetupFontSizeComboBox()
        {
            // Appends every entry of fontSizeArry without clearing first, so a second call would
            // list each size twice.
            foreach (string str in fontSizeArry)
            {
                fontSize.Items.Add(str);
            }
        }

        private void SetupFontComboBox()
        {
            fontName.Items.Clear();
            // Without a document no font can be probed, so the list stays empty.
            if (doc == null)
            {
                return;
            }
            // Each fixed candidate name is offered only when the document accepts it.
            foreach (string str in new string[]{"仿宋_GB2312", "姚体", "石鼓", 
                            "书体坊赵九江钢笔行书", "书体坊张即之颜体", 
                            "书体坊隶变体", "书体坊米芾体", 
                            "汉仪报宋简", "汉仪超粗黑简", 
                            "汉仪粗幼篆书简", "汉仪海报体简", "汉仪海报体繁", 
                            "汉仪琥珀体简", "汉仪环宇新体简", "汉仪黄金时代简", 
                            "汉仪家书简", "汉仪菫花简", "汉仪篆书繁", 
                            "汉仪美黑简", "汉仪秦篆体简体字体", "汉仪书魂体简", 
                            "汉仪水滴体简", "汉仪水滴体繁", "汉仪太极体简", 
                            "汉仪太极体繁", "汉仪体育体简", "方正报宋简体", 
                            "方正超粗黑简体", "方正舒体", "方正姚体", 
                            "魏碑", "华文琥珀", "华文行楷", 
                            "华文隶书", "华文宋体", "华文细黑", 
                            "华文新魏", "华文楷体", "华文中宋", 
                            "方正兰亭黑体简体", "汉仪竹节体简", "汉字艺术字"
            })
            {
                if (IsFontAvaliable(str))
                {
                    fontName.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// Probes a font by applying it with FONTNAME to the document's current selection and
        /// reading the value back. The font counts as available when the same name comes back,
        /// ignoring case. The probe changes the selection's font as a side effect. A null name or
        /// document, an unsupported command, a null read-back or any exception gives false.
        /// </summary>
        public Boolean IsFontAvaliable(string fontname)
        {
            if ((fontname == null) || (doc == null))
            {
                return false;
            }
            try
            {
                object param = doc.queryCommandSupported("FONTNAME");
                if (param != null)
                {
                    if (!((bool)param))
                    {
                        return false;
                    }
                    doc.execCommand("FONTNAME", false, fontname);
                    string str = doc.queryCommandValue("FONTNAME") as string;
                    if (str == null)
                    {
                        return false;
                    }
                    return (fontname.ToLower() == str.ToLower());
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region show and hiden
        /// <summary>
        /// Toggles the side panel. At exactly 180 pixels the panel is collapsed to 0 and its tools
        /// are disabled; at any other width it is opened to 180 and the same tools are re-enabled.
        /// The button's tooltip and image show the next action.
        /// </summary>
        private void showHide_Click(object sender, EventArgs e)
        {
            if (this.japContentBar.Width == 180)
            {
                template.Enabled = false;
                getColor1.Enabled = false;
                reset.Enabled = false;
                showTable.Enabled = false;
                wubi.Enabled = false;
                pinyin.Enabled = false;
                wubipinyin.Enabled = false;
                btn_softkeyboard.Enabled = false;
                Convert2Char.Enabled = false;
                converIntegerToUpperLetters.Enabled = false;
                //英文语法
                convert5W1HToEnglishToolStripMenuItem.Enabled = false;
                convertVerbToPastParticipleToolStripMenuItem.Enabled = false;
                convertToEnglishMappingToolStripMenuItem.Enabled = false;
                convertToEtymonToolStripMenuItem.Enabled = false;
                convertToEnglishSentenceToolStripMenuItem.Enabled = false;
                algorithmToolStripMenuItem.Enabled = false;
                paste.Enabled = false;
                cut.Enabled = false;
                this.japContentBar.Width = 0;
                this.showHide.ToolTipText = Elderel.ResourceLib.Resource.btnEditIconOpen;
                this.showHide.Image = Elderel.ResourceLib.Resource.Editor48;
            }
            else
            {
                template.Enabled = true;
                getColor1.Enabled = true;
                reset.Enabled = true;
                showTable.Enabled = true;
                wubi.Enabled = true;
                pinyin.Enabled = true;
                wubipinyin.Enabled = true;
                btn_softkeyboard.Enabled = true;
                Convert2Char.Enabled = true;
                converIntegerToUpperLetters.Enabled = true;
                //英文语法
                convert5W1HToEnglishToolStripMenuItem.Enabled = true;
                convertVerbToPastParticipleToolStripMenuItem.Enabled = true;
                convertToEnglishMappingToolStripMenuItem.Enabled = true;
                convertToEtymonToolStripMenuItem.Enabled = true;
                convertToEnglishSentenceToolStripMenuItem.Enabled = true;
                algorithmToolStripMenuItem.Enabled = true;
                paste.Enabled = true;
                cut.Enabled = true;
                this.japContentBar.Width = 180;
                this.showHide.ToolTipText = Elderel.ResourceLib.Resource.btnEditIconClose;
                this.showHide.Image = Elderel.ResourceLib.Resource.down48;
            }
            SetScreenPreview();
        }

        void insertL_Click(object sender, System.EventArgs e)
        {
            // Delegates to the scene menu handler with no sender or arguments.
            SceneMenuItemClick(null, null);            
        }

        void insertP_Click(object sender, System.EventArgs e)
        {
            // Opens the image store modally for the document's window and refreshes the preview
            // after it closes.
            Form form = new ImageStore(this.webBrowser.Document.Window);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(this);
            SetScreenPreview();
        }
        void showDrag_Click(object sender, EventArgs e)
        {
            // Modeless, owned window hosting a SoftDrag control, 688 x 480 and kept out of the
            // taskbar.
            Form form = new Form();
            form.StartPosition = FormStartPosition.CenterParent;
            form.Controls.Add(new SoftDrag());
            form.Size = new Size(688, 480);
            form.ShowInTaskbar = false;
            form.Text = Elderel.ResourceLib.Resource.editorSoftDrag;
            form.Show(this);
        }

        private void showInsertSugarForm_Click(object sender, EventArgs e)
        {
            // Opens the side panel to 180 pixels and shows the collapse icon.
            this.japContentBar.Width = 180;
            this.showHide.Image = Elderel.ResourceLib.Resource.down48;
            SetScreenPreview();
        }
        void ShowStoreHouseForm()
        {
        }
        #endregion

        #region Undo-Redo
        /// <summary>
        /// Restores the previous snapshot. Undo returns the stored bytes, which are decoded as
        /// UTF-8 into the content, and the selection flag is cleared. A null result leaves the
        /// content alone, and exceptions are ignored.
        /// </summary>
        void Undo_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte[] content = prod.Committal.Undo();
                if (content != null)
                {
                    prod.Content = System.Text.Encoding.UTF8.GetString(content);
                    prod.Doc.SetFselected(false);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Same as Undo_Click, but moves forward through the snapshots.
        /// </summary>
        void Redo_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte[] content = prod.Committal.Redo();
                if (content != null)
                {
                    prod.Content = System.Text.Encoding.UTF8.GetString(content);
                    prod.Doc.SetFselected(false);
                }
            }
            catch
            { }
        }
        #endregion

        void CreateSentence_Click(object sender, System.EventArgs e)
        {
            CreateSentence dlg = new CreateSentence();
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                if ((dlg.inputString.Length > 0) && (dlg.inputString != null))
                {
                    // Input is split on '$': the first part picks the action and the second is its
                    // argument. "c$hello" replaces the selected text with hello, and "w$" followed
                    // by an address navigates the browser. An unknown first part or a missing
                    // argument changes nothing, but the content is still marked changed.
                    string[] stringArray = dlg.inputString.Split(new char[] { '$' });
                    switch (stringArray[0].ToString())
                    {
                        case "q": doc.execCommand("Italic", false, null); doc.execCommand("italic", false, null); break;
                        case "c": if (stringArray.Length > 1) ((IHTMLTxtRange)doc.selection.createRange()).text = stringArray[1]; break;
                        case "w": if (stringArray.Length > 1) webBrowser.Navigate(stringArray[1]); break;
                        default: break;
                    }
                    // The preview is refreshed only while it is visible.
                    if (Preview.Visibility)
                    {
                        SetScreenPreview();
                    }
                    changedContent();
                }
            }
        }

        #region interactivity

        /// <summary>
        /// 画面区躲避事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void webBrowser_MouseDown(object sender, MouseEventArgs e)
        {
            // A left click in the editing area collapses the side panel and sets the button to its
            // open state.
            if (e.Button == MouseButtons.Left)
            {
                japContentBar.Width = 0;
                this.showHide.ToolTipText = Elderel.ResourceLib.Resource.btnEditIconOpen;
                this.showHide.Image = Elderel.ResourceLib.Resource.Editor48;
            }
        }

        /// <summary>
        /// 画面区大小事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void sizeChanged(object sender, EventArgs e)
        {
            InitialToolSelected();
        }

        private void renameToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Renaming refreshes the window and project titles through the caption handler.
            panelCaption_TextChanged(null, null);
        }

        #endregion

        #region Form ZORDER ZOOM Kind

        #region switch kind

        /// <summary>
        /// Toggles the project between the screen and thumbnail kinds. The zorder and size checks
        /// are set from the flags before the flags are flipped. In both branches InitialController
        /// must run before InitialControllerBuilder, because the latter uses the builder and view
        /// list the former creates.
        /// </summary>
        private void switch2_Click(object sender, EventArgs e)
        {
            isChangedScene = false;
            setZorder.Checked = !_ShowSolution;
            setSize.Checked = !_ShowResolution;
            if (_Project.Kind == ProjectKind.Thumbnail)
            {
                // Back to screen: zoom returns to the configured value, the editing buttons are
                // enabled, and the current scene is reloaded before the controllers are rebuilt.
                _ShowResolution = true;
                _ShowSolution = false;
                _Zoom = Configer.Instance.ZOOM;
                this.toolStrip1.Enabled = true;
                btninsert.Enabled = true;
                btnRedo.Enabled = true;
                btnUndo.Enabled = true;
                btnSize.Enabled = true;
                btnZoom.Enabled = true;
                btnSave.Enabled = true;
                btn_layer.Enabled = true;
                btnPreview.Enabled = true;
                btnPublish.Enabled = true;
                _Project.Kind = ProjectKind.Screen;
                this.panel1.BackColor = Color.LightSlateGray;
                splitContainer1.Panel1.AutoScroll = true;
                InitialController();

                //新场景
                this.Navigate(_Project.CurrentScene.URL, _Project.CurrentScene.TemplateURL);
                _SwitchKind = false;
                changedContent();
                InitialControllerBuilder();
                SwitchKind();
            }
            else
            {
                // To thumbnail: the editing buttons are disabled, and the root element is sized
                // and centred as a picture inside the browser.
                _Project.Kind = ProjectKind.Thumbnail;
                _ShowResolution = false;
                _ShowSolution = true;
                this.toolStrip1.Enabled = false;
                btninsert.Enabled = false;
                btnRedo.Enabled = false;
                btnUndo.Enabled = false;
                btnSize.Enabled = false;
                btnZoom.Enabled = false;
                btnSave.Enabled = false;
                btn_layer.Enabled = false;
                btnPreview.Enabled = false;
                btnPublish.Enabled = false;

                this.panel1.BackColor = Color.LightGray;
                if (webBrowser.Document != null && webBrowser.Document.Body != null)
                {
                    Point p = FormApi.GetPicturePosition(Resolution.Width, Resolution.Height, webBrowser.Width, webBrowser.Height);
                    ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style.width = p.X;
                    ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style.height = p.Y;

                    // p is the picture size fitted into the browser, and its height sets the zoom:
                    // p.Y = 540 with a 1080-pixel-high resolution gives 50. The left margin is 127
                    // plus half the spare width, so a 1000-pixel browser with p.X = 800 gives
                    // 227px.
                    _Zoom = (int)(((double)p.Y / (double)Resolution.Height) * 100);

                    ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style.marginLeft = (127 + (webBrowser.Width - p.X) / 2) + "px";
                    ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style.marginTop = ((webBrowser.Height - p.Y) / 2) + "px";
                    ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style.position = "absolute";
                }
                // Zoom_Click and EnZoom_Click change the zoom only while this flag is set.
                _SwitchKind = true;
                InitialController();
                InitialControllerBuilder();
                SwitchKind();
            }
            SetProjectTitle();
        }

        #endregion

        #region ZOOM
        #region 单独设置大小，size=>x y;x=>x,y=auto;y=>y,x=auto

        #region events

        void setxy_Click(object sender, System.EventArgs e)
        {
            // Shows the size tool next to the span control, filled with the current resolution and
            // with ScaleAdd disabled. ShowDialog blocks until the tool closes, and then the
            // preview is refreshed.
            ConfigTool.Visibility = true;
            ConfigTool.BringToFront();
            //初始化，类似load事件
            ConfigTool.Left = span.Bounds.Right + 10;
            ConfigTool.Top = splitter1.Bounds.Top + 66;
            ConfigTool.Size = new Size(260, 240);
            ConfigTool.TextBoxX.Text = Resolution.Width.ToString();
            ConfigTool.TextBoxY.Text = Resolution.Height.ToString();
            ConfigTool.textScale.Text = Resolution.Width.ToString();
            ConfigTool.ScaleAdd.Enabled = false;
            ConfigTool.ShowDialog();
            SetScreenPreview();
        }

        #endregion

        #region 核心方法 设置大小

        /// <summary>
        /// 获得洗印对照表里长宽最接近的ICHIKO值
        /// </summary>
        /// <param name="accurate">是否是精确的规格(出现的负数说明小于最小值,楼下是较大值)</param>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        /// <returns></returns>
        private string getSize(out Boolean accurate, out decimal w, out decimal h)
        {
            // Returns fixed values: accurate is true, both sizes are zero and the result is "1".
            accurate = true;
            w = 0; h = 0;
            return "1";
        }

        /// <summary>
        /// 悬停尺寸提示
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            Boolean bRet;
            decimal nWidth, nHeight;
            // The tooltip title is the scene's size solution when it has one, and otherwise the
            // hovered item's text.
            if (e.AssociatedControl is MyToolStripMenuItem)
            {
                MyToolStripMenuItem MTS = e.AssociatedControl as MyToolStripMenuItem;
                if (this._CurrentScene != null)
                {
                    myTT.ToolTipTitle = this._CurrentScene.SizeSolution == null ? MTS.Text : this._CurrentScene.SizeSolution;
                }
                else
                {
                    string iSize = getSize(out bRet, out nWidth, out nHeight);
                    myTT.ToolTipTitle = MTS.Text;
                }
            }
        }

        /// <summary>
        /// 比例文本框的内容改变事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        private void SetTextScaleEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 比例按钮累加
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        void ScaleAdd_Click(object sender, System.EventArgs e)
        {
            // Acts only when the body's DOM object has the expected runtime type. The root
            // element's width and height are read as numbers by stripping px, then multiplied by
            // the scale label: 800px with a label of 1.5 becomes 1200. A label of exactly "1"
            // leaves the size unchanged.
            if (!webBrowser.Document.Body.DomElement.GetType().ToString().ToLower().Equals("mshtml.dispidispatchelementclass"))  return;
            mshtml.IHTMLStyle style = ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style;
            float x = float.Parse(style.width.ToString().Replace("px","").ToString()) * float.Parse((gScaleLabel.Text.ToString()).ToString());
            float y = float.Parse(style.height.ToString().Replace("px", "").ToString()) * float.Parse((gScaleLabel.Text.ToString()).ToString());

            if (gScaleLabel.Text.ToString() != "1")
            {
                style.width = x;
                style.height = y;
            }
        }

        /// <summary>
        /// 比例按钮累减
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        void ScaleDec_Click(object sender, System.EventArgs e)
        {
            // The inverse of ScaleAdd_Click: the root size is divided by the scale label, so 800px
            // with 1.5 becomes about 533.
            if (!webBrowser.Document.Body.DomElement.GetType().ToString().ToLower().Equals("mshtml.dispidispatchelementclass")) return;
            mshtml.IHTMLStyle style = ((mshtml.IHTMLElement)webBrowser.Document.Body.DomElement).parentElement.style;
            float x = float.Parse(style.width.ToString().Replace("px", "").ToString()) * 1 / float.Parse((gScaleLabel.Text.ToString()).ToString());
            float y = float.Parse(style.height.ToString().Replace("px", "").ToString()) * 1 / float.Parse((gScaleLabel.Text.ToString()).ToString());

            if (ConfigTool.gScaleLabel.Text.ToString() != "1")
            {
                style.width = x;
                style.height = y;
            }
        }

        #endregion

        #region events

        void setz_Click(object sender, System.EventArgs e)
        {
            // The dialog starts with the edited element's current zIndex; the new value is applied
            // only on OK.
            setZaxis tool = new setZaxis();

            tool.textBox1.Text = getValue(edit.style.getAttribute("zIndex").ToString());
            if (tool.ShowDialog() == DialogResult.OK)
            { goBack(tool.textBox1.Text); }
        }

        #endregion

        #region 核心方法 设置z轴

        /// <summary>
        /// Applies the z-order, then ticks backTop when the edited element's zIndex equals
        /// int.MaxValue (2147483647), the highest value an int can hold.
        /// </summary>
        public void goBack(string value)
        {
            SetZaxisValue(value.Trim());
            if (edit.style.getAttribute("zIndex").ToString() == "2147483647")
            {
                this.backTop.Checked = true;
            }
            else
            {
                this.backTop.Checked = false;
            }
        }

        private void SetZaxisValue(string value)
        {
            setText(value);
        }

        /// <summary>
        /// Non-integer text is ignored without a message. The kind of edit decides where the value
        /// goes: sublayers and 3D objects set it on ele, while any other kind sets it on every DIV
        /// whose lang is elementpanel and whose class is cls_clip, compared ignoring case. Without
        /// ele, an error message is shown instead.
        /// </summary>
        private void setText(string text)
        {
            if (ele != null)
            {
                int zIndex;
                if (!int.TryParse(text.ToString().Trim(), out zIndex)) return;
                if (getType(edit) == ConMenu.Filter.type.sublayer)
                {
                    ele.style.setAttribute("zIndex", zIndex, 0);
                }
                else if (getType(edit) == ConMenu.Filter.type.object3D)
                {
                    ele.style.setAttribute("zIndex", zIndex, 0);
                }
                else
                {
                    HTMLElementCollection ecf_clipGroup = (HTMLElementCollection)doc.all.tags("DIV");
                    for (int i = 0; i < ecf_clipGroup.length; i++)
                    {
                        mshtml.IHTMLElement elcf_clip = (mshtml.IHTMLElement)ecf_clipGroup.item(null, i);
                        if (elcf_clip.getAttribute("lang", 0) == null) continue;
                        if (elcf_clip.getAttribute("class", 0) == null) continue;
                        if ((elcf_clip.getAttribute("lang", 0).ToString().ToLower() == "elementpanel") && (elcf_clip.getAttribute("class", 0).ToString().ToLower() == "cls_clip"))
                        { elcf_clip.style.setAttribute("zIndex", zIndex, 0); }
                    }
                }
                SetScreenPreview();
            }
            else
            {
                MessageBox.Show( Elderel.ResourceLib.Resource.ControllerSetzerror);
            }
        }

        /// <summary>
        /// Returns the edited element's zIndex as text.
        /// </summary>
        private string getValue(string value)
        {
            return edit.style.getAttribute("zIndex").ToString() == "0" ? "0" : edit.style.getAttribute("zIndex").ToString();
        }
        #endregion

        #endregion

        #region 缩放

        /// <summary>
        /// 缩小菜单事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        void Zoom_Click(object sender, EventArgs e)
        {
            if (_SwitchKind)
            {
                // Steps down by 10 to a floor of 30, so 50 becomes 40 and 35 becomes 30. The new
                // zoom is saved to the configuration; outside thumbnail mode only the preview is
                // refreshed.
                _Zoom = _Zoom - 10 > 30 ? _Zoom - 10 : 30;
                Configer.Instance.ZOOM = _Zoom;
            }
            this.SetScreenPreview();
        }
        /// <summary>
        /// 放大菜单事件
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">参数</param>
        void EnZoom_Click(object sender, EventArgs e)
        {
            if (_SwitchKind)
            {
                // Steps up by 10 to a ceiling of 120, so 100 becomes 110 and 115 becomes 120.
                _Zoom = _Zoom + 10 < 120 ? _Zoom + 10 : 120;
                Configer.Instance.ZOOM = _Zoom;
            }
            this.SetScreenPreview();
        }

        #endregion

        #endregion

        #endregion

        #region editor templates

        #region ontology

        /// <summary>
        /// Created without a handle, so the first click of manageTemplate_Click takes the creation
        /// branch and replaces this instance.
        /// </summary>
        OntologyForm ontologyForm = new OntologyForm();

        /// <summary>
        /// Creates and shows a new background library window only when the previous one is
        /// disposed or has no handle yet. Otherwise it closes the current one, and the next click
        /// then recreates it.
        /// </summary>
        void manageTemplate_Click(object sender, EventArgs e)
        {
            if (ontologyForm.IsDisposed || !ontologyForm.IsHandleCreated)
            {
                // Lists system background images, brings the editor forward when clicked, and
                // opens as an owned form at the content bar's screen position.
                ontologyForm = new OntologyForm();
                ontologyForm.MaterialType = MaterialType.IMAGE;
                ontologyForm.MaterialSorter = MaterialSorter.BACKGROUND;
                ontologyForm.MaterialLocationType = MaterialLocationType.SYSTEM;
                ontologyForm.MouseDown += new MouseEventHandler(ontologyForm_MouseDown);
                ontologyForm.Navigate(FormApi.GetFormPatch(MaterialType.IMAGE, MaterialSorter.BACKGROUND, MaterialLocationType.SYSTEM));
                ontologyForm.Location = this.PointToScreen(this.japContentBar.Location);
                this.AddOwnedForm(ontologyForm);
                ontologyForm.Show(this);
                return;
            }
            if (ontologyForm.IsHandleCreated) ontologyForm.Close();
        }

        void ontologyForm_MouseDown(object sender, MouseEventArgs e)
        {
            this.BringToFront();
        }

        #endregion

        #region about template

        private void quotesTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A fresh dialog each time, listing system text materials, shown modally and centred
            // on the editor.
            OntologyForm ontologyForm = new OntologyForm();
            ontologyForm.MaterialType = MaterialType.TEXTS;
            ontologyForm.MaterialSorter = MaterialSorter.DEFAULT;
            ontologyForm.MaterialLocationType = MaterialLocationType.SYSTEM;
            ontologyForm.Navigate(FormApi.GetFormPatch(MaterialType.TEXTS, MaterialSorter.DEFAULT, MaterialLocationType.SYSTEM));
            this.AddOwnedForm(ontologyForm);
            ontologyForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ontologyForm.ShowDialog(this);
        }

        private void modelTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the quotes dialog, but listing system templates.
            OntologyForm ontologyForm = new OntologyForm();
            ontologyForm.MaterialType = MaterialType.TEMPLETE;
            ontologyForm.MaterialSorter = MaterialSorter.DEFAULT;
            ontologyForm.MaterialLocationType = MaterialLocationType.SYSTEM;
            ontologyForm.Navigate(FormApi.GetFormPatch(MaterialType.TEMPLETE, MaterialSorter.DEFAULT, MaterialLocationType.SYSTEM));
            this.AddOwnedForm(ontologyForm);
            ontologyForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ontologyForm.ShowDialog(this);
        }
        #endregion
        #endregion

        #region import scene

        private void imprortOnlyScene_Click(object sender, EventArgs e)
        {
        }

        private void imprortScene_Click(object sender, EventArgs e)
        {

        }

        private void CreateThreeDimensionalImageCode()
        {
            // Runs once per request: the flag is cleared, the stored string is put on the
            // clipboard, the side panel is toggled and the insert action is triggered.
            if (this.fWeiboChange)
            {
                this.fWeiboChange = false;
                Clipboard.SetText(this.fWeiboString);
                this.showHide_Click(null, null);
                this.btn_insert_Click(null, null);
            }
        }
        #endregion

        #region functional property

        private void btn_layer_Click(object sender, EventArgs e)
        {
            // btn_layer.Tag records whether the layer window is meant to be shown. Null or false
            // shows the window and stores true; true hides it and stores false.
            if (!((btn_layer.Tag as Boolean?) == true))
            {
                LayerDisplay();
                btn_layer.Tag = true;
            }
            else {
                LayerHide();
                btn_layer.Tag = false;
            }
        }

        private void LayerDisplay()
        {
            if (PayerForm != null)
            {
                if (!PayerForm.Visible)
                {
                    // The window is placed at panel1's screen position, but clamped so it fits:
                    // with panel1 at x = 1800, a 1920-pixel working area and a 200-pixel window, X
                    // becomes 1720. Y is limited by the editor's height, not the screen's.
                    int X = Math.Min(this.PointToScreen(this.panel1.Location).X, 
                                    Screen.GetWorkingArea(this).Width - PayerForm.Width);
                    int Y = Math.Min(this.PointToScreen(this.panel1.Location).Y,
                                    this.Height - PayerForm.Height);
                    PayerForm.Location = new Point(X, Y);
                    PayerForm.Show(this);
                    // The component filter is applied only when the configuration holds at least
                    // one filter.
                    if (Configer.Instance.FliterList != null && Configer.Instance.FliterList.Count > 0)
                    {
                        this.SetComponentFliter(Elderel.Controller.Concourse.Concourse.Instance.GetConcourse() as Elderel.Controller.IFliterSelector);
                    }
                }
            }
        }

        /// <summary>
        /// Only hides the window, so its controls and state are kept for the next LayerDisplay.
        /// </summary>
        private void LayerHide()
        {
            if (PayerForm != null)
            {
                if (PayerForm.Visible)
                {
                    PayerForm.Hide();
                }
            }
        }

        #endregion

        #endregion
    }
}
