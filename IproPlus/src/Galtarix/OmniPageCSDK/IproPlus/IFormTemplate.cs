/*
 * Binds to one form template through a dual COM interface, holding its name, folder, page and user
 * zones, applying it to a page and saving or loading it to and from a page.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("ACCAFF43-A7A3-4D48-901E-34788CC2E17A")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IFormTemplate
{
    IEngine Engine { get; }
    IntPtr UniqueID { get; }
    bool Editable { get; }
    string Name { get; set; }
    string Folder { get; set; }
    int Page { get; set; }
    IFormTemplateLibrary Library { get; }
    IUserZones UserZones { get; }
    void Apply(IPage Page);
    void Save(string Template, IDocument EmbeddingDocument);
    void SaveToPage(IPage Page);
    void LoadFromPage(IPage Page);
}
