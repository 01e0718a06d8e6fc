/*
 * Aligns the bottom edges of positioned elements in the editor's current control selection.
 * ClickInsert acts only when the selection is of type control. A single selected element is moved
 * to the bottom of the body. With several selected, each element after the first is moved so its
 * bottom edge lines up with the first element's bottom edge.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;
using Elderel.Core.Command;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 水平底部对齐
    /// </summary>
    [ControllerAttribute("t010HorizontalBottomAlignment", Description = "", Author = "", CreateDate = "")]
    class HorizontalBottomAlignment : BaseController
    {
        public HorizontalBottomAlignment()
        {
            this.Description = "水平底部对齐";
            this.BgImg = Resource.bottomalign;
        }

        protected override void ClickInsert()
        {
            if (this.DomDocument != null && this.DomDocument.selection != null)
            {
                if (string.Equals(this.DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    mshtml.IHTMLControlRange controlRange = null;
                    try
                    {
                        // The as cast yields null when the range is not a control range, and a
                        // throwing createRange also leaves null, so in both cases nothing is
                        // changed.
                        controlRange = this.DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
                    }
                    catch
                    {
                        controlRange = null;
                    }
                    if (controlRange != null && controlRange.length > 0)
                    {
                        // The first selected element is the reference for the multi-element case
                        // and is never moved itself.
                        mshtml.IHTMLElement firstElement = controlRange.item(0);
                        if (controlRange.length == 1)
                        {
                            try
                            {
                                if (firstElement != null)
                                {
                                    // Only absolute or relative elements are moved, since top has
                                    // no effect on statically positioned ones.
                                    if (string.Equals(firstElement.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                                                        || string.Equals(firstElement.style.position, "relative", StringComparison.OrdinalIgnoreCase)
                                                                        )
                                    {
                                        // Puts the element's bottom at the body's bottom: a body
                                        // 600 high and an element 40 high give top 560.
                                        firstElement.style.top = this.DomDocument.body.offsetHeight - firstElement.offsetHeight;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Starts at index 1 so the reference element stays where it is.
                            for (int i = 1; i < controlRange.length; i++)
                            {
                                // Each element has its own try, so one failing element does not
                                // stop the rest from being aligned.
                                try
                                {
                                    mshtml.IHTMLElement ele = controlRange.item(i);
                                    if (ele != null)
                                    {
                                        if (string.Equals(ele.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                                                        || string.Equals(ele.style.position, "relative", StringComparison.OrdinalIgnoreCase)
                                                                        )
                                        {
                                            // For example, a first element at top 100 with height
                                            // 50 ends at 150, so an element 30 high gets top 120
                                            // and both bottoms sit at 150.
                                            ele.style.top = firstElement.offsetTop + firstElement.offsetHeight - ele.offsetHeight;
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
    }
}
