/*
 * Describes one recognition language over COM: identifier, display name, several code names,
 * usable modules, language group, continent, Windows language ID, and a writable Enabled switch.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("5BD6479E-26B9-4CE7-ACAF-9A1924BE3101")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IRecognitionLanguage
{
    LANGUAGES ID { get; }
    string Name { get; }
    string Name_639_1 { get; }
    string Name_639_2B { get; }
    string Name_639_3 { get; }
    string Name_Win { get; }
    RM_FLAGS UsableModule { get; }
    BASIC_LANGUAGE_CHARSET LanguageGroup { get; }
    CONTINENT Continent { get; }
    int WinLangID { get; }
    bool Enabled { get; set; }
    IEngine Engine { get; }
    IDocument Document { get; }
}
