/*
 * Makes controls selected in the edited HTML page the same width. With one selected control, that
 * control's width is set to the page body's offsetWidth. With several, every control after the
 * first takes the first control's offsetWidth. Errors while reading the selection or writing a
 * style are caught and ignored, so only the element that failed is left unchanged.
 */
using Elderel.Controller;
using mshtml;
using Elderel.ResourceLib;
using System;
using Elderel.Core.Command;

namespace Elderel.controllerLibrary.Typeset
{
    [Controller("t013EqualizedWidth", Description = "", Author = "", CreateDate = "")]
    class EqualizedWidth : BaseController
    {
        public EqualizedWidth()
        {
            Description = "同宽";
            BgImg = Resource.samewidth;
        }

        protected override void ClickInsert()
        {
            if (DomDocument != null && DomDocument.selection != null)
            {
                String type = null;
                try
                {
                    type = DomDocument.selection.type;
                }
                catch
                {
                    type = null;
                }
                // Only a control selection, where whole elements are selected, is handled. A text
                // selection or no selection does nothing.
                if (String.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange range = null;
                    try
                    {
                        // The cast yields null when the range is not a control range. The check
                        // below treats that the same as an empty selection.
                        range = DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        range = null;
                    }
                    if (range != null && range.length > 0)
                    {
                        IHTMLElement ele = range.item(0);
                        if (range.length == 1)
                        {
                            try
                            {
                                if (ele != null)
                                {
                                    ele.style.width = DomDocument.body.offsetWidth;
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // The first item is the reference. With three controls of widths 200,
                            // 80 and 120, items 1 and 2 both become 200 wide and item 0 keeps its
                            // width.
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    IHTMLElement temp = range.item(i);
                                    if (temp != null)
                                    {
                                        temp.style.width = ele.offsetWidth;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
        }
    }

}
