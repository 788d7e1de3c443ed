/*
 * Collection of vertical dictionaries, indexed by a VARIANT, with bulk enable and disable.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("68DD7A92-1A03-4401-80D6-8F1E645EF9E3")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IVerticalDictionaries
{
    System.Collections.IEnumerator GetEnumerator();
    IVerticalDictionary this[object Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    void EnableAll();
    void DisableAll();
}
