/*
 * Exposes a COM collection of memory bitmaps: Add builds one from image info, pixel data and
 * palette, Remove takes the item as a VARIANT, and RemoveAll empties the set.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("8954492D-9434-4A31-B822-394D362F7ACE")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IMemoryBitmaps
{
    System.Collections.IEnumerator GetEnumerator();
    IMemoryBitmap this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IMemoryBitmap Add(IImageInfo ImgInfo, object Bitmap, object Palette);
    void Remove(object Item);
    void RemoveAll();
}
