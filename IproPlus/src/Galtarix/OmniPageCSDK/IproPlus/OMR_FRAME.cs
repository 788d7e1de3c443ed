/*
 * Enum with a fixed COM GUID; it declares no named members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("9BACC47D-CEF7-450B-B8E5-A25784FCFC59")]
    public enum OMR_FRAME
    {
    }
}
