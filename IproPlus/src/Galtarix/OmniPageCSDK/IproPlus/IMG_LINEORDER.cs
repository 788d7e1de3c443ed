using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("36D937DA-20ED-4BF9-8D0C-89E57A44156A")]
    public enum IMG_LINEORDER
    {
        /// <summary>
        /// The first row of the bitmap is the top of the image.
        /// </summary>
        IMG_LO_TOPDOWN = 0,

        /// <summary>
        /// The first row of the bitmap is the bottom of the image, as in a Windows bitmap.
        /// </summary>
        IMG_LO_UPBOTTOM = 1
    }
}
