using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Base of the event sinks handed to the engine's connection points. AddRef and Release keep the
	/// reference count of an object that the engine passes with an event; a managed object needs
	/// neither and passes through.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	internal class CEventClass
	{
		internal static object AddRef(object o)
		{
			if (o == null || !Marshal.IsComObject(o))
				return o;
			System.IntPtr p = Marshal.GetIUnknownForObject(o);
			try
			{
				// The runtime callable wrapper is the same object; getting it again counts one
				// more reference, which the handler's wrapper releases on Dispose.
				return Marshal.GetObjectForIUnknown(p);
			}
			finally
			{
				Marshal.Release(p);
			}
		}

		internal static void Release(object o)
		{
			if (o != null && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}
	}
}
