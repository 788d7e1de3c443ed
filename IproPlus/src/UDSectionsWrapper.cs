using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IUDSections interfaces into UDSections collections.
/// </summary>
internal class UDSectionsWrapper
{
	/// <summary>
	/// Creates a UDSections collection for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IUDSections Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static UDSections InterfaceToClass(IUDSections pInterface)
	{
		// A null interface yields null rather than an empty UDSections collection; callers must
		// test for it.
		return pInterface != null ? new UDSections(pInterface) : null;
	}
}
