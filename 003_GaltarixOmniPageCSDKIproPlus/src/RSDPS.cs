using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("D00D5EBC-B4F3-48D7-85B6-4CB1A3F90B8C")]
    public enum RSDPS
    {
    }
}
