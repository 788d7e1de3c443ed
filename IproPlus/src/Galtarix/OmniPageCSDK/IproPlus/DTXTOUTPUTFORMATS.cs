namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DTXTOUTPUTFORMATS enum specifies the formats of the output text files.
    /// </summary>
    public enum DTXTOUTPUTFORMATS
    {
        /// <summary>
        /// TXTS text format.
        /// </summary>
        DTXT_TXTS = 0,

        /// <summary>
        /// TXTF text format for tabular data.
        /// </summary>
        DTXT_TXTCSV = 1,

        /// <summary>
        /// TXTF text format for formatted text data.
        /// </summary>
        DTXT_TXTF = 2,

        /// <summary>
        /// PDF/IOT format.
        /// </summary>
        DTXT_PDFIOT = 3,

        /// <summary>
        /// XMLCOORD format.
        /// </summary>
        DTXT_XMLCOORD = 4,

        /// <summary>
        /// BINARY (IOT) format.
        /// </summary>
        DTXT_BINARY = 5,

        /// <summary>
        /// IOPPDF format.
        /// </summary>
        DTXT_IOTPDF = 6,

        /// <summary>
        /// IOPPDF with MRC format.
        /// </summary>
        DTXT_IOTPDF_MRC = 7,

        /// <summary>
        /// Alto XML.
        /// </summary>
        DTXT_ALTO = 8,

        /// <summary>
        /// HOCR.
        /// </summary>
        DTXT_HOCR = 9
    }
}
