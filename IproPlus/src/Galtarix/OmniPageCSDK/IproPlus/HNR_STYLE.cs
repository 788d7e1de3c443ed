/*
 * Declares the COM enum type HNR_STYLE under a fixed GUID, without members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("DE936B61-7AD4-4C37-921D-9472BF6C5190")]
    public enum HNR_STYLE
    {
    }
}
