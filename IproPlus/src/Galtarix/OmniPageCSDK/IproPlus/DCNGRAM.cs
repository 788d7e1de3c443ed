using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("F9E11FAB-13A0-40C7-9888-72F6F65F08F3")]
    public enum DCNGRAM
    {
        /// <summary>
        /// Single words.
        /// </summary>
        DCNG_WORD = 0,

        /// <summary>
        /// Pairs of consecutive words.
        /// </summary>
        DCNG_BIGRAM = 1,

        /// <summary>
        /// Triples of consecutive words.
        /// </summary>
        DCNG_TRIGRAM = 2
    }
}
