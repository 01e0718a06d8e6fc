/*
 * Gives managed code typed access to the events of a COM upload control. The control calls the
 * four IDispatch source interfaces, while a subscriber works with the matching _Event interface.
 * On a COM object cast to one of these, the runtime hands the subscription to the provider type
 * that its ComEventInterface attribute names. Handlers are the delegate types at the end, one per
 * event, and each by-ref flag lets a handler pass a value back to its caller.
 * _IFileItemEvents_Event and _IUploadControlEvents_Event declare C# events; the other two are used
 * by calling their add_ and remove_ methods.
 */
using System.Runtime.InteropServices;

namespace UploaderXLib
{
    /// <summary>
    /// Interop declarations of the uploader ActiveX type library that the event sinks and providers
    /// name: the four source interfaces, their _Event interfaces, FileItem and the event delegates.
    /// The ActiveX control itself is not part of this assembly.
    /// </summary>
    [Guid("34B639EA-9A89-4517-8DC8-54F406CF91CF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IFileItemEvents
    {
        /// <summary>
        /// Here the old state comes before the new one, the reverse of _IUploadControlEvents and
        /// _IUConnectionEvents, so a handler shared between them would read the two ints swapped.
        /// bCancel is by ref, so a value the handler stores reaches the caller.
        /// </summary>
        void OnStateChanging(object FileItemObj, int OldState, int NewState, ref bool bCancel);
        /// <summary>
        /// The Changed variant has no flag, so a handler has nothing to pass back.
        /// </summary>
        void OnStateChanged(object FileItemObj, int OldState, int NewState);
        void OnMessage(object FileItemObj, string Message, ref bool bCancel);
        void OnErrorMessage(object FileItemObj, string Message, ref bool bCancel);
        /// <summary>
        /// Carries only the item and the flag, with no message or state.
        /// </summary>
        void OnFileTransfer(object FileItemObj, ref bool bCancel);
    }

    /// <summary>
    /// The GUID identifies this source interface to COM, so it must equal the IID that the
    /// control's type library gives it; the same holds for the other three.
    /// </summary>
    [Guid("72826EAD-3909-406B-89F1-375DCED548DE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IUploadControlEvents
    {
        /// <summary>
        /// New state first, then old, as in _IUConnectionEvents.
        /// </summary>
        void OnStateChanging(object Sender, int NewState, int OldState, ref bool Cancel);
        void OnStateChanged(object Sender, int NewState, int OldState);
        void OnMessage(object Sender, string Message, ref bool Cancel);
        void OnErrorMessage(object Sender, string ErrorMessage, ref bool Cancel);
        /// <summary>
        /// OnUpload, OnStop, OnPause and OnTransFile pass a typed FileItem rather than object.
        /// Since FileItem extends _IFileItemEvents_Event, a handler can attach to that item's own
        /// events without a cast.
        /// </summary>
        void OnUpload(FileItem FileItem, ref bool Cancel);
        void OnStop(FileItem FileItem, ref bool Cancel);
        void OnPause(FileItem FileItem, ref bool Cancel);
        /// <summary>
        /// OnError gets only the message: no sender and no flag to write back.
        /// </summary>
        void OnError(string ErrorMessage);
        void OnTransFile(FileItem FileItem, ref bool Cancel);
        /// <summary>
        /// type is a bare int with no named values here, and the file and both positions arrive as
        /// object, so handlers cast them themselves.
        /// </summary>
        void OnCollectionChanged(int type, object file, object newPos, object oldPos);
    }

    [Guid("D339B5B9-94AF-4B99-B8C8-14D3711D6DA2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IFileItemsEvents
    {
        /// <summary>
        /// Same parameters as _IUploadControlEvents.OnCollectionChanged, but the two have separate
        /// delegate types. One method can serve both through method-group conversion, while a
        /// delegate instance of one type can't be passed where the other is expected.
        /// </summary>
        void OnCollectionChanged(int type, object file, object newPos, object oldPos);
        void OnMessage(object FileItems, string Message, ref bool Cancel);
        void OnErrorMessage(object FileItems, string ErrorMessage, ref bool Cancel);
        /// <summary>
        /// Only the new state is passed; a handler that needs the old one has to have kept it.
        /// </summary>
        void OnFileStateChanging(FileItem Sender, int NewState, ref bool Cancel);
        /// <summary>
        /// Unlike the other StateChanged members, this one also carries a by-ref Cancel.
        /// </summary>
        void OnFileStateChanged(FileItem Sender, int NewState, ref bool Cancel);
        void OnFileTransfer(FileItem Sender, ref bool Cancel);
    }

    [Guid("9BFD5DA0-6783-428E-A191-2E7FE3A8AFB2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IUConnectionEvents
    {
        void OnStateChanging(object Connection, int iNewState, int iOldState, ref bool Cancel);
        void OnStateChanged(object Connection, int iNewState, int iOldState);
        void OnMessage(object Connection, string Message, ref bool Cancel);
        void OnErrorMessage(object Connection, string Message, ref bool Cancel);
    }

    /// <summary>
    /// ComEventInterface names the provider that connects handlers of these events to the
    /// component's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IFileItemEvents), typeof(_IFileItemEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IFileItemEvents_Event
    {
        /// <summary>
        /// These are C# events, so subscribers use += and -=; on a COM object cast to this
        /// interface the runtime passes those accessor calls to the provider named above.
        /// ComVisible(false) keeps the interface out of what COM sees.
        /// </summary>
        event _IFileItemEvents_OnStateChangingEventHandler OnStateChanging;
        event _IFileItemEvents_OnStateChangedEventHandler OnStateChanged;
        event _IFileItemEvents_OnMessageEventHandler OnMessage;
        event _IFileItemEvents_OnErrorMessageEventHandler OnErrorMessage;
        event _IFileItemEvents_OnFileTransferEventHandler OnFileTransfer;
    }

    [ComEventInterface(typeof(_IUploadControlEvents), typeof(_IUploadControlEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IUploadControlEvents_Event
    {
        event _IUploadControlEvents_OnStateChangingEventHandler OnStateChanging;
        event _IUploadControlEvents_OnStateChangedEventHandler OnStateChanged;
        event _IUploadControlEvents_OnMessageEventHandler OnMessage;
        event _IUploadControlEvents_OnErrorMessageEventHandler OnErrorMessage;
        event _IUploadControlEvents_OnUploadEventHandler OnUpload;
        event _IUploadControlEvents_OnStopEventHandler OnStop;
        event _IUploadControlEvents_OnPauseEventHandler OnPause;
        event _IUploadControlEvents_OnErrorEventHandler OnError;
        event _IUploadControlEvents_OnTransFileEventHandler OnTransFile;
        /// <summary>
        /// Takes _IUploadControlEvents_OnCollectionChangedEventHandler, not the _IFileItemsEvents
        /// delegate of the same shape.
        /// </summary>
        event _IUploadControlEvents_OnCollectionChangedEventHandler OnCollectionChanged;
    }

    /// <summary>
    /// Its provider subscribes through add_ and remove_ methods, so they are declared as such.
    /// </summary>
    [ComEventInterface(typeof(_IFileItemsEvents), typeof(_IFileItemsEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IFileItemsEvents_Event
    {
        /// <summary>
        /// With no event members, += does not compile against this interface: a subscriber calls
        /// add_OnCollectionChanged with its handler and remove_OnCollectionChanged to detach it.
        /// </summary>
        void add_OnCollectionChanged(_IFileItemsEvents_OnCollectionChangedEventHandler h);
        void remove_OnCollectionChanged(_IFileItemsEvents_OnCollectionChangedEventHandler h);
        void add_OnMessage(_IFileItemsEvents_OnMessageEventHandler h);
        void remove_OnMessage(_IFileItemsEvents_OnMessageEventHandler h);
        void add_OnErrorMessage(_IFileItemsEvents_OnErrorMessageEventHandler h);
        void remove_OnErrorMessage(_IFileItemsEvents_OnErrorMessageEventHandler h);
        void add_OnFileStateChanging(_IFileItemsEvents_OnFileStateChangingEventHandler h);
        void remove_OnFileStateChanging(_IFileItemsEvents_OnFileStateChangingEventHandler h);
        void add_OnFileStateChanged(_IFileItemsEvents_OnFileStateChangedEventHandler h);
        void remove_OnFileStateChanged(_IFileItemsEvents_OnFileStateChangedEventHandler h);
        void add_OnFileTransfer(_IFileItemsEvents_OnFileTransferEventHandler h);
        void remove_OnFileTransfer(_IFileItemsEvents_OnFileTransferEventHandler h);
    }

    /// <summary>
    /// Its provider subscribes through add_ and remove_ methods, so they are declared as such.
    /// </summary>
    [ComEventInterface(typeof(_IUConnectionEvents), typeof(_IUConnectionEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IUConnectionEvents_Event
    {
        /// <summary>
        /// Subscribed to the same way as _IFileItemsEvents_Event, by calling add_ and remove_
        /// directly.
        /// </summary>
        void add_OnStateChanging(_IUConnectionEvents_OnStateChangingEventHandler h);
        void remove_OnStateChanging(_IUConnectionEvents_OnStateChangingEventHandler h);
        void add_OnStateChanged(_IUConnectionEvents_OnStateChangedEventHandler h);
        void remove_OnStateChanged(_IUConnectionEvents_OnStateChangedEventHandler h);
        void add_OnMessage(_IUConnectionEvents_OnMessageEventHandler h);
        void remove_OnMessage(_IUConnectionEvents_OnMessageEventHandler h);
        void add_OnErrorMessage(_IUConnectionEvents_OnErrorMessageEventHandler h);
        void remove_OnErrorMessage(_IUConnectionEvents_OnErrorMessageEventHandler h);
    }

    /// <summary>
    /// A file item of the control; it raises the file item events.
    /// </summary>
    public interface FileItem : _IFileItemEvents_Event
    {
    }

    /// <summary>
    /// One delegate per event, named _&lt;source interface&gt;_&lt;event&gt;EventHandler; the
    /// FileItem group keeps the old-then-new order of _IFileItemEvents.
    /// </summary>
    public delegate void _IFileItemEvents_OnStateChangingEventHandler(object FileItemObj, int OldState, int NewState, ref bool bCancel);
    public delegate void _IFileItemEvents_OnStateChangedEventHandler(object FileItemObj, int OldState, int NewState);
    public delegate void _IFileItemEvents_OnMessageEventHandler(object FileItemObj, string Message, ref bool bCancel);
    public delegate void _IFileItemEvents_OnErrorMessageEventHandler(object FileItemObj, string Message, ref bool bCancel);
    public delegate void _IFileItemEvents_OnFileTransferEventHandler(object FileItemObj, ref bool bCancel);

    public delegate void _IUploadControlEvents_OnStateChangingEventHandler(object Sender, int NewState, int OldState, ref bool Cancel);
    public delegate void _IUploadControlEvents_OnStateChangedEventHandler(object Sender, int NewState, int OldState);
    public delegate void _IUploadControlEvents_OnMessageEventHandler(object Sender, string Message, ref bool Cancel);
    public delegate void _IUploadControlEvents_OnErrorMessageEventHandler(object Sender, string ErrorMessage, ref bool Cancel);
    public delegate void _IUploadControlEvents_OnUploadEventHandler(FileItem FileItem, out bool Cancel);
    public delegate void _IUploadControlEvents_OnStopEventHandler(FileItem FileItem, ref bool Cancel);
    public delegate void _IUploadControlEvents_OnPauseEventHandler(FileItem FileItem, out bool Cancel);
    public delegate void _IUploadControlEvents_OnErrorEventHandler(string ErrorMessage);
    public delegate void _IUploadControlEvents_OnTransFileEventHandler(FileItem FileItem, ref bool Cancel);
    public delegate void _IUploadControlEvents_OnCollectionChangedEventHandler(int type, object file, object newPos, object oldPos);

    public delegate void _IFileItemsEvents_OnCollectionChangedEventHandler(int type, object file, object newPos, object oldPos);
    public delegate void _IFileItemsEvents_OnMessageEventHandler(object FileItems, string Message, ref bool Cancel);
    public delegate void _IFileItemsEvents_OnErrorMessageEventHandler(object FileItems, string ErrorMessage, ref bool Cancel);
    public delegate void _IFileItemsEvents_OnFileStateChangingEventHandler(FileItem Sender, int NewState, ref bool Cancel);
    public delegate void _IFileItemsEvents_OnFileStateChangedEventHandler(FileItem Sender, int NewState, ref bool Cancel);
    public delegate void _IFileItemsEvents_OnFileTransferEventHandler(FileItem Sender, ref bool Cancel);

    /// <summary>
    /// Connection delegates take new then old state, like the upload control ones, and a ref Cancel
    /// on all but OnStateChanged.
    /// </summary>
    public delegate void _IUConnectionEvents_OnStateChangingEventHandler(object Connection, int iNewState, int iOldState, ref bool Cancel);
    public delegate void _IUConnectionEvents_OnStateChangedEventHandler(object Connection, int iNewState, int iOldState);
    public delegate void _IUConnectionEvents_OnMessageEventHandler(object Connection, string Message, ref bool Cancel);
    public delegate void _IUConnectionEvents_OnErrorMessageEventHandler(object Connection, string Message, ref bool Cancel);
}
