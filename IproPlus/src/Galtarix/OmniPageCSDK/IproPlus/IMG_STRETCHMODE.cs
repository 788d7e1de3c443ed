using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("CF5AAF3F-E160-456D-9868-A108CAEBBB19")]
    public enum IMG_STRETCHMODE
    {
        /// <summary>
        /// Scales by averaging the source pixels that fall on a target pixel.
        /// </summary>
        IMG_STRETCH = 0,

        /// <summary>
        /// Scales by taking the nearest source pixel.
        /// </summary>
        IMG_STRETCH_NEAREST = 1
    }
}
