/*
 * Aligns selected elements to a common left edge. With one element it sets left to 0. With
 * several, every element after the first takes the first element's offsetLeft as its style.left.
 * Only elements whose inline style position is absolute or relative are moved, and per-element
 * failures are swallowed so the others still align.
 */
using System;
using Elderel.Controller;
using mshtml;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 左对齐
    /// </summary>
    [ControllerAttribute("t003VerticalLeftAlignment", Description = "", Author = "", CreateDate = "")]
    public class VerticalLeftAlignment : BaseController
    {
        public VerticalLeftAlignment()
        {
            this.Description = "垂直左对齐";

            this.BgImg = Resource.leftalign;
        }

        /// <summary>
        /// 用于选中两个以上的元素并进行垂直左对齐，
        /// 滤镜的行为是以选中的第一个为基准，向左靠齐其它元素
        /// </summary>
        protected override void ClickInsert()
        {
            if (DomDocument != null && DomDocument.selection != null)
            {
                string type = null;
                try { type = DomDocument.selection.type; }
                catch { type = null; }

                // Only control selections are handled; text selections are left alone.
                if (string.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange range = null;
                    try
                    {
                        // A non-control range or a throwing createRange leaves range null, ending
                        // the method.
                        range = DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        range = null;
                    }

                    if ((range != null) && (range.length > 0))
                    {
                        // The first selected item is the reference edge; it is never moved and its
                        // own position style is not checked.
                        IHTMLElement elemNode = range.item(0);

                        // A lone element has no reference, so it is pushed to left 0 of its
                        // containing block.
                        if (range.length == 1)
                        {
                            try
                            {
                                if (elemNode != null)
                                {
                                    // The style object holds only inline styles, so an element
                                    // positioned through a stylesheet is skipped.
                                    if (string.Equals(elemNode.style.position, "absolute", StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(elemNode.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        elemNode.style.left = 0;
                                    }
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    IHTMLElement subElem = range.item(i);
                                    if (subElem != null)
                                    {
                                        if (string.Equals(subElem.style.position, "absolute", StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(subElem.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // Reads the reference's offsetLeft on each pass; an
                                            // element whose offset parent differs from the
                                            // reference's can land at a different visual x.
                                            subElem.style.left = elemNode.offsetLeft;
                                        }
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
