using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("8A5C1E20-2B31-4124-8086-9E9A2563E5CC")]
    public enum RSDAS
    {
    }
}
