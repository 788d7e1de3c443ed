/*
 * Wraps the COM converter collection: it looks up, clones and removes converters, loads and saves
 * their settings, and raises managed events when the COM object reports a converter added or
 * removed. Both events share one connection point subscription, kept in iCookieIConvertersEvents
 * and counted by iCookieIConvertersEventsRefCount. The first handler added connects the nested
 * IConvertersEventsClass sink, and the connection drops when a remove finds the count at one. The
 * sink calls back into this object's handler fields to fire the events, and Dispose disconnects it
 * before releasing the COM reference.
 */
namespace Galtarix.OmniPageCSDK.IproPlus {

using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Runtime.Versioning;
using System.Security;

public class Converters : IproPlusClass, System.IDisposable
{
	/// <summary>
	/// Connection cookie returned by IConnectionPoint.Advise; zero means the sink is not connected.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieIConvertersEvents;
	/// <summary>
	/// Number of handlers counted against the connection, summed over both events; one
	/// OnConverterAdded and two OnConverterRemoved handlers give 3.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieIConvertersEventsRefCount;
	/// <summary>
	/// Sink handed to the COM connection point; created once in the constructor and reused by every
	/// Advise call.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal IConvertersEventsClass pIConvertersEventsClass;
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IConverters pInterface;
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ConverterAddedHandler pConverterAddedHandler;
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ConverterRemovedHandler pConverterRemovedHandler;

	public delegate void ConverterAddedHandler(string ConverterName);
	public delegate void ConverterRemovedHandler(string ConverterName);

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

	[SecuritySafeCritical]
	internal Converters(Object p)
	{
		strStack = null;
		pInterface = (IConverters)p;
		CDebugObjects.Debug(this);
		iCookieIConvertersEvents = 0;
		iCookieIConvertersEventsRefCount = 0;
		pConverterAddedHandler = null;
		pConverterRemovedHandler = null;

		// The sink keeps a back reference to this object so its fire methods can reach the handler
		// fields.
		this.pIConvertersEventsClass = new IConvertersEventsClass(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			IConverters pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReleaseInterfaceWithTrace()
	{
		
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IConverters pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}

	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		return new ConverterEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(Object Index, out Converter Converter)
	{
		// Index is forwarded to the COM indexer unchanged, and the returned COM converter is
		// wrapped as a Converter.
		Converter = ConverterWrapper.InterfaceToClass(pInterface[Index]);
	}
	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Count;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[SecuritySafeCritical]
	public void SetDefaults()
	{
		pInterface.SetDefaults();
	}

	[SecuritySafeCritical]
	public void LoadSettings([In] string FileName)
	{
		pInterface.LoadSettings(FileName);
	}

	[SecuritySafeCritical]
	public void SaveSettings([In] string FileName)
	{
		pInterface.SaveSettings(FileName);
	}

	[SecuritySafeCritical]
	public void RemoveClonedConverter([In] Object Item)
	{
		// Item passes through ConverterUnwrapper.ObjectToObject before it reaches the COM call.
		pInterface.RemoveClonedConverter(ConverterUnwrapper.ObjectToObject(Item));
	}

	[SecuritySafeCritical]
	public void CloneConverter([In] Converter Source, [In] string Name, out Converter Result)
	{
		// Source is unwrapped to its COM interface and cloned under Name, and the result is
		// wrapped as a Converter.
		Result = ConverterWrapper.InterfaceToClass(pInterface.CloneConverter(ConverterUnwrapper.ClassToInterface(Source), Name));
	}
	
	public event ConverterAddedHandler OnConverterAdded
	{
		[SecuritySafeCritical]
		add
		{
			pConverterAddedHandler = (ConverterAddedHandler) Delegate.Combine(pConverterAddedHandler, value);
			// Advise runs on every add, even when the connection already exists, because each add
			// raises the shared count by one.
			Advise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount, pIConvertersEventsClass);
		}
		[SecuritySafeCritical]
		remove
		{
			// A remove lowers the count only when value was added, so removes that do not match
			// adds cannot drop the connection early.
			if (pConverterAddedHandler != (pConverterAddedHandler = (ConverterAddedHandler) Delegate.Remove(pConverterAddedHandler, value)))
				Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
		}
	}

	public event ConverterRemovedHandler OnConverterRemoved
	{
		[SecuritySafeCritical]
		add
		{
			pConverterRemovedHandler = (ConverterRemovedHandler) Delegate.Combine(pConverterRemovedHandler, value);
			Advise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount, pIConvertersEventsClass);
		}
		[SecuritySafeCritical]
		remove
		{
			if (pConverterRemovedHandler != (pConverterRemovedHandler = (ConverterRemovedHandler) Delegate.Remove(pConverterRemovedHandler, value)))
				Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
		}
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	[SecuritySafeCritical]
	internal void Advise(Type type, ref int iCookie, ref int iRefCount, Object pEvents)
	{
		Monitor.Enter(this);
		try
		{
			if (iCookie == 0)
			{
				IConnectionPoint connectionPoint = null;
				IConnectionPointContainer container = (IConnectionPointContainer) pInterface;
				Guid riid = type.GUID;
				container.FindConnectionPoint(ref riid, out connectionPoint);
				connectionPoint.Advise(pEvents, out iCookie);
				if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
				if (iCookie != 0)
				{
					iRefCount += 1;
				}
			}
			else
			{
				iRefCount += 1;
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
			if (iCookie != 0 && iRefCount == 1)
			{
				IConnectionPoint connectionPoint = null;
				IConnectionPointContainer container = (IConnectionPointContainer) pInterface;
				Guid riid = type.GUID;
				container.FindConnectionPoint(ref riid, out connectionPoint);
				connectionPoint.Unadvise(iCookie);
				if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
				iCookie = 0;
			}
			// Decrements even when nothing is connected; the remove accessors call this only for
			// a handler that was added.
			iRefCount += -1;
		}
		finally
		{
			Monitor.Exit(this);
		}
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Unadvise disconnects at a count of one, whatever number of handlers is still
			// attached.
			iCookieIConvertersEventsRefCount = 1;
			Unadvise(typeof(IConvertersEvents), ref iCookieIConvertersEvents, ref iCookieIConvertersEventsRefCount);
			ReleaseInterface();
		}
		else
		{
			ReleaseInterfaceWithTrace();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class IConvertersEventsClass : CEventClass, IConvertersEvents
	{
		public Converters pParent;
		
		[SecuritySafeCritical]
		public IConvertersEventsClass(Converters pparent)
		{
			pParent = pparent;
		}
	
		[SecuritySafeCritical]
		public virtual void FireConverterAdded(String ConverterName)
		{
			// The invocation list is taken once and each handler runs in its own try, so a handler
			// that throws neither stops the rest nor passes the exception back to the COM caller.
			if (pParent.pConverterAddedHandler != null)
			{
				foreach (Delegate handler in pParent.pConverterAddedHandler?.GetInvocationList() ?? new Delegate[0])
				{
					if (handler != null)
					{
						try
						{
							((ConverterAddedHandler)handler).Invoke(ConverterName);
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	
		[SecuritySafeCritical]
		public virtual void FireConverterRemoved(String ConverterName)
		{
			// Same pattern as FireConverterAdded, applied to the removed-handler list.
			if (pParent.pConverterRemovedHandler != null)
			{
				foreach (Delegate handler in pParent.pConverterRemovedHandler?.GetInvocationList() ?? new Delegate[0])
				{
					if (handler != null)
					{
						try
						{
							((ConverterRemovedHandler)handler).Invoke(ConverterName);
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	}

}

}
