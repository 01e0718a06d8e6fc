/*
 * Sets up the editor form and its editing surface: the constructor configures a scene either as a
 * single material item or as a template, and the methods below build the control toolbars, the
 * right-click menu, the font and size pickers and the zoom. Material editing looks up the
 * material, builds HTML markup for it in _SBContent (Video also writes a playlist file to disk),
 * and fills in the scene's numbering and template URL. LoadController must run before
 * Application_Idle does useful work, since the idle handler walks the tool buttons it creates and
 * is blocked by _InitToolCollectioning while they are built. Zoom input from the scroll bar or the
 * text box flows through SetZoom into SetScreen, which resizes the browser control from the
 * project resolution. The _Zoom value set here is also read by the context menu handler to place
 * the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Elderel.Controller;
using System.Drawing;
using SHDocVw;
using Elderel.Core.Facade;
using Elderel.Core.Command;
using Elderel.ResourceLib;

namespace Elderel.Controls.Editor
{
    public partial class EditorForm : Form
    {
        /// <summary>
        /// 编辑器初始化
        /// </summary>
        /// <param name="interactive">父窗口</param>
        /// <param name="guid">项目主键ID</param>
        /// <param name="url">项目URL</param>
        /// <param name="name">项目名称</param>
        /// <param name="isDown">编辑类型是否为素材</param>
        /// <param name="downType">素材类型，有：Material=单个的资源，Images</param>
        /// <param name="materialType"></param>
        public EditorForm(IWindowsStateInteractive interactive, string guid, string url, string name, bool isDown, string downType, string materialType, Size resolution)
            : this(interactive)
        {
            // The window title is set first; the chained this(interactive) constructor has already
            // run, so _Project and the designer controls exist when the fields below are assigned.
            this.Text = Resource.wdTemplateFiles;
            Scene sn = new Scene();

            sn.IsDown = isDown;
            // Trim is called on materialType, so a null argument throws here. The trimmed value
            // goes to the scene, but the switch below compares the untrimmed string.
            sn.SetMaterialType(materialType.Trim());
            // An empty size means no resolution was supplied, so 1024x768 is used instead. Later
            // steps (EditorUtil sizes, SetScreen, BindResolution) read this value, so it must be
            // set before them.
            if (resolution != Size.Empty)
                _Project.ProgrammeResolution = resolution;
            else
                _Project.ProgrammeResolution = new Size(1024, 768);
            #region 素材编辑器初始化
            if (isDown)
            {

                // Material branch: the project is treated as a project item, and the label starts
                // at a total play time of 0 seconds.
                _Project.Nature = ProgrammeNature.ProjectItem;
                this.lblSceneName.Text = Resource.tipsPlaytimeOfWhole + " 0 " + Resource.wdSec;
                // InitProjectData(guid) has to run before the next lines, because they read
                // _Project.ProgrammeID to name and number the new scene.
                InitProjectData(guid);
                sn.SceneID = Project.GetNewName("projectitem", this._Project.ProgrammeID);
                sn.SceneName = sn.SceneID;
                // The new item is placed after the highest existing order, so if the largest order
                // is 4 the scene gets Number 5.
                sn.Number = new ProjectInfo(this._Project.ProgrammeID).GetMaxItemOrder(_Project.ProgrammeID) + 1;
                sn.OperatePattern = OperateState.Insert;

                if (downType == "Material")
                {
                    // _SBContent is recreated only for the "Material" download type, and each case
                    // below clears it before writing its markup.
                    _SBContent = new StringBuilder();
                    // Five-character random suffix, added to element ids so repeated insertions of
                    // the same kind do not collide on id.
                    string randomCode = Tools.Instance().RandomCode(5);
                    string imgUrl = "";
                    string tagImgId = "";
                    // 400x400 is the default size. It stays in effect for Flash and Video, and for
                    // Image when the file is not found.
                    string width = "400";
                    string height = "400";
                    string oID = "";
                    // The resource lookup may replace the display name with a stored identifier.
                    // On any exception, or an empty result, the incoming name is kept as the file
                    // name.
                    try
                    {
                        oID = ResourceManageClass.GetResourceInfoData(materialType, name);
                    }
                    catch
                    {
                        oID = "";
                    }
                    if (!string.IsNullOrEmpty(oID))
                    {
                        name = oID;
                    }
                    string marID = "";
                    int zIndex = 1;
                    #region 根据素材的类型区分
                    switch (materialType)
                    {
                        // Image: the size comes from the file itself. Each dimension over 400 is
                        // halved, so a 1000x300 picture gives width "500" and height "300".
                        case "Image":
                            {
                                tagImgId = "ImgObject";
                                imgUrl = Application.StartupPath + @"\UserImages\" + name;
                                if (File.Exists(imgUrl))
                                {
                                    Image sprire = Image.FromFile(imgUrl.Replace('\\', Path.DirectorySeparatorChar));
                                    if (sprire.Width > 400)
                                    {
                                        width = (sprire.Width / 2).ToString();
                                    }
                                    else
                                    {
                                        width = sprire.Width.ToString();
                                    }
                                    if (sprire.Height > 400)
                                    {
                                        height = (sprire.Height / 2).ToString();
                                    }
                                    else
                                    {
                                        height = sprire.Height.ToString();
                                    }
                                }
                                _SBContent.Remove(0, _SBContent.Length);
                                // The img is absolutely positioned at the top-left corner with
                                // explicit pixel size, so the editor can move and resize it later.
                                _SBContent.Append("<img id=\"" + tagImgId + randomCode + "\" src=\"" + imgUrl + "\"  style=\"position:absolute; left:0px; top:0px; width:" + width + "px;height:" + height + "px;\" />");
                            }
                            break;
                        // Flash: an object element and a nested embed element point to the same
                        // file with the same id stem. The inline script copies the object's
                        // position, size and z-index to the embed at load time, so both stay
                        // aligned whichever one the browser renders.
                        case "Flash":
                            {
                                imgUrl = Application.StartupPath + @"\Flash\" + name;
                                tagImgId = "flashObject";
                                _SBContent.Remove(0, _SBContent.Length);
                                marID = tagImgId + randomCode;
                                zIndex = 1;
                                _SBContent.Append("<object component='flash' id=\"" + marID + "\" fullscreen=\"no\" style=\"z-index:" + zIndex + ";POSITION: absolute;left:0px; top:0px;\"  classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=\"" + width + "\" height=\"" + height + "\">");
                                _SBContent.Append("<param name=\"movie\" value=\"" + imgUrl + "\">");
                                _SBContent.Append("<param name=\"quality\" value=\"high\">");
                                _SBContent.Append("<param name=\"play\" value=\"1\">");
                                _SBContent.Append("<param name=\"wmode\" value=\"Windows\">");
                                _SBContent.Append("<embed style=\"position: absolute;z-index:" + zIndex + ";\" id=\"" + marID + "Embed\" name=\"" + marID + "Embed\" src=\"" + imgUrl + "\" quality=\"high\" width=\"" + width + "\" height=\"" + height + "\" wmode=\"Windows\" align=\"\" type=\"application/x-shockwave-flash\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=9,0,45,0\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />");
                                _SBContent.Append("<SCRIPT  type='text/javascript'>");
                                _SBContent.Append("(function(){");
                                _SBContent.Append(@"var o = document.getElementById(""" + marID + @"""); e = document.getElementById(""" + marID + "Embed\")" + "; if (o && e) { e.style.top = o.style.top; e.style.left = o.style.left; e.style.width = o.style.width; e.style.height = o.style.height; e.style.zIndex = o.style.zIndex; e.style.position = \'\'; }");
                                _SBContent.Append("})();");
                                _SBContent.Append("</SCRIPT>");
                                _SBContent.Append("</object>");
                            }
                            break;
                        // Video: a playlist file is written and referenced by a hidden placeholder
                        // img. Two player variants are added, each with a script that sizes the
                        // player from that placeholder.
                        case "Video":
                            {
                                imgUrl = Application.StartupPath + @"\Video\" + name;
                                tagImgId = "videoWplImg";
                                Guid g = Guid.NewGuid();
                                // The playlist file name joins the project guid with a fresh Guid,
                                // so each insertion writes a separate file and never overwrites an
                                // earlier one.
                                string fileNameWPL = guid + "_" + g.ToString() + ".wpl";
                                StringBuilder sb = new StringBuilder();
                                sb.Append("<?wpl version='1.0'?>");
                                sb.Append("<smil>");
                                sb.Append("<head>");
                                sb.Append("<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                sb.Append("<author>Elderel</author>");
                                sb.Append("<title>Videos List</title>");
                                sb.Append("</head>");
                                sb.Append("<body>");
                                sb.Append("<seq>");
                                // A media entry is added only when the video file exists;
                                // otherwise the playlist is written with an empty sequence.
                                if (File.Exists(imgUrl))
                                {
                                    sb.Append(@"<media src=""" + imgUrl + @"""/>");
                                }
                                sb.Append("</seq>");
                                sb.Append("</body>");
                                sb.Append("</smil>");
                                string wplFilePath = Application.StartupPath + @"\VideoPlayList\" + fileNameWPL;
                                // The playlist folder is created on first use so that the
                                // StreamWriter below can open its path.
                                if (!Directory.Exists(Application.StartupPath + @"\VideoPlayList\"))
                                {
                                    Directory.CreateDirectory(Application.StartupPath + @"\VideoPlayList\");
                                }
                                // The append flag is false, so the file is overwritten and UTF-8
                                // encoded.
                                using (StreamWriter sw = new StreamWriter(wplFilePath, false, Encoding.UTF8))
                                {
                                    sw.Write(sb.ToString());
                                }
                                marID = tagImgId;
                                zIndex = 1;
                                // The placeholder img carries the playlist path in its filename
                                // attribute. Regex.Replace doubles every backslash, so
                                // C:\App\VideoPlayList\x.wpl becomes C:\\App\\VideoPlayList\\x.wpl
                                // in the markup. The img is display:none and only provides
                                // position, size and z-index for the players.
                                _SBContent.AppendFormat("<IMG style='Z-INDEX: {0}; POSITION: absolute; WIDTH: {1}px; DISPLAY: none; HEIGHT: {2}px; TOP: {3}px; LEFT: {4}px' id='{5}' src='{6}' component='video'  fullscreen='no' filename='{7}' />", zIndex, width, height, 1, 1, marID, Application.StartupPath + @"\images\video.jpg", System.Text.RegularExpressions.Regex.Replace(wplFilePath, @"\\", @"\\"));
                                // The object player starts at 0x0. Its inner script runs only when
                                // the object's content is used as fallback, and it then sets
                                // ObjectSustain.Sustainable to false. The videoScript block
                                // further down checks this flag.
                                _SBContent.Append("<object classid=\"CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=5,1,52,701\" ");
                                _SBContent.Append("WIDTH=\"0\" HEIGHT=\"0\"  id=\"videoObjectContainer\" type=\"application/x-oleobject\" >");
                                _SBContent.Append("<script type=\"text/javascript\">");
                                _SBContent.Append("var ObjectSustain = ObjectSustain || {};");
                                _SBContent.Append("ObjectSustain.Sustainable = false;");
                                _SBContent.Append("</script>");
                                _SBContent.Append("</object>");
                                _SBContent.Append("<SCRIPT id='videoOjbectScript' type='text/javascript'>");
                                _SBContent.Append("(function(){");
                                _SBContent.Append("try{ ");
                                // If both the placeholder and the object exist, the object is
                                // given the playlist file and the placeholder's geometry.
                                // DisplaySize is set after a 400 ms delay, and any script error is
                                // swallowed so the page keeps loading.
                                _SBContent.Append("var oIMGWPL = document.getElementById('" + marID + "');");
                                _SBContent.Append("var oVideo = document.getElementById('videoObjectContainer');");
                                _SBContent.Append("if(oIMGWPL && oVideo){");
                                _SBContent.Append("var p = oIMGWPL.getAttribute('filename');");
                                _SBContent.Append("if(p){ oVideo.FileName = p;}");
                                _SBContent.Append("oVideo.AutoStart = true;");
                                _SBContent.Append("oVideo.AutoRewind = -1;");
                                _SBContent.Append("oVideo.AnimationAtStart = false;");
                                _SBContent.Append("oVideo.ShowControls = false;");
                                _SBContent.Append("oVideo.ClickToPlay = false;");
                                _SBContent.Append("oVideo.EnableContextMenu = true;");
                                _SBContent.Append("oVideo.EnablePositionControls = false;");
                                _SBContent.Append("oVideo.Balance = 0;");
                                _SBContent.Append("oVideo.ShowStatusBar = false;");
                                _SBContent.Append("oVideo.AutoSize = 0;");
                                _SBContent.Append("oVideo.PlayCount = 0;");
                                _SBContent.Append("oVideo.mute = 0;");
                                _SBContent.Append("oVideo.style.top = oIMGWPL.style.top;");
                                _SBContent.Append("oVideo.style.left = oIMGWPL.style.left;");
                                _SBContent.Append("oVideo.style.width = oIMGWPL.style.width;");
                                _SBContent.Append("oVideo.style.height = oIMGWPL.style.height;");
                                _SBContent.Append("oVideo.style.zIndex = oIMGWPL.style.zIndex;");
                                _SBContent.Append("oVideo.style.position = 'absolute';");
                                _SBContent.Append("setTimeout(function () { oVideo.DisplaySize = 4; }, 400);");
                                _SBContent.Append("}}catch(e){ }");
                                _SBContent.Append("})();");
                                _SBContent.Append("</SCRIPT>");
                                // The embed player starts at 0x0 with an empty src.
                                _SBContent.AppendFormat("<EMBED style='Z-INDEX: {0}; WIDTH: {1}px; HEIGHT: {2}px' id='{3}' type='application/vnd.ms-wpl' align=9 src='' mute='false' enablecontextmenu='0' WindowlessVideo='1' wmode='opaque' ShowControls='0' loop='true' autostart='true' />", zIndex, 0, 0, "videoContainer");
                                _SBContent.Append("<SCRIPT id='videoScript' type='text/javascript'>");
                                _SBContent.Append("(function(){");
                                _SBContent.Append("try{ ");
                                _SBContent.Append("var oIMGWPL = document.getElementById('" + marID + "');");
                                _SBContent.Append("if(oIMGWPL){");
                                _SBContent.Append("var oEmbed = document.getElementById('videoContainer');");
                                _SBContent.Append("if(oEmbed){");
                                // If the object fell back (Sustainable === false), the embed takes
                                // over the placeholder's geometry and the placeholder stays
                                // hidden. Otherwise the embed is stopped and removed from the
                                // page, so only one player remains.
                                _SBContent.Append("if (ObjectSustain && ObjectSustain.Sustainable === false) {");
                                _SBContent.Append("oEmbed.style.top = oIMGWPL.style.top;");
                                _SBContent.Append("oEmbed.style.left = oIMGWPL.style.left;");
                                _SBContent.Append("oEmbed.style.width = oIMGWPL.style.width;");
                                _SBContent.Append("oEmbed.style.height = oIMGWPL.style.height;");
                                _SBContent.Append("oEmbed.style.zIndex = oIMGWPL.style.zIndex;");
                                _SBContent.Append("oEmbed.style.position = 'absolute';");
                                _SBContent.Append("oIMGWPL.style.display='none';");
                                _SBContent.Append("} else { try { oEmbed.stop(); } catch (ex) { } oEmbed.parentNode.removeChild(oEmbed); }");
                                _SBContent.Append("} ");
                                _SBContent.Append("}");
                                _SBContent.Append("}catch(e){ }");
                                _SBContent.Append("})();");
                                _SBContent.Append("</SCRIPT>");
                            }
                            break;
                        // Template: the content is only the background image path, not HTML
                        // markup.
                        case "Template":
                            {
                                imgUrl = Application.StartupPath + @"\TemplateImages\" + name;
                                tagImgId = "";
                                _SBContent.Remove(0, _SBContent.Length);
                                _SBContent.Append(imgUrl.ToString());
                            }
                            break;
                        case "Motherboard":
                            {
                                // Motherboard ignores the incoming url and builds the template
                                // path from the name, e.g. name "A" gives
                                // \Project\Motherboard\A.html.
                                url = @"\Project\Motherboard\" + name + ".html";
                                sn.TemplateURL = url;
                            }
                            break;
                        case "Weiboboard":
                            {
                                // Weiboboard keeps the url passed by the caller as the template
                                // URL.
                                sn.TemplateURL = url;
                            }
                            break;
                    }
                    #endregion
                }

                // This check uses the scene's parsed material type rather than downType, so it
                // also applies when downType is not "Material". Resolution switching is turned on,
                // template, add and delete controls are locked, and the scene timing is fixed at
                // 7200.
                if (sn.MaterialType == MaterialType.Weiboboard)
                {
                    cbxResolution.MyControl.SelectedIndexChanged += new EventHandler(cbxResolution_SelectedIndexChanged);
                    label2.Visible = true;
                    cbxResolution.Visible = true;
                    template.Enabled = false;
                    btn_Del.Enabled = false;
                    btn_Add.Visible = false;
                    sn.Timing = 7200;
                }
            }

            #endregion
            #region  母版初始化
            else
            {

                // Template branch: the project is a motherboard item, and only resolution
                // selection and the back button stay in the toolbar.
                _Project.Nature = ProgrammeNature.MotherboardItem;
                this.lblSceneName.Text = Resource.wdTemplateName;
                cbxResolution.MyControl.SelectedIndexChanged += new EventHandler(cbxResolution_SelectedIndexChanged);


                // Both url and name must be non-empty to open an existing template in Update mode
                // with a read-only name. If either is missing, a new template is started in Insert
                // mode with a blank project.
                if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(name))
                {
                    this.InitProjectData(guid);
                    sn.TemplateID = guid;
                    sn.TemplateURL = url;
                    sn.OperatePattern = OperateState.Update;
                    sn.SceneName = name;
                    txtSceneName.ReadOnly = true;
                }
                else
                {
                    this.InitProjectData();
                    sn.OperatePattern = OperateState.Insert;
                }
                lblPlayTime.Visible = false;
                lblmiao.Visible = false;
                toolStripCheckBox3.Visible = false;
                btnNew.Visible = false;
                btnSaveAll.Visible = false;
                btnPublish.Visible = false;

                label2.Visible = true;
                cbxResolution.Visible = true;
                btn_back.Visible = true;
            }
            #endregion

            // The scene becomes current only after every branch has set it up, so later editor
            // code sees the final IDs, URL and operation mode.
            _CurrentScene = sn;

            // The shared EditorUtil instance is given the project id, the canvas size in pixels
            // and this form, so other components can reach them. This runs after the resolution
            // fallback, so a missing resolution gives 1024x768 here.
            EditorUtil.Instance.ProjectId = _Project.ProgrammeID;
            EditorUtil.Instance.EditorWidth = _Project.ProgrammeResolution.Width;
            EditorUtil.Instance.EditorHeight = _Project.ProgrammeResolution.Height;
            EditorUtil.Instance.EditorForm = this;

        }

        /// <summary>
        /// 鼠标右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {

            // Setting ReturnValue to false suppresses the browser's own context menu so that
            // contextMenuStrip1 is shown in its place.
            e.ReturnValue = false;

            auto_cutToolStripMenuItem1.Enabled = this.CanCut();
            auto_copyToolStripMenuItem2.Enabled = this.CanCopy();
            auto_pasteToolStripMenuItem3.Enabled = this.CanPaste();
            auto_deleteToolStripMenuItem.Enabled = this.CanDelete();

            // GetSelectionId distinguishes three cases. Null means nothing is selected: arrange
            // items are disabled and every Modify item is hidden. An empty string means an element
            // without an id: arrange items are enabled but Modify items are hidden. A non-empty id
            // is matched against each controller's IDTag.
            string selectedId = GetSelectionId();
            if (selectedId != null)
            {
                auto_forwardToolStripMenuItem.Enabled = true;
                auto_backwardToolStripMenuItem.Enabled = true;
                auto_topToolStripMenuItem.Enabled = true;
                auto_bottomToolStripMenuItem.Enabled = true;

                if (selectedId.Length > 0)
                {
                    bool show = false;

                    // A Modify item is shown when its controller's non-empty IDTag occurs anywhere
                    // inside the selected id. Ids whose part before the first underscore is
                    // "marquee" never show one. The separator is visible only if at least one item
                    // was shown.
                    foreach (ToolStripItem cMenu in _meunCollection)
                    {
                        ToolStripItem toolItem = (ToolStripItem)cMenu;
                        IMenuShowing t = toolItem.Tag as IMenuShowing;
                        if (selectedId.IndexOf(t.IDTag) != -1 && t.IDTag.Length > 0)
                        {
                            if (selectedId.Split('_')[0] == "marquee")
                            {
                                // 属性菜单
                                toolItem.Visible = false;
                            }
                            else
                            {
                                toolItem.Visible = true;
                                show = true;
                            }
                        }
                        else
                        {
                            toolItem.Visible = false;
                        }
                    }
                    this.first_toolStripSeparator6.Visible = show;
                }
                else
                {
                    foreach (ToolStripItem cMenu in _meunCollection)
                    {
                        ToolStripItem toolItem = (ToolStripItem)cMenu;
                        toolItem.Visible = false;
                    }
                    this.first_toolStripSeparator6.Visible = false;
                }
            }
            else
            {
                auto_forwardToolStripMenuItem.Enabled = false;
                auto_backwardToolStripMenuItem.Enabled = false;
                auto_topToolStripMenuItem.Enabled = false;
                auto_bottomToolStripMenuItem.Enabled = false;
                foreach (ToolStripItem cMenu in _meunCollection)
                {
                    ToolStripItem toolItem = (ToolStripItem)cMenu;
                    toolItem.Visible = false;
                }
                this.first_toolStripSeparator6.Visible = false;
            }

            // A zoom outside 1..200 is treated as 100%. The mouse position is scaled by the zoom
            // and offset by the browser's location, plus 50 pixels down. For example, zoom 150,
            // mouse (100,40) and browser at (10,20) give menu position (160,130).
            if (_Zoom < 1 || _Zoom > 200) { _Zoom = 100; }
            double m = _Zoom / 100.0;
            Point p = new Point(this.webBrowser.Location.X + (int)(e.ClientMousePosition.X * m), this.webBrowser.Location.Y + (int)(e.ClientMousePosition.Y * m) + 50);
            contextMenuStrip1.Show(this, p);
        }

        private void Document_LosingFocus(object sender, HtmlElementEventArgs e)
        {
            // When the document loses focus, ClearSuperfluous is run over the loaded controllers,
            // but only after LoadController has created some.
            if (_controllers != null && _controllers.Count > 0)
            {
                this.ClearSuperfluous(this._controllers);
            }
        }
        /// <summary>
        /// 添加所有控件类
        /// </summary>
        public void LoadController()
        {
            // While this flag is true, Application_Idle skips its work, so it never walks
            // _toolCollection while buttons are still being added.
            _InitToolCollectioning = true;
            IEnumerator<KeyValuePair<string, Type>> enumerator = ControllerFactory.Instance.Types.GetEnumerator();
            // Holds the first letter of the previous key. Its start value is longer than one
            // character and cannot match, so a separator is added before the first button.
            string titleFirstWord = "first";
            int s = 0;
            this._controllers = new List<BaseController>();
            while (enumerator.MoveNext())
            {
                // One controller is created per registered type through its parameterless
                // constructor. Only controllers with a non-empty IDTag are registered with the
                // builder, but every result is added to _controllers.
                BaseController controller = Activator.CreateInstance(enumerator.Current.Value) as BaseController;
                if (controller != null && controller.IDTag != null && controller.IDTag.Length > 0)
                {
                    _ControllerBuilder.AddControllers(controller);
                    controller.ControllerBuilder = _ControllerBuilder;
                }
                _controllers.Add(controller);
                string key = enumerator.Current.Key;
                // A separator goes into toolStrip2 each time the first letter of the key changes.
                // For keys a1, a2, b1 this gives separator, a1, a2, separator, b1. Separators
                // always go to toolStrip2, even when the button goes to the typeset strip.
                string title = key.Substring(0, 1);
                if (titleFirstWord != title)
                {
                    ToolStripSeparator tss = new ToolStripSeparator();
                    tss.Name = "auto_ToolStripSeparator_" + s.ToString();
                    toolStrip2.Items.Add(tss);
                    s++;
                    titleFirstWord = title;
                }
                ToolStripButton tb = new ToolStripButton();
                tb.DisplayStyle = ToolStripItemDisplayStyle.Image;
                // The button's Tag holds its controller; the click handlers and Application_Idle
                // read it back from there.
                tb.Image = controller.BgImg;
                tb.ImageTransparentColor = Color.Magenta;
                tb.ToolTipText = controller.Description;
                tb.Name = key;
                tb.Click += new EventHandler(toolButton_Click);
                tb.Tag = controller;
                tb.MouseEnter += new EventHandler(this.MouseHand);
                tb.MouseLeave += new EventHandler(this.MouseDefault);
                // Keys starting with "t" or "T" go to the typesetting strip; all others go to the
                // main control strip.
                if (enumerator.Current.Key.StartsWith("t", StringComparison.OrdinalIgnoreCase))
                {
                    typesetToolStrip.Items.Add(tb);
                }
                else
                {
                    toolStrip2.Items.Add(tb);
                }
                _toolCollection.Add(tb);
                // Controllers that support modification get a "Modify" context menu item. Each one
                // is inserted at index 0, so the last one loaded appears at the top. It is
                // recorded in _meunCollection so Document_ContextMenuShowing can show or hide it.
                if (controller.IsModify)
                {
                    ToolStripMenuItem mb = new ToolStripMenuItem();
                    mb.Name = "menu_" + key;
                    mb.Click += new EventHandler(menuItem_Click);
                    mb.Tag = controller;
                    mb.Text = Resource.wdModify;
                    mb.MouseEnter += new EventHandler(this.MouseHand);
                    mb.MouseLeave += new EventHandler(this.MouseDefault);
                    this.contextMenuStrip1.Items.Insert(0, mb);
                    this._meunCollection.Add(mb);
                }
            }
            // Runs only after every controller has been created and registered.
            this.InitBaseControllerControls();
            _InitToolCollectioning = false;
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mb = (ToolStripMenuItem)sender;
            BaseController controller = (BaseController)mb.Tag;
            // Edits the selected element using the controller stored on the menu item.
            this.EditorUpdate(controller);
        }

        private void toolButton_Click(object sender, EventArgs e)
        {
            ToolStripButton tb = (ToolStripButton)sender;

            BaseController controller = (BaseController)tb.Tag;
            // The controller's element is inserted first. Then an IDTag in the form "kind!value"
            // triggers extra handling: "WeiboObject!page.html" stores the full tag, resets
            // fWeiboChange and navigates to page.html. "3DImageInFlash!path" stores only the
            // trimmed path.
            this.EditorInsert(controller);
            if (controller.IDTag != null && controller.IDTag.Split('!').Length > 1)
            {
                string ct;
                if (controller.IDTag.Split('!')[0].ToString().Trim() == "WeiboObject")
                {
                    this.fWeiboString = controller.IDTag;
                    this.fWeiboChange = false;
                    ct = controller.IDTag.Split('!')[1].ToString();
                    this.Navigate(ct);
                }
                else if (controller.IDTag.Split('!')[0].ToString().Trim() == "3DImageInFlash")
                {
                    this.f3DImgInFlashFilePath = controller.IDTag.Split('!')[1].ToString().Trim();
                }
            }
        }

        #region 刷新控制条

        /// <summary>
        /// 可重用控制项，每隔一定时间检查一次可重用控制项状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Runs when the message queue goes idle, so it repeats often. Everything is skipped
            // until LoadController has finished.
            if (!_InitToolCollectioning)
            {
                SetupKeyListener();

                // The tool collection is read under _LockToolCollection so it is not walked while
                // it changes under the same lock.
                lock (_LockToolCollection)
                {
                    if (_toolCollection != null)
                    {
                        foreach (ToolStripItem item in _toolCollection)
                        {
                            if (item.Tag != null)
                            {
                                ToolStripButton tb = (ToolStripButton)item;
                                BaseController controller = tb.Tag as BaseController; //动态插入DOM
                                if (controller != null)
                                {
                                    // Only the controllers whose description equals the Redo, Undo
                                    // or Create Link text re-insert their DOM on each idle pass;
                                    // other controllers are left alone.
                                    if (controller.Description == Resource.wdRedo || controller.Description == Resource.wdUndo || controller.Description == Resource.wdCreateLink)
                                    {
                                        controller.InsertDom(Document);
                                    }
                                }

                                // Controllers that implement ICheck set their button's enabled and
                                // checked state, so the toolbar follows the current selection.
                                ICheck iCheck = tb.Tag as ICheck;
                                if (iCheck != null)
                                {
                                    tb.Enabled = iCheck.OjbectEnabled();
                                    tb.Checked = iCheck.ObjectChecked();
                                }
                            }
                        }
                    }
                    this.UpdateFontComboBox();
                    this.UpdateFontSizeComboBox();
                }
            }
        }

        protected void UpdateFontSizeComboBox()
        {
            // Skipped while the box has focus, so a size the user is typing is not overwritten.
            if (!auto_fontSizeComboBox.Focused)
            {
                int fontsize; string str = string.Empty;
                try
                {
                    // Reads the browser's FontSize command value for the selection. On an
                    // exception str stays empty, and the finally block sets the box to "0".
                    str = doc.queryCommandValue("FontSize").ToString().Trim(); //获取当前选中内容的字号
                }
                catch { }
                finally
                {
                    // An integer value different from the box text replaces it, e.g. "3". A
                    // non-integer value, such as an empty string for a mixed selection, shows "0".
                    // The updatingFontSize flag stops fontSizeComboBox_TextChanged from applying
                    // the new text back to the document.
                    if (int.TryParse(str, out fontsize))
                    {
                        if (str != auto_fontSizeComboBox.Text)
                        {
                            updatingFontSize = true;
                            this.auto_fontSizeComboBox.Text = str;
                            updatingFontSize = false;
                        }
                    }
                    else
                    {
                        updatingFontSize = true;
                        this.auto_fontSizeComboBox.Text = "0";
                        updatingFontSize = false;
                    }
                }
            }
        }
        private void UpdateFontComboBox()
        {
            // Same pattern for the font name: no update while focused, and updatingFontName keeps
            // fontComboBox_TextChanged from firing a format change. A null FontName leaves the box
            // unchanged.
            if (!auto_fontComboBox.Focused)
            {
                FontFamily fontfamily;
                fontfamily = FontName;
                if (fontfamily != null)
                {
                    string fontname = fontfamily.Name;
                    if (fontname != auto_fontComboBox.Text)
                    {
                        updatingFontName = true;
                        this.auto_fontComboBox.Text = fontname;
                        updatingFontName = false;
                    }
                }
            }
        }
        #endregion

        #region 设置字体和字号

        /// <summary>
        /// 设置字体下拉列表，获取系统中所有的字体
        /// </summary>
        private void SetupFontComboBox()
        {
            // index follows the position in FontFamily.Families, which is also the item's index in
            // the combo box, since names are added in the same order.
            int index = 0;
            bool match = false;
            AutoCompleteStringCollection templist = new AutoCompleteStringCollection();
            foreach (FontFamily family in FontFamily.Families)
            {
                auto_fontComboBox.Items.Add(family.Name);
                templist.Add(family.Name);
                // The first family in enumeration order whose name is Arial, Times New Roman or
                // the localized SongTi name is selected. If none of them is installed, item 0 is
                // selected.
                if (match != true)
                {
                    //strtrim可以获取到原文件的未尾空格。现在改strtrim为trim（去除字符串的前后空格）                    
                    if (family.Name.ToString().Trim() == "Arial")
                    {
                        auto_fontComboBox.SelectedIndex = index;
                        match = true;

                    }
                    else if (FontFamily.Families[index].ToString().Trim() == "Times New Roman")
                    {
                        auto_fontComboBox.SelectedIndex = index;
                        match = true;
                    }
                    else if (FontFamily.Families[index].ToString().Trim() == Resource.wdSongTi)
                    {
                        auto_fontComboBox.SelectedIndex = index;
                        match = true;
                    }
                }
                index++;

            }
            if (!match) auto_fontComboBox.SelectedIndex = 0;

            // The TextChanged handler is attached only after the initial selection, so filling the
            // list does not apply a font to the document.
            auto_fontComboBox.TextChanged += new EventHandler(fontComboBox_TextChanged);
            // Suggestions come from the same installed font names that fill the list.
            auto_fontComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            auto_fontComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            auto_fontComboBox.AutoCompleteCustomSource = templist;
        }
        private void fontComboBox_TextChanged(object sender, EventArgs e)
        {
            // Ignored while code is setting the text itself.
            if (updatingFontName) return;

            FontFamily f;
            try
            {
                // The FontFamily constructor throws for a name that is not an installed family. In
                // that case the box goes back to the current font's name and nothing is applied.
                f = new FontFamily(auto_fontComboBox.Text);
            }
            catch (Exception)
            {
                updatingFontName = true;
                auto_fontComboBox.Text = FontName.GetName(0);
                updatingFontName = false;
                return;
            }
            FontName = f;
        }

        /// <summary>
        /// 设置字号下拉列表
        /// </summary>
        private void SetupFontSizeComboBox()
        {
            // The handler is attached after SelectedIndex = 0, so the default selection is not
            // applied as formatting. fontSizeArry must contain at least one entry, or setting
            // index 0 throws.
            foreach (string fontSize in fontSizeArry)
                auto_fontSizeComboBox.Items.Add(fontSize);
            auto_fontSizeComboBox.SelectedIndex = 0;
            auto_fontSizeComboBox.TextChanged += new EventHandler(fontSizeComboBox_TextChanged);
        }

        private void fontSizeComboBox_TextChanged(object sender, EventArgs e)
        {
            if (updatingFontSize) return;

            // Blank or whitespace-only text is ignored; any other text is passed trimmed to
            // formatFont as the font size.
            if (auto_fontSizeComboBox.Text.Trim() != "")
            {
                formatFont("fontsize", auto_fontSizeComboBox.Text.Trim());
            }
        }
        #endregion

        /// <summary>
        /// 设置编辑器大小
        /// </summary>
        protected void SetScreen()
        {
            // Draws the canvas at 100% of the project resolution.
            SetScreen(100);
        }

        /// <summary>
        /// 设置画面
        /// </summary>
        /// <param name="value"></param>
        protected void SetScreen(int value)
        {
            // The browser is sized to the resolution scaled by value percent, e.g. 1024x768 at 50
            // gives 512x384.
            double m = value / 100.0;
            this.webBrowser.Width = (int)(_Project.ProgrammeResolution.Width * m);
            this.webBrowser.Height = (int)(_Project.ProgrammeResolution.Height * m);
            int h = 0;
            // Unless btn_layer.Tag is true, the layer panel's width is added to the x position of
            // the end marker. The marker is placed 15 pixels below the bottom of the browser.
            bool? showPayer = btn_layer.Tag as bool?;
            if (showPayer == null || showPayer == false)
            {
                h = PayerForm.Width;
            }
            label_end.Location = new Point(this.webBrowser.Width + h, this.webBrowser.Location.Y + this.webBrowser.Height + 15);
            moveXY(true);
        }

        #region 缩放量

        private void zoomScroll_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling applies the zoom first and then shows the same value in the text box.
            int zoom = zoomScroll.Value;
            SetZoom(zoom);
            this.zoomText.Text = zoom.ToString();
        }

        private void zoomText_LostFocus(object sender, EventArgs e)
        {
            zoomTextSetZoom();
        }

        private void zoomText_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter applies the typed zoom, the same as when the box loses focus.
            if (Keys.Return.Equals(e.KeyCode))
            {
                zoomTextSetZoom();
            }
        }

        private void zoomTextSetZoom()
        {
            string value = this.zoomText.Text.Trim();
            // Full-width digits are converted first, so a value typed with an East Asian input
            // method still parses.
            value = this.ToDBC(value);
            int z = 1;
            // Parsed values are clamped to 20..200, and the box is rewritten when clamped: "２５０"
            // becomes 250 and then 200. Text that does not parse is replaced with the scroll bar's
            // current value.
            if (int.TryParse(value, out z))
            {
                if (z > 200)
                {
                    z = 200;
                    this.zoomText.Text = z.ToString();
                }
                else if (z < 20)
                {
                    z = 20;
                    this.zoomText.Text = z.ToString();
                }
                this.zoomScroll.Value = z;
                SetZoom(z);
            }
            else
            {
                this.zoomText.Text = this.zoomScroll.Value.ToString();
            }
        }

        private void SetZoom(int zoom)
        {
            // Nothing happens when the zoom is unchanged, so repeated scroll events at the same
            // value cause no extra work.
            if (_Zoom != zoom)
            {
                _Zoom = zoom;

                object o = zoom;
                // No ActiveX browser (Mono): only the control is resized.
                IWebBrowser2 iorder = NoBrowserEngine ? null : webBrowser.ActiveXInstance as IWebBrowser2;
                object obj2 = IntPtr.Zero;

                // With an ActiveX browser, optical zoom is applied at zoom percent without a
                // prompt. The control is then resized in either case, so the page and its frame
                // scale together.
                if (iorder != null)
                    iorder.ExecWB(OLECMDID.OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, ref o, ref obj2);
                this.SetScreen(zoom);
            }

        }
        #endregion

        /// <summary>
        /// 将全角转为半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // The ideographic space U+3000 becomes an ordinary space.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                // The full-width forms U+FF01..U+FF5E map to ASCII by subtracting 65248 (0xFEE0),
                // e.g. '１' (65297) becomes '1' (49). All other characters are unchanged.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }

            return new string(c);
        }

        private void BindResolution()
        {
            this.cbxResolution.Items.Clear();
            // Fixed list of landscape and portrait resolutions, written as width*height.
            string[] arrResolution = new string[] { "800*600", "1024*768", "1280*720", "1280*800", "1366*768", "1920*1080", "768*1024", "720*1280", "800*1280", "768*1366", "1080*1920" };
            this.cbxResolution.Items.AddRange(arrResolution);
            string strResolution;
            // The current project resolution is selected using the same width*height format, e.g.
            // 1024*768.
            strResolution = string.Format("{0}*{1}", _Project.ProgrammeResolution.Width, _Project.ProgrammeResolution.Height);
            this.cbxResolution.MyControl.SelectedItem = strResolution;
        }
    }
}
