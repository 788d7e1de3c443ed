using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IConverter interfaces into Converter objects.
/// </summary>
internal class ConverterWrapper
{
	/// <summary>
	/// Wraps the object in a Converter if it is an IConverter, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IConverter fall through the cast and are returned
		// unchanged.
		IConverter converter = obj as IConverter;
		return converter != null ? InterfaceToClass(converter) : obj;
	}

	/// <summary>
	/// Creates a Converter for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IConverter Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static Converter InterfaceToClass(IConverter pInterface)
	{
		// A fresh Converter is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new Converter(pInterface) : null;
	}
}
