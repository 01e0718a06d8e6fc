/*
 * Toolbar controller that places a web page in the editor as an absolutely positioned iframe
 * followed by a script element. InsertWebPage asks for the page through a dialog and builds markup
 * with a random or builder-supplied id. It removes earlier items of the same kind from the
 * concourse and the document, inserts the new markup, and then registers the new item or reports
 * it as abandoned. The overrides map element ids back to one controller id, pairing an iframe with
 * its "<id>Script" element, or the two fixed iframe_56iq ids, so an item is read and removed as a
 * unit.
 */
using System;

using Elderel.Controller;
using Elderel.ResourceLib;

using HtmlDocument = System.Windows.Forms.HtmlDocument;
using HtmlElement = System.Windows.Forms.HtmlElement;

using mshtml;
using System.Windows.Forms;
using Elderel.Core.Command;
using HTMLDocNode = mshtml.IHTMLDOMNode;

namespace Elderel.controllerLibrary
{
    /// <summary>
    /// 在编辑器页面插入WEB页面
    /// </summary>
    [ControllerAttribute("c2webPage")]
    public class webPage : BaseController
    {
        public webPage()
        {
            Description = Resource.wdInPage;
            BgImg = Resource.webPage;
            // Serves as the prefix of the fallback id and as the key SameControllerPredicate uses
            // to find earlier items of this type.
            IDTag = "WebPage";
        }

        #region 重写方法

        protected override void ClickInsert()
        {
            InsertWebPage();
        }

        /// <summary>
        /// 插入webpage处理，对话框的打开和操作处理
        /// </summary>
        public void InsertWebPage()
        {
            // The dialog is sized from the editor and disposed when the method returns.
            using (webPageDialog Dialog = new webPageDialog(EditorUtil.Instance.EditorWidth, EditorUtil.Instance.EditorHeight))
            {
                Dialog.ShowDialog(EditorUtil.Instance.EditorForm);
                // On cancel nothing is inserted and the builder is never asked for an item.
                if (!Dialog.Accepted)
                    return;
                string URI = Dialog.URI;
                if (URI == null || 0 == URI.Length)
                {
                    MessageBox.Show(EditorUtil.Instance.EditorForm, "Invalid URL");
                    return;
                }
                // An empty width or height falls back to 1024 by 768.
                string width = (Dialog.Width == string.Empty ? "1024" : Dialog.Width);
                string height = (Dialog.Height == string.Empty ? "768" : Dialog.Height);
                // The fallback id is IDTag plus a 5-character random code. It is replaced by the
                // builder's id whenever the builder returns an item.
                string Id = Tools.Instance().RandomCode(5);
                string id = IDTag + Id;
                int controllerZIndex = 0;

                IInitialControllerConcourseItem controllerItemInited = null;
                IControllerConcourseItem controllerItem = null;

                if (ControllerBuilder != null)
                {
                    controllerItem = ControllerBuilder.NewControllerItem(this);
                    if (controllerItem != null)
                    {
                        id = controllerItem.ID();
                        controllerZIndex = controllerItem.ZIndex();
                        controllerItemInited = ControllerBuilder.GetInitialItem(controllerItem);
                    }
                }

                // Placeholders: {0} is the URL, {1} and {2} are the pixel size, and {3} is the
                // setInterval delay taken from Dialog.Min. No other braces may appear here,
                // because string.Format would treat them as placeholders. The script id is the
                // iframe id plus "Script", which GetID and GetContent rely on.
                string sContent = "<iframe component='webpage' id=\"" + id + "\" NotPackCopyBegin src='{0}' NotPackCopyEnd style='z-index:" + controllerZIndex + ";width:{1}px;height:{2}px;position:absolute; border:none; top:0; left:0;' frameborder='0' scrolling='no'></iframe>" +
                    "<script id=\"" + id + "Script\" type='text/javascript'>setInterval(window.location.reload, {3});</script>";

                sContent = string.Format(sContent, Dialog.URL, width, height, Dialog.Min);

                // The preview markup keeps the same id and src but has no style and no script, in
                // the same shape GetViewContent rebuilds.
                string viewContent = "<iframe id=\"" + id + "\" NotPackCopyBegin src=\"" + Dialog.URL + "\" NotPackCopyEnd frameborder='0' scrolling='no'></iframe>";

                bool isSuccess = false;
                try
                {
                    // Each earlier item of this type is removed from the concourse together with
                    // its iframe and script. The catch is per item, so one bad item does not block
                    // the rest.
                    if (ControllerBuilder != null && ControllerBuilder.Concourse() != null)
                    {
                        //如果是已插入的相同类型与位置的对象，则替换掉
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
                                        ControllerBuilder.Concourse().RemoveItem(item);
                                        RemoveContent(Document, item.ID());
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    // Any exception during removal or insertion marks the whole insert as failed.
                    DocUtil.InsertHtmlTxt(Document, DomDocument, sContent);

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
                        // The content is stored only after insertion succeeds, and the item joins
                        // the concourse only if the builder accepts it.
                        controllerItemInited.SetContent(sContent);
                        controllerItemInited.SetViewContent(viewContent);
                    }

                    if (ControllerBuilder != null)
                    {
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
                        // On failure the builder is told the new item was not used; the item may
                        // be null if the builder returned none.
                        ControllerBuilder.IneffectiveNewControllerItem(controllerItem);
                    }
                }
            }//end usring
        }

