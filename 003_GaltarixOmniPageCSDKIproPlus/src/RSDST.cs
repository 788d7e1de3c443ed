using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("CF30D228-F213-430C-8B67-72A5427C7EE7")]
    public enum RSDST
    {
    }
}
