/*
 * Wraps one COM spell-language object. It exposes only its ID and the owning Engine, both read
 * through the ISpellLanguage interface in pInterface. Dispose releases that COM reference and
 * nulls the field, so later reads throw NullReferenceException.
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

public class SpellLanguage : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ISpellLanguage pInterface;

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
	internal SpellLanguage(object p)
	{
		strStack = null;
		// An incompatible p makes this cast throw InvalidCastException, while a null p is stored
		// as null.
		pInterface = (ISpellLanguage)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			ISpellLanguage iSpellLanguage = pInterface;
			if (iSpellLanguage != null)
			{
				// pInterface is set to null whether or not this call throws, so disposal runs at
				// most one release.
				Marshal.ReleaseComObject(iSpellLanguage);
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
			ISpellLanguage iSpellLanguage = pInterface;
			if (iSpellLanguage != null)
			{
				Marshal.ReleaseComObject(iSpellLanguage);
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
			// The language value is read from COM on each access and is not cached.
			return pInterface.ID;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		// Engine comes back as a managed wrapper converted from COM's interface.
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
		// This branch runs only when a caller passes false, and it also writes any recorded
		// strStack to the debug output.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Finalization is suppressed here because the reference is already released.
		GC.SuppressFinalize(this);
	}
}
