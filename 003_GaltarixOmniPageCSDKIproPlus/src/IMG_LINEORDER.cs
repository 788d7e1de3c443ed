using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("36D937DA-20ED-4BF9-8D0C-89E57A44156A")]
    public enum IMG_LINEORDER
    {
    }
}
