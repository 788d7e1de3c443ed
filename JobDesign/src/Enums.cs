using System;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The state of a job, as its validation and its execution leave it.
    /// </summary>
    public enum JOBSTATE
    {
        /// <summary>
        /// The job is valid.
        /// </summary>
        VALID,
        /// <summary>
        /// The job has validation errors.
        /// </summary>
        INVALID,
        /// <summary>
        /// The job is valid and its results are being refreshed: it runs, and validation leaves the state as it is.
        /// </summary>
        VALID_REFRESH,
        /// <summary>
        /// The job has not been validated since it changed.
        /// </summary>
        INVALID_REFRESH
    }

    /// <summary>
    /// The service that executes a job.
    /// </summary>
    public enum JOBLAUNCHER
    {
        /// <summary>
        /// The OCR service reached through the job's OmniPageService connection properties.
        /// </summary>
        OmniPageService,
        /// <summary>
        /// The OCR service reached through the job's OmniPageServiceV3 connection properties.
        /// </summary>
        OmniPageServiceV3
    }

    /// <summary>
    /// The steps of a workflow job item, in the order the workflow runs them.
    /// </summary>
    [Flags]
    public enum WORKFLOWTYPE
    {
        CWFF_UNKNOWN = 0,
        CWFF_LOADIMG = 0x1,
        CWFF_PREPROCIMG = 0x2,
        CWFF_ZONEIMG = 0x4,
        CWFF_RECOGNIZE = 0x8,
        CWFF_CLASSIFY = 0x10,
        CWFF_MARKTEXT = 0x20,
        CWFF_PROOFREAD = 0x40,
        CWFF_EXPORTDOC = 0x80
    }

    /// <summary>
    /// The unit of a zone's coordinates.
    /// </summary>
    public enum UNITTYPE
    {
        PIXEL,
        POINT,
        MILLIMETER,
        INCH
    }

    /// <summary>
    /// The language of a text property, which chooses its editor.
    /// </summary>
    public enum TextType
    {
        XML,
        CSharp
    }

    /// <summary>
    /// Whether a file name property names a file to open or to save.
    /// </summary>
    public enum FileBrowserEditorMode
    {
        Open,
        Save
    }
}
