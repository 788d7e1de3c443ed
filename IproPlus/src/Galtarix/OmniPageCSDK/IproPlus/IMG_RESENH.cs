using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("0199047F-7592-45F0-B71F-825EB713390C")]
    public enum IMG_RESENH
    {
        IMG_RESOL_NO = 0,

        /// <summary>
        /// The resolution is doubled while binarizing, so that gray stroke edges keep their detail.
        /// </summary>
        IMG_RESOL_DOUBLE = 1
    }
}
