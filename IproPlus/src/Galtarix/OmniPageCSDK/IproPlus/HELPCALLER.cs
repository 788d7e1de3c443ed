using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.HELPCALLER enum specifies the page of the user manual to display.
    /// </summary>
    [Guid("B9D63ABB-658C-41DA-B2C0-5BA91972A4D3")]
    public enum HELPCALLER
    {
        /// <summary>
        /// Specifies Open/Save document dialog.
        /// </summary>
        HLPC_WFA = 0,

        /// <summary>
        /// Specifies Workflow wizard first page.
        /// </summary>
        HLPC_WFW = 1,

        /// <summary>
        /// Specifies Text Export dialog.
        /// </summary>
        HLPC_TEC = 2,

        /// <summary>
        /// Specifies Image Window.
        /// </summary>
        HLPC_IVC = 3,

        /// <summary>
        /// Specifies Text Window.
        /// </summary>
        HLPC_TVC = 4,

        /// <summary>
        /// Specifies Document Structure.
        /// </summary>
        HLPC_DMC = 5,

        /// <summary>
        /// Specifies Spell Check dialog.
        /// </summary>
        HLPC_SPC = 6,

        /// <summary>
        /// Specifies Compare Document dialog.
        /// </summary>
        HLPC_CMC = 7
    }
}
