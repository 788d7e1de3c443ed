/*
 * Named dictionary section holding its collection of items.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("7E327516-13BA-4612-9A1D-E42E3E5EA998")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUDSection
{
    string Name { get; }
    IUDItems UDItems { get; }
    IEngine Engine { get; }
}
