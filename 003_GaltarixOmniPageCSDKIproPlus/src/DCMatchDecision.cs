using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("0FE37562-5FAB-480B-B02A-F3D9D2711B1B")]
    public enum DCMatchDecision
    {
    }
}
