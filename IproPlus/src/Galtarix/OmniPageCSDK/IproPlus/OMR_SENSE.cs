/*
 * Enum with a fixed COM GUID; it declares no named members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("F58B4A80-A8C4-47D2-819A-3C03116425C3")]
    public enum OMR_SENSE
    {
    }
}
