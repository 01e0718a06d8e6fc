/*
 * Keeps the list of editable items hosted in a WinForms WebBrowser, plus four listener lists, each
 * guarded by its own lock object, and hands out new element ids and z-indexes to one caller at a
 * time. InitialConcourse fills the list from an item selector and seeds the id counter and the
 * z-index range; until it finishes, AvailabilityZIndex and AvailabilityID block on the initial
 * monitor. Handing out a value takes two steps: an Availability call takes an auto-reset monitor
 * and returns a candidate, and the caller then calls the matching Effective method to accept it or
 * Ineffective to drop it, and either one signals the monitor again. Adding or removing an item
 * fires the add or remove listeners, and the Notified methods forward change notices to their
 * listeners; each dispatch works on a snapshot and swallows listener exceptions. Dispose wakes
 * waiters, closes the monitors and nulls the lists, after which the null checks in the methods
 * make them return null or do nothing.
 */
using System;
using System.Collections.Generic;
using Elderel.ResourceLib;
using mshtml;
using System.Threading;
using System.Windows.Forms;

namespace Elderel.Controller.Concourse.Editor
{
    /// <summary>
    /// 编辑时控制器
    /// </summary>
    public class EditorControllerConcourse : IControllerConcourse, IDisposable
    {
        /// <summary>
        /// 初始化监视器
        /// </summary>
        private ManualResetEvent _InitialMonitor = new ManualResetEvent(true);

        /// <summary>
        /// 等待编号关联索引监视器锁
        /// </summary>
        private object _LockWaitIDIndexMonitorCount = new object();

        /// <summary>
        /// 等待编号关联索引监视器计数
        /// </summary>
        private long _WaitIDIndexMonitorCount = 0L;

        /// <summary>
        /// 编号关联索引监视器锁
        /// </summary>
        private AutoResetEvent _IDIndexMonitor = new AutoResetEvent(true);

        /// <summary>
        /// 编号关联索引
        /// </summary>
        private long _IDIndex = 0L;

        /// <summary>
        /// 等待当前最大层叠索引计数器锁
        /// </summary>
        private object _LockWaitCurrentMaxZIndexMonitorCount = new object();

        /// <summary>
        /// 等待当前最大层叠索引计数器
        /// </summary>
        private long _WaitCurrentMaxZIndexMonitorCount = 0L;

        /// <summary>
        /// 当前最大层次索引监视器
        /// </summary>
        private AutoResetEvent _CurrentMaxZIndexMonitor = new AutoResetEvent(true);

        /// <summary>
        /// 当前最大层次索引锁
        /// </summary>
        private object _LockCurrentMaxZIndex = new object();

        /// <summary>
        /// 当前最大层次索引
        /// </summary>
        private int _CurrentMaxZIndex = 0;

        /// <summary>
        /// 当前最小层次索引锁
        /// </summary>
        private object _LockCurrentMinZIndex = new object();

        /// <summary>
        /// 当前最小层次索引
        /// </summary>
        private int _CurrentMinZIndex = 0;

        /// <summary>
        /// 宿主浏览器
        /// </summary>
        private WebBrowser _Browser = null;

        /// <summary>
        /// 添加事件集合锁
        /// </summary>
        private object _LockAddEventConcourses = new object();

        /// <summary>
        /// 添加事件集合
        /// </summary>
        private List<IAddConcourse> _AddEventConcourses = null;

        /// <summary>
        /// 删除事件监听器集合锁
        /// </summary>
        private object _LockRemoveEventConcourse = new object();

        /// <summary>
        /// 删除事件监听器集合
        /// </summary>
        private List<IRemoveConcourse> _RemoveEventConcourse = null;

        /// <summary>
        /// 控件属性发生改变事件监听器集合锁
        /// </summary>
        private object _LockItemChangedEventConcourse = new object();

        /// <summary>
        /// 控件属性发生改变事件监听器集合
        /// </summary>
        private List<IConcourseItemChanged> _ItemChangedEventConcourse = null;

        /// <summary>
        /// 集合发生改变事件监听器集合锁
        /// </summary>
        private object _LockConcourseChangedEventConcourse = new object();

        /// <summary>
        /// 集合发生改变事件监听器集合
        /// </summary>
        private List<IConcourseChanged> _ConcourseChangedEventConcourse = null;

        /// <summary>
        /// 控件集合锁
        /// </summary>
        private object _LockConcourse = new object();

        /// <summary>
        /// 控件集合
        /// </summary>
        private List<IControllerConcourseItem> _Concourse = null;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public EditorControllerConcourse()
        {
            // All five lists are created here and are nulled only by Dispose; the public methods
            // check their list for null first, which is how calls after Dispose end up doing
            // nothing.
            _AddEventConcourses = new List<IAddConcourse>(); //添加事件集合
            _RemoveEventConcourse = new List<IRemoveConcourse>(); //删除事件监听器集合
            _ItemChangedEventConcourse = new List<IConcourseItemChanged>(); //控件属性发生改变事件监听器集合
            _ConcourseChangedEventConcourse = new List<IConcourseChanged>(); //集合发生改变事件监听器集合
            _Concourse = new List<IControllerConcourseItem>(); //控件集合
        }

