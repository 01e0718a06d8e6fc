/*
 * Spaces the selected elements evenly down the page. ClickInsert reads the control selection,
 * sorts the elements by offsetTop while summing their heights, and picks a spacing rule from the
 * Shift state and whether the elements fit in their span. It then sets each element's style.top
 * from the element above it, working top to bottom, so the topmost element stays put as the
 * anchor.
 */
using System;
using System.Collections.Generic;
using Elderel.Controller;
using System.Runtime.InteropServices;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 纵向元素等距排列(遵循用户视觉空间
    /// </summary>
    [ControllerAttribute("t001VerticalDistanceAverage", Description = "", Author = "", CreateDate = "")]
    class VerticalDistanceAverage : BaseController
    {
        /// <summary>
        /// Used only by the modifier check in ClickInsert, where a throwing call is caught.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyState", CallingConvention = CallingConvention.StdCall)]
        public static extern short GetKeyState(int key);

        public VerticalDistanceAverage()
        {
            this.Description = "垂直等距";

            this.BgImg = Resource.verticalaverage;
        }

        protected override void ClickInsert()
        {
            // With no document or no selection the click does nothing.
            if (DomDocument != null && DomDocument.selection != null)
            {
                string type = null;
                try { type = DomDocument.selection.type; }
                catch { type = null; }

                // Only control selections, where elements are picked as objects rather than as
                // text, are handled; a text selection falls through untouched.
                if (string.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    mshtml.IHTMLControlRange range = null;
                    try
                    {
                        // A range that is not a control range becomes null through the as cast,
                        // and a throwing createRange is treated the same way.
                        range = DomDocument.selection.createRange() as mshtml.IHTMLControlRange;
                    }
                    catch { range = null; }

                    if ((range != null) && (range.length > 0))
                    {
                        List<mshtml.IHTMLElement> selectedList = new List<mshtml.IHTMLElement>();

                        // Both totals count only non-null items, matching exactly what ends up in
                        // selectedList.
                        int totalHeight = 0;
                        int totalSelected = 0;
                        for (int i = 0; i < range.length; i++)
                        {
                            mshtml.IHTMLElement node = range.item(i);
                            if (node != null)
                            {
                                totalSelected++;
                                totalHeight += node.offsetHeight;

                                // Insertion sort by top: walk back until an element whose top is
                                // not greater than this one's is found, then insert after it;
                                // equal tops keep selection order. Tops 50, 10, 30 build [50],
                                // then [10,50], then [10,30,50].
                                int index = selectedList.Count;
                                for (; index > 0; index--)
                                {
                                    mshtml.IHTMLElement h = selectedList[index - 1];
                                    if (h != null)
                                    {
                                        if (h.offsetTop <= node.offsetTop)
                                            break;
                                    }
                                }
                                selectedList.Insert(index, node);
                            }
                        }

                        mshtml.IHTMLElement formerElem = null;
                        mshtml.IHTMLElement latterElem = null;
                        // If every item was null the list is empty; indexing throws, both ends
                        // become null, no interval is computed and the placement loop below does
                        // not run.
                        try
                        {
                            formerElem = selectedList[0];
                            latterElem = selectedList[selectedList.Count - 1];
                        }
                        catch
                        {
                            formerElem = null;
                            latterElem = null;
                        }

                        int interval = 0;
                        bool isFixedInterval = false;
                        // Virtual key 0x10 is Shift; the high bit means it is held down, which
                        // stacks the elements with no gap. Where user32 is missing (Mono), the
                        // failed call counts as Shift up.
                        bool isTabKeyDown = false;
                        try { isTabKeyDown = ((GetKeyState(0x10) & 0x8000) != 0); }
                        catch (Exception) { }
                        if (!isTabKeyDown)
                        {
                            if ((formerElem != null) && (latterElem != null) && formerElem != latterElem)
                            {
                                // After this, totalHeight is the height that must fit between the
                                // first top and the last top, with one gap per remaining element.
                                totalHeight -= latterElem.offsetHeight; //最后一项的高度不计入
                                totalSelected--;

                                int totalOffsetHeight = latterElem.offsetTop - formerElem.offsetTop;
                                if (totalSelected > 0)
                                {
                                    // Elements fit, so the leftover space is split into equal
                                    // gaps. Example: tops 0 and 200 and three 40-high elements
                                    // give (200-80)/2 = 60, placing tops at 0, 100 and 200;
                                    // integer division can leave the last element a few pixels
                                    // short.
                                    if (totalOffsetHeight >= totalHeight)
                                    {
                                        interval = (totalOffsetHeight - totalHeight) / totalSelected;
                                        isFixedInterval = true;
                                    }
                                    else
                                    {
                                        // Elements do not fit in the span, so their tops are
                                        // spaced evenly and they overlap. A span of 60 with three
                                        // 40-high elements gives tops 0, 30 and 60.
                                        interval = totalOffsetHeight / totalSelected;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Shift held: zero gap with bottom-to-top chaining stacks each element
                            // directly under the previous one.
                            interval = 0;
                            isFixedInterval = true;
                        }

                        // Starts at 1 so the topmost element is never moved. Each position is
                        // computed from the predecessor's current offset, so moves chain down the
                        // list.
                        for (int i = 1; i < selectedList.Count; i++)
                        {
                            try
                            {
                                mshtml.IHTMLElement node = selectedList[i];
                                mshtml.IHTMLElement preNode = selectedList[i - 1];
                                if (node != null && preNode != null)
                                {
                                    if (isFixedInterval)
                                    {
                                        node.style.top = preNode.offsetTop + preNode.offsetHeight + interval;
                                    }
                                    else
                                    {
                                        node.style.top = preNode.offsetTop + interval;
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
