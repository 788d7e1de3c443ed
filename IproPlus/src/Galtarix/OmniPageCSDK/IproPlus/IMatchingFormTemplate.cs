/*
 * Describes over COM one form template matched against a page, with its source library and Apply
 * to use it on a given page.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("110451E3-78B5-402F-BBF4-840AA31F64E0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IMatchingFormTemplate
{
    IEngine Engine { get; }
    /// <summary>
    /// Pointer-sized ID, the same type that IMatchingFormTemplates.ItemByUniqueID takes for lookup.
    /// </summary>
    IntPtr UniqueID { get; }
    string Name { get; }
    string Folder { get; }
    int Page { get; }
    int Pages { get; }
    int Confidence { get; }
    IFormTemplateLibrary Library { get; }
    void Apply(IPage Page);
}
