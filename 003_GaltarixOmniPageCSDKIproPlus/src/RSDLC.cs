using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("E665415A-1D37-4142-8889-78C26E71949B")]
    public enum RSDLC
    {
    }
}
