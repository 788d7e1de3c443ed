/*
 * Wraps one engine COM object that describes an allowed enum value. Its read-only properties pass
 * each read straight to that interface, and Dispose releases it. Once released, the field is null,
 * so the properties must not be read after Dispose.
 */
namespace Galtarix.OmniPageCSDK.IproPlus {
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Versioning;
using System.Security;

/// <summary>
/// One allowed value of an enumerated property: its numeric Value along with its names.
/// </summary>
public class ConverterEnumValue : IproPlusClass, System.IDisposable
{
	/// <summary>
	/// The wrapped COM interface. Every property reads through it, and release sets it to null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IConverterEnumValue pInterface;
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical]
		get 
		{
			return pInterface;
		}
	}

	[SecuritySafeCritical]
	internal ConverterEnumValue(Object p)
	{
		strStack = null;
		// The cast throws InvalidCastException if p does not implement IConverterEnumValue, so no
		// wrapper is built around another kind of object.
		pInterface = (IConverterEnumValue) p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			// The field is copied into a local so the null check and the release act on the same
			// reference. Any exception from ReleaseComObject is swallowed, so disposal does not
			// throw.
			IConverterEnumValue pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		// With the field cleared, a second Dispose does nothing because pLocal is then null.
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReleaseInterfaceWithTrace()
	{
		
		// The constructor sets strStack to null, so nothing is written unless it is assigned
		// later.
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IConverterEnumValue pLocal = pInterface;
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

	/// <summary>
	/// This is the integer that a property of that enum type holds.
	/// </summary>
	public int Value
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Value;
		}
	}

	public string Name
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Name;
		}
	}

	public string DisplayName
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.DisplayName;
		}
	}

	public bool Enabled
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Read-only; whether the value can be chosen is reported by the engine.
			return pInterface.Enabled;
		}
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// The public Dispose passes true. False takes the path that first writes strStack to the
		// debug output.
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
		// This is called only after the release, so no finalization runs for a wrapper that is
		// already released.
		System.GC.SuppressFinalize(this);
	}
}

}
