using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("09A8B904-AC20-414E-A4F7-CA86CB5C9A2B")]
    public enum WFSEVERITY
    {
    }
}
