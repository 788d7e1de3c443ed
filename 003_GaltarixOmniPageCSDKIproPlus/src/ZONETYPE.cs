using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("43DDD19C-3B12-43ED-A341-F0A9C995CDD1")]
    public enum ZONETYPE
    {
        ZONETYPE_Undefined = 0,
    }
}
