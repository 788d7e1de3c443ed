/*
 * Dispatch-only callback reporting a language and its Enabled state.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("A7F3AE28-155F-4251-9CF2-F56F3EB06901")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IRecognitionLanguagesEvents
{
	/// <summary>
	/// U1 marshals the bool as a single byte rather than the default two-byte VARIANT_BOOL.
	/// </summary>
	void FireLanguageChanged([In]LANGUAGES Language,[In, MarshalAs(UnmanagedType.U1)]bool Enabled);
}
