using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The execution state of a workflow or of one of its steps.
    /// </summary>
    [Guid("862F9361-C686-42C7-AF8B-0C738A9B529E")]
    public enum WFEXEC_STATE
    {
        /// <summary>
        /// Not started.
        /// </summary>
        WFEXEC_STATE_IDLE = 0,

        /// <summary>
        /// Running.
        /// </summary>
        WFEXEC_STATE_RUNNING = 1,

        /// <summary>
        /// Paused; StartWorkflow resumes it.
        /// </summary>
        WFEXEC_STATE_PAUSED = 2,

        /// <summary>
        /// Stopped before the end.
        /// </summary>
        WFEXEC_STATE_STOPPED = 3,

        /// <summary>
        /// Run to the end.
        /// </summary>
        WFEXEC_STATE_FINISHED = 4,

        /// <summary>
        /// Ended by an error.
        /// </summary>
        WFEXEC_STATE_FAILED = 5,

        /// <summary>
        /// Skipped (steps only).
        /// </summary>
        WFEXEC_STATE_SKIPPED = 6
    }
}
