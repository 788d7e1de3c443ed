/*
 * Declares a COM dual interface with no members; only its GUID identifies it.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("255E0107-EF32-4C37-A7FB-2E0516435159")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFProgress
{
}
