/*
 * Declares an IDispatch-only COM interface reporting a template added or removed, or a change to
 * its name, folder or page; each call passes the template and its pointer-sized ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("62794E35-A7E7-46E0-A8CF-D04CD374A5CD")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IFormTemplateLibraryEvents
{
	void FireTemplateAdded(IFormTemplate FormTemplate, IntPtr UniqueID);
	void FireTemplateRemoved(IFormTemplate FormTemplate, IntPtr UniqueID);
	void FireTemplateNameChanged(IFormTemplate FormTemplate, IntPtr UniqueID, string Name);
	void FireTemplateFolderChanged(IFormTemplate FormTemplate, IntPtr UniqueID, string Folder);
	void FireTemplatePageChanged(IFormTemplate FormTemplate, IntPtr UniqueID, int Page);
}
