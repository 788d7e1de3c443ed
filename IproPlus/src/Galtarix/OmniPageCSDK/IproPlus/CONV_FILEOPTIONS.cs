using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("A09BC362-4ECA-4321-9B58-2F04F56B93E4")]
    public enum CONV_FILEOPTIONS
    {
        /// <summary>
        /// All pages are written to one output file.
        /// </summary>
        CONV_FILEOPTIONS_ONEFILE = 0,
        /// <summary>
        /// Each page is written to its own file: the output file name with "_" and the page's number before the extension.
        /// </summary>
        CONV_FILEOPTIONS_FILEPERPAGE = 1
    }
}
