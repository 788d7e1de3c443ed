using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The recognition modules that can read a language.
    /// </summary>
    [Flags, Guid("2398F72E-70FB-4A05-8F56-4E9095D747BE")]
    public enum RM_FLAGS
    {
        /// <summary>
        /// No module.
        /// </summary>
        RM_FLAG_NONE = 0,

        /// <summary>
        /// The machine-print module (its language data is installed).
        /// </summary>
        RM_FLAG_MACHINEPRINT = 1
    }
}
