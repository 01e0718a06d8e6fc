/*
 * Implements _IUploadControlEvents by forwarding each of its ten calls to a matching delegate
 * field, skipping any delegate that is null. m_dwCookie holds the value from Advise for this sink.
 * Most handlers take Cancel by ref. OnUpload and OnPause use an out parameter instead, and OnError
 * has no Cancel at all.
 */
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// ClassInterfaceType.None means COM sees only the implemented event interface; FHidden hides
    /// the type in type library browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IUploadControlEvents_SinkHelper : _IUploadControlEvents
    {
        public _IUploadControlEvents_OnStateChangingEventHandler m_OnStateChangingDelegate;

        public _IUploadControlEvents_OnStateChangedEventHandler m_OnStateChangedDelegate;

        public _IUploadControlEvents_OnMessageEventHandler m_OnMessageDelegate;

        public _IUploadControlEvents_OnErrorMessageEventHandler m_OnErrorMessageDelegate;

        public _IUploadControlEvents_OnUploadEventHandler m_OnUploadDelegate;

        public _IUploadControlEvents_OnStopEventHandler m_OnStopDelegate;

        public _IUploadControlEvents_OnPauseEventHandler m_OnPauseDelegate;

        public _IUploadControlEvents_OnErrorEventHandler m_OnErrorDelegate;

        public _IUploadControlEvents_OnTransFileEventHandler m_OnTransFileDelegate;

        public _IUploadControlEvents_OnCollectionChangedEventHandler m_OnCollectionChangedDelegate;

        /// <summary>
        /// Starts at zero. Holds the Advise cookie once assigned, which Unadvise needs to detach
        /// this sink.
        /// </summary>
        public int m_dwCookie;

        public void OnStateChanging(object Sender, int NewState, int OldState, ref bool Cancel)
        {
            if (m_OnStateChangingDelegate != null)
                m_OnStateChangingDelegate(Sender, NewState, OldState, ref Cancel);
        }

        public void OnStateChanged(object Sender, int NewState, int OldState)
        {
            if (m_OnStateChangedDelegate != null)
                m_OnStateChangedDelegate(Sender, NewState, OldState);
        }

        public void OnMessage(object Sender, string Message, ref bool Cancel)
        {
            if (m_OnMessageDelegate != null)
                m_OnMessageDelegate(Sender, Message, ref Cancel);
        }

        public void OnErrorMessage(object Sender, string ErrorMessage, ref bool Cancel)
        {
            if (m_OnErrorMessageDelegate != null)
                m_OnErrorMessageDelegate(Sender, ErrorMessage, ref Cancel);
        }

        /// <summary>
        /// The delegate takes Cancel as out. The handler cannot read the value the caller passed
        /// and must assign one, which then replaces it. When no delegate is set, Cancel keeps the
        /// caller's value.
        /// </summary>
        public void OnUpload(FileItem FileItem, ref bool Cancel)
        {
            if (m_OnUploadDelegate != null)
                m_OnUploadDelegate(FileItem, out Cancel);
        }

        public void OnStop(FileItem FileItem, ref bool Cancel)
        {
            if (m_OnStopDelegate != null)
                m_OnStopDelegate(FileItem, ref Cancel);
        }

        /// <summary>
        /// Same out-parameter passing as OnUpload. The handler's value always replaces the caller's
        /// Cancel.
        /// </summary>
        public void OnPause(FileItem FileItem, ref bool Cancel)
        {
            if (m_OnPauseDelegate != null)
                m_OnPauseDelegate(FileItem, out Cancel);
        }

        /// <summary>
        /// Has no Cancel or file argument; only the error text reaches the handler.
        /// </summary>
        public void OnError(string ErrorMessage)
        {
            if (m_OnErrorDelegate != null)
                m_OnErrorDelegate(ErrorMessage);
        }

        /// <summary>
        /// Cancel goes by ref here, so the handler can read it and may leave it unchanged.
        /// </summary>
        public void OnTransFile(FileItem FileItem, ref bool Cancel)
        {
            if (m_OnTransFileDelegate != null)
                m_OnTransFileDelegate(FileItem, ref Cancel);
        }

        public void OnCollectionChanged(int type, object file, object newPos, object oldPos)
        {
            if (m_OnCollectionChangedDelegate != null)
                m_OnCollectionChangedDelegate(type, file, newPos, oldPos);
        }

        /// <summary>
        /// Internal, so only code in this assembly can create sinks. Every delegate starts null
        /// until one is assigned.
        /// </summary>
        internal _IUploadControlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnStateChangingDelegate = null;
            m_OnStateChangedDelegate = null;
            m_OnMessageDelegate = null;
            m_OnErrorMessageDelegate = null;
            m_OnUploadDelegate = null;
            m_OnStopDelegate = null;
            m_OnPauseDelegate = null;
            m_OnErrorDelegate = null;
            m_OnTransFileDelegate = null;
            m_OnCollectionChangedDelegate = null;
        }
    }
}
