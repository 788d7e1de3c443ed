using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("B3FD0614-9054-47F5-ABB2-098325D6A4AC")]
    public enum RSDDX
    {
    }
}
