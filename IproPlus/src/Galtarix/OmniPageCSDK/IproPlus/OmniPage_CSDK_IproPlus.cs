#pragma warning disable 1591

namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The PROPERTYCATEGORY enumerated type specifies property categories used by the CLSID_Property and CLSID_PropertyConstraints objects.
    /// This enumerated value may be used with the CLSID_Property.PropertyConstraintsCreateTypeInfo and CLSID_PropertyConstraints.TypeInfoCreate methods.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("FC814A03-61C6-454B-A2DC-6DE8C57AFE68")]
    public enum PROPERTYCATEGORY
    {
        
        /// <summary>
        /// Category for general properties.
        /// </summary>
        PROPERTYCATEGORY_GENERAL = 0,
        
        /// <summary>
        /// Category for distance properties.
        /// </summary>
        PROPERTYCATEGORY_DISTANCE = 1,
        
        /// <summary>
        /// Category for codepage properties.
        /// </summary>
        PROPERTYCATEGORY_CODEPAGE = 2,
        
        /// <summary>
        /// Category for language properties.
        /// </summary>
        PROPERTYCATEGORY_LANGUAGE = 3,
        
        /// <summary>
        /// Category for font name properties.
        /// </summary>
        PROPERTYCATEGORY_FONTNAME = 4,
        
        /// <summary>
        /// Category for font family properties.
        /// </summary>
        PROPERTYCATEGORY_FONTFAMILY = 5,
        
        /// <summary>
        /// Category for font pitch properties.
        /// </summary>
        PROPERTYCATEGORY_FONTPITCH = 6,
        
        /// <summary>
        /// Category for font size properties.
        /// </summary>
        PROPERTYCATEGORY_FONTSIZE = 7,
        
        /// <summary>
        /// Category for color properties.
        /// </summary>
        PROPERTYCATEGORY_COLOR = 8,
        
        /// <summary>
        /// Category for filename properties.
        /// </summary>
        PROPERTYCATEGORY_FILENAME = 9,
        
        /// <summary>
        /// Category for fileextension properties.
        /// </summary>
        PROPERTYCATEGORY_FILEEXTENSION = 10,
        
        /// <summary>
        /// Category for voicename properties.
        /// </summary>
        PROPERTYCATEGORY_VOICENAME = 11,
        
        /// <summary>
        /// Category for password properties.
        /// </summary>
        PROPERTYCATEGORY_PASSWORD = 12,
        
        /// <summary>
        /// Category for escapedstring properties.
        /// </summary>
        PROPERTYCATEGORY_ESCAPEDSTRING = 13,
        
        /// <summary>
        /// Category of the base properties: a converter's root and its group nodes.
        /// </summary>
        PROPERTYCATEGORY_BASE = 14,
    }
    
    /// <summary>
    /// The PROPERTYTYPE enumerated type lists the valid property types for CLSID_Property and CLSID_PropertyConstraints objects.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("FCA09A4C-2781-4105-BCED-6BC2D9B496D0")]
    public enum PROPERTYTYPE
    {
        
        /// <summary>
        /// Boolean property type.
        /// </summary>
        PROPERTY_BOOL = 1,
        
        /// <summary>
        /// String property type.
        /// </summary>
        PROPERTY_STRING = 2,
        
        /// <summary>
        /// Long Integer property type.
        /// </summary>
        PROPERTY_LONG = 3,
        
        /// <summary>
        /// Double property type.
        /// </summary>
        PROPERTY_DOUBLE = 4,
        
        /// <summary>
        /// Enum property type.
        /// </summary>
        PROPERTY_ENUM = 5,
        
        /// <summary>
        /// Group property type.
        /// </summary>
        PROPERTY_GROUP = 6,
        
        /// <summary>
        /// Invalid property type: the property has no value.
        /// </summary>
        PROPERTYTYPE_INVALID = 0,
        
        /// <summary>
        /// Node property type: a group of child properties (the same value as PROPERTY_GROUP).
        /// </summary>
        PROPERTYTYPE_NODE = PROPERTY_GROUP,
        
        /// <summary>
        /// Boolean property type (the same value as PROPERTY_BOOL).
        /// </summary>
        PROPERTYTYPE_BOOL = PROPERTY_BOOL,
        
        /// <summary>
        /// String property type (the same value as PROPERTY_STRING).
        /// </summary>
        PROPERTYTYPE_CONSTCHAR = PROPERTY_STRING,
        
        /// <summary>
        /// Integer property type (the same value as PROPERTY_LONG).
        /// </summary>
        PROPERTYTYPE_INT = PROPERTY_LONG,
        
        /// <summary>
        /// Double property type (the same value as PROPERTY_DOUBLE).
        /// </summary>
        PROPERTYTYPE_DOUBLE = PROPERTY_DOUBLE,
        
        /// <summary>
        /// Enum property type (the same value as PROPERTY_ENUM).
        /// </summary>
        PROPERTYTYPE_ENUM = PROPERTY_ENUM,
    }
    
    /// <summary>
    /// Specifies whether and how headers will be retained.
    /// </summary>
    public enum R2_HEADERS_RETENTION
    {
        
        /// <summary>
        /// Do not retain headers in RTF format
        /// </summary>
        R2_HR_NONE = 0,
        
        /// <summary>
        /// Retain headers in RTF format.
        /// </summary>
        R2_HR_AUTO = 1,
        
        /// <summary>
        /// Encapsulate each header in its own box.
        /// </summary>
        R2_HR_BOXES = 2,
        
        /// <summary>
        /// Encapsulate headers in one header tabled box.
        /// </summary>
        R2_HR_TABBEDBOX = 3,
        
        /// <summary>
        /// Create a single headers table row.
        /// </summary>
        R2_HR_TABBED = 4,
        
        /// <summary>
        /// Convert headers to regular text.
        /// </summary>
        R2_HR_CONVERT = 5,
        
        /// <summary>
        /// Represents the number of enum values.
        /// </summary>
        R2_HR_NUMBEROF = 6,
    }
    
    /// <summary>
    /// Specifies whether to insert a page break after each page for paginated RTF output.
    /// </summary>
    public enum R2_PAGEBREAKS
    {
        
        /// <summary>
        /// Do not insert page break after each page in paginated RTF mode .
        /// </summary>
        R2_PB_NEVER = 0,
        
        /// <summary>
        /// Always insert a page break after each page in paginated RTF mode.
        /// </summary>
        R2_PB_ALWAYS = 1,
        
        /// <summary>
        /// Automatically insert a page breaks in paginated RTF mode.
        /// </summary>
        R2_PB_AUTO = 2,
    }
    
    /// <summary>
    /// Determines how source pictures are saved to RTF output, on an individual basis if nonpaginated RTF is used.
    /// </summary>
    public enum R2_PICTURES_BPP
    {
        
        /// <summary>
        /// Save pictures as found in the source document.
        /// </summary>
        R2_BPP_ORIGINAL = 0,
        
        /// <summary>
        /// Save pictures as black and white.
        /// </summary>
        R2_BPP_BLACKANDWHITE = 1,
        
        /// <summary>
        /// Save pictures as grayscale.
        /// </summary>
        R2_BPP_GRAYSCALE = 2,
        
        /// <summary>
        /// Save pictures in 24 bits per pixel (bpp).
        /// </summary>
        R2_BPP_24BPP = 3,
    }
    
    /// <summary>
    /// Determines whether to preserve source picture resolution when saving to RTF output. If you select a DPI resolution lower than the original picture, it will make the file smaller.
    /// </summary>
    public enum R2_PICTURES_DPI
    {
        
        /// <summary>
        /// Do not save any pictures.
        /// </summary>
        R2_DPI_NONE = 0,
        
        /// <summary>
        /// Save pictures at the source DPI resolution.
        /// </summary>
        R2_DPI_ORIGINAL = 1,
        
        /// <summary>
        /// Save pictures at 72 DPI resolution
        /// </summary>
        R2_DPI_72 = 2,
        
        /// <summary>
        /// Save pictures at 100 DPI resolution.
        /// </summary>
        R2_DPI_100 = 3,
        
        /// <summary>
        /// Save pictures at 150 DPI resolution.
        /// </summary>
        R2_DPI_150 = 4,
        
        /// <summary>
        /// Save pictures at 200 DPI resolution.
        /// </summary>
        R2_DPI_200 = 5,
        
        /// <summary>
        /// Save pictures at 300 DPI resolution.
        /// </summary>
        R2_DPI_300 = 6,
    }
    
    /// <summary>
    /// Determines whether the selected tables within a document should be preserved in RTF output, and if so how.
    /// </summary>
    public enum R2_TABLES_RETENTION
    {
        
        /// <summary>
        /// Do not preserved selected tables in output RTF.
        /// </summary>
        R2_TR_NONE = 0,
        
        /// <summary>
        /// Perform RTF table encoding.
        /// </summary>
        R2_TR_RETAIN = 1,
        
        /// <summary>
        /// Perform RTF conversion mode encoding with tables converted to tabbed text at the specified level.
        /// </summary>
        R2_TR_TO_TABBED = 2,
        
        /// <summary>
        /// Replace tables with spaces at the specified level.
        /// </summary>
        R2_TR_TO_SPACES = 3,
        
        /// <summary>
        /// Represents the number of enum values.
        /// </summary>
        R2_TR_NUMBEROF = 4,
    }
}

#pragma warning restore 1591
