#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Versioning;

namespace Galtarix.OmniPageCSDK.IproPlus
{
		/// <summary>
	/// Represents a collection of TableCell objects.
	/// </summary>
	public class TableCells : IproPlusClass, IDisposable
	{
		/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ITableCells pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

	/// <summary>
	/// Wraps an object that must implement ITableCells; otherwise the cast throws
	/// InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal TableCells (Object p)
	{
		strStack=null;
		pInterface = (ITableCells)p;
		CDebugObjects.Debug(this);
	}

/// <summary>
/// Releases the runtime callable wrapper. Exceptions are swallowed and the field is cleared, so a
/// second call has nothing to release.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { ITableCells pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

/// <summary>
/// Finalizer path: prints any stored stack text to debug output, then releases the COM reference.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	if(strStack!=null) Debug.Write(strStack);
	try { ITableCells pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
		/// <summary>
	/// Gets the IEnumerator interface that may be used to iterate through the collection of TableCell objects.
	/// </summary>
	/// <returns> Returns a IEnumerator object that can be used to iterate through the collection of TableCell objects. </returns>
	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		return new TableCellEnumerator(pInterface.GetEnumerator());
	}

/// <summary> Provides access to a TableCell object in the collection via an index. </summary>
/// <param name="Index"> One-based index of the element to return. </param>
/// <param name="TableCell"> Returns the table's cell. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetItem(int Index, out TableCell TableCell)
{
	// The index is forwarded unchanged, so it is one-based as documented. The row and column
	// indexes used elsewhere in this class are zero-based.
	TableCell = TableCellConverter.InterfaceToClass(pInterface[Index]);
}

		/// <summary>
	/// Gets the number of TableCell objects.
	/// </summary>
	public int Count {[SecuritySafeCritical] get{return pInterface.Count;}}

/// <summary> Returns the engine. </summary>
/// <param name="Engine"> Returns the engine. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetEngine(out Engine Engine)
{
	Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
}

/// <summary> Returns the document. </summary>
/// <param name="Document"> Returns the document. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetDocument(out Document Document)
{
	Document = DocumentConverter.InterfaceToClass(pInterface.Document);
}

		/// <summary>
	/// Locates cells.
	/// </summary>
	[SecuritySafeCritical]
	public void LocateCells()
	{
		pInterface.LocateCells();
	}

		/// <summary>
	/// Populates the cells.
	/// </summary>
	/// <param name="Rows"> Specifies the number of rows. Can be any positive number. </param>
	/// <param name="Columns"> Specifies the number of columns. Can be any positive number. </param>
	[SecuritySafeCritical]
	public void SetGrid([In] int Columns,[In] int Rows)
	{
		// The argument order is Columns then Rows, the reverse of the order in the parameter
		// documentation. Callers passing positional arguments must put the column count first.
		pInterface.SetGrid(Columns, Rows);
	}

		/// <summary>
	/// Returns the width of the cell in points.
	/// </summary>
	/// <param name="Column"> Index of the column, which width to get. </param>
	/// <returns> The width of the column in points. </returns>
	[SecuritySafeCritical]
	public int GetColumnWidth([In] int Column)
	{
		return pInterface.GetColumnWidth(Column);
	}

		/// <summary>
	/// Sets the width of the cell in points.
	/// </summary>
	/// <param name="Width"> New width of the cell. A positive integer specifies the new width of the specified column. </param>
	/// <param name="Column"> Index of the column, which width must change. We are counting from zero. The value of this parameter must be between zero and the value of the ColumnCount property. </param>
	[SecuritySafeCritical]
	public void SetColumnWidth([In] int Column,[In] int Width)
	{
		// Column is zero-based; for example, with ColumnCount 3 the valid columns are 0, 1 and 2.
		pInterface.SetColumnWidth(Column, Width);
	}

		/// <summary>
	/// Returns the height of the row in points.
	/// </summary>
	/// <param name="Row"> Index of the row, which height needs to be returned. </param>
	/// <returns> The height of the row in points. </returns>
	[SecuritySafeCritical]
	public int GetRowHeight([In] int Row)
	{
		return pInterface.GetRowHeight(Row);
	}

