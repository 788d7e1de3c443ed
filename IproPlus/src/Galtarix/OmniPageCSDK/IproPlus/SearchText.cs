using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// The result of Document.GetFindText: each call of FindText or FindTextEx returns the next match.
	/// </summary>
	public class SearchText : IproPlusClass, IDisposable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ISearchText pInterface;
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
		internal SearchText(object p)
		{
			strStack = null;
			pInterface = (ISearchText) p;
			CDebugObjects.Debug(this);
		}

		/// <summary>
		/// Returns the text of the next match, or null when there is none; Context tells where it is.
		/// </summary>
		[SecuritySafeCritical]
		public string FindText(out FINDTEXTCONTEXT Context)
		{
			return pInterface.FindText(out Context);
		}

		/// <summary>
		/// As FindText, and applies Action to the match.
		/// </summary>
		[SecuritySafeCritical]
		public string FindTextEx(FindTextAction Action, out FINDTEXTCONTEXT Context)
		{
			return pInterface.FindTextEx(Action, out Context);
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
			pInterface = null;
			GC.SuppressFinalize(this);
		}
	}
}
