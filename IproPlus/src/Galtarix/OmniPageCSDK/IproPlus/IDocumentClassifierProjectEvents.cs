/*
 * Declares an IDispatch-only COM interface of project notifications: classes added, removed or
 * renamed with their pointer-sized IDs, a training result, progress given as two percentages with
 * a file and page, and a classification result.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("88BBB982-DD49-43C2-9885-1FD657ECB1DE")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IDocumentClassifierProjectEvents
{
	void FireClassAdded(IDocumentClassifierClass Class, IntPtr UniqueID);
	void FireClassRemoved(IDocumentClassifierClass Class, IntPtr UniqueID);
	void FireClassNameChanged(IDocumentClassifierClass Class, IntPtr UniqueID, string Name);
	void FireProjectTrained(bool Success);
	void FireProgress(int OverallPercent, int Percent, string File, int Page);
	void FireClassificationReady(bool Success);
}
