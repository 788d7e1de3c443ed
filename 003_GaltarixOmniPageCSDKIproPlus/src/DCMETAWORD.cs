using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("B03C687D-2E0E-4687-A6BD-5C627179F7E8")]
    public enum DCMETAWORD
    {
    }
}
