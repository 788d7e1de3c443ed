using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("726994E9-211D-43F9-B8E7-0846594ADCD8")]
    public enum IMF_FORMAT
    {
    }
}
