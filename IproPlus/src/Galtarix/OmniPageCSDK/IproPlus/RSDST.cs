using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// User interface modes of a scanner.
    /// </summary>
    [Flags, Guid("CF30D228-F213-430C-8B67-72A5427C7EE7")]
    public enum RSDST
    {
        /// <summary>
        /// No mode.
        /// </summary>
        RSDST_NONE = 0,

        /// <summary>
        /// Scanning without the scanner's own user interface.
        /// </summary>
        RSDST_NOUI = 1,

        /// <summary>
        /// Scanning through the scanner's own user interface.
        /// </summary>
        RSDST_UI = 2
    }
}
