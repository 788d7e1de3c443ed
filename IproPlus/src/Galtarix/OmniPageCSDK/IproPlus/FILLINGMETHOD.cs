namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FILLINGMETHOD enum defines the method of filling.
    /// </summary>
    public enum FILLINGMETHOD
    {
        /// <summary>
        /// Specifies general purpose method.
        /// </summary>
        FM_DEFAULT = 0,

        /// <summary>
        /// Specifies typical (omnifont) method for printed text.
        /// </summary>
        FM_OMNIFONT = 1,

        /// <summary>
        /// Specifies handwriting/draft method for 9-point dot-matrix text.
        /// </summary>
        FM_DRAFTDOT9 = 2,

        /// <summary>
        /// Specifies characterized as bar  code zone/page.
        /// </summary>
        FM_BARCODE = 3,

        /// <summary>
        /// Specifies Optical Mark Reading.
        /// </summary>
        FM_OMR = 4,

        /// <summary>
        /// Specifies handwriting text.
        /// </summary>
        FM_HANDPRINT = 5,

        /// <summary>
        /// Specifies toactivate the Braille mode.
        /// </summary>
        FM_BRAILLE = 6,

        /// <summary>
        /// Specifies recognition of 24-point dot-matrix printed text.
        /// </summary>
        FM_DRAFTDOT24 = 7,

        /// <summary>
        /// Specifies recognition of OCRA bank/government items (U.S. standard test font).
        /// </summary>
        FM_OCRA = 8,

        /// <summary>
        /// Specifies recognition of OCRB(A) bank/government items (European standard font).
        /// </summary>
        FM_OCRB = 9,

        /// <summary>
        /// Specifies recognition of MICR font items printed with East Business Ink (blue).
        /// </summary>
        FM_MICR = 10,

        /// <summary>
        /// Specifies recognition bar code 2D.
        /// </summary>
        FM_BARCODE2D = 11,

        /// <summary>
        /// Specifies recognition of 9x9 dot font.
        /// </summary>
        FM_DOTDIGIT = 12,

        /// <summary>
        /// Specifies recognition of dash matrix numbers.
        /// </summary>
        FM_DASHDIGIT = 13,

        /// <summary>
        /// Reserved for future use.
        /// </summary>
        FM_RESERVED_2 = 14,

        /// <summary>
        /// Specifies recognition of CMC-7.
        /// </summary>
        FM_CMC7 = 15,

        /// <summary>
        /// Specifies to not apply OCR.
        /// </summary>
        FM_NO_OCR = 16,

        /// <summary>
        /// Specifies automatic mode selection.
        /// </summary>
        FM_AUTO_HAND = 17,

        /// <summary>
        /// Specifies automatic mode selection.
        /// </summary>
        FM_AUTO_BAR = 18,

        /// <summary>
        /// Defines the maximum number of fill methods.
        /// </summary>
        FM_SIZE = 19
    }
}
