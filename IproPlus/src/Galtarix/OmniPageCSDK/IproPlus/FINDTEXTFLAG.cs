using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FINDTEXTFLAG enum defines text search criterial of the IproPlus.FindText
    /// or IproPlus.FindTextEx methods. Combine the cases to enable more than one criterion.
    /// </summary>
    [Flags, Guid("23FDE3EB-E0C1-4C7F-8A96-3C84D2D8472C")]
    public enum FINDTEXTFLAG
    {
        /// <summary>
        /// Default settings. This value is equivalent to 0.
        /// </summary>
        FTF_DEFAULT = 0,

        /// <summary>
        /// Search a whole word. For example, to match 'Nike' means that also 'Nike,' 'Nike.', etc. match.
        /// </summary>
        FTF_WHOLEWORD = 1,

        /// <summary>
        /// Search exactly the same text, including the case of the letters.
        /// </summary>
        FTF_MATCHCASE = 2,

        /// <summary>
        /// Use SoundEx analysis during the search. Not in this release.
        /// </summary>
        FTF_FUZZYMATCH = 4,

        /// <summary>
        /// Search in backward direction.
        /// </summary>
        FTF_BACKWARD = 8
    }
}
