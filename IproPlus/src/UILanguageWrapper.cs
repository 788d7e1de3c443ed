using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IUILanguage interfaces into UILanguage objects.
/// </summary>
internal class UILanguageWrapper
{
	/// <summary>
	/// Wraps the object in a UILanguage if it is an IUILanguage, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IUILanguage fall through the cast and are returned
		// unchanged.
		IUILanguage language = obj as IUILanguage;
		return language != null ? InterfaceToClass(language) : obj;
	}

	/// <summary>
	/// Creates a UILanguage for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IUILanguage Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static UILanguage InterfaceToClass(IUILanguage pInterface)
	{
		// A fresh UILanguage is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new UILanguage(pInterface) : null;
	}
}
