/*
 * Wraps a COM user-zone object in a disposable managed class. Unlike the read-only zone wrapper,
 * it lets callers change the zone. Its type, bounding rectangle, recognition module, filling
 * method, filter, dictionary and checking switches, form field name and selection state each have
 * a setter that forwards straight to the interface. Geometry is edited by adding or subtracting
 * rectangles, shifting by a point and scaling by a percentage. Equality and hashing use UniqueID,
 * which has no setter. Disposal releases the COM reference and nulls the field; the finalizer path
 * first writes strStack to debug output.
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
	public class UserZone : IproPlusClass, IDisposable
	{
		/// <summary>
		/// The held COM interface. Every property and method dereferences it directly, so none of
		/// them may be used after Dispose.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IUserZone pInterface;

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
		internal UserZone(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement IUserZone. A null p
			// passes the cast and leaves a null interface.
			pInterface = (IUserZone)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				// Releases through a local copy and swallows any failure. The field is cleared
				// either way, so disposing twice is harmless.
				IUserZone pLocal = pInterface;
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
				// Runs only when the finalizer reaches Dispose(false). The #define DEBUG at the
				// top keeps the Debug.Write call compiled in.
				Debug.Write(strStack);
			}
			try
			{
				IUserZone pLocal = pInterface;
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
			[SecuritySafeCritical]
			set
			{
				// Setters pass values through without validation. A failing HRESULT from the COM
				// side surfaces as an exception from this call.
				pInterface.Type = value;
			}
		}

		public IPRORECT BoundingRect
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.BoundingRect;
			}
			[SecuritySafeCritical]
			set
			{
				// BoundingRect can be assigned directly here, and it can also change through
				// AddRect, SubRect, Shift and Scale. RectCount and PointCount have no setter.
				pInterface.BoundingRect = value;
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
			// Index is forwarded to the COM object without a bounds check.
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
			[SecuritySafeCritical]
			set
			{
				pInterface.Module = value;
			}
		}

		public FILLINGMETHOD ZoneFillingMethod
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.ZoneFillingMethod;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.ZoneFillingMethod = value;
			}
		}

		public CHR_FILTER Filter
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Filter;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.Filter = value;
			}
		}

		public string UserDictSection
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.UserDictSection;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.UserDictSection = value;
			}
		}

		public bool IgnoreCase
		{
			// The U1 MarshalAs on the getter and setter marks the bool as a single byte for
			// interop. Managed callers see an ordinary bool.
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.IgnoreCase;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.IgnoreCase = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.DisableUserDict = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.DisableVerticalDict = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.DisableSpellLangDict = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.DisableCorrection = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.DisableUserCheck = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.IgnoreWhiteSpace = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.CheckFullLines = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.IncludePunctuation = value;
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
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.CorrectProperNames = value;
			}
		}

		[SecuritySafeCritical]
		public void GetTableCells(out TableCells TableCells)
		{
			TableCells = TableCellsConverter.InterfaceToClass(pInterface.TableCells);
		}

		[SecuritySafeCritical]
		public void AddRect([In] ref IPRORECT Rect)
		{
			// Takes the rectangle by ref and hands it to the COM method. The wrapper does no
			// geometry work itself, and the same holds for SubRect, Shift and Scale.
			pInterface.AddRect(ref Rect);
		}

		[SecuritySafeCritical]
		public void SubRect([In] ref IPRORECT Rect)
		{
			pInterface.SubRect(ref Rect);
		}

		[SecuritySafeCritical]
		public void Shift([In] ref IPROPOINT Shift)
		{
			pInterface.Shift(ref Shift);
		}

		[SecuritySafeCritical]
		public void Scale([In] float Percent)
		{
			// Percent is passed through without any range check.
			pInterface.Scale(Percent);
		}

		public string FormFieldName
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.FormFieldName;
			}
			[SecuritySafeCritical]
			set
			{
				pInterface.FormFieldName = value;
			}
		}

		public int UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				// UniqueID has only a getter, so the identity that Equals and GetHashCode use
				// cannot be changed through this wrapper. Type, BoundingRect and the other
				// settings can be changed.
				return pInterface.UniqueID;
			}
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			UserZone other = obj as UserZone;
			if (other == null)
			{
				return false;
			}
			// Two wrappers compare equal whenever their UniqueIDs match. GetHashCode returns the
			// same value, which keeps the pair consistent for dictionaries and sets.
			return other.UniqueID == UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			return UniqueID;
		}

		public bool Selected
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.Selected;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.Selected = value;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Explicit disposal only releases and skips the strStack output.
				// GC.SuppressFinalize in Dispose() then stops the finalizer from releasing again.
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

		~UserZone()
		{
			Dispose(false);
		}
	}
}
