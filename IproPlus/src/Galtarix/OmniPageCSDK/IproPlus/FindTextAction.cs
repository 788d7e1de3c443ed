namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FindTextAction enum defines the action options for the IproPlus.FindTextEx
    /// method. Adding FT_STRIKEOUT to any option above is meaningless.
    /// </summary>
    public enum FindTextAction
    {
        /// <summary>
        /// Highlights the text.
        /// </summary>
        FT_HIGHLIGHT = 0,

        /// <summary>
        /// Strikes out the text with a line, similar to how it is done when editing a document.
        /// </summary>
        FT_STRIKEOUT = 1,

        /// <summary>
        /// Black-outs the text content on the image so it can never be read at a later date.
        /// Imaging texts are also scanned.
        /// </summary>
        FT_MARKFORREDACT = 2
    }
}
