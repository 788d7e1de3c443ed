using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("726994E9-211D-43F9-B8E7-0846594ADCD8")]
    public enum IMF_FORMAT
    {
        /// <summary>
        /// TIFF, uncompressed; holds many pages.
        /// </summary>
        IMF_TIFF = 0,

        /// <summary>
        /// TIFF with PackBits compression; holds many pages.
        /// </summary>
        IMF_TIFF_PACKBITS = 1,

        /// <summary>
        /// Windows bitmap.
        /// </summary>
        IMF_BMP = 2,

        /// <summary>
        /// PNG.
        /// </summary>
        IMF_PNG = 3,

        /// <summary>
        /// JPEG.
        /// </summary>
        IMF_JPEG = 4,

        /// <summary>
        /// GIF.
        /// </summary>
        IMF_GIF = 5
    }
}
