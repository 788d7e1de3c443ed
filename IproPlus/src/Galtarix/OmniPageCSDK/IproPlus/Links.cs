/*
 * Wraps an engine collection of links and hands out Link wrappers by index or through a
 * LinkEnumerator. It also reports the count and the owning Engine. Every member forwards to
 * pInterface, the COM object this wrapper releases on Dispose before setting the field to null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class Links: IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ILinks pInterface;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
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
		/// <param name="p">Links interface</param>
		[SecuritySafeCritical]
		internal Links(object p)
		{
			strStack = null;
			pInterface = (ILinks) p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		void ReleaseInterface()
		{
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
			// The raw COM enumerator is wrapped in LinkEnumerator so a foreach over this
			// collection yields Link objects. Because new hides the base GetEnumerator, a caller
			// holding an IproPlusClass reference reaches the base member instead.
			return((IEnumerator) new LinkEnumerator(pInterface.GetEnumerator()));
		}

		[SecuritySafeCritical]
		public void GetItem(
			int Index,
			out Link Link)
		{
			// The index goes straight to the COM indexer, and LinkWrapper turns the returned
			// interface into a Link that the caller can Dispose.
			Link = LinkWrapper.InterfaceToClass(pInterface[Index]);
		}

		public int Count
		{
			[SecuritySafeCritical]
			get {return(pInterface.Count);}
		}

		[SecuritySafeCritical]
		public void GetEngine(
			out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}
		/// <summary>
		/// Releases the underlying interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
