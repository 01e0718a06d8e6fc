/*
 * Centres the elements of a control selection in the MSHTML editing document. With one selected
 * element, that element is centred in the page body. With several, the first selected element
 * stays where it is and every other one is centred on it. Only elements whose inline style
 * position is absolute or relative are moved, and a text selection does nothing.
 */
using System;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    class CentreAlignment : BaseController
    {
        #region 构造函数
        public CentreAlignment()
        {
            this.Description = "居中对齐";
            BgImg = Resource.webPage;
        }
        #endregion

        #region 点击插入按钮

        /// <summary>
        /// Runs when the button is clicked. COM calls on the range and on the elements sit in empty
        /// catches, so a failure ends that step quietly instead of throwing into the editor.
        /// </summary>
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
                // Only a control selection, where whole elements are selected as objects, gives an
                // element range. A text selection skips everything below.
                if (string.Equals(this.DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    mshtml.IHTMLControlRange range = null;
                    try
                    {
                        // The as cast gives null when the range is not a control range, and the
                        // catch turns a failing createRange into null too, so the length check
                        // below covers both cases.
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
                                    // The inline style is read, so an element positioned only by a
                                    // stylesheet is left alone. Example: a body 800 by 600 and an
                                    // element 200 by 100 give left 300 and top 250. Integer
                                    // division drops the half pixel, so a body 801 wide still
                                    // gives 300.
                                    if (string.Equals(firstElement.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(firstElement.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                    {
                                        firstElement.style.left = (this.DomDocument.body.offsetWidth - firstElement.offsetWidth) / 2;
                                        firstElement.style.top = (this.DomDocument.body.offsetHeight - firstElement.offsetHeight) / 2;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // The loop starts at 1, so the first element is the fixed reference
                            // and is not moved. Example: the first element is at left 100 and 400
                            // wide, and this element is 100 wide; (400-100)/2+100 gives left 250.
                            // Top is worked out the same way from the heights and offsetTop.
                            for (int i = 1; i < range.length; i++)
                            {
                                // A failure on one element is swallowed, and the loop goes on with
                                // the next one.
                                try
                                {
                                    mshtml.IHTMLElement element = range.item(i);
                                    if (element != null)
                                    {
                                        if (string.Equals(element.style.position, "absolute", StringComparison.OrdinalIgnoreCase)
                                            || string.Equals(element.style.position, "relative", StringComparison.OrdinalIgnoreCase))
                                        {
                                            element.style.left = (firstElement.offsetWidth - element.offsetWidth) / 2 + firstElement.offsetLeft;
                                            element.style.top = (firstElement.offsetHeight - element.offsetHeight) / 2 + firstElement.offsetTop;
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
