using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IModuleInfo interfaces into ModuleInfo objects.
/// </summary>
internal class ModuleInfoWrapper
{
	/// <summary>
	/// Wraps the object in a ModuleInfo if it is an IModuleInfo, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IModuleInfo fall through the cast and are returned
		// unchanged.
		IModuleInfo moduleInfo = obj as IModuleInfo;
		return moduleInfo != null ? InterfaceToClass(moduleInfo) : obj;
	}

	/// <summary>
	/// Creates a ModuleInfo for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IModuleInfo Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static ModuleInfo InterfaceToClass(IModuleInfo pInterface)
	{
		// A fresh ModuleInfo is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new ModuleInfo(pInterface) : null;
	}
}
