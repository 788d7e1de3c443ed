/*
 * Wraps the COM collection of module-information entries. Enumeration, indexed lookup, Count and
 * GetEngine forward to the IModuleInfos interface in pInterface, and lookup results come back as
 * ModuleInfo wrappers. Each returned wrapper owns its own COM reference and is disposed apart from
 * this collection. After Dispose, pInterface is null and every member throws
 * NullReferenceException.
 */
#define DEBUG
using System;
using System.Collections;
using System.Collections.Generic;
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

public class ModuleInfos : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IModuleInfos pInterface;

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
	internal ModuleInfos(object p)
	{
		strStack = null;
		// A null p survives the cast, whereas an object of another type throws
		// InvalidCastException.
		pInterface = (IModuleInfos)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IModuleInfos iModuleInfos = pInterface;
			if (iModuleInfos != null)
			{
				// Release failures are swallowed and the field is still nulled, so Dispose can be
				// repeated.
				Marshal.ReleaseComObject(iModuleInfos);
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
			IModuleInfos iModuleInfos = pInterface;
			if (iModuleInfos != null)
			{
				Marshal.ReleaseComObject(iModuleInfos);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		// The wrapper lets foreach iterate the COM entries, and each Current comes back typed as
		// object.
		return new ModuleInfoEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(int Index, out ModuleInfo ModuleInfo)
	{
		// Index is forwarded untouched, so bounds checking belongs to the COM indexer.
		ModuleInfo = ModuleInfoWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			// The count is fetched from COM on every read, so a loop that reads it each pass makes
			// a COM call each time.
			return pInterface.Count;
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
		// This path runs only for a caller passing false, and it also prints strStack when that
		// field is set.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
