/*
 * Declares the COM dual interface for one page of a document: its image, zones, statistics, state
 * flags and note, and operations for preprocessing, templates, zoning, recognition, custom data
 * and conversion. Because it is ComImport and dual, calls go through vtable slots in declaration
 * order, and each property accessor takes its own slot. Inserting, removing or reordering members
 * here therefore misroutes every later call.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("2007D277-CE09-4227-81F3-B03C400B4ADB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IPage
{
    int PageNumber { get; }
    bool Active { get; }
    bool Preprocessed { get; }
    bool Recognized { get; }
    IImage Image { get; }
    IUserZones UserZones { get; }
    IOCRZones OCRZones { get; }
    IStatistics Statistics { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    int FrameCount { get; }
    /// <summary>
    /// Both selectors travel as VARIANTs; CharacterArray returns an array of structures rather than
    /// the ICharacters collection.
    /// </summary>
    ICharacters Characters(object OCRZoneIndex, object CellNumber);
    IPROCHARACTER[] CharacterArray(object OCRZoneIndex, object CellNumber);
    bool Selected { get; set; }
    string Note { get; set; }
    bool FindAdditionalZones { get; set; }
    void SaveImage(string FileName, IMF_FORMAT Format, IMAGEINDEX IMAGEINDEX, bool Append);
    /// <summary>
    /// [In] ref passes the rectangle by reference but marshals it inward only, so a change the
    /// engine makes to it is not copied back.
    /// </summary>
    void SaveImageArea(string FileName, IMF_FORMAT Format, [In] ref IPRORECT Rect, IMAGEINDEX IMAGEINDEX, bool Append);
    IRemovedLines RemoveLines();
    void ImagePreprocess();
    void ApplyPreprocessTemplate(string Name, bool Embedded);
    void ApplyZoneTemplate(string Name, bool Embedded);
    void ApplyFormTemplate(string Name, bool Embedded);
    void SaveFormTemplate(string Name, bool Embedded);
    /// <summary>
    /// The zone type is the return value, and the suggested rectangle comes back through the out
    /// parameter.
    /// </summary>
    ZONETYPE RecommendUserZone(int x, int y, out IPRORECT Rect);
    void LocateZones(int Flags);
    void CreateFormTemplate();
    void Recognize();
    void ConvertResults(string FileName, IConverter Converter);
    void CDRemove(CD_TYPE Type, string Name);
    int CDCount(CD_TYPE Type);
    string CDName(CD_TYPE Type, int Index);
    void CDSetData(CD_TYPE Type, string Name, object Data);
    object CDGetData(CD_TYPE Type, string Name);
    void CopyPage(IDocument Document, object PageIndex);
    void MovePage(IDocument Document, object PageIndex);
    void DetectFillingMethod();
    /// <summary>
    /// The three weights come back as out values, and Rect is inbound only, as in SaveImageArea.
    /// </summary>
    void DetectDropoutColorWeights(out int WRed, out int WGreen, out int WBlue, [In] ref IPRORECT Rect, IMAGEINDEX CSImgIndex);
    IPROFRAME GetFrameInfo(int Index, IMAGEINDEX Image);
    void ConvertToDirectTXT(string FileName, DTXTOUTPUTFORMATS Format);
    bool KeepZoneOrder { get; set; }
    bool Bookmarked { get; set; }
    int State { get; }
    int UniqueID { get; }
    IBackgroundZones BackgroundZones { get; }
    PREPROCINFO PreprocessInfo { get; }
    LANGUAGES[] Language { get; }
    string CheckFormTemplate();
    DOCCLASSIFICATIONINFO[] ClassificationInfo { get; }
    /// <summary>
    /// Both methods return a name string and hand the numeric details back through out parameters.
    /// </summary>
    string GetClassificationProject(out int Confidence, out int ClassCount);
    string GetAppliedTemplate(out int Confidence, out int PageNumber);
}
