using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("841A9AD6-7B6A-4989-B088-7EDED8D49BFD")]
    public enum IMG_DESKEW
    {
    }
}
