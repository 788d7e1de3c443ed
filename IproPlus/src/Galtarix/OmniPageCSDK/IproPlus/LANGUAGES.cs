using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The languages of recognition, spell checking and the user interface.
    /// </summary>
    [Guid("9B44B449-E504-424B-B835-DD425A3B2806")]
    public enum LANGUAGES
    {
        /// <summary>
        /// English.
        /// </summary>
        LANG_ENG = 0,

        /// <summary>
        /// German.
        /// </summary>
        LANG_GER = 1,

        /// <summary>
        /// French.
        /// </summary>
        LANG_FRE = 2,

        /// <summary>
        /// Spanish.
        /// </summary>
        LANG_SPA = 3,

        /// <summary>
        /// Italian.
        /// </summary>
        LANG_ITA = 4,

        /// <summary>
        /// Dutch.
        /// </summary>
        LANG_DUT = 5,

        /// <summary>
        /// Portuguese.
        /// </summary>
        LANG_POR = 6,

        /// <summary>
        /// Swedish.
        /// </summary>
        LANG_SWE = 7,

        /// <summary>
        /// Danish.
        /// </summary>
        LANG_DAN = 8,

        /// <summary>
        /// Norwegian.
        /// </summary>
        LANG_NOR = 9,

        /// <summary>
        /// Finnish.
        /// </summary>
        LANG_FIN = 10,

        /// <summary>
        /// Polish.
        /// </summary>
        LANG_POL = 11,

        /// <summary>
        /// Czech.
        /// </summary>
        LANG_CZE = 12,

        /// <summary>
        /// Hungarian.
        /// </summary>
        LANG_HUN = 13,

        /// <summary>
        /// Russian.
        /// </summary>
        LANG_RUS = 14,

        /// <summary>
        /// Greek.
        /// </summary>
        LANG_GRE = 15
    }
}
