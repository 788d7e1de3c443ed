/*
 * Wraps a COM IVerticalDictionary object so callers can read its language, name, name ID and
 * enabled flag, and reach its engine and document through managed wrapper classes. Each property
 * forwards straight to the held interface, so none of them work once disposal has cleared it.
 * Dispose(true) releases the COM reference and suppresses finalization, while the false path also
 * writes strStack to debug output when it is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class VerticalDictionary : IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IVerticalDictionary pInterface;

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
		internal VerticalDictionary(object p)
		{
		    strStack = null;
			// The cast throws if p does not implement IVerticalDictionary; a null p leaves the
			// field null.
			pInterface = (IVerticalDictionary)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
	        try
	        {
	          IVerticalDictionary pLocal = pInterface;
	          if (pLocal != null)
	          {
	            // Any exception from the release is swallowed so that the field is still cleared
	            // below.
	            Marshal.ReleaseComObject(pLocal);
	          }
	        }
	        catch (Exception)
	 		{
	 		}
	        // Clearing the field turns a repeated release call into a no-op, because of the null
	        // check above.
	        pInterface = null;
		}

		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
		    if (strStack != null)
		    {
		      Debug.Write(strStack);
		    }
		    try
		    {
		      IVerticalDictionary pLocal = pInterface;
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

	    public LANGUAGES Language
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Language;
	      }
	    }

	    public string Name
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Name;
	      }
	    }

	    public bool Enabled
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.Enabled;
	      }
	      [SecuritySafeCritical]
	      [param: MarshalAs(UnmanagedType.U1)]
	      set
	      {
	        pInterface.Enabled = value;
	      }
	    }

	    [SecuritySafeCritical]
	    public void GetEngine(out Engine Engine)
		{
	      // Turns the raw COM engine returned by the interface into its managed wrapper class.
	      Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	    }

	    [SecuritySafeCritical]
	    public void GetDocument(out Document Document)
		{
	      Document = DocumentConverter.InterfaceToClass(pInterface.Document);
	    }

	    public int NameID
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.NameID;
	      }
	    }

	    [HandleProcessCorruptedStateExceptions]
	    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		    // Only the public Dispose passes true; a false argument takes the finalize path, which
		    // writes strStack first.
		    if (disposing)
		    {
		        ReleaseInterface();
		    }
		    else
		    {
		        ReleaseInterfaceOnFinalize();
		    }
		}

		public void Dispose()
		{
			Dispose(true);
			// Stops the runtime from finalizing this object, since its COM reference has already
			// been released.
			GC.SuppressFinalize(this);
		}
	}
}
