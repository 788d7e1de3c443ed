using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("5CCE7685-AF57-4E51-BEEE-FD09B27F31CD")]
    public enum CELLMAPPING
    {
    }
}
