namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DocFormatter_Mode enum specifies the analysis performed by the
    /// DocFormatter during an Analyze call. Combine items, such as DFM_CharacterStyleConsolidation,
    /// DFM_ParagraphStyleConsolidation, for combined analysis.
    /// </summary>
    public enum DocFormatter_Mode
    {
        /// <summary>
        /// Specifies simple layout analysis.
        /// </summary>
        DFM_Lite = 0x00000000,

        /// <summary>
        /// Specifies consolidation within each character stlye class.
        /// </summary>
        DFM_CharacterStyleConsolidation = 0x00000001,

        /// <summary>
        /// Specifies consolidation within each paragraph style class.
        /// </summary>
        DFM_ParagraphStyleConsolidation = 0x00000002,

        /// <summary>
        /// Specifies consolidation within each character style and paragraph  style class.
        /// </summary>
        DFM_StyleConsolidation = 0x00000003,

        /// <summary>
        /// Specifies headers and footers consolidation within each paragraph style class.
        /// </summary>
        DFM_HeaderFooter = 0x00000004,

        /// <summary>
        /// Specifies resolution of textual cross references.
        /// </summary>
        DFM_CrossrefFind = 0x00000008,

        /// <summary>
        /// Specifies margins consolidation within each paragraph style class.
        /// </summary>
        DFM_MarginConsolidation = 0x00000010,

        /// <summary>
        /// Specifies headings consolidation within each paragraph style class.
        /// </summary>
        DFM_HeadingConsolidation = 0x00000020,

        /// <summary>
        /// Specifies areas of interest analysis for an essay.
        /// </summary>
        DFM_Essay = 0x0000002F,

        /// <summary>
        /// Specifies the combination of all of the above.
        /// </summary>
        DFM_Full = 0x000000FF
    }
}
