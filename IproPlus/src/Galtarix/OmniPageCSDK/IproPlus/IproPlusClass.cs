using System.ComponentModel;
using System.Diagnostics;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Base of every wrapper: it gives access to the wrapped engine object and keeps the creation
	/// stack that a wrapper writes out when it is finalized without being disposed.
	/// </summary>
	public abstract class IproPlusClass
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal string strStack;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal abstract object IproPlusInterface { get; }
	}
}
