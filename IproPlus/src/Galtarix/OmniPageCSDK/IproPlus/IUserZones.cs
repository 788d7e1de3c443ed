/*
 * A page's editable zone collection. Zones can be added by type and index, removed, shifted or
 * scaled together, selected or deselected, looked up by unique ID and saved as a template.
 * RestoreUserZones returns a bool.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("66D70A5C-64AA-4296-8BFD-5B1F6AB22C0E")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUserZones
{
    System.Collections.IEnumerator GetEnumerator();
    IUserZone this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    void SaveTemplate(string FileName, bool ToFile);
    bool RestoreUserZones();
    IUserZone Add(ZONETYPE Type, int Index);
    void Remove(object Item);
    void RemoveAll();
    void ShiftZones([In] ref IPROPOINT Shift);
    void ScaleZones(float Percent);
    IUserZone ItemByUniqueID(int ID);
    void SelectAll();
    void DeselectAll();
}
