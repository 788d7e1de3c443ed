/*
 * Binds to the engine's collection of image files through a dual COM interface. Files are added by
 * name or created from a memory bitmap or from a page of another file, and three IPROSIZE
 * properties are read and set on the collection.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("196E5ADF-FF84-408E-9B67-41A5EEA51029")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IImageFiles
{
    System.Collections.IEnumerator GetEnumerator();
    IImageFile this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IImageFile Add(string FileName);
    void Remove(object Item);
    void RemoveAll();
    IImageFile CreateImageFromBitmap(string FileName, IMF_FORMAT Format, IMemoryBitmap Bitmap);
    IImageFile CreateImageFromPage(string FileName, IMF_FORMAT Format, IImageFile Image, int Page);
    IPROSIZE MaxPix { get; set; }
    IPROSIZE MaxInch { get; set; }
    IPROSIZE MinPix { get; set; }
}
