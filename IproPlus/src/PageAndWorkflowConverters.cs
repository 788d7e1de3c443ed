/*
 * Wraps the recognition library's interface objects in managed classes and unwraps them again.
 * Each converter's InterfaceToClass builds a new wrapper around a non-null interface and maps null
 * to null. Its ObjectToObject does that only when the argument implements the matching interface,
 * and returns anything else unchanged. The unwrapper classes go the other way by reading the
 * wrapper's pInterface field. Each enumerator holds an underlying IEnumerator, forwards MoveNext
 * and Reset to it, and runs every Current through one converter, so callers see wrapper classes.
 * Disposing an enumerator releases the COM object behind a custom-adapter enumerator.
 */
using System;
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Items from the wrapped enumerator reach the caller as DocumentConverter.ObjectToObject results.
/// Only an explicit Dispose releases the native enumerator behind pEnum, so end iteration with
/// Dispose, for example through a using block.
/// </summary>
class DocumentEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    /// <summary>
    /// The inner enumerator does all the positioning; this class keeps no index or cached item of
    /// its own.
    /// </summary>
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public DocumentEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        // Stored as given, with no null check, so a null argument fails only at the first
        // MoveNext, Reset or Current.
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get { return DocumentConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        // Passed straight through, so whether Reset succeeds depends entirely on the underlying
        // enumerator.
        pEnum.Reset();
    }

    /// <summary>
    /// The U1 return marshaling presents the result to unmanaged callers as a one-byte boolean;
    /// managed callers see an ordinary bool.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        // Returns false once the inner enumerator is exhausted; nothing here tracks the position.
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        // Adapters handed out by a custom marshaler, such as one that exposes a COM enumeration as
        // an IEnumerator, implement ICustomAdapter. A plain managed enumerator fails this cast,
        // and then nothing is released.
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        // GetUnderlyingObject yields the wrapped COM object, and ReleaseComObject lowers its
        // runtime-callable wrapper's count without waiting for garbage collection. Once that count
        // reaches zero, calls through the wrapper throw InvalidComObjectException, so this
        // enumerator must not be advanced after Dispose.
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    /// <summary>
    /// disposing is true only when the call comes from Dispose(). A false call releases nothing, so
    /// releasing a COM wrapper from a finalizer thread never happens here.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        // The release runs first, on the calling thread, before finalization is suppressed.
        Dispose(true);
        // This class declares no finalizer, so suppressing finalization only affects a derived
        // class that adds one; the COM object has already been released by Dispose(true).
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Same shape as DocumentEnumerator, but items are converted through ScannerConverter.
/// </summary>
class ScannerEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    /// <summary>
    /// Holds the only reference this class has to the underlying enumeration. The MoveNext, Reset
    /// and Dispose logic matches DocumentEnumerator.
    /// </summary>
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public ScannerEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    /// <summary>
    /// Each read builds a new Scanner when the item is an IScanner, so two reads at the same
    /// position give two different wrapper objects. Reference equality between them is false.
    /// </summary>
    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get { return ScannerConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        // Only adapter-backed enumerators are released; any other enumerator is left to the
        // garbage collector.
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    /// <summary>
    /// A false argument releases nothing, so the COM release only ever happens on the thread that
    /// calls Dispose().
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Example for ObjectToObject: an IScanner item comes back as a new Scanner wrapping it. A string,
/// or any object without IScanner, comes back as the same reference.
/// </summary>
class ScannerConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // The as-cast yields null both for null input and for objects that do not implement
        // IScanner. Both cases fall through to the last line and return obj itself, so null in
        // gives null out.
        IScanner o = obj as IScanner;
        if (o != null) return ScannerConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static Scanner InterfaceToClass(IScanner pInterface)
    {
        // A fresh Scanner is built on every call, with no caching, so converting one interface
        // twice gives two wrappers around the same interface.
        if (pInterface != null) return new Scanner(pInterface);
        return null;
    }
}

