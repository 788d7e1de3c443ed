/*
 * Wraps a COM collection of user zones in a disposable managed class. Besides enumeration, lookup
 * by index or UniqueID, and Count, it forwards several operations to the held interface. These are
 * collection edits (Add, Remove, RemoveAll), whole-collection shift and scale, select and deselect
 * all, and template saving and restoring. Returned zones are wrapped by UserZoneConverter, and
 * items passed to Remove are first run through UserZoneUnwrapper. Dispose releases the COM
 * reference; the finalizer path also writes strStack to debug output first.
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
	public class UserZones : IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IUserZones pInterface;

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
		internal UserZones(object p)
		{
			strStack = null;
			pInterface = (IUserZones)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				IUserZones pLocal = pInterface;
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
				IUserZones pLocal = pInterface;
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
			// The public GetEnumerator lets foreach iterate this class by pattern. Items arrive
			// typed as object through UserZoneEnumerator, which wraps the COM enumerator.
			return new UserZoneEnumerator(pInterface.GetEnumerator());
		}

		[SecuritySafeCritical]
		public void GetItem(int Index, out UserZone UserZone)
		{
			UserZone = UserZoneConverter.InterfaceToClass(pInterface[Index]);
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
		public void SaveTemplate([In] string FileName, [In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool ToFile)
		{
			// ToFile defaults to false for callers that omit it. Both arguments go to the COM
			// method exactly as given.
			pInterface.SaveTemplate(FileName, ToFile);
		}

		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RestoreUserZones()
		{
			return pInterface.RestoreUserZones();
		}

		[SecuritySafeCritical]
		public void Add([In] [Optional] [DefaultParameterValue(ZONETYPE.ZONETYPE_Undefined)] ZONETYPE Type, [In] [Optional] [DefaultParameterValue(-1)] int Index, out UserZone UserZone)
		{
			// Omitted arguments default to ZONETYPE_Undefined and -1, and both are passed
			// unchanged to the COM Add. Because the out parameter follows the optional ones, C#
			// callers can skip them only by naming the out argument. The new zone comes back
			// wrapped through UserZoneConverter.
			UserZone = UserZoneConverter.InterfaceToClass(pInterface.Add(Type, Index));
		}

		[SecuritySafeCritical]
		public void Remove([In] object Item)
		{
			// Item is typed as object and is converted by UserZoneUnwrapper.ObjectToObject before
			// it reaches the COM Remove.
			pInterface.Remove(UserZoneUnwrapper.ObjectToObject(Item));
		}

		[SecuritySafeCritical]
		public void RemoveAll()
		{
			pInterface.RemoveAll();
		}

		[SecuritySafeCritical]
		public void ShiftZones([In] ref IPROPOINT Shift)
		{
			// This is the collection-level counterpart of UserZone.Shift, and ScaleZones below
			// pairs with UserZone.Scale. Both forward their argument unchanged.
			pInterface.ShiftZones(ref Shift);
		}

		[SecuritySafeCritical]
		public void ScaleZones([In] float Percent)
		{
			pInterface.ScaleZones(Percent);
		}

		[SecuritySafeCritical]
		public void ItemByUniqueID([In] int ID, out UserZone UserZone)
		{
			UserZone = UserZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
		}

		[SecuritySafeCritical]
		public void SelectAll()
		{
			pInterface.SelectAll();
		}

		[SecuritySafeCritical]
		public void DeselectAll()
		{
			pInterface.DeselectAll();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Explicit disposal only releases and skips the strStack output.
				// GC.SuppressFinalize in Dispose() then stops the finalizer from releasing a
				// second time.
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

		~UserZones()
		{
			Dispose(false);
		}
	}
}
