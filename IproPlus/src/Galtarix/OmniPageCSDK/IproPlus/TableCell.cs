#define DEBUG
using System;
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
	/// Represents a single cell of a table.
	/// </summary>
	public class TableCell : IproPlusClass, IDisposable
	{
		/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ITableCell pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

	/// <summary>
	/// Wraps an object that must implement ITableCell; otherwise the cast throws
	/// InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal TableCell (Object p)
	{
		strStack=null;
		pInterface = (ITableCell)p;
		CDebugObjects.Debug(this);
	}

/// <summary>
/// Releases the runtime callable wrapper. Any exception is swallowed and the field is nulled, so
/// repeated calls are harmless.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { ITableCell pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

/// <summary>
/// Finalizer path: writes any stored stack text to debug output, then releases the COM reference.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	if(strStack!=null) Debug.Write(strStack);
	try { ITableCell pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
/// <summary> Gets the engine. </summary>
/// <param name="Engine"> Returns the engine. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetEngine(out Engine Engine)
{
	Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
}

/// <summary> Gets the document. </summary>
/// <param name="Document"> Returns the document. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetDocument(out Document Document)
{
	Document = DocumentConverter.InterfaceToClass(pInterface.Document);
}

		/// <summary>
	/// Returns the rectangle that includes the specified cell.
	/// </summary>
	/// <param name="Mapping"> Specifies whether cell will be mapped as exact rectangle, max avail rectangle, exclude undefined cells etc. </param>
	/// <returns> The rectangle that includes the specified cell. </returns>
	[SecuritySafeCritical]
	public IPRORECT Rect([In] CELLMAPPING Mapping)
	{
		// The returned rectangle depends on Mapping, so the same cell can give different bounds
		// for different mapping modes.
		return pInterface.Rect(Mapping);
	}

		/// <summary>
	/// This property specifies the type of a given cell.
	/// </summary>
	public ZONETYPE Type
	{
		[SecuritySafeCritical]get{return pInterface.Type;}
		[SecuritySafeCritical]set{ pInterface.Type = value;}
	}
/// <summary>
/// Lets corrupted-state exceptions be caught inside the release helpers.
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
	// Finalization is suppressed because the COM reference has already been released and cleared.
	GC.SuppressFinalize(this);
}
	}
}
