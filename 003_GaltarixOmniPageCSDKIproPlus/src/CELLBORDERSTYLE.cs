using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("5D8C4F24-BC9A-4386-BA71-A9479BF7147F")]
    public enum CELLBORDERSTYLE
    {
    }
}
