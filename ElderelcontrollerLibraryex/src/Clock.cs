/*
 * Builds a clock controller that inserts a Flash object/embed block with a time-zone parameter
 * into the edited HTML document. ClickInsert opens FrmClock, and insertClock reads FrmClock's
 * static FlashName, Zone and Transparent values into the markup. When a ControllerBuilder exists,
 * insertClock takes the ID and z-index from a new builder item, stores the markup and a
 * placeholder view on its initial item, then commits or abandons that item depending on whether
 * insertion succeeded. The remaining overrides map an element ID, with an optional Script suffix,
 * back to the clock, and read, preview or remove its content.
 */
using System;
using Elderel.ResourceLib;
using Elderel.Controller;
using System.Windows.Forms;

namespace Elderel.controllerLibrary.ex
{
    [Elderel.Controller.ControllerAttribute("e16Clock", Description = "", Author = "", CreateDate = "")]
    public class Clock : BaseController
    {
        public Clock():base()
        {
            // The IDTag "clock" must stay the same as the literal prefix that AccordIDRule checks.
            BgImg = Resource.clock;
            IDTag = "clock";
            IsModify = true;
            Description = Resource.wdInsertInterClock;
        }

        protected override void ClickInsert()
        {
            // The dialog gets this controller and is modal, so ClickInsert returns only after it
            // closes.
            FrmClock f = new FrmClock(this);
            f.ShowDialog();       
        }

        public void insertClock()
        {
            // The fallback ID is the prefix plus a GUID string, which AccordIDRule recognises.
            // This ID and z-index 0 are replaced when the builder supplies an item.
            String id = IDTag + Guid.NewGuid().ToString();
            int zindex = 0;
            IInitialControllerConcourseItem initItem = null;
            IControllerConcourseItem cables = null;
            if (ControllerBuilder != null)
            {
                cables = ControllerBuilder.NewControllerItem(this);
                if (cables != null)
                {
                    id = cables.ID();
                    zindex = cables.ZIndex();
                    initItem = ControllerBuilder.GetInitialItem(cables);
                }
            }
            string code = Application.StartupPath + "/flash/" + FrmClock.FlashName;
            //以下是一般的程序插入代码
            string html = "<object id=\"" + id + "\" style=\"position: absolute;z-index: " + zindex + ";\"  classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=\"800\" height=\"600\">";
            html += "<param name=\"movie\" value=\"" + code + "\">";
            // The time zone chosen in FrmClock reaches the movie as para1, in both the object and
            // the embed.
            html += "<param name=\"FlashVars\" value=\"para1=" + FrmClock.Zone + "\"/>";
            html += "<param name=\"quality\" value=\"high\">";
            html += "<param name=\"Play\" value=\"0\">";
            html += "<param name=\"WMode\" value=\"" + FrmClock.Transparent + "\">";
            html += "<embed style=\"position: absolute;z-index:"+zindex+";\" id=\""+id+"Embed\" name=\""+id+"Embed\" src=\""+code+"\" quality=\"high\" width=\"800\" height=\"600\" wmode=\""+ FrmClock.Transparent +"\" align=\"\"  FlashVars=\"para1=" + FrmClock.Zone + "\" type=\"application/x-shockwave-flash\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=9,0,45,0\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />";
            html += "<SCRIPT  type='text/javascript'>";
            html +="(function(){";
            // Copies position, size and z-index from the object onto the embed with ID plus Embed,
            // and clears the embed's position. It does nothing if either element is missing.
            html +="var o = document.getElementById(\"" + id + "\"); e = document.getElementById(\"" + id + "Embed\"); if (o && e) { e.style.top = o.style.top; e.style.left = o.style.left; e.style.width = o.style.width; e.style.height = o.style.height; e.style.zIndex = o.style.zIndex; e.style.position = ''; }"; 
            html +="})();";
            html += "</SCRIPT>";
            html += "</object>";
            html += "</script>";
            

            // Any exception from InsertHtmlTxt is caught and leads to the failure branch.
            bool isRuned = false;

            //插入到页面
            try
            {
                DocUtil.InsertHtmlTxt(Document, DomDocument, html);
                isRuned = true;
            }
            catch
            {
                isRuned = false;
            }

            if (isRuned)
            {
                if (initItem != null)
                {
                    // The view is a fixed-size clock.png inside a div that has the same ID as the
                    // object.
                    initItem.SetContent(html);
                    string view = "<div id=\"" + id + "\" ><img src=\"" + System.Windows.Forms.Application.StartupPath+ "\\images\\clock.png\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";
                    initItem.SetViewContent(view.ToString());
                }
                if (ControllerBuilder != null)
                {
                    // The item joins the concourse only if the builder confirms it as effective.
                    if (ControllerBuilder.EffectiveNewControllerItem(cables))
                    {
                        ControllerBuilder.Concourse().AddItem(cables);
                    }
                }
            }
            else
            {
                if (ControllerBuilder != null)
                {
                    // On failed insertion the builder is told to discard the item it created.
                    ControllerBuilder.IneffectiveNewControllerItem(cables);
                }
            }
        }

