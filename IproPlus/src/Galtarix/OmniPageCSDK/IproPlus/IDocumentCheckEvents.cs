/*
 * Declares an IDispatch-only COM callback for each checked word; its ref Opinion lets the handler
 * return a verdict to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("E875EF3A-106F-4B34-8481-900A1CBC606F")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentCheckEvents
{
	void FireCheck([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 Page, [In] Int32 Zone, [In, Out] string Word, [In, Out] ref CHECKWORDRETURNCODE Opinion);
}
