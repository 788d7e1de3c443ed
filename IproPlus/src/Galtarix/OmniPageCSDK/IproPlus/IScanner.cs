/*
 * Controls one scanner over COM: capability queries, current settings, brightness and contrast,
 * paper and scan-area geometry, feeder handling and page scanning. Init and ScanPages take an
 * Asynchronously flag, and IScannerEvents declares matching finish callbacks that carry an error
 * code. Settings can be saved to and loaded from files or exchanged with a setting manager. As a
 * dual ComImport interface, its members bind by vtable slot in declaration order, so their order
 * must not change.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("E02F0E61-9C89-420D-9555-C7F1F3CE85D6")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IScanner
{
    string Name { get; }
    string Version { get; }
    bool Initialized { get; }
    bool Scanning { get; }
    /// <summary>
    /// Each Available property shares its enum type with a settable property below, such as
    /// AvailablePaperSources and PaperSource.
    /// </summary>
    RSDST AvailableUIModes { get; }
    RSDPS AvailablePaperSources { get; }
    RSDPS PaperSource { get; set; }
    RSDPS AvailableADFModes { get; }
    RSDPS ADFMode { get; set; }
    RSDDX AvailableDuplexModes { get; }
    RSDDX DuplexMode { get; set; }
    RSDRS AvailableResolutions { get; }
    int Resolution { get; set; }
    RSDOR AvailableOrientations { get; }
    RSDOR Orientation { get; set; }
    bool AvailableAutoBrightness { get; }
    int BrightnessMax { get; }
    int BrightnessDefault { get; }
    int GetBrightness(bool Percent);
    void SetBrightness(bool Percent, int Brightness);
    int ContrastMax { get; }
    int ContrastDefault { get; }
    int GetContrast(bool Percent);
    void SetContrast(bool Percent, int Contrast);
    RSDII AvailableColorModes { get; }
    RSDII ColorMode { get; set; }
    RSDLC AvailableDropouts { get; }
    RSDLC Dropout { get; set; }
    RSDAS ADFStatus { get; }
    IEngine Engine { get; }
    void Init(bool Asynchronously, string FileName);
    void SetDefaults();
    void SaveSettings(string FileName);
    void LoadSettings(string FileName);
    void ResetScanner();
    void ReserveScanner();
    void ReleaseScanner();
    /// <summary>
    /// GetUIMode returns the mode and reports Keep as an out value, and SetUIMode takes both back
    /// in.
    /// </summary>
    RSDST GetUIMode(out bool Keep);
    void SetUIMode(RSDST UIMode, bool Keep);
    void GetScannerSize(out int Width, out int Height);
    void GetFlatbedSize(out int Width, out int Height);
    void GetADFSize(out int Width, out int Height);
    void GetTransparencySize(out int Width, out int Height);
    bool IsPaperSizeSupported(RSDPP PaperSize, bool Portrait, RSDPS PaperSource);
    void SetPaperSize(int Width, int Height);
    void GetPaperSize(out int Width, out int Height);
    /// <summary>
    /// The scan area is given as left, top, width and height, and GetScanArea reads it back in the
    /// same order through out parameters.
    /// </summary>
    void SetScanArea(int left, int top, int Width, int Height);
    void GetScanArea(out int left, out int top, out int Width, out int Height);
    void PreloadADF();
    void UnloadADF();
    void ReloadADF();
    void ScanPages(string FileName, IMF_FORMAT Format, bool Asynchronously, bool Append);
    bool PaperSizeAdjustable { get; }
    bool MarginsAdjustable { get; }
    void GetStandardPaperSize(RSDPP PaperSize, out int Width, out int Height);
    IScanner CloneAt(ISettingManager SettingManager);
    void CopyTo(ISettingManager SettingManager);
    void CopyFrom(ISettingManager SettingManager);
    void Select();
    bool Selected { get; }
    RSDSUPPORTEDPAPER[] SupportedPapers(RSDPS PaperSource);
    void Unselect();
}
