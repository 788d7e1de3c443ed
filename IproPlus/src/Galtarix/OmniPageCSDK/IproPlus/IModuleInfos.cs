/*
 * Read-only COM collection of module info entries, enumerable or indexed by position.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("7E3A7368-838D-4004-9597-674F78DD1702")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IModuleInfos
{
    System.Collections.IEnumerator GetEnumerator();
    IModuleInfo this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
}
