using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Whether a converter compresses page images as mixed raster content (text, background and pictures in separate layers).
    /// </summary>
    [Guid("1C45DC50-A140-40D5-8961-01608347605B")]
    public enum TMRCTypeValues
    {
        /// <summary>
        /// Page images are stored whole.
        /// </summary>
        MRC_NONE = 0,
        /// <summary>
        /// Page images are split into layers, each compressed on its own.
        /// </summary>
        MRC_STANDARD = 1,
        /// <summary>
        /// As MRC_STANDARD, with stronger compression of the background layer.
        /// </summary>
        MRC_HIGH = 2
    }
}
