/*
 * Declares an IDispatch-only COM interface reporting a sample document added to or removed from a
 * class, with its pointer-sized ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("CF747642-927C-43E0-B9D9-5388686046C0")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentClassifierClassEvents
{
	void FireDocumentAdded([In()] IDocumentClassifierDocument Document, [In()] IntPtr UniqueID);
	void FireDocumentRemoved([In()] IDocumentClassifierDocument Document, [In()] IntPtr UniqueID);
}
