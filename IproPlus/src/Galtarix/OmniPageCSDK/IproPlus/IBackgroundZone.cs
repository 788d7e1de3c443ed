/*
 * Declares a COM-imported, read-only view of a background zone: its type, its geometry as counted,
 * indexed rectangles and points, its owning engine and document, and an id.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("FBFBD1C3-1F49-4588-B66B-6E1F263AAE79")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IBackgroundZone
{
    /// <summary>
    /// Declaration order fixes the COM vtable slots, so reordering these members would misroute
    /// calls.
    /// </summary>
    IEngine Engine { get; }
    IDocument Document { get; }
    ZONETYPE Type { get; }
    IPRORECT BoundingRect { get; }
    int RectCount { get; }
    int PointCount { get; }
    IPRORECT Rect(int Index);
    IPROPOINT Point(int Index);
    int UniqueID { get; }
}
