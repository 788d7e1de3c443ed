/*
 * Wraps the COM collection of barcode types. It exposes enumeration, indexed lookup, a count and
 * bulk enable or disable, each forwarded to the IBarcodeTypes interface held in pInterface. Items
 * come back as BarcodeType wrappers, and each one holds its own COM reference, so the caller
 * disposes it separately from this collection. Dispose releases the collection's reference and
 * clears the field, after which any further call throws NullReferenceException.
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

public class BarcodeTypes : IproPlusClass, IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IBarcodeTypes pInterface;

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
	internal BarcodeTypes(object p)
	{
		strStack = null;
		// A null p passes the cast and leaves pInterface null, while an object of another
		// interface type throws InvalidCastException here.
		pInterface = (IBarcodeTypes)p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		try
		{
			IBarcodeTypes iBarcodeTypes = pInterface;
			if (iBarcodeTypes != null)
			{
				// The field is cleared after this even when release throws, so calling Dispose
				// twice is harmless.
				Marshal.ReleaseComObject(iBarcodeTypes);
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
			IBarcodeTypes iBarcodeTypes = pInterface;
			if (iBarcodeTypes != null)
			{
				Marshal.ReleaseComObject(iBarcodeTypes);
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
		// The COM enumerator is wrapped so that foreach works through the GetEnumerator pattern.
		// Because the return type is the non-generic IEnumerator, the loop variable is object
		// unless the loop names a type to cast to.
		return new BarcodeTypeEnumerator(pInterface.GetEnumerator());
	}

	[SecuritySafeCritical]
	public void GetItem(int Index, out BarcodeType BarcodeType)
	{
		// Index goes to the COM indexer unchanged, so what counts as a valid range and what
		// happens outside it are decided by the COM object.
		BarcodeType = BarcodeTypeWrapper.InterfaceToClass(pInterface[Index]);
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
		Document = DocumentConverter.InterfaceToClass(pInterface.Document);
	}

	[SecuritySafeCritical]
	public void EnableAll()
	{
		// A single COM call changes every barcode type in the collection, and each BarcodeType's
		// Enabled property reads the new state from COM.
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
		// Dispose(false) is reached only from a derived class, because no finalizer is declared
		// here.
		ReportAndReleaseInterface();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
