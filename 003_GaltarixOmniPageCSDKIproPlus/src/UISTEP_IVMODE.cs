using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("B01336BD-B406-47CB-8A24-C0AEEA72159E")]
    public enum UISTEP_IVMODE
    {
    }
}
