using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IConverterEnumValues interfaces into ConverterEnumValues collections.
/// </summary>
internal class ConverterEnumValuesWrapper
{
	/// <summary>
	/// Creates a ConverterEnumValues collection for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IConverterEnumValues Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static ConverterEnumValues InterfaceToClass(IConverterEnumValues pInterface)
	{
		// A null interface yields null rather than an empty ConverterEnumValues collection, so
		// callers must check for null before use.
		return pInterface != null ? new ConverterEnumValues(pInterface) : null;
	}
}
