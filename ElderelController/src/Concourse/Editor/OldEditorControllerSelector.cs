/*
 * Maps elements of the editor's HTML page to controller items by their ID. ContextSelect walks the
 * direct children of the body of a WebBrowser host and passes each element that has an ID to
 * ItemSelector. It collects the resulting items, skipping any whose ID starts with one already
 * collected. ItemSelector asks each controller in turn whether the element's ID matches its rule
 * and builds an item from the first controller that accepts it, filling in ID, content, view
 * content and z-index. InitialControllers must be called before either method, since both return
 * null while the controller set is unset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mshtml;

namespace Elderel.Controller.Concourse.Editor
{
    /// <summary>
    /// 编辑器旧选择器。主要针对带有固定ID的所有选择
    /// </summary>
    public class OldEditorControllerSelector:IControllerSelector
    {
        #region c#code   因为IControllers重复定义了，所以这边重复引用了
        private IControllerConcourse _Context = null;
        private IControllers _Controllers = null;
        #endregion

        public OldEditorControllerSelector(IControllerConcourse context)
        {
            _Context = context;
        }

        /// <summary>
        /// Returns null when no controllers are set, when the item is not an HtmlElement with a
        /// non-empty ID, or when no controller accepts it.
        /// </summary>
        public IControllerConcourseItem ItemSelector(object item)
        {
            if (_Controllers == null || item == null) return null;
            BaseController[] controllers = _Controllers.GetControllers();
            if (controllers == null || controllers.Length <= 0) return null;
            HtmlElement htmlItem = item as HtmlElement;
            if (htmlItem != null && !string.IsNullOrEmpty(htmlItem.Id))
            {
                // Controllers are tried in array order and the first whose rule accepts the ID
                // wins; an exception from one controller moves on to the next one.
                for (int i = 0; i < controllers.Length; i++)
                {
                    try
                    {
                        BaseController controller = controllers[i];
                        if (controllers != null && controller.AccordIDRule(htmlItem.Id))
                        {
                            // The item's ID comes from the controller, so it can differ from the
                            // raw element ID; the view ID is then resolved against the same
                            // document.
                            string id = controller.GetID(htmlItem.Id);
                            string viewID = controller.GetViewID(htmlItem.Document, id);

                            string content = controller.GetContent(htmlItem.Document, htmlItem.Id);
                            string viewContent = controller.GetViewContent(htmlItem.Document, htmlItem.Id);

                            // The z-index stays 0 unless one of the inline style values below
                            // parses as an integer.
                            int index = 0;
                            bool success = false;
                            // When the controller reports a separate view element, that element's
                            // inline z-index takes priority; a view element styled with z-index 5
                            // gives the item 5.
                            if (!string.Equals(id, viewID))
                            {
                                HtmlElement item_view = htmlItem.Document.GetElementById(viewID);
                                if (item_view != null)
                                {
                                    IHTMLElement item_view_element = item_view.DomElement as IHTMLElement;
                                    if (item_view_element != null && item_view_element.style != null && item_view_element.style.zIndex != null)
                                    {
                                        if (int.TryParse(item_view_element.style.zIndex.ToString(), out index))
                                        {
                                            success = true;
                                        }
                                    }
                                }
                            }
                            // Falls back to the element's own inline z-index when there is no
                            // separate view, the view element is missing, or its value does not
                            // parse. A failed parse here also leaves 0, so a value such as "auto"
                            // yields 0.
                            if (!success)
                            {
                                IHTMLElement item_element = htmlItem.DomElement as IHTMLElement;
                                if (item_element != null && item_element.style != null && item_element.style.zIndex != null)
                                {
                                    int.TryParse(item_element.style.zIndex.ToString(), out index);
                                }
                            }
                            // The item keeps the matching controller along with this selector's
                            // context.
                            EditorControllerConcourseItem controllerItem = new EditorControllerConcourseItem(_Context, id);
                            controllerItem.SetZIndex(index);
                            controllerItem.SetContent(content);
                            controllerItem.SetViewContent(viewContent);
                            controllerItem.SetController(controller);
                            return controllerItem;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Any exception during the scan makes the whole call return null, and an empty result is
        /// also reported as null rather than as an empty array.
        /// </summary>
        public IControllerConcourseItem[] ContextSelect(object context)
        {
            try
            {
                if (_Controllers == null || context == null) return null;
                WebBrowser browser = context as WebBrowser;
                if (browser != null && browser.Document != null && browser.Document.Body != null)
                {
                    // Only direct children of the body are examined; nested elements are not
                    // visited.
                    HtmlElementCollection items = browser.Document.Body.Children;
                    if (items != null)
                    {
                        List<IControllerConcourseItem> resultItems = new List<IControllerConcourseItem>();
                        foreach (HtmlElement item in items)
                        {
                            try
                            {
                                // Elements without an ID are skipped, and a failure on one element
                                // drops only that element.
                                if (item != null && !string.IsNullOrEmpty(item.Id))
                                {
                                    IControllerConcourseItem controllerItem = ItemSelector(item);
                                    if (controllerItem != null)
                                    {
                                        //这边判断的意图是  如果ID是相互包含的，那么之前判断过的项目应该拿掉。保证点击的项目
                                        bool isInclude = false;
                                        foreach (IControllerConcourseItem selectItem in resultItems)
                                        {
                                            // An IndexOf result of 0 means the new ID starts with
                                            // an already collected ID. For example, once "box1" is
                                            // collected, "box12" is dropped, but a "box1" that
                                            // comes after "box12" is still added.
                                            if (controllerItem.ID().IndexOf(selectItem.ID()) == 0)
                                            {
                                                isInclude = true;
                                                break;
                                            }
                                        }
                                        if (!isInclude)
                                        {
                                            if (controllerItem != null)
                                                resultItems.Add(controllerItem);
                                        }
                                    }
                                }
                            }
                            catch { }
                        }

                        if (resultItems.Count > 0)
                        {
                            return resultItems.ToArray();
                        }
                    }
                    return null;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the controller set used by both selection methods; passing null makes them
        /// return null.
        /// </summary>
        public void InitialControllers(IControllers controllers)
        {
            _Controllers = controllers;
        }
    }
}
