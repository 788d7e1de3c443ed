using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus{
	///	<summary>
	/// Contains information about a removed line.
	/// </summary>
	/// 
	public class RemovedLine : IproPlusClass, IDisposable 
	{
		/// <summary>
		/// Owned COM reference. It is cleared on release, after which the properties throw
		/// NullReferenceException.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IRemovedLine pInterface;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override object IproPlusInterface 
		{
			[SecuritySafeCritical]
			get 
			{
				// Raw COM object, for shared code that handles wrappers generically.
				return(pInterface);
			}
		}

		/// <summary>
		/// Constructor.
		///</summary>
		/// <param name="p">Removed line interface</param>
		[SecuritySafeCritical]
		internal RemovedLine(object p)
		{
			// Cleared so the finalizer writes a trace only if one is stored later.
			strStack = null;
			// A null argument is accepted. A wrong type throws InvalidCastException before
			// registration.
			pInterface = (IRemovedLine) p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		void ReleaseInterface()
		{
			// Release errors are ignored and the field is still cleared, so a second Dispose does
			// nothing.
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
			// On the finalizer path, any stored stack trace is written to the debug output first.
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

		/// <summary>
		/// Starting point in a line, x coordinate.
		/// </summary>

		public int StartX
		{
			// Each coordinate read is a separate call into the engine.
			[SecuritySafeCritical]
			get {return(pInterface.StartX);}
		}

		/// <summary>
		/// Starting point in a line, y coordinate.
		/// </summary>

		public int StartY
		{
			[SecuritySafeCritical]
			get {return(pInterface.StartY);}
		}

		/// <summary>
		/// Ending  point in a line, x coordinate.
		/// </summary>

		public int EndX
		{
			[SecuritySafeCritical]
			get {return(pInterface.EndX);}
		}

		/// <summary>
		/// Ending  point in a line, y coordinate.
		/// </summary>

		public int EndY
		{
			[SecuritySafeCritical]
			get {return(pInterface.EndY);}
		}

		/// <summary>
		/// Width of a line.
		/// </summary>

		public int Width
		{
			[SecuritySafeCritical]
			get {return(pInterface.Width);}
		}

		/// <summary>
		/// Is a true if line is vertical
		/// </summary>

		public bool Vertical
		{
			// Marshalled as a one-byte boolean to match the engine's signature.
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get {return(pInterface.Vertical);}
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
			// Finalization is suppressed only after a completed release.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
