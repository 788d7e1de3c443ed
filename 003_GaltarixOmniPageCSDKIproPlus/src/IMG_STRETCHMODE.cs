using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("CF5AAF3F-E160-456D-9868-A108CAEBBB19")]
    public enum IMG_STRETCHMODE
    {
    }
}