        /// <summary>
        /// Accepts what the base rule accepts, or an ID that starts with clock and whose remaining
        /// text parses as a GUID. So clock plus a GUID passes, while clockX fails.
        /// </summary>
        public override bool AccordIDRule(string host_id)
        {
            bool isMy = base.AccordIDRule(host_id);
            if (!isMy && host_id.StartsWith("clock"))
            {
                string pure = host_id.Substring(5);
                try
                {
                    Guid gd = new Guid(pure);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return isMy;
        }

        /// <summary>
        /// For an accepted ID, strips a trailing Script (6 characters), so fooScript becomes foo.
        /// Other IDs, including null or empty, come back unchanged.
        /// </summary>
        public override string GetID(string host_id)
        {        
            if (!string.IsNullOrEmpty(host_id) && AccordIDRule(host_id))
            {
                if (host_id.EndsWith("Script"))
                {
                    return host_id.Substring(0,host_id.Length - 6);
                }
            }
            return host_id;            
        }

        /// <summary>
        /// Concatenates the outer HTML of the resolved element and then its ID+Script companion.
        /// Either may be absent, giving an empty string if neither exists. Returns null when host
        /// is not an HtmlDocument or a lookup throws.
        /// </summary>
        public override string GetContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string purekey = GetID(host_id);
                        string scriptkey = purekey + "Script";

                        string con = string.Empty;
                        HtmlElement ele = doc.GetElementById(purekey);
                        HtmlElement scriptele = doc.GetElementById(scriptkey);
                        if (ele != null)
                        {
                            con += ele.OuterHtml;
                        }
                        if (scriptele != null )
                        {
                            con+=  scriptele.OuterHtml;
                        }

                        return con;
                    }
                }
                catch
                {
                    ;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the placeholder without reading the document. It must match the view built in
        /// insertClock.
        /// </summary>
        public override string GetViewContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string purekey = GetID(host_id);
                        string front = "<div id=\"" + purekey + "\" ><img src=\"" + Application.StartupPath + "\\images\\clock.png\" style=\"width:80px;height:45px;margin-top:12px;\" /></div>";

                        return front;
                    }
                }
                catch
                {
                    ;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the main element and its Script companion through the base method. Returns false
        /// when host is not an HtmlDocument or removal throws.
        /// </summary>
        public override bool RemoveContent(object host, string host_id)
        {
            if (host != null && host is HtmlDocument)
            {
                HtmlDocument doc = host as HtmlDocument;
                try
                {
                    if (doc != null)
                    {
                        string purekey = GetID(host_id);
                        string scriptkey = purekey + "Script";

                        base.RemoveContent(host, purekey);
                        base.RemoveContent(host, scriptkey);

                        return true;
                    }
                }
                catch
                {
                    ;
                }
            }
            return false;
        }
    }
}
