/*
 * Wraps a COM user-dictionary manager and forwards every call to the IUDManager interface in
 * pInterface. Create, Open and Import load content, Save, SaveAs and Export write it, and Close
 * ends the session. IsDirty, Name and Embedded report state read live from COM. The wrapper
 * enforces no call order itself, so any sequencing rules are applied by the COM object, and after
 * Dispose every member throws NullReferenceException.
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

public class UDManager : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IUDManager pInterface;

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
	internal UDManager(object p)
	{
		strStack = null;
		// A p of another interface type throws InvalidCastException here, while a null p is stored
		// unchanged.
		pInterface = (IUDManager)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IUDManager iUDManager = pInterface;
			if (iUDManager != null)
			{
				// The field is nulled whether or not this release throws, so repeated disposal is
				// harmless.
				Marshal.ReleaseComObject(iUDManager);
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
			IUDManager iUDManager = pInterface;
			if (iUDManager != null)
			{
				Marshal.ReleaseComObject(iUDManager);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	[SecuritySafeCritical]
	public void GetUDSections(out UDSections Sections)
	{
		// The sections come back as a UDSections wrapper, and the caller disposes it separately
		// from this manager.
		Sections = UDSectionsWrapper.InterfaceToClass(pInterface.UDSections);
	}

	public bool IsDirty
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Each read asks COM, so the value reflects edits made since the last Save.
			return pInterface.IsDirty;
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

	public bool Embedded
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return pInterface.Embedded;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[SecuritySafeCritical]
	public void Save()
	{
		pInterface.Save();
	}

	[SecuritySafeCritical]
	public void SaveAs([In] string UDName, [In][Optional][DefaultParameterValue(null)] Document Document)
	{
		// The optional Document defaults to null and is passed through DocumentUnwrapper before it
		// reaches COM.
		pInterface.SaveAs(UDName, DocumentUnwrapper.ClassToInterface(Document));
	}

	[SecuritySafeCritical]
	public void Close()
	{
		pInterface.Close();
	}

	[SecuritySafeCritical]
	public void Create()
	{
		pInterface.Create();
	}

	[SecuritySafeCritical]
	public void Open([In] string UDName, [In][Optional][DefaultParameterValue(null)] Document Document)
	{
		// Open uses the same Document unwrapping as SaveAs, so a null Document is treated the same
		// way on both paths.
		pInterface.Open(UDName, DocumentUnwrapper.ClassToInterface(Document));
	}

	[SecuritySafeCritical]
	public void Export([In] string UDName, [In] UDSAVESTYLE Style)
	{
		// The Style value is forwarded unchanged to COM.
		pInterface.Export(UDName, Style);
	}

	[SecuritySafeCritical]
	public void Import([In] string UDName, [In][MarshalAs(UnmanagedType.U1)] bool KeepSections, [In][Optional][DefaultParameterValue("0")] string Section)
	{
		// If Section is omitted, the string "0" is sent, and KeepSections crosses to COM as a
		// single byte.
		pInterface.Import(UDName, KeepSections, Section);
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		// Only an explicit false reaches here, and it also writes strStack to the debug output
		// when it is set.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// The finalizer is suppressed because the COM reference is already released.
		GC.SuppressFinalize(this);
	}
}
