using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("513710F0-5346-45EE-881E-A6079CD3C7FD")]
    public enum IMG_ROTATE
    {
    }
}
