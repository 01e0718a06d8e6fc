/*
 * Inserts and edits HTML marquee (scrolling text) elements in the edited page and keeps them
 * registered as controller concourse items. InsertMarquee reserves an item from ControllerBuilder
 * and shows a MarqueeDialog. It then inserts the generated HTML with a script that starts the
 * jQuery marquee plugin, and confirms or releases the reserved item depending on whether the
 * insert succeeded. ReplaceMarqueeMethod loads the selected marquee's text, font and scroll
 * settings into the dialog and writes the edited values back. AccordIDRule, GetID, GetContent,
 * GetViewContent and RemoveContent map a host id to the marquee element and its companion "Div"
 * and "Script" elements.
 */
using System;
using System.Windows.Forms;
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;
using System.Text;
using Elderel.Core.Command;

namespace Elderel.controllerLibrary
{
    [Controller("e12marquee", Description = "", Author = "", CreateDate = "")]
    public class Marquee: BaseController
    {
        /// <summary>
        /// Reused only while not disposed. Both dialog methods set it back to null after showing
        /// it.
        /// </summary>
        private MarqueeDialog marqueeDialog = null;
        public Marquee()
        {
            // IDTag also prefixes the fallback element id, which is "marquee" plus a
            // five-character random code.
            IDTag = "marquee";
            IsModify = true;
            Description = Resource.wdInsertMarquee;
            BgImg = Resource.marquee;
        }

        protected override void ClickInsert()
        {
            InsertMarquee();
        }
        /// <summary>
        /// 点击插入marquee
        /// </summary>
        private void InsertMarquee()
        {
            System.Drawing.ColorConverter cc = new System.Web.UI.WebControls.WebColorConverter();
            string ranstr = Tools.Instance().RandomCode(5);
            string new_id = IDTag + ranstr;//生成随机的id码
            int new_zindex = 0;
            IInitialControllerConcourseItem initial_item = null;
            IControllerConcourseItem new_item = null;
            // When a builder exists, it reserves a new item whose ID and ZIndex replace the random
            // fallback and whose initial item later receives the content. Each branch below either
            // confirms the reservation with EffectiveNewControllerItem or releases it with
            // IneffectiveNewControllerItem.
            if (ControllerBuilder != null)
            {
                new_item = ControllerBuilder.NewControllerItem(this);
                if (new_item != null)
                {
                    new_id = new_item.ID();
                    new_zindex = new_item.ZIndex();
                    initial_item = ControllerBuilder.GetInitialItem(new_item);
                }
            }
            // The dialog is given the id and z-index chosen above.
            if(marqueeDialog == null || marqueeDialog.IsDisposed){
                marqueeDialog = new MarqueeDialog(new_id, new_zindex);
            }
            
            //如果OK按钮被点击且lb_result不空,进行操作
            if (marqueeDialog.ShowDialog() == DialogResult.OK && marqueeDialog.lb_result.Text.Trim() != "")
            {
                //实现在网页中插入代码
                string marqueescript1 = "marqueeScript1";
                string marqueescript2 = "marqueeScript2";
                string marqueescript3 = "marqueeScript3";
                // The plugin-start script id is passed to DocUtil.ClearElement before the script
                // is appended again together with the new marquee HTML. The two library scripts
                // are added only when their id is not yet in the page.
                DocUtil.ClearElement(Document, marqueescript3);
                StringBuilder sb = new StringBuilder();
                String jquery = Application.StartupPath + "\\Project\\js\\jquery-1.6.2.min.js";
                String jquerymarqueejs = Application.StartupPath + "\\Project\\js\\jquery.marquee.js";
                // Both tags are inserted at the start of the body. The plugin tag goes in first
                // and jQuery second, so jQuery ends up ahead of the plugin in document order. The
                // plugin needs jQuery to be defined first.
                if (Document.GetElementById(marqueescript2) == null)
                {
                    HtmlElement e = Document.CreateElement("script");
                    e.SetAttribute("id", marqueescript2);
                    e.SetAttribute("src", jquerymarqueejs);
                    e.SetAttribute("type", "text/javascript");
                    Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, e);
                }

                HtmlElement element = Document.GetElementById(marqueescript1);
                if (element == null)
                {
                    HtmlElement e = Document.CreateElement("script");
                    e.SetAttribute("id", marqueescript1);
                    e.SetAttribute("src", jquery);
                    e.SetAttribute("type", "text/javascript");
                    Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, e);
                }
                else
                {
                    // An existing jQuery tag is moved back to the start of the body, keeping it
                    // ahead of a plugin tag inserted just before.
                    Document.Body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, element);
                }

