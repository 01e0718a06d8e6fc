/*
 * Gives the elements of a control selection in the MSHTML editing document the same inline height.
 * One selected element takes the page body's offsetHeight. With several, every element after the
 * first takes the first element's offsetHeight. Unlike the alignment buttons, this code makes no
 * position check, so any selected element is resized.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    [ControllerAttribute("t012EqualizedHeigth", Description = "", Author = "", CreateDate = "")]
    class EqualizedHeigth : BaseController
    {
        #region 构造函数
        public EqualizedHeigth()
        {
            this.Description = "同高";
            BgImg = Resource.sameheigth;
        }
        #endregion

        #region 点击插入按钮

        protected override void ClickInsert()
        {
            if (this.DomDocument != null && this.DomDocument.selection != null)
            {
                string selectionType = null;
                try
                {
                    selectionType = this.DomDocument.selection.type;
                }
                catch
                {
                    selectionType = null;
                }
                // Text selections fall through and nothing changes; only a control selection gives
                // an element range.
                if (string.Equals(this.DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {

                    mshtml.IHTMLControlRange range = null;
                    try
                    {
                        range = this.DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
                    }
                    catch
                    {
                        range = null;
                    }
                    if (range != null && range.length > 0)
                    {
                        // The first selected element is the height reference and is not itself
                        // resized when several are selected.
                        mshtml.IHTMLElement firstElement = range.item(0);
                        if (range.length == 1)
                        {
                            try
                            {
                                if (firstElement != null)
                                {
                                    // Example: a body 600 pixels high sets this element's inline
                                    // height to 600.
                                    firstElement.style.height = this.DomDocument.body.offsetHeight;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    mshtml.IHTMLElement element = range.item(i);
                                    if (element != null)
                                    {
                                        // Example: a first element with offsetHeight 120 sets each
                                        // other element's inline height to 120. A failure on one
                                        // element is swallowed, and the loop goes on.
                                        element.style.height = firstElement.offsetHeight;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
