using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IConverterEnumValue interfaces into ConverterEnumValue objects.
/// </summary>
internal class ConverterEnumValueWrapper
{
	/// <summary>
	/// Wraps the object in a ConverterEnumValue if it is an IConverterEnumValue, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IConverterEnumValue fall through the cast and are returned
		// unchanged to the caller.
		IConverterEnumValue enumValue = obj as IConverterEnumValue;
		return enumValue != null ? InterfaceToClass(enumValue) : obj;
	}

	/// <summary>
	/// Creates a ConverterEnumValue for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IConverterEnumValue Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static ConverterEnumValue InterfaceToClass(IConverterEnumValue pInterface)
	{
		// A fresh ConverterEnumValue is built for every call; two calls on one interface give
		// distinct objects.
		return pInterface != null ? new ConverterEnumValue(pInterface) : null;
	}
}
