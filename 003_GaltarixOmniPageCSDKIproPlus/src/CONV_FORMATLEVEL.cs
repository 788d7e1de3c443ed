using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("0E018140-16A8-46EC-B363-4DC359BE0161")]
    public enum CONV_FORMATLEVEL
    {
    }
}
