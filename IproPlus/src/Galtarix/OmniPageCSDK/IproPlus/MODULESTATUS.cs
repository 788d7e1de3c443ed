using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The initialization status of an engine module.
    /// </summary>
    [Guid("C05B37DC-09FA-4C34-8452-384668BB2625")]
    public enum MODULESTATUS
    {
        /// <summary>
        /// The module is ready.
        /// </summary>
        MODULESTATUS_OK = 0,

        /// <summary>
        /// The module is not installed.
        /// </summary>
        MODULESTATUS_NOT_FOUND = 1,

        /// <summary>
        /// The module is installed but failed to start.
        /// </summary>
        MODULESTATUS_INIT_FAILED = 2
    }
}
