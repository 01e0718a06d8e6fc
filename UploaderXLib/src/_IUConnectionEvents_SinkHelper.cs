/*
 * Receives the four _IUConnectionEvents calls from the COM source and forwards each to its
 * delegate only when that delegate is set. It also holds the cookie used to unadvise it. Cancel
 * passes by reference, so the handler's choice goes back to the caller.
 */
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the event interface to COM, and FHidden keeps the type
    /// out of type library browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IUConnectionEvents_SinkHelper : _IUConnectionEvents
    {
        public _IUConnectionEvents_OnStateChangingEventHandler m_OnStateChangingDelegate;

        public _IUConnectionEvents_OnStateChangedEventHandler m_OnStateChangedDelegate;

        public _IUConnectionEvents_OnMessageEventHandler m_OnMessageDelegate;

        public _IUConnectionEvents_OnErrorMessageEventHandler m_OnErrorMessageDelegate;

        /// <summary>
        /// Cookie from Advise, needed later to unadvise this sink.
        /// </summary>
        public int m_dwCookie;

        public void OnStateChanging(object Connection, int iNewState, int iOldState, ref bool Cancel)
        {
            if (m_OnStateChangingDelegate != null)
                m_OnStateChangingDelegate(Connection, iNewState, iOldState, ref Cancel);
        }

        /// <summary>
        /// Has no Cancel argument, so the handler cannot affect the state change it is told about.
        /// </summary>
        public void OnStateChanged(object Connection, int iNewState, int iOldState)
        {
            if (m_OnStateChangedDelegate != null)
                m_OnStateChangedDelegate(Connection, iNewState, iOldState);
        }

        public void OnMessage(object Connection, string Message, ref bool Cancel)
        {
            if (m_OnMessageDelegate != null)
                m_OnMessageDelegate(Connection, Message, ref Cancel);
        }

        public void OnErrorMessage(object Connection, string Message, ref bool Cancel)
        {
            if (m_OnErrorMessageDelegate != null)
                m_OnErrorMessageDelegate(Connection, Message, ref Cancel);
        }

        internal _IUConnectionEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnStateChangingDelegate = null;
            m_OnStateChangedDelegate = null;
            m_OnMessageDelegate = null;
            m_OnErrorMessageDelegate = null;
        }
    }
}
