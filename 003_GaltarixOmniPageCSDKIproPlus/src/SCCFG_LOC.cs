using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("32B22375-4764-4165-AB94-8685DEF6451A")]
    public enum SCCFG_LOC
    {
    }
}
