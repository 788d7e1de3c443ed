using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("B03C687D-2E0E-4687-A6BD-5C627179F7E8")]
    public enum DCMETAWORD
    {
        /// <summary>
        /// Numbers are replaced by one meta word.
        /// </summary>
        DCMW_NUMBER = 0,

        /// <summary>
        /// Dates are replaced by one meta word.
        /// </summary>
        DCMW_DATE = 1,

        /// <summary>
        /// E-mail addresses are replaced by one meta word.
        /// </summary>
        DCMW_EMAIL = 2,

        /// <summary>
        /// Web addresses are replaced by one meta word.
        /// </summary>
        DCMW_URL = 3,

        /// <summary>
        /// Amounts with a currency sign are replaced by one meta word.
        /// </summary>
        DCMW_CURRENCY = 4
    }
}
