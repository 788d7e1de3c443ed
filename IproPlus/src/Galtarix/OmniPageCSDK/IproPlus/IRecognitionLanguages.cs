/*
 * Exposes the recognition language collection with bulk enable and disable. The two character
 * queries take an array of 16-bit character codes and return a bool array.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("AFD4C8F4-DF8B-428C-B025-AD830D7DADF5")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IRecognitionLanguages
{
    System.Collections.IEnumerator GetEnumerator();
    IRecognitionLanguage this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    void DisableAll();
    void EnableAll();
    bool[] SupportedCharacters(ushort[] Characters);
    bool[] EnabledCharacters(ushort[] Characters);
}
