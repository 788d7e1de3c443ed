/*
 * Wraps one COM barcode-type object in a managed class. The constructor casts the supplied object
 * to IBarcodeType and stores it in pInterface, and each property and Get method forwards straight
 * to that interface. Dispose, or the finalizer if Dispose was never called, releases the COM
 * reference and clears the field, after which any member that reads pInterface throws
 * NullReferenceException. DEBUG is defined so the Debug.Write call in ReportAndReleaseInterface is
 * compiled in.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

namespace Galtarix.OmniPageCSDK.IproPlus;

public class BarcodeType : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IBarcodeType pInterface;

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
	internal BarcodeType(object p)
	{
		strStack = null;
		// The cast throws InvalidCastException if p is some other COM type, while a null p passes
		// the cast and leaves pInterface null.
		pInterface = (IBarcodeType)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IBarcodeType iBarcodeType = pInterface;
			if (iBarcodeType != null)
			{
				// ReleaseComObject decrements the runtime callable wrapper's reference count. The
				// field is cleared below even if this throws, so a second Dispose finds null and
				// does nothing.
				Marshal.ReleaseComObject(iBarcodeType);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReportAndReleaseInterface()
	{
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IBarcodeType iBarcodeType = pInterface;
			if (iBarcodeType != null)
			{
				Marshal.ReleaseComObject(iBarcodeType);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	public BAR_TYPE ID
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.ID;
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

	public bool Enabled
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return pInterface.Enabled;
		}
		[SecuritySafeCritical]
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			// The bool crosses to COM as a single byte, as the U1 marshalling on the setter
			// declares.
			pInterface.Enabled = value;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		// The raw Engine interface from COM is turned into the managed Engine type by the
		// converter, and the out parameter receives whatever it returns.
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[SecuritySafeCritical]
	public void GetDocument(out Document Document)
	{
		Document = DocumentConverter.InterfaceToClass(pInterface.Document);
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		// Only the finalizer passes false, and that path also writes any recorded strStack to the
		// debug output before releasing.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Once the reference has been released explicitly, suppressing finalization stops
		// Dispose(false) from running later and reporting a stack for an object already released.
		GC.SuppressFinalize(this);
	}

	~BarcodeType()
	{
		Dispose(false);
	}
}
