/*
 * Receives the source's calls on the _IFileItemsEvents interface and forwards each to the matching
 * delegate field, if it is set. The event provider sets only one delegate per instance, so calls
 * for other events do nothing. It also stores the Advise cookie. Cancel arguments pass by
 * reference to the handler, so a value the handler sets goes back to the caller.
 */
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// FHidden hides the type in type library browsers. ClassInterfaceType.None means COM sees only
    /// the implemented event interface, not a generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IFileItemsEvents_SinkHelper : _IFileItemsEvents
    {
        /// <summary>
        /// The provider sets at most one of these delegates on each sink it creates; the rest stay
        /// null.
        /// </summary>
        public _IFileItemsEvents_OnCollectionChangedEventHandler m_OnCollectionChangedDelegate;

        public _IFileItemsEvents_OnMessageEventHandler m_OnMessageDelegate;

        public _IFileItemsEvents_OnErrorMessageEventHandler m_OnErrorMessageDelegate;

        public _IFileItemsEvents_OnFileStateChangingEventHandler m_OnFileStateChangingDelegate;

        public _IFileItemsEvents_OnFileStateChangedEventHandler m_OnFileStateChangedDelegate;

        public _IFileItemsEvents_OnFileTransferEventHandler m_OnFileTransferDelegate;

        /// <summary>
        /// Cookie returned by Advise. The provider passes it to Unadvise to detach this sink.
        /// </summary>
        public int m_dwCookie;

        public void OnCollectionChanged(int type, object file, object newPos, object oldPos)
        {
            if (m_OnCollectionChangedDelegate != null)
                m_OnCollectionChangedDelegate(type, file, newPos, oldPos);
        }

        /// <summary>
        /// Cancel is passed by ref, so the handler sees the caller's value and whatever it assigns
        /// goes back.
        /// </summary>
        public void OnMessage(object FileItems, string Message, ref bool Cancel)
        {
            if (m_OnMessageDelegate != null)
                m_OnMessageDelegate(FileItems, Message, ref Cancel);
        }

        public void OnErrorMessage(object FileItems, string ErrorMessage, ref bool Cancel)
        {
            if (m_OnErrorMessageDelegate != null)
                m_OnErrorMessageDelegate(FileItems, ErrorMessage, ref Cancel);
        }

        public void OnFileStateChanging(FileItem Sender, int NewState, ref bool Cancel)
        {
            if (m_OnFileStateChangingDelegate != null)
                m_OnFileStateChangingDelegate(Sender, NewState, ref Cancel);
        }

        public void OnFileStateChanged(FileItem Sender, int NewState, ref bool Cancel)
        {
            if (m_OnFileStateChangedDelegate != null)
                m_OnFileStateChangedDelegate(Sender, NewState, ref Cancel);
        }

        public void OnFileTransfer(FileItem Sender, ref bool Cancel)
        {
            if (m_OnFileTransferDelegate != null)
                m_OnFileTransferDelegate(Sender, ref Cancel);
        }

        /// <summary>
        /// Internal, so only code in this assembly can create sinks. The explicit nulls and zero
        /// match the field defaults.
        /// </summary>
        internal _IFileItemsEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnCollectionChangedDelegate = null;
            m_OnMessageDelegate = null;
            m_OnErrorMessageDelegate = null;
            m_OnFileStateChangingDelegate = null;
            m_OnFileStateChangedDelegate = null;
            m_OnFileTransferDelegate = null;
        }
    }
}
