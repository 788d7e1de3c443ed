/*
 * Binds to one sample document of a classifier class through a dual COM interface, giving its
 * image, attributes, owning project and class; SetClass assigns it a class.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("0979E8B8-BDB4-490A-AF9C-477A3BD92EA0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocumentClassifierDocument
{
    IEngine Engine { get; }
    IDocumentClassifierProject Project { get; }
    IDocumentClassifierClass Class { get; }
    IntPtr UniqueID { get; }
    bool Hidden { get; set; }
    DCATTRIBUTE[] Attributes { get; }
    bool Editable { get; }
    string[] Warnings { get; }
    IImage Image { get; }
    string GetAttribute(string Key);
    void SetAttribute(string Key, string Value);
    int GetOriginalPath(out string Path);
    void SetClass(IDocumentClassifierClass Class);
}
