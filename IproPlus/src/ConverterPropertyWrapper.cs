using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IConverterProperty interfaces into ConverterProperty objects.
/// </summary>
internal class ConverterPropertyWrapper
{
	/// <summary>
	/// Wraps the object in a ConverterProperty if it is an IConverterProperty, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IConverterProperty fall through the cast and are returned
		// unchanged to the caller.
		IConverterProperty property = obj as IConverterProperty;
		return property != null ? InterfaceToClass(property) : obj;
	}

	/// <summary>
	/// Creates a ConverterProperty for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IConverterProperty Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static ConverterProperty InterfaceToClass(IConverterProperty pInterface)
	{
		// A fresh ConverterProperty is built for every call; two calls on one interface give
		// distinct objects.
		return pInterface != null ? new ConverterProperty(pInterface) : null;
	}
}
