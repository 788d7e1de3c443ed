using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("513710F0-5346-45EE-881E-A6079CD3C7FD")]
    public enum IMG_ROTATE
    {
        /// <summary>
        /// No rotation.
        /// </summary>
        IMG_ANGLE_0 = 0,

        /// <summary>
        /// A quarter turn clockwise.
        /// </summary>
        IMG_ANGLE_90 = 1,

        /// <summary>
        /// A half turn.
        /// </summary>
        IMG_ANGLE_180 = 2,

        /// <summary>
        /// Three quarter turns clockwise (a quarter turn counter-clockwise).
        /// </summary>
        IMG_ANGLE_270 = 3,

        /// <summary>
        /// The turn that orientation detection finds the text to need.
        /// </summary>
        IMG_ROTATE_AUTO = 4
    }
}
