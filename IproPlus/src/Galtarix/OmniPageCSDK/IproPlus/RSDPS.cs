using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Paper sources and feeder modes of a scanner.
    /// </summary>
    [Flags, Guid("D00D5EBC-B4F3-48D7-85B6-4CB1A3F90B8C")]
    public enum RSDPS
    {
        /// <summary>
        /// No source.
        /// </summary>
        RSDPS_NONE = 0,

        /// <summary>
        /// The flatbed: one sheet per scan.
        /// </summary>
        RSDPS_FLATBED = 1,

        /// <summary>
        /// The document feeder: the whole stack per scan.
        /// </summary>
        RSDPS_ADF = 2,

        /// <summary>
        /// Feeder mode: one sheet per scan.
        /// </summary>
        RSDPS_ADF_SINGLE = 4,

        /// <summary>
        /// The transparency unit.
        /// </summary>
        RSDPS_TRANSPARENCY = 8
    }
}
