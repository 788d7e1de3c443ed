using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("1DD37017-6156-4660-915E-63CE7401071E")]
    public enum IMG_CONVERSION
    {
        /// <summary>
        /// Black and white, with a threshold found from the image's histogram and shifted by the brightness.
        /// </summary>
        IMG_CONVBW_AUTO = 0,

        /// <summary>
        /// Black and white, with the given threshold shifted by the brightness.
        /// </summary>
        IMG_CONVBW_THRESHOLD = 1,

        /// <summary>
        /// Black and white, with exactly the given threshold.
        /// </summary>
        IMG_CONVBW_FIXED = 2,

        /// <summary>
        /// 8-bit gray.
        /// </summary>
        IMG_CONV_GRAY = 3,

        /// <summary>
        /// The image keeps its colours.
        /// </summary>
        IMG_CONV_NONE = 4
    }
}
