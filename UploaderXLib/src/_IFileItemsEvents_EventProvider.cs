/*
 * Turns .NET add and remove calls for six events into COM connection-point calls. The constructor
 * only stores the container. The first add runs Init, which finds one connection point and starts
 * a list of sinks. Each add creates its own _IFileItemsEvents_SinkHelper holding that single
 * handler, advises it and keeps it in the list with its cookie. A remove unadvises the first sink
 * whose delegate equals the handler, and releases the connection point once the list is empty.
 * Dispose unadvises whatever sinks are left. Every add, remove and Dispose locks on the provider
 * instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// No COM connection is held until a handler is added, and none after the last remove or
    /// Dispose. Because one sink is advised per handler, the source calls each handler through its
    /// own sink and cookie.
    /// </summary>
    internal sealed class _IFileItemsEvents_EventProvider : _IFileItemsEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sinks currently advised, in the order their handlers were added. It is null before Init
        /// and after the connection point is released, so remove methods test it before searching.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Add methods test this field, not the list, to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only with the lock held, from an add method that found no connection point. If
        /// FindConnectionPoint throws, neither field is assigned, so m_ConnectionPoint stays null
        /// and the next add tries Init again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            // IID of the outgoing interface whose connection point is requested; sinks advised on
            // it must implement that interface.
            Guid guid = new Guid("D339B5B9-94AF-4B99-B8C8-14D3711D6DA2");
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every call advises a new sink, even for a handler already added. Adding the same handler
        /// twice therefore makes the source call it twice, and it takes two removes to detach it.
        /// </summary>
        public void add_OnCollectionChanged(_IFileItemsEvents_OnCollectionChangedEventHandler h)
        {
            // Locking on the provider keeps Init, the list and the connection point from being
            // changed by two add, remove or Dispose calls at once.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                // Advise returns the cookie that Unadvise later needs. If Advise throws, the sink
                // never enters the list, but a connection point found by Init just before stays
                // held.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The delegate is stored after Advise. An event raised in between reaches a sink
                // whose delegate is still null, and the sink's null check skips it.
                sinkHelper.m_OnCollectionChangedDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one sink: the first, in list order, whose OnCollectionChanged delegate
        /// equals h. Delegate equality compares target and method, so a new delegate built from the
        /// same method and target still matches. A handler never added, or a call before any add,
        /// changes nothing.
        /// </summary>
        public void remove_OnCollectionChanged(_IFileItemsEvents_OnCollectionChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // count is read before any removal. The loop exits right after removing a
                    // sink, so it never reads the shifted indices.
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Sinks made for other events have this field null and are passed
                            // over. Calling Equals on the stored delegate means a null h matches
                            // no sink.
                            if (helper.m_OnCollectionChangedDelegate != null && helper.m_OnCollectionChangedDelegate.Equals(h))
                            {
                                // The sink leaves the list before Unadvise. If Unadvise throws,
                                // the sink is gone from the list and the exception propagates once
                                // the lock is released.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count is the size before RemoveAt, so count <= 1 means the list
                                // is now empty. Example: with one handler, count is 1; after
                                // removal the connection point is released and both fields become
                                // null, so the next add runs Init again.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            // With count 3 and no match, i takes the values 0, 1 and 2, and the
                            // loop ends when i reaches 3.
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_OnCollectionChanged, but h goes into the sink's OnMessage delegate.
        /// </summary>
        public void add_OnMessage(_IFileItemsEvents_OnMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnMessageDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_OnCollectionChanged, matching on the OnMessage delegate only.
        /// </summary>
        public void remove_OnMessage(_IFileItemsEvents_OnMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnMessageDelegate != null && helper.m_OnMessageDelegate.Equals(h))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the other add methods, but h goes into the OnErrorMessage delegate.
        /// </summary>
        public void add_OnErrorMessage(_IFileItemsEvents_OnErrorMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnErrorMessageDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the OnErrorMessage delegate. Sinks for other events are never removed
        /// here, even if they hold the same method.
        /// </summary>
        public void remove_OnErrorMessage(_IFileItemsEvents_OnErrorMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnErrorMessageDelegate != null && helper.m_OnErrorMessageDelegate.Equals(h))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the other add methods, but h goes into the OnFileStateChanging delegate.
        /// </summary>
        public void add_OnFileStateChanging(_IFileItemsEvents_OnFileStateChangingEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnFileStateChangingDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the OnFileStateChanging delegate. Releasing the connection point still
        /// depends on the whole list becoming empty, whatever events the other sinks carry.
        /// </summary>
        public void remove_OnFileStateChanging(_IFileItemsEvents_OnFileStateChangingEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnFileStateChangingDelegate != null && helper.m_OnFileStateChangingDelegate.Equals(h))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the other add methods, but h goes into the OnFileStateChanged delegate.
        /// </summary>
        public void add_OnFileStateChanged(_IFileItemsEvents_OnFileStateChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnFileStateChangedDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the OnFileStateChanged delegate, and removes one sink per call.
        /// </summary>
        public void remove_OnFileStateChanged(_IFileItemsEvents_OnFileStateChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnFileStateChangedDelegate != null && helper.m_OnFileStateChangedDelegate.Equals(h))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as the other add methods, but h goes into the OnFileTransfer delegate.
        /// </summary>
        public void add_OnFileTransfer(_IFileItemsEvents_OnFileTransferEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IFileItemsEvents_SinkHelper sinkHelper = new _IFileItemsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnFileTransferDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the OnFileTransfer delegate, and removes one sink per call.
        /// </summary>
        public void remove_OnFileTransfer(_IFileItemsEvents_OnFileTransferEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnFileTransferDelegate != null && helper.m_OnFileTransferDelegate.Equals(h))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                                break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public _IFileItemsEvents_EventProvider(object pContainer)
        {
            // For a COM object, this cast queries for IConnectionPointContainer and throws
            // InvalidCastException if it is not supported. No connection is made here.
            m_ConnectionPointContainer = (IConnectionPointContainer)pContainer;
        }

        /// <summary>
        /// Sinks are unadvised and the connection point is released by the remove_ methods.
        /// This method does both for any sinks still attached.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null when no handler is attached or the last one was removed, so in that case,
                // or on a second call, nothing happens.
                if (m_ConnectionPoint != null)
                {
                    try
                    {
                        // Unadvises each remaining sink by its cookie, whatever event it carries.
                        int count = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IFileItemsEvents_SinkHelper helper = (_IFileItemsEvents_SinkHelper)m_aEventSinkHelpers[i];
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        }
                    }
                    finally
                    {
                        // Runs even if an Unadvise throws, so the connection point is released and
                        // both fields cleared. Sinks after the failing one are then not unadvised.
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
            // Runs after the lock is released. A later add still works, because it finds
            // m_ConnectionPoint null and runs Init again.
            GC.SuppressFinalize(this);
        }
    }
}
