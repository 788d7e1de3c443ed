using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The continent where a language is mainly spoken.
    /// </summary>
    [Guid("9D19B529-2F68-46A0-B23B-EEE0B0DCE309")]
    public enum CONTINENT
    {
        /// <summary>
        /// Europe.
        /// </summary>
        CONTINENT_EUROPE = 0,

        /// <summary>
        /// Asia.
        /// </summary>
        CONTINENT_ASIA = 1,

        /// <summary>
        /// Africa.
        /// </summary>
        CONTINENT_AFRICA = 2,

        /// <summary>
        /// America.
        /// </summary>
        CONTINENT_AMERICA = 3,

        /// <summary>
        /// Oceania.
        /// </summary>
        CONTINENT_OCEANIA = 4
    }
}
