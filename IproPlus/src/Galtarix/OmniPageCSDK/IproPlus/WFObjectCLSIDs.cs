namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The class IDs of the engine's workflow objects, as IWFObject.ClassID and IWFDescInfo.AddWFObject use them.
    /// </summary>
    public static class WFObjectCLSIDs
    {
        /// <summary>
        /// An input image file of the workflow.
        /// </summary>
        public const string CLSID_FileName = "{40D371FB-C41E-45F2-B019-11F71DB798AB}";

        /// <summary>
        /// An output file of the workflow, written with a converter.
        /// </summary>
        public const string CLSID_OutputFile = "{A1C0E569-58F3-4B9A-A206-CBF62AC4D68A}";
    }
}
