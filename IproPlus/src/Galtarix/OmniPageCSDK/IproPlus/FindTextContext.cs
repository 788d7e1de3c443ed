using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FINDTEXTCONTEXT structure contains all it takes to highlight,
    /// select or otherwise process text retrieved by the IproPlus.FindText or IproPlus.FindTextEx
    /// methods.
    /// </summary>
    [ComVisible(true), Guid("D284F6C4-2AB9-4F72-A028-CA72FDC738F7")]
    public struct FINDTEXTCONTEXT
    {
        /// <summary>
        /// The page number where the match was found.
        /// </summary>
        public int Page;

        /// <summary>
        /// The serial number of the letter closing the match.
        /// </summary>
        public int Position;

        /// <summary>
        /// Not currently used.
        /// </summary>
        public int ValidLetters;

        /// <summary>
        /// The array of occupied rectangles.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public IPRORECT[] Boxes;

        /// <summary>
        /// The index of the first found text character.
        /// </summary>
        public int TextStart;

        /// <summary>
        /// The match text length.
        /// </summary>
        public int TextLen;

        /// <summary>
        /// The true if only the fuzzy match was possible. Not in this release.
        /// Always false.
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        public bool Fuzzy;
    }
}
