using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Where the scanner configuration file is kept.
    /// </summary>
    [Guid("32B22375-4764-4165-AB94-8685DEF6451A")]
    public enum SCCFG_LOC
    {
        /// <summary>
        /// In the user's application data folder.
        /// </summary>
        SCCFG_LOC_USER = 0,

        /// <summary>
        /// In the application data folder of all users.
        /// </summary>
        SCCFG_LOC_COMMON = 1,

        /// <summary>
        /// In the application's own folder.
        /// </summary>
        SCCFG_LOC_APPLICATION = 2
    }
}
