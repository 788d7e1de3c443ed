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
	/// Represents the collection of all recognition languages.
	/// </summary>
	public class RecognitionLanguages : IproPlusClass, IDisposable
	{
		/// <summary>
		/// Connection-point cookie for the events sink; zero means no connection is advised. Advise
		/// and Unadvise read and reset it under a lock on this object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieIRecognitionLanguagesEvents;

	/// <summary>
	/// Number of event subscribers sharing the one connection-point cookie, so the sink is
	/// unadvised only when the last handler is removed.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int iCookieIRecognitionLanguagesEventsRefCount;

	/// <summary>
	/// The sink object passed to the connection point. It is created once in the constructor, so
	/// every Advise call registers the same instance.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IRecognitionLanguagesEventsClass pIRecognitionLanguagesEventsClass;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IRecognitionLanguages pInterface;

	/// <summary>
	/// The low-level COM object. This member supports the IPro Plus infrastructure and is not intended to be used directly from your code. To obtain the actual underlying COM object, use IproPlusObjectBase.COMInterface. Do not use other methods or properties of this member.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical] get { return pInterface; }
	}

	/// <summary>
	/// Wraps an object that must implement IRecognitionLanguages; otherwise the cast throws
	/// InvalidCastException. Event state starts empty, and the sink is built here so Advise can use
	/// it later.
	/// </summary>
	[SecuritySafeCritical]
	internal RecognitionLanguages (Object p)
	{
		strStack=null;
		pInterface = (IRecognitionLanguages)p;
		CDebugObjects.Debug(this);
		iCookieIRecognitionLanguagesEvents=0;
		iCookieIRecognitionLanguagesEventsRefCount=0;
		pLanguageChangedHandler=null;
		pIRecognitionLanguagesEventsClass=new IRecognitionLanguagesEventsClass(this);
	}

/// <summary>
/// Releases the runtime callable wrapper on explicit disposal. Any exception is swallowed and the
/// field is cleared, so calling this a second time does nothing.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterface()
{
	try { IRecognitionLanguages pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}

/// <summary>
/// Finalizer path: writes the stored stack text to the debug output first, then releases the COM
/// reference as the disposing path does.
/// </summary>
[SecuritySafeCritical]
private void ReleaseInterfaceOnFinalize()
{
	if(strStack!=null) Debug.Write(strStack);
	try { IRecognitionLanguages pInt = pInterface; if (pInt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pInt); } catch (Exception) { }
	pInterface = null;
}
		/// <summary>
	/// Gets the IEnumerator interface that may be used to iterate through the collection of RecognitionLanguage objects.
	/// </summary>
	/// <returns> Returns a IEnumerator object that can be used to iterate through the collection of RecognitionLanguage objects. </returns>
	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		return new RecognitionLanguageEnumerator(pInterface.GetEnumerator());
	}

/// <summary> Provides access to a RecognitionLanguage object in the collection via an index. </summary>
/// <param name="Index"> One-based index of the element to return. </param>
/// <param name="Language"> Returns the language. This parameter is passed by reference. </param>
[SecuritySafeCritical]
public void GetItem(int Index, out RecognitionLanguage Language)
{
	// The index is passed to the COM collection unchanged, so it is one-based as documented. A
	// zero index is not remapped here.
	Language = RecognitionLanguageConverter.InterfaceToClass(pInterface[Index]);
}

	/// <summary>
	/// Gets the number of the recognition languages.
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
	/// Disables all recognition languages.
	/// </summary>
	[SecuritySafeCritical]
	public void DisableAll()
	{
		pInterface.DisableAll();
	}

		/// <summary>
	/// Enables all languages.
	/// </summary>
	[SecuritySafeCritical]
	public void EnableAll()
	{
		pInterface.EnableAll();
	}
		/// <summary>
	/// This method returns an array of four boolean values for every specified character indicating whether the character is supported by the corresponding language.
	/// </summary>
	/// <param name="Characters"> Specifies the characters to check. This parameter returns an array of arrays of four boolean values for every specified character indicating whether the character is supported by the corresponding language. </param>
	/// <returns> Array of arrays of four boolean values for every specified character indicating whether the character is supported by the corresponding language. </returns>
	[SecuritySafeCritical]
	public bool[] SupportedCharacters([In]ushort[] Characters)
	{
		// The COM call returns an untyped array, and the cast throws InvalidCastException if it is
		// not a bool array.
		return (bool[])pInterface.SupportedCharacters(Characters);
	}

		/// <summary>
	/// This method returns an array of four boolean values for every specified character indicating whether the character is enabled or disabled for the corresponding language.
	/// </summary>
	/// <param name="Characters"> Specifies the characters to check. This parameter returns an array of four boolean values for every specified character indicating whether the character is enabled or disabled for the corresponding language. </param>
	/// <returns> Array of four boolean values for every specified character indicating whether the character is enabled or disabled for the corresponding language. </returns>
	[SecuritySafeCritical]
	public bool[] EnabledCharacters([In]ushort[] Characters)
	{
		return (bool[])pInterface.EnabledCharacters(Characters);
}