        /// <summary>
        /// Looks up the element through the MSHTML DOM and detaches it from its parent; an unknown
        /// id does nothing.
        /// </summary>
        private void ClearElement(string sId)
        {
            HTMLDocument doc = Document.DomDocument as HTMLDocument;
            HTMLDocNode node = ((DispHTMLDocument)doc).getElementById(sId) as HTMLDocNode;


            if (node != null)
            {
                node.parentNode.removeChild(node);
            }
        }


        #endregion



        #region 切换器接口
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.ICONTimerDisplay;
        }

        /// <summary>
        /// Accepts what the base rule accepts, plus the two fixed ids used by the iframe_56iq pair.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            bool bl = base.AccordIDRule(host_id);

            if (!bl)
            {
                if ("iframe_56iq".Equals(host_id) || "iframe_56iq_reloadJS".Equals(host_id))
                {
                    return true;
                }
            }
            return bl;
        }

        /// <summary>
        /// Maps a script id to its iframe id by stripping the 6-character "Script" suffix, so
        /// "WebPageab12cScript" becomes "WebPageab12c". Both fixed ids map to "iframe_56iq", and
        /// any other id, including null or empty, is returned unchanged.
        /// </summary>
        public override string GetID(string host_id)
        {
            if (!string.IsNullOrEmpty(host_id))
            {
                if (base.AccordIDRule(host_id))
                {
                    if (host_id.EndsWith("Script"))
                    {
                        return host_id.Substring(0, host_id.Length - 6);
                    }
                }
                else
                {
                    if ("iframe_56iq".Equals(host_id) || "iframe_56iq_reloadJS".Equals(host_id))
                    {
                        return "iframe_56iq";
                    }
                }
            }
            return host_id;
        }

        /// <summary>
        /// Keeps controller_id when an element with that id exists in the document and otherwise
        /// falls back to "iframe_56iq". A host that is not an HtmlDocument, or a failing lookup,
        /// returns controller_id.
        /// </summary>
        public override string GetViewID(object host, string controller_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hostdoc = (host as HtmlDocument);
                try
                {
                    if (hostdoc != null)
                    {
                        HtmlElement imgE = hostdoc.GetElementById(controller_id);
                        if (imgE != null)
                        {
                            return controller_id;
                        }
                        return "iframe_56iq";
                    }
                }
                catch
                {
                }
            }
            return controller_id;
        }

        /// <summary>
        /// Concatenates the iframe's outer HTML followed by its script's outer HTML, skipping any
        /// that is missing, so the result may be empty. It returns null for a non-document host or
        /// when anything throws, such as a null host_id.
        /// </summary>
        public override string GetContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument hostdoc = (host as HtmlDocument);
                try
                {
                    if (hostdoc != null)
                    {
                        string hostid = GetID(host_id);
                        string reloadJSid = hostid.Equals("iframe_56iq") ? "iframe_56iq_reloadJS" : hostid + "Script";
                        string content = string.Empty;
                        HtmlElement iframeE = hostdoc.GetElementById(hostid);
                        HtmlElement reloadJSE = hostdoc.GetElementById(reloadJSid);
                        if (iframeE != null)
                        {
                            content += iframeE.OuterHtml;
                        }
                        if (reloadJSE != null)
                        {
                            content += reloadJSE.OuterHtml;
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

        /// <summary>
        /// Rebuilds the preview markup from the iframe's current src attribute; returns null if the
        /// iframe is not found.
        /// </summary>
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
                        HtmlElement iframeE = hostdoc.GetElementById(id);

                        if (iframeE != null)
                        {
                            return "<iframe id=\"" + id + "\" NotPackCopyBegin src=\"" + iframeE.GetAttribute("src") + "\" NotPackCopyEnd frameborder='0' scrolling='no'></iframe>";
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
        /// Removes both the iframe and its paired script through the base method. It returns true
        /// whenever the host is a document and nothing throws, whether or not those elements were
        /// present.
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
                        string hostid = GetID(host_id);
                        string reloadJSid = hostid.Equals("iframe_56iq") ? "iframe_56iq_reloadJS" : hostid + "Script";

                        base.RemoveContent(host, hostid);
                        base.RemoveContent(host, reloadJSid);

                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }
        #endregion



    }
}
