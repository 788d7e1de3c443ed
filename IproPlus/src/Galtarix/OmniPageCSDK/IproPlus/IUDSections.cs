/*
 * Sections of a dictionary, indexed by a VARIANT, with Add by name, Remove by VARIANT and
 * RemoveAll.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("BBA3FC3A-497E-49CD-B6AF-A07BAEE7D8B0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUDSections
{
    System.Collections.IEnumerator GetEnumerator();
    IUDSection this[object Item] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IUDSection Add(string NewSection);
    void Remove(object Item);
    void RemoveAll();
}
