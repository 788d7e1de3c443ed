/*
 * Maps a COM dual interface, by its fixed GUID, onto a named workflow object with its parameters.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("DDBBE38F-ACB2-4FB5-A277-7F7A28129C98")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFObject
{
	string Name { get; }
	int UniqueID { get; }
	bool Hidden { get; }
	WFPARAMETER[] Parameters { get; }
	/// <summary>
	/// Reads or writes one parameter by name; the values pass as object.
	/// </summary>
	object this[string Name] { get; set; }
	string ClassID { get; }
}
