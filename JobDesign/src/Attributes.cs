using System;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The hint that a property's editor shows while the property is empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HintTextAttribute : Attribute
    {
        public HintTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// The tool tip of a property's editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ToolTipTextAttribute : Attribute
    {
        public ToolTipTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// The name that a property shows in developer mode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DeveloperDisplayNameAttribute : Attribute
    {
        public DeveloperDisplayNameAttribute(string displayname)
        {
            DisplayName = displayname;
        }

        public string DisplayName { get; private set; }
    }

    /// <summary>
    /// The file dialog of a file name property: whether it opens or saves, and its filter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FileBrowserEditorAttribute : Attribute
    {
        public FileBrowserEditorAttribute(FileBrowserEditorMode mode, string filter)
        {
            Mode = mode;
            Filter = filter;
        }

        public FileBrowserEditorMode Mode { get; private set; }

        public string Filter { get; private set; }
    }
}

namespace Galtarix.CaptureSS.Util
{
    /// <summary>
    /// A collection property whose items must differ from each other.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UniqueCollectionAttribute : Attribute
    {
    }
}
