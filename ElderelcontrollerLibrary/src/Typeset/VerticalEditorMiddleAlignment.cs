/*
 * Centres selected positioned elements horizontally inside the document body when the selection is
 * a control selection. It takes the control range from the current selection and walks its items.
 * For each item whose inline style position is absolute or relative, it sets style.left to half of
 * the body's spare width. Errors while reading the range leave the document unchanged, and an
 * error on one item skips only that item.
 */
using System;
using Elderel.Controller;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    ///  编辑器垂直居中
    /// </summary>
    [ControllerAttribute("t002VerticalEditorMiddleAlignment", Description = "", Author = "", CreateDate = "")]
    internal class VerticalEditorMiddleAlignment : BaseController
    {
        /// <summary>
        /// 构造
        /// </summary>
        public VerticalEditorMiddleAlignment()
            : base()
        {
            Description = "垂直编辑器居中对齐";
            BgImg = Elderel.ResourceLib.Resource.verticalcenteralign;
        }

        /// <summary>
        /// 点击插入
        /// </summary>
        protected override void ClickInsert()
        {
            if (this.DomDocument != null && this.DomDocument.selection != null)
            {
                string seltype = null;
                try
                {
                    seltype = this.DomDocument.selection.type;
                }
                catch
                {
                    seltype = null;
                }

                if (string.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    mshtml.IHTMLControlRange range = null;
                    try
                    {
                        range = DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
                    }
                    catch
                    {
                        range = null;
                    }
                    // An empty range, or one that could not be obtained, does nothing.
                    if (range != null && range.length > 0)
                    {
                        for (int i = 0; i < range.length; i++)
                        {
                            try
                            {
                                mshtml.IHTMLElement item = range.item(i);
                                if (item != null)
                                {
                                    // Elements without an inline absolute or relative position are
                                    // skipped, because left has no effect on statically positioned
                                    // elements.
                                    if (string.Equals(item.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(item.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Example: with a body 800 wide and an element 200 wide,
                                        // left = (800 - 200) / 2 = 300; integer division drops an
                                        // odd remainder.
                                        item.style.left = (DomDocument.body.offsetWidth - item.offsetWidth) / 2;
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
