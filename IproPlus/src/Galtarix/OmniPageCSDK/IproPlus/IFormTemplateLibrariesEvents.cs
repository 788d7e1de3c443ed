/*
 * Declares an IDispatch-only COM interface reporting a library added, removed or renamed, with its
 * pointer-sized ID, the type IFormTemplateLibraries.ItemByUniqueID takes.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("728E8762-6516-4BD3-B1B9-8CD8A7F5A782")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IFormTemplateLibrariesEvents
{
	void FireLibraryAdded(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);
	void FireLibraryRemoved(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID);
	void FireLibraryNameChanged(IFormTemplateLibrary FormTemplateLibrary, IntPtr UniqueID, string Name);
}
