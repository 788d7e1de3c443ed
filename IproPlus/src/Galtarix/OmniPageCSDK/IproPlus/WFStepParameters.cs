namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The names of the parameters (WFPARAMETER.Name) of workflow steps.
    /// </summary>
    public static class WFStepParameters
    {
        /// <summary>
        /// The converter name of a save step (string).
        /// </summary>
        public const string SP_EXP_CONVERTERNAME = "SP_EXP_CONVERTERNAME";

        /// <summary>
        /// The output file names of a save step (string[]).
        /// </summary>
        public const string SP_EXP_FILENAMEOUT = "SP_EXP_FILENAMEOUT";

        /// <summary>
        /// The document classifier project file of a classify step (string).
        /// </summary>
        public const string SP_CLS_PROJECT = "SP_CLS_PROJECT";
    }
}