                // The inline script applies the plugin to every marquee element once the DOM is
                // ready. It swallows any script error, such as jQuery not being loaded.
                String strscriptescript3 = "<script id='" + marqueescript3 + "' type='text/javascript'> try{ $(function () { $('marquee').marquee(''); }); } catch(e){} </script>";
                sb.Append(marqueeDialog.lb_result.Text.ToString());
                sb.Append(strscriptescript3);
                // Records whether DocUtil.InsertHtmlTxt threw. Only a successful insert fills and
                // confirms the concourse item; a failed one releases it.
                bool effective = false;
                try
                {
                    DocUtil.InsertHtmlTxt(Document, DomDocument, sb.ToString());
                    effective = true;
                }
                catch { effective = false; }
                if (effective)
                {
                    if (initial_item != null)
                    {
                        // The item's content is the dialog's marquee HTML without the script. Its
                        // view content is a div with this marquee's id holding the marquee.gif
                        // placeholder, the same markup GetViewContent builds.
                        initial_item.SetContent(marqueeDialog.lb_result.Text.ToString());

                        string str_view_content = "<div id=\"" + new_id + "\" ><img src=\"" + Application.StartupPath + "\\images\\marquee.gif" + "\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        initial_item.SetViewContent(str_view_content);
                    }
                    if (ControllerBuilder != null)
                    {
                        // The item joins the concourse only if the builder accepts the
                        // reservation.
                        if (ControllerBuilder.EffectiveNewControllerItem(new_item))
                        {
                            ControllerBuilder.Concourse().AddItem(new_item);
                        }
                    }
                }
                else
                {
                    if (ControllerBuilder != null)
                    {
                        ControllerBuilder.IneffectiveNewControllerItem(new_item);
                    }
                }
                marqueeDialog.Dispose();
            }
            else
            {
                if (ControllerBuilder != null)
                {
                    ControllerBuilder.IneffectiveNewControllerItem(new_item);
                }
            }
            marqueeDialog = null;
        }
        
        protected override void ClickUpdate() 
        {
            ReplaceMarqueeMethod();
        }
        /// <summary>
        /// 更改marquee对象
        /// </summary>
        public void ReplaceMarqueeMethod()
        {
            // Proceeds only when the current control selection's first item is a marquee element;
            // otherwise it returns without change.
            IHTMLControlRange range = null;
            try { range = DomDocument.selection.createRange() as IHTMLControlRange; }
            catch { }
            if (range == null || range.length == 0) return;

            HTMLMarqueeElement marqueeShow = range.item(0) as HTMLMarqueeElement;
            if (marqueeShow != null)
            {
                string sa = "";
                string mf = "";
                // Defaults used when the marquee has no paragraph as its first child are font size
                // 28 and black text, with font family and weight left empty.
                string ms = "28";
                string mc = "#000000";
                string mb = "";
                string dir = "";
                string beh = "";
                string id = "";
                string z = "";
                HtmlElementCollection c = marqueeShow.children as HtmlElementCollection;
                // Text comes from the marquee's whole inner text. Font settings are read only from
                // a paragraph that is its first child.
                if (marqueeShow.hasChildNodes())
                {
                    HTMLSpanElement span = marqueeShow.firstChild as HTMLSpanElement;
                    HTMLParaElement para = marqueeShow.firstChild as HTMLParaElement;
                    HTMLBRElement br = marqueeShow.firstChild as HTMLBRElement;
                    sa = marqueeShow.innerText;
                    if (para != null)
                    {
                        if (para.style != null)
                        {
                            if (para.style.fontFamily != null)
                            {
                                mf = para.style.fontFamily;
                            }
                            if (para.style.fontSize != null)
                            {
                                ms = Tools.Instance().RemovePX((para.style.fontSize).ToString()).ToString();
                            }

                            if (para.style.color != null) mc = (para.style.color).ToString();
                            if (para.style.fontWeight != null) mb = para.style.fontWeight;
                        }
                    }
                }

                dir = marqueeShow.direction;
                beh = marqueeShow.behavior;
                id = marqueeShow.id;
                z = (marqueeShow.style.zIndex).ToString();
                string spd = marqueeShow.scrollAmount.ToString();
                // Index order is fixed: text, font family, size, color, weight, direction,
                // behavior, scroll amount, id, z-index. ReturnOfModify is read back with the same
                // meaning at positions 0 to 7.
                string[] marqueeArr = new[] { sa, mf, ms, mc, mb, dir, beh, spd, id, z };
                marqueeDialog = new MarqueeDialog(marqueeArr);
                if (marqueeDialog.ShowDialog() == DialogResult.OK)
                {
                    string[] returnarr = marqueeDialog.ReturnOfModify;
                    //如果marquee有子节点，则修改子节点的值
                    if (marqueeShow.hasChildNodes())
                    {
                        HTMLBRElement br = marqueeShow.firstChild as HTMLBRElement;
                        HTMLParaElement para = marqueeShow.firstChild as HTMLParaElement;
                        HTMLSpanElement span = marqueeShow.firstChild as HTMLSpanElement;
                        HTMLFontElement font = marqueeShow.firstChild as HTMLFontElement;
                        string oHtml = marqueeShow.innerHTML;
                        string strPara = string.Format("<p>{0}</p>", returnarr[0]);
                        // Replacing innerHTML with a single paragraph discards all earlier child
                        // markup. The new paragraph holds the edited text.
                        marqueeShow.innerHTML = strPara;
                        // If the marquee began with a paragraph, the new paragraph is styled.
                        // Otherwise para stays null, and font, size, color and weight are set on
                        // the marquee element itself.
                        if (para != null) para = marqueeShow.firstChild as HTMLParaElement ?? para;
                        if (para != null)
                        {
                            if (para.style != null)
                            {
                                para.style.fontFamily = returnarr[1];
                                para.style.fontSize = returnarr[2];
                                // An empty color from the dialog falls back to black.
                                if (returnarr[3] != "") para.style.color = returnarr[3];
                                else para.style.color = "#000000";
                                para.style.fontWeight = returnarr[4];
                            }
                        }
                        else
                        {
                            marqueeShow.style.fontFamily = returnarr[1];
                            marqueeShow.style.fontSize = returnarr[2];
                            if (returnarr[3] != "") marqueeShow.style.color = returnarr[3];
                            else marqueeShow.style.color = "#000000";
                            marqueeShow.style.fontWeight = returnarr[4];
                        }
                    }
                    // Direction, behavior and speed are applied even when the marquee had no
                    // children. int.Parse throws if the returned scroll amount is not an integer.
                    marqueeShow.direction = returnarr[5];
                    marqueeShow.behavior = returnarr[6];
                    marqueeShow.scrollAmount = int.Parse(returnarr[7]);
                }
                marqueeDialog = null;
            }
        }
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.PlatformEdit;
        }
        public override bool AccordIDRule(string host_id)
        {
            // Besides the base rule, ids made of "div_marquee_" or "marquee_" followed by an
            // integer are accepted. For example, "marquee_12" passes and "marquee_ab" fails.
            // int.TryParse also accepts a sign, so "marquee_-3" passes.
            bool result = base.AccordIDRule(host_id);
            if (!result)
            {
                if (host_id.StartsWith("div_marquee_"))
                {
                    String temp = host_id.Substring("div_marquee_".Length);
                    int i = 0;
                    return int.TryParse(temp, out i);
                }
                else if (host_id.StartsWith("marquee_"))
                {
                    String temp = host_id.Substring("marquee_".Length);
                    int i = 0;
                    return int.TryParse(temp, out i);
                }
            }
            return result;
        }
        /// <summary>
        /// 获取实际的ID
        /// </summary>
        /// <param name="host_id"></param>
        /// <returns></returns>
        public override string GetID(string host_id)
        {
            if (!string.IsNullOrEmpty(host_id))
            {
                if (AccordIDRule(host_id))
                {
                    // For an id the rule accepts, a "Div" or "Script" ending is cut off, so
                    // "abcDiv" becomes "abc". Empty ids, rejected ids and ids with neither ending
                    // come back unchanged.
                    if (host_id.EndsWith("Div"))
                    {
                        return host_id.Substring(0, host_id.Length - 3);
                    }
                    else if (host_id.EndsWith("Script"))
                    {
                        return host_id.Substring(0, host_id.Length - 6);
                    }
                }
            }
            return host_id;
        }
        /// <summary>
        /// 获取内容
        /// </summary>
        /// <param name="host_id"></param>
        /// <returns></returns>
        public override string GetContent(object host,string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument document = host as HtmlDocument;
                try
                {
                    if (document != null)
                    {
                        // Returns the outer HTML of the base element, then its "Div" companion,
                        // then its "Script" companion, skipping any that are missing. An empty
                        // string means none were found. Null means the host was not an
                        // HtmlDocument or a lookup threw.
                        string old_sub_id = GetID(host_id);
                        string new_div_id = old_sub_id + "Div";
                        string new_script_id = old_sub_id + "Script";
                        string result = string.Empty;
                        HtmlElement sub_element = document.GetElementById(old_sub_id);
                        HtmlElement div_element = document.GetElementById(new_div_id);
                        HtmlElement script_element = document.GetElementById(new_script_id);
                        if (sub_element != null)
                        {
                            result += sub_element.OuterHtml;
                        }
                        if (div_element != null)
                        {
                            result += div_element.OuterHtml;
                        }
                        if (script_element != null)
                        {
                            result += script_element.OuterHtml;
                        }
                        return result;
                    }
                }
                catch { }
            }
            return null;
        }
        /// <summary>
        /// 获取编排视图加载内容
        /// </summary>
        /// <param name="host"></param>
        /// <param name="host_id"></param>
        /// <returns></returns>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument document = host as HtmlDocument;
                try
                {
                    if (document != null)
                    {
                        string old_sub_id = GetID(host_id);
                        // The view content is only the placeholder image in a div carrying the
                        // base id. It does not depend on the marquee's settings.
                        string str = "<div id=\"" + old_sub_id + "\" ><img src=\"" + Application.StartupPath + "\\images\\marquee.gif" + "\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                        return str;
                    }
                }
                catch { }
            }
            return null;
        }
        /// <summary>
        /// 移除内容
        /// </summary>
        /// <param name="host">html文档对象</param>
        /// <param name="host_id">移除元素ID</param>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument document = host as HtmlDocument;
                try
                {
                    if (document != null)
                    {
                        string old_sub_id = GetID(host_id);
                        string new_div_id = old_sub_id + "Div";
                        string new_script_id = old_sub_id + "Script";
                        // Removes the base element and its two companions, plus marqueeScript3.
                        // InsertMarquee adds that single plugin-start script for all marquees, so
                        // it goes when any marquee is removed. Returns true unless a removal
                        // throws.
                        string ms3_script_id = "marqueeScript3";//有关滚动的js脚本
                        base.RemoveContent(host, old_sub_id);//删除该图示
                        base.RemoveContent(host, new_div_id);//删除该图示
                        base.RemoveContent(host, new_script_id);//删除该图示
                        base.RemoveContent(host, ms3_script_id);//删除解决滚动速度下滚动切换效果不平滑的js脚本
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }
    }
}
