/*
 * Wraps one COM module-information object. The constructor casts the supplied object to
 * IModuleInfo, and the ID, InitCode, Version and GetEngine members read straight through it.
 * Dispose releases the COM reference and sets pInterface to null, so reads after disposal throw
 * NullReferenceException.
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

public class ModuleInfo : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IModuleInfo pInterface;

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
	internal ModuleInfo(object p)
	{
		strStack = null;
		// If p is an object of another interface type the cast throws InvalidCastException, while
		// a null p is accepted and leaves the wrapper unusable.
		pInterface = (IModuleInfo)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IModuleInfo iModuleInfo = pInterface;
			if (iModuleInfo != null)
			{
				// pInterface is cleared afterward even if this release throws, which makes a
				// repeated Dispose a no-op.
				Marshal.ReleaseComObject(iModuleInfo);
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
			IModuleInfo iModuleInfo = pInterface;
			if (iModuleInfo != null)
			{
				Marshal.ReleaseComObject(iModuleInfo);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	public KRECMODULES ID
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.ID;
		}
	}

	public MODULESTATUS InitCode
	{
		[SecuritySafeCritical]
		get
		{
			// Each read asks COM again rather than using a cached value, so the property always
			// reflects the module's current status.
			return pInterface.InitCode;
		}
	}

	public int Version
	{
		[SecuritySafeCritical]
		get
		{
			// The int is returned as COM reports it, with no conversion or formatting applied.
			return pInterface.Version;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		// The false path also writes strStack to the debug output when it has been set.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Finalization is suppressed because the COM reference is already released at this point.
		GC.SuppressFinalize(this);
	}
}
