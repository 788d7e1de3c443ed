using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The state flags of a page; Pages' filters take a set of flags and a mask of the flags that
    /// count.
    /// </summary>
    [Flags, Guid("4DE8CF73-AAA6-4F14-9698-DE51F36EEB09")]
    public enum PAGESTATE
    {
        /// <summary>
        /// No flag.
        /// </summary>
        PAGESTATE_NONE = 0,

        /// <summary>
        /// The page is selected.
        /// </summary>
        PAGESTATE_SELECTED = 1,

        /// <summary>
        /// The page image is preprocessed.
        /// </summary>
        PAGESTATE_PREPROCESSED = 2,

        /// <summary>
        /// The page is zoned.
        /// </summary>
        PAGESTATE_ZONED = 4,

        /// <summary>
        /// The page is recognized.
        /// </summary>
        PAGESTATE_RECOGNIZED = 8,

        /// <summary>
        /// The page is bookmarked.
        /// </summary>
        PAGESTATE_BOOKMARKED = 16,

        /// <summary>
        /// The page's recognized text has been exported.
        /// </summary>
        PAGESTATE_CONVERTED = 32
    }
}
