/*
 * Declares the COM enum type CHECKWORDRETURNCODE under a fixed GUID, without members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("9682AE7F-9FB5-4D52-BACE-C748682DC62B")]
    public enum CHECKWORDRETURNCODE
    {
    }
}
