using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DOCCLASSIFICATIONINFO structure contains information for each
    /// classification that the classifier serach found.
    /// </summary>
    [ComVisible(true), Guid("7B02F913-E895-4D41-AA6E-9D2732871C20")]
    public struct DOCCLASSIFICATIONINFO
    {
        /// <summary>
        /// The classification class name.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ClassName;

        /// <summary>
        /// The confidence level of the classification.
        /// </summary>
        public int ConfidenceLevel;
    }

}
