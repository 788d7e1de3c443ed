/*
 * Exposes the scanner collection over COM, indexed by a VARIANT rather than an int. It adds a
 * config file location, a scanner wizard that takes a native window handle, settings load and
 * save, standard paper sizes, a selection query against a setting manager, and a write-only
 * customer ID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("2FDD61AA-BF43-415F-ABCA-BBB60C2B9AF5")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IScanners
{
    System.Collections.IEnumerator GetEnumerator();
    IScanner this[object Index] { get; }
    int Count { get; }
    SCCFG_LOC ConfigFileLocation { get; set; }
    IEngine Engine { get; }
    void ScannerWizard(string ApplicationName, System.IntPtr hWnd, bool Asynchronously);
    void LoadSettings(string FileName);
    void SaveSettings(string FileName);
    void GetPaperSize(RSDPP PaperFormat, out int Width, out int Height);
    IScanner Selected(ISettingManager Setting);
    string CustomerID { set; }
}
