/*
 * Wraps a COM OCR-zone object in a disposable managed class. It exposes the zone's geometry,
 * recognition settings and form field name as read-only members. Each member forwards to the held
 * interface on every access, so values are read fresh from the COM side rather than cached.
 * Engine, Document and TableCells come back through out parameters after a converter wraps the
 * returned interface. Identity is the zone's UniqueID, which both Equals and GetHashCode use.
 * Disposal releases the COM reference and nulls the field; the finalizer path first writes
 * strStack to debug output.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class OCRZone : IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IOCRZone pInterface;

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
		internal OCRZone(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IOCRZone. A null p
			// passes the cast and leaves the wrapper holding a null interface.
			pInterface = (IOCRZone)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				// Releases through a local copy and swallows any failure. The field is cleared
				// regardless, so repeated disposal is harmless.
				IOCRZone pLocal = pInterface;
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
				// The #define DEBUG at the top keeps this Debug.Write call in the build. It runs
				// only on the finalizer path, never from Dispose.
				Debug.Write(strStack);
			}
			try
			{
				IOCRZone pLocal = pInterface;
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
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		[SecuritySafeCritical]
		public void GetDocument(out Document Document)
		{
			Document = DocumentConverter.InterfaceToClass(pInterface.Document);
		}

		public ZONETYPE Type
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Type;
			}
		}

		public IPRORECT BoundingRect
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.BoundingRect;
			}
		}

		public int RectCount
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.RectCount;
			}
		}

		public int PointCount
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.PointCount;
			}
		}

		[SecuritySafeCritical]
		public IPRORECT Rect([In] int Index)
		{
			// Index goes to the COM object without a bounds check. RectCount and PointCount are
			// the counts this class exposes alongside these lookups.
			return pInterface.Rect(Index);
		}

		[SecuritySafeCritical]
		public IPROPOINT Point([In] int Index)
		{
			return pInterface.Point(Index);
		}

		public RECOGNITIONMODULE Module
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Module;
			}
		}

		public FILLINGMETHOD ZoneFillingMethod
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.ZoneFillingMethod;
			}
		}

		public CHR_FILTER Filter
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Filter;
			}
		}

		public string UserDictSection
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.UserDictSection;
			}
		}

		public bool IgnoreCase
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.IgnoreCase;
			}
		}

		public bool DisableUserDict
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.DisableUserDict;
			}
		}

		public bool DisableVerticalDict
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.DisableVerticalDict;
			}
		}

		public bool DisableSpellLangDict
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.DisableSpellLangDict;
			}
		}

		public bool DisableCorrection
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.DisableCorrection;
			}
		}

		public bool DisableUserCheck
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.DisableUserCheck;
			}
		}

		public bool IgnoreWhiteSpace
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.IgnoreWhiteSpace;
			}
		}

		public bool CheckFullLines
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.CheckFullLines;
			}
		}

		public bool IncludePunctuation
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.IncludePunctuation;
			}
		}

		public bool CorrectProperNames
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.CorrectProperNames;
			}
		}

		[SecuritySafeCritical]
		public void GetTableCells(out TableCells TableCells)
		{
			// Fetches the TableCells interface on each call and hands it to the converter. The
			// caller receives the wrapped result through the out parameter.
			TableCells = TableCellsConverter.InterfaceToClass(pInterface.TableCells);
		}

		public string FormFieldName
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.FormFieldName;
			}
		}

		public int UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.UniqueID;
			}
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			OCRZone other = obj as OCRZone;
			if (other == null)
			{
				return false;
			}
			// Equality depends only on UniqueID, so this getter must still work on both objects.
			// Once either object is disposed, the call throws NullReferenceException.
			return other.UniqueID == UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			return UniqueID;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Explicit disposal skips the strStack output and only releases.
				// GC.SuppressFinalize in Dispose() then stops the finalizer from running a second
				// release.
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

		~OCRZone()
		{
			Dispose(false);
		}
	}
}
