using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("55BDDEDC-757C-4FE3-8647-3BAA9465644B")]
    public enum WFORIGIN
    {
    }
}
