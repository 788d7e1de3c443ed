/*
 * Wraps a COM background-zone object in a disposable managed class whose read-only members forward
 * directly to the held interface. Engine and Document are returned through out parameters after a
 * converter wraps the returned interface. Equality and hashing both use the zone's UniqueID.
 * Dispose releases the COM reference at once. The finalizer path first writes any strStack text to
 * debug output and then releases. Either way the field ends up null.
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
	public class BackgroundZone : IproPlusClass, IDisposable
	{
		/// <summary>
		/// The raw COM interface. It becomes null after disposal, and every forwarding member
		/// dereferences it without a check.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IBackgroundZone pInterface;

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
		internal BackgroundZone(object p)
		{
			strStack = null;
			pInterface = (IBackgroundZone)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			try
			{
				// Copies the field to a local so the null check and the release act on the same
				// reference. Any exception from ReleaseComObject is swallowed and the field is
				// still cleared, so a second Dispose does nothing.
				IBackgroundZone pLocal = pInterface;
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
				// The constructor sets strStack to null, so this only writes if something else has
				// set it since then.
				Debug.Write(strStack);
			}
			try
			{
				IBackgroundZone pLocal = pInterface;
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
			return pInterface.Rect(Index);
		}

		[SecuritySafeCritical]
		public IPROPOINT Point([In] int Index)
		{
			return pInterface.Point(Index);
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
			BackgroundZone other = obj as BackgroundZone;
			if (other == null)
			{
				return false;
			}
			// Two wrappers compare equal when their UniqueIDs match, even if they hold different
			// COM objects. GetHashCode returns the same ID, which keeps the pair consistent for
			// hash collections.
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

		~BackgroundZone()
		{
			Dispose(false);
		}
	}
}
