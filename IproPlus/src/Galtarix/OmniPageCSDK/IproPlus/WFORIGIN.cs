using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Where a workflow description comes from.
    /// </summary>
    [Guid("55BDDEDC-757C-4FE3-8647-3BAA9465644B")]
    public enum WFORIGIN
    {
        /// <summary>
        /// Created empty (CreateNewWF).
        /// </summary>
        WFORIGIN_NEW = 0,

        /// <summary>
        /// Created from a workflow type (CreateWF, FinalizeWF).
        /// </summary>
        WFORIGIN_CREATED = 1,

        /// <summary>
        /// Loaded from a file (LoadWF).
        /// </summary>
        WFORIGIN_FILE = 2
    }
}
