/*
 * Provides the workflow designer's property grid editors for job activities, together with the
 * templates they show inline. A static helper finds the activity that owns a property value, reads
 * attributes off its CLR property by reflection, and tells whether the value may be edited. Each
 * editor takes its inline template by key from a new PropertyEditorResources. The dialog editors
 * first check whether the value is read-only, then write propertyValue.Value only when their
 * dialog gives a result. The templates themselves are built in code, and AttributeTextConverter
 * feeds them the hint and tool tip texts of the property's attributes.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Converters;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Galtarix.CaptureSS.Util;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.Core.Design;
using WinForms = System.Windows.Forms;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// Shared lookups for the editors below; each one starts from the PropertyValue the grid hands
    /// over and returns null or false where the owner cannot be found.
    /// </summary>
    internal static class PropertyValueEditing
    {
        /// <summary>
        /// The activity whose property the value is.
        /// </summary>
        internal static ModelItem GetOwner(PropertyValue value)
        {
            // The designer's converter maps the property entry to the ModelItem of the activity
            // that owns it; the as cast gives null when the result is not a ModelItem.
            return new ModelPropertyEntryToOwnerActivityConverter().Convert(value.ParentProperty, typeof(ModelItem), false, null) as ModelItem;
        }

        /// <summary>
        /// An attribute of the activity's property that the value is, or null.
        /// </summary>
        internal static Attribute GetAttribute(PropertyValue value, Type attributetype)
        {
            ModelItem item = GetOwner(value);
            // Looks up the CLR property by the grid's property name on the owner's type; a grid
            // property with no CLR property of that name gives null, and so does a missing owner.
            PropertyInfo property = item != null ? item.ItemType.GetProperty(value.ParentProperty.PropertyName) : null;
            // With no property found, no attribute is looked up and null comes back, so callers
            // treat that case the same as an absent attribute.
            return property != null ? Attribute.GetCustomAttribute(property, attributetype) : null;
        }

        /// <summary>
        /// Whether the value may not be edited: its property is read-only, or the designer only shows.
        /// </summary>
        internal static bool IsReadOnly(PropertyValue value)
        {
            // The property's own read-only flag is checked first, so no owner lookup is needed for
            // it.
            if (value.ParentProperty.IsReadOnly)
                return true;
            ModelItem item = GetOwner(value);
            EditingContext context = item != null ? item.GetEditingContext() : null;
            // Without an owner or an editing context the value counts as editable; otherwise the
            // designer's ReadOnlyState, as stored in the context's items, decides.
            return context != null && context.Items.GetValue<ReadOnlyState>().IsReadOnly;
        }
    }

    /// <summary>
    /// A text box, with the hint and the tool tip of the property's attributes.
    /// </summary>
    public class StringPropertyValueEditor : PropertyValueEditor
    {
        public StringPropertyValueEditor()
        {
            // Each editor builds a fresh PropertyEditorResources and takes a single template by
            // key; a key missing from that dictionary leaves the template null.
            InlineEditorTemplate = new PropertyEditorResources()["StringEditorTemplate"] as DataTemplate;
        }
    }

    /// <summary>
    /// A password: shown masked and typed in a dialog; the property stores it encrypted.
    /// </summary>
    public class PasswordPropertyValueEditor : DialogPropertyValueEditor
    {
        public PasswordPropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["PasswordEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            if (PropertyValueEditing.IsReadOnly(propertyValue))
                return;
            // A null answer leaves the value unchanged. An empty answer stores "" instead of
            // encrypting it, because encrypting "" would give non-empty Base64 text that the mask
            // converter would show as dots.
            string password = EditorDialog.AskPassword(propertyValue.ParentProperty.DisplayName);
            if (password != null)
                propertyValue.Value = password.Length == 0 ? "" : PasswordConverter.Encrypt(password);
        }
    }

    /// <summary>
    /// Shows the request XML of the job (or Sequence) that has the property.
    /// </summary>
    public class IndirectTextPropertyValueEditor : DialogPropertyValueEditor
    {
        public IndirectTextPropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["TextEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            // Only an owner whose current value is a Sequence has request XML to show; for any
            // other owner the dialog does not open.
            ModelItem item = PropertyValueEditing.GetOwner(propertyValue);
            Sequence sequence = item != null ? item.GetCurrentValue() as Sequence : null;
            if (sequence == null)
                return;
            // InputXMLText rebuilds the whole request XML from the Sequence's items each time it
            // is read, so the view shows the current state of the job.
            using (TextView view = new TextView(new XMLPersistText(sequence.InputXMLText, false)))
            {
                view.Text = propertyValue.ParentProperty.DisplayName;
                view.ShowDialog();
            }
        }
    }

    /// <summary>
    /// Shows an ExecutionError's text.
    /// </summary>
    public class ExecutionErrorPropertyValueEditor : PropertyValueEditor
    {
        public ExecutionErrorPropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["ExecutionErrorTemplate"] as DataTemplate;
        }
    }

    /// <summary>
    /// Edits a list in the collection editor dialog; with UniqueCollectionAttribute its items must
    /// differ.
    /// </summary>
    public class CollectionPropertyValueEditor : DialogPropertyValueEditor
    {
        public CollectionPropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["TextEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            if (PropertyValueEditing.IsReadOnly(propertyValue))
                return;
            // The property type must have a parameterless constructor and implement IList, or the
            // creation or the cast throws; the dialog edits this new list, not the stored one.
            Type type = propertyValue.ParentProperty.PropertyType;
            IList items = (IList)Activator.CreateInstance(type);
            IEnumerable value = propertyValue.Value as IEnumerable;
            // ICloneable items are cloned, so edits made in the dialog change only the copies; a
            // cancelled dialog leaves the stored items as they were.
            if (value != null)
                foreach (object item in value)
                    items.Add(item is ICloneable ? ((ICloneable)item).Clone() : item);
            EditorService service = new EditorService();
            new CollectionEditor(type).EditValue(service, items);
            // Anything but OK from the editor service discards the edited list.
            if (service.Result != WinForms.DialogResult.OK)
                return;
            // Distinct uses the items' own equality. For example, a b a has 2 distinct items,
            // fewer than its 3 items, so the error shows and the stored value stays as it was.
            if (PropertyValueEditing.GetAttribute(propertyValue, typeof(UniqueCollectionAttribute)) != null && items.Cast<object>().Distinct().Count() < items.Count)
            {
                WinForms.MessageBox.Show("The items must differ from each other.", propertyValue.ParentProperty.DisplayName, WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
                return;
            }
            // The edited list replaces the whole value, which the designer's model records as a
            // single change.
            propertyValue.Value = items;
        }
    }

    /// <summary>
    /// Edits a flags enum T in a dialog that lists its flags.
    /// </summary>
    public class FlagPropertyValueEditor<T> : DialogPropertyValueEditor
    {
        public FlagPropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["TextEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            if (PropertyValueEditing.IsReadOnly(propertyValue))
                return;
            // AskFlags gets the flags enum type T and the current value; a null result leaves the
            // value unchanged.
            object value = EditorDialog.AskFlags(propertyValue.ParentProperty.DisplayName, typeof(T), propertyValue.Value);
            if (value != null)
                propertyValue.Value = value;
        }
    }

    /// <summary>
    /// Chooses a converter from those of the settings.
    /// </summary>
    public class ConverterNamePropertyValueEditor : PropertyValueEditor
    {
        public ConverterNamePropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["ConverterNameTemplate"] as DataTemplate;
        }
    }

    /// <summary>
    /// Chooses a file in the file dialog of the property's FileBrowserEditorAttribute.
    /// </summary>
    public class FileNamePropertyValueEditor : DialogPropertyValueEditor
    {
        public FileNamePropertyValueEditor()
        {
            InlineEditorTemplate = new PropertyEditorResources()["TextEditorTemplate"] as DataTemplate;
        }

        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            if (PropertyValueEditing.IsReadOnly(propertyValue))
                return;
            FileBrowserEditorAttribute browser = PropertyValueEditing.GetAttribute(propertyValue, typeof(FileBrowserEditorAttribute)) as FileBrowserEditorAttribute;
            // Only FileBrowserEditorMode.Save chooses a save dialog; any other mode, or no
            // attribute at all, opens a file for reading.
            using (WinForms.FileDialog dialog = browser != null && browser.Mode == FileBrowserEditorMode.Save ? (WinForms.FileDialog)new WinForms.SaveFileDialog() : new WinForms.OpenFileDialog())
            {
                // Without the attribute the dialog lists all files.
                dialog.Filter = browser != null ? browser.Filter : "All files (*.*)|*.*";
                // Preselects the current value, so a dialog confirmed without changes stores the
                // same name again.
                dialog.FileName = propertyValue.StringValue;
                if (dialog.ShowDialog() == WinForms.DialogResult.OK)
                    propertyValue.Value = dialog.FileName;
            }
        }
    }

    /// <summary>
    /// The text of the property's HintTextAttribute or ToolTipTextAttribute (the parameter) for
    /// a PropertyValue.
    /// </summary>
    internal class AttributeTextConverter : IValueConverter
    {
        /// <summary>
        /// The binding has no path, so value is the template's data, the PropertyValue; parameter
        /// is the attribute type to look for, and a missing attribute gives null, which shows no
        /// text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PropertyValue propertyvalue = value as PropertyValue;
            Attribute attribute = propertyvalue != null ? PropertyValueEditing.GetAttribute(propertyvalue, (Type)parameter) : null;
            if (attribute is HintTextAttribute)
                return ((HintTextAttribute)attribute).Text;
            if (attribute is ToolTipTextAttribute)
                return ((ToolTipTextAttribute)attribute).Text;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The texts only flow one way, into the template; nothing is written back to the
            // property.
            return Binding.DoNothing;
        }
    }
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.Core.Design
{
    using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn;
    using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;

    /// <summary>
    /// The inline templates of the property value editors; their data is the PropertyValue.
    /// </summary>
    public class PropertyEditorResources : ResourceDictionary
    {
        /// <summary>
        /// The keys must match those that the editors' constructors look up; the three dialog
        /// editors share the TextEditorTemplate key.
        /// </summary>
        public PropertyEditorResources()
        {
            Add("TextEditorTemplate", DialogTemplate(new Binding("StringValue")));
            // The mask converter replaces the stored encrypted text, so the Base64 text never
            // appears in the grid.
            Add("PasswordEditorTemplate", DialogTemplate(new Binding("StringValue") { Converter = new PasswordMaskConverter() }));
            // Binds through Value to an ErrorString member of the property's value, so the grid
            // shows the error's text, not the object.
            Add("ExecutionErrorTemplate", new DataTemplate { VisualTree = TextBlock(new Binding("Value.ErrorString")) });
            Add("StringEditorTemplate", StringTemplate());
            Add("ConverterNameTemplate", ConverterNameTemplate());
        }

        static FrameworkElementFactory TextBlock(Binding text)
        {
            FrameworkElementFactory textblock = new FrameworkElementFactory(typeof(TextBlock));
            textblock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, text);
            // Long values end in an ellipsis rather than widening the grid's column.
            textblock.SetValue(System.Windows.Controls.TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
            textblock.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            return textblock;
        }

        /// <summary>
        /// The text, and the button that opens the editor's dialog.
        /// </summary>
        static DataTemplate DialogTemplate(Binding text)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(EditModeSwitchButton));
            // A dialog edit mode makes the button open the editor's ShowDialog, which is where the
            // dialog editors above read and write the value.
            button.SetValue(EditModeSwitchButton.TargetEditModeProperty, PropertyContainerEditMode.Dialog);
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            // The button is added first and docked right, so the text block, as the panel's last
            // child, fills the space that is left.
            panel.AppendChild(button);
            panel.AppendChild(TextBlock(text));
            return new DataTemplate { VisualTree = panel };
        }

        /// <summary>
        /// A text box, with the hint over it while it is empty.
        /// </summary>
        static DataTemplate StringTemplate()
        {
            AttributeTextConverter attributetext = new AttributeTextConverter();
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory textbox = new FrameworkElementFactory(typeof(TextBox));
            // With LostFocus the value is written once the box loses focus, not on every
            // keystroke, so each keystroke does not make a change to the model.
            textbox.SetBinding(TextBox.TextProperty, new Binding("StringValue") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            // A binding with no path passes the PropertyValue itself to the converter, which reads
            // the ToolTipTextAttribute given as the parameter.
            textbox.SetBinding(FrameworkElement.ToolTipProperty, new Binding { Converter = attributetext, ConverterParameter = typeof(ToolTipTextAttribute) });
            FrameworkElementFactory hint = TextBlock(new Binding { Converter = attributetext, ConverterParameter = typeof(HintTextAttribute) });
            // The name lets the triggers below set the hint's visibility.
            hint.Name = "hint";
            // Clicks go through the hint to the text box underneath it.
            hint.SetValue(UIElement.IsHitTestVisibleProperty, false);
            hint.SetValue(UIElement.OpacityProperty, 0.5);
            hint.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
            hint.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
            grid.AppendChild(textbox);
            grid.AppendChild(hint);
            DataTemplate template = new DataTemplate { VisualTree = grid };
            // A DataTrigger matches only one value, so null and "" each get their own trigger;
            // either one shows the hint, which stays collapsed otherwise.
            foreach (string empty in new[] { null, "" })
            {
                DataTrigger trigger = new DataTrigger { Binding = new Binding("StringValue"), Value = empty };
                trigger.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Visible, "hint"));
                template.Triggers.Add(trigger);
            }
            return template;
        }

        /// <summary>
        /// A list of the converters of the settings, by their display names.
        /// </summary>
        static DataTemplate ConverterNameTemplate()
        {
            ConverterNameConverter converter = new ConverterNameConverter();
            FrameworkElementFactory combobox = new FrameworkElementFactory(typeof(ComboBox));
            // The list is read once, when the template is built. Each pair holds a name as its key
            // and that name's display text from ConverterNameConverter as its value.
            combobox.SetValue(ItemsControl.ItemsSourceProperty, Properties.ConverterListAll.Select(name => new KeyValuePair<string, object>(name, converter.Convert(name, typeof(string), null, null))).ToList());
            combobox.SetValue(ItemsControl.DisplayMemberPathProperty, "Value");
            combobox.SetValue(Selector.SelectedValuePathProperty, "Key");
            // The combo box shows the pair's Value and, through SelectedValuePath Key, writes the
            // chosen name into the property's value in both directions.
            combobox.SetBinding(Selector.SelectedValueProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
            return new DataTemplate { VisualTree = combobox };
        }

        /// <summary>
        /// Dots in place of a password's text.
        /// </summary>
        class PasswordMaskConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Any non-empty text shows as eight dots, so the mask hides the stored text's
                // length as well; null and "" show nothing.
                return string.IsNullOrEmpty(value as string) ? "" : new string('\u25CF', 8);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The mask is for display only and never writes a value back.
                return Binding.DoNothing;
            }
        }
    }
}
