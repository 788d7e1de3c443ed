using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("ACF27D70-0380-441B-B6F0-1D65D02E016F")]
    public enum RSDPP
    {
    }
}
