using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The modules of the engine.
    /// </summary>
    [Guid("7203D2D5-E38F-40DD-AF11-B91F15B407A9")]
    public enum KRECMODULES
    {
        /// <summary>
        /// Text recognition.
        /// </summary>
        KREC_OCR = 0,

        /// <summary>
        /// Image loading and preprocessing.
        /// </summary>
        KREC_IMAGE = 1,

        /// <summary>
        /// User and vertical dictionaries.
        /// </summary>
        KREC_DICTIONARY = 2,

        /// <summary>
        /// Barcode reading.
        /// </summary>
        KREC_BARCODE = 3
    }
}
