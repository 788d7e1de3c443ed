/*
 * Maps a COM dual interface that reports whether pages and workflow steps are busy, and how pages
 * are processed, by index or by unique ID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("8C025FD8-AF7B-4882-A544-0AF0A912ED42")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFProcInfo
{
	bool PageBusy(int PageIndex);
	bool WFStepBusy(int StepIndex);
	/// <summary>
	/// Returns an int and hands the step type back as an untyped object that the caller has to
	/// cast.
	/// </summary>
	int PageProcType(int PageIndex, out object StepType);
	bool ActiveUIStep(int StepIndex);
	WFEXEC_STATE WFExecState { get; }
	bool IsWFStepBusyEx(string clsid, string IID, WFSTEP_TYPE StepType);
	int QueryNewDocPage(int Position);
	bool PageBusyByID(int UniqueID);
	int PageProcTypeByID(int UniqueID, out object StepType);
}
