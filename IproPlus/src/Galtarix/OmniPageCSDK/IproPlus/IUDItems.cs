/*
 * Entries of one dictionary section. Add takes the text and an attribute. Remove takes the item as
 * a VARIANT plus an attribute, where ITA_NONE matches any attribute.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("A96E8679-BCF7-4716-AAB1-46F024672FCB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUDItems
{
    System.Collections.IEnumerator GetEnumerator();
    IUDItem this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    int NewIndex { get; }
    IUDItem Add(string Item, ITEMATTRIBUTE Flag);
    void Remove(object Item, ITEMATTRIBUTE Attribute);
    void RemoveAll();
}
