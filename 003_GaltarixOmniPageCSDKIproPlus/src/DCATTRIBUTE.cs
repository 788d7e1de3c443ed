using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("698DA8F1-48B8-493D-8F7D-740D361E2D60")]
    public enum DCATTRIBUTE
    {
    }
}
