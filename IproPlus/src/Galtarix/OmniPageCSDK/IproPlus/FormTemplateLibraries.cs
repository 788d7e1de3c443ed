#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>A collection of FormTemplateLibrary objects.</summary>
	public class FormTemplateLibraries : IproPlusClass, IDisposable
	{
		/// <summary>
		/// COM event sink for this collection. The engine calls the Fire methods, which forward
		/// each event to the managed handlers stored on the parent.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IFormTemplateLibrariesEventsClass : CEventClass, IFormTemplateLibrariesEvents
		{
			public FormTemplateLibraries pParent;

			[SecuritySafeCritical]
			public IFormTemplateLibrariesEventsClass(FormTemplateLibraries pparent)
			{
				pParent = pparent;
			}

			[SecuritySafeCritical]
			public virtual void FireLibraryAdded(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID)
			{
				if (pParent.pLibraryAddedHandler != null)
				{
					// A snapshot of the invocation list is taken, so handlers added or removed
					// while the event is being raised do not change this dispatch.
					Delegate[] invocationList = pParent.pLibraryAddedHandler?.GetInvocationList() ?? new Delegate[0];
					int i = 0;
					while (true)
					{
						if (i >= invocationList.Length)
						{
							break;
						}
						Delegate handler = invocationList[i];
						if (!(handler == null))
						{
							// Each handler runs in its own try block, so an exception in one
							// handler is swallowed and the remaining handlers still run. Nothing
							// is passed back to the engine.
							try
							{
								((LibraryAddedHandler)handler)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef(FormTemplateLibrary) as IFormTemplateLibrary), UniqueID);
							}
							catch (Exception)
							{
							}
						}
						i++;
					}
				}
				// This balances the reference taken on the incoming interface. It runs even when
				// no handler is attached, and after every handler has returned.
				CEventClass.Release(FormTemplateLibrary);
			}

			[SecuritySafeCritical]
			public virtual void FireLibraryRemoved(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID)
			{
				if (pParent.pLibraryRemovedHandler != null)
				{
					Delegate[] invocationList = pParent.pLibraryRemovedHandler?.GetInvocationList() ?? new Delegate[0];
					int i = 0;
					while (true)
					{
						if (i >= invocationList.Length)
						{
							break;
						}
						Delegate handler = invocationList[i];
						if (!(handler == null))
						{
							// Every handler gets its own wrapper, made from a fresh AddRef of the
							// same interface.
							try
							{
								((LibraryRemovedHandler)handler)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef(FormTemplateLibrary) as IFormTemplateLibrary), UniqueID);
							}
							catch (Exception)
							{
							}
						}
						i++;
					}
				}
				// This runs even when no handler is attached, so the incoming reference is always
				// released once.
				CEventClass.Release(FormTemplateLibrary);
			}

			[SecuritySafeCritical]
			public virtual void FireLibraryNameChanged(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID, string Name)
			{
				if (pParent.pLibraryNameChangedHandler != null)
				{
					Delegate[] invocationList = pParent.pLibraryNameChangedHandler?.GetInvocationList() ?? new Delegate[0];
					int i = 0;
					while (true)
					{
						if (i >= invocationList.Length)
						{
							break;
						}
						Delegate handler = invocationList[i];
						if (!(handler == null))
						{
							// Name is passed through as received. The library has already been
							// renamed when this event fires.
							try
							{
								((LibraryNameChangedHandler)handler)(FormTemplateLibraryConverter.InterfaceToClass(CEventClass.AddRef(FormTemplateLibrary) as IFormTemplateLibrary), UniqueID, Name);
							}
							catch (Exception)
							{
							}
						}
						i++;
					}
				}
				CEventClass.Release(FormTemplateLibrary);
			}
		}

		/// <summary>The LibraryAdded event is generated when a new form template library is added.</summary>
		/// <param name="FormTemplateLibrary">The form template library that was added.</param>
		/// <param name="UniqueID">The unique ID of the form template library that was added.</param>
		/// <remarks>This event is generated as a result of calling the Add method.</remarks>
		/// <seealso cref="M:Galtarix.OmniPageCSDK.IproPlus.FormTemplateLibraries.Add(System.String,Galtarix.OmniPageCSDK.IproPlus.FormTemplateLibrary@)" />
		public delegate void LibraryAddedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);

		/// <summary>The LibraryNameChanged event is generated when the name of a form template library is changed.</summary>
		/// <param name="FormTemplateLibrary">The library whose name has been changed.</param>
		/// <param name="Name">The changed name. This is the same as the current name of the library - its name is changed before the event is generated.</param>
		/// <param name="UniqueID">The unique ID of the form template library whose name has been changed.</param>
		/// <remarks>This event is generated as a result of programmatically changing the form template library name.</remarks>
		/// <seealso cref="P:Galtarix.OmniPageCSDK.IproPlus.FormTemplateLibrary.Name" />
		public delegate void LibraryNameChangedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID, string Name);

		/// <summary>The LibraryRemoved event is generated when an existing form template library is removed.</summary>
		/// <param name="FormTemplateLibrary">The removed form template library.</param>
		/// <param name="UniqueID">The unique ID of the form template library that was removed.</param>
		/// <remarks>This event is generated as a result of calling the Remove or RemoveAll method.</remarks>
		/// <seealso cref="M:Galtarix.OmniPageCSDK.IproPlus.FormTemplateLibraries.RemoveAll" />
		/// <seealso cref="M:Galtarix.OmniPageCSDK.IproPlus.FormTemplateLibraries.Remove(System.Object)" />
		public delegate void LibraryRemovedHandler(FormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);

		/// <summary>
		/// This is the connection-point cookie. Zero means the sink is not advised. All three
		/// events share this one cookie because they come through the same event interface.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIFormTemplateLibrariesEvents;

		/// <summary>
		/// This counts the subscriptions across all three events. The sink is only unadvised when
		/// the last one goes away.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIFormTemplateLibrariesEventsRefCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IFormTemplateLibrariesEventsClass pIFormTemplateLibrariesEventsClass;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IFormTemplateLibraries pInterface;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LibraryAddedHandler pLibraryAddedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LibraryRemovedHandler pLibraryRemovedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal LibraryNameChangedHandler pLibraryNameChangedHandler;

		/// <summary>
		/// <para>Returns the number of form template libraries in the collection.</para>
		/// </summary>
		/// <returns>Returns the number of form template libraries in the collection.</returns>
		public int Count
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Count;
			}
		}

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

		public event LibraryAddedHandler OnLibraryAdded
		{
			[SecuritySafeCritical]
			add
			{
				pLibraryAddedHandler = (LibraryAddedHandler)Delegate.Combine(pLibraryAddedHandler, value);
				// Every add calls Advise, even for a null value, and raises the reference count;
				// only the removal of an added handler lowers it again, and the sink stays
				// connected until the count drops back to one.
				Advise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount, pIFormTemplateLibrariesEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				// Unadvise runs only when the value was subscribed, so extra removes leave the
				// count alone.
				if (pLibraryAddedHandler != (pLibraryAddedHandler = (LibraryAddedHandler)Delegate.Remove(pLibraryAddedHandler, value)))
					Unadvise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount);
			}
		}

		public event LibraryRemovedHandler OnLibraryRemoved
		{
			[SecuritySafeCritical]
			add
			{
				pLibraryRemovedHandler = (LibraryRemovedHandler)Delegate.Combine(pLibraryRemovedHandler, value);
				Advise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount, pIFormTemplateLibrariesEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pLibraryRemovedHandler != (pLibraryRemovedHandler = (LibraryRemovedHandler)Delegate.Remove(pLibraryRemovedHandler, value)))
					Unadvise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount);
			}
		}

		public event LibraryNameChangedHandler OnLibraryNameChanged
		{
			[SecuritySafeCritical]
			add
			{
				pLibraryNameChangedHandler = (LibraryNameChangedHandler)Delegate.Combine(pLibraryNameChangedHandler, value);
				Advise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount, pIFormTemplateLibrariesEventsClass);
			}
			[SecuritySafeCritical]
			remove
			{
				if (pLibraryNameChangedHandler != (pLibraryNameChangedHandler = (LibraryNameChangedHandler)Delegate.Remove(pLibraryNameChangedHandler, value)))
					Unadvise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount);
			}
		}

		[SecuritySafeCritical]
		internal FormTemplateLibraries(object p)
		{
			// strStack is only written out by the finalizer path, and only when it is non-null.
			strStack = null;
			pInterface = (IFormTemplateLibraries)p;
			CDebugObjects.Debug(this);
			iCookieIFormTemplateLibrariesEvents = 0;
			iCookieIFormTemplateLibrariesEventsRefCount = 0;
			pLibraryAddedHandler = null;
			pLibraryRemovedHandler = null;
			pLibraryNameChangedHandler = null;
			// The sink is created once per wrapper and reused for every Advise. It holds a
			// reference back to this object.
			pIFormTemplateLibrariesEventsClass = new IFormTemplateLibrariesEventsClass(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			// Release failures are swallowed so that Dispose never throws. The interface field is
			// cleared in every case, so a second Dispose does nothing.
			try
			{
				IFormTemplateLibraries pInterface = this.pInterface;
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			// On the finalizer path the recorded stack is written to the debug output before the
			// interface is released.
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IFormTemplateLibraries pInterface = this.pInterface;
				if (pInterface != null)
				{
					Marshal.ReleaseComObject(pInterface);
				}
			}
			catch (Exception)
			{
			}
			this.pInterface = null;
		}

		/// <summary>
		/// <para>Enumerates the individual form template libraries.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the enumerator for the form template libraries.</para>
		/// </returns>
		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			return new FormTemplateLibraryEnumerator(pInterface.GetEnumerator());
		}

		/// <summary>
		/// <para>Returns an individual form template library.</para>
		/// </summary>
		/// <param name="Index">
		/// <para>The index of the library. The range is from 0 (zero) to the total number of libraries in the collection minus one.</para>
		/// </param>
		/// <param name="FormTemplateLibrary">
		/// <para>Returns the form template library at the specified index.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetItem(int Index, out FormTemplateLibrary FormTemplateLibrary)
		{
			// Index runs from 0 to Count minus one. After a Remove the indexes can shift, so use
			// ItemByUniqueID when you need a stable reference.
			FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(pInterface[Index]);
		}

		/// <summary>
		/// <para>Returns the Engine object.</para>
		/// </summary>
		/// <param name="Engine">
		/// <para>Returns the Engine object.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		/// <summary>
		/// <para>Adds a new form template library.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>The name of the new library to be added.</para>
		/// </param>
		/// <param name="FormTemplateLibrary">
		/// <para>Returns the added form template library.</para>
		/// </param>
		[SecuritySafeCritical]
		public void Add([In] string Name, out FormTemplateLibrary FormTemplateLibrary)
		{
			FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Add(Name));
		}

		/// <summary>
		/// <para>Removes (deletes) an existing form template library.</para>
		/// </summary>
		/// <param name="Item">
		/// <para>The library to be removed. This can be either the index of the library in the collection, or its name.</para>
		/// </param>
		[SecuritySafeCritical]
		public void Remove([In] object Item)
		{
			// The item can be an index or a name. It is converted to a variant-compatible object
			// before the call.
			pInterface.Remove(FormTemplateLibraryUnwrapper.ObjectToObject(Item));
		}

		/// <summary>
		/// <para>Removes all form template libraries.</para>
		/// </summary>
		[SecuritySafeCritical]
		public void RemoveAll()
		{
			pInterface.RemoveAll();
		}

		/// <summary>
		/// <para>Imports a form template library into a collection.</para>
		/// </summary>
		/// <param name="Library">
		/// <para>The library file name of the form library created by the OCFlayout program.</para>
		/// </param>
		/// <param name="SettingManager">
		/// <para>A valid SettingManager object. A value is required only if you are using a multi-client architecture.</para>
		/// </param>
		/// <param name="FormTemplateLibrary">
		/// <para>Returns a reference to the OCFlayout library that has been opened.</para>
		/// </param>
		[SecuritySafeCritical]
		public void Open([In] string Library, [In] [Optional] [DefaultParameterValue(null)] Document EmbeddingDocument, [In] [Optional] [DefaultParameterValue(null)] SettingManager SettingManager, [In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Editable, out FormTemplateLibrary FormTemplateLibrary)
		{
			// A null EmbeddingDocument or SettingManager is passed through the unwrappers as an
			// optional argument.
			FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Open(Library, DocumentUnwrapper.ClassToInterface(EmbeddingDocument), SettingManagerUnwrapper.ClassToInterface(SettingManager), Editable));
		}

		/// <summary>
		/// <para>Returns a specific form template library using its unique identifier.</para>
		/// </summary>
		/// <param name="ID">
		/// <para>
		/// The unique ID of the required library. You can get this value from the UniqueID property
		/// (FormTemplateLibrary.UniqueID) or the LibraryAdded event.
		/// </para>
		/// </param>
		/// <param name="FormTemplateLibrary">
		/// <para>Returns the form template library with the specified unique ID.</para>
		/// </param>
		/// <remarks>
		/// <para>
		/// The difference between this method and the index-based method (FormTemplateLibrary.GetItem(index))
		/// is that the index can change whereas the unique ID never changes as long as the library exists.
		/// To get the unique ID of a specific library, use the FormTemplateLibrary.UniqueID property or catch the LibraryAdded event when the library is first created.
		/// </para>
		/// </remarks>
		[SecuritySafeCritical]
		public void ItemByUniqueID([In] IntPtr ID, out FormTemplateLibrary FormTemplateLibrary)
		{
			FormTemplateLibrary = FormTemplateLibraryConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SecuritySafeCritical]
		internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// The wrapper locks on itself, so advise and unadvise calls from different threads
			// cannot race on the cookie and the reference count.
			Monitor.Enter(this);
			try
			{
				// The connection point is only advised on the first subscription. Later
				// subscriptions only increase the reference count.
				if (iCookie == 0)
				{
					Guid riid = type.GUID;
					((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out var ppCP);
					ppCP.Advise(pEvents, out iCookie);
					// The connection point is released straight away. The cookie alone is enough
					// for a later Unadvise.
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					// If Advise returned a zero cookie the count is left unchanged, so the next
					// subscription tries to advise again.
					if (iCookie != 0)
					{
						iRefCount++;
					}
				}
				else
				{
					iRefCount++;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[SecuritySafeCritical]
		internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// Unadvise only happens when the last subscriber leaves. For example, with a count
				// of 2 the first remove only lowers it to 1.
				if (iCookie != 0 && iRefCount == 1)
				{
					Guid riid = type.GUID;
					((IConnectionPointContainer)pInterface).FindConnectionPoint(ref riid, out var ppCP);
					ppCP.Unadvise(iCookie);
					if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
					// Resetting the cookie lets a later subscription advise again.
					iCookie = 0;
				}
				// The count is decremented on every call, including when the cookie is already
				// zero; the remove accessors call this only for a handler that was subscribed.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches release the COM interface. The finalizer branch also writes out
			// strStack when it is set.
			if (disposing)
			{
				// Unadvise disconnects at a count of one, whatever number of handlers is still
				// attached.
				iCookieIFormTemplateLibrariesEventsRefCount = 1;
				Unadvise(typeof(IFormTemplateLibrariesEvents), ref iCookieIFormTemplateLibrariesEvents, ref iCookieIFormTemplateLibrariesEventsRefCount);
				ReleaseInterface();
			}
			else
			{
				ReleaseInterfaceOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// The interface is already released here, so the finalizer path is skipped.
			GC.SuppressFinalize(this);
		}
	}
}
