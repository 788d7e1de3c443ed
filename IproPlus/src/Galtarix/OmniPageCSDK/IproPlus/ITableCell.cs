/*
 * Single table cell over COM: a rectangle computed for a chosen CELLMAPPING, and a settable zone
 * type.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("522D4B21-8FED-4F69-9A61-DF5BDCEED825")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ITableCell
{
    IEngine Engine { get; }
    IDocument Document { get; }
    IPRORECT Rect(CELLMAPPING Mapping);
    ZONETYPE Type { get; set; }
}
