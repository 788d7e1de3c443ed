using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("6D5AC555-DEC2-464D-AF0D-4BDAF770EED9")]
    public enum IMG_INVERT
    {
    }
}
