namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.FILLAREA_FLAGS enum specifies the fill area  flags.
    /// </summary>
    public enum FILLAREA_FLAGS
    {
        /// <summary>
        /// Specifies to fill inside of the area.
        /// </summary>
        FILL_INSIDE = 0,

        /// <summary>
        /// Specifies to fill outside of the area.
        /// </summary>
        FILL_OUTSIDE = 1,

        /// <summary>
        /// Specifies to use flexible values for Back Ground Percentage (BPS).
        /// </summary>
        FILL_FLEXIBLEBPS = 2
    }
}
