namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The names of the parameters (WFPARAMETER.Name) of workflow objects.
    /// </summary>
    public static class WFObjectParameters
    {
        /// <summary>
        /// The file name of a file object (string).
        /// </summary>
        public const string OP_FO_FILENAME = "OP_FO_FILENAME";

        /// <summary>
        /// The zero-based image indices to load from an input file (int[]; all images when absent).
        /// </summary>
        public const string OP_FO_PAGES = "OP_FO_PAGES";

        /// <summary>
        /// The converter name of an output file object (string).
        /// </summary>
        public const string OP_OF_CONVERTERNAME = "OP_OF_CONVERTERNAME";
    }
}
