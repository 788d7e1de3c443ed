/*
 * Declares page-collection callbacks as an IDispatch-only interface, so they are called by
 * dispatch rather than by vtable slot. Each event passes the collection and identifies pages by
 * unique ID and index. The plural events carry these as arrays, and state and active-page changes
 * report old and new values together.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("46435C9B-4C89-444C-A887-588458BF0867")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IPagesEvents
{
	void FirePageStateChanged(IPages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState);
	void FireActivePageChanged(IPages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex);
	void FireStatisticsChanged(IPages Pages, int PageUniqueID, int PageIndex);
	void FirePageInserted(IPages Pages, int PageUniqueID, int PageIndex);
	void FirePageRemoved(IPages Pages, int PageUniqueID, int PageIndex);
	void FirePagesRemoved(IPages Pages, int[] PageUniqueIDs, int[] PageIndices);
	void FirePageMoved(IPages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex);
	void FirePagesMoved(IPages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices);
	void FireImageChanged(IPages Pages, int PageUniqueID, int PageIndex);
	void FirePagesReordered(IPages Pages);
}
