/*
 * Binds to an image file through a dual COM interface in which most calls name the page they work
 * on. It reads format, info and palette, saves a page or an area, and makes memory bitmaps. It
 * also adds, replaces or deletes pages and runs image operations such as rotation, deskew,
 * binarization and geometric transforms.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("7E052541-7C9B-4824-BA0F-6C04DB393C37")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IImageFile
{
    string FileName { get; }
    string Name { get; set; }
    bool AlwaysOpen { get; set; }
    int PageCount { get; }
    IMF_FORMAT Format(int Page);
    IImageInfo Info(int Page);
    bool Paletted(int Page);
    object GetPalette(int Page);
    void SetPalette(int Page, object Palette);
    IEngine Engine { get; }
    void SaveAs(string FileName, IMF_FORMAT Format, int Page);
    void SaveArea(string FileName, IMF_FORMAT Format, int Page, ref IPRORECT Rect);
    IMemoryBitmap CreateMemoryBitmap(int Page);
    IMemoryBitmap CreateMemoryBitmapArea(int Page, ref IPRORECT Rect);
    void CreatePage(IImageInfo Info, int Page, IMF_FORMAT DstFormat);
    void CreatePageFromBitmap(IMemoryBitmap Bitmap, int Page, IMF_FORMAT DstFormat);
    void UpdatePageFromBitmap(IMemoryBitmap Bitmap, int Page, IMF_FORMAT DstFormat);
    /// <summary>
    /// AppendPage, InsertPage and UpdatePage each take a source file, a source page and a target
    /// format.
    /// </summary>
    void AppendPage(IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat);
    void InsertPage(int Page, IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat);
    void UpdatePage(int Page, IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat);
    void DeletePage(int Page);
    void Pack();
    bool IsBlank(int Page);
    void Clear(ref IPRORECT Rect, int Page);
    void Invert(ref IPRORECT Rect, int Page);
    void Rotate(IMG_ROTATE Rotation, int Page);
    void Transform(int BitsPerPixel, ref IPROSIZE Size, int Page);
    void TransformPalette(ref IPROSIZE Size, int Page);
    void TransformByPoints(object Original, object Transformed, ref IPROSIZE Size, int Page);
    /// <summary>
    /// The matrix coefficients are passed row by row, from M00 to M21, and Size is passed by
    /// reference.
    /// </summary>
    void TransformByMatrix(double M00, double M01, double M02, double M10, double M11, double M12, double M20, double M21, ref IPROSIZE Size, int Page);
    void Convert2BW(IMG_CONVERSION Conversion, int Brightness, int Threshold, IMG_RESENH ResolEnh, int Page);
    /// <summary>
    /// The slope comes back through an out int, the type Deskew takes for the same page.
    /// </summary>
    IMG_ROTATE DetectSkew(out int Slope, int Page);
    void Deskew(int Slope, int Page);
    void Deskew3D(int Page);
    void Despeckle(int Page);
    IRemovedLines RemoveLines(ref IPRORECT Rect, int Page);
    int UniqueID { get; }
}
