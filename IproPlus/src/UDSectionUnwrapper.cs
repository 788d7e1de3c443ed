using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns UDSection objects back into their IUDSection interfaces.
/// </summary>
internal class UDSectionUnwrapper
{
	/// <summary>
	/// Returns the interface of a UDSection, otherwise the object unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects of other types are returned unchanged rather than rejected.
		UDSection section = obj as UDSection;
		return section != null ? ClassToInterface(section) : obj;
	}

	/// <summary>
	/// Returns the IUDSection interface of the given object, or null when there is none.
	/// </summary>
	/// <param name="pClass">An instance of the UDSection Class.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static IUDSection ClassToInterface(UDSection pClass)
	{
		// Returns the wrapped interface itself, so the UDSection and the caller now share it.
		return pClass != null ? pClass.pInterface : null;
	}
}
