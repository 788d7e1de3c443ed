using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("CF5BA1F9-4D5A-4CAC-A3A9-36471BA93900")]
    public enum WFSTEP_TYPE
    {
    }
}
