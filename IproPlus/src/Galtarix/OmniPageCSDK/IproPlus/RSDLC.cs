using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Dropout colours of a scanner: the colour that black-and-white and grayscale scans leave out.
    /// </summary>
    [Flags, Guid("E665415A-1D37-4142-8889-78C26E71949B")]
    public enum RSDLC
    {
        /// <summary>
        /// No dropout.
        /// </summary>
        RSDLC_NONE = 0,

        /// <summary>
        /// Red is left out (the red channel is scanned).
        /// </summary>
        RSDLC_RED = 1,

        /// <summary>
        /// Green is left out (the green channel is scanned).
        /// </summary>
        RSDLC_GREEN = 2,

        /// <summary>
        /// Blue is left out (the blue channel is scanned).
        /// </summary>
        RSDLC_BLUE = 4
    }
}
