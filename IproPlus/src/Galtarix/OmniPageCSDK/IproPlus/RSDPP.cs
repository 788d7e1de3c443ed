using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Standard paper sizes.
    /// </summary>
    [Guid("ACF27D70-0380-441B-B6F0-1D65D02E016F")]
    public enum RSDPP
    {
        /// <summary>
        /// A size given in numbers.
        /// </summary>
        RSDPP_CUSTOM = 0,

        /// <summary>
        /// A3, 297 x 420 mm.
        /// </summary>
        RSDPP_A3 = 1,

        /// <summary>
        /// A4, 210 x 297 mm.
        /// </summary>
        RSDPP_A4 = 2,

        /// <summary>
        /// A5, 148 x 210 mm.
        /// </summary>
        RSDPP_A5 = 3,

        /// <summary>
        /// A6, 105 x 148 mm.
        /// </summary>
        RSDPP_A6 = 4,

        /// <summary>
        /// B4, 250 x 353 mm.
        /// </summary>
        RSDPP_B4 = 5,

        /// <summary>
        /// B5, 176 x 250 mm.
        /// </summary>
        RSDPP_B5 = 6,

        /// <summary>
        /// Letter, 8.5 x 11 inches.
        /// </summary>
        RSDPP_LETTER = 7,

        /// <summary>
        /// Legal, 8.5 x 14 inches.
        /// </summary>
        RSDPP_LEGAL = 8,

        /// <summary>
        /// Executive, 7.25 x 10.5 inches.
        /// </summary>
        RSDPP_EXECUTIVE = 9,

        /// <summary>
        /// Tabloid, 11 x 17 inches.
        /// </summary>
        RSDPP_TABLOID = 10,

        /// <summary>
        /// Business card, 3.5 x 2 inches.
        /// </summary>
        RSDPP_BUSINESSCARD = 11
    }
}
