using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The kinds of named custom data that a document or page stores.
    /// </summary>
    [Guid("7C546C17-D8F9-41DD-8C71-90EFFE1EE8F9")]
    public enum CD_TYPE
    {
        /// <summary>
        /// A user dictionary.
        /// </summary>
        CD_USERDICT = 0,

        /// <summary>
        /// Training data for recognition.
        /// </summary>
        CD_TRAININGDATA = 1,

        /// <summary>
        /// A zone template.
        /// </summary>
        CD_ZONETEMPLATE = 2,

        /// <summary>
        /// A form template.
        /// </summary>
        CD_FORMTEMPLATE = 3,

        /// <summary>
        /// Any other data of the caller.
        /// </summary>
        CD_CUSTOM = 4,

        /// <summary>
        /// A preprocessing template.
        /// </summary>
        CD_PREPROCTEMPLATE = 5
    }
}
