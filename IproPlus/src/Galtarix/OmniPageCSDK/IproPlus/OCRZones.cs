/*
 * Wraps a COM collection of OCR zones in a disposable managed class. It offers enumeration, lookup
 * by position or UniqueID, and a Count, each forwarded to the held interface. Items come back as
 * OCRZone wrappers produced by OCRZoneConverter. Dispose releases the COM reference; the finalizer
 * path also writes strStack to debug output first.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class OCRZones : IproPlusClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IOCRZones pInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override object IproPlusInterface
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		internal OCRZones(object p)
		{
			strStack = null;
			pInterface = (IOCRZones)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IOCRZones pLocal = pInterface;
				if (pLocal != null)
				{
					Marshal.ReleaseComObject(pLocal);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		private void FinalizeInterface()
		{
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IOCRZones pLocal = pInterface;
				if (pLocal != null)
				{
					Marshal.ReleaseComObject(pLocal);
				}
			}
			catch (Exception)
			{
			}
			pInterface = null;
		}

		[SecuritySafeCritical]
		public IEnumerator GetEnumerator()
		{
			// This public GetEnumerator lets foreach iterate the class by pattern without
			// IEnumerable. Items arrive typed as object through OCRZoneEnumerator, which wraps the
			// COM enumerator.
			return new OCRZoneEnumerator(pInterface.GetEnumerator());
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out OCRZone OCRZone)
		{
			// Index is passed to the COM indexer without a bounds check here. Each call converts
			// the returned item through OCRZoneConverter.
			OCRZone = OCRZoneConverter.InterfaceToClass(pInterface[Index]);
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
		public void ItemByUniqueID([In] int ID, out OCRZone OCRZone)
		{
			// Looks a zone up by UniqueID, the same value OCRZone.Equals compares. This is the
			// route from a stored ID back to its zone.
			OCRZone = OCRZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseInterface();
				return;
			}
			FinalizeInterface();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~OCRZones()
		{
			Dispose(false);
		}
	}
}
