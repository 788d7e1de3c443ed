/*
 * Wraps an engine link COM object so managed callers can read its name, IID, Capa value,
 * description, image stream and owning Engine. Every member reads straight through pInterface.
 * Disposal releases that object and nulls the field, after which Name, Image and the other
 * forwarding members throw NullReferenceException, so all reads must come before Dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class Link: IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ILink pInterface;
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
		/// <param name="p">Link interface</param>
		[SecuritySafeCritical]
		internal Link(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException if p does not implement ILink, so a wrapper
			// never holds a different interface type.
			pInterface = (ILink) p;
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
			// Clearing the field makes a second Dispose do nothing because the null check skips
			// ReleaseComObject, and release errors are swallowed so disposal never throws.
			pInterface = null;
		}
		[SecuritySafeCritical]
		void ReleaseInterfaceOnFinalize(){
			// strStack is null from the constructor, so this writes only if it is set later.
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

		public string Name
		{
			[SecuritySafeCritical]
			get {return(pInterface.Name);}
		}

		public string IID
		{
			[SecuritySafeCritical]
			get {return(pInterface.IID);}
		}

		public int Capa
		{
			[SecuritySafeCritical]
			get {return(pInterface.Capa);}
		}

		[SecuritySafeCritical]
		public void GetEngine(
			out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		[SecuritySafeCritical]
		public IStream Image(
			[In] [MarshalAs(UnmanagedType.U1)] bool Large)
		{
			return(pInterface.Image(Large));
		}

		public string Description
		{
			[SecuritySafeCritical]
			get {return(pInterface.Description);}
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
			// Keeps the runtime from finalizing this object, so the finalize path does not release
			// the interface a second time.
			GC.SuppressFinalize(this);
		}
	}
}
