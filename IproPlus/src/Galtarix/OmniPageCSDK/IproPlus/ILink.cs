/*
 * Binds to one link entry through a dual COM interface; Image returns a COM IStream, which is read
 * through the ComTypes wrapper.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("5CB9EF9C-8981-4C5D-B1DB-74CE96462C34")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ILink
{
    string Name { get; }
    string IID { get; }
    int Capa { get; }
    IEngine Engine { get; }
    IStream Image(bool Large);
    string Description { get; }
}
