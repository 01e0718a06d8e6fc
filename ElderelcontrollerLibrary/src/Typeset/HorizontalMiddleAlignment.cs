/*
 * Vertically centers the selected controls by writing style.top. When one control is selected, it
 * is centered in the document body; when several are selected, the first acts as the reference and
 * each of the others is centered against it. Controls whose inline position is neither absolute
 * nor relative are left alone.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 水平居中对齐
    /// </summary>
    [ControllerAttribute("t009HorizontalMiddleAlignment", Description = "", Author = "", CreateDate = "")]
    class HorizontalMiddleAlignment : BaseController
    {
        public HorizontalMiddleAlignment()
        {
            base.Description = "水平居中对齐";
            base.BgImg = Resource.horizontalalign;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        protected override void ClickInsert()
        {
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
                // Only control selections, meaning elements selected as objects, are handled; a
                // text selection does nothing.
                if (string.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange ctlRange = null;
                    try
                    {
                        ctlRange = DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        ctlRange = null;
                    }
                    if (ctlRange != null && ctlRange.length > 0)
                    {
                        // The first selected element is either the one to center or, when more are
                        // selected, the reference the others align to.
                        IHTMLElement element = ctlRange.item(0);
                        if (ctlRange.length == 1)
                        {
                            try
                            {
                                if (element != null && (string.Equals(element.style.position, "absolute", StringComparison.OrdinalIgnoreCase) || string.Equals(element.style.position, "relative", StringComparison.OrdinalIgnoreCase)))
                                {
                                    // Centered within the body height: a body of 600 and an
                                    // element of 200 give a top of 200.
                                    element.style.top = (DomDocument.body.offsetHeight - element.offsetHeight) / 2;
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            // The loop starts at 1, so the reference element itself never moves.
                            for (int i = 1; i < ctlRange.length; i++)
                            {
                                // Each element has its own try block, so one failure does not stop
                                // the rest.
                                try
                                {
                                    IHTMLElement currElement = ctlRange.item(i);
                                    if (currElement != null && (string.Equals(currElement.style.position, "absolute", StringComparison.OrdinalIgnoreCase) || string.Equals(currElement.style.position, "relative", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        // Aligns the element's midline with the reference's: a
                                        // reference with top 50 and height 100, and an element 40
                                        // high, give (100-40)/2+50 = 80.
                                        currElement.style.top = (element.offsetHeight - currElement.offsetHeight) / 2 + element.offsetTop;
                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
            }
        }
    }
}
