/*
 * Wraps an engine matching form template, exposing its name, folder, page numbers, confidence and
 * owning library, and applies the template to a Page. Equality and hashing rest on the engine's
 * UniqueID rather than on the wrapper reference, so two wrappers with the same UniqueID compare
 * equal. Like the other wrappers, it holds a COM object in pInterface until Dispose releases it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	public class MatchingFormTemplate: IproPlusClass, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IMatchingFormTemplate pInterface;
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
		/// <param name="p">Matching from template interface</param>
		[SecuritySafeCritical]
		internal MatchingFormTemplate(object p)
		{
			strStack = null;
			pInterface = (IMatchingFormTemplate) p;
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
		public void GetEngine(
			out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		public nint UniqueID
		{
			[SecuritySafeCritical]
			get { return pInterface.UniqueID; }
		}

		[SecuritySafeCritical]
		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			MatchingFormTemplate other = obj as MatchingFormTemplate;
			if (other == null)
				return(false);

			// Both objects read UniqueID through their interface, so neither may be disposed yet.
			// A null or non-MatchingFormTemplate argument has already returned false before this
			// point.
			return UniqueID == other.UniqueID;
		}

		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// In an unchecked context the cast keeps only the low 32 bits, so a UniqueID of
			// 0x100000005 hashes to 5. Equal IDs still give equal hashes, as Equals needs.
			return (int)UniqueID;
		}

		public string Name
		{
			[SecuritySafeCritical]
			get {return(pInterface.Name);}
		}

		public string Folder
		{
			[SecuritySafeCritical]
			get {return(pInterface.Folder);}
		}

		public int Page
		{
			[SecuritySafeCritical]
			get {return(pInterface.Page);}
		}

		public int Pages
		{
			[SecuritySafeCritical]
			get {return(pInterface.Pages);}
		}

		public int Confidence
		{
			[SecuritySafeCritical]
			get {return(pInterface.Confidence);}
		}

		[SecuritySafeCritical]
		public void GetLibrary(
			out FormTemplateLibrary Library)
		{
			Library = FormTemplateLibraryConverter.InterfaceToClass(pInterface.Library);
		}

		[SecuritySafeCritical]
		public void Apply(
			[In] Page Page)
		{
			// PageUnwrapper turns the page wrapper back into its engine interface before the call.
			pInterface.Apply(PageUnwrapper.ClassToInterface(Page));
		}
		/// <summary>
		/// Releases the underlying interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Dispose(true) releases immediately, while the false branch is the finalize path and
			// also writes strStack when it is set.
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
