/*
 * Bridges .NET add and remove calls for four events to one COM connection point, found lazily by
 * Init on the container given to the constructor. Each added handler gets its own
 * _IUConnectionEvents_SinkHelper, advised separately and kept in a list with its cookie. A remove
 * unadvises one matching sink and releases the connection point once the list empties. Dispose
 * unadvises any sinks that remain. All of these calls lock on the provider instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// Between the first add and the release of the connection point, m_ConnectionPoint and
    /// m_aEventSinkHelpers are both non-null; outside that span, both are null.
    /// </summary>
    internal sealed class _IUConnectionEvents_EventProvider : _IUConnectionEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One entry per handler added and not yet removed. The same handler added twice appears
        /// twice.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs under the lock, only when an add finds no connection point. It gives the provider a
        /// connection point and an empty list together.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            // IID of the outgoing interface whose connection point is requested from the
            // container.
            Guid guid = new Guid("9BFD5DA0-6783-428E-A191-2E7FE3A8AFB2");
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Creates and advises a fresh sink on each call; the source then calls h through that sink
        /// alone.
        /// </summary>
        public void add_OnStateChanging(_IUConnectionEvents_OnStateChangingEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IUConnectionEvents_SinkHelper sinkHelper = new _IUConnectionEvents_SinkHelper();
                int cookie = 0;
                // On failure the sink is not listed, but the connection point stays held even if
                // Init just found it.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Set after Advise. Until then the sink's null check ignores any OnStateChanging
                // call.
                sinkHelper.m_OnStateChangingDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first sink whose OnStateChanging delegate equals h. If none matches, or
        /// nothing was added, nothing changes.
        /// </summary>
        public void remove_OnStateChanging(_IUConnectionEvents_OnStateChangingEventHandler h)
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
                            _IUConnectionEvents_SinkHelper helper = (_IUConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnStateChangingDelegate != null && helper.m_OnStateChangingDelegate.Equals(h))
                            {
                                // The loop breaks right after this removal, so the indices shifted
                                // by RemoveAt are never used.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count was taken before RemoveAt. Example: with two sinks, count
                                // is 2, one remains and the connection point is kept; with one
                                // sink, count is 1 and everything is released.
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
        /// Same as add_OnStateChanging, but stores h in the OnStateChanged delegate.
        /// </summary>
        public void add_OnStateChanged(_IUConnectionEvents_OnStateChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IUConnectionEvents_SinkHelper sinkHelper = new _IUConnectionEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnStateChangedDelegate = h;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the OnStateChanged delegate only, so sinks for the other three events are
        /// skipped.
        /// </summary>
        public void remove_OnStateChanged(_IUConnectionEvents_OnStateChangedEventHandler h)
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
                            _IUConnectionEvents_SinkHelper helper = (_IUConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (helper.m_OnStateChangedDelegate != null && helper.m_OnStateChangedDelegate.Equals(h))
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
        /// Same steps, storing h in the OnMessage delegate.
        /// </summary>
        public void add_OnMessage(_IUConnectionEvents_OnMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IUConnectionEvents_SinkHelper sinkHelper = new _IUConnectionEvents_SinkHelper();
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
        /// Matches on the OnMessage delegate only.
        /// </summary>
        public void remove_OnMessage(_IUConnectionEvents_OnMessageEventHandler h)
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
                            _IUConnectionEvents_SinkHelper helper = (_IUConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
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
        /// Same steps, storing h in the OnErrorMessage delegate.
        /// </summary>
        public void add_OnErrorMessage(_IUConnectionEvents_OnErrorMessageEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _IUConnectionEvents_SinkHelper sinkHelper = new _IUConnectionEvents_SinkHelper();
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
        /// Matches on the OnErrorMessage delegate only, one sink per call.
        /// </summary>
        public void remove_OnErrorMessage(_IUConnectionEvents_OnErrorMessageEventHandler h)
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
                            _IUConnectionEvents_SinkHelper helper = (_IUConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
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

        public _IUConnectionEvents_EventProvider(object pContainer)
        {
            // The cast throws InvalidCastException if the object is not a connection point
            // container. No connection is made until an add.
            m_ConnectionPointContainer = (IConnectionPointContainer)pContainer;
        }

        /// <summary>
        /// Unadvises every sink still listed and releases the connection point, as the last
        /// remove_ call would.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Skipped when no connection point is held, so a repeated Dispose does nothing.
                if (m_ConnectionPoint != null)
                {
                    try
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IUConnectionEvents_SinkHelper helper = (_IUConnectionEvents_SinkHelper)m_aEventSinkHelpers[i];
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        }
                    }
                    finally
                    {
                        // Sits in a finally, so the connection point is released and the fields
                        // cleared even if an Unadvise above throws.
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
            // A later add finds m_ConnectionPoint null and reconnects through Init.
            GC.SuppressFinalize(this);
        }
    }
}
