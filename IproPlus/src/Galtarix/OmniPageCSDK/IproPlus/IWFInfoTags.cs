/*
 * Read-only COM collection of workflow info tags, enumerable or indexed by position.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("7DA0ACB4-ACD7-486A-AC05-810FC59C1BE0")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFInfoTags
{
	System.Collections.IEnumerator GetEnumerator();
	IWFInfoTag this[int Index] { get; }
	int Count { get; }
}
