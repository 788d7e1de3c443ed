/*
 * Dispatch-only workflow callbacks: begin and end, info messages with severity and tag, entering
 * and leaving interactive mode for a step index, new objects per step, and execution state
 * changes.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("51253F2C-5CDA-42CA-99B5-2159FCF224D6")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IWFHandlerEvents
{
	void FireWorkflowBegin(IWFHandler Handler);
	void FireWorkflowEnd(IWFHandler Handler);
	void FireWorkflowInfo(IWFHandler Handler, WFSEVERITY Severity, IWFInfoTag Info);
	void FireEnterInteractiveMode(IWFHandler Handler, int StepIndex);
	void FireLeaveInteractiveMode(IWFHandler Handler, int StepIndex);
	void FireNewWorkflowObject(IWFHandler Handler, IWFObject Object, int StepIndex);
	void FireWorkflowStateChanged(IWFHandler Handler, WFEXEC_STATE State);
}
