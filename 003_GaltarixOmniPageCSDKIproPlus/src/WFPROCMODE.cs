using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("24938C13-E138-4B1C-9A21-BC279915A9AF")]
    public enum WFPROCMODE
    {
    }
}
