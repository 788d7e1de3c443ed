/*
 * Declares one named value of a converter's enum-typed property, with its int value and enabled
 * flag.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("A8C3680A-122B-48A7-B226-8C8CB3C824F1")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IConverterEnumValue
{
    int Value { get; }
    string Name { get; }
    string DisplayName { get; }
    bool Enabled { get; }
}
