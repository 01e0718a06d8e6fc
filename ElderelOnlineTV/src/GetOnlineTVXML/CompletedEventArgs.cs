/*
 * Event data for four asynchronous calls of the online TV web-service client. Each class only
 * passes the exception, the cancelled flag and the user state to AsyncCompletedEventArgs, and adds
 * no result value. Their constructors are internal, so only this assembly creates them.
 */
using System;
using System.ComponentModel;

namespace Elderel.OnlineTV.GetOnlineTVXML {
    // The event data of the completed calls of the online TV web-service client, whose delegates
    // are in CompletedEventHandlers.cs.

    /// <remarks/>
    public partial class GetOnlineTvListCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A handler reads Error, Cancelled and UserState from the base class; there is no returned
        /// data to read.
        /// </summary>
        internal GetOnlineTvListCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <remarks/>
    public partial class GetMessageCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetMessageCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <remarks/>
    public partial class InsertMessageCompletedEventArgs : AsyncCompletedEventArgs {
        internal InsertMessageCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <remarks/>
    public partial class InsertFenrirelPlayerJsonCompletedEventArgs : AsyncCompletedEventArgs {
        internal InsertFenrirelPlayerJsonCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
