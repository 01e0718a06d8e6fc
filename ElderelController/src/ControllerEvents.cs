/*
 * Forwards collection events to four separate listener lists. It implements the same four event
 * interfaces it forwards, so it can be registered on a collection and relay each call to every
 * listener of that kind. Registration skips null and already-added listeners under one shared
 * lock. Forwarding copies the list under the lock and calls the listeners outside it, so a
 * listener can register others during a call without a deadlock or a modified-collection error;
 * listeners added that way receive events from the next one on.
 */
using System.Collections.Generic;

namespace Elderel.Controller
{
    /// <summary>
    /// 控件集合事件中转：注册到控件集合上，把收到的事件转发给自己的监听器。
    /// 集合重建时监听器不必重新注册
    /// </summary>
    public class ControllerEvents : IAddConcourse, IRemoveConcourse, IConcourseItemChanged, IConcourseChanged
    {
        /// <summary>
        /// One lock guards all four lists; it is held only while adding or copying, never while a
        /// listener runs.
        /// </summary>
        private object _Lock = new object();
        private List<IAddConcourse> _AddEvents = new List<IAddConcourse>();
        private List<IRemoveConcourse> _RemoveEvents = new List<IRemoveConcourse>();
        private List<IConcourseItemChanged> _ItemChangedEvents = new List<IConcourseItemChanged>();
        private List<IConcourseChanged> _ConcourseChangedEvents = new List<IConcourseChanged>();

        /// <summary>
        /// 增加增加事件监听器
        /// </summary>
        public void AddItemAddEvent(IAddConcourse eventor)
        {
            Add(_AddEvents, eventor);
        }

        /// <summary>
        /// 增加删除事件监听器
        /// </summary>
        public void AddItemRemoveEvent(IRemoveConcourse eventor)
        {
            Add(_RemoveEvents, eventor);
        }

        /// <summary>
        /// 增加集合项属性改变事件监听器
        /// </summary>
        public void AddItemChangedEvent(IConcourseItemChanged eventor)
        {
            Add(_ItemChangedEvents, eventor);
        }

        /// <summary>
        /// 增加集合改变事件监听器
        /// </summary>
        public void AddConcourseChangedEvent(IConcourseChanged eventor)
        {
            Add(_ConcourseChangedEvents, eventor);
        }

        public void AddConcourseItem(IControllerConcourseItem item)
        {
            foreach (IAddConcourse eventor in Copy(_AddEvents))
            {
                // An exception from a listener ends the loop, so the listeners after it do not
                // receive this item.
                eventor.AddConcourseItem(item);
            }
        }

        public void RemoveConcourseItem(IControllerConcourseItem item)
        {
            foreach (IRemoveConcourse eventor in Copy(_RemoveEvents))
            {
                eventor.RemoveConcourseItem(item);
            }
        }

        public void ItemChanged(IControllerConcourseItem item, object arg)
        {
            foreach (IConcourseItemChanged eventor in Copy(_ItemChangedEvents))
            {
                eventor.ItemChanged(item, arg);
            }
        }

        public void ConcourseChanged(IControllerConcourse concourse, object arg)
        {
            foreach (IConcourseChanged eventor in Copy(_ConcourseChangedEvents))
            {
                eventor.ConcourseChanged(concourse, arg);
            }
        }

        /// <summary>
        /// 增加监听器，null 和重复的忽略
        /// </summary>
        private void Add<T>(List<T> list, T eventor) where T : class
        {
            if (eventor == null) return;
            lock (_Lock)
            {
                // Contains uses the listener's equality, so an object registered twice still
                // receives each event once.
                if (!list.Contains(eventor))
                {
                    list.Add(eventor);
                }
            }
        }

        /// <summary>
        /// 在锁内复制监听器，转发在锁外进行
        /// </summary>
        private T[] Copy<T>(List<T> list)
        {
            lock (_Lock)
            {
                return list.ToArray();
            }
        }
    }
}
