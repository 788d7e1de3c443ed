using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IVerticalDictionary interfaces into VerticalDictionary objects.
/// </summary>
internal class VerticalDictionaryWrapper
{
	/// <summary>
	/// Wraps the object in a VerticalDictionary if it is an IVerticalDictionary, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IVerticalDictionary fall through the cast and are returned
		// unchanged to the caller.
		IVerticalDictionary dictionary = obj as IVerticalDictionary;
		return dictionary != null ? InterfaceToClass(dictionary) : obj;
	}

	/// <summary>
	/// Creates a VerticalDictionary for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IVerticalDictionary Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static VerticalDictionary InterfaceToClass(IVerticalDictionary pInterface)
	{
		// A fresh VerticalDictionary is built for every call; two calls on one interface give
		// distinct wrapper objects.
		return pInterface != null ? new VerticalDictionary(pInterface) : null;
	}
}
