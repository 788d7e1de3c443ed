/*
 * One workflow info message: text, token, code, severity and unique ID, linked to a workflow
 * object and step.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("68B1FF27-868A-4443-99DC-F602AA618244")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFInfoTag
{
	string InfoText { get; }
	string InfoToken { get; }
	int Code { get; }
	WFSEVERITY Severity { get; }
	int UniqueID { get; }
	IWFObject WFObject { get; }
	IWFStep WFStep { get; }
}
