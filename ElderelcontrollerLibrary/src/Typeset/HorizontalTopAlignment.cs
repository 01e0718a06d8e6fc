/*
 * Aligns the tops of the positioned elements in a control selection in the editor. With one
 * selected element, ClickInsert moves that element's top to 0. With several, every element after
 * the first gets the first element's offsetTop as its top. Only elements whose inline position is
 * absolute or relative are moved. An error on one element is swallowed and the loop goes on to the
 * next.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;


namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 水平顶部对齐
    /// </summary>
    [ControllerAttribute("t008HorizontalTopAlignment",
       Description = "", Author = "", CreateDate = "")]
    class HorizontalTopAlignment : BaseController
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public HorizontalTopAlignment()
            : base()
        {
            // Unlike the icon, the description here is a literal string, not a resource.
            Description = "水平顶部对齐";
            BgImg = Resource.topalign;
        }
        #region 插入

        #region 对象

        /// <summary>
        /// 创建对象
        /// </summary>
        protected override void ClickInsert()
        {
            // Without a document or selection the command does nothing.
            if (DomDocument != null && DomDocument.selection != null)
            {
                string type = null;
                try
                {
                    type = DomDocument.selection.type;
                }
                catch
                {
                    type = null;
                }
                // The comparison with "control" ignores case. Text selections and empty selections
                // leave the document unchanged.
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
                    // A failed createRange or an empty range ends the command.
                    if (range != null && range.length > 0)
                    {
                        mshtml.IHTMLElement el0 = range.item(0);

                        // A single element is the only case that aligns to 0, the top edge of its
                        // containing block.
                        if (range.length == 1)
                        {
                            try
                            {
                                if (el0 != null)
                                {
                                    if (string.Equals(el0.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(el0.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        el0.style.top = 0;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // The loop starts at 1 because item 0 is the reference. Example: if
                            // item 0 has offsetTop 120, every other positioned item gets top 120.
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    mshtml.IHTMLElement elI = range.item(i);
                                    if (elI != null)
                                    {
                                        if (string.Equals(elI.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                            || string.Equals(elI.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // offsetTop is measured from the offset parent, so
                                            // tops line up visually when the elements share that
                                            // parent.
                                            elI.style.top = el0.offsetTop;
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

    #endregion
    #endregion
}
