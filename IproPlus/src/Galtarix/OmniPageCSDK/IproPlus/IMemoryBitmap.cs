/*
 * Exposes an in-memory bitmap through COM; GetBitmap reads its pixels, image info and palette out
 * together, and PutBitmap writes all three back together.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("DDEF57CC-0B3D-4973-BF18-7EB7F6042701")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IMemoryBitmap
{
    string Name { get; set; }
    IEngine Engine { get; }
    void GetBitmap(out object Bitmap, out IImageInfo ImgInfo, out object Palette);
    void PutBitmap(IImageInfo ImgInfo, object Bitmap, object Palette);
    bool Paletted { get; }
    int UniqueID { get; }
}
