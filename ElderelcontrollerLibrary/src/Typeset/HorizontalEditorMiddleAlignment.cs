/*
 * Centers selected positioned elements vertically within the document body when the control is
 * clicked. Only a control selection is handled, so text selections change nothing. Each selected
 * element whose inline position is absolute or relative gets its top set to half the body height
 * left over around it.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;
using mshtml;

namespace Elderel.controllerLibrary.Typeset
{
    [ControllerAttribute("t007HorizontalEditorMiddleAlignment", Description = "", Author = "", CreateDate = "")]
    class HorizontalEditorMiddleAlignment : BaseController
    {
        public HorizontalEditorMiddleAlignment()
        {
            Description = "编辑器水平居中对齐";
            base.BgImg = Resource.horizontalcenteralign;
        }
        protected override void ClickInsert()
        {
            if (this.DomDocument != null && this.DomDocument.selection != null)
            {
                string sType = null;
                try
                {
                    // Reading the selection type can throw, so a failure is treated as no type and
                    // the click ends without change.
                    sType = this.DomDocument.selection.type;
                }
                catch
                {
                    sType = null;
                }
                if (String.Equals(sType, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange ctlRange = null;
                    try
                    {
                        ctlRange = this.DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        ctlRange = null;
                    }
                    // A range that is not a control range becomes null through the cast, so
                    // nothing is moved.
                    if (ctlRange != null && (ctlRange.length > 0))
                    {
                        for (int ctlIndex = 0; ctlIndex < ctlRange.length; ctlIndex++)
                        {
                            // A failure on one element is swallowed so that the remaining selected
                            // elements are still processed.
                            try
                            {
                                IHTMLElement element = ctlRange.item(ctlIndex);
                                if (element != null)
                                {
                                    if (String.Equals(element.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                        || String.Equals(element.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // A body 600 high and an element 100 high give a top of
                                        // (600 - 100) / 2 = 250, leaving equal space above and
                                        // below; an element taller than the body gets a negative
                                        // top.
                                        element.style.top = (this.DomDocument.body.offsetHeight - element.offsetHeight) / 2;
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
