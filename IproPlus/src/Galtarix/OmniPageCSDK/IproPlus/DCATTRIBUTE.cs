using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("698DA8F1-48B8-493D-8F7D-740D361E2D60")]
    public enum DCATTRIBUTE
    {
        /// <summary>
        /// The path of the file the document came from.
        /// </summary>
        DCATTR_PATH = 0,

        /// <summary>
        /// The page of the file or document the document came from.
        /// </summary>
        DCATTR_PAGE = 1
    }
}
