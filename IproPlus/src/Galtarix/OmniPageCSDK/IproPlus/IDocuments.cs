/*
 * Binds to the engine's document collection through a dual COM interface; Add creates documents,
 * and ItemByUniqueID finds one by its int ID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("11C96DB7-1981-4E19-A6E4-D4F9C690A045")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocuments
{
    System.Collections.IEnumerator GetEnumerator();
    IDocument this[int Index] { get; }
    int Count { get; }
    IDocument Add();
    void Remove(object Item);
    IEngine Engine { get; }
    ACTIVEDOCMODE ActiveDocumentMode { get; set; }
    IDocument ItemByUniqueID(int UniqueID);
}
