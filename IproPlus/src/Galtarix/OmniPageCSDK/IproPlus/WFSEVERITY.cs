using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The severity of a workflow information tag.
    /// </summary>
    [Guid("09A8B904-AC20-414E-A4F7-CA86CB5C9A2B")]
    public enum WFSEVERITY
    {
        /// <summary>
        /// No information.
        /// </summary>
        WFSEVERITY_NONE = 0,

        /// <summary>
        /// Information.
        /// </summary>
        WFSEVERITY_INFO = 1,

        /// <summary>
        /// A warning.
        /// </summary>
        WFSEVERITY_WARNING = 2,

        /// <summary>
        /// An error.
        /// </summary>
        WFSEVERITY_ERROR = 3
    }
}
