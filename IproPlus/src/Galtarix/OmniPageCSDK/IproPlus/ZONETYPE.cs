using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("43DDD19C-3B12-43ED-A341-F0A9C995CDD1")]
    public enum ZONETYPE
    {
        ZONETYPE_Undefined = 0,

        /// <summary>
        /// A zone of text.
        /// </summary>
        ZONETYPE_Text = 1,

        /// <summary>
        /// A table: a grid of cells.
        /// </summary>
        ZONETYPE_Table = 2,

        /// <summary>
        /// A picture, not recognized.
        /// </summary>
        ZONETYPE_Graphic = 3,

        /// <summary>
        /// An area of the page between the content.
        /// </summary>
        ZONETYPE_Background = 4,
    }
}
