using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("6EBC854A-B03E-4EB3-9A26-723D2BBD4669")]
    public enum DESPECKLE_METHOD
    {
    }
}