/// <summary>
/// Goes the reverse direction: it hands back the interface held inside a SettingManager, for calls
/// that take ISettingManager.
/// </summary>
class SettingManagerUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static ISettingManager ClassToInterface(SettingManager pClass)
    {
        // Reads the stored field directly and creates nothing; a null wrapper maps to a null
        // interface.
        if (pClass != null) return pClass.pInterface;
        return null;
    }
}

/// <summary>
/// Has no ObjectToObject, so it applies only where the value is already typed as IImage, not to
/// untyped enumeration items.
/// </summary>
class ImageConverter
{
    [System.Security.SecuritySafeCritical]
    public static Image InterfaceToClass(IImage pInterface)
    {
        if (pInterface != null) return new Image(pInterface);
        return null;
    }
}

class UserZonesConverter
{
    [System.Security.SecuritySafeCritical]
    public static UserZones InterfaceToClass(IUserZones pInterface)
    {
        // Same null-to-null rule as every InterfaceToClass here: a null interface never produces
        // an empty wrapper.
        if (pInterface != null) return new UserZones(pInterface);
        return null;
    }
}

class OCRZonesConverter
{
    [System.Security.SecuritySafeCritical]
    public static OCRZones InterfaceToClass(IOCRZones pInterface)
    {
        // Builds a fresh OCRZones on every call; the wrapper keeps the interface it was given.
        if (pInterface != null) return new OCRZones(pInterface);
        return null;
    }
}

class CharactersConverter
{
    [System.Security.SecuritySafeCritical]
    public static Characters InterfaceToClass(ICharacters pInterface)
    {
        if (pInterface != null) return new Characters(pInterface);
        return null;
    }
}

/// <summary>
/// The zone, character and removed-line collection converters share one pattern: a typed interface
/// in, a new wrapper or null out.
/// </summary>
class RemovedLinesConverter
{
    [System.Security.SecuritySafeCritical]
    public static RemovedLines InterfaceToClass(IRemovedLines pInterface)
    {
        if (pInterface != null) return new RemovedLines(pInterface);
        return null;
    }
}

class BackgroundZonesConverter
{
    [System.Security.SecuritySafeCritical]
    public static BackgroundZones InterfaceToClass(IBackgroundZones pInterface)
    {
        if (pInterface != null) return new BackgroundZones(pInterface);
        return null;
    }
}

/// <summary>
/// The workflow collection converters take only a typed interface. The per-item converters further
/// down also offer ObjectToObject, which is what their enumerators call.
/// </summary>
class WFStepsConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFSteps InterfaceToClass(IWFSteps pInterface)
    {
        if (pInterface != null) return new WFSteps(pInterface);
        return null;
    }
}

class WFObjectsConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFObjects InterfaceToClass(IWFObjects pInterface)
    {
        if (pInterface != null) return new WFObjects(pInterface);
        return null;
    }
}

class WFInfoTagsConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFInfoTags InterfaceToClass(IWFInfoTags pInterface)
    {
        if (pInterface != null) return new WFInfoTags(pInterface);
        return null;
    }
}

class WFStepConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Example: an IWFStep item becomes a WFStep wrapping it, while an item of any other type,
        // or null, comes back unchanged.
        IWFStep o = obj as IWFStep;
        if (o != null) return WFStepConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static WFStep InterfaceToClass(IWFStep pInterface)
    {
        if (pInterface != null) return new WFStep(pInterface);
        return null;
    }
}

class WFObjectConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IWFObject o = obj as IWFObject;
        if (o != null) return WFObjectConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static WFObject InterfaceToClass(IWFObject pInterface)
    {
        if (pInterface != null) return new WFObject(pInterface);
        return null;
    }
}

class WFStepEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    /// <summary>
    /// The source of workflow step items. Each one leaves Current through WFStepConverter, so raw
    /// IWFStep values are never handed out.
    /// </summary>
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public WFStepEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get { return WFStepConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        // Releases the native step enumerator only when pEnum is a custom-marshaler adapter.
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class WFObjectEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    /// <summary>
    /// Positioning is delegated here, just as in the step enumerator; only the converter differs,
    /// WFObjectConverter.
    /// </summary>
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public WFObjectEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // An IWFObject item is wrapped in a new WFObject on each read; anything else is returned
        // as is.
        [System.Security.SecuritySafeCritical]
        get { return WFObjectConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class WFInfoTagEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public WFInfoTagEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // WFInfoTagConverter is declared further down; C# resolves types regardless of their order
        // in the file.
        [System.Security.SecuritySafeCritical]
        get { return WFInfoTagConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Dispose(false) releases nothing, so repeated or late calls with false have no effect on
        // the COM object.
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class WFInfoTagConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Example: an IWFInfoTag item comes back as a WFInfoTag; a non-tag item or null comes back
        // as the same reference.
        IWFInfoTag o = obj as IWFInfoTag;
        if (o != null) return WFInfoTagConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static WFInfoTag InterfaceToClass(IWFInfoTag pInterface)
    {
        if (pInterface != null) return new WFInfoTag(pInterface);
        return null;
    }
}

class WFProcInfoConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFProcInfo InterfaceToClass(IWFProcInfo pInterface)
    {
        // Typed-only converter for processing info: a null interface gives a null WFProcInfo.
        if (pInterface != null) return new WFProcInfo(pInterface);
        return null;
    }
}

class WFProgressConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFProgress InterfaceToClass(IWFProgress pInterface)
    {
        // Builds a new WFProgress around the interface on each call; there is no ObjectToObject
        // form for progress values.
        if (pInterface != null) return new WFProgress(pInterface);
        return null;
    }
}

class RecognitionLanguageEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public RecognitionLanguageEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // Items of a recognition-language enumeration come out as RecognitionLanguage wrappers
        // whenever they implement IRecognitionLanguage.
        [System.Security.SecuritySafeCritical]
        get { return RecognitionLanguageConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        // The same adapter check as in every enumerator here decides whether a native object
        // exists to release.
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class RecognitionLanguageConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // A null item, or one without IRecognitionLanguage, passes through unconverted.
        IRecognitionLanguage o = obj as IRecognitionLanguage;
        if (o != null) return RecognitionLanguageConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static RecognitionLanguage InterfaceToClass(IRecognitionLanguage pInterface)
    {
        if (pInterface != null) return new RecognitionLanguage(pInterface);
        return null;
    }
}

class CharacterEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public CharacterEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // Reading Current converts ICharacter items into new Character wrappers; the caller's loop
        // variable therefore holds a wrapper, not the interface.
        [System.Security.SecuritySafeCritical]
        get { return CharacterConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class CharacterConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        ICharacter o = obj as ICharacter;
        if (o != null) return CharacterConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static Character InterfaceToClass(ICharacter pInterface)
    {
        // One Character per call, wrapping the given interface; null stays null.
        if (pInterface != null) return new Character(pInterface);
        return null;
    }
}

class TableCellEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public TableCellEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // Table cell items pass through TableCellConverter on each read, so each read of a cell
        // creates a new TableCell.
        [System.Security.SecuritySafeCritical]
        get { return TableCellConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class TableCellConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Example: an ITableCell item becomes a TableCell; any other object is returned unchanged.
        ITableCell o = obj as ITableCell;
        if (o != null) return TableCellConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static TableCell InterfaceToClass(ITableCell pInterface)
    {
        if (pInterface != null) return new TableCell(pInterface);
        return null;
    }
}

class TableCellsConverter
{
    [System.Security.SecuritySafeCritical]
    public static TableCells InterfaceToClass(ITableCells pInterface)
    {
        // Collection-level counterpart of TableCellConverter; it has no untyped entry point.
        if (pInterface != null) return new TableCells(pInterface);
        return null;
    }
}

class UserZoneEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public UserZoneEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // User zone items are wrapped as UserZone objects on each read of Current.
        [System.Security.SecuritySafeCritical]
        get { return UserZoneConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class UserZoneConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Only IUserZone items are wrapped; everything else, null included, is returned untouched.
        IUserZone o = obj as IUserZone;
        if (o != null) return UserZoneConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static UserZone InterfaceToClass(IUserZone pInterface)
    {
        if (pInterface != null) return new UserZone(pInterface);
        return null;
    }
}

/// <summary>
/// Inverse of UserZoneConverter: it takes UserZone wrappers back to their IUserZone interfaces.
/// </summary>
class UserZoneUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Example: a UserZone argument yields its stored IUserZone, while any other object,
        // including an IUserZone that is already bare, is returned unchanged.
        UserZone o = obj as UserZone;
        if (o != null) return UserZoneUnwrapper.ClassToInterface(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IUserZone ClassToInterface(UserZone pClass)
    {
        // Returns the wrapper's stored field as is, so unwrapping a wrapper built by
        // UserZoneConverter gives back the very interface it was built from.
        if (pClass != null) return pClass.pInterface;
        return null;
    }
}

class OCRZoneEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public OCRZoneEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // OCR zone items come out through OCRZoneConverter, which wraps only IOCRZone values.
        [System.Security.SecuritySafeCritical]
        get { return OCRZoneConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class OCRZoneConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // The as-cast separates IOCRZone items from all others; non-matching objects and null are
        // returned unchanged.
        IOCRZone o = obj as IOCRZone;
        if (o != null) return OCRZoneConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static OCRZone InterfaceToClass(IOCRZone pInterface)
    {
        if (pInterface != null) return new OCRZone(pInterface);
        return null;
    }
}

class BackgroundZoneEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public BackgroundZoneEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // Background zone items are converted on each read; the positioning stays in pEnum.
        [System.Security.SecuritySafeCritical]
        get { return BackgroundZoneConverter.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

class BackgroundZoneConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Example: an IBackgroundZone item becomes a new BackgroundZone; any other value passes
        // through.
        IBackgroundZone o = obj as IBackgroundZone;
        if (o != null) return BackgroundZoneConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static BackgroundZone InterfaceToClass(IBackgroundZone pInterface)
    {
        if (pInterface != null) return new BackgroundZone(pInterface);
        return null;
    }
}

class MemoryBitmapConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // The untyped entry point wraps IMemoryBitmap values and leaves other objects unchanged;
        // no enumerator here uses it.
        IMemoryBitmap o = obj as IMemoryBitmap;
        if (o != null) return MemoryBitmapConverter.InterfaceToClass(o);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static MemoryBitmap InterfaceToClass(IMemoryBitmap pInterface)
    {
        if (pInterface != null) return new MemoryBitmap(pInterface);
        return null;
    }
}

class ImageUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static IImage ClassToInterface(Image pClass)
    {
        // Hands back the IImage held in an Image wrapper, or null for a null wrapper; nothing new
        // is created.
        if (pClass != null) return pClass.pInterface;
        return null;
    }
}

class UDItemEnumerator : System.Collections.IEnumerator, System.IDisposable
{
    private System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public UDItemEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        // Items pass through UDItemWrapper.ObjectToObject; otherwise this enumerator behaves like
        // the others here.
        [System.Security.SecuritySafeCritical]
        get { return UDItemWrapper.ObjectToObject(pEnum.Current); }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        return pEnum.MoveNext();
    }

    [System.Security.SecuritySafeCritical]
    private void _ReleaseInterfaces()
    {
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        // As in the other enumerators, only an adapter over a COM enumeration has a native object
        // to release.
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            _ReleaseInterfaces();
    }

    public void Dispose()
    {
        Dispose(true);
        // Finalization is suppressed after the release, which matters only for a derived class
        // that declares a finalizer.
        GC.SuppressFinalize(this);
    }
}
