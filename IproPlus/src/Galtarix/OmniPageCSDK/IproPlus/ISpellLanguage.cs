/*
 * Identifies one spell language over COM by its LANGUAGES value and owning engine.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("F7B928DA-B74C-4722-AC21-C50F26E84086")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ISpellLanguage
{
    LANGUAGES ID { get; }
    IEngine Engine { get; }
}
