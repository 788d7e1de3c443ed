/*
 * Wraps the COM collection of vertical dictionaries. Enumeration, lookup, Count, the Engine and
 * Document accessors, and the bulk EnableAll and DisableAll calls all forward to the
 * IVerticalDictionaries interface in pInterface. Unlike the other collections, lookup takes an
 * object key, which is passed to COM unchanged. Items come back as VerticalDictionary wrappers
 * that own their own COM references, and after Dispose every member of this collection throws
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

public class VerticalDictionaries : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IVerticalDictionaries pInterface;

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
	internal VerticalDictionaries(object p)
	{
		strStack = null;
		// An incompatible p makes the cast throw InvalidCastException, and a null p is stored as
		// null.
		pInterface = (IVerticalDictionaries)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IVerticalDictionaries iVerticalDictionaries = pInterface;
			if (iVerticalDictionaries != null)
			{
				// pInterface is cleared afterward even if this throws, so disposal runs at most
				// one release.
				Marshal.ReleaseComObject(iVerticalDictionaries);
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
			IVerticalDictionaries iVerticalDictionaries = pInterface;
			if (iVerticalDictionaries != null)
			{
				Marshal.ReleaseComObject(iVerticalDictionaries);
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
		// foreach uses this through the GetEnumerator pattern, and each item arrives typed as
		// object.
		return new VerticalDictionaryEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(object Index, out VerticalDictionary VerticalDictionary)
	{
		// Index is declared as object, so which key types and values are accepted is decided
		// entirely by the COM indexer.
		VerticalDictionary = VerticalDictionaryWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Count;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[SecuritySafeCritical]
	public void GetDocument(out Document Document)
	{
		// Document comes back as a managed wrapper converted from the COM interface.
		Document = DocumentConverter.InterfaceToClass(pInterface.Document);
	}

	[SecuritySafeCritical]
	public void EnableAll()
	{
		// One COM call changes every dictionary in the collection.
		pInterface.EnableAll();
	}

	[SecuritySafeCritical]
	public void DisableAll()
	{
		pInterface.DisableAll();
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		// This runs only when a derived class passes false, because this class declares no
		// finalizer.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Suppressing finalization has no effect here unless a derived class declares a finalizer.
		GC.SuppressFinalize(this);
	}
}
