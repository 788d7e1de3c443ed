using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("5D8C4F24-BC9A-4386-BA71-A9479BF7147F")]
    public enum CELLBORDERSTYLE
    {
        /// <summary>
        /// No border.
        /// </summary>
        CELLBORDERSTYLE_NONE = 0,

        /// <summary>
        /// A solid line.
        /// </summary>
        CELLBORDERSTYLE_SOLID = 1,

        /// <summary>
        /// A dashed line.
        /// </summary>
        CELLBORDERSTYLE_DASHED = 2,

        /// <summary>
        /// A dotted line.
        /// </summary>
        CELLBORDERSTYLE_DOTTED = 3,
    }
}
