/*
 * Declares the dual COM interface of one barcode symbology, whose Enabled flag is both readable
 * and settable.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("8ACB20EA-731A-4B9E-BD29-64AD704D331E")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IBarcodeType
{
    BAR_TYPE ID { get; }
    string Name { get; }
    bool Enabled { get; set; }
    IEngine Engine { get; }
    IDocument Document { get; }
}
