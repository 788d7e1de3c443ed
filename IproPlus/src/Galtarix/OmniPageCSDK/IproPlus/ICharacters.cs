/*
 * Declares the dual COM collection of characters indexed by position, which also exposes its OCR
 * zone index and cell number.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("83E84016-8E6F-47D8-82EA-8257598F9967")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ICharacters
{
    System.Collections.IEnumerator GetEnumerator();
    ICharacter this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    int OCRZoneIndex { get; }
    int CellNumber { get; }
}
