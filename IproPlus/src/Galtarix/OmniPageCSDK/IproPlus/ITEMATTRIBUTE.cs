using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The attribute of a user dictionary item.
    /// </summary>
    [Guid("E34DD791-AB7C-4692-8331-52DABB4915E8")]
    public enum ITEMATTRIBUTE
    {
        /// <summary>
        /// No attribute; in Remove, any attribute.
        /// </summary>
        ITA_NONE = 0,

        /// <summary>
        /// The item is confidential.
        /// </summary>
        ITA_CONFIDENT = 1,

        /// <summary>
        /// The item is not confidential.
        /// </summary>
        ITA_NOTCONFIDENT = 2
    }
}
