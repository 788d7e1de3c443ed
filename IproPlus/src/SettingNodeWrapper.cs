using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns ISettingNode interfaces into SettingNode objects.
/// </summary>
internal class SettingNodeWrapper
{
	/// <summary>
	/// Wraps the object in a SettingNode if it is an ISettingNode, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not ISettingNode fall through the cast and are returned
		// unchanged.
		ISettingNode node = obj as ISettingNode;
		return node != null ? InterfaceToClass(node) : obj;
	}

	/// <summary>
	/// Creates a SettingNode for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the ISettingNode Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static SettingNode InterfaceToClass(ISettingNode pInterface)
	{
		// A fresh SettingNode is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new SettingNode(pInterface) : null;
	}
}
