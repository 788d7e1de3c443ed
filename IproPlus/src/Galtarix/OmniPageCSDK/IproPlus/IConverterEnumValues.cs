/*
 * Declares the dual COM collection of enum values, whose indexer takes an object and so accepts
 * any index type the COM object handles.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("27067AF0-A1A8-4BA3-941D-2E9AC5F0354D")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IConverterEnumValues
{
    System.Collections.IEnumerator GetEnumerator();
    IConverterEnumValue this[object Index] { get; }
    int Count { get; }
}
