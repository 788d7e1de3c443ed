using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// The IproPlus.DIALOG_FOLDER enum defines folders used in CustomOpenImage and
    /// CustomSave methods.
    /// </summary>
    [Guid("B953E27A-9ED7-41DD-B9EB-83CD343E1D18")]
    public enum DIALOG_FOLDER
    {
        /// <summary>
        /// Corresponds to the open document folder (not currently used).
        /// </summary>
        DIALOG_FOLDER_DOCOPEN = 0,

        /// <summary>
        /// Corresponds to the save document folder (not currently used).
        /// </summary>
        DIALOG_FOLDER_DOCSAVE = 1,

        /// <summary>
        /// Corresponds to the load image folder (not currently used).
        /// </summary>
        DIALOG_FOLDER_LOADIMG = 2,

        /// <summary>
        /// Corresponds to the convert document folder (not currently used).
        /// </summary>
        DIALOG_FOLDER_CONVERT = 3,

        /// <summary>
        /// Corresponds to the image preprocess folder (not currently used).
        /// </summary>
        DIALOG_FOLDER_PREPROC = 4,

        /// <summary>
        /// Corresponds to the location of the zone template files.
        /// </summary>
        DIALOG_FOLDER_ZONETMP = 5,

        /// <summary>
        /// Corresponds to the location of the user dictionaries.
        /// </summary>
        DIALOG_FOLDER_USERDIC = 6,

        /// <summary>
        /// Corresponds to the location of the trained data files.
        /// </summary>
        DIALOG_FOLDER_TRNDATA = 7,

        /// <summary>
        /// Corresponds to the location of the DocumentExpress workflow files.
        /// </summary>
        DIALOG_FOLDER_WORKFLW = 8,

        /// <summary>
        /// Corresponds to the location of the DocumentExpress source document files.
        /// </summary>
        DIALOG_FOLDER_DOC2DOC_LOAD = 9,

        /// <summary>
        /// Corresponds to the location to save DocumentExpress destination source documents.
        /// </summary>
        DIALOG_FOLDER_DOC2DOC_SAVE = 10
    }

}
