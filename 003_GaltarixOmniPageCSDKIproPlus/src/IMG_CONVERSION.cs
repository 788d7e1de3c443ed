using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("1DD37017-6156-4660-915E-63CE7401071E")]
    public enum IMG_CONVERSION
    {
    }
}
