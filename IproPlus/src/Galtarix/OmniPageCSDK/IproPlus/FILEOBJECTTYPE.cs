using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FILEOBJECTTYPE enum specifies the file types.
    /// </summary>
    [Guid("A6891A8B-87DA-466D-AD2B-F737D2FD43EC")]
    public enum FILEOBJECTTYPE
    {
        /// <summary>
        /// Undefined OCRDoc, UOD or OCRText format.
        /// </summary>
        FILEOBJECTTYPE_UNDEFINED = 0,

        /// <summary>
        /// Image files.
        /// </summary>
        FILEOBJECTTYPE_IMAGEFILE = 1,

        /// <summary>
        /// Document files, such as RTF, HTML, and Excel.
        /// </summary>
        FILEOBJECTTYPE_DOCFILE = 2,

        /// <summary>
        /// Text files.
        /// </summary>
        FILEOBJECTTYPE_TEXTFILE = 3,

        /// <summary>
        /// Other file types.
        /// </summary>
        FILEOBJECTTYPE_OTHER = 4
    }
}
