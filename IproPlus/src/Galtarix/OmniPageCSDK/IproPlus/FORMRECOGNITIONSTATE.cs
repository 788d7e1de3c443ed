namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FORMRECOGNITIONSTATE enum defines the result of the form mode processing.
    /// </summary>
    public enum FORMRECOGNITIONSTATE
    {
        /// <summary>
        /// Specifies form recognition  was successful.
        /// </summary>
        FRS_OK = 0,

        /// <summary>
        /// Specifies form was not recognized.
        /// </summary>
        FRS_NOTPOSITIONED = 1,

        /// <summary>
        /// Specifies form was recognized but data rules did not match.
        /// </summary>
        FRS_DATARULENOTMATCHED = 2
    }
}
