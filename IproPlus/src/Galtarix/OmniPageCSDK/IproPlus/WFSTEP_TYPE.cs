using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The kind of a workflow step.
    /// </summary>
    [Guid("CF5BA1F9-4D5A-4CAC-A3A9-36471BA93900")]
    public enum WFSTEP_TYPE
    {
        /// <summary>
        /// Not known; as a filter, any kind.
        /// </summary>
        WFSTEP_TYPE_UNKNOWN = 0,

        /// <summary>
        /// A step that brings pages in.
        /// </summary>
        WFSTEP_TYPE_INPUT = 1,

        /// <summary>
        /// A step that processes pages.
        /// </summary>
        WFSTEP_TYPE_PROCESS = 2,

        /// <summary>
        /// A step that needs the user.
        /// </summary>
        WFSTEP_TYPE_INTERACTIVE = 3,

        /// <summary>
        /// A step that writes results.
        /// </summary>
        WFSTEP_TYPE_OUTPUT = 4
    }
}
