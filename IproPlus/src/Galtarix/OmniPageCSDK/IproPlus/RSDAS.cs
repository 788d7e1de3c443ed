using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The state of the scanner's document feeder.
    /// </summary>
    [Guid("8A5C1E20-2B31-4124-8086-9E9A2563E5CC")]
    public enum RSDAS
    {
        /// <summary>
        /// The scanner has no feeder or is not initialized.
        /// </summary>
        RSDAS_NOTAVAILABLE = 0,

        /// <summary>
        /// The feeder holds no paper.
        /// </summary>
        RSDAS_EMPTY = 1,

        /// <summary>
        /// The feeder holds paper.
        /// </summary>
        RSDAS_LOADED = 2
    }
}
