using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Flags of a setting node, given when it is added.
    /// </summary>
    [Flags, Guid("D8DCA867-1F15-4C51-89BF-3C5FB34063ED")]
    public enum STSAPICONSTANTS
    {
        /// <summary>
        /// No flag.
        /// </summary>
        STSAPI_NONE = 0,

        /// <summary>
        /// The enum setting is a flag word: its value may combine several enum values.
        /// </summary>
        STSAPI_ESF_ENUM_MULTIPLE = 1
    }
}
