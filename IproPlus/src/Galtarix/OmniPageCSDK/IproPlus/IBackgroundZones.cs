/*
 * Declares the engine's dual COM interface for a collection of background zones, reachable by
 * position or by unique ID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("C0D5E63C-F200-473C-BE9C-8C8B59E99456")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IBackgroundZones
{
    System.Collections.IEnumerator GetEnumerator();
    IBackgroundZone this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    IBackgroundZone ItemByUniqueID(int ID);
}
