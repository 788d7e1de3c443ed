using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("59019D1B-F4C4-4B1A-A0C5-E54032E782F9")]
    public enum RECOGNITIONMODULE
    {
    }
}
