using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DOCUMENT_PROPERTY enum defines the possible document properties.
    /// </summary>
    [Guid("1E8DDAE5-AD1F-425E-B5CD-487C4C9807AE")]
    public enum DOCUMENT_PROPERTY
    {
        /// <summary>
        /// Specifies the document's title.
        /// </summary>
        DOCUMENT_PROPERTY_TITLE = 0x00000000,

        /// <summary>
        /// Specifies the document's subject.
        /// </summary>
        DOCUMENT_PROPERTY_SUBJECT = 0x00000001,

        /// <summary>
        /// Specifies the document's author. The OCR application creates
        /// a file that lists its name in the document's properties.
        /// </summary>
        DOCUMENT_PROPERTY_AUTHOR = 0x00000002,

        /// <summary>
        /// Specifies the document's manager.
        /// </summary>
        DOCUMENT_PROPERTY_MANAGER = 0x00000004,

        /// <summary>
        /// Specifies the document's company.
        /// </summary>
        DOCUMENT_PROPERTY_COMPANY = 0x00000008,

        /// <summary>
        /// Specifies the document's category.
        /// </summary>
        DOCUMENT_PROPERTY_CATEGORY = 0x00000010,

        /// <summary>
        /// Specifies the document's keywords.
        /// </summary>
        DOCUMENT_PROPERTY_KEYWORDS = 0x00000020,

        /// <summary>
        /// Specifies the document's comments.
        /// </summary>
        DOCUMENT_PROPERTY_COMMENTS = 0x00000040
    }

}
