using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("401CCABF-0FD5-4262-AA3F-C518853CC323")]
    public enum IMAGEINDEX
    {
        IMG_ORIGINALIMAGE = 0,
    }
}
