using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IUDSection interfaces into UDSection objects.
/// </summary>
internal class UDSectionWrapper
{
	/// <summary>
	/// Wraps the object in a UDSection if it is an IUDSection, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// A null input or any non-IUDSection object is returned as is, so callers may pass mixed
		// values.
		IUDSection section = obj as IUDSection;
		return section != null ? InterfaceToClass(section) : obj;
	}

	/// <summary>
	/// Creates a UDSection for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IUDSection Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static UDSection InterfaceToClass(IUDSection pInterface)
	{
		// Each call builds a new UDSection around the same interface; wrappers are not cached or
		// reused.
		return pInterface != null ? new UDSection(pInterface) : null;
	}
}
