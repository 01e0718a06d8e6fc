/*
 * Inserts and edits an image slideshow in an HTML editor document, driven through a WinForms
 * HtmlDocument and the mshtml DOM. Each slideshow is stored as three elements whose ids share a
 * controller id and differ by the suffixes "Img", "Container" and "Script". InsertADImage builds
 * them from the dialog's '*'-joined paths, and ReplaceAdImageMethod reads them back from the
 * selected image, reopens the dialog and rewrites them. When a ControllerBuilder is present, each
 * slideshow is also tracked as a concourse item holding the joined HTML and a one-image view.
 * AccordIDRule, GetID and GetViewID map between element ids and controller ids, which Clear,
 * GetContent and RemoveContent use to find every part.
 */
using System;
using System.Text;
using System.Drawing;

using Elderel.Controller;
using Elderel.ResourceLib;

using Elderel.Core.Command;

using HtmlDocument = System.Windows.Forms.HtmlDocument;
using HtmlElement = System.Windows.Forms.HtmlElement;

using System.Windows.Forms;

using HTMLElement = mshtml.HTMLDocumentClass;
using HTMLImgElement = mshtml.HTMLImgClass;
using HTMLControlRangeElement = mshtml.IHTMLControlRange;
using htmlElementRange = mshtml.IHTMLElementRange;
using htmlAttribute = mshtml.IHTMLDOMAttribute;
using htmlNode = mshtml.IHTMLDOMNode;
using IHTMLElement = mshtml.IHTMLElement;

