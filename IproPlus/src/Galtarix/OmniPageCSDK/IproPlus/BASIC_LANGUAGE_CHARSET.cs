using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The script of a language's alphabet.
    /// </summary>
    [Guid("6F987821-2221-4078-9376-9198E92468B3")]
    public enum BASIC_LANGUAGE_CHARSET
    {
        /// <summary>
        /// Latin letters.
        /// </summary>
        BLC_LATIN = 0,

        /// <summary>
        /// Cyrillic letters.
        /// </summary>
        BLC_CYRILLIC = 1,

        /// <summary>
        /// Greek letters.
        /// </summary>
        BLC_GREEK = 2
    }
}
