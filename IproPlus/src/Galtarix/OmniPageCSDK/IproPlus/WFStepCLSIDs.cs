namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The class IDs of the engine's workflow steps, as IWFStep.ClassID and IWFDescInfo.AddWFStep use them.
    /// </summary>
    public static class WFStepCLSIDs
    {
        /// <summary>
        /// Loads the input image files as pages.
        /// </summary>
        public const string CLSID_LoadImage = "{2AA9DC90-4689-4325-A019-F6214944ABE7}";

        /// <summary>
        /// Loads camera images as pages.
        /// </summary>
        public const string CLSID_LoadCameraImage = "{FD67A053-0D31-4F72-9F49-E142567CBAE0}";

        /// <summary>
        /// Preprocesses the page images.
        /// </summary>
        public const string CLSID_EnhanceImage = "{65025C15-8D71-4D2C-8A32-71A69267913B}";

        /// <summary>
        /// Locates the zones of the pages.
        /// </summary>
        public const string CLSID_ZoneImage = "{9B3186FB-BD13-4693-A2B9-AA27F0525169}";

        /// <summary>
        /// Recognizes the pages.
        /// </summary>
        public const string CLSID_RecognizeImage = "{FEC18B8B-E9CF-4287-AA84-D067F8E6E2B9}";

        /// <summary>
        /// Lets the user proofread the recognized pages (interactive).
        /// </summary>
        public const string CLSID_ProofReadPage = "{27F95C9D-6B2B-4420-869C-5ECDC68F7F3E}";

        /// <summary>
        /// Lets the user mark text on the pages (interactive).
        /// </summary>
        public const string CLSID_MarkText = "{503669A8-C3F9-4F4B-8A10-545D49B8B455}";

        /// <summary>
        /// Classifies the pages with a document classifier project.
        /// </summary>
        public const string CLSID_ClassifyPage = "{2DFABBE1-2184-495C-AEEF-5AE8C8B5D830}";

        /// <summary>
        /// Exports the pages with a converter.
        /// </summary>
        public const string CLSID_SavePages = "{B7032B4E-4FC4-40B3-9E89-047861157CDB}";
    }
}
