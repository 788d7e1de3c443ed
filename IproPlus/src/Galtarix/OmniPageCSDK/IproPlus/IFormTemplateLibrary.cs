/*
 * Binds to one library of form templates through a dual COM interface, which enumerates, adds,
 * removes and saves templates and matches them against a page.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("50AE0A07-3925-485A-AD15-6D07E997FE73")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IFormTemplateLibrary
{
    System.Collections.IEnumerator GetEnumerator();
    IFormTemplate this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IntPtr UniqueID { get; }
    bool Editable { get; }
    bool Dirty { get; }
    string Name { get; set; }
    void Save(string Library, IDocument EmbeddingDocument, ISettingManager SettingManager);
    /// <summary>
    /// PageOrTemplateFile is a VARIANT, so one argument can carry either kind of source.
    /// </summary>
    IFormTemplate Add(object PageOrTemplateFile, string Folder);
    void Remove(object IndexOrFormTemplate);
    IFormTemplate ItemByUniqueID(IntPtr ID);
    IMatchingFormTemplates Match(IPage Page, string Folder, string Name, int FirstPage, int LastPage);
}
