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
	/// Represents a single recognition language.
	/// </summary>
	public class RecognitionLanguage : IproPlusClass, IDisposable
	{
		/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IRecognitionLanguage pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)][EditorBrowsable(EditorBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

	/// <summary>
	/// Wraps an object that must implement IRecognitionLanguage; otherwise the cast throws
	/// InvalidCastException. strStack starts null, so the finalizer writes nothing unless it is set
	/// later.
	/// </summary>
	[SecuritySafeCritical]
	internal RecognitionLanguage (Object p)
	{
		strStack=null;
		pInterface = (IRecognitionLanguage)p;
		CDebugObjects.Debug(this);
	}

/// <summary>
/// Releases the runtime callable wrapper once. Exceptions are swallowed and the field is nulled, so
/// repeated calls are harmless.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { IRecognitionLanguage pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

/// <summary>
/// Finalizer path: emits the stored stack text to debug output, if any, before releasing the COM
/// reference.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	if(strStack!=null) Debug.Write(strStack);
	try { IRecognitionLanguage pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
		/// <summary>
	/// Gets the unique identification number of the language.
	/// </summary>
	public LANGUAGES ID {[SecuritySafeCritical] get{return pInterface.ID;}}

		/// <summary>
	/// Gets the Galtarix language name.
	/// </summary>
	public string Name {[SecuritySafeCritical] get{return pInterface.Name;}}

		/// <summary>
	/// Gets the two-letter ISO 639 code for this language.
	/// </summary>
	public string Name_639_1 {[SecuritySafeCritical] get{return pInterface.Name_639_1;}}

		/// <summary>
	/// Gets the Bibliographic three-letter ISO 639 code for this language.
	/// </summary>
	public string Name_639_2B {[SecuritySafeCritical] get{return pInterface.Name_639_2B;}}

		/// <summary>
	/// Gets the three-letter ISO 639 code for this language.
	/// </summary>
	public string Name_639_3 {[SecuritySafeCritical] get{return pInterface.Name_639_3;}}

		/// <summary>
	/// Gets the string descriptor of the language as defined by Microsoft and used in most Windows versions.
	/// </summary>
	public string Name_Win {[SecuritySafeCritical] get{return pInterface.Name_Win;}}

		/// <summary>
	/// Returns the kind of the OCR (character, code or barcode), the language is adressed by.
	/// </summary>
	public RM_FLAGS UsableModule {[SecuritySafeCritical] get{return pInterface.UsableModule;}}

		/// <summary>
	/// Returns the assignment of the language to a certain character set. For example the language US English is assigned to "Latin", the language Russian is assigned to "Cyrillic".
	/// </summary>
	public BASIC_LANGUAGE_CHARSET LanguageGroup {[SecuritySafeCritical] get{return pInterface.LanguageGroup;}}

		/// <summary>
	/// Returns the continent, in which the language is used. For example the languages Spanish, French and German are assigned to "Europe", also although the languages English and French belong to the same character set "Latin".
	/// </summary>
	public CONTINENT Continent {[SecuritySafeCritical] get{return pInterface.Continent;}}

		/// <summary>
	/// Gets the language ID (LCID) as defined by Microsoft.
	/// </summary>
	public int WinLangID {[SecuritySafeCritical] get{return pInterface.WinLangID;}}

		/// <summary>
	/// Gets or sets the flag that indicates whether the language is active. If the language is not active (Enabled = False), then it is not recognized. For example, if you have disabled all languages that use the Cyrillic character set and then you recognize a Cyrillic text, all characters will be substituted with question signs. 

	/// </summary>
	public bool Enabled
	{
		// Marshalled as a one-byte boolean to match the COM signature. Each read goes to the COM
		// object and is not cached.
		[SecuritySafeCritical][return: MarshalAs(UnmanagedType.U1)]get{return pInterface.Enabled;}
		// Setting this on the COM object can cause the owning collection to raise a
		// LanguageChanged event for its subscribers.
		[SecuritySafeCritical][param: MarshalAs(UnmanagedType.U1)] set {pInterface.Enabled = value;}
	}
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
/// Lets corrupted-state exceptions reach the catch blocks in the release helpers whether the call
/// comes from Dispose or from finalization.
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
	// Suppressing finalization is correct here because the COM reference has already been released
	// and nulled.
	GC.SuppressFinalize(this);
}
	}
}
