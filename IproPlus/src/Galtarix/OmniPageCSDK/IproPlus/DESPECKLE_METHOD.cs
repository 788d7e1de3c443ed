using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("6EBC854A-B03E-4EB3-9A26-723D2BBD4669")]
    public enum DESPECKLE_METHOD
    {
        /// <summary>
        /// Erases dark specks whose width and height are at most Level pixels.
        /// </summary>
        DMM_SMALLSPECKLES = 0,

        /// <summary>
        /// Erases roundish dark dots whose width and height are at most Level pixels.
        /// </summary>
        DMM_EREASEDOTS = 1,

        /// <summary>
        /// Erases dark specks of fewer than Level pixels.
        /// </summary>
        DMM_NPIXELS = 2
    }
}
