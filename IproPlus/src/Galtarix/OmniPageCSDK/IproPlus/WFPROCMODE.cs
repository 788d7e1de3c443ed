using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The order in which a workflow processes the pages.
    /// </summary>
    [Guid("24938C13-E138-4B1C-9A21-BC279915A9AF")]
    public enum WFPROCMODE
    {
        /// <summary>
        /// Each page passes all page steps before the next page starts.
        /// </summary>
        WFPROCMODE_PAGEBYPAGE = 0,

        /// <summary>
        /// Each step processes all pages before the next step starts.
        /// </summary>
        WFPROCMODE_STEPBYSTEP = 1
    }
}
