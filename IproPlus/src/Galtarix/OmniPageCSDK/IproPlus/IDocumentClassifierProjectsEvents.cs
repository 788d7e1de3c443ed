/*
 * Declares an IDispatch-only COM interface reporting a classifier project added, removed or
 * renamed, passing the project with its pointer-sized ID, the type ItemByUniqueID takes.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("86A3D6A7-A1CB-4D60-9F07-EE8D2CA992A5")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentClassifierProjectsEvents
{
	void FireProjectAdded(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID);
	void FireProjectRemoved(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID);
	void FireProjectNameChanged(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID, string Name);
}
