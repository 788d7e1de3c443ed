/*
 * Declares an IDispatch-only COM interface of collection-level document notifications, each
 * carrying the document and its int ID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("3F95D658-6AAC-48B0-A181-3C7408D8734B")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentsEvents
{
	void FireDocumentAdded(IDocument Document, int UniqueID);
	void FireDocumentRemoved(IDocument Document, int UniqueID);
	void FireDocumentClosed(IDocument Document, int UniqueID);
	void FireWaitForUIMode(IDocument Document, int UniqueID);
	/// <summary>
	/// Stop is passed by reference, so a handler can set it and the caller reads the new value.
	/// </summary>
	void FireEnterUIMode(IDocument Document, int UniqueID, ref bool Stop);
	void FireLeaveUIMode(IDocument Document, int UniqueID);
	void FireDocumentActivated(IDocument Document, int UniqueID);
	void FireDocumentTitleChanged(IDocument Document, int UniqueID, string Title);
	void FireDocumentChanged(IDocument Document, int UniqueID, string OldWorkingFile, string NewWorkingFile);
}
