/*
 * Binds to a page image through a dual COM interface. It reads the image's info and palette for a
 * chosen IMAGEINDEX and runs operations on the image: deskew, despeckle, rotation, binarization,
 * cropping, punch-hole and line removal, and copying or merging areas from another IImage.
 * Rendering goes to a device context or to a new IMemoryBitmap.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("61FBD520-35D6-4346-B881-A277E86D66AB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IImage
{
    IImageInfo ImageInfo(IMAGEINDEX Image);
    bool Paletted(IMAGEINDEX Image);
    object Palette(IMAGEINDEX Image);
    IEngine Engine { get; }
    IDocument Document { get; }
    IPROSIZE Resolution { get; set; }
    bool MatchFileFormat(IMF_FORMAT ImgFileFormat);
    IMemoryBitmap GetToMemory(IMAGEINDEX Image, ref IPRORECT Rect);
    /// <summary>
    /// Maps a point between two IMAGEINDEX versions of the image; the point is passed by reference
    /// and the mapped point is returned.
    /// </summary>
    IPROPOINT TransformCoordinates(IMAGEINDEX SrcImage, ref IPROPOINT Point, IMAGEINDEX DstImage);
    bool IsBlank();
    /// <summary>
    /// Returns an IMG_ROTATE and gives the slope through an out int, the same types Rotate and
    /// Deskew take, so the results can be passed straight on.
    /// </summary>
    IMG_ROTATE DetectSkew(out int Slope);
    void Deskew(int Slope);
    void Despeckle();
    void Invert(ref IPRORECT Rect);
    void Rotate(IMG_ROTATE Rotation);
    void Convert2BW(IMG_CONVERSION Conversion, int Brightness, int Threshold, IMG_RESENH ResolEnh);
    void Render(IntPtr DC, IPRORECT SourceRect, IPRORECT DestRect, IMAGEINDEX Image);
    IMemoryBitmap RenderToMemory(IPRORECT SourceRect, IPROSIZE DestSize, IMAGEINDEX Image);
    void GetOrigin(out string Source, out int PageNamber);
    void DespeckleByMethod(ref IPRORECT Rect, DESPECKLE_METHOD Method, int Level);
    /// <summary>
    /// The holes that are found come back as an IPRORECT array, the type RemovePunchHoles takes.
    /// </summary>
    IPRORECT[] DetectPunchHoles(IPRORECT[] ROIs, int MinDiameter, int MaxDiameter);
    void RemovePunchHoles(IPRORECT[] Holes);
    void RemoveBorders(int MaxWidth);
    void AutoCrop(int LeftRightMargin, int TopBottomMargin, int Flags);
    void Erode(ERO_DIL_TYPE Type);
    void Dilate(ERO_DIL_TYPE Type);
    void Convert(int BitsPerPixel, int Flags);
    void Fill(ref IPRORECT Rect, uint Color, FILLAREA_FLAGS Flags);
    IMemoryBitmap RenderToMemoryByParams(IPRORECT SourceRect, IPROSIZE DestSize, IMAGEINDEX Image, IMG_STRETCHMODE StretchMode, IMG_LINEORDER LineOrder, IMG_RGBORDER RGBOrder, bool Strict);
    void Copy(ref IPRORECT RectTarget, IImage ImageSource, ref IPRORECT RectSource);
    void Merge(ref IPRORECT RectTarget, IImage ImageSource, ref IPRORECT RectSource, uint Color);
    IRemovedLines RemoveLines(ref IPRORECT Rect);
    IPRORECT[] LocateHandWriting(ref IPRORECT Rect);
}
