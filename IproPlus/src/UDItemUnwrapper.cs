using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns UDItem objects back into their IUDItem interfaces.
/// </summary>
internal class UDItemUnwrapper
{
	/// <summary>
	/// Returns the interface of a UDItem, otherwise the object unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Anything that is not a UDItem, including null, passes through untouched, so mixed
		// argument lists can be unwrapped in one pass.
		UDItem item = obj as UDItem;
		return item != null ? ClassToInterface(item) : obj;
	}

	/// <summary>
	/// Returns the IUDItem interface of the given object, or null when there is none.
	/// </summary>
	/// <param name="pClass">An instance of the UDItem Class.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static IUDItem ClassToInterface(UDItem pClass)
	{
		// Hands back the same interface the wrapper holds, not a copy, so the caller shares it
		// with the UDItem.
		return pClass != null ? pClass.pInterface : null;
	}
}
