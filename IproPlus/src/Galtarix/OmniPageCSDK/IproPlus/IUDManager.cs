/*
 * Creates, opens, saves, closes, exports and imports a user dictionary over COM, and exposes its
 * sections, name and a dirty flag. Open and SaveAs take a name plus a document.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("AFD6E58D-21AE-4E9E-9F01-40A64722C1F4")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUDManager
{
    IUDSections UDSections { get; }
    bool IsDirty { get; }
    string Name { get; }
    bool Embedded { get; }
    IEngine Engine { get; }
    void Save();
    void SaveAs(string UDName, IDocument Document);
    void Close();
    void Create();
    void Open(string UDName, IDocument Document);
    void Export(string UDName, UDSAVESTYLE Style);
    void Import(string UDName, bool KeepSections, string Section);
}
