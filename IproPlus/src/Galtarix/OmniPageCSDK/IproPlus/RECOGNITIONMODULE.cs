using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The recognition module that reads a zone.
    /// </summary>
    [Guid("59019D1B-F4C4-4B1A-A0C5-E54032E782F9")]
    public enum RECOGNITIONMODULE
    {
        /// <summary>
        /// The engine chooses the module.
        /// </summary>
        RM_AUTO = 0,

        /// <summary>
        /// The machine-print reader.
        /// </summary>
        RM_MACHINEPRINT = 1,

        /// <summary>
        /// The hand-print reader.
        /// </summary>
        RM_HANDPRINT = 2,

        /// <summary>
        /// The mark (check box) reader.
        /// </summary>
        RM_OMR = 3,

        /// <summary>
        /// The barcode reader.
        /// </summary>
        RM_BARCODE = 4
    }
}
