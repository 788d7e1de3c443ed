using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The barcode symbologies.
    /// </summary>
    [Guid("EBC19F4C-64B4-421F-91A7-F10A6E438B83")]
    public enum BAR_TYPE
    {
        /// <summary>
        /// Code 39.
        /// </summary>
        BAR_CODE39 = 0,

        /// <summary>
        /// Code 93.
        /// </summary>
        BAR_CODE93 = 1,

        /// <summary>
        /// Code 128.
        /// </summary>
        BAR_CODE128 = 2,

        /// <summary>
        /// Codabar.
        /// </summary>
        BAR_CODABAR = 3,

        /// <summary>
        /// EAN-8.
        /// </summary>
        BAR_EAN8 = 4,

        /// <summary>
        /// EAN-13.
        /// </summary>
        BAR_EAN13 = 5,

        /// <summary>
        /// UPC-A.
        /// </summary>
        BAR_UPCA = 6,

        /// <summary>
        /// UPC-E.
        /// </summary>
        BAR_UPCE = 7,

        /// <summary>
        /// Interleaved 2 of 5.
        /// </summary>
        BAR_ITF = 8,

        /// <summary>
        /// PDF417.
        /// </summary>
        BAR_PDF417 = 9,

        /// <summary>
        /// QR Code.
        /// </summary>
        BAR_QRCODE = 10,

        /// <summary>
        /// Data Matrix.
        /// </summary>
        BAR_DATAMATRIX = 11
    }
}
