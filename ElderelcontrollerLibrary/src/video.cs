/*
 * Inserts, edits and removes a video in the HTML editing document. InsertVideo takes a file path
 * and size from VideoDialog and builds one markup block: a hidden placeholder IMG, an OBJECT
 * player, an EMBED player and two scripts that copy the placeholder's box onto the players. It
 * inserts that block and registers it as an item with ControllerBuilder. The helper elements use
 * fixed ids, so CreateID, GetID and AccordIDRule collapse them onto IDTag, and GetContent and
 * RemoveContent treat all five elements as one unit. ReplaceVideoMethod reads the selected
 * placeholder's attributes back into the dialog and writes the new choice onto the placeholder and
 * the EMBED.
 */
using System;
using System.Text;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Core.Command;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 插入视频
    /// </summary>
    [ControllerAttribute("e10video", Description = "", Author = "", CreateDate = "")]
    public class video : BaseController
    {
        #region

        /// <summary>
        /// 视频组件对话框
        /// </summary>
        private VideoDialog videoDialog = null;
        #endregion

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public video()
        {
            // IDTag is the id that CreateID returns for every item. It is also the prefix of the
            // random placeholder id used when no builder supplies an id.
            IDTag ="videoWplImg";          //“插入视频”
            this.IsModify = true;
            Description = Resource.wdInsertVideo;
            BgImg = Resource.tb_media;
        }
        #endregion

        #region 点击插入按钮
        /// <summary>
        /// 点击插入按钮
        /// </summary>
        protected override void ClickInsert()
        {
            this.InsertVideo();
        }

        /// <summary>
        /// 插入视频
        /// </summary>
        public void InsertVideo()
        {
            // A new dialog is made on every insert, and the field is set back to null when the
            // method finishes normally.
            videoDialog = new VideoDialog();
            if (videoDialog.ShowDialog() == DialogResult.OK)
            {
                VideoComponent component = videoDialog.Component;
                //视频文件的物理路径
                string filePath = component.FilePath;
                // A cancelled dialog or an empty path inserts nothing.
                if (!string.IsNullOrEmpty(filePath))
                {
                    StringBuilder temp = new StringBuilder();
                    Random r = new Random();
                    // Next(100000) gives 0 to 99999, so the fallback id looks like
                    // videoWplImg4821.
                    int randNum = r.Next(100000);

                    string innerWidth, innerHeight, isFullScreen;

                    // Full page mode takes the editor's current size, and zoom mode takes the size
                    // chosen in the dialog. Both go into the placeholder style as pixel widths and
                    // heights.
                    if (component.DisplayMode == DisplayMode.FullPage)
                    {
                        isFullScreen = "yes";
                        innerWidth = EditorUtil.Instance.EditorWidth.ToString();
                        innerHeight = EditorUtil.Instance.EditorHeight.ToString();
                    }
                    else
                    {
                        isFullScreen = "no";
                        innerWidth = component.DisplayZoom.Width.ToString();
                        innerHeight = component.DisplayZoom.Height.ToString();
                    }
                    string host_id = this.IDTag + randNum.ToString();
                    int dataZindex = 0;
                    IInitialControllerConcourseItem initial = null;
                    IControllerConcourseItem item = null;
                    // With no builder, or when the builder returns no item, the random id and
                    // z-index 0 stay, and no initial item is kept for storing content.
                    if (this.ControllerBuilder != null)
                    {
                        item = this.ControllerBuilder.NewControllerItem(this);
                        if (item != null)
                        {
                            host_id = item.ID();
                            dataZindex = item.ZIndex();
                            initial = this.ControllerBuilder.GetInitialItem(item);
                        }
                    }

                    //修改第一版本中IE中路径双斜杠的问题
                    string element_src = Regex.Replace(filePath, @"\\", @"\\");
                    // The placeholder IMG is hidden, absolutely placed at 1,1 and sized to the
                    // chosen width and height. ReplaceVideoMethod later reads its fullscreen and
                    // filename attributes back. element_src has every backslash doubled, because a
                    // .NET replacement string treats backslash literally: C:\v\a.wmv becomes
                    // C:\\v\\a.wmv.
                    temp.AppendFormat("<IMG style='Z-INDEX: {0}; POSITION: absolute; WIDTH: {1}px; DISPLAY: none; HEIGHT: {2}px; TOP: {3}px; LEFT: {4}px' id='{5}' src='{6}' component='video'  fullscreen='{7}' filename='{8}' />", dataZindex, innerWidth, innerHeight, 1, 1, host_id, Application.StartupPath + @"\images\video.jpg", isFullScreen, element_src);

                    // The OBJECT is created with zero size. The script nested inside it sets
                    // ObjectSustain.Sustainable to false, and the EMBED script further down uses
                    // that flag to decide which player to keep.
                    temp.Append(
                    "<object classid=\"CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95\" codebase=\"http://activex.microsoft.com/activex/controls/mplayer/en/nsmp2inf.cab#Version=5,1,52,701\" WIDTH=\"0\" HEIGHT=\"0\"  id=\"videoObjectContainer\" type=\"application/x-oleobject\" >"
                   + "<script type=\"text/javascript\">"
                   + "var ObjectSustain = ObjectSustain || {};"
                   + "ObjectSustain.Sustainable = "
                   + "false;"
                   + "</script>"
                   + "</object>"
                    );

                    // When this script runs, it looks up the placeholder by host_id and the OBJECT
                    // by its fixed id, and does nothing if either is missing. It sets the OBJECT's
                    // file from the placeholder's filename attribute, turns off controls and
                    // status bar, and gives the OBJECT the placeholder's position, size and
                    // z-index. Any error is swallowed.
                    temp.Append("<SCRIPT id='videoOjbectScript' type='text/javascript'>");
                    temp.Append("(function(){");
                    temp.Append("try{ ");
                    temp.Append("var oIMGWPL = document.getElementById('" + host_id + "');");
                    temp.Append("var oVideo = document.getElementById('videoObjectContainer');");
                    temp.Append("if(oIMGWPL && oVideo){");
                    temp.Append("var p = oIMGWPL.getAttribute('filename');");
                    temp.Append("if(p){ oVideo.FileName = p;}");
                    temp.Append("oVideo.AutoStart = true;");
                    temp.Append("oVideo.AutoRewind = -1;");
                    temp.Append("oVideo.AnimationAtStart = false;");
                    temp.Append("oVideo.ShowControls = false;");
                    temp.Append("oVideo.ClickToPlay = false;");
                    temp.Append("oVideo.EnableContextMenu = true;");
                    temp.Append("oVideo.EnablePositionControls = false;");
                    temp.Append("oVideo.Balance = 0;");
                    temp.Append("oVideo.ShowStatusBar = false;");
                    temp.Append("oVideo.AutoSize = 0;");
                    temp.Append("oVideo.PlayCount = 0;");
                    temp.Append("oVideo.mute = 0;");
                    temp.Append("oVideo.style.top = oIMGWPL.style.top;");
                    temp.Append("oVideo.style.left = oIMGWPL.style.left;");
                    temp.Append("oVideo.style.width = oIMGWPL.style.width;");
                    temp.Append("oVideo.style.height = oIMGWPL.style.height;");
                    temp.Append("oVideo.style.zIndex = oIMGWPL.style.zIndex;");
                    temp.Append("oVideo.style.position = 'absolute';");
                    temp.Append("setTimeout(function () { oVideo.DisplaySize = 4; }, 400);");
                    temp.Append("}}catch(e){ }");
                    temp.Append("})();");
                    temp.Append("</SCRIPT>");
                    // The EMBED starts at zero width and height under the fixed id videoContainer.
                    // It only gets a visible box from the script that follows.
                    temp.AppendFormat("<EMBED style='Z-INDEX: {0}; WIDTH: {1}px; HEIGHT: {2}px' id='{3}' type='application/vnd.ms-wpl' align=9 src=\"" + element_src + "\" mute='false' enablecontextmenu='0' WindowlessVideo='1' wmode='opaque' ShowControls='0' loop='true' autostart='true' />", dataZindex, 0, 0, "videoContainer");
                    temp.Append("<SCRIPT  id='videoScript'  type='text/javascript'>");
                    temp.Append("(function(){");
                    temp.Append("try{ ");
                    temp.Append("var oIMGWPL = document.getElementById('" + host_id + "');");
                    temp.Append("if(oIMGWPL){");
                    temp.Append("var oEmbed = document.getElementById('videoContainer');");
                    temp.Append("if(oEmbed){");
                    // When ObjectSustain.Sustainable is exactly false, the EMBED takes the
                    // placeholder's box and the placeholder is hidden; any other value stops and
                    // removes the EMBED. If ObjectSustain was never defined, the reference throws,
                    // and the catch leaves the EMBED at zero size.
                    temp.Append("if (ObjectSustain && ObjectSustain.Sustainable === false) {");
                    temp.Append("oEmbed.style.top = oIMGWPL.style.top;");
                    temp.Append("oEmbed.style.left = oIMGWPL.style.left;");
                    temp.Append("oEmbed.style.width = oIMGWPL.style.width;");
                    temp.Append("oEmbed.style.height = oIMGWPL.style.height;");
                    temp.Append("oEmbed.style.zIndex = oIMGWPL.style.zIndex;");
                    temp.Append("oEmbed.style.position = 'absolute';");
                    temp.Append("oIMGWPL.style.display='none';");
                    temp.Append("} else { try { oEmbed.stop(); } catch (ex) { } oEmbed.parentNode.removeChild(oEmbed); }");
                    temp.Append("} ");
                    temp.Append("}");
                    temp.Append("}catch(e){ }");
                    temp.Append("})();");
                    temp.Append("</SCRIPT>");

                    bool createController = false;
                    try
                    {
                        // Items this controller already registered are removed, with their markup,
                        // before the new block goes in. Every inserted block reuses the same fixed
                        // ids, and GetElementById returns only one element per id.
                        if (this.ControllerBuilder != null && this.ControllerBuilder.Concourse() != null)
                        {
                            IControllerConcourseItem[] citems = this.ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(this.IDTag));
                            if (citems != null)
                            {
                                for (int i = 0; i < citems.Length; i++)
                                {
                                    // A failure while removing one old item is swallowed, so the
                                    // remaining old items are still removed.
                                    try
                                    {
                                        IControllerConcourseItem oitem = citems[i];
                                        if (oitem != null)
                                        {
                                            this.ControllerBuilder.Concourse().RemoveItem(oitem);
                                            RemoveContent(Document, oitem.ID());
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        // Any exception that reaches the outer catch, including one from this
                        // insertion, leaves createController false, so the new item is reported as
                        // ineffective instead of being added.
                        DocUtil.InsertHtmlTxt(Document, DomDocument, temp.ToString());
                        createController = true;
                    }
                    catch
                    {
                        createController = false;
                    }

                    if (createController)
                    {
                        // The stored content is the full markup, while the view content is a plain
                        // img carrying the placeholder's id and fullscreen flag.
                        if (initial != null)
                        {
                            initial.SetContent(temp.ToString());
                            string viewShow = "<img src=\"" + Application.StartupPath + "\\images\\video.jpg\" fullscreen=\"" + isFullScreen + "\" id=\"" + host_id + "\" />";
                            initial.SetViewContent(viewShow);

                        }
                        if (this.ControllerBuilder != null)
                        {
                            // The item joins the concourse only when the builder accepts it as
                            // effective.
                            if (this.ControllerBuilder.EffectiveNewControllerItem(item))
                            {
                                this.ControllerBuilder.Concourse().AddItem(item);

                            }
                        }
                    }
                    else
                    {
                        if (this.ControllerBuilder != null)
                        {
                            this.ControllerBuilder.IneffectiveNewControllerItem(item);
                        }
                    }

                }
            }

            //清除
            videoDialog = null;

        }
        #endregion

        #region 点击修改

        /// <summary>
        /// 点击修改
        /// </summary>
        protected override void ClickUpdate()
        {
            this.ReplaceVideoMethod();
        }

        /// <summary>
        /// 修改替换视频对象
        /// </summary>
        public void ReplaceVideoMethod()
        {
            // A text selection or a failing createRange leaves ierange null, and nothing happens.
            mshtml.IHTMLControlRange ierange = null;
            try
            {
                ierange = DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
            }
            catch
            {
            }
            // Only a selection whose first element is an IMG, such as the placeholder, is edited.
            // Any other selection, or a failed createRange, leaves the method doing nothing.
            mshtml.HTMLImgClass element = ierange != null ? ierange.item(0) as mshtml.HTMLImgClass : null;
            if (element != null)
            {
                string new_src = string.Empty;
                {
                    object __value = element.getAttribute("filename", 0);
                    // A missing filename attribute gives an empty path in the dialog.
                    new_src = __value != null ? __value.ToString() : string.Empty;
                }
                VideoComponent component = new VideoComponent();
                component.FilePath = new_src;

                // A fullscreen value of yes opens the dialog in full page mode. Any other value
                // opens zoom mode, using the placeholder's inline width and height converted by
                // RemovePX.
                if (element.getAttribute("fullscreen", 0).ToString() == "yes")
                {
                    component.DisplayMode = DisplayMode.FullPage;
                }
                else
                {
                    Size s = new Size(Tools.Instance().RemovePX(element.style.width.ToString()), Tools.Instance().RemovePX(element.style.height.ToString()));
                    component.DisplayZoom = s;
                    component.DisplayMode = DisplayMode.Zoom;
                }

                // The dialog starts from the values read back from the placeholder.
                videoDialog = new VideoDialog(component);
                if (videoDialog.ShowDialog() == DialogResult.OK)
                {
                    component = videoDialog.Component;
                    string new_src1 = component.FilePath;
                    // A cancelled dialog or an empty path leaves the placeholder and the players
                    // unchanged.
                    if (!string.IsNullOrEmpty(new_src1))
                    {
                        string innerWidth, innerHeight, isFullScreen;

                        if (component.DisplayMode == DisplayMode.FullPage)
                        {
                            isFullScreen = "yes";
                            innerWidth = EditorUtil.Instance.EditorWidth.ToString();
                            innerHeight = EditorUtil.Instance.EditorHeight.ToString();
                            // Full page mode also moves the placeholder to the top-left corner;
                            // zoom mode keeps its position.
                            element.style.top = "0";
                            element.style.left = "0";
                        }
                        else
                        {
                            isFullScreen = "no";
                            innerWidth = component.DisplayZoom.Width.ToString();
                            innerHeight = component.DisplayZoom.Height.ToString();
                        }

                        //修改第一版本中IE中路径双斜杠的问题
                        string element_src = Regex.Replace(new_src1, @"\\", @"\\");
                        // Only the placeholder and the EMBED are written here. The inserted
                        // scripts copy the placeholder's box onto the players when they run, so a
                        // new size reaches the players through the placeholder. The path is
                        // doubled the same way as on insert.
                        element.setAttribute("fullscreen", isFullScreen, 0);
                        element.style.width = innerWidth;
                        element.style.height = innerHeight;
                        element.setAttribute("filename", element_src, 1);
                        HtmlElement oEmbed = Document.GetElementById("videoContainer");
                        if (oEmbed != null)
                        {
                            // The raw MSHTML element is used for setAttribute. The managed
                            // HtmlElement wrapper is the fallback when the cast fails.
                            mshtml.IHTMLElement oEmbed_ie = oEmbed.DomElement as mshtml.IHTMLElement;
                            if (oEmbed_ie != null)
                            {
                                oEmbed_ie.setAttribute("src", element_src, 1);
                            }
                            else
                            {
                                oEmbed.SetAttribute("src", element_src);
                            }
                        }
                        //修改View
                        if (this.ControllerBuilder != null)
                        {
                            // GetID maps the placeholder's id to IDTag when AccordIDRule accepts
                            // it, so the item is looked up by the controller's shared id.
                            string host_id = this.GetID(element.id);
                            IControllerConcourseItem item = this.ControllerBuilder.Concourse().GetItem(ControllerBuilder.ItemIDPredicate(host_id));
                            if (item != null)
                            {
                                IInitialControllerConcourseItem initial = this.ControllerBuilder.GetInitialItem(item);
                                if (initial != null)
                                {
                                    // The whole player markup is stored as content here, as on
                                    // insert.
                                    initial.SetContent(this.GetContent(Document, element.id) ?? element.outerHTML);
                                    // The concourse is told that this item's view changed after
                                    // its content was replaced.
                                    this.ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemViewChanged());
                                }
                            }
                        }
                    }
                }
                //清除
                videoDialog = null;
            }
        }
        #endregion

        #region 清除
        /// <summary>
        /// 清除
        /// </summary>
        protected override void Clear()
        {
            if (this.ControllerBuilder != null && this.ControllerBuilder.Concourse() != null)
            {
                // Cleans up items of this controller whose view element has gone from the
                // document. GetViewID returns IDTag for every item, so each item is checked
                // against an element with that id. Items still found are kept, and a failure on
                // one item is swallowed.
                IControllerConcourseItem[] citems = this.ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(this.IDTag));
                if (citems != null)
                {
                    for (int i = 0; i < citems.Length; i++)
                    {
                        try
                        {
                            IControllerConcourseItem oitem = citems[i];
                            if (oitem != null)
                            {
                                string host_view_id = this.GetViewID(Document, oitem.ID());
                                HtmlElement e = Document.GetElementById(host_view_id);
                                if (e == null)
                                {
                                    this.ControllerBuilder.Concourse().RemoveItem(oitem);
                                    // RemoveContent also deletes any of the fixed helper elements
                                    // still left in the document.
                                    RemoveContent(Document, oitem.ID()); 
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion

        #region 探测是否可用

        /// <summary>
        /// 
        /// 探测是否可用  始终不可用,因为自不处理光标位置的代码
        /// </summary>
        /// <returns>是否可用</returns>
        public override bool AlongExplore()
        {
            return false;
        }
        #endregion

        #region  创建控制器的标识符
        /// <summary>
        /// 创建控制器的标识符
        /// </summary>
        /// <param name="serial">序号</param>
        /// <returns>创建控制器的标识符</returns>
        public override string CreateID(long serial)
        {
            // serial is ignored: every item gets IDTag, to match the single set of fixed ids that
            // the inserted markup uses.
            return this.IDTag;
        }

        #endregion

        #region 测试一个ID是否符合本类的标识规则
        /// <summary>
        /// 测试一个ID是否符合本类的标识规则
        /// </summary>
        /// <param name="host_id">实际被创建的ID</param>
        /// <returns>标识是否匹配</returns>
        public override bool AccordIDRule(string host_id)
        {
            // The base rule is tried first. If it fails, IDTag itself and the four fixed helper
            // ids also count as this controller's. Example: videoScript is accepted here even when
            // the base rule rejects it, and any other id gets the base rule's answer.
            bool result = base.AccordIDRule(host_id);
            if (!result)
            {
                //替代id
                if (this.IDTag.Equals(host_id) || "videoContainer".Equals(host_id) || "videoScript".Equals(host_id)
                    || "videoObjectContainer".Equals(host_id) || "videoOjbectScript".Equals(host_id))
                {
                    return true;
                }

                return false;
            }
            return result;

        }
        #endregion

        #region 获得一个标识符
        /// <summary>
        /// 获得一个标识符
        /// </summary>
        /// <param name="host_id">实际标识</param>
        /// <returns>需要向外暴露的标识</returns>
        public override string GetID(string host_id)
        {
            // A null or empty id is returned unchanged, and any id that AccordIDRule accepts
            // collapses to IDTag. Example: videoContainer gives videoWplImg, while an id the rule
            // rejects comes back as it was passed.
            if (!string.IsNullOrEmpty(host_id))
            {
                if (AccordIDRule(host_id))
                {
                    return this.IDTag;
                }
            }
            return host_id;
        }

        #endregion


        #region 返回浏览内容ID
        /// <summary>
        /// 返回提交Web浏览器的ID
        /// </summary>
        /// <param name="host">服务器对象</param>
        /// <param name="controller_id">对应控制器ID</param>
        /// <returns>提交Web浏览器的ID</returns>
        public override string GetViewID(object host, string controller_id)
        {
            // Both arguments are ignored; the view element is always looked up by IDTag.
            return this.IDTag;
        }

        #endregion

        #region 获取内容
        /// <summary>
        /// 获取内容
        /// </summary>
        /// <param name="host">服务器对象</param>
        /// <param name="host_id">在浏览器中的ID</param>
        /// <returns>获取的内容</returns>
        public override string GetContent(object host, string host_id)
        {
            if (host != null)
            {
                if (host is System.Windows.Forms.HtmlDocument)
                {
                    HtmlDocument webDoc = host as HtmlDocument;
                    try
                    {
                        if (webDoc != null)
                        {
                            string _id = this.GetID(host_id);

                            string temp_id = _id;
                            string container_id = "videoContainer";
                            string script_id = "videoScript";
                            string obj_id = "videoObjectContainer";
                            string obj_script = "videoOjbectScript";
                            string result = string.Empty;
                            HtmlElement element = webDoc.GetElementById(temp_id);
                            HtmlElement element_o = webDoc.GetElementById(container_id);
                            HtmlElement element_o1 = webDoc.GetElementById(script_id);
                            HtmlElement oIntroduceObject = webDoc.GetElementById(obj_id);
                            HtmlElement oIntroduceObjectScript = webDoc.GetElementById(obj_script);
                            // The pieces are joined in insertion order: placeholder, OBJECT with
                            // its nested script, OBJECT script, EMBED, then EMBED script. That
                            // order matters when the content is inserted again, because the OBJECT
                            // script reads the placeholder and the EMBED script reads the flag set
                            // inside the OBJECT. Missing elements are skipped, so finding none
                            // gives an empty string.
                            if (element != null)
                            {
                                result += element.OuterHtml;
                            }
                            if (oIntroduceObject != null)
                            {
                                result += oIntroduceObject.OuterHtml;
                            }
                            if (oIntroduceObjectScript != null)
                            {
                                result += oIntroduceObjectScript.OuterHtml;
                            }
                            if (element_o != null)
                            {
                                result += element_o.OuterHtml;
                            }
                            if (element_o1 != null)
                            {
                                result += element_o1.OuterHtml;
                            }
                            return result;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Returns null when host is not a WinForms HtmlDocument or when a lookup throws.
            return null;
        }

        #endregion

        #region 移除内容
        /// <summary>
        /// 移除内容
        /// </summary>
        /// <param name="host">域对象</param>
        /// <param name="host_id">HTML域ID</param>
        /// <returns>是否移除成功</returns>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null)
            {
                if (host is System.Windows.Forms.HtmlDocument)
                {
                    HtmlDocument webDoc = host as HtmlDocument;
                    try
                    {
                        if (webDoc != null)
                        {
                            string _id = this.GetID(host_id);

                            string temp_id = _id;
                            string container_id = "videoContainer";
                            string script_id = "videoScript";
                            string obj_id = "videoObjectContainer";
                            string obj_script = "videoOjbectScript";
                            // The base removal is applied to the placeholder id and to each fixed
                            // helper id. True is returned once all five calls finish without
                            // throwing, whatever each of them returns.
                            base.RemoveContent(host, temp_id);
                            base.RemoveContent(host, container_id);
                            base.RemoveContent(host, script_id);
                            base.RemoveContent(host, obj_id);
                            base.RemoveContent(host, obj_script);                           
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Returns false when host is not an HtmlDocument or when a removal throws.
            return false;
        }

        #endregion

        #region 获取浏览内容
        /// <summary>
        /// 获取浏览内容
        /// </summary>
        /// <param name="host">服务器对象</param>
        /// <param name="host_id">在浏览器中的ID</param>
        /// <returns>获取的内容</returns>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null)
            {
                if (host is System.Windows.Forms.HtmlDocument)
                {
                    HtmlDocument webDoc = host as HtmlDocument;
                    try
                    {
                        if (webDoc != null)
                        {
                            string _id = this.GetID(host_id);
                            HtmlElement element = webDoc.GetElementById(_id);
                            if (element != null)
                            {
                                // The view is a bare img that carries the id and the placeholder's
                                // src. The method returns null when no element has that id.
                                string result = "<img id=\"" + _id + "\" src=\"" + element.GetAttribute("src") + "\" alt=\"\" />";
                                return result;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return null;
        }

        #endregion
        #region 获取目标
        /// <summary>
        /// 获取目标
        /// </summary>
        /// <returns>目标</returns>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return Elderel.Controller.CirculatesTarget.ETarget.View;
        }
        #endregion


    }
}
