/*
 * Gives IDocument.DecompMethod its enumeration type, identified by a COM GUID.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("F5C0D6EF-B751-4E48-A976-39D3DA67660D")]
    public enum IMG_DECOMP
    {
    }
}
