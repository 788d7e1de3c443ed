/*
 * Describes one line removed from a page image by its start and end coordinates, its width and a
 * vertical flag.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("50917854-46A8-4F24-B1C2-92E5327A0D9E")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IRemovedLine
{
    int StartX { get; }
    int StartY { get; }
    int EndX { get; }
    int EndY { get; }
    int Width { get; }
    bool Vertical { get; }
}
