/*
 * Dispatch-only scanner callbacks: init and scan completion with an error code, plus continuation
 * and progress queries.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("23A36FAB-3B06-4CA7-BCA8-D06D0AC2D9BA")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IScannerEvents
{
	void FireScanInitFinished(IScanner Scanner, int ErrorCode);
	void FireScanFinished(IScanner Scanner, int ErrorCode);
	/// <summary>
	/// Continue is passed by reference, so the value the handler leaves in it returns to the
	/// caller.
	/// </summary>
	void FireScanContinue(IScanner Scanner, ref bool Continue);
	void FireScanProgress(IScanner Scanner, int Percent, ref bool Continue);
}
