/*
 * Read-only COM collection of removed lines, the type that IPage.RemoveLines returns.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("150C9455-9288-41F1-BC33-38357BBFB7BB")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IRemovedLines
{
    System.Collections.IEnumerator GetEnumerator();
    IRemovedLine this[int Index] { get; }
    int Count { get; }
}
