/*
 * Produces the editor's list of selectable items for a host. The constructor builds an
 * OldEditorControllerSelector bound to the same context and hands it the controller set, so the
 * selector is ready before any scan. SelectItem delegates the scan to that selector and returns
 * its result reordered by z-index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using mshtml;
namespace Elderel.Controller.Concourse.Editor
{
    /// <summary>
    /// 编辑器专有的选项中心。主要用于编辑器中参加各种选择功能。
    /// </summary>
    public class EditorSelectConcourseItem:ISelectConcourseItem
    {
        #region c#code
        private IControllerConcourse _Context = null;
        private IControllers _Controllers = null;
        #endregion

        private OldEditorControllerSelector _OldSelector = null;

        public EditorSelectConcourseItem(IControllerConcourse context,IControllers controllers)
        {
            _Context = context;
            _Controllers = controllers;
            _OldSelector = new OldEditorControllerSelector(_Context);
            _OldSelector.InitialControllers(_Controllers);
        }

        public IControllerConcourseItem[] SelectItem(object host)
        {
            // When nothing matched, the selector returns null, and that null is passed straight
            // through rather than turned into an empty array.
            IControllerConcourseItem[] itemArray = _OldSelector.ContextSelect(host);
            if (itemArray == null) return null;
            List<IControllerConcourseItem> itemList = new List<IControllerConcourseItem>(itemArray);
            // The sort is ascending by z-index, so the topmost element ends up last in the
            // returned array.
            itemList.Sort(new ZIndexComparer());
            return itemList.ToArray();
        }

        private class ZIndexComparer : IComparer<IControllerConcourseItem>
        {
            /// <summary>
            /// Nulls are placed before any item, and the rest are ordered by ascending ZIndex();
            /// for z-indexes 3 and 7 it returns -1, so the 3 comes first.
            /// </summary>
            public int Compare(IControllerConcourseItem contrast, IControllerConcourseItem been_contrast)
            {
                if (contrast == null && been_contrast == null)
                {
                    return 0;
                }

                if (contrast == null)
                {
                    return -1;
                }

                if (been_contrast == null)
                {
                    return 1;
                }

                if (contrast.ZIndex() == been_contrast.ZIndex())
                {
                    return 0;
                }


                if (contrast.ZIndex() >= been_contrast.ZIndex())
                {
                    return 1;
                }

                return -1;
            }
        }
    }
}
