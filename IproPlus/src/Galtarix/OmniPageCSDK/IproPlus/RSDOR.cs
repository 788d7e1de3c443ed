using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Orientations of a scanner.
    /// </summary>
    [Flags, Guid("9B511285-48B8-4E52-A7C6-395CC1B82E1F")]
    public enum RSDOR
    {
        /// <summary>
        /// No orientation.
        /// </summary>
        RSDOR_NONE = 0,

        /// <summary>
        /// The sheet is scanned upright.
        /// </summary>
        RSDOR_PORTRAIT = 1,

        /// <summary>
        /// The sheet is scanned turned by 90 degrees.
        /// </summary>
        RSDOR_LANDSCAPE = 2
    }
}
