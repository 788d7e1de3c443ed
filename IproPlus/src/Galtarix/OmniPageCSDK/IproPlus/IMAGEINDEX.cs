using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("401CCABF-0FD5-4262-AA3F-C518853CC323")]
    public enum IMAGEINDEX
    {
        IMG_ORIGINALIMAGE = 0,

        /// <summary>
        /// The page's working image, after preprocessing; zoning and recognition use it.
        /// </summary>
        IMG_CONVERTED = 1,

        /// <summary>
        /// The image as the job item finds it, before the steps after it: the coordinates of a job's zones.
        /// </summary>
        NONE_AFTER = 0x100,

        /// <summary>
        /// The zone itself: coordinates relative to the zone that holds them.
        /// </summary>
        ZONE = 0x101
    }
}
