using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IBarcodeType interfaces into BarcodeType objects.
/// </summary>
internal class BarcodeTypeWrapper
{
	/// <summary>
	/// Wraps the object in a BarcodeType if it is an IBarcodeType, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IBarcodeType fall through the cast and are returned
		// unchanged.
		IBarcodeType barcodeType = obj as IBarcodeType;
		return barcodeType != null ? InterfaceToClass(barcodeType) : obj;
	}

	/// <summary>
	/// Creates a BarcodeType for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IBarcodeType Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static BarcodeType InterfaceToClass(IBarcodeType pInterface)
	{
		// A fresh BarcodeType is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new BarcodeType(pInterface) : null;
	}
}
