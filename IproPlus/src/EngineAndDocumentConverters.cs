/*
 * Bridges the COM interfaces of the IproPlus engine and the managed wrapper classes that expose
 * them. Each converter's InterfaceToClass builds a new wrapper around an interface, and each
 * unwrapper's ClassToInterface returns the interface a wrapper holds in its pInterface field; both
 * map null to null. The ObjectToObject variants take an untyped object, convert it only when it
 * has the matching type and return anything else unchanged, so they can be applied to values whose
 * type is not known in advance. PageEnumerator applies the page conversion to each element as it
 * is read and, when disposed, releases the COM object behind the enumerator it wraps.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Adapts an enumerator over page interfaces so that callers receive Page wrappers; MoveNext and
/// Reset delegate directly, so position and reset behaviour are those of the wrapped enumerator.
/// </summary>
internal class PageEnumerator : IEnumerator, IDisposable
{
    /// <summary>
    /// Set once in the constructor and never replaced; Dispose releases the COM object behind it
    /// when it is a custom adapter.
    /// </summary>
    private IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public PageEnumerator(IEnumerator pEnumerator)
    {
        // The argument is stored as given with no null check, so a null enumerator makes the first
        // call to Current, MoveNext or Reset throw NullReferenceException.
        pEnum = pEnumerator;
    }
    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get { return PageConverter.ObjectToObject(pEnum.Current); }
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
        // Only an enumerator that is an ICustomAdapter exposes the COM object behind it; for any
        // other enumerator nothing is released.
        ICustomAdapter adapter = pEnum as ICustomAdapter;
        if (adapter != null)
            Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
    }

    /// <summary>
    /// Only the disposing path releases anything; with disposing false the call does nothing, and
    /// this class declares no finalizer that would pass false.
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
/// Turns page interfaces into Page wrappers; PageEnumerator calls ObjectToObject on every item it
/// returns.
/// </summary>
internal class PageConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // The as-cast yields null both for a null input and for an object that is not an IPage,
        // and in either case obj itself is returned, e.g. a string item comes back as the same
        // string.
        IPage p = obj as IPage;
        if (p != null)
            return InterfaceToClass(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static Page InterfaceToClass(IPage pInterface)
    {
        // Null stays null instead of becoming a wrapper around nothing; every non-null interface
        // gets a new Page, with no reuse of earlier wrappers.
        if (pInterface != null)
            return new Page(pInterface);
        return null;
    }
}
internal class EngineConverter
{
    [System.Security.SecuritySafeCritical]
    public static Engine InterfaceToClass(IEngine pInterface)
    {
        if (pInterface != null)
            return new Engine(pInterface);
        return null;
    }
}
/// <summary>
/// Same two-step conversion as PageConverter, applied to documents.
/// </summary>
internal class DocumentConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IDocument p = obj as IDocument;
        if (p != null)
            return InterfaceToClass(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static Document InterfaceToClass(IDocument pInterface)
    {
        if (pInterface != null)
            return new Document(pInterface);
        return null;
    }
}
/// <summary>
/// Reverse direction of PageConverter: recovers the COM interface held by a Page so it can be
/// passed back into engine calls.
/// </summary>
internal class PageUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Anything that is not a Page, including an IPage that is already unwrapped, is returned
        // as given.
        Page p = obj as Page;
        if (p != null)
            return ClassToInterface(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IPage ClassToInterface(Page pClass)
    {
        // Returns the same interface object the Page holds; nothing new is created.
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
/// <summary>
/// Same as PageUnwrapper for Document; DocumentClassifierProjects.Open uses ClassToInterface on its
/// optional embedding document, where an omitted document stays null.
/// </summary>
internal class DocumentUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        Document p = obj as Document;
        if (p != null)
            return ClassToInterface(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IDocument ClassToInterface(Document pClass)
    {
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
/// <summary>
/// This and the converters that follow repeat one pattern for one interface each: null gives null,
/// anything else a new wrapper constructed around the interface.
/// </summary>
internal class PagesConverter
{
    [System.Security.SecuritySafeCritical]
    public static Pages InterfaceToClass(IPages pInterface)
    {
        if (pInterface != null)
            return new Pages(pInterface);
        return null;
    }
}
internal class DocumentsConverter
{
    [System.Security.SecuritySafeCritical]
    public static Documents InterfaceToClass(IDocuments pInterface)
    {
        if (pInterface != null)
            return new Documents(pInterface);
        return null;
    }
}
internal class ModuleInfosConverter
{
    [System.Security.SecuritySafeCritical]
    public static ModuleInfos InterfaceToClass(IModuleInfos pInterface)
    {
        if (pInterface != null)
            return new ModuleInfos(pInterface);
        return null;
    }
}
internal class UILanguagesConverter
{
    [System.Security.SecuritySafeCritical]
    public static UILanguages InterfaceToClass(IUILanguages pInterface)
    {
        if (pInterface != null)
            return new UILanguages(pInterface);
        return null;
    }
}
internal class ScannersConverter
{
    [System.Security.SecuritySafeCritical]
    public static Scanners InterfaceToClass(IScanners pInterface)
    {
        if (pInterface != null)
            return new Scanners(pInterface);
        return null;
    }
}
internal class ConvertersCollectionConverter
{
    [System.Security.SecuritySafeCritical]
    public static Converters InterfaceToClass(IConverters pInterface)
    {
        if (pInterface != null)
            return new Converters(pInterface);
        return null;
    }
}
internal class VerticalDictionariesConverter
{
    [System.Security.SecuritySafeCritical]
    public static VerticalDictionaries InterfaceToClass(IVerticalDictionaries pInterface)
    {
        if (pInterface != null)
            return new VerticalDictionaries(pInterface);
        return null;
    }
}
internal class RecognitionLanguagesConverter
{
    [System.Security.SecuritySafeCritical]
    public static RecognitionLanguages InterfaceToClass(IRecognitionLanguages pInterface)
    {
        if (pInterface != null)
            return new RecognitionLanguages(pInterface);
        return null;
    }
}
internal class SpellLanguagesConverter
{
    [System.Security.SecuritySafeCritical]
    public static SpellLanguages InterfaceToClass(ISpellLanguages pInterface)
    {
        if (pInterface != null)
            return new SpellLanguages(pInterface);
        return null;
    }
}
internal class BarcodeTypesConverter
{
    [System.Security.SecuritySafeCritical]
    public static BarcodeTypes InterfaceToClass(IBarcodeTypes pInterface)
    {
        if (pInterface != null)
            return new BarcodeTypes(pInterface);
        return null;
    }
}
internal class ImageFilesConverter
{
    [System.Security.SecuritySafeCritical]
    public static ImageFiles InterfaceToClass(IImageFiles pInterface)
    {
        if (pInterface != null)
            return new ImageFiles(pInterface);
        return null;
    }
}
internal class MemoryBitmapsConverter
{
    [System.Security.SecuritySafeCritical]
    public static MemoryBitmaps InterfaceToClass(IMemoryBitmaps pInterface)
    {
        if (pInterface != null)
            return new MemoryBitmaps(pInterface);
        return null;
    }
}
internal class UDManagerConverter
{
    [System.Security.SecuritySafeCritical]
    public static UDManager InterfaceToClass(IUDManager pInterface)
    {
        if (pInterface != null)
            return new UDManager(pInterface);
        return null;
    }
}
internal class SettingManagerConverter
{
    [System.Security.SecuritySafeCritical]
    public static SettingManager InterfaceToClass(ISettingManager pInterface)
    {
        if (pInterface != null)
            return new SettingManager(pInterface);
        return null;
    }
}
internal class WFDescInfoConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFDescInfo InterfaceToClass(IWFDescInfo pInterface)
    {
        if (pInterface != null)
            return new WFDescInfo(pInterface);
        return null;
    }
}
internal class LinksConverter
{
    [System.Security.SecuritySafeCritical]
    public static Links InterfaceToClass(ILinks pInterface)
    {
        if (pInterface != null)
            return new Links(pInterface);
        return null;
    }
}
internal class FormTemplateLibrariesConverter
{
    [System.Security.SecuritySafeCritical]
    public static FormTemplateLibraries InterfaceToClass(IFormTemplateLibraries pInterface)
    {
        if (pInterface != null)
            return new FormTemplateLibraries(pInterface);
        return null;
    }
}
internal class DocumentClassifierProjectsConverter
{
    [System.Security.SecuritySafeCritical]
    public static DocumentClassifierProjects InterfaceToClass(IDocumentClassifierProjects pInterface)
    {
        if (pInterface != null)
            return new DocumentClassifierProjects(pInterface);
        return null;
    }
}
internal class WFHandlerConverter
{
    [System.Security.SecuritySafeCritical]
    public static WFHandler InterfaceToClass(IWFHandler pInterface)
    {
        if (pInterface != null)
            return new WFHandler(pInterface);
        return null;
    }
}
/// <summary>
/// Offers only the typed direction; there is no untyped ObjectToObject for scanners.
/// </summary>
internal class ScannerUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static IScanner ClassToInterface(Scanner pClass)
    {
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
/// <summary>
/// Both directions of unwrapping for memory bitmaps, with the same pass-through rule for objects of
/// other types.
/// </summary>
internal class MemoryBitmapUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        MemoryBitmap p = obj as MemoryBitmap;
        if (p != null)
            return ClassToInterface(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IMemoryBitmap ClassToInterface(MemoryBitmap pClass)
    {
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
/// <summary>
/// Unwraps the Converter wrapper class, not the converter classes in this document; other objects
/// pass through unchanged.
/// </summary>
internal class ConverterUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        Converter p = obj as Converter;
        if (p != null)
            return ClassToInterface(p);
        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IConverter ClassToInterface(Converter pClass)
    {
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
/// <summary>
/// ImageInfo has an unwrapper here and a converter just below, so it can be mapped both ways.
/// </summary>
internal class ImageInfoUnwrapper
{
    [System.Security.SecuritySafeCritical]
    public static IImageInfo ClassToInterface(ImageInfo pClass)
    {
        if (pClass != null)
            return pClass.pInterface;
        return null;
    }
}
internal class ImageInfoConverter
{
    [System.Security.SecuritySafeCritical]
    public static ImageInfo InterfaceToClass(IImageInfo pInterface)
    {
        if (pInterface != null)
            return new ImageInfo(pInterface);
        return null;
    }
}
internal class StatisticsConverter
{
    [System.Security.SecuritySafeCritical]
    public static Statistics InterfaceToClass(IStatistics pInterface)
    {
        if (pInterface != null)
            return new Statistics(pInterface);
        return null;
    }
}
internal class SearchTextConverter
{
    [System.Security.SecuritySafeCritical]
    public static SearchText InterfaceToClass(ISearchText pInterface)
    {
        if (pInterface != null)
            return new SearchText(pInterface);
        return null;
    }
}
