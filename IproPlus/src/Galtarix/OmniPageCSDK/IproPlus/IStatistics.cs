/*
 * Reports page counts for characters, words, rejected characters, suspect words, zones, tables and
 * graphics, plus several timing values, all as ints.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("29E71001-734E-4910-AF50-A1E915C6BB1B")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IStatistics
{
    int CharNum { get; }
    int WordNum { get; }
    int RejectedCharNum { get; }
    int SuspectWordNum { get; }
    int ZoneNum { get; }
    int TableNum { get; }
    int GraphicsNum { get; }
    int RecognitionTime { get; }
    int ImageLoadTime { get; }
    int FullRecognitionTime { get; }
    int PreprocTime { get; }
    int DecompTime { get; }
    IEngine Engine { get; }
    IDocument Document { get; }
}
