using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IUDItem interfaces into UDItem objects.
/// </summary>
internal class UDItemWrapper
{
	/// <summary>
	/// Wraps the object in a UDItem if it is an IUDItem, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// The as cast yields null both for a null input and for any other type, so both fall
		// through and come back unchanged.
		IUDItem item = obj as IUDItem;
		return item != null ? InterfaceToClass(item) : obj;
	}

	/// <summary>
	/// Creates a UDItem for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IUDItem Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static UDItem InterfaceToClass(IUDItem pInterface)
	{
		// A new wrapper is made on every call, so two calls for one interface give two distinct
		// UDItem objects.
		return pInterface != null ? new UDItem(pInterface) : null;
	}
}
