/*
 * Builds and tracks the editor's control collection and the controllers registered with it.
 * NewConcourse swaps in a fresh EditorControllerConcourse, publishes it through the global
 * Concourse, then disposes the old one. A new item is made in two steps: NewControllerItem
 * reserves an ID and a layer index, then EffectiveNewControllerItem confirms both or
 * IneffectiveNewControllerItem releases them. The predicate methods wrap anonymous methods, so
 * callers can search items by ID, view ID or IDTag.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elderel.Controller.Concourse.Editor
{
    /// <summary>
    /// 编辑时控件集合构建器
    /// </summary>
    public class EditorControllerConcourseBuilder : IControllerConcourseBuilder, IControllers
    {
        /// <summary>
        /// 控制器集合锁
        /// </summary>
        private object _LockControllers = new object();

        /// <summary>
        /// 已注册的控制器
        /// </summary>
        private List<BaseController> _Controllers = new List<BaseController>();

        /// <summary>
        /// 当前控件集合
        /// </summary>
        private EditorControllerConcourse _Concourse = null;

        /// <summary>
        /// 新建控件集合，旧集合被释放
        /// </summary>
        public void NewConcourse()
        {
            EditorControllerConcourse old = _Concourse;
            _Concourse = new EditorControllerConcourse();
            // The global instance is pointed at the new collection before the old one is torn
            // down.
            global::Elderel.Controller.Concourse.Concourse.Instance.SetConcourse(_Concourse);
            if (old != null)
            {
                old.Dispose();
            }
        }

        public IControllerConcourse Concourse()
        {
            return _Concourse;
        }

        public ISelectConcourseItem SelectOperate()
        {
            return new EditorSelectConcourseItem(_Concourse, this);
        }

        public void AddControllers(BaseController controller)
        {
            if (controller != null)
            {
                // Registration runs under the lock and skips a controller already in the list, so
                // each controller is held at most once.
                lock (_LockControllers)
                {
                    if (!_Controllers.Contains(controller))
                    {
                        _Controllers.Add(controller);
                    }
                }
            }
        }

        public BaseController[] GetControllers()
        {
            lock (_LockControllers)
            {
                // Returns a copy taken under the lock, so callers can iterate over it while other
                // threads register controllers.
                return _Controllers.ToArray();
            }
        }

        /// <summary>
        /// 按控制器的编号规则预留编号，再预留层次索引。没有集合或控制器时返回null，不预留
        /// </summary>
        public IControllerConcourseItem NewControllerItem(BaseController controller)
        {
            if (_Concourse == null || controller == null) return null;
            string id = _Concourse.AvailabilityID(controller);
            int zIndex = _Concourse.AvailabilityZIndex();
            EditorControllerConcourseItem item = new EditorControllerConcourseItem(_Concourse, id);
            item.SetZIndex(zIndex);
            item.SetController(controller);
            return item;
        }

        public bool EffectiveNewControllerItem(IControllerConcourseItem item)
        {
            if (_Concourse == null || item == null) return false;
            // Confirms the pending ID and layer index on the collection; the item argument is only
            // checked for null.
            _Concourse.EffectiveID();
            _Concourse.EffectiveZIndex();
            return true;
        }

        public void IneffectiveNewControllerItem(IControllerConcourseItem item)
        {
            if (_Concourse == null || item == null) return;
            _Concourse.IneffectiveID();
            _Concourse.IneffectiveZIndex();
        }

        public IInitialControllerConcourseItem GetInitialItem(IControllerConcourseItem item)
        {
            return item as IInitialControllerConcourseItem;
        }

        public IConcourseItemPredicate ItemIDPredicate(string id)
        {
            return new ItemPredicate(delegate (IControllerConcourseItem item) { return string.Equals(item.ID(), id); });
        }

        /// <summary>
        /// 浏览元素ID由集合项的控制器按宿主浏览器的文档算出
        /// </summary>
        public IConcourseItemPredicate ViewIDPredicate(string viewID)
        {
            return new ItemPredicate(delegate (IControllerConcourseItem item)
            {
                if (item.Controller() == null) return false;
                // The controller gets the document of the collection's host only when that host is
                // a WebBrowser; otherwise it receives a null host.
                WebBrowser browser = _Concourse != null ? _Concourse.Host() as WebBrowser : null;
                object host = browser != null ? browser.Document : null;
                // With the base controller, GetViewID returns the item ID unchanged, so the match
                // then comes down to plain ID equality.
                return string.Equals(item.Controller().GetViewID(host, item.ID()), viewID);
            });
        }

        public IConcourseItemPredicate SameControllerPredicate(string idTag)
        {
            // Items without a controller never match, even when idTag is null.
            return new ItemPredicate(delegate (IControllerConcourseItem item) { return item.Controller() != null && string.Equals(item.Controller().IDTag, idTag); });
        }

        private delegate bool DPredicate(IControllerConcourseItem item);

        /// <summary>
        /// 委托谓词
        /// </summary>
        private class ItemPredicate : IConcourseItemPredicate
        {
            private DPredicate _Predicate;

            public ItemPredicate(DPredicate predicate)
            {
                _Predicate = predicate;
            }

            public bool PredicateItem(IControllerConcourseItem item)
            {
                return _Predicate(item);
            }
        }
    }
}
