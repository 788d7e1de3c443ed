using System;
using System.Diagnostics;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Records where a wrapper was created, so that one finalized without Dispose can tell it.
	/// </summary>
	internal static class CDebugObjects
	{
		/// <summary>
		/// Stores the creation stack in strStack while a debugger is attached; otherwise leaves it
		/// null, so nothing is written on finalization.
		/// </summary>
		internal static void Debug(object o)
		{
			IproPlusClass c = o as IproPlusClass;
			if (c != null && Debugger.IsAttached)
				c.strStack = "Not disposed: " + c.GetType().FullName + Environment.NewLine + Environment.StackTrace + Environment.NewLine;
		}
	}
}
