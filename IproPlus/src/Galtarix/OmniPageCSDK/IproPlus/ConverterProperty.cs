/*
 * Gives managed code a disposable wrapper for one engine converter setting. Each member forwards
 * to the held IConverterProperty. Child properties, enum values and enumerated items come back as
 * new wrappers that the caller must dispose. After Dispose(true) the field is null, so every other
 * member throws NullReferenceException.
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
/// Wraps one converter setting; a property can hold child properties, reached by index or by
/// enumeration.
/// </summary>
public class ConverterProperty : IproPlusClass, System.IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal IConverterProperty pInterface;
	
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
	internal ConverterProperty(Object p)
	{
		strStack = null;
		// The cast throws InvalidCastException unless p implements IConverterProperty, so a wrong
		// object fails here rather than on first use.
		pInterface = (IConverterProperty) p;
		// Called after strStack is cleared; it fills strStack with the creation stack only while a
		// debugger is attached.
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			IConverterProperty pLocal = pInterface;
			if (pLocal != null)
			{
				// Release failures are swallowed and pInterface is nulled below either way, so a
				// repeated Dispose does nothing.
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
			// On the Dispose(false) path, the stored creation stack is printed before releasing,
			// which marks a wrapper that was never explicitly disposed.
			Debug.Write(strStack);
		}
		try
		{
			IConverterProperty pLocal = pInterface;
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
		// Items from the COM enumerator are wrapped by ConverterPropertyEnumerator, the same
		// enumerator Converter uses for its top-level settings.
		return new ConverterPropertyEnumerator(pInterface.GetEnumerator());
	}

	public Object Value
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Value;
		}
		[SecuritySafeCritical]
		set
		{
			// The value is passed as an object; whether it is accepted for Type is decided by the
			// engine.
			pInterface.Value = value;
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

	public string FullName
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.FullName;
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

	public PROPERTYTYPE Type
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Type;
		}
	}

	[SecuritySafeCritical]
	public void GetEnumValues(out ConverterEnumValues EnumValues)
	{
		// The result is a new wrapper the caller must dispose.
		EnumValues = ConverterEnumValuesWrapper.InterfaceToClass(pInterface.EnumValues);
	}

	[SecuritySafeCritical]
	public void GetItem(Object Index, out ConverterProperty Item)
	{
		// Returns a child property as a new wrapper; Index is passed to the engine unchanged.
		Item = ConverterPropertyWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Count;
		}
	}

	public bool Enabled
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return pInterface.Enabled;
		}
	}

	public bool Visible
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return pInterface.Visible;
		}
	}

	public PROPERTYCATEGORY Category
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Category;
		}
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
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
		// Once the field is cleared by the explicit release, finalization has nothing left to
		// release.
		System.GC.SuppressFinalize(this);
	}
}

}
