/*
 * One user dictionary entry: its string value and its ITEMATTRIBUTE.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("D0B32ABC-92BE-4F8E-AF7F-8BE8E846A2D7")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUDItem
{
    string Value { get; }
    ITEMATTRIBUTE Attribute { get; }
}
