using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("5CCE7685-AF57-4E51-BEEE-FD09B27F31CD")]
    public enum CELLMAPPING
    {
        /// <summary>
        /// The cell's whole rectangle in the grid.
        /// </summary>
        CELLMAPPING_MAXAVAIL = 0,

        /// <summary>
        /// The exact box of the cell's content (empty when the cell is blank).
        /// </summary>
        CELLMAPPING_EXACT = 1,
    }
}
