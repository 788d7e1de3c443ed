using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Error codes (HRESULTs) that the engine reports; Engine.GetErrorInfo gives their names and descriptions.
    /// </summary>
    [Guid("D54A9BCF-2CAD-4277-AB18-2A886D853A73")]
    public enum RECERR
    {
        /// <summary>
        /// No error.
        /// </summary>
        REC_OK = 0,
        /// <summary>
        /// The operation is not implemented.
        /// </summary>
        E_NOTIMPL = unchecked((int)0x80004001),
        /// <summary>
        /// An invalid pointer was passed.
        /// </summary>
        E_POINTER = unchecked((int)0x80004003),
        /// <summary>
        /// The operation was aborted.
        /// </summary>
        E_ABORT = unchecked((int)0x80004004),
        /// <summary>
        /// An unspecified failure.
        /// </summary>
        E_FAIL = unchecked((int)0x80004005),
        /// <summary>
        /// An unexpected failure.
        /// </summary>
        E_UNEXPECTED = unchecked((int)0x8000FFFF),
        /// <summary>
        /// A file was not found.
        /// </summary>
        E_FILENOTFOUND = unchecked((int)0x80070002),
        /// <summary>
        /// Access was denied.
        /// </summary>
        E_ACCESSDENIED = unchecked((int)0x80070005),
        /// <summary>
        /// Not enough memory.
        /// </summary>
        E_OUTOFMEMORY = unchecked((int)0x8007000E),
        /// <summary>
        /// An argument is invalid.
        /// </summary>
        E_INVALIDARG = unchecked((int)0x80070057)
    }
}
