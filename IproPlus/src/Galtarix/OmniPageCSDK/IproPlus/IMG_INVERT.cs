using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("6D5AC555-DEC2-464D-AF0D-4BDAF770EED9")]
    public enum IMG_INVERT
    {
        /// <summary>
        /// The image is not inverted.
        /// </summary>
        IMG_INVERT_NO = 0,

        /// <summary>
        /// The image is inverted.
        /// </summary>
        IMG_INVERT_YES = 1,

        /// <summary>
        /// The image is inverted when more than half of it is dark.
        /// </summary>
        IMG_INVERT_AUTO = 2
    }
}
