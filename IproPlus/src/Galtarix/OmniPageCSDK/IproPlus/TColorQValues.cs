using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The quality of the color images that a converter writes: smaller files or better images.
    /// </summary>
    [Guid("ED8030FE-9B65-4FCD-A09E-C95579691203")]
    public enum TColorQValues
    {
        /// <summary>
        /// The smallest files.
        /// </summary>
        COLORQ_LOW = 0,
        /// <summary>
        /// A balance of file size and image quality.
        /// </summary>
        COLORQ_MEDIUM = 1,
        /// <summary>
        /// The best images.
        /// </summary>
        COLORQ_HIGH = 2
    }
}
