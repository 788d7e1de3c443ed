using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("0E018140-16A8-46EC-B363-4DC359BE0161")]
    public enum CONV_FORMATLEVEL
    {
        /// <summary>
        /// Keeps the recognized lines: one output line per text line.
        /// </summary>
        CONV_FORMATLEVEL_LINES = 0,
        /// <summary>
        /// Flowing text: the lines of a page are joined into one paragraph.
        /// </summary>
        CONV_FORMATLEVEL_FLOWING = 1,
        /// <summary>
        /// Keeps the layout: each word is placed at the text column that follows its horizontal position on the page.
        /// </summary>
        CONV_FORMATLEVEL_LAYOUT = 2
    }
}
