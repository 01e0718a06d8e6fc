/*
 * Inserts and edits embedded Flash movies in the editor document and keeps ControllerBuilder's
 * concourse registry in step with the document. InsertFlash takes settings from a FlashDialog and
 * builds an object/embed block with a positioning script. It registers the new item with its
 * content and a placeholder view only after a successful insert, and marks the reserved item
 * ineffective on failure. ReplaceFlashMethod reads the selected object's attributes back into a
 * FlashComponent and reopens the dialog. It then removes the old element, reinserts new markup
 * under the same id and updates the stored content. Clear drops registry items whose view element
 * has vanished; AccordIDRule and GetViewContent let the framework recognise "flashObject" ids and
 * draw the placeholder.
 */
using System;
using System.Linq;
using System.Text;
using Elderel.Controller;
using Elderel.ResourceLib;
using System.Windows.Forms;
using System.Threading;
using mshtml;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 创建
    /// </summary>
    [ControllerAttribute("e09flash",
        Description = "", Author = "", CreateDate = "")]
    public class flash : BaseController
    {
        #region 对象定义

        #region 变量设置
        /// <summary>
        /// 选项窗体
        /// </summary>
        FlashDialog flashDialog = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化
        /// </summary>
        public flash()
            : base()
        {
            //设置唯一标签
            IDTag = "flashObject";
            //设置为可修改
            IsModify = true;

            //控件描述
            Description = Resource.wdInsertFlash;
            //控件图片
            BgImg = Resource.flash;
        }
        #endregion

        #endregion

        #region 插入


        #region 创建对象

        /// <summary>
        /// 创建对象
        /// </summary>
        protected override void ClickInsert()
        {
            // The insert click goes through InsertFlash, so the same flow can be started directly
            // from outside.
            InsertFlash();
        }
        /// <summary>
        /// 创建对象
        /// </summary>
        public void InsertFlash()
        {
            // flashDialog holds the dialog only while a command runs and is reset to null at the
            // end of the method.
            flashDialog = new FlashDialog();
            if (flashDialog.ShowDialog() == DialogResult.OK)
            {
                FlashComponent flashComponent = flashDialog.Component;
                string filepath = flashComponent.FilePath;
                // An empty file path inserts nothing and reserves no registry item.
                if (!string.IsNullOrEmpty(filepath))
                {
                    // wmode defaults to "Windows" and becomes "Transparent" when IsTransparent is
                    // set. ReplaceFlashMethod compares against exactly this spelling.
                    string wmode = "Windows";
                    if (flashComponent.IsTransparent == true)
                    {
                        wmode = "Transparent";
                    }
                    StringBuilder strBuilder = new StringBuilder();

                    // Next(100000) yields 0..99999. Example: 3051 gives the fallback id
                    // "flashObject3051", which AccordIDRule accepts as IDTag followed by an
                    // integer.
                    Random flashId = new Random();
                    int setId = flashId.Next(100000);
                    string fullwidth;
                    string fullheigt;
                    string fullscreen;
                    
                    // Full mode marks fullscreen="yes" and uses the editor's width and height.
                    // Zoom mode uses DisplayZoom. ReplaceFlashMethod reads the fullscreen
                    // attribute back to choose the mode.
                    if (flashComponent.DisplayMode == DisplayMode.Full)
                    {
                        fullscreen = "yes";
                        fullwidth = "" + EditorUtil.Instance.EditorWidth;
                        fullheigt = "" + EditorUtil.Instance.EditorHeight;
                    }
                    else
                    {
                        fullscreen = "no";
                        fullwidth = "" + flashComponent.DisplayZoom.Width;
                        fullheigt = "" + flashComponent.DisplayZoom.Height;
                    }
                 
               
                    

                    // The random id and z-index 0 stay in effect only when there is no
                    // ControllerBuilder or it returns no item; otherwise the item's id and z-index
                    // replace them.
                    string idStr = this.IDTag + setId;
                    int zindex = 0;
                    IInitialControllerConcourseItem initial = null;

                    IControllerConcourseItem concourseItem = null;
                    if (ControllerBuilder != null)
                    {
                        // NewControllerItem reserves an item. Below, it is either confirmed
                        // through EffectiveNewControllerItem or released through
                        // IneffectiveNewControllerItem, depending on whether insertion succeeded.
                        concourseItem = ControllerBuilder.NewControllerItem(this);
                        if (concourseItem != null)
                        {
                            idStr = concourseItem.ID();
                            zindex = concourseItem.ZIndex();
                            initial = ControllerBuilder.GetInitialItem(concourseItem);
                        }
                    }
                    // The object is absolutely positioned at 0,0. Width and height are written as
                    // bare numbers, which ReplaceFlashMethod later reads back through RemovePX.
                    strBuilder.Append("<object component='flash' id=\"" + idStr + "\" fullscreen=\"" + @fullscreen + "\" style=\"z-index:"
                        + zindex + ";POSITION: absolute;left:0px; top:0px;\"  classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=\"" + fullwidth + "\" height=\"" + fullheigt + "\">");
                    // The movie, quality, play and wmode parameters repeat the dialog's settings.
                    // ReplaceFlashMethod reads "movie" and "wmode" back from the object.
                    strBuilder.Append("<param name=\"movie\" value=\"" + filepath + "\">");
                    strBuilder.Append("<param name=\"quality\" value=\"high\">");
                    strBuilder.Append("<param name=\"play\" value=\"1\">");
                    strBuilder.Append("<param name=\"wmode\" value=\"" + wmode + "\">");
                    // The embed repeats the file, size and wmode. Its id and name take the object
                    // id plus "Embed", and the script below uses that id to find it.
                    strBuilder.Append("<embed style=\"position: absolute;z-index:"
                        + zindex + ";\" id=\"" + idStr + "Embed\" name=\"" + idStr + "Embed\" src=\"" + filepath + "\" quality=\"high\" width=\"" + fullwidth + "\" height=\"" + fullheigt + "\" wmode=\"" + wmode + "\" align=\"\" type=\"application/x-shockwave-flash\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=9,0,45,0\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />");

                    strBuilder.Append("<SCRIPT  type='text/javascript'>");
                    strBuilder.Append("(function(){");
                    // Runs once when the markup is parsed. It copies the object's top, left, size
                    // and z-index onto the embed and clears the embed's inline position.
                    strBuilder.Append("var o = document.getElementById(\"" + idStr + "\"); e = document.getElementById(\"" + idStr + "Embed\"); if (o && e) { e.style.top = o.style.top; e.style.left = o.style.left; e.style.width = o.style.width; e.style.height = o.style.height; e.style.zIndex = o.style.zIndex; e.style.position = ''; }");
                    strBuilder.Append("})();");
                    strBuilder.Append("</SCRIPT>");
                    strBuilder.Append("</object>");

                    // flashFlag records whether insertion succeeded and decides between confirming
                    // and releasing the reserved item.
                    bool flashFlag = false;
                    try
                    {
                        DocUtil.InsertHtmlTxt(Document, DomDocument, strBuilder.ToString());
                        flashFlag = true;
                    }
                    catch
                    {
                        flashFlag = false;
                    }
                    if (flashFlag)
                    {
                        // The registry keeps the full markup as content, and a placeholder div
                        // with the same id as the view. This is the same view string
                        // GetViewContent builds.
                        if (initial != null)
                        {
                            initial.SetContent(strBuilder.ToString());

                            string viewStr = "<div id=\"" + idStr + "\" ><img src=\"" + Application.StartupPath + "\\images\\flash.png\"  style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                            initial.SetViewContent(viewStr.ToString());
                        }
                        //执行添加 
                        if (ControllerBuilder != null)
                        {
                            // The item joins the concourse only if EffectiveNewControllerItem
                            // returns true.
                            bool concourseAdd = ControllerBuilder.EffectiveNewControllerItem(concourseItem);
                            if (concourseAdd)
                            {
                                ControllerBuilder.Concourse().AddItem(concourseItem);
                            }
                        }
                    }
                    else
                    {
                        if (ControllerBuilder != null)
                        {
                            // After a failed insert the reservation is released; concourseItem may
                            // be null here if no item was created.
                            ControllerBuilder.IneffectiveNewControllerItem(concourseItem);
                        }
                    }

                }
            }
            flashDialog = null;
        }
        #endregion

        #region 编辑对象

        /// <summary>
        /// 编辑对象
        /// </summary>
        protected override void ClickUpdate()
        {
            // The edit click goes through ReplaceFlashMethod, which works on the current control
            // selection.
            ReplaceFlashMethod();
        }
        /// <summary>
        /// 替换Flash
        /// </summary>
        public void ReplaceFlashMethod()
        {
            // For a text selection or a failed createRange, obj is null and the method does
            // nothing.
            IHTMLControlRange range = null;
            try
            {
                range = DomDocument.selection.createRange() as IHTMLControlRange;
            }
            catch
            {
            }
            IHTMLElement obj = range != null ? range.item(0) : null;
            if (obj != null)
            {
                FlashComponent flashComponent = new FlashComponent();
                // Concatenating with "" turns a null attribute into an empty path.
                flashComponent.FilePath = "" + obj.getAttribute("movie", 0);

                string wmode = "" + obj.getAttribute("wmode", 0);
                // The comparison is case-sensitive, so only the exact value "Transparent" is read
                // as transparent.
                if (wmode == "Transparent")
                {
                    flashComponent.IsTransparent = true;
                }
                else
                {
                    flashComponent.IsTransparent = false;
                }
                string fullScreen = obj.getAttribute("fullscreen", 0) + "";
                // Anything other than "yes" is treated as Zoom mode. The width and height
                // attributes then pass through RemovePX to form the zoom Size.
                if (fullScreen == "yes")
                {
                    flashComponent.DisplayMode = DisplayMode.Full;
                }
                else
                {
                    flashComponent.DisplayMode = DisplayMode.Zoom;
                    flashComponent.DisplayZoom = new System.Drawing.Size(Elderel.Core.Command.Tools.Instance().RemovePX("" + obj.getAttribute("width", 0)), Elderel.Core.Command.Tools.Instance().RemovePX("" + obj.getAttribute("height", 0)));
                }
                // The dialog opens pre-filled with the values read from the element.
                flashDialog = new FlashDialog(flashComponent);
                if (flashDialog.ShowDialog() == DialogResult.OK)
                {
                    flashComponent = flashDialog.Component;
                    string filepath = flashComponent.FilePath;
                    // Cancelling, or an empty path, leaves the old element in place.
                    if (!string.IsNullOrEmpty(filepath))
                    {
                        // b_top takes style.left and b_left takes style.top. In the markup below,
                        // b_top is written as left and b_left as top, so each value keeps its own
                        // axis.
                        string b_top = obj.style.left.ToString();
                        string b_left = obj.style.top.ToString();

                        IHTMLDOMNode node = obj as IHTMLDOMNode;
                        if (node != null)
                        {
                            try
                            {
                                // The old element is removed first so the new markup can reuse its
                                // id. The loop then pumps messages and waits up to 10 × 200 ms,
                                // about 2 s, for the id to disappear. Errors are ignored.
                                node.parentNode.removeChild(node);
                                int i = 0;
                                while (Document.GetElementById(obj.id) != null && i < 10)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    i = i + 1;
                                    Thread.Sleep(200);
                                }

                            }
                            catch
                            {
                            }
                        }

                        wmode = "Windows";
                        if (flashComponent.IsTransparent == true)
                        {
                            wmode = "Transparent";
                        }
                        StringBuilder strBuilder = new StringBuilder();
                        Random flashId = new Random();
                        int setId = flashId.Next(100000);
                        string fullwidth;
                        string fullheigt;
                        string fullscreen;
                        // Full mode also moves the element back to 0px,0px; Zoom keeps the old
                        // position.
                        if (flashComponent.DisplayMode == DisplayMode.Full)
                        {
                            fullscreen = "yes";
                            fullwidth = "" + EditorUtil.Instance.EditorWidth;
                            fullheigt = "" + EditorUtil.Instance.EditorHeight;
                            b_left = "0px";
                            b_top = "0px";
                        }
                        else
                        {
                            fullscreen = "no";
                            fullwidth = "" + flashComponent.DisplayZoom.Width;
                            fullheigt = "" + flashComponent.DisplayZoom.Height;
                        }
                        // The markup reuses obj.id and the old z-index, so the registry item and
                        // its view stay linked to the element.
                        strBuilder.Append("<object id=\"" + obj.id + "\" fullscreen=\"" + @fullscreen + "\" style=\"z-index:"
                        + obj.style.zIndex + ";POSITION: absolute;left:" + b_top + "; top:" + b_left + ";\"  classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=\"" + fullwidth + "\" height=\"" + fullheigt + "\">");
                        strBuilder.Append("<param name=\"movie\" value=\"" + filepath + "\">");
                        strBuilder.Append("<param name=\"quality\" value=\"high\">");
                        strBuilder.Append("<param name=\"Play\" value=\"1\">");
                        strBuilder.Append("<param name=\"wmode\" value=\"" + wmode + "\">");
                        strBuilder.Append("<embed style=\"position: absolute;z-index:"
                           + obj.style.zIndex + ";\" id=\"" + obj.id + "Embed\" name=\"" + obj.id + "Embed\" src=\"" + filepath + "\" quality=\"high\" width=\"" + fullwidth + "\" height=\"" + fullheigt + "\" wmode=\"" + wmode + "\" align=\"\" type=\"application/x-shockwave-flash\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=9,0,45,0\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />");

                        strBuilder.Append("<SCRIPT  type='text/javascript'>");
                        strBuilder.Append("(function(){");
                        strBuilder.Append("var o = document.getElementById(\"" + obj.id + "\"), e = document.getElementById(\"" + obj.id + "\"); if (o && e) { e.style.top = o.style.top; e.style.left = o.style.left; e.style.width = o.style.width; e.style.height = o.style.height; e.style.zIndex = o.style.zIndex; e.style.position = 'absolute'; }");
                        strBuilder.Append("})();");
                        strBuilder.Append("</SCRIPT>");

                        strBuilder.Append("</object>");

                        // Insertion repeats until the id is found, at most 10 times with 500 ms
                        // between tries. If the id is still present before the loop starts,
                        // nothing is inserted.
                        int j = 0;
                        while (Document.GetElementById(obj.id) == null && j < 10)
                        {
                            j = j + 1;
                            DocUtil.InsertHtmlTxt(Document, DomDocument, strBuilder.ToString());
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(500);
                        }

                        if (ControllerBuilder != null)
                        {
                            // GetID maps the element id to the registry id. Only the stored
                            // content is updated; the view content stays as it was.
                            string id = GetID(obj.id);
                            IControllerConcourseItem item = ControllerBuilder.Concourse().GetItem(ControllerBuilder.ItemIDPredicate(id));
                            if (item != null)
                            {
                                IInitialControllerConcourseItem initial = ControllerBuilder.GetInitialItem(item);
                                if (initial != null)
                                {
                                    initial.SetContent(strBuilder.ToString());
                                }
                            }
                        }
                    }
                }
            }
            // The dialog reference is released whether or not anything changed.
            flashDialog = null;
        }
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.PhotoShop;
        }
        #endregion

        #region 清除已经删除了的控件组

        /// <summary>
        /// 清除已经删除了的控件组
        /// </summary>
        protected override void Clear()
        {
            // Removes registry entries for Flash items the user has deleted from the document.
            if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                // Only items of this controller, matched by IDTag, are checked.
                IControllerConcourseItem[] items = ControllerBuilder.Concourse().GetItems(ControllerBuilder.SameControllerPredicate(IDTag));
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        try
                        {
                            IControllerConcourseItem item = items[i];
                            if (item != null)
                            {
                                // If an item's view element is no longer in the document, the item
                                // and its stored content are both removed. The try per item means
                                // one failure does not stop the others.
                                string viewId = GetViewID(Document, item.ID());
                                HtmlElement element = Document.GetElementById(viewId);
                                if (element == null)
                                {
                                    ControllerBuilder.Concourse().RemoveItem(item);
                                    RemoveContent(Document, item.ID());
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

        #endregion

        #region 业务处理
        /// <summary>
        /// 检验 ID 是否符合该控件的规则
        /// </summary>
        /// <param name="host_id"></param>
        public override bool AccordIDRule(string host_id)
        {
            // The base rule is checked first. Otherwise the id must be IDTag followed by text that
            // int.TryParse accepts. Examples: "flashObject3051" is true; "flashObject",
            // "flashObjectA" and a suffix beyond int range are false; "flashObject-5" is true.
            bool flag = base.AccordIDRule(host_id);
            if (!flag)
            {
                if (host_id.StartsWith(IDTag))
                {
                    string right = host_id.Substring(IDTag.Length);

                    int value;
                    return int.TryParse(right, out value);
                }
            }
            return flag;
        }
        /// <summary>
        /// 解释控件图形业务
        /// </summary>
        /// <param name="host"></param>
        /// <param name="host_id"></param>
        /// <returns></returns>
        public override string GetViewContent(object host, string host_id)
        {
            // Only an HtmlDocument host gets a view; any other host, or an exception, gives null.
            if (host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string id = GetID(host_id);
                        // The placeholder is flash.png from the application's images folder at
                        // 80×45 px, wrapped in a div carrying the registry id.
                        string viewStr = "<div id=\"" + id + "\" ><img src=\"" + Application.StartupPath + "\\images\\flash.png\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        return viewStr;
                    }
                }
                catch
                {
                }
            }
            return null;
        }
        #endregion
    }
}