        /// <summary>
        /// 增加等待编号关联索引监视器计数
        /// </summary>
        private void PlusIDIndexMonitorCount()
        {
            // Dispose reads this waiter count and keeps signalling the id monitor until it falls
            // to zero, so every wait must be bracketed by one plus and one minus.
            lock (_LockWaitIDIndexMonitorCount) //加锁
            {
                _WaitIDIndexMonitorCount++; //计数器
            } //锁结束
        }

        /// <summary>
        /// 减少等待编号关联索引监视器计数
        /// </summary>
        private void MinusIDIndexMonitorCount()
        {
            // Runs once the waiter has got past the monitor, which lets the signalling loop in
            // Dispose end.
            lock (_LockWaitIDIndexMonitorCount) //加锁
            {
                _WaitIDIndexMonitorCount--; //计数器
            } //锁结束
        }

        /// <summary>
        /// 等待标识关联索引监视器
        /// </summary>
        private void IDIndexMonitorWaitOne()
        {
            // Counts this caller as waiting before it blocks, so a Dispose that runs meanwhile
            // knows to release it.
            PlusIDIndexMonitorCount();
            WebBrowser browser = _Browser; //获取宿主浏览器
            // InvokeRequired is false only on the thread that created the browser control; a null
            // browser, as before InitialConcourse, takes the plain blocking wait.
            if (browser != null && !browser.InvokeRequired) //判断是否在浏览器线程
            {
                // On the browser's thread, messages keep being processed while waiting, so a
                // holder calling BrowserValidate through Invoke can still finish.
                while (!_IDIndexMonitor.WaitOne(0))
                {
                    Application.DoEvents(); //处理消息
                }
            }
            else
            {
                // The auto-reset event lets exactly one waiter through for each Set, which is what
                // serialises AvailabilityID callers.
                _IDIndexMonitor.WaitOne();
            }
            MinusIDIndexMonitorCount();
        }

        /// <summary>
        /// 增加等待当前最大层叠索引计数器
        /// </summary>
        private void PlusCurrentMaxZIndexMonitorCount()
        {
            lock (_LockWaitCurrentMaxZIndexMonitorCount) //加锁
            {
                _WaitCurrentMaxZIndexMonitorCount++; //计数器
            } //锁结束
        }

        /// <summary>
        /// 减少等待当前最大层叠索引计数器
        /// </summary>
        private void MinusCurrentMaxZIndexMonitorCount()
        {
            lock (_LockWaitCurrentMaxZIndexMonitorCount) //加锁
            {
                _WaitCurrentMaxZIndexMonitorCount--; //计数器
            } //锁结束
        }

        /// <summary>
        /// 等待当前最大层叠索引监视器
        /// </summary>
        private void CurrentMaxZIndexMonitorWaitOne()
        {
            // Same bracketing as for the id monitor, but with a plain blocking wait on every
            // thread, since the z-index path never marshals a call to the browser.
            PlusCurrentMaxZIndexMonitorCount();
            _CurrentMaxZIndexMonitor.WaitOne();
            MinusCurrentMaxZIndexMonitorCount();
        }

        /// <summary>
        /// 获取宿主浏览器
        /// </summary>
        /// <returns>宿主浏览器</returns>
        public object Host()
        {
            // Null until InitialConcourse receives a WebBrowser, and null again after Dispose.
            return _Browser; //返回宿主浏览器
        }

        /// <summary>
        /// 获取控件集合
        /// </summary>
        /// <returns>控件集合</returns>
        public IControllerConcourseItem[] Concourse()
        {
            // After Dispose the list is null, and null is returned rather than an empty array.
            if (_Concourse != null) //判断是否为null
            {
                lock (_LockConcourse) //加锁
                {
                    // Copies the list under the lock, so callers can walk the array while other
                    // threads add or remove items.
                    return _Concourse.ToArray(); //返回集合数组
                } //锁结束
            }
            else
            {
                return null; //返回null
            }
        }
        #region IControllerConcourse 成员

