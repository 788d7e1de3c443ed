using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The value type of a setting node.
    /// </summary>
    [Guid("8357CF00-FDB0-4FE6-81A0-63D0BCCAD1CB")]
    public enum STSTYPES
    {
        /// <summary>
        /// A node without a value (a branch of the tree).
        /// </summary>
        STSTYPE_NONE = 0,

        /// <summary>
        /// An integer chosen from the node's named enum values.
        /// </summary>
        STSTYPE_ENUM = 1,

        /// <summary>
        /// An integer.
        /// </summary>
        STSTYPE_INT = 2,

        /// <summary>
        /// A floating-point number.
        /// </summary>
        STSTYPE_FLOAT = 3,

        /// <summary>
        /// A boolean.
        /// </summary>
        STSTYPE_BOOL = 4,

        /// <summary>
        /// A string.
        /// </summary>
        STSTYPE_STRING = 5,

        /// <summary>
        /// A folder or file path.
        /// </summary>
        STSTYPE_PATH = 6,

        /// <summary>
        /// An array of values.
        /// </summary>
        STSTYPE_ARRAY = 7,

        /// <summary>
        /// A file path.
        /// </summary>
        STSTYPE_FILEPATH = 8,

        /// <summary>
        /// An enum value of a record type.
        /// </summary>
        STSTYPE_ENUM_REC = 9,

        /// <summary>
        /// An enum whose values are floating-point numbers.
        /// </summary>
        STSTYPE_ENUM_DBL = 10,

        /// <summary>
        /// An XML text.
        /// </summary>
        STSTYPE_XML = 11,

        /// <summary>
        /// A line description text.
        /// </summary>
        STSTYPE_LINE_DESC = 12,

        /// <summary>
        /// A rectangle (IPRORECT).
        /// </summary>
        STSTYPE_RECT = 13,

        /// <summary>
        /// A point (IPROPOINT).
        /// </summary>
        STSTYPE_POINT = 14
    }
}
