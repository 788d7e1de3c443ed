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
	/// Represents a collection of Character objects.
	/// </summary>
	public class Characters : IproPlusClass, IDisposable
	{
		/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICharacters pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

		/// <summary>
		/// Wraps an object that must implement ICharacters; otherwise the cast throws
		/// InvalidCastException. strStack is cleared so the finalizer prints only stack text set
		/// later.
		/// </summary>
		[SecuritySafeCritical]
	internal Characters (Object p)
	{
		strStack=null;
		pInterface = (ICharacters)p;
		CDebugObjects.Debug(this);
	}

/// <summary>
/// Releases the runtime callable wrapper. Failures are swallowed and the field is cleared, so a
/// later call is a no-op.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { ICharacters pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

/// <summary>
/// Finalizer path: writes any stored stack text to debug output, then releases the COM reference.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	if(strStack!=null) Debug.Write(strStack);
	try { ICharacters pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
		/// <summary>
	/// Gets the IEnumerator interface that may be used to iterate through the collection of Character objects.
	/// </summary>
	/// <returns> Returns a IEnumerator object that can be used to iterate through the collection of Character objects. </returns>
	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		return new CharacterEnumerator(pInterface.GetEnumerator());
	}

/// <summary> Provides access to a Character object in the collection via an index. </summary>
/// <param name="Index"> One-based index of the element to return. </param>
/// <param name="Character"> Returns the character. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetItem(int Index, out Character Character)
{
	// Index goes straight to the COM indexer, so it is one-based as documented. Out-of-range
	// handling depends on the COM object.
	Character = CharacterConverter.InterfaceToClass(pInterface[Index]);
}

		/// <summary>
	/// Gets the number of Character objects in the collection.
	/// </summary>
	public int Count {[SecuritySafeCritical] get{return pInterface.Count;}}

/// <summary> This method returns the engine. </summary>
/// <param name="Engine"> Returns the engine. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetEngine(out Engine Engine)
{
	Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
}

/// <summary> This method returns the document. </summary>
/// <param name="Document"> Returns the document. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetDocument(out Document Document)
{
	Document = DocumentConverter.InterfaceToClass(pInterface.Document);
}

		/// <summary>
	/// Gets the index of the OCR zone that contains the characters. 
	/// </summary>
	public int OCRZoneIndex {[SecuritySafeCritical] get{return pInterface.OCRZoneIndex;}}

		/// <summary>
	/// Gets the number of the cell to which these characters belong. This property is applicable in case of table recognition.
	/// </summary>
	public int CellNumber {[SecuritySafeCritical] get{return pInterface.CellNumber;}}
/// <summary>
/// Allows corrupted-state exceptions to be caught inside the release helpers during disposal or
/// finalization.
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
	// The finalizer is not needed after an explicit release, because the interface field is
	// already null.
	GC.SuppressFinalize(this);
}
	}
}