        /// <summary>
        /// 初始化集合
        /// </summary>
        /// <param name="host">界面元素宿主对象</param>
        /// <param name="select">选择集合项器</param>
        public void InitialConcourse(object host, ISelectConcourseItem select)
        {
            //判断是否为空
            if (host != null && select != null) //判断是否为空
            {
                //判断宿主浏览器是否为null
                if (host is WebBrowser) //判断是否为this.浏览器对象
                {
                    // Any other host type, or a null host or selector, leaves all state untouched
                    // and the initial monitor as it was.
                    _Browser = host as WebBrowser; //获取宿主浏览器
                    if (_Browser != null) //判断是否为this.浏览器
                    {
                        // Unsignals the initial monitor so AvailabilityZIndex and AvailabilityID
                        // block until the Set below; the monitor starts out signalled, so those
                        // calls do not block before any initialisation.
                        _InitialMonitor.Reset(); //初始化监视器
                        try
                        {
                            IControllerConcourseItem[] controllerConcourseItems = null; //初始化this.ucd控件集合数组
                            //选择初始化集合数组
                            try
                            {
                                // A selector that throws is treated like one that returned
                                // nothing, so the counters fall back to zero.
                                controllerConcourseItems = select.SelectItem(host); //选择初始化集合数组
                            }
                            catch
                            {
                                controllerConcourseItems = null; //置为null
                            }
                            if (controllerConcourseItems != null && controllerConcourseItems.Length > 0) //判断初始化集合是否为null
                            {
                                // The id counter starts at the item count, so the first candidate
                                // AvailabilityID builds uses count plus one; for three items the
                                // rule is first asked for index 4.
                                _IDIndex = controllerConcourseItems.Length; //设置关联索引
                                // The range is seeded from the first item and widened by the loop;
                                // for items with ZIndex 5, 2 and 9 it ends with a maximum of 9 and
                                // a minimum of 2.
                                _CurrentMaxZIndex = _CurrentMinZIndex = controllerConcourseItems[0].ZIndex(); //设置最大和最小层次索引
                                for (var i = 0; i < controllerConcourseItems.Length; i++) //循环初始化集合数组
                                {
                                    IControllerConcourseItem controllerConcourseItem = controllerConcourseItems[i]; //获取this.ucd控件
                                    // Null entries are skipped for both the range and the list,
                                    // but they still count toward the id counter set above.
                                    if (controllerConcourseItem != null) //判断this.ucd控件是否为null
                                    {
                                        //记录最大层次索引
                                        lock (_LockCurrentMaxZIndex) //加锁
                                        {
                                            if (_CurrentMaxZIndex < controllerConcourseItem.ZIndex()) //判断是否当前最大层次索引小于this.ucd控件层次索引
                                            {
                                                _CurrentMaxZIndex = controllerConcourseItem.ZIndex(); //赋值最大层次索引
                                            } //判断结束
                                        } //锁结束
                                        //记录最小层次索引
                                        lock (_LockCurrentMinZIndex) //加锁
                                        {
                                            if (_CurrentMinZIndex > controllerConcourseItem.ZIndex()) //判断是否当前最小层次索引大于this.ucd控件层次索引
                                            {
                                                _CurrentMinZIndex = controllerConcourseItem.ZIndex(); //赋值最小层次索引
                                            } //判断结束
                                        } //锁结束
                                        //由于Key不可重复，因此直接增加进控件集合
                                        AddItem(controllerConcourseItem); //直接增加进控件集合
                                    } //判断结束
                                } //循环结束
                            }
                            else
                            {
                                // An empty or failed selection resets all three counters, so a
                                // second InitialConcourse call does not keep old values; items
                                // already in the list stay, since nothing here clears it.
                                _IDIndex = 0L; //设置关联索引为0
                                _CurrentMinZIndex = 0; //设置最小层次索引为0
                                _CurrentMaxZIndex = 0; //设置最大层次索引为0
                            } //判断结束
                        }
                        catch
                        {
                        }
                        // Also reached after the outer catch, so waiters are released even if
                        // initialisation throws part way through.
                        _InitialMonitor.Set(); //初始化监视器
                    } //判断结束
                } //判断结束
            } //判断结束
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns>保存后的数据</returns>
        public object SaveConcourse()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// 获取可用Z索引
        /// </summary>
        /// <returns>Z索引</returns>
        public int AvailabilityZIndex()
        {
            // Blocks while InitialConcourse is running, so the candidate is based on the final
            // maximum.
            _InitialMonitor.WaitOne(); //等待初始化监视器
            // Taking the auto-reset monitor holds off every other AvailabilityZIndex caller until
            // this one calls EffectiveZIndex or IneffectiveZIndex.
            CurrentMaxZIndexMonitorWaitOne(); //等待当前最大层叠索引监视器
            _CurrentMaxZIndexMonitor.Reset(); //重置当前最大层叠索引监视器
            lock (_LockCurrentMaxZIndex) //加锁
            {
                // The maximum itself is not changed here; with a maximum of 9 this returns 10, and
                // only EffectiveZIndex moves the maximum to 10.
                return (_CurrentMaxZIndex + 1); //返回当前索引加1
            } //锁结束
        }

        /// <summary>
        /// 设置或获取有效的Z索引
        /// </summary>
        public void EffectiveZIndex()
        {
            lock(_LockCurrentMaxZIndex) //加锁
            {
                // Adds one to the maximum, which equals the value AvailabilityZIndex returned as
                // long as nothing else changed the maximum in between.
                _CurrentMaxZIndex++; //索引递增
            } //锁结束
            // Releases the next caller waiting in AvailabilityZIndex; called without a prior
            // AvailabilityZIndex, it still raises the maximum by one.
            _CurrentMaxZIndexMonitor.Set(); //重置监视器
        }

        /// <summary>
        /// 设置或获取无效的Z索引
        /// </summary>
        public void IneffectiveZIndex()
        {
            // Drops the candidate: the maximum stays the same, and the next waiting caller is
            // offered the same value again.
            _CurrentMaxZIndexMonitor.Set(); //重置监视器
        }

        /// <summary>
        /// 设置/获取层次索引同步器（对象加入/移除）
        /// </summary>
        /// <param name="item">集合项</param>
        public void ZIndexSynchronizer(IControllerConcourseItem item)
        {
            // Only widens the range to cover the item's current ZIndex and never narrows it, so
            // removing or lowering the topmost item leaves the old maximum in place.
            if (_Concourse != null && item != null) //判断是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    // Items that are not in the list are ignored; locks are taken in the order
                    // list, then maximum, then minimum.
                    if (_Concourse.Contains(item)) //判断是否存在
                    {
                        lock (_LockCurrentMaxZIndex) //加锁
                        {
                            if (item.ZIndex() > _CurrentMaxZIndex) //判断是否大于最大层次索引
                            {
                                _CurrentMaxZIndex = item.ZIndex(); //设置最大层次索引
                            } //判断结束
                        } //锁结束
                        lock (_LockCurrentMinZIndex) //加锁
                        {
                            if (item.ZIndex() < _CurrentMinZIndex) //判断是否小于最小层次索引
                            {
                                _CurrentMinZIndex = item.ZIndex(); //设置最小层次索引
                            } //判断结束
                        } //锁结束
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 设置/获取层次索引同步器
        /// </summary>
        public void ZIndexSynchronizer()
        {
            if (_Concourse != null) //判断是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    // Walks every item under the list lock and widens the range the same way as
                    // the single-item overload; with ZIndex values 3, 7 and 1 and a prior range of
                    // 2 to 5, the range becomes 1 to 7.
                    for (var i = 0; i < _Concourse.Count; i++) //循环
                    {
                        IControllerConcourseItem item = _Concourse[i]; //获取值
                        if (item != null) //判断是否为空
                        {
                            if (_Concourse.Contains(item)) //判断是否存在
                            {
                                lock (_LockCurrentMaxZIndex) //加锁
                                {
                                    if (item.ZIndex() > _CurrentMaxZIndex) //判断是否大于最大层次索引
                                    {
                                        _CurrentMaxZIndex = item.ZIndex(); //设置最大层次索引
                                    } //判断结束
                                } //锁结束
                                lock (_LockCurrentMinZIndex) //加锁
                                {
                                    if (item.ZIndex() < _CurrentMinZIndex) //判断是否小于最小层次索引
                                    {
                                        _CurrentMinZIndex = item.ZIndex(); //设置最小层次索引
                                    } //判断结束
                                } //锁结束
                            } //判断结束
                        } //判断结束
                    } //循环结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 层次索引上限标识
        /// </summary>
        /// <returns>层次索引</returns>
        public int ZIndexUpperLimitMarker()
        {
            // Reports the bound as last recorded, which includes any value accepted through
            // EffectiveZIndex even if no item carries it yet.
            lock (_LockCurrentMaxZIndex) //加锁
            {
                return _CurrentMaxZIndex; //返回当前最大层次索引
            } //锁结束
        }

        /// <summary>
        /// 层次索引下限标识
        /// </summary>
        /// <returns>层次索引</returns>
        public int ZIndexLowerLimitMarker()
        {
            // Starts from the smallest ZIndex found at initialisation, or 0, and only the
            // ZIndexSynchronizer overloads lower it.
            lock (_LockCurrentMinZIndex) //加锁
            {
                return _CurrentMinZIndex; //返回当前最小层次索引
            } //锁结束
        }

        /// <summary>
        /// 委托方法签名：浏览器是否存在指定标识对象
        /// </summary>
        /// <param name="browser">浏览器</param>
        /// <param name="id">标识</param>
        /// <returns>是否存在</returns>
        private delegate bool DBrowserValidate(WebBrowser browser, string id);
        /// <summary>
        /// 获取可用编号
        /// </summary>
        /// <param name="rule">编号规则</param>
        /// <returns>编号</returns>
        public string AvailabilityID(IControllerIDRule rule)
        {
            // Same gate as for z-indexes: wait for initialisation, then take the id monitor, which
            // stays held until EffectiveID or IneffectiveID is called.
            _InitialMonitor.WaitOne(); //等待初始化监视器
            IDIndexMonitorWaitOne(); //等待编号关联索引监视器
            _IDIndexMonitor.Reset(); //重置编号关联索引监视器
            string id = string.Empty; //初始化编号字符串
            bool isvalidate; //定义验证结果变量
            do
            {
                // Each candidate is built from the counter plus one, and each id already in use
                // advances the counter before the next try. With the counter at 3 and ids for 4
                // and 5 already in the document, the rule is asked for 4, then 5, then 6, and the
                // id for 6 is returned with the counter left at 5.
                id = rule.CreateID(_IDIndex + 1L); //创建编号
                // True means an element with this id already exists in the page.
                isvalidate = BrowserValidate(_Browser, id); //判断是否存在
                if (!isvalidate) //判断是否存在
                {
                    break; //中断循环
                } //判断结束
                _IDIndex++; //索引递增
                // The rule decides whether to try the next index; when it returns false the loop
                // ends and the last id built is returned.
                isvalidate = rule.AlongExplore(); //获取继续检索
            } while (isvalidate); //循环体
            // The counter is left one below the index of the returned id, so EffectiveID adds one
            // to match it.
            return id; //返回获取的编号
        }

        /// <summary>
        /// 浏览器是否存在指定标识对象
        /// </summary>
        /// <param name="browser">浏览器</param>
        /// <param name="id">标识</param>
        /// <returns>是否存在</returns>
        private bool BrowserValidate(WebBrowser browser, string id)
        {
            // With no browser there is nothing to clash with, so every candidate is reported free
            // and AvailabilityID returns the first id it builds.
            if (browser == null) //判断浏览器是否为null
            {
                return false; //返回false
            }
            else if (browser.InvokeRequired) //判断是否需要跨线程
            {
                object resultObj = null; //初始化验证结果对象
                try
                {
                    // Marshals the same check onto the browser's thread and blocks until it
                    // returns; a call that fails counts as not found.
                    resultObj = browser.Invoke(new DBrowserValidate(BrowserValidate), new object[] { browser, id }); //创建委托调用
                }
                catch
                {
                    resultObj = null; //置为null
                }
                if (resultObj != null) //判断结果对象是否为null
                {
                    try
                    {
                        // A result that is not a bool makes the cast throw, and that is also
                        // reported as not found.
                        return ((bool)resultObj); //返回验证结果
                    }
                    catch
                    {
                        return false; //返回false
                    }
                }
                else
                {
                    return false; //返回false
                }
            }
            else
            {
                // Runs on the browser's thread, where the DOM can be read; a page with no document
                // reports every id as free.
                return (browser != null && browser.Document != null && _Browser.Document.GetElementById(id) != null); //返回验证结果
            }
        }

        /// <summary>
        /// 设置或获取有效的编号
        /// </summary>
        public void EffectiveID()
        {
            // No lock is taken here; the id monitor held since AvailabilityID is what keeps other
            // AvailabilityID callers from reading the counter at the same time.
            _IDIndex++; //索引递增
            // Lets exactly one waiting AvailabilityID caller proceed.
            _IDIndexMonitor.Set(); //重置监视器
        }

        /// <summary>
        /// 设置或获取无效的编号
        /// </summary>
        public void IneffectiveID()
        {
            // Leaves the counter unchanged, so the next caller is offered the same candidate again
            // if the page still lacks it.
            _IDIndexMonitor.Set(); //重置监视器
        }

        /// <summary>
        /// 增加集合项
        /// </summary>
        /// <param name="item">集合项</param>
        public void AddItem(IControllerConcourseItem item)
        {
            // Duplicates, as judged by the items' Equals, are ignored and fire no event.
            if (_Concourse != null && item != null) //判断是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    if (!_Concourse.Contains(item)) //判断是否存在
                    {
                        _Concourse.Add(item); //增加集合项
                        // Listeners run while the list lock is held, so other threads that touch
                        // the list wait until the listeners return; the same thread may call back
                        // into the list, because C# locks are re-entrant.
                        ExecuteAddEvent(item); //执行增加事件
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 根据Key属性值获取集合项
        /// </summary>
        /// <param name="key">Key属性值</param>
        /// <returns>集合项</returns>
        public IControllerConcourseItem GetItem(object key)
        {
            // After Dispose, or with a null key, null is returned without a search.
            if (_Concourse != null && key != null) //判断集合和Key是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    for (var i = 0; i < _Concourse.Count; i++) //循环集合
                    {
                        IControllerConcourseItem concourseItem = _Concourse[i]; //获取集合项
                        // A linear scan comparing the key to each item's Key(); the first match
                        // wins.
                        if (concourseItem != null && key.Equals(concourseItem.Key())) //判断条件是否满足
                        {
                            return concourseItem; //返回符合集合项
                        } //判断结束
                    } //循环结束
                    return null; //返回null
                } //锁结束
            }
            else
            {
                return null; //返回null
            } //判断结束
        }

        /// <summary>
        /// 根据谓词获取集合项
        /// </summary>
        /// <param name="predicate">谓词</param>
        /// <returns>集合项</returns>
        public IControllerConcourseItem GetItem(IConcourseItemPredicate predicate)
        {
            if (_Concourse != null && predicate != null) //判断是否为null
            {
                lock (_LockConcourse) //加锁
                {
                    for (var i = 0; i < _Concourse.Count; i++) //循环集合
                    {
                        IControllerConcourseItem concourseItem = _Concourse[i]; //获取集合项
                        try
                        {
                            if (concourseItem != null) //判断是否为null
                            {
                                bool predicateResult = false; //获取谓词结果
                                try
                                {
                                    // A predicate that throws is treated as not matching, and the
                                    // search goes on with the next item.
                                    predicateResult = predicate.PredicateItem(concourseItem); //获取谓词结果
                                }
                                catch
                                {
                                    predicateResult = false; //置为false
                                }
                                if (predicateResult) //判断谓词是否成立
                                {
                                    return concourseItem; //返回符合集合项
                                } //判断结束
                            } //判断结束
                        }
                        catch
                        {
                        } //异常处理结束
                    } //循环结束
                    // Null comes back both when nothing matches and, below, when the list or the
                    // predicate is null.
                    return null; //返回null
                } //锁结束
            }
            else
            {
                return null; //返回null
            } //判断结束
        }

        /// <summary>
        /// 根据谓词获取集合项数组
        /// </summary>
        /// <param name="predicate">谓词</param>
        /// <returns>集合项数组</returns>
        public IControllerConcourseItem[] GetItems(IConcourseItemPredicate predicate)
        {
            if (_Concourse != null && predicate != null) //判断集合和谓词是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    // The result is an empty array when nothing matches; null is returned only
                    // when the list or the predicate is null.
                    List<IControllerConcourseItem> items = new List<IControllerConcourseItem>(); //定义返回集合项列表
                    for (var i = 0; i < _Concourse.Count; i++) //循环集合
                    {
                        IControllerConcourseItem concourseItem = _Concourse[i]; //获取集合项
                        try
                        {
                            if (concourseItem != null) //判断是否为null
                            {
                                bool predicateResult = false; //获取谓词结果
                                try
                                {
                                    predicateResult = predicate.PredicateItem(concourseItem); //获取谓词结果
                                }
                                catch
                                {
                                    predicateResult = false; //置为false
                                }
                                if (predicateResult) //判断谓词是否成立
                                {
                                    items.Add(concourseItem); //添加符合集合项
                                } //判断结束
                            } //判断结束
                        }
                        catch
                        {
                        } //异常处理结束
                    } //循环结束
                    return items.ToArray(); //返回集合数组
                } //锁结束
            }
            else
            {
                return null; //返回null
            } //判断结束
        }

        /// <summary>
        /// 集合项遍历
        /// </summary>
        /// <param name="ergodic">集合项遍历器</param>
        public void ItemsErgodic(IConcourseItemErgodic ergodic)
        {
            // The visitor runs under the list lock for each non-null item in list order, and its
            // exceptions are swallowed, so one failing item does not stop the walk.
            if (_Concourse != null && ergodic != null) //判断是否为null
            {
                lock (_LockConcourse) //加锁
                {
                    for (var i = 0; i < _Concourse.Count; i++) //循环集合
                    {
                        IControllerConcourseItem concourseItem = _Concourse[i]; //获取集合项
                        try
                        {
                            if (concourseItem != null) //判断是否为null
                            {
                                try
                                {
                                    ergodic.Ergodic(concourseItem); //遍历方法
                                }
                                catch
                                {
                                } //异常处理结束
                            } //判断结束
                        }
                        catch
                        {
                        } //异常处理结束
                    } //循环结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除集合项
        /// </summary>
        /// <param name="item">集合项</param>
        public void RemoveItem(object item)
        {
            // Here the argument is a key matched against each item's Key(); a value whose static
            // type is IControllerConcourseItem selects the other overload, which matches the item
            // itself.
            if (_Concourse != null && item != null) //判断是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    for (var i = 0; i < _Concourse.Count; i++) //循环
                    {
                        IControllerConcourseItem concourseItem = _Concourse[i]; //获取集合项
                        if (concourseItem != null && item.Equals(concourseItem.Key())) //判断条件是否满足
                        {
                            // Only the first item with this key is removed, and its remove
                            // listeners fire under the list lock, as in AddItem.
                            _Concourse.RemoveAt(i); //移除集合项
                            ExecuteRemoveEvent(concourseItem); //执行删除事件
                            break; //中断循环
                        } //判断结束
                    } //循环结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除集合项
        /// </summary>
        /// <param name="item">集合项</param>
        public void RemoveItem(IControllerConcourseItem item)
        {
            if (_Concourse != null && item != null) //判断是否为空
            {
                lock (_LockConcourse) //加锁
                {
                    // An item that is not in the list fires no remove event.
                    if (_Concourse.Contains(item)) //判断是否存在
                    {
                        _Concourse.Remove(item); //移除集合项
                        ExecuteRemoveEvent(item); //执行删除事件
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 增加增加事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void AddItemAddEvent(IAddConcourse eventor)
        {
            // Each listener is registered at most once; adding it again is ignored.
            if (_AddEventConcourses != null && eventor != null) //判断是否为空
            {
                lock (_LockAddEventConcourses) //加锁
                {
                    if (!_AddEventConcourses.Contains(eventor)) //判断是否存在
                    {
                        _AddEventConcourses.Add(eventor); //增加监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除增加事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void RemoveItemAddEvent(IAddConcourse eventor)
        {
            // Removing a listener that was never added does nothing.
            if (_AddEventConcourses != null && eventor != null) //判断是否为空
            {
                lock (_LockAddEventConcourses) //加锁
                {
                    if (_AddEventConcourses.Contains(eventor)) //判断是否存在
                    {
                        _AddEventConcourses.Remove(eventor); //移除监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 增加删除事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void AddItemRemoveEvent(IRemoveConcourse eventor)
        {
            // Same once-only registration as for the add listeners, under its own lock.
            if (_RemoveEventConcourse != null && eventor != null) //判断是否为空
            {
                lock (_LockRemoveEventConcourse) //加锁
                {
                    if (!_RemoveEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _RemoveEventConcourse.Add(eventor); //增加监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除删除事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void RemoveItemRemoveEvent(IRemoveConcourse eventor)
        {
            if (_RemoveEventConcourse != null && eventor != null) //判断是否为空
            {
                lock (_LockRemoveEventConcourse) //加锁
                {
                    if (_RemoveEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _RemoveEventConcourse.Remove(eventor); //移除监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 执行增加事件
        /// </summary>
        /// <param name="item">集合项</param>
        private void ExecuteAddEvent(IControllerConcourseItem item)
        {
            // The list is null after Dispose, and then no listener is called.
            if (_AddEventConcourses != null) //判断是否为null
            {
                IAddConcourse[] addEvents = null; //初始化增加事件数组
                lock (_LockAddEventConcourses) //加锁
                {
                    try
                    {
                        // Takes a snapshot under the listener lock and calls the listeners outside
                        // it, so a listener may add or remove listeners without deadlock, and such
                        // changes take effect from the next event.
                        addEvents = _AddEventConcourses.ToArray(); //获取增加事件数组
                    }
                    catch
                    {
                        addEvents = null; //获取null
                    }
                } //锁结束
                if (addEvents != null && addEvents.Length > 0) //判断是否为null
                {
                    for (var i = 0; i < addEvents.Length; i++) //循环增加事件数组
                    {
                        IAddConcourse addEvent = addEvents[i]; //获取元素
                        if (addEvent != null) //判断是否为null
                        {
                            try
                            {
                                // Each listener's exception is swallowed so the remaining
                                // listeners still run.
                                addEvent.AddConcourseItem(item); //执行添加控件事件
                            }
                            catch
                            {
                            } //异常处理结束
                        } //判断结束
                    } //循环结束
                } //判断结束
            } //判断结束
        }

        /// <summary>
        /// 执行删除事件
        /// </summary>
        /// <param name="item">集合项</param>
        private void ExecuteRemoveEvent(IControllerConcourseItem item)
        {
            // Works like ExecuteAddEvent: a snapshot under the remove-listener lock, then each
            // listener is called outside that lock with its exceptions swallowed.
            if (_RemoveEventConcourse != null) //判断是否为null
            {
                IRemoveConcourse[] removeEvents = null; //初始化删除事件数组
                lock (_LockRemoveEventConcourse) //加锁
                {
                    try
                    {
                        removeEvents = _RemoveEventConcourse.ToArray(); //获取删除事件数组
                    }
                    catch
                    {
                        removeEvents = null; //获取null
                    }
                } //锁结束
                if (removeEvents != null && removeEvents.Length > 0) //判断是否为null
                {
                    for (var i = 0; i < removeEvents.Length; i++) //循环删除事件数组
                    {
                        IRemoveConcourse removeEvent = removeEvents[i]; //获取元素
                        if (removeEvent != null) //判断是否为null
                        {
                            try
                            {
                                removeEvent.RemoveConcourseItem(item); //执行删除控件事件
                            }
                            catch
                            {
                            } //异常处理结束
                        } //判断结束
                    } //循环结束
                } //判断结束
            } //判断结束
        }

        /// <summary>
        /// 通知控件属性发生改变
        /// </summary>
        /// <param name="key">Key属性值</param>
        /// <param name="arg">控件属性发生改变参数</param>
        public void NotifiedItemChanged(object key, object arg)
        {
            // Resolves the key to an item, then sends the notice through the item overload.
            if (_Concourse != null && key != null) //判断集合和Key是否为空
            {
                IControllerConcourseItem concourseItem = null; //初始化控件
                lock (_LockConcourse) //加锁
                {
                    for (var i = 0; i < _Concourse.Count; i++) //循环集合
                    {
                        IControllerConcourseItem cci = _Concourse[i]; //获取集合项
                        // There is no break here, so if several items share the key, the last one
                        // in list order is used.
                        if (cci != null && key.Equals(cci.Key())) //判断条件是否满足
                        {
                            concourseItem = cci; //赋值控件
                        } //判断结束
                    } //循环结束
                } //锁结束
                // Listeners are called after the list lock is released; the static type of
                // concourseItem selects the item overload rather than this one, and if nothing
                // matched, the null item makes that overload do nothing.
                NotifiedItemChanged(concourseItem, arg); //通知控件
            } //判断结束
        }

        /// <summary>
        /// 通知控件属性发生改变
        /// </summary>
        /// <param name="item">集合项</param>
        /// <param name="arg">控件属性发生改变参数</param>
        public void NotifiedItemChanged(IControllerConcourseItem item, object arg)
        {
            // The item is not checked against the list, so a notice can be sent for an item that
            // was never added.
            if (_ItemChangedEventConcourse != null && item != null) //判断是否为null
            {
                IConcourseItemChanged[] itemChangeds = null; //定义控件事件数组
                lock (_LockItemChangedEventConcourse) //加锁
                {
                    try
                    {
                        // Same snapshot-then-dispatch as for the add and remove listeners.
                        itemChangeds = _ItemChangedEventConcourse.ToArray(); //获取控件事件数组
                    }
                    catch
                    {
                        itemChangeds = null; //获取null
                    }
                } //锁结束
                if (itemChangeds != null && itemChangeds.Length > 0) //判断是否为null
                {
                    for (var i = 0; i < itemChangeds.Length; i++) //循环控件事件数组
                    {
                        IConcourseItemChanged itemChanged = itemChangeds[i]; //获取元素
                        if (itemChanged != null) //判断是否为null
                        {
                            try
                            {
                                // Every listener receives the same arg object.
                                itemChanged.ItemChanged(item, arg); //执行事件
                            }
                            catch
                            {
                            } //异常处理结束
                        } //判断结束
                    } //循环结束
                } //判断结束
            } //判断结束
        }

        /// <summary>
        /// 增加控件属性发生改变事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void AddItemChangedEvent(IConcourseItemChanged eventor)
        {
            // Registered at most once; listeners are notified in the order they were added.
            if (_ItemChangedEventConcourse != null && eventor != null) //判断是否为null
            {
                lock (_LockItemChangedEventConcourse) //加锁
                {
                    if (!_ItemChangedEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _ItemChangedEventConcourse.Add(eventor); //增加监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除控件属性发生改变事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void RemoveItemChangedEvent(IConcourseItemChanged eventor)
        {
            if (_ItemChangedEventConcourse != null && eventor != null) //判断是否为null
            {
                lock (_LockItemChangedEventConcourse) //加锁
                {
                    if (_ItemChangedEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _ItemChangedEventConcourse.Remove(eventor); //移除监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 通知集合发生改变
        /// </summary>
        /// <param name="arg">集合发生改变参数</param>
        public void NotifiedConcourseChanged(object arg)
        {
            // Unlike the item notice, this takes no key or item; each listener receives this
            // controller and the arg.
            if (_ConcourseChangedEventConcourse != null) //判断是否为null
            {
                IConcourseChanged[] concourseChangeds = null; //定义集合事件数组
                lock (_LockConcourseChangedEventConcourse) //加锁
                {
                    try
                    {
                        concourseChangeds = _ConcourseChangedEventConcourse.ToArray(); //获取集合事件数组
                    }
                    catch
                    {
                        concourseChangeds = null; //获取null
                    }
                } //锁结束
                if (concourseChangeds != null && concourseChangeds.Length > 0) //判断是否为null
                {
                    for (var i = 0; i < concourseChangeds.Length; i++) //循环集合事件数组
                    {
                        IConcourseChanged concourseChanged = concourseChangeds[i]; //获取元素
                        if (concourseChanged != null) //判断是否为null
                        {
                            try
                            {
                                concourseChanged.ConcourseChanged(this, arg); //执行事件
                            }
                            catch
                            {
                            } //异常处理结束
                        } //判断结束
                    } //循环结束
                } //判断结束
            } //判断结束
        }

        /// <summary>
        /// 增加集合发生改变事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void AddConcourseChangedEvent(IConcourseChanged eventor)
        {
            // Registered at most once; notification follows the order of registration.
            if (_ConcourseChangedEventConcourse != null && eventor != null) //判断是否为null
            {
                lock (_LockConcourseChangedEventConcourse) //加锁
                {
                    if (!_ConcourseChangedEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _ConcourseChangedEventConcourse.Add(eventor); //增加监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 移除集合发生改变事件监听器
        /// </summary>
        /// <param name="eventor">事件监听器</param>
        public void RemoveConcourseChangedEvent(IConcourseChanged eventor)
        {
            if (_ConcourseChangedEventConcourse != null && eventor != null) //判断是否为null
            {
                lock (_LockConcourseChangedEventConcourse) //加锁
                {
                    if (_ConcourseChangedEventConcourse.Contains(eventor)) //判断是否存在
                    {
                        _ConcourseChangedEventConcourse.Remove(eventor); //移除监听器
                    } //判断结束
                } //锁结束
            } //判断结束
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Signalling first wakes every thread blocked on the manual-reset initial monitor
            // before the monitor is closed.
            try
            {
                _InitialMonitor.Set(); //初始化监视器
            }
            catch
            {
            }
            try
            {
                _InitialMonitor.Close(); //关闭初始化监视器
            }
            catch
            {
            }
            // Each Set on the auto-reset event releases one waiter, which then lowers the count;
            // the loop repeats until no counted waiter remains.
            while (this._WaitIDIndexMonitorCount > 0L)
            {
                try
                {
                    this._IDIndexMonitor.Set();
                }
                catch
                {
                }
            }
            try
            {
                // Closed only after no counted waiter is still blocked on it.
                this._IDIndexMonitor.Close();
            }
            catch
            {
            }
            // Same release loop for threads waiting in AvailabilityZIndex.
            while (this._WaitCurrentMaxZIndexMonitorCount > 0L)
            {
                try
                {
                    this._CurrentMaxZIndexMonitor.Set();
                }
                catch
                {
                }
            }
            try
            {
                this._CurrentMaxZIndexMonitor.Close();
            }
            catch
            {
            }
            // Clearing and nulling the lists lets the null checks elsewhere turn later calls into
            // no-ops or null results.
            if (this._AddEventConcourses != null)
            {
                try
                {
                    this._AddEventConcourses.Clear();
                }
                catch
                {
                }
                this._AddEventConcourses = null;
            }
            if (this._RemoveEventConcourse != null)
            {
                try
                {
                    this._RemoveEventConcourse.Clear();
                }
                catch
                {
                }
                this._RemoveEventConcourse = null;
            }
            if (this._ItemChangedEventConcourse != null)
            {
                try
                {
                    this._ItemChangedEventConcourse.Clear();
                }
                catch
                {
                }
                this._ItemChangedEventConcourse = null;
            }
            if (this._ConcourseChangedEventConcourse != null)
            {
                try
                {
                    this._ConcourseChangedEventConcourse.Clear();
                }
                catch
                {
                }
                this._ConcourseChangedEventConcourse = null;
            }
            if (this._Concourse != null)
            {
                try
                {
                    this._Concourse.Clear();
                }
                catch
                {
                }
                this._Concourse = null;
            }
            // Only the reference is dropped; the browser control itself is not disposed here.
            if (this._Browser != null)
            {
                this._Browser = null;
            }
            // Once Dispose has run, the finalizer is no longer needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 销毁引用
        /// </summary>
        ~EditorControllerConcourse()
        {
            // Runs only if Dispose was never called, since Dispose suppresses finalization.
            Dispose(); //销毁引用
        }
    }
}
