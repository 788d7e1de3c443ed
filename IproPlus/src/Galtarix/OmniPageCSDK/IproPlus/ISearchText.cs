/*
 * Returns found text as a string and hands the search context back through an out structure;
 * FindTextEx adds an action argument.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("45F515DC-9339-44F0-81EA-0ECC9DA8BFBF")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ISearchText
{
	string FindText(out FINDTEXTCONTEXT Context);
	string FindTextEx(FindTextAction Action, out FINDTEXTCONTEXT Context);
}
