using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("9B511285-48B8-4E52-A7C6-395CC1B82E1F")]
    public enum RSDOR
    {
    }
}
