using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	///	<summary>
	/// Contains information about the removed lines in an image.
	/// </summary>

	public class RemovedLines: IproPlusClass, IDisposable
	{
		/// <summary>
		/// Owned COM collection reference. It is null after release.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IRemovedLines pInterface;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object IproPlusInterface 
		{
			[SecuritySafeCritical]
			get 
			{
				return(pInterface);
			}
		}

		/// <summary>
		/// Constructor.
		///</summary>
		/// <param name="p">Removed lines interface</param>
		[SecuritySafeCritical]
		internal RemovedLines(object p)
		{
			// Cleared so the finalizer writes a trace only if one is stored later.
			strStack = null;
			// A wrong type throws InvalidCastException; null leaves the wrapper unusable.
			pInterface = (IRemovedLines) p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		void ReleaseInterface()
		{
			// Release errors are ignored and the field is still nulled, so Dispose can be
			// repeated.
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			pInterface = null;
		}
		[SecuritySafeCritical]
		void ReleaseInterfaceOnFinalize(){
			// Any stored stack trace is written to the debug output before the finalizer releases.
			if (strStack != null)
				Debug.Write(strStack);
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			pInterface = null;
		}

		[SecuritySafeCritical]
		public new IEnumerator GetEnumerator()
		{
			// Each removed line is wrapped lazily by RemovedLineEnumerator.
			return((IEnumerator) new RemovedLineEnumerator(pInterface.GetEnumerator()));
		}

		/// <summary>
		/// Retrieves an item in the collection by index.
		/// </summary>
		/// <param name="Index">
		/// Index for item.
		/// </param>
		/// <param name="RemovedLine">
		/// Object RemovedLine associated with the specified index.
		/// </param>
		[SecuritySafeCritical]
		public void GetItem(
			int Index,
			out RemovedLine RemovedLine)
		{
			// Index is passed unchecked to the engine, which handles out-of-range values. Each
			// call yields a new wrapper owned by the caller.
			RemovedLine = RemovedLineWrapper.InterfaceToClass(pInterface[Index]);
		}

		/// <summary>
		/// Retrieves the number of items contained in the collection.
		/// </summary>

		public int Count
		{
			[SecuritySafeCritical]
			get {return(pInterface.Count);}
		}
		/// <summary>
		/// Releases the underlying interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// True comes from Dispose; false comes from finalization.
			if (disposing)
				ReleaseInterface();
			else
			{
                try
                {
                    ReleaseInterfaceOnFinalize();
                }
                finally
                {
                }
			}
		}
		/// <summary>
		/// Calls Dispose 
		/// </summary>
		public new void Dispose()
		{
			// Finalization is suppressed only after the release.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
