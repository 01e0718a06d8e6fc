/*
 * Horizontally centers positioned elements of a control selection by setting their style.left.
 * With one element selected, that element is centered in the document body. With several, the
 * first selected element stays put as the reference and every other element is centered on its
 * horizontal midpoint. Only elements whose inline style position is absolute or relative are
 * moved, and a failure on one element does not stop the rest.
 */
using Elderel.Controller;
using mshtml;
using System;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 垂直居中对齐
    /// </summary>
    [ControllerAttribute("t004VerticalMiddleAlignment", Description = "", Author = "", CreateDate = "")]
    class VerticalMiddleAlignment : BaseController
    {
        public VerticalMiddleAlignment()
        {
            Description = "垂直居中对齐";
            BgImg = ResourceLib.Resource.verticalalign;
        }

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

                if (string.Equals(this.DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange ctrl = null;
                    try
                    {
                        ctrl = this.DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        ctrl = null;
                    }
                    if (ctrl != null && ctrl.length > 0)
                    {
                        // The first item of the control range is the reference when several are
                        // selected; when only one is selected it is the element being centered.
                        IHTMLElement src = ctrl.item(0);
                        if (ctrl.length == 1)
                        {
                            try
                            {
                                if (src != null)
                                {
                                    if (string.Equals(src.style.position, "absolute", StringComparison.OrdinalIgnoreCase) || string.Equals(src.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Centers within the body width: for a body 800 wide and
                                        // an element 200 wide, left becomes (800 - 200) / 2 = 300.
                                        src.style.left = (this.DomDocument.body.offsetWidth - src.offsetWidth) / 2;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            for (int i = 1; i < ctrl.length; i++)
                            {
                                try
                                {
                                    IHTMLElement e = ctrl.item(i);
                                    if (e != null)
                                    {
                                        if (string.Equals(e.style.position, "absolute", StringComparison.OrdinalIgnoreCase) || string.Equals(e.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // Aligns midpoints: for a reference at left 100 with
                                            // width 200 and an element 50 wide, left becomes (200
                                            // - 50) / 2 + 100 = 175, so both are centered at 200.
                                            e.style.left = (src.offsetWidth - e.offsetWidth) / 2 + src.offsetLeft;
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
