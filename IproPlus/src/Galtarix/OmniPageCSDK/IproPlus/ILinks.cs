/*
 * Binds to a link collection that exposes only getters; its GetEnumerator lets foreach walk the
 * links.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("E2358E54-1362-4FED-A135-C622F46C5D74")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ILinks
{
    System.Collections.IEnumerator GetEnumerator();
    ILink this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
}