		/// <summary>
	/// Sets the height of the row in points.
	/// </summary>
	/// <param name="Height"> New height of the cell. A positive integer specifies the new height of the specified row. </param>
	/// <param name="Row"> Index of the row, the height of which you need to set. We start counting from zero. The value of this parameter must be between zero and the value of the RowCount property. </param>
	[SecuritySafeCritical]
	public void SetRowHeight([In] int Row,[In] int Height)
	{
		// Row is zero-based, in the same way as the column index in SetColumnWidth.
		pInterface.SetRowHeight(Row, Height);
	}

/// <summary> Merges selected cells into one grid. If no row number is specified, merges the adjacent cells located in the sequence of rows starting from the row, for which the range of columns is to be increased. </summary>
/// <param name="Start"> Defines the start of the cell range specified by the column numbers. All cells in this range are merged in one. The Start value can be any positive integer. </param>
/// <param name="End"> Defines the end of the cell range. All cells in this range from the Start value to the End value are merged in one. The End property value can be any positive integer. </param>
/// <param name="Row"> Index of the row in which the specified set of cells is to be merged. We are counting from zero. </param>
[SecuritySafeCritical]
public void MergeColumns([In]int Start,[In]int End,[In, Optional, DefaultParameterValue(-1)]int Row)
{
	// Row defaults to -1, which means no row is specified. That selects the multi-row merge
	// described in the summary instead of a single-row merge.
	pInterface.MergeColumns(Start, End, Row);
}

/// <summary> Merges selected cells into one. If no column number is specified, merges  adjacent  cells  located  in  the sequence of columns starting from the column, for which the range of rows is to be increased. </summary>
/// <param name="Start"> Defines the start of the cell range specified by the rows numbers. All cells in this range are merged in one. The Start value can be any positive integer. </param>
/// <param name="End"> Defines the end of the cell range. All cells in this range from the Start value to the End value are merged in one. The End property value can be any positive integer. </param>
/// <param name="Column"> Index of the column, in which the specified set of cells is to be merged. We are counting from zero. </param>
[SecuritySafeCritical]
public void MergeRows([In]int Start,[In]int End,[In, Optional, DefaultParameterValue(-1)]int Column)
{
	// Column defaults to -1, which means no column is specified. The merge then covers the
	// sequence of columns described in the summary.
	pInterface.MergeRows(Start, End, Column);
}

/// <summary> Splits the specified column into two. The cells adjustment can be executed simultaneously in all the columns or only in the specified one. </summary>
/// <param name="Column"> Index of the column for which the selected cell should split in two. We are counting from zero. </param>
/// <param name="Position"> Specifies the position at which the specified column is split in two. If the Position value is negative, then the split-up position will be taken from the drawn cells grid. This parameter is equal to -1 by default - in the other words, the position will be calculated automatically. </param>
/// <param name="Row"> Specifies the row in which the column is to be split. If this parameter is not specified, the column is split up in all the rows. </param>
[SecuritySafeCritical]
public void SplitColumn([In]int Column,[In, Optional, DefaultParameterValue(-1)]int Position,[In, Optional, DefaultParameterValue(-1)]int Row)
{
	// Both optional arguments default to -1. A negative Position means the split position comes
	// from the drawn grid, and -1 for Row means the column is split in every row.
	pInterface.SplitColumn(Column, Position, Row);
}

/// <summary> Splits the specified row into two. The cells adjustment can be executed simultaneously in all the rows or only in the specified one. </summary>
/// <param name="Row"> Index of the row for which the selected cell should split up. We are counting from zero. </param>
/// <param name="Position"> Specifies the position at which the specified row is split into two. If the Position value is negative, then the split-up position will be taken from the drawn cells grid. This parameter is equal to -1 by default - in the other words, the position will be calculated automatically. </param>
/// <param name="Column"> Specifies the column in which the row is to be split. If this parameter is not specified, the row is split into two in all the columns. </param>
[SecuritySafeCritical]
public void SplitRow([In]int Row,[In, Optional, DefaultParameterValue(-1)]int Position,[In, Optional, DefaultParameterValue(-1)]int Column)
{
	// Both optional arguments default to -1. A negative Position uses the drawn grid, and -1 for
	// Column means the row is split in every column.
	pInterface.SplitRow(Row, Position, Column);
}

		/// <summary>
	/// Gets or sets the type of the table border. The type of border can be: SOLID, DASHED or DOTTED. 
	/// </summary>
	public CELLBORDERSTYLE TableBorder
	{
		[SecuritySafeCritical]get{return pInterface.TableBorder;}
		[SecuritySafeCritical]set{ pInterface.TableBorder = value;}
	}

		/// <summary>
	/// Gets or sets the type of the cell border. The type of border can be: SOLID, DASHED or DOTTED.
	/// </summary>
	public CELLBORDERSTYLE CellBorder
	{
		[SecuritySafeCritical]get{return pInterface.CellBorder;}
		[SecuritySafeCritical]set{ pInterface.CellBorder = value;}
	}

		/// <summary>
	/// Returns the current number of columns in the table.
	/// </summary>
	public int ColumnCount {[SecuritySafeCritical] get{return pInterface.ColumnCount;}}

		/// <summary>
	/// Returns the current number of rows in the table.
	/// </summary>
	public int RowCount {[SecuritySafeCritical] get{return pInterface.RowCount;}}
/// <summary>
/// Makes corrupted-state exceptions catchable inside the release helpers on both the dispose and
/// finalize paths.
/// </summary>
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected virtual void Dispose([In, MarshalAs(UnmanagedType.U1)]bool disposing)
{
	if(disposing){
		ReleaseInterface();
	}else{
		ReleaseInterfaceOnFinalize();
	}
}
public void Dispose()
{
	Dispose(true);
	// Once the COM reference is released here, finalization has nothing left to do, so it is
	// suppressed.
	GC.SuppressFinalize(this);
}
	}
}
