using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Colour modes of a scanner; AvailableColorModes returns a set of them.
    /// </summary>
    [Flags, Guid("652A2641-8C83-482E-8C34-805A6E00FB70")]
    public enum RSDII
    {
        /// <summary>
        /// No mode.
        /// </summary>
        RSDII_NONE = 0,

        /// <summary>
        /// Black and white (1 bit per pixel).
        /// </summary>
        RSDII_BW = 1,

        /// <summary>
        /// Grayscale (8 bits per pixel).
        /// </summary>
        RSDII_GRAY = 2,

        /// <summary>
        /// Colour (24 bits per pixel).
        /// </summary>
        RSDII_COLOR = 4
    }
}
