using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// An object whose properties a job item sends as XML: one element per property that differs
    /// from its default, in a root element (Settings, Parameters, Properties). Nested XMLSnippet
    /// properties add their elements to the same root; the name of an element is the dotted path
    /// of its property.
    /// </summary>
    public class XMLSnippet
    {
        /// <summary>
        /// The root element with the elements of the changed values, or null when no value changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement GetXML(bool verbose, string parameter)
        {
            XElement root = GetRoot();
            XMLSnippet item = GetRoot(parameter);
            if (item == null || !item.GetXML(root, verbose))
                return null;
            return root;
        }

        /// <summary>
        /// Adds the elements of this object's changed values to root; true if it added any.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool GetXML(XElement root, bool verbose)
        {
            bool written = false;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                object value = property.GetValue(this);
                if (value == null)
                    continue;
                XMLSnippet child = value as XMLSnippet;
                if (child != null)
                {
                    written |= child.GetXML(root, verbose);
                    continue;
                }
                XMLSnippet owner = this;
                PropertyDescriptor descriptor = property;
                ForwardedPropertyDescriptor forwarded = property as ForwardedPropertyDescriptor;
                if (forwarded != null)
                {
                    owner = forwarded.GetOwner(this) as XMLSnippet;
                    descriptor = forwarded.Inner;
                }
                if (owner != null)
                    written |= owner.GetXML(root, descriptor, value, verbose);
            }
            return written;
        }

        /// <summary>
        /// Adds the element of one value to root if it differs from its default; true if it added it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual bool GetXML(XElement root, PropertyDescriptor propertyinfo, object value, bool verbose)
        {
            return false;
        }

        /// <summary>
        /// Sets the values that the elements below node (those of GetChildName) give, each to the
        /// property that its name attribute names. Names of properties that this object lacks are
        /// passed over.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetXML(XElement node, string parameter)
        {
            XMLSnippet item = GetRoot(parameter);
            if (item == null)
                return;
            foreach (XElement element in node.XPathSelectElements(GetChildName()))
            {
                XAttribute name = element.Attribute(item.GetAttribName());
                XAttribute value = element.Attribute("value");
                if (name == null || value == null)
                    continue;
                object owner = item;
                PropertyDescriptor property = null;
                foreach (string part in name.Value.Split('.'))
                {
                    if (property != null)
                        owner = GetOrCreate(owner, property);
                    property = Find(ref owner, ProcessName(part));
                    if (property == null)
                        break;
                }
                if (property == null)
                    continue;
                if (typeof(XMLSnippet).IsAssignableFrom(property.PropertyType))
                {
                    owner = GetOrCreate(owner, property);
                    property = Find(ref owner, "Value");
                    if (property == null)
                        continue;
                }
                property.SetValue(owner, Parse(owner as XMLSnippet ?? item, property, value.Value));
            }
        }

        /// <summary>
        /// The property of owner with the name; a forwarded property is resolved to the object
        /// that has it, which owner becomes.
        /// </summary>
        static PropertyDescriptor Find(ref object owner, string name)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(owner)[name];
            ForwardedPropertyDescriptor forwarded = property as ForwardedPropertyDescriptor;
            if (forwarded == null)
                return property;
            owner = forwarded.GetOwner(owner);
            return forwarded.Inner;
        }

        static object GetOrCreate(object owner, PropertyDescriptor property)
        {
            object value = property.GetValue(owner);
            if (value == null)
            {
                value = Activator.CreateInstance(property.PropertyType);
                property.SetValue(owner, value);
            }
            return value;
        }

        static object Parse(XMLSnippet owner, PropertyDescriptor property, string value)
        {
            Type type = property.PropertyType;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(owner.ParseEnum(property, value), CultureInfo.InvariantCulture));
            if (type == typeof(bool))
                return bool.Parse(value);
            if (type == typeof(double))
                return XmlConvert.ToDouble(value);
            if (type == typeof(string))
                return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The root element of the XML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement GetRoot()
        {
            return new XElement(GetType().Name);
        }

        /// <summary>
        /// The object that holds the values for the parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XMLSnippet GetRoot(string parameter = null)
        {
            return this;
        }

        /// <summary>
        /// The XPath of the value elements below a job item's element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string GetChildName()
        {
            return null;
        }

        /// <summary>
        /// The attribute of a value element that names its property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string GetAttribName()
        {
            return "name";
        }

        /// <summary>
        /// The property name of one part of a dotted name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string ProcessName(string name)
        {
            return name;
        }

        /// <summary>
        /// The value of an enum property that the XML gives: a number or names joined with '|'.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual object ParseEnum(PropertyDescriptor propertyinfo, string value)
        {
            return Enum.Parse(propertyinfo.PropertyType, value.Replace('|', ','));
        }
    }

    /// <summary>
    /// A property of another object shown as a property of the component: Settings shows those of
    /// its Setting, Properties those of its Converters. The object that has it comes from the
    /// component.
    /// </summary>
    internal class ForwardedPropertyDescriptor : PropertyDescriptor
    {
        readonly PropertyDescriptor inner;
        readonly Func<object, object> owner;

        public ForwardedPropertyDescriptor(PropertyDescriptor inner, Func<object, object> owner)
            : base(inner)
        {
            this.inner = inner;
            this.owner = owner;
        }

        public PropertyDescriptor Inner
        {
            get { return inner; }
        }

        public object GetOwner(object component)
        {
            return owner(component);
        }

        /// <summary>
        /// In developer mode the property's developer name, or else its name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                DeveloperDisplayNameAttribute developer = inner.Attributes[typeof(DeveloperDisplayNameAttribute)] as DeveloperDisplayNameAttribute;
                if (!Personalization.DeveloperMode)
                    return inner.DisplayName;
                return developer != null ? developer.DisplayName : inner.Name;
            }
        }

        public override Type ComponentType
        {
            get { return inner.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return inner.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return inner.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return inner.CanResetValue(owner(component));
        }

        public override object GetValue(object component)
        {
            return inner.GetValue(owner(component));
        }

        public override void ResetValue(object component)
        {
            inner.ResetValue(owner(component));
        }

        public override void SetValue(object component, object value)
        {
            inner.SetValue(owner(component), value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return inner.ShouldSerializeValue(owner(component));
        }
    }

    /// <summary>
    /// A type descriptor that shows the properties of another object, the target that the
    /// component gives, as ForwardedPropertyDescriptors; without a target it shows the
    /// component's own properties so, for their developer names.
    /// </summary>
    internal class ForwardingTypeDescriptor : CustomTypeDescriptor
    {
        readonly object instance;
        readonly Func<object, object> target;

        public ForwardingTypeDescriptor(ICustomTypeDescriptor parent, object instance, Func<object, object> target)
            : base(parent)
        {
            this.instance = instance;
            this.target = target;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (target == null)
                return Forward(base.GetProperties(attributes), component => component);
            object owner = target(instance);
            if (owner == null)
                return PropertyDescriptorCollection.Empty;
            return Forward(TypeDescriptor.GetProperties(owner, attributes), target);
        }

        static PropertyDescriptorCollection Forward(PropertyDescriptorCollection properties, Func<object, object> owner)
        {
            return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Select(p => new ForwardedPropertyDescriptor(p, owner)).ToArray());
        }
    }

    /// <summary>
    /// A type descriptor that shows those properties of its parent that the filter passes.
    /// </summary>
    internal class FilteringTypeDescriptor : CustomTypeDescriptor
    {
        readonly Predicate<PropertyDescriptor> filter;

        public FilteringTypeDescriptor(ICustomTypeDescriptor parent, Predicate<PropertyDescriptor> filter)
            : base(parent)
        {
            this.filter = filter;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>().Where(p => filter(p)).ToArray());
        }
    }
}
