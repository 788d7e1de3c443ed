/*
 * Wraps a COM IWFHandler workflow object in a managed class. Properties and methods forward to
 * pInterface, and interface results go through converter classes into managed wrappers. Handlers
 * for the seven events are kept in delegate fields. Adding any handler calls Advise, which
 * connects the nested IWFHandlerEventsClass sink to the object's IWFHandlerEvents connection point
 * once, and every later add increments one subscription count shared by all seven events. The
 * sink's Fire methods read the parent's delegate fields at dispatch time, call each handler with
 * wrapped arguments and then Release what they were given. Dispose forces a disconnect and
 * releases the COM object; Advise and Unadvise lock on the instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Members other than the events and Dispose dereference pInterface directly, so once Dispose
	/// has set it to null they throw NullReferenceException.
	/// </summary>
	public class WFHandler : IproPlusClass, IDisposable
	{
		/// <summary>
		/// Each delegate type below matches one Fire method of the sink: the wrapped handler comes
		/// first, followed by the COM arguments, either wrapped or passed through unchanged.
		/// </summary>
		public delegate void EnterInteractiveModeHandler(WFHandler Handler, int StepIndex);

		public delegate void LeaveInteractiveModeHandler(WFHandler Handler, int StepIndex);

		public delegate void NewWorkflowObjectHandler(WFHandler Handler, WFObject Object, int StepIndex);

		public delegate void WorkflowBeginHandler(WFHandler Handler);

		public delegate void WorkflowEndHandler(WFHandler Handler);

		public delegate void WorkflowInfoHandler(WFHandler Handler, WFSEVERITY Severity, WFInfoTag Info);

		public delegate void WorkflowStateChangedHandler(WFHandler Handler, WFEXEC_STATE State);

		/// <summary>
		/// The sink object handed to the connection point. It keeps a back-reference to the parent
		/// and reads the parent's delegate fields on each call, so handlers added after the
		/// connection is open are seen without advising again.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IWFHandlerEventsClass : CEventClass, IWFHandlerEvents
		{
			/// <summary>
			/// Set once by the constructor; every Fire method reads the handler fields through it.
			/// </summary>
			public WFHandler pParent;

			[SecuritySafeCritical]
			public IWFHandlerEventsClass(WFHandler pparent)
			{
				pParent = pparent;
			}

			/// <summary>
			/// The same pattern is used in all six Fire methods: snapshot the handler list, call
			/// each handler with a fresh wrapper inside its own try, then release the incoming COM
			/// arguments.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireWorkflowBegin(IWFHandler Handler)
			{
				if (pParent.pWorkflowBeginHandler != null)
				{
					// GetInvocationList copies the list, so a handler added or removed during
					// dispatch does not change this loop. The ?? covers the field becoming null
					// between the check above and this read.
					Delegate[] handlers = pParent.pWorkflowBeginHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						// Each handler gets its own wrapper, built from the result of AddRef on
						// the argument. An exception from one handler is swallowed, so the
						// remaining handlers still run and nothing propagates back to the COM
						// caller.
						try
						{
							((WorkflowBeginHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler));
						}
						catch (Exception)
						{
						}
					}
				}
				// This runs once per event, even when no handler is attached, and only after every
				// handler has returned or thrown.
				Release(Handler);
			}

			[SecuritySafeCritical]
			public virtual void FireWorkflowEnd(IWFHandler Handler)
			{
				if (pParent.pWorkflowEndHandler != null)
				{
					Delegate[] handlers = pParent.pWorkflowEndHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((WorkflowEndHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler));
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
			}

			/// <summary>
			/// Both Handler and Info are wrapped separately for each handler, and both are released
			/// once at the end.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireWorkflowInfo(IWFHandler Handler, WFSEVERITY Severity, IWFInfoTag Info)
			{
				if (pParent.pWorkflowInfoHandler != null)
				{
					Delegate[] handlers = pParent.pWorkflowInfoHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((WorkflowInfoHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler), Severity, WFInfoTagConverter.InterfaceToClass(AddRef(Info) as IWFInfoTag));
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
				Release(Info);
			}

			[SecuritySafeCritical]
			public virtual void FireEnterInteractiveMode(IWFHandler Handler, int StepIndex)
			{
				if (pParent.pEnterInteractiveModeHandler != null)
				{
					Delegate[] handlers = pParent.pEnterInteractiveModeHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((EnterInteractiveModeHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler), StepIndex);
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
			}

			[SecuritySafeCritical]
			public virtual void FireLeaveInteractiveMode(IWFHandler Handler, int StepIndex)
			{
				if (pParent.pLeaveInteractiveModeHandler != null)
				{
					Delegate[] handlers = pParent.pLeaveInteractiveModeHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((LeaveInteractiveModeHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler), StepIndex);
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
			}

			/// <summary>
			/// Object is wrapped like Handler, while StepIndex is passed through unchanged. Both
			/// interface arguments are released after the loop.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireNewWorkflowObject(IWFHandler Handler, IWFObject Object, int StepIndex)
			{
				if (pParent.pNewWorkflowObjectHandler != null)
				{
					Delegate[] handlers = pParent.pNewWorkflowObjectHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((NewWorkflowObjectHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler), WFObjectConverter.InterfaceToClass(AddRef(Object) as IWFObject), StepIndex);
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
				Release(Object);
			}

			/// <summary>
			/// State is an enum value and is passed to each handler as is; only Handler needs
			/// wrapping and release.
			/// </summary>
			[SecuritySafeCritical]
			public virtual void FireWorkflowStateChanged(IWFHandler Handler, WFEXEC_STATE State)
			{
				if (pParent.pWorkflowStateChangedHandler != null)
				{
					Delegate[] handlers = pParent.pWorkflowStateChangedHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; i++)
					{
						Delegate handler = handlers[i];
						if (handler == null)
						{
							continue;
						}
						try
						{
							((WorkflowStateChangedHandler)handler)(WFHandlerConverter.InterfaceToClass(AddRef(Handler) as IWFHandler), State);
						}
						catch (Exception)
						{
						}
					}
				}
				Release(Handler);
			}
		}

		/// <summary>
		/// A nonzero value means the sink is connected; zero means no connection is open. A single
		/// cookie serves all seven events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIWFHandlerEvents;

		/// <summary>
		/// The number of subscriptions across all seven events together, not per event. For
		/// example, adding OnWorkflowBegin and then OnWorkflowEnd leaves it at 2 with one
		/// connection, and the connection closes only when the second of the two is removed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIWFHandlerEventsRefCount;

		/// <summary>
		/// Created once in the constructor and reused for every Advise, so reconnecting after a
		/// full disconnect registers the same sink object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IWFHandlerEventsClass pIWFHandlerEventsClass;

		/// <summary>
		/// Null after ReleaseInterface or ReleaseInterfaceWithTrace has run.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IWFHandler pInterface;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowBeginHandler pWorkflowBeginHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowEndHandler pWorkflowEndHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowInfoHandler pWorkflowInfoHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal EnterInteractiveModeHandler pEnterInteractiveModeHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LeaveInteractiveModeHandler pLeaveInteractiveModeHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal NewWorkflowObjectHandler pNewWorkflowObjectHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowStateChangedHandler pWorkflowStateChangedHandler;

		/// <summary>
		/// Exposes the raw COM object through the base class; it returns null once the interface
		/// has been released.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object IproPlusInterface
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}

		/// <summary>
		/// The COM bool is marshalled as a single byte.
		/// </summary>
		public bool Running
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.Running;
			}
		}

		public int WFHOption
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.WFHOption;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.WFHOption = value;
			}
		}

		public IntPtr WindowHandle
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.WindowHandle;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.WindowHandle = value;
			}
		}

		/// <summary>
		/// Combine runs before Advise, so the handler is already in the field when the connection
		/// opens and can receive the very first event.
		/// </summary>
		public event WorkflowBeginHandler OnWorkflowBegin
		{
			[SecuritySafeCritical]
			add
			{
				pWorkflowBeginHandler = (WorkflowBeginHandler)Delegate.Combine(pWorkflowBeginHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// The handler is removed before Unadvise, so no dispatch reaches it even while the
				// connection is still open for other subscribers. A handler that was never added
				// leaves the count alone.
				if (pWorkflowBeginHandler != (pWorkflowBeginHandler = (WorkflowBeginHandler)Delegate.Remove(pWorkflowBeginHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event WorkflowEndHandler OnWorkflowEnd
		{
			[SecuritySafeCritical]
			add
			{
				pWorkflowEndHandler = (WorkflowEndHandler)Delegate.Combine(pWorkflowEndHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// The left operand reads the old field value before the assignment on the right
				// runs. Delegate.Remove returns the same instance when value is not in the list,
				// so the comparison then finds them equal and Unadvise is skipped.
				if (pWorkflowEndHandler != (pWorkflowEndHandler = (WorkflowEndHandler)Delegate.Remove(pWorkflowEndHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event WorkflowInfoHandler OnWorkflowInfo
		{
			[SecuritySafeCritical]
			add
			{
				pWorkflowInfoHandler = (WorkflowInfoHandler)Delegate.Combine(pWorkflowInfoHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pWorkflowInfoHandler != (pWorkflowInfoHandler = (WorkflowInfoHandler)Delegate.Remove(pWorkflowInfoHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event EnterInteractiveModeHandler OnEnterInteractiveMode
		{
			[SecuritySafeCritical]
			add
			{
				pEnterInteractiveModeHandler = (EnterInteractiveModeHandler)Delegate.Combine(pEnterInteractiveModeHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pEnterInteractiveModeHandler != (pEnterInteractiveModeHandler = (EnterInteractiveModeHandler)Delegate.Remove(pEnterInteractiveModeHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event LeaveInteractiveModeHandler OnLeaveInteractiveMode
		{
			[SecuritySafeCritical]
			add
			{
				pLeaveInteractiveModeHandler = (LeaveInteractiveModeHandler)Delegate.Combine(pLeaveInteractiveModeHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pLeaveInteractiveModeHandler != (pLeaveInteractiveModeHandler = (LeaveInteractiveModeHandler)Delegate.Remove(pLeaveInteractiveModeHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event NewWorkflowObjectHandler OnNewWorkflowObject
		{
			[SecuritySafeCritical]
			add
			{
				pNewWorkflowObjectHandler = (NewWorkflowObjectHandler)Delegate.Combine(pNewWorkflowObjectHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pNewWorkflowObjectHandler != (pNewWorkflowObjectHandler = (NewWorkflowObjectHandler)Delegate.Remove(pNewWorkflowObjectHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		public event WorkflowStateChangedHandler OnWorkflowStateChanged
		{
			[SecuritySafeCritical]
			add
			{
				pWorkflowStateChangedHandler = (WorkflowStateChangedHandler)Delegate.Combine(pWorkflowStateChangedHandler, value);
				Advise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount, pIWFHandlerEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pWorkflowStateChangedHandler != (pWorkflowStateChangedHandler = (WorkflowStateChangedHandler)Delegate.Remove(pWorkflowStateChangedHandler, value)))
					Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
			}
		}

		/// <summary>
		/// p must implement IWFHandler, or the cast throws InvalidCastException. No connection is
		/// made here; advising waits for the first event subscription.
		/// </summary>
		[SecuritySafeCritical]
		internal WFHandler(object p)
		{
			// With strStack null, ReleaseInterfaceWithTrace writes nothing unless it is set later.
			strStack = null;
			pInterface = (IWFHandler)p;
			CDebugObjects.Debug(this);
			iCookieIWFHandlerEvents = 0;
			iCookieIWFHandlerEventsRefCount = 0;
			pWorkflowBeginHandler = null;
			pWorkflowEndHandler = null;
			pWorkflowInfoHandler = null;
			pEnterInteractiveModeHandler = null;
			pLeaveInteractiveModeHandler = null;
			pNewWorkflowObjectHandler = null;
			pWorkflowStateChangedHandler = null;
			pIWFHandlerEventsClass = new IWFHandlerEventsClass(this);
		}

		/// <summary>
		/// Any exception from ReleaseComObject is swallowed, and the field is cleared regardless,
		/// so a second call finds null and does nothing.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IWFHandler iWFHandler = pInterface;
				if (iWFHandler != null)
				{
					Marshal.ReleaseComObject(iWFHandler);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Used on the non-disposing path. It writes the stored stack text to debug output, then
		/// releases the interface the same way ReleaseInterface does, without touching the event
		/// connection.
		/// </summary>
		[SecuritySafeCritical]
		private void ReleaseInterfaceWithTrace()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IWFHandler iWFHandler = pInterface;
				if (iWFHandler != null)
				{
					Marshal.ReleaseComObject(iWFHandler);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		/// <summary>
		/// Methods that yield interfaces return them through out parameters, converted to managed
		/// wrappers by the matching converter class.
		/// </summary>
		[SecuritySafeCritical]
		public void GetWFDescInfo(out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoConverter.InterfaceToClass(pInterface.WFDescInfo);
		}

		[SecuritySafeCritical]
		public void GetWFProcInfo(out WFProcInfo WFProcInfo)
		{
			WFProcInfo = WFProcInfoConverter.InterfaceToClass(pInterface.WFProcInfo);
		}

		/// <summary>
		/// ForceUse is marshalled as a one-byte bool; Name and Value are passed through unchanged.
		/// </summary>
		[SecuritySafeCritical]
		public void SetTempParam([In] string Name, [In] object Value, [In][MarshalAs(UnmanagedType.U1)] bool ForceUse)
		{
			pInterface.SetTempParam(Name, Value, ForceUse);
		}

		[SecuritySafeCritical]
		public object GetTempParam([In] string Name)
		{
			return pInterface.GetTempParam(Name);
		}

		[SecuritySafeCritical]
		public void ClearTempParams()
		{
			pInterface.ClearTempParams();
		}

		[SecuritySafeCritical]
		public void SetWFParam([In] string Name, [In] object Value)
		{
			pInterface.SetWFParam(Name, Value);
		}

		[SecuritySafeCritical]
		public object GetWFParam([In] string Name)
		{
			return pInterface.GetWFParam(Name);
		}

		[SecuritySafeCritical]
		public void CreateWF([In] int WFType, [In] string InLinkTypeIID, [In] string OutLinkTypeIID)
		{
			pInterface.CreateWF(WFType, InLinkTypeIID, OutLinkTypeIID);
		}

		/// <summary>
		/// The COM result of FinalizeWF is converted and returned as a WFDescInfo through the out
		/// parameter.
		/// </summary>
		[SecuritySafeCritical]
		public void FinalizeWF([In][MarshalAs(UnmanagedType.U1)] bool ApplyTempParams, out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoConverter.InterfaceToClass(pInterface.FinalizeWF(ApplyTempParams));
		}

		[SecuritySafeCritical]
		public void LoadWF([In] string FileName, out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoConverter.InterfaceToClass(pInterface.LoadWF(FileName));
		}

		[SecuritySafeCritical]
		public void SaveWF([In] string FileName)
		{
			pInterface.SaveWF(FileName);
		}

		/// <summary>
		/// SyncMode and procMode go straight to COM, and the returned process info is wrapped
		/// before it comes back through the out parameter.
		/// </summary>
		[SecuritySafeCritical]
		public void StartWorkflow([In][MarshalAs(UnmanagedType.U1)] bool SyncMode, [In] WFPROCMODE procMode, out WFProcInfo WFProcInfo)
		{
			WFProcInfo = WFProcInfoConverter.InterfaceToClass(pInterface.StartWorkflow(SyncMode, procMode));
		}

		[SecuritySafeCritical]
		public void StopWorkflow()
		{
			pInterface.StopWorkflow();
		}

		[SecuritySafeCritical]
		public void PauseWorkflow([In][MarshalAs(UnmanagedType.U1)] bool SyncMode)
		{
			pInterface.PauseWorkflow(SyncMode);
		}

		[SecuritySafeCritical]
		public void UIStepIntervention([In] int StepIndex, [In] UISTEP_IVMODE Mode)
		{
			pInterface.UIStepIntervention(StepIndex, Mode);
		}

		[SecuritySafeCritical]
		public void AddPagesByState([In] int PageStateFlagSet, [In] int PageStateFlagNotSet)
		{
			pInterface.AddPagesByState(PageStateFlagSet, PageStateFlagNotSet);
		}

		[SecuritySafeCritical]
		public void AddPageByIndex([In] int PageIndex)
		{
			pInterface.AddPageByIndex(PageIndex);
		}

		/// <summary>
		/// InputObj goes through ImageFileUnwrapper first and then PageUnwrapper before reaching
		/// COM. ImgPageList is optional and is passed through unchanged.
		/// </summary>
		[SecuritySafeCritical]
		public void AddWFInput([In] object InputObj, [In][Optional] object ImgPageList)
		{
			pInterface.AddWFInput(PageUnwrapper.ObjectToObject(ImageFileUnwrapper.ObjectToObject(InputObj)), ImgPageList);
		}

		[SecuritySafeCritical]
		public void AddWFOutput([In] string FileName, [In] string ConverterName)
		{
			pInterface.AddWFOutput(FileName, ConverterName);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool QueryStepSupport([In] string clsid, [In] string IID)
		{
			return pInterface.QueryStepSupport(clsid, IID);
		}

		[SecuritySafeCritical]
		public void RemoveAllWFObjects()
		{
			pInterface.RemoveAllWFObjects();
		}

		[SecuritySafeCritical]
		public void GetWFProgress(out WFProgress WFProgress)
		{
			WFProgress = WFProgressConverter.InterfaceToClass(pInterface.WFProgress);
		}

		[SecuritySafeCritical]
		public void CreateNewWF(out WFDescInfo WFDescInfo)
		{
			WFDescInfo = WFDescInfoConverter.InterfaceToClass(pInterface.CreateNewWF());
		}

		/// <summary>
		/// Trace: with the cookie already nonzero, only the count goes up and COM is not touched.
		/// With the cookie at zero, the connection point for the GUID of type is looked up, pEvents
		/// is advised, and the count becomes 1. Any exception propagates, with the lock released by
		/// finally.
		/// </summary>
		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			Monitor.Enter(this);
			try
			{
				if (iCookie != 0)
				{
					iRefCount++;
					return;
				}
				IConnectionPoint ppCP = null;
				Guid riid = type.GUID;
				((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out ppCP);
				ppCP.Advise(pEvents, out iCookie);
				// The connection point is released straight away; Unadvise looks it up again by
				// GUID when it needs it.
				if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
				// If Advise hands back a zero cookie, the count stays as it was, so the next add
				// tries to connect again.
				if (iCookie != 0)
				{
					iRefCount++;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		[SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// The connection is torn down only when the last subscription leaves, with count
				// 1, and the cookie is cleared so a later add advises afresh. The remove accessors
				// call this only for a handler that was added, so the count follows them.
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint ppCP = null;
					Guid riid = type.GUID;
					((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out ppCP);
					ppCP.Unadvise(iCookie);
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					iCookie = 0;
				}
				// The decrement runs on every call, whether or not a connection was open. For
				// example, a count of 2 becomes 1 with the connection kept, and 1 disconnects and
				// becomes 0.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The disposing branch disconnects the sink and then releases the interface; the delegate
		/// fields are left as they are. The other branch only releases the interface, with the
		/// trace.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Unadvise disconnects at a count of one, whatever number of handlers is still
				// attached.
				iCookieIWFHandlerEventsRefCount = 1;
				// After this call the cookie and the count are both 0. On a second Dispose the
				// cookie is already 0, so nothing is unadvised, and ReleaseInterface finds
				// pInterface null.
				Unadvise(typeof(IWFHandlerEvents), ref iCookieIWFHandlerEvents, ref iCookieIWFHandlerEventsRefCount);
				ReleaseInterface();
				return;
			}
			ReleaseInterfaceWithTrace();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// GC.SuppressFinalize keeps any finalizer from running afterwards for this object, so
			// the non-disposing path does not run again once Dispose has completed.
			GC.SuppressFinalize(this);
		}
	}
}
