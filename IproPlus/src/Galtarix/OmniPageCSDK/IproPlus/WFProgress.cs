/*
 * Wraps the workflow-progress interface that the engine hands in as a plain object, and gives it
 * to the base class through IproPlusInterface until Dispose releases it and clears the reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Progress of a running engine workflow.
	/// </summary>
	public class WFProgress : IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IWFProgress pInterface;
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
		internal WFProgress(object p)
		{
			strStack = null;
			// The cast throws InvalidCastException when p does not implement IWFProgress.
			pInterface = (IWFProgress) p;
			CDebugObjects.Debug(this);
		}

		/// <summary>
		/// Releases the underlying interface; release errors are ignored.
		/// </summary>
		[SecuritySafeCritical]
		public void Dispose()
		{
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			// Cleared so a second Dispose skips the release and IproPlusInterface then returns
			// null.
			pInterface = null;
			GC.SuppressFinalize(this);
		}
	}
}
