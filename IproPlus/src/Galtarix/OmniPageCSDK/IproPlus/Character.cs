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
	/// Represents a single character.
	/// </summary>
	public class Character : IproPlusClass, IDisposable
	{
		/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ICharacter pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

	/// <summary>
	/// Wraps an object that must implement ICharacter; otherwise the cast throws
	/// InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal Character (Object p)
	{
		strStack=null;
		pInterface = (ICharacter)p;
		CDebugObjects.Debug(this);
	}

/// <summary>
/// Releases the runtime callable wrapper once. Exceptions are swallowed and the field is nulled, so
/// repeated calls do nothing.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { ICharacter pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	// Finalizer path: writes any stored stack text to debug output before the release.
	if(strStack!=null) Debug.Write(strStack);
	try { ICharacter pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
		/// <summary>
	/// Gets the left coordinate of character's bounding rectangle.
	/// </summary>
	public int left {[SecuritySafeCritical] get{return pInterface.left;}}

		/// <summary>
	/// Gets the top coordinate of character's bounding rectangle.
	/// </summary>
	public int top {[SecuritySafeCritical] get{return pInterface.top;}}

		/// <summary>
	/// Gets the width of character's bounding rectangle.
	/// </summary>
	public int Width {[SecuritySafeCritical] get{return pInterface.Width;}}

		/// <summary>
	/// Gets the height of character's bounding rectangle.
	/// </summary>
	public int Height {[SecuritySafeCritical] get{return pInterface.Height;}}

		/// <summary>
	/// Gets the offset of character base line.
	/// </summary>
	public int Base {[SecuritySafeCritical] get{return pInterface.Base;}}

		/// <summary>
	/// Gets the character code in UNICODE.
	/// </summary>
	public int Code {[SecuritySafeCritical] get{return pInterface.Code;}}

		/// <summary>
	/// Gets the confidence level of the character.
	/// </summary>
	public int Confidence {[SecuritySafeCritical] get{return pInterface.Confidence;}}

		/// <summary>
	/// Indicates whether the character was used in a "certain" word (a legend word that matches the expected one from the dictionary).
	/// </summary>
	public bool CertainWord {[SecuritySafeCritical][return: MarshalAs(UnmanagedType.U1)]get{return pInterface.CertainWord;}}

		/// <summary>
	/// Gets the height of the character (part of font information).
	/// </summary>
	public int FontSize {[SecuritySafeCritical] get{return pInterface.FontSize;}}

		/// <summary>
	/// Gets the font attributes (face) of the character: STYLE_NORMAL, STYLE_BOLD, STYLE_ITALIC and STYLE_UNDERLINE combined in a bitmask.
	/// </summary>
	public int Font {[SecuritySafeCritical] get{return pInterface.Font;}}

		/// <summary>
	/// Gets offset (attribute) of the character: The values equate to identifiers in the kszrc.h file
	/// </summary>
	public int Data {[SecuritySafeCritical] get{return pInterface.Data;}}

		/// <summary>
	/// Gets the character's language name.
	/// </summary>
	public LANGUAGES Language {[SecuritySafeCritical] get{return pInterface.Language;}}

		/// <summary>
	/// Gets the second character's language name, if character belongs to two languages. If none exists, the value will equal UndefinedLanguage.
	/// </summary>
	public int Language2 {[SecuritySafeCritical] get{return pInterface.Language2;}}

		/// <summary>
	/// Gets foreground color.
	/// </summary>
	public uint ForeColor {[SecuritySafeCritical] get{return pInterface.ForeColor;}}

		/// <summary>
	/// Gets background color.
	/// </summary>
	public uint BackColor {[SecuritySafeCritical] get{return pInterface.BackColor;}}

/// <summary> Gets the engine. </summary>
/// <param name="pValue"> Returns the engine. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetEngine(out Engine pValue)
{
	pValue = EngineConverter.InterfaceToClass(pInterface.Engine);
}

/// <summary> Gets document. </summary>
/// <param name="pValue"> Returns the document. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetDocument(out Document pValue)
{
	pValue = DocumentConverter.InterfaceToClass(pInterface.Document);
}

		/// <summary>
	/// Gets the array of 'guessed' recognized variants of the character.
	/// </summary>
	public short[] Guesses {[SecuritySafeCritical] get{return (short[])pInterface.Guesses;}}

		/// <summary>
	/// Gets the array of word recognized variants.
	/// </summary>
	public string[] Suggestions {[SecuritySafeCritical] get{return (string[])pInterface.Suggestions;}}

		/// <summary>
	/// Gets information about spaces following the character. This method determines the structure of space recognition result. The information will be stored in the Count variable. If it is a positive value, the character is followed by space. If the value is zero, there is no space. The Type property returns the type of space following the character.
	/// </summary>
	/// <param name="Type"> Returns the type of the space following the character. This parameter is passed by reference. </param>
	/// <param name="Count"> Returns the space number following the character. This parameter is passed by reference. </param>
	[SecuritySafeCritical]
	public void GetSpaceInfo(out int Count, out int Type)
	{
		// The order of the out arguments differs from the COM call's documented parameter order;
		// the arguments are passed by name-matched position, Count first, then Type.
		pInterface.GetSpaceInfo(out Count, out Type);
	}
/// <summary>
/// Lets corrupted-state exceptions reach the catch blocks in the release helpers.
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
	// Finalization is skipped once the COM reference has been released explicitly.
	GC.SuppressFinalize(this);
}
	}
}
