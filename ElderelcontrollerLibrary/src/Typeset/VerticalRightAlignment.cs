/*
 * Right-aligns the elements of a control selection in the MSHTML editing document by changing only
 * their inline left value. One selected element is moved so that its right edge meets the page
 * body's width. With several, the first stays put and every other one has its right edge lined up
 * with the first one's. Elements whose inline position is neither absolute nor relative are
 * skipped, and a text selection does nothing.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    [ControllerAttribute("t005VerticalRightAlignment", Description = "", Author = "", CreateDate = "")]
    class VerticalRightAlignment : BaseController
    {
        #region 构造函数
        public VerticalRightAlignment()
        {
            this.Description = "垂直右对齐";
            BgImg = Resource.rightalign;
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
                // Only a control selection gives an element range; the cast below yields null for
                // anything else.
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
                        mshtml.IHTMLElement firstElement = range.item(0);
                        if (range.length == 1)
                        {
                            try
                            {
                                if (firstElement != null)
                                {
                                    // Example: a body offsetWidth of 800 and an element 150 wide
                                    // give left 650, so the element ends at 800. The top value is
                                    // not touched.
                                    if (string.Equals(firstElement.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(firstElement.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        firstElement.style.left = this.DomDocument.body.offsetWidth - firstElement.offsetWidth;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Starting at 1 keeps the first element fixed as the reference. A
                            // failure on one element is swallowed, and the loop moves on.
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    mshtml.IHTMLElement element = range.item(i);
                                    if (element != null)
                                    {
                                        if (string.Equals(element.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                            || string.Equals(element.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // The first element's right edge is its offsetLeft
                                            // plus its offsetWidth. Example: a first element at
                                            // left 100 and 300 wide ends at 400, so an element 120
                                            // wide gets left 280 and also ends at 400.
                                            element.style.left = firstElement.offsetWidth + firstElement.offsetLeft - element.offsetWidth;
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
            }
        }
        #endregion

    }
}
