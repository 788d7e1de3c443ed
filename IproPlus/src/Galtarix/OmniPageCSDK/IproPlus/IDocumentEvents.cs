/*
 * Declares an IDispatch-only COM interface of per-document notifications. Each call passes the
 * document and its Int32 UniqueID, the same type as IDocument.UniqueID and
 * IDocuments.ItemByUniqueID.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("3973FC34-FFB4-4D29-8603-A05E706A47FB")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentEvents
{
	void FireDocumentLoaded([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID);
	void FireDocumentSaved([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID);
	void FireDocumentClosed([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID);
	void FireThumbnailsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In] Int32 Width, [In] Int32 Height, [In] UInt32 BackColor);
	void FireStatisticsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID);
	void FireTitleChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In] string Title);
	void FireZoningSettingsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID);
	/// <summary>
	/// CanContinue travels as a 4-byte Win32 BOOL in both directions, so a value the handler writes
	/// is what the caller reads back.
	/// </summary>
	void FireCanContinue([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In, Out, MarshalAs( UnmanagedType.Bool )] ref bool CanContinue);
}
