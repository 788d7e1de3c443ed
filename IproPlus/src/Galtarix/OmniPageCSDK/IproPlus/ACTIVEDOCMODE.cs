/*
 * Declares the COM enum type ACTIVEDOCMODE under a fixed GUID, without members.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("2816BC1F-28CA-4157-A1F1-E4B9B3541E6B")]
    public enum ACTIVEDOCMODE
    {
    }
}
