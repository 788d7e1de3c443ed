using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DOCCLASSIFIER enum defines the possible classification methods.
    /// </summary>
    [Guid("336808CF-7CBE-49FE-B2E7-80006142A4E4")]
    public enum DOCCLASSIFIER
    {
        /// <summary>
        /// Specifies the text based classifier.
        /// </summary>
        DCCLFR_TEXT = 1,

        /// <summary>
        /// Specifies the layout based classifier.
        /// </summary>
        DCCLFR_LAYOUT = 2,

        /// <summary>
        /// Specifies the combined text and layout classifier.
        /// </summary>
        DCCLFR_COMBINED = 3
    }
}
