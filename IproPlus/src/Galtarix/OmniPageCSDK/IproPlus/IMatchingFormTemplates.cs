/*
 * Exposes a COM collection of matched form templates, indexed by position or found by
 * pointer-sized unique ID, with BestMatch returning one entry directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("B99F7E43-0579-437E-8BE1-F5C31B72AFFF")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IMatchingFormTemplates
{
    System.Collections.IEnumerator GetEnumerator();
    IMatchingFormTemplate this[int Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IFormTemplateLibrary Library { get; }
    string Info { get; }
    IMatchingFormTemplate BestMatch { get; }
    IMatchingFormTemplate ItemByUniqueID(IntPtr ID);
}
