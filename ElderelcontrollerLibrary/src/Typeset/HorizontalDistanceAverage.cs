/*
 * Spreads the elements of a control selection evenly from left to right. ClickInsert collects the
 * selected elements and orders them by offsetLeft. The leftmost element stays fixed, and each
 * later element is placed relative to the one before it. Without Shift, the gaps are made equal
 * across the span from the first element's left edge to the last element's left edge. With Shift
 * held down, the elements are packed edge to edge, and a failure while moving one element does not
 * stop the rest.
 */
using Elderel.Controller;
using mshtml;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Elderel.controllerLibrary.Typeset
{
    /// <summary>
    /// 水平等距
    /// </summary>
    [ControllerAttribute("t006HorizontalDistanceAverage", Description = "", Author = "", CreateDate = "")]
    class HorizontalDistanceAverage : BaseController
    {
        /// <summary>
        /// Windows virtual-key code for the Shift key, passed to GetKeyState.
        /// </summary>
        private const int VK_SHIFT = 0x10;

        [DllImport("user32.dll")]
        public static extern short GetKeyState(int key);

        public HorizontalDistanceAverage()
        {
            Description = "水平等距";
            BgImg = ResourceLib.Resource.horizontalaverage;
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

                // Only a control selection, where objects are selected as whole boxes, is handled;
                // a text selection leaves the document unchanged.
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
                        List<IHTMLElement> eles = new List<IHTMLElement>();
                        // tw adds up the offsetWidth of every non-null selected element and tc
                        // counts those elements; both are later trimmed to leave out the last
                        // element.
                        int tw = 0;
                        int tc = 0;

                        for (int i = 0; i < ctrl.length; i++)
                        {
                            IHTMLElement e = ctrl.item(i);
                            if (e != null)
                            {
                                tc++;
                                tw += e.offsetWidth;
                                // Insertion sort by offsetLeft: walk back to the last element
                                // whose left edge is not greater than this one and insert after
                                // it, so elements with equal left edges keep their selection
                                // order.
                                int j = eles.Count;
                                for (; j > 0; j--)
                                {
                                    IHTMLElement e1 = eles[j - 1];
                                    if (e1 != null && e1.offsetLeft <= e.offsetLeft)
                                    {
                                        break;
                                    }
                                }
                                eles.Insert(j, e);
                            }
                        }

                        IHTMLElement ele1 = null;
                        IHTMLElement ele2 = null;
                        try
                        {
                            // With no non-null elements the list is empty, the indexing throws and
                            // both ends stay null, so nothing is moved.
                            ele1 = eles[0];
                            ele2 = eles[eles.Count - 1];
                        }
                        catch
                        {
                            ele1 = null;
                            ele2 = null;
                        }
                        int offset = 0;
                        bool use = false;
                        // The high bit of GetKeyState is set while Shift is held down. In that
                        // case elements are packed edge to edge with no gap. Where user32 is
                        // missing (Mono), the failed call counts as Shift up.
                        bool shiftState = false;
                        try { shiftState = (GetKeyState((int)VK_SHIFT) & 0x8000) != 0; }
                        catch (Exception) { }
                        if (!shiftState)
                        {
                            if (ele1 != null && ele2 != null && ele1 != ele2)
                            {
                                // After the last element is dropped, tw is the width that must fit
                                // between the first and last left edges and tc is the number of
                                // gaps; widths 50, 50, 50 at lefts 0, 70, 300 give tw 100, tc 2, h
                                // 300.
                                tw -= ele2.offsetWidth;
                                tc--;
                                int h = ele2.offsetLeft - ele1.offsetLeft;
                                if (tc > 0)
                                {
                                    if (h >= tw)
                                    {
                                        // Equal gaps: with the example above each gap is (300 -
                                        // 100) / 2 = 100, so the elements land at 0, 150, 300;
                                        // integer division drops any remainder, so the last
                                        // element can end slightly left of where it started.
                                        offset = (h - tw) / tc;
                                        use = true;
                                    }
                                    else
                                    {
                                        // When the elements are too wide to leave non-negative
                                        // gaps, the left edges are spaced evenly and the elements
                                        // overlap; widths 100 at lefts 0, 20, 150 give a step of
                                        // 150 / 2 = 75 and lefts 0, 75, 150.
                                        offset = h / tc;
                                    }
                                }
                            }
                        }
                        else
                        {
                            offset = 0;
                            use = true;
                        }

                        // Starting at 1 keeps the leftmost element in place; each element is
                        // placed from the previous element in sorted order, so the positions chain
                        // outward from the first.
                        for (int i = 1; i < eles.Count; i++)
                        {
                            try
                            {
                                IHTMLElement e1 = eles[i];
                                IHTMLElement e2 = eles[i - 1];
                                if (e1 != null && e2 != null)
                                {
                                    if (use)
                                    {
                                        // Gap mode, which also covers Shift with offset 0: the
                                        // element starts offset pixels after the previous
                                        // element's right edge.
                                        e1.style.left = e2.offsetLeft + e2.offsetWidth + offset;
                                    }
                                    else
                                    {
                                        e1.style.left = e2.offsetLeft + offset;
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
