/*
 * Read-only COM collection of spell languages, enumerable or indexed by position.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("90E565CA-0AF7-489B-8B83-C94E8208CBE1")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ISpellLanguages
{
    System.Collections.IEnumerator GetEnumerator();
    ISpellLanguage this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
}
