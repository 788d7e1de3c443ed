/*
 * One user interface language: its LANGUAGES value, its name and a further code name.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("129FB43B-0014-49FB-92DE-A3BA1E1E2C75")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IUILanguage
{
    LANGUAGES ID { get; }
    string Name { get; }
    IEngine Engine { get; }
    string Name_639_2B { get; }
}
