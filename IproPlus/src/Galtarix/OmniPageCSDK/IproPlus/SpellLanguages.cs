/*
 * Wraps the COM collection of spell languages. Enumeration, indexed lookup, Count and GetEngine go
 * straight to the ISpellLanguages interface in pInterface, and each item is returned as a
 * SpellLanguage wrapper that holds and releases its own COM reference. Disposing the collection
 * releases only the collection's reference, and afterward every member throws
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

public class SpellLanguages : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ISpellLanguages pInterface;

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
	internal SpellLanguages(object p)
	{
		strStack = null;
		// If p is not an ISpellLanguages the cast throws InvalidCastException, and a null p leaves
		// pInterface null.
		pInterface = (ISpellLanguages)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			ISpellLanguages iSpellLanguages = pInterface;
			if (iSpellLanguages != null)
			{
				// The field is cleared below regardless of whether this throws, so a second
				// Dispose skips the release.
				Marshal.ReleaseComObject(iSpellLanguages);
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
			ISpellLanguages iSpellLanguages = pInterface;
			if (iSpellLanguages != null)
			{
				Marshal.ReleaseComObject(iSpellLanguages);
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
		// Each call builds a new enumerator over a new COM enumerator, so two loops over the
		// collection do not share their position.
		return new SpellLanguageEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(int Index, out SpellLanguage SpellLanguage)
	{
		// Index is handed to the COM indexer as given, and out-of-range handling happens there.
		SpellLanguage = SpellLanguageWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			// Count is fetched from COM on each read.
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
		// Passing false also prints strStack to the debug output when it has been set.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Finalization is suppressed because the reference has just been released.
		GC.SuppressFinalize(this);
	}
}
