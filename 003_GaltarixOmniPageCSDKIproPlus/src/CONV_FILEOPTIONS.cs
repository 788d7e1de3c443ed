using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("A09BC362-4ECA-4321-9B58-2F04F56B93E4")]
    public enum CONV_FILEOPTIONS
    {
    }
}
