using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("652A2641-8C83-482E-8C34-805A6E00FB70")]
    public enum RSDII
    {
    }
}
