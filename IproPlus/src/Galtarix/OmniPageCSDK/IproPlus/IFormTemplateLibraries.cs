/*
 * Binds to the engine's collection of form template libraries through a dual COM interface; Open
 * takes an embedding document, an ISettingManager and an Editable flag, and items are found by
 * pointer-sized ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("ABA619BE-80E2-48DD-96D8-554E9D79C743")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IFormTemplateLibraries
{
    int Count { get; }
    System.Collections.IEnumerator GetEnumerator();
    IFormTemplateLibrary this[int Index] { get; }
    IEngine Engine { get; }
    IFormTemplateLibrary Add(string Name);
    void Remove(object Item);
    void RemoveAll();
    IFormTemplateLibrary Open(string Library, IDocument EmbeddingDocument, ISettingManager SettingManager, bool Editable);
    IFormTemplateLibrary ItemByUniqueID(IntPtr ID);
}
