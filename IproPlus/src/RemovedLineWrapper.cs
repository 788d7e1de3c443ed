using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IRemovedLine interfaces into RemovedLine objects.
/// </summary>
internal class RemovedLineWrapper
{
	/// <summary>
	/// Wraps the object in a RemovedLine if it is an IRemovedLine, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IRemovedLine fall through the cast and are returned
		// unchanged.
		IRemovedLine line = obj as IRemovedLine;
		return line != null ? InterfaceToClass(line) : obj;
	}

	/// <summary>
	/// Creates a RemovedLine for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IRemovedLine Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static RemovedLine InterfaceToClass(IRemovedLine pInterface)
	{
		// A fresh RemovedLine is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new RemovedLine(pInterface) : null;
	}
}
