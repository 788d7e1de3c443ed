/*
 * Wraps one COM user-interface language object. ID, Name, Name_639_2B and GetEngine each read
 * through the IUILanguage interface in pInterface, with no caching. Dispose releases the COM
 * reference and nulls the field, so any later read throws NullReferenceException.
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

public class UILanguage : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IUILanguage pInterface;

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
	internal UILanguage(object p)
	{
		strStack = null;
		// This cast throws InvalidCastException for an incompatible p, while a null p is accepted.
		pInterface = (IUILanguage)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IUILanguage iUILanguage = pInterface;
			if (iUILanguage != null)
			{
				// Clearing the field after this, even on failure, makes a repeated Dispose a
				// no-op.
				Marshal.ReleaseComObject(iUILanguage);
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
			IUILanguage iUILanguage = pInterface;
			if (iUILanguage != null)
			{
				Marshal.ReleaseComObject(iUILanguage);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		pInterface = null;
	}

	public LANGUAGES ID
	{
		[SecuritySafeCritical]
		get
		{
			// The ID is read from COM on each access.
			return pInterface.ID;
		}
	}

	public string Name
	{
		[SecuritySafeCritical]
		get
		{
			// The string is returned exactly as COM supplies it.
			return pInterface.Name;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	public string Name_639_2B
	{
		[SecuritySafeCritical]
		get
		{
			// This property is a separate COM read from Name, and the string is returned as COM
			// provides it.
			return pInterface.Name_639_2B;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		// This branch also writes strStack to the debug output when the field has been set.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Finalization is suppressed because the reference is already gone.
		GC.SuppressFinalize(this);
	}
}
