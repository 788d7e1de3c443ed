using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("F15F5A8B-9226-407F-B130-5841EB61892E")]
    public enum RSDRS
    {
    }
}
