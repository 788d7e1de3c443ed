/*
 * Declares the dual COM interface of one recognized character, giving its box, code, confidence,
 * font, colours, language, and alternative guesses and suggestions.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("6EA22540-6A09-4378-A49F-7F9F4A2F837A")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ICharacter
{
    int left { get; }
    int top { get; }
    int Width { get; }
    int Height { get; }
    int Base { get; }
    int Code { get; }
    int Confidence { get; }
    bool CertainWord { get; }
    int FontSize { get; }
    int Font { get; }
    int Data { get; }
    LANGUAGES Language { get; }
    int Language2 { get; }
    uint ForeColor { get; }
    uint BackColor { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    short[] Guesses { get; }
    string[] Suggestions { get; }
    /// <summary>
    /// Count and Type come back together as out parameters of one call rather than as two
    /// properties.
    /// </summary>
    void GetSpaceInfo(out int Count, out int Type);
}
