using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Resolutions of a scanner; AvailableResolutions returns a set of them.
    /// </summary>
    [Flags, Guid("F15F5A8B-9226-407F-B130-5841EB61892E")]
    public enum RSDRS
    {
        /// <summary>
        /// No resolution.
        /// </summary>
        RSDRS_NONE = 0,

        /// <summary>
        /// 75 dpi.
        /// </summary>
        RSDRS_75 = 1,

        /// <summary>
        /// 100 dpi.
        /// </summary>
        RSDRS_100 = 2,

        /// <summary>
        /// 150 dpi.
        /// </summary>
        RSDRS_150 = 4,

        /// <summary>
        /// 200 dpi.
        /// </summary>
        RSDRS_200 = 8,

        /// <summary>
        /// 300 dpi.
        /// </summary>
        RSDRS_300 = 16,

        /// <summary>
        /// 400 dpi.
        /// </summary>
        RSDRS_400 = 32,

        /// <summary>
        /// 600 dpi.
        /// </summary>
        RSDRS_600 = 64,

        /// <summary>
        /// 1200 dpi.
        /// </summary>
        RSDRS_1200 = 128,

        /// <summary>
        /// Any resolution from 75 to 1200 dpi.
        /// </summary>
        RSDRS_ANY = 256
    }
}
