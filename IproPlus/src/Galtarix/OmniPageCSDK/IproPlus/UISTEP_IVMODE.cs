using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// How an interactive workflow step runs.
    /// </summary>
    [Guid("B01336BD-B406-47CB-8A24-C0AEEA72159E")]
    public enum UISTEP_IVMODE
    {
        /// <summary>
        /// The step enters and leaves interactive mode.
        /// </summary>
        UISTEP_IVMODE_INTERACTIVE = 0,

        /// <summary>
        /// The step runs without interaction.
        /// </summary>
        UISTEP_IVMODE_NOUI = 1,

        /// <summary>
        /// The step is skipped.
        /// </summary>
        UISTEP_IVMODE_SKIP = 2
    }
}
