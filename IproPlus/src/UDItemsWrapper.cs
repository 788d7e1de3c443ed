using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IUDItems interfaces into UDItems collections.
/// </summary>
internal class UDItemsWrapper
{
	/// <summary>
	/// Creates a UDItems collection for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IUDItems Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static UDItems InterfaceToClass(IUDItems pInterface)
	{
		// A null interface gives a null collection instead of an empty one, so callers must check
		// for null.
		return pInterface != null ? new UDItems(pInterface) : null;
	}
}
