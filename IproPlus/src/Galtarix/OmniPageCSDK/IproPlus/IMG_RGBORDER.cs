using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("1185C498-4857-402E-A473-19CD5252DA3E")]
    public enum IMG_RGBORDER
    {
        /// <summary>
        /// Blue, green, red, as in a Windows bitmap.
        /// </summary>
        IMG_RGBO_BGR = 0,

        /// <summary>
        /// Red, green, blue.
        /// </summary>
        IMG_RGBO_RGB = 1
    }
}
