/*
 * One vertical dictionary: its language, name, numeric name ID and a settable Enabled flag.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("F8846259-B793-46AC-9E76-6C5FF26BD3C0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IVerticalDictionary
{
    LANGUAGES Language { get; }
    string Name { get; }
    bool Enabled { get; set; }
    IEngine Engine { get; }
    IDocument Document { get; }
    int NameID { get; }
}
