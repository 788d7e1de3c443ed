/*
 * Enum with a fixed COM GUID; values reach it only as cast integers.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("1AA2A0F0-4FF3-4565-9284-0C172A5E4091")]
    public enum RETAINCOLOR
    {
    }
}
