/*
 * Declares one converter setting with a readable and writable Value. Properties nest: the indexer
 * and Count reach child properties, and EnumValues lists the allowed values.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("E6B6C083-9464-4AAB-B799-27CFFA86039D")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IConverterProperty
{
    System.Collections.IEnumerator GetEnumerator();
    object Value { get; set; }
    string Name { get; }
    string FullName { get; }
    string DisplayName { get; }
    PROPERTYTYPE Type { get; }
    IConverterEnumValues EnumValues { get; }
    IConverterProperty this[object Index] { get; }
    int Count { get; }
    bool Enabled { get; }
    bool Visible { get; }
    PROPERTYCATEGORY Category { get; }
}
