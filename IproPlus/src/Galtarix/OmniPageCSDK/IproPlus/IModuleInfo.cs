/*
 * Reports over COM one engine module's identifier, initialization status and version number.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("76275FDC-339E-4991-978A-EFA240400BA0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IModuleInfo
{
    KRECMODULES ID { get; }
    MODULESTATUS InitCode { get; }
    int Version { get; }
    IEngine Engine { get; }
}
