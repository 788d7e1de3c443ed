/*
 * Binds to an image's size, resolution and pixel depth through a dual COM interface; only
 * BytesPerLine cannot be set.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("C69817E7-80C2-42C8-A62E-B2DA18AA7B35")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IImageInfo
{
    int Width { get; set; }
    int Height { get; set; }
    int DPIX { get; set; }
    int DPIY { get; set; }
    int BytesPerLine { get; }
    int BitsPerPixel { get; set; }
}
