/*
 * Declares the COM enum type CHR_FILTER under a fixed GUID, without members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("1B357AD6-96BF-4660-BD52-2081BFEC05D3")]
    public enum CHR_FILTER
    {
    }
}