public delegate void LanguageChangedHandler([In]LANGUAGES Language,[In, MarshalAs(UnmanagedType.U1)]bool Enabled);
/// <summary>
/// Each add registers the delegate and then advises. Only the first subscriber opens the connection
/// point; later ones only raise the reference count.
/// </summary>
public event LanguageChangedHandler OnLanguageChanged{
[SecuritySafeCritical]
add{	pLanguageChangedHandler += value; Advise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount, pIRecognitionLanguagesEventsClass);}
// Each remove of a subscribed handler decrements the count. The connection point is unadvised
// only when the count is exactly one, meaning the last subscriber is leaving.
[SecuritySafeCritical]
remove{	if (pLanguageChangedHandler != (pLanguageChangedHandler -= value)) Unadvise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount);}
}
[EditorBrowsable(EditorBrowsableState.Never)][DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal LanguageChangedHandler pLanguageChangedHandler;

[EditorBrowsable(EditorBrowsableState.Never)]
[SecuritySafeCritical]
internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
{
	// Locking on this keeps the cookie and count consistent when events are added or removed from
	// several threads at once.
	lock(this)
	{
		// If a connection already exists it is shared: the count is raised and no second Advise is
		// made to the COM object.
		if(iCookie!=0)
		{
			iRefCount++;
		}
		else
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint;
			Guid guidEvents = type.GUID;
			((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref guidEvents, out pConnectionPoint);
			pConnectionPoint.Advise(pEvents, out iCookie);
			// The connection point is needed only for the Advise call, so it is released at once.
			// The cookie keeps the subscription alive.
			if (System.Runtime.InteropServices.Marshal.IsComObject(pConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pConnectionPoint);
			// The count is raised only when Advise returned a nonzero cookie, so a failed advise
			// leaves the state unchanged.
			if(iCookie!=0) iRefCount++;
		}
	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
[SecuritySafeCritical]
internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
{
	lock(this)
	{
		if(iCookie!=0 && iRefCount==1)
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint;
			Guid guidEvents = type.GUID;
			((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref guidEvents, out pConnectionPoint);
			pConnectionPoint.Unadvise(iCookie);
			if (System.Runtime.InteropServices.Marshal.IsComObject(pConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pConnectionPoint);
			iCookie=0;
		}
		// Runs even when no cookie exists; the remove accessor calls this only for a handler that
		// was added.
		iRefCount--;
	}
}

/// <summary>
/// This method supports the Intelligent Processing Plus infrastructure and is not intended to be used directly from your code.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal class IRecognitionLanguagesEventsClass : CEventClass,  IRecognitionLanguagesEvents
{
	/// <summary>
	/// Back-reference used to reach the parent's current handler chain each time an event fires.
	/// </summary>
	public RecognitionLanguages pParent;
	[SecuritySafeCritical]
	public IRecognitionLanguagesEventsClass(RecognitionLanguages pparent)	{		pParent=pparent;}
	[SecuritySafeCritical]
	public virtual void FireLanguageChanged([In]LANGUAGES Language,[In, MarshalAs(UnmanagedType.U1)]bool Enabled)
	{
		
		if(pParent.pLanguageChangedHandler!=null)
		{
			// Takes a snapshot of the invocation list, so handlers added or removed during
			// dispatch do not change this round.
			Delegate [] handlers=pParent.pLanguageChangedHandler?.GetInvocationList() ?? new Delegate[0];
			for(int Index=0; Index<handlers.Length; Index++)
			{
				Delegate handler=handlers[Index];
				if(handler!=null)
				{
					// Each handler's exception is swallowed. One failing subscriber neither stops
					// the others nor propagates back into the COM caller.
					try{(( LanguageChangedHandler)handler)(Language,Enabled);}catch(Exception){}
				}
			}
		}
	}
}

/// <summary>
/// Makes corrupted-state exceptions catchable by the try blocks inside the release helpers on both
/// paths.
/// </summary>
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected virtual void Dispose([In, MarshalAs(UnmanagedType.U1)]bool disposing)
{
	if(disposing){
		// Unadvise disconnects at a count of one, whatever number of handlers is still attached.
		iCookieIRecognitionLanguagesEventsRefCount=1;
		Unadvise(typeof(IRecognitionLanguagesEvents), ref iCookieIRecognitionLanguagesEvents, ref iCookieIRecognitionLanguagesEventsRefCount);
		ReleaseInterface();
	}else{
		ReleaseInterfaceOnFinalize();
	}
}
public void Dispose()
{
	Dispose(true);
	// After an explicit release, the finalizer path would only find a null interface, so it is
	// suppressed.
	GC.SuppressFinalize(this);
}
	}
}