using UtilityTool = Elderel.Core.Command.Tools;
using Microsoft.Win32;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// IsModify is set so that selecting an existing slideshow opens the edit path in ClickUpdate.
    /// </summary>
    [ControllerAttribute("e11adimage")]
    public class ADImage : BaseController
    {

        /// <summary>
        /// Holds the dialog only while it is shown. Both InsertADImage and ReplaceAdImageMethod
        /// assign it and reset it to null afterwards.
        /// </summary>
        private ADImageDialog adimageDialog = null;
        public ADImage()
        {
            // IDTag is the prefix of every slideshow id that AccordIDRule, GetID and
            // ReplaceAdImageMethod parse. Changing it stops the code from matching slideshows
            // already saved in documents.
            IDTag = "ADImageObject";

            IsModify = true;

            Description = Resource.wdInsertADImg;
            BgImg = Resource.tb_ad;
        }

        #region 切换器接口
        /// <summary>
        /// Returns the same fixed target value for every instance, whatever the document holds.
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.ICONTimerDisplay;
        }
        #endregion

        protected override void ClickInsert()
        {
            // A plain click inserts a new slideshow. Editing goes through ClickUpdate instead.
            InsertADImage();
        }

        /// <summary>
        /// Builds one slideshow from the paths chosen in the dialog. FilePath holds the paths
        /// joined by '*'.
        /// </summary>
        public void InsertADImage()
        {
            // A new dialog is created on each call. Nothing is inserted unless the user confirms
            // with OK and the path is non-empty.
            adimageDialog = new ADImageDialog();
            if (adimageDialog.ShowDialog() == DialogResult.OK)
            {
                ImageComponent component = adimageDialog.Component;
                string selectedPath = component.FilePath;

                if (!string.IsNullOrEmpty(selectedPath))
                {
                    #region 插入广告图片处理
                    string width = string.Empty;
                    string height = string.Empty;
                    // AutoFit fills the whole editor. DisplayActualSize scales DisplayZoom through
                    // GetFinalySize. Any other mode leaves width and height empty.
                    switch (component.DisplayMode)
                    {
                        case DisplayMode.AutoFit:
                            width = EditorUtil.Instance.EditorWidth.ToString();
                            height = EditorUtil.Instance.EditorHeight.ToString();
                            break;
                        case DisplayMode.DisplayActualSize:
                            Size sz = EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                            width = sz.Width.ToString();
                            height = sz.Height.ToString();
                            break;
                    }


                    // Split always returns at least one element, so imgPaths[0] exists. For
                    // example, "a.png*b.png" gives two entries, and a single path gives one.
                    string[] imgPaths = selectedPath.Split('*');

                    // Interval is in seconds and is stored in milliseconds. For example, 5 becomes
                    // "5000".
                    string effMilliSecondTime = (component.Interval * 1000).ToString();
                    StringBuilder sbX = new StringBuilder();

                    Random rd = new Random();
                    // The random number is used only in the fallback id, when no concourse item
                    // supplies one.
                    int iRandom = rd.Next(1000);

                    if (imgPaths != null && imgPaths.Length > 0)
                    {
                        #region 1、refactor
                        // A fallback id such as "ADImageObject" plus a number from 0 to 999.
                        // AccordIDRule needs the part after IDTag to be an integer.
                        string id = IDTag + iRandom;
                        // Without a builder item the elements get z-index 0.
                        int contollerZIndex = 0;

                        IInitialControllerConcourseItem controllerItemInited = null;
                        IControllerConcourseItem controllerItem = null;

                        // A builder item, when available, overrides the random id and z-index.
                        // controllerItemInited receives the content only after the HTML is
                        // inserted successfully.
                        if (ControllerBuilder != null)
                        {
                            controllerItem = ControllerBuilder.NewControllerItem(this);
                            if (controllerItem != null)
                            {
                                id = controllerItem.ID();
                                contollerZIndex = controllerItem.ZIndex();
                                controllerItemInited = ControllerBuilder.GetInitialItem(controllerItem);
                            }
                        }
                        #endregion



                        HtmlElement scriptE;
                        string scriptId = "marqueeScript1";
                        string moduleId = "adimgModuleScript";

                        // Both scripts load from the Project\js folder under the application's
                        // startup directory, as local file paths.
                        string scriptSourceFileName = Application.StartupPath + @"\Project\js\jquery-1.6.2.min.js";
                        string scriptModuleSourceFileName = Application.StartupPath + @"\Project\js\player.module.js";

                        // The player module script is added to the body once, checked by id.
                        if (Document.GetElementById(moduleId) == null)
                        {
                            HtmlElement scriptModuleE = Document.CreateElement("script");
                            scriptModuleE.SetAttribute("id", moduleId);
                            scriptModuleE.SetAttribute("src", scriptModuleSourceFileName);
                            scriptModuleE.SetAttribute("type", "text/javascript");
                            Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, scriptModuleE);
                        }
                        // The jQuery script is moved to, or placed at, the start of the body on
                        // every insert. Since both use AfterBegin, it ends up ahead of the module
                        // script.
                        scriptE = Document.GetElementById(scriptId);
                        if (scriptE == null)
                        {
                            scriptE = Document.CreateElement("script");
                            scriptE.SetAttribute("id", scriptId);
                            scriptE.SetAttribute("src", scriptSourceFileName);
                            scriptE.SetAttribute("type", "text/javascript");

                            Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, scriptE);
                        }
                        else
                        {
                            // Inserting an element that is already in the document moves it, so
                            // the jQuery script is put back at the start of the body.
                            Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, scriptE);
                        }

                        //接下来进行节目流控制器内容代码的生成 -- 使用IE已有的脚本调度模块实现 节目内容控制

                        sbX.AppendFormat("<img id=\"{0}Img\" component='adimage' src='{1}' style='width:{2}px;height:{3}px;position:absolute;z-index:{4}' effectTime='{5}' interval={6} />", id, imgPaths[0], width, height, contollerZIndex, (short)EffectTime.Interval, effMilliSecondTime);
                        // The slideshow has three parts: id+"Img" shows the first image,
                        // id+"Container" holds one hidden li per path, and id+"Script" calls
                        // runAdImg on both. The suffixes must match GetID and RemoveContent.
                        sbX.AppendFormat("<ul id=\"{0}Container\" style='width:0px;height:0px;position:absolute;padding:0;margin:0;overflow:hidden;z-index:{1}' value='' >", id, contollerZIndex);
                        // Each li stores its time in seconds (component.Interval), unlike the
                        // millisecond interval attribute on the Img element. Every item uses the
                        // same fade-in effect.
                        foreach (string path in imgPaths)
                        {
                            sbX.AppendFormat("<li style='display:none;list-style:none;padding:0;margin:0;' time='{0}' effectType={1} effectName='{2}'><img src='{3}' style='width:100%; height:100%;' border='0' /></li>", component.Interval, (int)EffectTime.Interval, (int)ESchemeEffectType.FadeIn, path);
                        }
                        sbX.Append("</ul>");

                        // The inline script calls runAdImg with the Img and Container ids once it
                        // is inserted into the page.
                        sbX.AppendFormat(@"<script id='{0}Script' type='text/javascript'>runAdImg('{0}Img','{0}Container');</script>", id);

                        bool isSuccess = false;
                        // Any exception from InsertHtmlTxt is swallowed. isSuccess then decides
                        // whether the reserved concourse item is committed or released.
                        try
                        {
                            DocUtil.InsertHtmlTxt(Document, DomDocument, sbX.ToString());

                            isSuccess = true;
                        }
                        catch
                        {
                            isSuccess = false;
                        }

                        if (isSuccess)
                        {
                            if (controllerItemInited != null)
                            {
                                // The stored content is exactly the HTML string that was inserted
                                // into the document.
                                controllerItemInited.SetContent(sbX.ToString());

                                // The view content uses the bare controller id, not id+"Img", and
                                // shows the first image.
                                string viewContent = "<img id=\"" + id + "\" src=\"" + imgPaths[0] + "\" alt=\"\" />";
                                controllerItemInited.SetViewContent(viewContent);
                            }

                            if (ControllerBuilder != null)
                            {
                                // The item joins the concourse only if the builder accepts it as
                                // effective.
                                if (ControllerBuilder.EffectiveNewControllerItem(controllerItem))
                                {
                                    ControllerBuilder.Concourse().AddItem(controllerItem);
                                }
                            }
                        }
                        else
                        {
                            if (ControllerBuilder != null)
                            {
                                // On failure the reserved item is handed back, even when
                                // NewControllerItem returned null.
                                ControllerBuilder.IneffectiveNewControllerItem(controllerItem);
                            }
                        }
                    }

                    #endregion

                }
            }
            adimageDialog = null;
        }


        protected override void ClickUpdate()
        {
            // The constructor sets IsModify, so selecting an existing slideshow leads here.
            ReplaceAdImageMethod();
        }

        /// <summary>
        /// Edits the slideshow whose image is the current control selection. Nothing happens if the
        /// selection is not an image.
        /// </summary>
        public void ReplaceAdImageMethod()
        {
            HTMLControlRangeElement markRange = null;
            try
            {
                // A text selection yields a range that is not a control range, so the as-cast
                // gives null. Exceptions from createRange are swallowed and also leave markRange
                // null.
                markRange = DomDocument.selection.createRange() as HTMLControlRangeElement;
            }
            catch { }
            HTMLImgElement markElement;
            // Only the first element of a control range is considered. Anything other than an img
            // element ends the method without change.
            markElement = markRange != null ? markRange.item(0) as HTMLImgElement : null;


            if (markElement != null)
            {
                //原来的imgID为markElement.id = "ADImageObject" + "imgId" + "Img" , IDTag + iRandom = "ADImageObject" + "imgId",所以取得IDTag字符串(&&其他控制器可能包含IDTag）,所以需要去除最后的"Img"字符
                //对于文档导入的当前view区域的节目，删除操作值计算序号
                string imgID = markElement.id.Replace(IDTag, "").Replace("Img", "");

                // The part ids are rebuilt from IDTag, the number and the suffixes that
                // InsertADImage wrote.
                HtmlElement divElement = Document.GetElementById(IDTag + imgID + "Container");
                HtmlElement srcipt = Document.GetElementById(IDTag + imgID + "Script");

                string path = "";
                // Collects image sources both directly in the container and one level down inside
                // li items. Each source is turned back into a local Windows path and ends with
                // '*'.
                foreach (HtmlElement element in divElement.Children)
                {
                    if (string.Equals(element.TagName, "img", StringComparison.OrdinalIgnoreCase))
                    {
                        path += element.GetAttribute("src").Replace("file:///", "").Replace("%20", " ").Replace(@"/", @"\") + "*";
                    }
                    else
                    {
                        if (element.Children != null)
                        {
                            foreach (HtmlElement element2 in element.Children)
                            {
                                if (string.Equals(element2.TagName, "img", StringComparison.OrdinalIgnoreCase))
                                {
                                    path += element2.GetAttribute("src").Replace("file:///", "").Replace("%20", " ").Replace(@"/", @"\") + "*";
                                }
                            }
                        }
                    }
                }

                // If no image source was found, the dialog never opens.
                if (path.Length > 0)
                {
                    // Drops the trailing '*'. For example, "a.png*b.png*" becomes "a.png*b.png".
                    path = path.Substring(0, path.Length - 1);
                    // The interval attribute was written by InsertADImage or an earlier edit in
                    // milliseconds.
                    string interval = markElement.getAttribute("interval").ToString();
                    ImageComponent component = new ImageComponent();
                    component.FilePath = path;
                    // The dialog's DisplayZoom is prefilled from the selected image's current CSS
                    // width and height, with the px unit removed.
                    Size dsz = new Size (Tools.Instance().RemovePX(markElement.style.width.ToString()), Tools.Instance().RemovePX(markElement.style.height.ToString()));
                    component.DisplayZoom = dsz;
                    // The stored attribute is in milliseconds and the dialog takes seconds. For
                    // example, "5000" becomes 5, and a fractional second is lost.
                    component.Interval = int.Parse(interval) / 1000;
                    // This constructor overload passes the existing paths, size and interval into
                    // the dialog.
                    adimageDialog = new ADImageDialog(component);
                    if (adimageDialog.ShowDialog() == DialogResult.OK)
                    {
                        component = adimageDialog.Component;
                        string selectedPath = component.FilePath;
                        if (!string.IsNullOrEmpty(selectedPath))
                        {
                            //插入广告图片处理
                            string width = string.Empty;
                            string height = string.Empty;
                            // Uses the same size rules as InsertADImage, so modes other than these
                            // two leave width and height empty.
                            switch (component.DisplayMode)
                            {
                                case DisplayMode.AutoFit:
                                    width = EditorUtil.Instance.EditorWidth.ToString();
                                    height = EditorUtil.Instance.EditorHeight.ToString();
                                    // Auto fit also moves the image back to the top-left corner.
                                    markElement.style.left = "0";
                                    markElement.style.top = "0";
                                    break;
                                case DisplayMode.DisplayActualSize:
                                    Size sz = EditorUtil.Instance.GetFinalySize(component.DisplayZoom);
                                    width = sz.Width.ToString();
                                    height = sz.Height.ToString();
                                    break;
                            }

                            string[] imgPaths = selectedPath.Split('*');
                            // Converts the dialog's seconds back to milliseconds, for example 5 to
                            // "5000", before storing them on the Img element.
                            interval = (component.Interval * 1000).ToString();

                            StringBuilder sbX = new StringBuilder();
                            if (imgPaths.Length > 0)
                            {
                                // The Img element is updated in place, so its id and any position
                                // outside AutoFit stay as they are.
                                markElement.setAttribute("src", imgPaths[0], 0);
                                markElement.setAttribute("interval", interval, 0);
                                markElement.style.width = width;
                                markElement.style.height = height;

                                //Refresh the content list
                                foreach (string imgPath in imgPaths)
                                {
                                    sbX.AppendFormat("<li style='display:none;list-style:none;padding:0;margin:0;' time='{0}' effectType={1} effectName='{2}'><img src='{3}' style='width:100%; height:100%;' border='0' /></li>", component.Interval, (int)EffectTime.Interval, (int)ESchemeEffectType.FadeIn, imgPath);
                                }
                                // Only the list items are replaced. The container and script
                                // elements keep their ids, so runAdImg still finds them.
                                divElement.InnerHtml = sbX.ToString();
                            }


                            if (ControllerBuilder != null)
                            {
                                // Stripping "Img" from the element id gives the controller id used
                                // to look up the concourse item.
                                string content_id = GetID(markElement.id);

                                IControllerConcourseItem item = ControllerBuilder.Concourse().GetItem(ControllerBuilder.ItemIDPredicate(content_id));
                                if (item != null)
                                {
                                    IInitialControllerConcourseItem init_item = ControllerBuilder.GetInitialItem(item);
                                    if (init_item != null)
                                    {
                                        // The stored content joins the Img, Container and Script
                                        // parts.
                                        init_item.SetContent(GetContent(Document, markElement.id));
                                        // As in insertion, the view content shows only the first
                                        // image under the bare controller id.
                                        init_item.SetViewContent("<img id=\"" + item.ID() + "\" src=\"" + imgPaths[0] + "\"  />");
                                        // Listeners are told the item changed so they can refresh
                                        // its view.
                                        ControllerBuilder.Concourse().NotifiedItemChanged(item, new ControllerItemViewChanged());
                                    }
                                }
                            }
                        }
                    }
                    // Only reached after the dialog was shown. The early exits above leave the
                    // field untouched.
                    adimageDialog = null;
                }
            }
        }

        /// <summary>
        /// Drops concourse items whose Img element is no longer in the document, and removes any of
        /// their parts that are left.
        /// </summary>
        protected override void Clear()
        {
            if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
            {
                // Selects the items whose ids belong to this controller, by IDTag.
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
                                // GetViewID adds "Img". For example, "ADImageObject42" is looked
                                // up as "ADImageObject42Img".
                                string item_id = GetViewID(Document, item.ID());
                                HtmlElement viewE = Document.GetElementById(item_id);
                                if (viewE == null)
                                {
                                    // The item leaves the concourse before its leftover Container
                                    // and Script parts are removed. The surrounding catch makes a
                                    // failure on one item skip only that item.
                                    ControllerBuilder.Concourse().RemoveItem(item);
                                    RemoveContent(Document, item.ID());
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts ids formed as IDTag + integer + "Img", "Container" or "Script". A bare IDTag +
        /// integer also passes, because checkID keeps the text after IDTag. For example,
        /// "ADImageObject42Img" gives 42. A null id throws on StartsWith.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            // The base rule is tried first. This controller's own id format is checked only when
            // the base rejects the id.
            bool bl = base.AccordIDRule(host_id);

            if (!bl)
            {
                if (host_id.StartsWith(IDTag))
                {
                    string checkID = string.Empty;
                    int i = 0;
                    try
                    {
                        if (host_id.EndsWith("Img"))
                        {
                            // For example, "ADImageObject42Img" is 18 characters, and 18 - 13 - 3
                            // = 2 gives "42". The lengths 9 and 6 below match "Container" and
                            // "Script" the same way.
                            checkID = host_id.Substring(IDTag.Length, host_id.Length - IDTag.Length - 3);
                            ///这里规定ADImageObject id 命名规则为：IDTag + Create Index (0,1,2,3...)
                        }
                        else if (host_id.EndsWith("Container"))
                        {
                            checkID = host_id.Substring(IDTag.Length, host_id.Length - IDTag.Length - 9);
                        }
                        else if (host_id.EndsWith("Script"))
                        {
                            checkID = host_id.Substring(IDTag.Length, host_id.Length - IDTag.Length - 6);
                        }
                        // int.TryParse with default styles also accepts a sign and surrounding
                        // spaces, so "ADImageObject-5Img" passes. Exceptions from Substring are
                        // caught and return false.
                        return int.TryParse(checkID, out i);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return bl;
        }


        /// <summary>
        /// Strips the Img, Container or Script suffix to get the controller id. Ids that do not
        /// match the rule come back unchanged.
        /// </summary>
        public override string GetID(string host_id)
        {
            // Null or empty ids are returned unchanged.
            if (!string.IsNullOrEmpty(host_id))
            {
                if (AccordIDRule(host_id))
                {
                    // For example, "ADImageObject42Container" gives "ADImageObject42". "Img" is
                    // tested first, so an id ending in "Img" is never tested for the other
                    // suffixes.
                    if (host_id.EndsWith("Img"))
                    {
                        return host_id.Substring(0, host_id.Length - 3);
                    }
                    else if (host_id.EndsWith("Container"))
                    {
                        return host_id.Substring(0, host_id.Length - 9);
                    }
                    else if (host_id.EndsWith("Script"))
                    {
                        return host_id.Substring(0, host_id.Length - 6);
                    }
                }
            }
            return host_id;
        }

        public override string GetViewID(object host, string controller_id)
        {
            // The host is not consulted. The view element is always the one with the "Img" suffix.
            return controller_id + "Img";
        }

        /// <summary>
        /// Joins the Img, Container and Script parts in that order. Missing parts are skipped.
        /// </summary>
        public override string GetContent(object host, string host_id)
        {
            // Returns null for a host that is not an HtmlDocument or when an exception occurs. It
            // returns an empty string when none of the three parts exist.
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hostdoc = (host as HtmlDocument);
                try
                {
                    if (hostdoc != null)
                    {
                        // GetID lets callers pass any part id. A bare controller id comes back
                        // unchanged either way.
                        string hostid = GetID(host_id);
                        string imgid = hostid + "Img";
                        string cntid = hostid + "Container";
                        string srcipt = hostid + "Script";
                        string content = string.Empty;
                        HtmlElement imgE = hostdoc.GetElementById(imgid);
                        HtmlElement containerE = hostdoc.GetElementById(cntid);
                        HtmlElement scriptE = hostdoc.GetElementById(srcipt);

                        if (imgE != null)
                        {
                            content += imgE.OuterHtml;
                        }
                        if (containerE != null)
                        {
                            content += containerE.OuterHtml;
                        }
                        if (scriptE != null)
                        {
                            content += scriptE.OuterHtml;
                        }
                        return content;
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hostdoc = (host as HtmlDocument);
                try
                {
                    if (hostdoc != null)
                    {
                        string id = GetID(host_id);
                        string imgid = id + "Img";

                        HtmlElement imgE = hostdoc.GetElementById(imgid);
                        if (imgE != null)
                        {
                            // Returns null when the Img part is missing. Otherwise the view shows
                            // that element's current src under the bare controller id.
                            return "<img id=\"" + id + "\" src=\"" + imgE.GetAttribute("src") + "\" alt=\"\" />";
                        }
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Removes all three parts. Returns false only for a wrong host type or an exception.
        /// </summary>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hostdoc = (host as HtmlDocument);
                try
                {
                    if (hostdoc != null)
                    {
                        // Resolving the controller id first means any of the three part ids
                        // removes the whole slideshow.
                        string hostid = GetID(host_id);
                        string imgid = hostid + "Img";
                        string cntid = hostid + "Container";
                        string srcipt = hostid + "Script";

                        // The base results are ignored, so true is returned even when some or all
                        // parts were already gone.
                        base.RemoveContent(host, imgid);
                        base.RemoveContent(host, cntid);
                        base.RemoveContent(host, srcipt);

                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

    }
}
