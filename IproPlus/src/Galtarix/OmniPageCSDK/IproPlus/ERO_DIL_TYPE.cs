namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.ERO_DIL_TYPE specifies the erosion type used in the
    /// IproPlus.CropFillEROColor method.
    /// </summary>
    public enum ERO_DIL_TYPE
    {
        /// <summary>
        /// Specifies erosion in a square structure 3 pixels wide.
        /// </summary>
        ERO_DIL_3 = 0,

        /// <summary>
        /// Specifies erosion in a square structure 4 pixels wide.
        /// </summary>
        ERO_DIL_4 = 1,

        /// <summary>
        /// Specifies erosion in a square structure 8 pixels wide.
        /// </summary>
        ERO_DIL_8 = 2
    }
}
