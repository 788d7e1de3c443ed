/*
 * Enum with a fixed COM GUID; values reach it only as cast integers.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("A3217237-BF2E-4CD8-BC8A-53CD7B6E0430")]
    public enum RMTRADEOFF
    {
    }
}
