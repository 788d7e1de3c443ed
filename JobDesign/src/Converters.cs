using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// The converter of an enum T of a converter's property: its values show their descriptions
    /// (in developer mode their names).
    /// </summary>
    internal class CustomizedEnumConverter<T> : EnumConverter
    {
        public CustomizedEnumConverter()
            : base(typeof(T))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && !Personalization.DeveloperMode)
            {
                string name = Enum.GetName(typeof(T), value);
                DescriptionAttribute description = name != null ? typeof(T).GetField(name).GetCustomAttribute<DescriptionAttribute>() : null;
                if (description != null)
                    return description.Description;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
                    if (description != null && description.Description == text)
                        return field.GetValue(null);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// The text of a converter's name: its display name (in developer mode the name itself).
    /// </summary>
    internal class ConverterNameConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = value as string;
            string displayname;
            if (name != null && !Personalization.DeveloperMode && Properties.ConverterMapAll.TryGetValue(name, out displayname))
                return displayname;
            return name;
        }
    }
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The text of a value as its type converter gives it: the items of the property grid's
    /// choice lists show it.
    /// </summary>
    public class CustomTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? "" : TypeDescriptor.GetConverter(value).ConvertToString(null, culture, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
