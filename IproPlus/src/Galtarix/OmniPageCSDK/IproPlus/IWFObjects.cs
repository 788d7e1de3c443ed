/*
 * Maps a COM dual interface onto an indexed, countable collection of IWFObject items.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("621EC742-7D2E-4F37-A7C8-CF6FD9A1C273")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFObjects
{
	System.Collections.IEnumerator GetEnumerator();
	IWFObject this[int Index] { get; }
	int Count { get; }
	/// <summary>
	/// Looks items up by their UniqueID rather than by position.
	/// </summary>
	IWFObject ItemByUniqueID(int ID);
}
