/*
 * Exposes a document's page collection over COM: indexing, the active page by index or by ID,
 * selection, undo and redo, and bulk copy, move and removal. The bulk methods choose pages by a
 * PAGESTATE flag set and mask, and copy or move targets are given as a document plus a VARIANT
 * position.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("53AD364A-6B11-4A06-8E49-905225F76409")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IPages
{
    System.Collections.IEnumerator GetEnumerator();
    IPage this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    int ActivePageIndex { get; set; }
    void Remove(object Item);
    void MoveAt(object OldPosition, object NewPosition);
    void SelectAll();
    void DeselectAll();
    void CopyPages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex);
    void MovePages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex);
    void RemovePages(PAGESTATE PageFlags, PAGESTATE Mask);
    void RemoveAllPages();
    void CopyAllPages(IDocument Document, object PageIndex);
    void MoveAllPages(IDocument Document, object PageIndex);
    IPage ItemByUniqueID(int ID);
    int CountByState(PAGESTATE PageFlags, PAGESTATE Mask);
    /// <summary>
    /// Arrays returned through a COM interface are marshaled as SAFEARRAYs and arrive as managed
    /// int arrays.
    /// </summary>
    int[] Indices(PAGESTATE PageFlags, PAGESTATE Mask);
    int[] UniqueIDs(PAGESTATE PageFlags, PAGESTATE Mask);
    void SelectPages(PAGESTATE PageFlags, PAGESTATE Mask);
    void RemoveSelectedPages();
    void CopySelectedPages(IDocument Document, object PageIndex);
    void MoveSelectedPages(IDocument Document, object PageIndex);
    int ActivePageID { get; set; }
    bool CanUndo { get; }
    bool CanRedo { get; }
    void Undo();
    void Redo();
}
