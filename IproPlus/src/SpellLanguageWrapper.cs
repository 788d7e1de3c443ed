using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns ISpellLanguage interfaces into SpellLanguage objects.
/// </summary>
internal class SpellLanguageWrapper
{
	/// <summary>
	/// Wraps the object in a SpellLanguage if it is an ISpellLanguage, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not ISpellLanguage fall through the cast and are returned
		// unchanged.
		ISpellLanguage language = obj as ISpellLanguage;
		return language != null ? InterfaceToClass(language) : obj;
	}

	/// <summary>
	/// Creates a SpellLanguage for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the ISpellLanguage Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static SpellLanguage InterfaceToClass(ISpellLanguage pInterface)
	{
		// A fresh SpellLanguage is built for every call; two calls on one interface give distinct
		// wrapper objects.
		return pInterface != null ? new SpellLanguage(pInterface) : null;
	}
}
