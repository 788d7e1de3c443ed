using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("841A9AD6-7B6A-4989-B088-7EDED8D49BFD")]
    public enum IMG_DESKEW
    {
        /// <summary>
        /// The skew is detected and removed (up to the document's Slope, when that is not 0).
        /// </summary>
        IMG_DESKEW_AUTO = 0,

        /// <summary>
        /// The image is not deskewed.
        /// </summary>
        IMG_DESKEW_NO = 1,

        /// <summary>
        /// The image is deskewed by the document's Slope.
        /// </summary>
        IMG_DESKEW_SLOPE = 2
    }
}
