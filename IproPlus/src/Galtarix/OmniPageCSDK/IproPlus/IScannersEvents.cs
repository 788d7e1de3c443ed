/*
 * Dispatch-only callbacks for wizard completion with an error code, for settings being loaded, and
 * for a change of the selected scanner.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("2725B408-B653-429C-9AFC-B215A2DBB8EF")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IScannersEvents
{
	void FireScanWizardFinished(IScanners Scanners, int ErrorCode);
	void FireSettingsLoaded(IScanners Scanners);
	void FireSelectionChanged(IScanners Scanners, IScanner Scanner);
}
