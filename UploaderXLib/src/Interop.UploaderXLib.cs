/*
 * Bridges COM connection-point events to .NET delegates for two event interfaces. Each time a
 * handler is added, an event provider asks the source object's IConnectionPointContainer for the
 * connection point that matches a fixed interface GUID. It then creates a new sink holding just
 * that one delegate, registers the sink with Advise and keeps the returned cookie in the sink.
 * When the source fires an event it calls the sink's method, which passes the arguments, including
 * any ref cancel flag, on to the delegate if one is set. Removing a handler unadvises its sink by
 * cookie, and removing the last one or calling Dispose releases the connection point, so the next
 * add looks it up again.
 */
namespace UploaderXLib
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Collections;

	/// <summary>
	/// ClassInterface None keeps COM from seeing a generated class interface, so the source reaches
	/// this object only through the event interface it implements. FHidden marks the type as hidden
	/// in type-library browsers.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IFileItemEvents_SinkHelper : _IFileItemEvents
	{
		/// <summary>
		/// The provider below creates a sink for a single subscription and sets only one of these
		/// five delegate fields on it. The other fields stay null, so the sink ignores the events
		/// they belong to.
		/// </summary>
		public _IFileItemEvents_OnStateChangingEventHandler m_OnStateChangingDelegate;

		public _IFileItemEvents_OnStateChangedEventHandler m_OnStateChangedDelegate;

		public _IFileItemEvents_OnMessageEventHandler m_OnMessageDelegate;

		public _IFileItemEvents_OnErrorMessageEventHandler m_OnErrorMessageDelegate;

		public _IFileItemEvents_OnFileTransferEventHandler m_OnFileTransferDelegate;

		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this sink. The provider passes it to
		/// Unadvise to detach exactly this sink; it stays 0 until the add accessor stores it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Called by the COM source. bCancel is passed by reference, so whatever the handler writes
		/// is what the source reads back after the call; with no delegate set, the flag comes back
		/// unchanged.
		/// </summary>
		public void OnStateChanging (object FileItemObj, int OldState, int NewState, ref bool bCancel)
		{
			if (m_OnStateChangingDelegate != null)
			{
				m_OnStateChangingDelegate (FileItemObj, OldState, NewState, ref bCancel);
			}
		}

		/// <summary>
		/// Passes on the old and new state codes exactly as the source supplied them; nothing here
		/// interprets the integers.
		/// </summary>
		public void OnStateChanged (object FileItemObj, int OldState, int NewState)
		{
			if (m_OnStateChangedDelegate != null)
			{
				m_OnStateChangedDelegate (FileItemObj, OldState, NewState);
			}
		}

		/// <summary>
		/// Same forwarding pattern as OnStateChanging: when no handler is attached, the call does
		/// nothing and bCancel keeps the value the source passed in.
		/// </summary>
		public void OnMessage (object FileItemObj, string Message, ref bool bCancel)
		{
			if (m_OnMessageDelegate != null)
			{
				m_OnMessageDelegate (FileItemObj, Message, ref bCancel);
			}
		}

		public void OnErrorMessage (object FileItemObj, string Message, ref bool bCancel)
		{
			if (m_OnErrorMessageDelegate != null)
			{
				m_OnErrorMessageDelegate (FileItemObj, Message, ref bCancel);
			}
		}

		/// <summary>
		/// Receives only the item and the cancel flag, with no message or state codes.
		/// </summary>
		public void OnFileTransfer (object FileItemObj, ref bool bCancel)
		{
			if (m_OnFileTransferDelegate != null)
			{
				m_OnFileTransferDelegate (FileItemObj, ref bCancel);
			}
		}

		/// <summary>
		/// Internal, so sinks are created only within this assembly. Every field starts cleared,
		/// and the add accessor later fills in the cookie and exactly one delegate.
		/// </summary>
		internal _IFileItemEvents_SinkHelper ()
		{
			m_dwCookie = 0;
			m_OnStateChangingDelegate = null;
			m_OnStateChangedDelegate = null;
			m_OnMessageDelegate = null;
			m_OnErrorMessageDelegate = null;
			m_OnFileTransferDelegate = null;
		}
	}

	internal sealed partial class _IFileItemEvents_EventProvider : _IFileItemEvents_Event, IDisposable
	{
		/// <summary>
		/// Source object, cast in the constructor. It is kept for the provider's whole lifetime so
		/// Init can look up the connection point again after a full teardown.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Sinks currently advised, shared by all five events and kept in the order they were
		/// added. It is created by Init and set back to null together with m_ConnectionPoint.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means the connection point has not been looked up yet or has already been released.
		/// Each add checks it to decide whether Init must run first.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Finds the connection point for the event interface named by this GUID and starts an
		/// empty sink list. The connection point is assigned only after FindConnectionPoint
		/// returns, so if the lookup throws, neither field changes.
		/// </summary>
		private void Init ()
		{
			IConnectionPoint connectionPoint = null;
			Guid eventsGuid = new Guid ("34B639EA-9A89-4517-8DC8-54F406CF91CF");
			m_ConnectionPointContainer.FindConnectionPoint (ref eventsGuid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new ArrayList ();
		}

		public event _IFileItemEvents_OnStateChangingEventHandler OnStateChanging
		{
			add
			{
				// The lock makes the Init check, the Advise call and the list append a single step
				// with respect to other adds, removes and Dispose on this provider.
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IFileItemEvents_SinkHelper sink = new _IFileItemEvents_SinkHelper ();
					int cookie = 0;
					// Advise runs before the delegate is stored, so an event arriving in between
					// reaches the sink and is dropped by its null check. If Advise throws, the
					// sink never enters the list.
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnStateChangingDelegate = value;
					// One sink per handler: adding the same delegate twice gives two sinks with
					// two cookies, and the handler then runs twice for each event.
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					// Null here means nothing has been added since creation or since the last
					// teardown, so there is nothing to unadvise.
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					// Linear search from the front of the list. Only the first sink whose matching
					// delegate equals value is removed, so a handler added twice needs two
					// removes; a value that matches no sink leaves everything unchanged.
					for (int i = 0; i < count; i++)
					{
						_IFileItemEvents_SinkHelper sink = (_IFileItemEvents_SinkHelper)m_aEventSinkHelpers[i];
						// Delegate Equals compares target and method, so a separately created but
						// equal delegate also matches. The null check skips sinks created for the
						// other events, whose field for this event is empty.
						if (sink.m_OnStateChangingDelegate != null && sink.m_OnStateChangingDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							// Uses the cookie saved at add time so the source stops calling only
							// this sink.
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							// count was read before RemoveAt, so count <= 1 means the list has
							// just become empty. With one sink, count is 1: the sink is removed,
							// the connection point is released, both fields become null and the
							// next add runs Init again. With three sinks, count is 3 and the
							// connection point is kept.
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Breaking right after RemoveAt also stops the loop from indexing past
							// the shortened list, since count is not updated.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same add/remove scheme as OnStateChanging, but the handler goes in the sink's
		/// state-changed field. All events share one list and one connection point.
		/// </summary>
		public event _IFileItemEvents_OnStateChangedEventHandler OnStateChanged
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IFileItemEvents_SinkHelper sink = new _IFileItemEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnStateChangedDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IFileItemEvents_SinkHelper sink = (_IFileItemEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnStateChangedDelegate != null && sink.m_OnStateChangedDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same scheme again, storing the handler in m_OnMessageDelegate; removes match only sinks
		/// whose message field is set.
		/// </summary>
		public event _IFileItemEvents_OnMessageEventHandler OnMessage
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IFileItemEvents_SinkHelper sink = new _IFileItemEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnMessageDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IFileItemEvents_SinkHelper sink = (_IFileItemEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnMessageDelegate != null && sink.m_OnMessageDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same scheme again; error-message handlers get their own sinks, separate from the
		/// OnMessage ones, even if the same method is attached to both.
		/// </summary>
		public event _IFileItemEvents_OnErrorMessageEventHandler OnErrorMessage
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IFileItemEvents_SinkHelper sink = new _IFileItemEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnErrorMessageDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IFileItemEvents_SinkHelper sink = (_IFileItemEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnErrorMessageDelegate != null && sink.m_OnErrorMessageDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Last of the five events, following the same pattern; a remove here can tear down the
		/// shared connection point if this sink was the only one left.
		/// </summary>
		public event _IFileItemEvents_OnFileTransferEventHandler OnFileTransfer
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IFileItemEvents_SinkHelper sink = new _IFileItemEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnFileTransferDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IFileItemEvents_SinkHelper sink = (_IFileItemEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnFileTransferDelegate != null && sink.m_OnFileTransferDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only casts and stores the container; no connection point is looked up until the first
		/// handler is added. An object that does not implement IConnectionPointContainer makes the
		/// cast throw InvalidCastException.
		/// </summary>
		public _IFileItemEvents_EventProvider (object container)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every sink still listed and releases the connection point, as the last
		/// remove would.
		/// </summary>
		public void Dispose ()
		{
			lock (this)
			{
				// A provider that was never used, or is already torn down, skips straight to
				// SuppressFinalize. The container is still held, so an add after Dispose runs Init
				// again.
				if (m_ConnectionPoint != null)
				{
					try
					{
						// Unadvises each remaining sink with its own cookie, whichever of the five
						// events it was created for.
						foreach (_IFileItemEvents_SinkHelper sink in m_aEventSinkHelpers)
						{
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
						}
					}
					finally
					{
						// Placed in finally so the connection point is released and both fields
						// are cleared even if an Unadvise call throws.
						Marshal.ReleaseComObject (m_ConnectionPoint);
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
				}
			}
			// Runs whether or not anything was released; a second Dispose finds m_ConnectionPoint
			// null and only repeats this call.
			GC.SuppressFinalize (this);
		}
	}

	internal sealed partial class _IUploadControlEvents_EventProvider : _IUploadControlEvents_Event, IDisposable
	{
		/// <summary>
		/// Same role as in the file-item provider, for the upload control's source object.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		private ArrayList m_aEventSinkHelpers;

		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Same lazy lookup as the file-item provider's Init, using this interface's GUID; the list
		/// holds _IUploadControlEvents_SinkHelper objects.
		/// </summary>
		private void Init ()
		{
			IConnectionPoint connectionPoint = null;
			Guid eventsGuid = new Guid ("72826EAD-3909-406B-89F1-375DCED548DE");
			m_ConnectionPointContainer.FindConnectionPoint (ref eventsGuid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new ArrayList ();
		}

		/// <summary>
		/// Each of the nine events below creates a fresh sink, sets only its own delegate field on
		/// it and advises it separately; they all share one list and one connection point.
		/// </summary>
		public event _IUploadControlEvents_OnStateChangingEventHandler OnStateChanging
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnStateChangingDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						// The null check skips sinks made for the other eight events, because
						// their field for this event is empty.
						if (sink.m_OnStateChangingDelegate != null && sink.m_OnStateChangingDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							// Example: after one OnStop and one OnError handler are added, the
							// first remove sees count 2 and keeps the connection point; the second
							// remove sees count 1 and releases it.
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as OnStateChanging, using the state-changed field.
		/// </summary>
		public event _IUploadControlEvents_OnStateChangedEventHandler OnStateChanged
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnStateChangedDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnStateChangedDelegate != null && sink.m_OnStateChangedDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the message field.
		/// </summary>
		public event _IUploadControlEvents_OnMessageEventHandler OnMessage
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnMessageDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnMessageDelegate != null && sink.m_OnMessageDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the error-message field.
		/// </summary>
		public event _IUploadControlEvents_OnErrorMessageEventHandler OnErrorMessage
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnErrorMessageDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnErrorMessageDelegate != null && sink.m_OnErrorMessageDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the upload field; removing one upload handler leaves the sinks for
		/// other events advised.
		/// </summary>
		public event _IUploadControlEvents_OnUploadEventHandler OnUpload
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnUploadDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnUploadDelegate != null && sink.m_OnUploadDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the stop field.
		/// </summary>
		public event _IUploadControlEvents_OnStopEventHandler OnStop
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnStopDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnStopDelegate != null && sink.m_OnStopDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the pause field.
		/// </summary>
		public event _IUploadControlEvents_OnPauseEventHandler OnPause
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnPauseDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnPauseDelegate != null && sink.m_OnPauseDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the error field, which is separate from the error-message field
		/// above.
		/// </summary>
		public event _IUploadControlEvents_OnErrorEventHandler OnError
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnErrorDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnErrorDelegate != null && sink.m_OnErrorDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, using the transfer-file field.
		/// </summary>
		public event _IUploadControlEvents_OnTransFileEventHandler OnTransFile
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnTransFileDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnTransFileDelegate != null && sink.m_OnTransFileDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Last event of this provider; like the others, its remove releases the connection point
		/// only when its sink was the only one left in the shared list.
		/// </summary>
		public event _IUploadControlEvents_OnCollectionChangedEventHandler OnCollectionChanged
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init ();
					}
					_IUploadControlEvents_SinkHelper sink = new _IUploadControlEvents_SinkHelper ();
					int cookie = 0;
					m_ConnectionPoint.Advise (sink, out cookie);
					sink.m_dwCookie = cookie;
					sink.m_OnCollectionChangedDelegate = value;
					m_aEventSinkHelpers.Add (sink);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IUploadControlEvents_SinkHelper sink = (_IUploadControlEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sink.m_OnCollectionChangedDelegate != null && sink.m_OnCollectionChangedDelegate.Equals (value))
						{
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
							if (count <= 1)
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Like the file-item provider's constructor, it only casts and stores the container and
		/// defers the lookup to the first add.
		/// </summary>
		public _IUploadControlEvents_EventProvider (object container)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every sink still listed and releases the connection point, as the last
		/// remove would.
		/// </summary>
		public void Dispose ()
		{
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					try
					{
						// Handlers from all nine events are unadvised here, each by the cookie its
						// own sink received.
						foreach (_IUploadControlEvents_SinkHelper sink in m_aEventSinkHelpers)
						{
							m_ConnectionPoint.Unadvise (sink.m_dwCookie);
						}
					}
					finally
					{
						// Runs even if an Unadvise throws, leaving the provider in the same
						// cleared state as after the last remove.
						Marshal.ReleaseComObject (m_ConnectionPoint);
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
				}
			}
			// Called on every Dispose, including one on a provider that never had a handler added.
			GC.SuppressFinalize (this);
		}
	}
}
