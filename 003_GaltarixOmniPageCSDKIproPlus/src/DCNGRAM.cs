using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("F9E11FAB-13A0-40C7-9888-72F6F65F08F3")]
    public enum DCNGRAM
    {
    }
}
