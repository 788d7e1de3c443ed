/*
 * Maps a COM dual interface onto an indexed, countable collection of IWFStep items; foreach works
 * through GetEnumerator.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("CD0CEAEE-0629-40DB-8F44-72F07344F373")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFSteps
{
	System.Collections.IEnumerator GetEnumerator();
	IWFStep this[int Index] { get; }
	int Count { get; }
}
