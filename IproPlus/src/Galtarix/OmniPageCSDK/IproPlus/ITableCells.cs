/*
 * Edits a table zone's cell grid over COM. Cells can be located automatically or laid out as a
 * column and row grid. Column widths and row heights can be changed, cells merged or split within
 * a given row or column, and table and cell border styles set.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("04F08954-B2E7-4D5D-88D6-CA0A631A18A7")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ITableCells
{
    System.Collections.IEnumerator GetEnumerator();
    ITableCell this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
    void LocateCells();
    void SetGrid(int Columns, int Rows);
    int GetColumnWidth(int Column);
    void SetColumnWidth(int Column, int Width);
    int GetRowHeight(int Row);
    void SetRowHeight(int Row, int Height);
    void MergeColumns(int Start, int End, int Row);
    void MergeRows(int Start, int End, int Column);
    void SplitColumn(int Column, int Position, int Row);
    void SplitRow(int Row, int Position, int Column);
    CELLBORDERSTYLE TableBorder { get; set; }
    CELLBORDERSTYLE CellBorder { get; set; }
    int ColumnCount { get; }
    int RowCount { get; }
}
