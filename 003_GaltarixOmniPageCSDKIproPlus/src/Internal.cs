using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("924ACEF4-205B-4F9B-B4BE-CA19C0305602")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface Internal
{
}
