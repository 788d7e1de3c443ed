using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Duplex modes of a scanner; Available* members return a set of them.
    /// </summary>
    [Flags, Guid("B3FD0614-9054-47F5-ABB2-098325D6A4AC")]
    public enum RSDDX
    {
        /// <summary>
        /// No mode.
        /// </summary>
        RSDDX_NONE = 0,

        /// <summary>
        /// One side of each sheet is scanned.
        /// </summary>
        RSDDX_SIMPLEX = 1,

        /// <summary>
        /// Both sides of each sheet are scanned.
        /// </summary>
        RSDDX_DUPLEX = 2
    }
}
