using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("862F9361-C686-42C7-AF8B-0C738A9B529E")]
    public enum WFEXEC_STATE
    {
    }
}
