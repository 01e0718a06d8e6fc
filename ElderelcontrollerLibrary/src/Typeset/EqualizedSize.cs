/*
 * Toolbar controller that resizes the selected controls in the editor's MSHTML document to
 * matching sizes. With a single selected element, that element takes the body's offset width and
 * height. With several selected elements, each one after the first takes the first one's offset
 * width and height. Each COM access sits in a try/catch, so a failing selection read or style
 * assignment is swallowed and the click simply does nothing more.
 */
using System;
using mshtml;
using Elderel.Controller;
using Elderel.ResourceLib;

namespace Elderel.controllerLibrary.Typeset
{
    [ControllerAttribute("t011EqualizedSize")]
    class EqualizedSize : BaseController 
    {
        public EqualizedSize()
        {
            Description = "同宽高";
            BgImg = Resource.samesize;
        }

        protected override void ClickInsert()
        {
            if (DomDocument != null && DomDocument.selection != null)
            {
                string selType = null;
                try
                {
                    selType = DomDocument.selection.type;
                }
                catch
                {
                    selType = null;
                }

                // Only control selections, such as selected images or positioned elements, go on;
                // text selections leave everything as it is.
                if (string.Equals(DomDocument.selection.type, "control", StringComparison.OrdinalIgnoreCase))
                {
                    IHTMLControlRange range = null;
                    try
                    {
                        range = DomDocument.selection.createRange() as IHTMLControlRange;
                    }
                    catch
                    {
                        range = null;
                    }

                    // An empty control range has no element to use as a size source, so nothing
                    // happens.
                    if (range != null && range.length > 0)
                    {
                        IHTMLElement main = range.item(0);
                        if (range.length == 1)
                        {
                            try
                            {
                                if (main != null)
                                {
                                    // The body's offset size is read as integers, so a body 800
                                    // pixels wide sets the element's width to 800.
                                    main.style.width = DomDocument.body.offsetWidth;
                                    main.style.height = DomDocument.body.offsetHeight;
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // Starts at 1 because element 0 is the size template; with three
                            // selected elements, elements 1 and 2 copy element 0's size. The catch
                            // is per element, so one failure does not stop the rest.
                            for (int i = 1; i < range.length; i++)
                            {
                                try
                                {
                                    IHTMLElement earea = range.item(i);
                                    if (earea != null)
                                    {
                                        earea.style.width = main.offsetWidth;
                                        earea.style.height = main.offsetHeight;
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
