/*
 * Declares the engine's dual COM collection of converters, indexed by an object, which can clone a
 * converter under a new name and remove such clones.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("634582A5-F678-4895-8DAC-3C065E598320")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IConverters
{
    System.Collections.IEnumerator GetEnumerator();
    IConverter this[object Index] { get; }
    int Count { get; }
    IEngine Engine { get; }
    void SetDefaults();
    void LoadSettings(string FileName);
    void SaveSettings(string FileName);
    void RemoveClonedConverter(object Item);
    IConverter CloneConverter(IConverter Source, string Name);
}
