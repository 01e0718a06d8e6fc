/*
 * Static helpers for an HTML editor built on the WinForms HtmlDocument and the MSHTML interfaces.
 * They read the ready state and selection type, append HTML at the end of the body, query and run
 * editing commands, and convert colours between strings and Color. They also remove image,
 * container and script elements whose ids share a base name. The colour getters query only once
 * DocReadyState reports Complete. The cleanup methods rely on ids formed from a base name plus
 * "Img", "Container" or "Script".
 */
using Elderel.ResourceLib;
using mshtml;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Elderel.Controller
{
    public class DocUtil
    {
        /// <summary>
        /// Maps the MSHTML readyState string case-insensitively. A null document, a document
        /// without IHTMLDocument2, an unknown string or any exception all yield Uninitialized, so
        /// callers cannot tell these apart.
        /// </summary>
        public static ReadyState DocReadyState(HtmlDocument doc)
        {
            try
            {
                if (doc != null)
                {
                    IHTMLDocument2 HTMLEditDesignHost = doc.DomDocument as IHTMLDocument2;
                    if (HTMLEditDesignHost != null)
                    {
                        if (HTMLEditDesignHost.readyState != null)
                        {
                            switch (HTMLEditDesignHost.readyState.ToLower())
                            {
                                case "uninitialized":
                                    return ReadyState.Uninitialized;
                                case "loading":
                                    return ReadyState.Loading;
                                case "loaded":
                                    return ReadyState.Loaded;
                                case "interactive":
                                    return ReadyState.Interactive;
                                case "complete":
                                    return ReadyState.Complete;
                            }
                        }
                    }
                }
                return ReadyState.Uninitialized;
            }
            catch
            {
                return ReadyState.Uninitialized;
            }
        }
        /// <summary>
        /// 转换颜色
        /// </summary>
        public static Color ConvertToColor(string clrs)
        {
            int num4;
            int num3;
            int num2;
            // Hex form "#RRGGBB": red comes from bits 16–23 and blue from the low byte. For
            // example "#FF8000" gives 0xFF8000, which is R=255, G=128, B=0.
            if (clrs.StartsWith("#"))
            {
                num4 = Convert.ToInt32(clrs.Substring(1), 16);
                num2 = num4 >> 0x10;
                num2 &= 0xff;
                num3 = num4 >> 8;
                num3 &= 0xff;
                num4 &= 0xff;
            }
            else
            {
                // Decimal form uses the reverse layout: red in the low byte and blue in bits
                // 16–23. For example "255" gives R=255, G=0, B=0. Non-numeric text or a null
                // string throws, and the colour getters catch that.
                num4 = Convert.ToInt32(clrs);
                num2 = num4 & 0xff;
                num3 = num4 >> 8;
                num3 &= 0xff;
                num4 = num4 >> 0x10;
                num4 &= 0xff;
            }

            // Each component is masked to 0–255, so FromArgb cannot reject it, and alpha stays
            // opaque.
            Color c = System.Drawing.Color.FromArgb(num2, num3, num4);
            return c;
        }
        /// <summary>
        /// Selection strings are compared case-insensitively. Any unrecognised type, a missing
        /// selection or a null document all report None.
        /// </summary>
        public static SelectionType GetSelectionType(HtmlDocument doc)
        {
            if (doc != null)
            {
                IHTMLDocument2 HTMLEditDesignHost = doc.DomDocument as IHTMLDocument2;
                if (HTMLEditDesignHost != null && HTMLEditDesignHost.selection != null)
                {
                    if (HTMLEditDesignHost.selection.type != null)
                    {
                        switch (HTMLEditDesignHost.selection.type.ToLower())
                        {
                            case "text":
                                return SelectionType.Text;
                            case "control":
                                return SelectionType.Control;
                            case "none":
                                return SelectionType.None;
                        }
                    }
                }
            }
            return SelectionType.None;
        }
        /// <summary>
        /// 插入html
        /// </summary>
        public static void InsertHtmlTxt(HtmlDocument Document, IHTMLDocument2 doc, string sHtml)
        {
            // Ignores the call when either document is null or the HTML is empty.
            if (Document != null && doc != null && !String.IsNullOrEmpty(sHtml))
            {
                try
                {
                    try
                    {
                        // Focusing and clearing the current selection is best effort, and failures
                        // here do not stop the insert.
                        Document.Focus();
                        //没有原选出元素 无法插入图片
                        doc.selection.empty();
                    }
                    catch
                    {
                    }
                    IHTMLTxtRange range = null;
                    IHTMLBodyElement bodyElement = doc.body as IHTMLBodyElement;
                    if (bodyElement != null)
                    {
                        // The range spans the whole body, so the HTML is appended at the end of
                        // the body, not at the caret. A document without a body element leaves the
                        // method without inserting.
                        range = bodyElement.createTextRange();
                    }
                    if (range == null) return;
                    range.collapse(false);
                    range.pasteHTML(sHtml);
                    // Collapsing again puts the caret after the pasted content, and select() shows
                    // it there. All exceptions are swallowed, so the method never throws.
                    range.collapse(false);
                    range.select();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 插入html
        /// </summary>
        public static void InsertHtmlTxt(HtmlDocument Document, IHTMLDocument2 doc, string sHtml, string elementID, string relativeSrc, string type)
        {
            // Unlike the other overload, this one leaves focus and the current selection alone
            // before pasting.
            if(Document!=null && doc != null && !String.IsNullOrEmpty(sHtml))
            {
                try
                {                   
                    IHTMLTxtRange range = null;
                    IHTMLBodyElement bodyElement = doc.body as IHTMLBodyElement;
                    if (bodyElement != null)
                    {
                        range = bodyElement.createTextRange();
                    }
                    if (range == null) return;
                    range.collapse(false);
                    range.pasteHTML(sHtml);
                    // The pasted HTML is expected to carry elementID. After the paste that element
                    // gets its source: "src" for "image", "movie" for "flash". Any other type
                    // leaves it unchanged.
                    HtmlElement el = Document.GetElementById(elementID);
                    if(el!=null)
                    {
                        if (type == "image")
                        {
                            el.SetAttribute("src", relativeSrc);
                            // Clearing the id stops a later insert that reuses the same id from
                            // finding this element first.
                            el.SetAttribute("id", "");
                        }
                        else
                            if (type == "flash")
                            {
                                el.SetAttribute("movie", relativeSrc);
                                el.SetAttribute("id", "");
                            }
                    }
                    range.collapse(false);
                    range.select();
                    
                }
                catch
                {
                }
            }
        }
        public static bool QueryCommandEnabled(IHTMLDocument2 doc, string sCmd)
        {
            try
            {
                // Any failure, including a null document, is reported as false, meaning not
                // enabled.
                return doc.queryCommandEnabled(sCmd);
            }
            catch
            {
                return false;
            }
        }
        public static bool QueryCommandState(IHTMLDocument2 doc, string sCmd)
        {
            try
            {
                // Any failure is reported as false, meaning not active.
                return doc.queryCommandState(sCmd);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 调出颜色对话框
        /// </summary>
        public static bool ShowColorDialog(ref System.Drawing.Color color)
        {
            // The ref colour serves as both the starting choice and the result. It changes only
            // when the user presses OK, and the method then returns true.
            using (System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog())
            {
                cd.SolidColorOnly = true;
                cd.AllowFullOpen = true;
                // AnyColor false and SolidColorOnly true limit the choice to solid system colours.
                // The custom colour panel stays available but closed.
                cd.AnyColor = false;
                cd.FullOpen = false;
                cd.CustomColors = null;
                cd.Color = color;
                if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    color = cd.Color;
                    return true;
                }
            }
            return false;
        }

        public static System.Drawing.Color GetBackColor(HtmlDocument document)
        {
            IHTMLDocument2 m_HTMLEditDesignHost = document.DomDocument as IHTMLDocument2;
            // Reading the command value before the page is complete is skipped, and white is
            // returned. Any failure to read or convert the value also returns white.
            if (DocReadyState(document) != ReadyState.Complete) return System.Drawing.Color.White;
            try
            {
                return DocUtil.ConvertToColor(m_HTMLEditDesignHost.queryCommandValue("BackColor").ToString());
            }
            catch
            {
                return System.Drawing.Color.White;
            }
        }

        public static System.Drawing.Color GetForeColor(HtmlDocument document)
        {
            IHTMLDocument2 m_HTMLEditDesignHost = document.DomDocument as IHTMLDocument2;
            // Same flow as GetBackColor, with black as the fallback colour.
            if (DocReadyState(document) != ReadyState.Complete) return System.Drawing.Color.Black;
            try
            {
                return DocUtil.ConvertToColor(m_HTMLEditDesignHost.queryCommandValue("ForeColor").ToString());
            }
            catch
            {
                return System.Drawing.Color.Black;
            }
        }

        public static void SetColor(HtmlDocument document, string colorType, System.Drawing.Color color)
        {            
            // Writes the colour as uppercase "#RRGGBB" and drops alpha. For example R=255, G=128,
            // B=0 becomes "#FF8000", which ConvertToColor's hex branch reads back. colorType is
            // the command name, such as "ForeColor" or "BackColor".
            string hexColor = string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            document.ExecCommand(colorType, false, hexColor);
        }

        public static bool checkSelectedArea(HtmlDocument document, string msg)
        {
            // Returns true and shows the message when any text or control is selected, so the
            // caller can stop its action.
            if (DocUtil.GetSelectionType(document) != SelectionType.None)
            {
                System.Windows.Forms.MessageBox.Show(msg);
                return true;
            }
            return false;
        }

        public static void RemoveOldImgContainer(HtmlDocument doc, string sName)
        {
            // Removes the "Img", "Container" and "Script" elements built from the base name sName.
            ClearElement(doc, sName + "Img");
            ClearContainerScript(doc, sName);
        }
        /// <summary>
        /// 如果图片被删除 则容器也被删除
        /// </summary>
        public static void ClearImgContainerScript(HtmlDocument doc,string idTagName)
        {
            // The container and script are removed only once their image element has disappeared.
            if (doc.GetElementById(idTagName + "Img") == null)
            {
                ClearContainerScript(doc, idTagName);
            }
        }
        public static void ClearContainerScript(HtmlDocument doc, string idTagName)
        {        
            ClearElement(doc, idTagName + "Container");
            ClearElement(doc, idTagName + "Script");
        }

        public static void ClearElement(HtmlDocument doc, string sId)
        {
            HTMLDocument m_HtmlDoc = doc.DomDocument as HTMLDocument;
            // A missing id is a no-op. Removal goes through the parent node because the DOM node
            // has no self-removal here.
            IHTMLDOMNode element = m_HtmlDoc.getElementById(sId) as IHTMLDOMNode;
            if (element != null)
            {
                element.parentNode.removeChild(element);
            }
        }

        public static void ClearWithRandomElement(HtmlDocument doc, string prefix, string tagName)
        {
            // An empty tag name defaults to "div".
            if (string.IsNullOrEmpty(tagName)) tagName = "div";
            HTMLDocument m_HtmlDoc = doc.DomDocument as HTMLDocument;

            IHTMLElementCollection divs = m_HtmlDoc.getElementsByTagName(tagName);
            foreach (object div in divs)
            {
                IHTMLElement el = (IHTMLElement)div;
                if (!string.IsNullOrEmpty(el.id) && el.id.IndexOf(prefix) != -1)
                {
                    // Rebuilds the base name from the id by removing the prefix and "Container".
                    // For example, prefix "pic" and id "pic3Container" give "3". The check then
                    // looks for "pic3Img" and, if it is missing, removes "pic3Container" and
                    // "pic3Script".
                    string tag = el.id.Replace(prefix, "").Replace("Container", "");
                    ClearImgContainerScript(doc, prefix + tag);
                }
            }
        }
        /// <summary>
        /// 获取背景颜色
        /// </summary>
        public static System.Drawing.Color GetBackgroundColor(System.Windows.Forms.HtmlDocument document)
        {
            System.Drawing.Color color = System.Drawing.Color.White;
            // Without a body the document colour is not read, and white is returned.
            if (document != null && document.Body != null)
            {
                color = document.BackColor;
            }
            return color;
        }
        /// <summary>
        /// 设置背景颜色
        /// </summary>
        public static void SetBackgroundColor(System.Windows.Forms.HtmlDocument document, Color value)
        {
            // A null document or a page without a body leaves the colour unchanged.
            if (document != null && document.Body != null)
            {
                document.BackColor = value;
            }
        }
        /// <summary>
        /// 判断是否被选中元素
        /// </summary>
        public static bool isControlSelected(string tag, IHTMLSelectionObject oSelection)
        {
            // The tag must be given in upper case, such as "IMG", because only the element's tag
            // name is upper-cased. The selection type must be exactly "Control". An empty tag
            // returns false.
            if (tag != "")
            {
                if ((oSelection.type == "Control"))	//对象为控件
                {
                    IHTMLControlRange CtrlRange = oSelection.createRange() as IHTMLControlRange;
                    if (CtrlRange.item(0).tagName.ToUpper() == tag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 设置背景图片
        /// </summary>
        public static void SetBackgroundImage(System.Windows.Forms.HtmlDocument document, string imgUrl)
        {
            // An empty URL, a null document or a missing body leaves the page untouched. The URL
            // goes into the body's "background" attribute.
            if (!string.IsNullOrEmpty(imgUrl))
            {
                if (document != null && document.Body != null)
                    document.Body.SetAttribute("background", imgUrl);
            }
        }

        public static string ProcessStyle(string style, string width, string height)
        {
            try
            {
                // A blank style gets the default absolute 1024×768 box instead.
                if (style.Trim() != "")
                {
                    string k = "";
                    int ti = 0; ;
                    if (style.ToLower().IndexOf("width:") != -1)
                    {
                        int indexW = style.ToLower().IndexOf("width:");
                        // The width text runs from "width:" to just before the last character,
                        // then is cut after its first "px". For example "LEFT: 0px; WIDTH: 800px;
                        // TOP: 0px; " yields "WIDTH: 800px", which becomes "WIDTH: 1024PX" for
                        // width "1024".
                        k = style.Substring(indexW, style.Length - indexW - 1);
                        if (k.ToLower().IndexOf("px") != -1)
                        {
                            ti = k.ToLower().IndexOf("px") + "px".Length;
                            k = k.Substring(0, ti);
                        }
                    }
                    // With no "width:" entry, k is still empty, and String.Replace throws on an
                    // empty search string. The catch then returns the default style.
                    style = style.Replace(k, string.Format("WIDTH: {0}PX", width));
                    if (style.ToLower().IndexOf("height:") != -1)
                    {
                        int indexH = style.ToLower().IndexOf("height:");
                        // The height text runs to the end of the style before being cut after
                        // "px". For example "HEIGHT: 600px; " becomes "HEIGHT: 600px". With no
                        // "height:" entry, k still holds the width text that was already replaced.
                        k = style.Substring(indexH, style.Length - indexH);
                        if (k.ToLower().IndexOf("px") != -1)
                        {
                            ti = k.ToLower().IndexOf("px") + "px".Length;
                            k = k.Substring(0, ti);
                        }
                    }

                    return style.Replace(k, string.Format("HEIGHT: {0}PX; ", height));
                }
                else
                {
                    return "LEFT: 0px; WIDTH: 1024px; POSITION: absolute; TOP: 0px; HEIGHT: 768px; ";
                }
            }
            catch
            {
                // Any exception, including a null style, returns the default absolute 1024×768
                // style.
                return "LEFT: 0px; WIDTH: 1024px; POSITION: absolute; TOP: 0px; HEIGHT: 768px; ";
            }
        }
    }
}
