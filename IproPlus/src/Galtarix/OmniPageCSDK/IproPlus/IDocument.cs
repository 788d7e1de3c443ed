/*
 * Binds to the engine's COM document object through a dual interface, so calls go through the
 * object's vtable in the order the members are declared here. It gathers the document's
 * collections, a large set of image, zoning and recognition settings held on the document, and the
 * operations that load, scan or import page images, preprocess and zone them, recognize them and
 * write results through an IConverter. Parameters typed object are marshalled as VARIANTs, so the
 * caller picks the kind of value at run time and the engine decides which kinds it accepts.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// The GUID must equal the interface ID the engine's object answers to, because casting a COM
/// object to this interface makes the runtime query it for this ID; with a mismatch the cast fails.
/// </summary>
[Guid("D7D1E6FB-BAF5-414F-B0DB-12B711AB79F9")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocument
{
    IEngine Engine { get; }
    string FileName { get; }
    bool Modified { get; }
    IPages Pages { get; }
    IPage ActivePage { get; }
    IRecognitionLanguages RecognitionLanguages { get; }
    IBarcodeTypes BarcodeTypes { get; }
    IVerticalDictionaries VerticalDictionaries { get; }
    IWFHandler WFHandler { get; }
    IMG_CONVERSION Conversion { get; set; }
    int Brightness { get; set; }
    int BrightnessThreshold { get; set; }
    IMG_CONVERSION Binarization { get; set; }
    IMG_INVERT Inversion { get; set; }
    IMG_RESENH ResEnhancement { get; set; }
    bool FaxCorrection { get; set; }
    bool DownSample { get; set; }
    IMG_ROTATE Rotation { get; set; }
    bool DespeckleMode { get; set; }
    /// <summary>
    /// Deskew is read together with Slope below: IMG_DESKEW_SLOPE deskews by Slope, and
    /// IMG_DESKEW_AUTO uses it as a limit when it is not 0.
    /// </summary>
    IMG_DESKEW Deskew { get; set; }
    int Slope { get; set; }
    IMG_DECOMP DecompMethod { get; set; }
    bool NongriddedTableDetect { get; set; }
    int AutoZoning_Column { get; set; }
    int AutoZoning_Table { get; set; }
    int AutoZoning_Graphics { get; set; }
    bool AutoZoning_Form { get; set; }
    bool MORFax { get; set; }
    FILLINGMETHOD DefaultFillingMethod { get; set; }
    string LanguagePlus { get; set; }
    CHR_FILTER Filter { get; set; }
    string FilterPlus { get; set; }
    HNR_STYLE HNRStyle { get; set; }
    int HNRBoxHeight { get; set; }
    int HNRBoxWidth { get; set; }
    int HNRBoxSpace { get; set; }
    bool HNRSpaceIncluded { get; set; }
    RMTRADEOFF TradeOff { get; set; }
    bool OMRFill { get; set; }
    OMR_FRAME OMRFrame { get; set; }
    OMR_SENSE OMRSensitivity { get; set; }
    bool Check { get; set; }
    bool Correction { get; set; }
    LANGUAGES SpellLanguage { get; set; }
    RECOGNITIONMODULE DefaultRecognitionModule { get; set; }
    string MissingSymbol { get; set; }
    string RejectionSymbol { get; set; }
    /// <summary>
    /// IntPtr keeps the handle pointer-sized, so the value round-trips in both 32-bit and 64-bit
    /// processes.
    /// </summary>
    IntPtr WindowHandle { get; set; }
    bool LookForHeaderFooter { get; set; }
    bool LookForHyperlinks { get; set; }
    bool KeepOriginalImage { get; set; }
    int OCRThreadCount { get; set; }
    RETAINCOLOR RetainColors { get; set; }
    bool KeepOCRImage { get; set; }
    void Open(string DocName);
    void Close();
    void Save(object DocName);
    void SetDefaults();
    void LoadSettings(string SettingFile);
    void SaveSettings(string SettingFile);
    void ClearModified();
    /// <summary>
    /// Both InsertPos and the parameter named IMAGEINDEX are plain ints, so a value of the
    /// IMAGEINDEX enumeration must be cast to int when passed here.
    /// </summary>
    IPage LoadImage(string FileName, int InsertPos, int IMAGEINDEX);
    IPage ScanImage(IScanner UsedScanner, int InsertPos);
    IPage LoadBitmap(IMemoryBitmap Bitmap, int InsertPos);
    /// <summary>
    /// Only FileName and Format are typed; the other five arguments are VARIANTs, whose accepted
    /// kinds and meaning when left out are decided by the engine, not by this declaration.
    /// </summary>
    void SaveImages(string FileName, IMF_FORMAT Format, object MultiPage, object Range, object NumberingBase, object NumberingDigits, object IMAGEINDEX);
    void ImagePreprocess(object Pages);
    void SetPreprocessTemplate(string Name, bool Embedded);
    void GetPreprocessTemplate(out string Name, out bool Embedded);
    void ApplyPreprocessTemplate(string Name, bool Embedded, object Pages);
    void LocateZones(int Flags, object Pages);
    void CDImport(CD_TYPE Type, string Name, string FileName);
    void CDExport(CD_TYPE Type, string Name, string FileName);
    void CDRemove(CD_TYPE Type, string Name);
    int CDCount(CD_TYPE Type);
    string CDName(CD_TYPE Type, int Index);
    void CDSetData(CD_TYPE Type, string Name, object Data);
    object CDGetData(CD_TYPE Type, string Name);
    void ApplyZoneTemplate(string Name, bool Embedded, object Pages);
    void ApplyFormTemplate(string Name, bool Embedded, object Pages);
    void SetTrainingData(string Name, bool Embedded);
    void GetTrainingData(out string Name, out bool Embedded);
    void GetUserDictionary(out string Name, out bool Embedded, out object SectionName);
    void SetUserDictionary(string Name, bool Embedded, object SectionName);
    void Recognize(object Pages);
    void ConvertResults(string FileName, IConverter Converter, object Pages);
    void ExecuteWorkflow(string FileName);
    void SetDropoutColorWeights(int Red, int Green, int Blue);
    void GetDropoutColorWeights(out int Red, out int Green, out int Blue);
    /// <summary>
    /// Color is a uint, the same type IDocumentEvents.FireThumbnailsChanged passes as BackColor.
    /// </summary>
    void SetThumbnailImgInfo(IImageInfo Info, uint Color);
    void GetThumbnailImgInfo(out IImageInfo Info, out uint Color);
    void ProcessPages(object Images, string OutputFileName, IConverter Converter);
    void SetZoneTemplate(string Name, bool Embedded);
    void GetZoneTemplate(out string Name, out bool Embedded);
    /// <summary>
    /// A property declared between methods keeps its vtable slot here; moving or inserting any
    /// member shifts every later slot, and calls would reach the wrong engine function.
    /// </summary>
    string WorkingFileName { get; }
    void CDNameEx(CD_TYPE Type, int Index, out string Name, out string FullPath);
    string Title { get; set; }
    void EnableUIMode(bool Enable);
    bool Active { get; set; }
    ISettingManager SettingManager { get; }
    /// <summary>
    /// An int, matching IDocuments.ItemByUniqueID and the Int32 IDs in IDocumentEvents, so an ID
    /// from an event can be looked up directly.
    /// </summary>
    int UniqueID { get; }
    LANGUAGES UILang { get; set; }
    IStatistics Statistics { get; }
    ISearchText GetFindText(int Page, int Position, object WordList, FINDTEXTFLAG Flags, int WordEnvLen);
    string GetDocumentProperty(DOCUMENT_PROPERTY Type);
    void SetDocumentProperty(DOCUMENT_PROPERTY Type, string Value);
    int ZoningFlags { get; set; }
    bool LegalPleading { get; set; }
    bool SingleLanguageDetection { get; set; }
    void CleanBuffers();
    bool FindBarZones { get; set; }
    bool AutoZoning_FreeForm { get; set; }
}
