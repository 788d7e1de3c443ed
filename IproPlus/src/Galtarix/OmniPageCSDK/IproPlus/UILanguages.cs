/*
 * Exposes the engine's collection of UI languages by forwarding Count, indexed lookup, enumeration
 * and the owning engine to one held IUILanguages interface. GetItem and GetEnumerator build new
 * wrapper objects around what the interface returns, so those objects hold their own references
 * apart from this one. Dispose releases the held interface once and clears the field, after which
 * every forwarding member dereferences null.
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

/// <summary>
/// Wraps the IUILanguages collection. Members throw NullReferenceException once disposed.
/// </summary>
public class UILanguages : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IUILanguages pInterface;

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
	internal UILanguages(object p)
	{
		strStack = null;
		// The cast throws if p is not an IUILanguages.
		pInterface = (IUILanguages)p;
		// Runs after the cast, so an object of the wrong type never reaches it.
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IUILanguages iUILanguages = pInterface;
			if (iUILanguages != null)
			{
				// One reference is released. Errors are ignored, so repeat disposal is harmless.
				Marshal.ReleaseComObject(iUILanguages);
			}
		}
		catch (Exception)
		{
			// ignored
		}
		// This assignment sits outside the try, so the field is cleared even when the release
		// throws.
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReportAndReleaseInterface()
	{
		// The constructor sets strStack to null, so this writes only if it was assigned later.
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IUILanguages iUILanguages = pInterface;
			if (iUILanguages != null)
			{
				Marshal.ReleaseComObject(iUILanguages);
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
		// Each call asks the engine for its enumerator and wraps it in a new UILanguageEnumerator.
		return new UILanguageEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(int Index, out UILanguage UILanguage)
	{
		// Index range and out-of-range behaviour are up to the engine.
		UILanguage = UILanguageWrapper.InterfaceToClass(pInterface[Index]);
	}

	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			// Read from the engine on every access, with no local copy.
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
		// Only the non-disposing branch reports strStack.
		if (disposing)
		{
			ReleaseInterface();
			return;
		}
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		// Keeps the runtime from finalizing an instance whose interface is already released.
		GC.SuppressFinalize(this);
	}
}
