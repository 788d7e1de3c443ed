/*
 * Binds to the engine's collection of classifier projects through a dual COM interface, which
 * creates, opens, removes and finds projects; Add takes an ISettingManager, and Open also takes an
 * embedding document and an Editable flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("759D5E48-CDBD-4991-B441-0334F7BF5CC0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocumentClassifierProjects
{
    System.Collections.IEnumerator GetEnumerator();
    IDocumentClassifierProject this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocumentClassifierProject Add(string Name, ISettingManager SettingManager);
    void Remove(object Item);
    void RemoveAll();
    IDocumentClassifierProject Open(string Project, IDocument EmbeddingDocument, ISettingManager SettingManager, bool Editable);
    IDocumentClassifierProject ItemByUniqueID(IntPtr ID);
}
