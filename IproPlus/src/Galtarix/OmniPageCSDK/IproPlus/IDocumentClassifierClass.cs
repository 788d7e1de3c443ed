/*
 * Binds to one class of a classifier project through a dual COM interface. The class indexes its
 * sample documents and adds them from a file page, an image page or a document page, and it holds
 * its name, attributes and per-language n-grams.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("F48F38B4-7AB6-4EBE-8ADB-4BCB231D951C")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocumentClassifierClass
{
    /// <summary>
    /// A public GetEnumerator lets foreach walk the class; items arrive typed object and are cast
    /// to the loop variable's type.
    /// </summary>
    System.Collections.IEnumerator GetEnumerator();
    IDocumentClassifierDocument this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IDocumentClassifierProject Project { get; }
    bool Editable { get; }
    IntPtr UniqueID { get; }
    string Name { get; set; }
    bool Hidden { get; set; }
    DCATTRIBUTE[] Attributes { get; }
    string[] Warnings { get; }
    DCNGRAM[] GetNGrams(LANGUAGES Language);
    void SetNGrams(LANGUAGES Language, DCNGRAM[] NGrams);
    string GetAttribute(string Key);
    void SetAttribute(string Key, string Value);
    void Remove(object IndexOrDocument);
    IDocumentClassifierDocument ItemByUniqueID(IntPtr ID);
    IDocumentClassifierDocument AddFile(string File, int Page);
    IDocumentClassifierDocument AddImage(IImageFile File, int Page);
    IDocumentClassifierDocument AddPage(IPage Page);
}
