/*
 * Maps a COM dual interface onto one workflow step: its identity, state, image and named
 * parameters.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("C978F323-D30F-4CCD-8E22-EE60EDA325E5")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFStep
{
	string Name { get; }
	int UniqueID { get; }
	/// <summary>
	/// The image arrives as a COM IStream and is read through its ComTypes methods.
	/// </summary>
	System.Runtime.InteropServices.ComTypes.IStream Image { get; }
	WFEXEC_STATE State { get; }
	WFPARAMETER[] Parameters { get; }
	object this[string Name] { get; set; }
	string ClassID { get; }
}
