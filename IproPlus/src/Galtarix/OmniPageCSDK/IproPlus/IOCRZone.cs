/*
 * Gives a read-only COM view of a zone: its geometry, recognition module, filling method, filter,
 * dictionary switches, table cells and form field name. It mirrors properties that IUserZone makes
 * settable.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("43F93DD1-AEC2-43BC-8805-EF88905EEF01")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IOCRZone
{
    IEngine Engine { get; }
    IDocument Document { get; }
    ZONETYPE Type { get; }
    IPRORECT BoundingRect { get; }
    /// <summary>
    /// RectCount and PointCount bound the indices accepted by Rect and Point below.
    /// </summary>
    int RectCount { get; }
    int PointCount { get; }
    IPRORECT Rect(int Index);
    IPROPOINT Point(int Index);
    RECOGNITIONMODULE Module { get; }
    FILLINGMETHOD ZoneFillingMethod { get; }
    CHR_FILTER Filter { get; }
    string UserDictSection { get; }
    bool IgnoreCase { get; }
    bool DisableUserDict { get; }
    bool DisableVerticalDict { get; }
    bool DisableSpellLangDict { get; }
    bool DisableCorrection { get; }
    bool DisableUserCheck { get; }
    bool IgnoreWhiteSpace { get; }
    bool CheckFullLines { get; }
    bool IncludePunctuation { get; }
    bool CorrectProperNames { get; }
    ITableCells TableCells { get; }
    string FormFieldName { get; }
    int UniqueID { get; }
}
