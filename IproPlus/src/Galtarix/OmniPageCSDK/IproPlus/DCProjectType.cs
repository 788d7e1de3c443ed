/*
 * Declares the COM enum type DCProjectType under a fixed GUID, without members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("C46DDF8C-B479-43F5-83CC-0FE9383A340F")]
    public enum DCProjectType
    {
    }
}
