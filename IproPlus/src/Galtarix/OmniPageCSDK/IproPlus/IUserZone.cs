/*
 * Editable zone over COM. Unlike in IOCRZone, type, bounds, module, filling method, filter,
 * dictionary switches and form field name are all settable here. The shape can be grown, cut,
 * shifted and scaled.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("0E2B4EE2-0070-4094-9C21-F7AC498FA8AF")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUserZone
{
    IEngine Engine { get; }
    IDocument Document { get; }
    ZONETYPE Type { get; set; }
    /// <summary>
    /// BoundingRect is settable, while RectCount, PointCount and the indexed Rect and Point stay
    /// read-only.
    /// </summary>
    IPRORECT BoundingRect { get; set; }
    int RectCount { get; }
    int PointCount { get; }
    IPRORECT Rect(int Index);
    IPROPOINT Point(int Index);
    RECOGNITIONMODULE Module { get; set; }
    FILLINGMETHOD ZoneFillingMethod { get; set; }
    CHR_FILTER Filter { get; set; }
    string UserDictSection { get; set; }
    bool IgnoreCase { get; set; }
    bool DisableUserDict { get; set; }
    bool DisableVerticalDict { get; set; }
    bool DisableSpellLangDict { get; set; }
    bool DisableCorrection { get; set; }
    bool DisableUserCheck { get; set; }
    bool IgnoreWhiteSpace { get; set; }
    bool CheckFullLines { get; set; }
    bool IncludePunctuation { get; set; }
    bool CorrectProperNames { get; set; }
    ITableCells TableCells { get; }
    /// <summary>
    /// The rectangle here and the shift below are passed by reference but marshaled inbound only.
    /// </summary>
    void AddRect([In] ref IPRORECT Rect);
    void SubRect([In] ref IPRORECT Rect);
    void Shift([In] ref IPROPOINT Shift);
    void Scale(float Percent);
    string FormFieldName { get; set; }
    int UniqueID { get; }
    bool Selected { get; set; }
}
