/*
 * Wraps the engine's COM collection of allowed enum values. Count passes straight to the
 * interface, while GetItem and GetEnumerator turn raw items into ConverterEnumValue wrappers.
 * Dispose releases only this collection's interface, so wrappers already handed out stay live and
 * must be disposed on their own.
 */
namespace Galtarix.OmniPageCSDK.IproPlus {

using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Versioning;
using System.Security;

/// <summary>
/// Collection of the allowed values for an enumerated converter property.
/// </summary>
public class ConverterEnumValues : IproPlusClass, System.IDisposable
{
	/// <summary>
	/// This is the wrapped collection interface. Count, GetItem and GetEnumerator all dereference
	/// it, so none of them may be called after Dispose sets it to null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IConverterEnumValues pInterface;
	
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
	internal ConverterEnumValues(Object p)
	{
		strStack = null;
		// The cast throws InvalidCastException if p is not an IConverterEnumValues.
		pInterface = (IConverterEnumValues) p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			// The local copy keeps the check and the release on one reference. Exceptions are
			// swallowed so that Dispose stays silent.
			IConverterEnumValues pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		// Nulling the field makes repeated Dispose calls harmless.
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReleaseInterfaceWithTrace()
	{
		
		// The trace is written only if strStack was assigned after the constructor cleared it.
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IConverterEnumValues pLocal = pInterface;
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
		// Each item is wrapped by ConverterEnumValueEnumerator, so callers get ConverterEnumValue
		// objects.
		return new ConverterEnumValueEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(Object Index, out ConverterEnumValue Item)
	{
		// Index is passed unchanged; the returned wrapper belongs to the caller and must be
		// disposed.
		Item = ConverterEnumValueWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Count;
		}
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// True comes from the public Dispose. False adds the strStack trace before the same
		// release.
		if (disposing)
		{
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
		// Finalization is suppressed only after the interface has been released.
		System.GC.SuppressFinalize(this);
	}
}

}
