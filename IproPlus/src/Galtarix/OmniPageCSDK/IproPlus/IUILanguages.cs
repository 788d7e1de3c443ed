/*
 * Read-only COM collection of user interface languages, enumerable or indexed by position.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("16FFD6C0-4355-4E38-8C41-4B383FAFA17E")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUILanguages
{
    System.Collections.IEnumerator GetEnumerator();
    IUILanguage this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
}
