/*
 * Declares the dual COM collection of barcode types indexed by position, with the methods
 * EnableAll and DisableAll.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("53DE1DF5-E7DD-4D6E-B025-C21F37B58FA2")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IBarcodeTypes
{
    System.Collections.IEnumerator GetEnumerator();
    IBarcodeType this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    void EnableAll();
    void DisableAll();
}
