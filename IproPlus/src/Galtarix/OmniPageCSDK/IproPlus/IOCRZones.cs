/*
 * Exposes a COM collection of a document's OCR zones, indexed by position or looked up by the int
 * unique ID each zone reports.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("D632B142-E141-4B64-B598-3E14448A1B50")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IOCRZones
{
    System.Collections.IEnumerator GetEnumerator();
    IOCRZone this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    IOCRZone ItemByUniqueID(int ID);
}
