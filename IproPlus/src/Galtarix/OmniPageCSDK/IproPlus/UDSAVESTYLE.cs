using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// How a user dictionary is exported as a word list.
    /// </summary>
    [Guid("DD7DBC90-E39E-40F8-84C5-58625A849297")]
    public enum UDSAVESTYLE
    {
        /// <summary>
        /// One word a line.
        /// </summary>
        UDS_PLAIN = 0,

        /// <summary>
        /// Each section as a [name] line followed by its words, each with a tab and its attribute when it has one.
        /// </summary>
        UDS_SECTIONS = 1
    }
}
