// The engine's stand-in: a converter's tree of typed properties and the named values of its enum properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A converter property: a node with child properties, or a typed value (bool, string, int,
	/// double or enum) with its default.
	/// </summary>
	public class ConverterProperty : ItemList<IConverterProperty>, IConverterProperty
	{
		readonly string name, displayName;
		readonly PROPERTYTYPE type;
		readonly PROPERTYCATEGORY category;
		readonly ConverterEnumValues enumValues;
		readonly object defaultValue;
		object value;
		string fullName;
		Converter owner;

		ConverterProperty(string name, string displayName, PROPERTYTYPE type, object defaultValue, PROPERTYCATEGORY category, ConverterEnumValues enumValues, IEnumerable<ConverterProperty> children)
		{
			this.name = name;
			this.displayName = displayName;
			this.type = type;
			this.category = category;
			this.enumValues = enumValues ?? new ConverterEnumValues(new ConverterEnumValue[0]);
			this.defaultValue = value = defaultValue;
			items.AddRange(children ?? new ConverterProperty[0]);
		}

		internal static ConverterProperty Node(string name, string displayName, params ConverterProperty[] children)
		{
			return new ConverterProperty(name, displayName, PROPERTYTYPE.PROPERTYTYPE_NODE, null, PROPERTYCATEGORY.PROPERTYCATEGORY_BASE, null, children);
		}

		internal static ConverterProperty Leaf(string name, string displayName, PROPERTYTYPE type, object defaultValue, PROPERTYCATEGORY category = PROPERTYCATEGORY.PROPERTYCATEGORY_GENERAL)
		{
			return new ConverterProperty(name, displayName, type, defaultValue, category, null, null);
		}

		/// <summary>values: the enum's members as (value, name, display name).</summary>
		internal static ConverterProperty Enum(string name, string displayName, int defaultValue, PROPERTYCATEGORY category, params (int, string, string)[] values)
		{
			var list = new ConverterEnumValues(values.Select(v => new ConverterEnumValue(v.Item1, v.Item2, v.Item3)));
			return new ConverterProperty(name, displayName, PROPERTYTYPE.PROPERTYTYPE_ENUM, defaultValue, category, list, null);
		}

		/// <summary>
		/// Joins the property (and its children) to a converter: the root node "." gives its
		/// children their plain names, others prefix their own full name.
		/// </summary>
		internal void Attach(Converter converter, string parentFullName)
		{
			owner = converter;
			fullName = parentFullName == null ? name : parentFullName + "." + name;
			foreach (ConverterProperty child in items)
				child.Attach(converter, name == "." ? null : fullName);
		}

		/// <summary>The property and all properties below it.</summary>
		internal IEnumerable<ConverterProperty> Tree()
		{
			return new[] { this }.Concat(items.Cast<ConverterProperty>().SelectMany(c => c.Tree()));
		}

		internal object Default => defaultValue;

		public object Value
		{
			get { return value; }
			set
			{
				if (type == PROPERTYTYPE.PROPERTYTYPE_NODE)
					throw new InvalidOperationException("The property " + fullName + " is a group and has no value.");
				this.value = Coerce(value);
				owner?.Changed(this);
			}
		}

		object Coerce(object v)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			switch (type)
			{
				case PROPERTYTYPE.PROPERTYTYPE_BOOL:
					return Convert.ToBoolean(v, inv);
				case PROPERTYTYPE.PROPERTYTYPE_INT:
					return Convert.ToInt32(v, inv);
				case PROPERTYTYPE.PROPERTYTYPE_DOUBLE:
					return Convert.ToDouble(v, inv);
				case PROPERTYTYPE.PROPERTYTYPE_ENUM:
					int i;
					if (v is string s && !int.TryParse(s, NumberStyles.Integer, inv, out i))
						return ((ConverterEnumValue) enumValues[s]).Value;
					i = Convert.ToInt32(v, inv);
					if (!enumValues.All.Any(e => e.Value == i))
						throw new ArgumentOutOfRangeException("Value", v, "Not a value of the enum property " + fullName + ".");
					return i;
				default:
					return Convert.ToString(v, inv) ?? "";
			}
		}

		/// <summary>Sets the value, and those of the properties below, back to the defaults.</summary>
		internal void ToDefault()
		{
			foreach (ConverterProperty p in Tree().Where(p => p.type != PROPERTYTYPE.PROPERTYTYPE_NODE))
				p.Value = p.defaultValue;
		}

		public string Name => name;
		public string FullName => fullName;
		public string DisplayName => displayName;
		public PROPERTYTYPE Type => type;
		public IConverterEnumValues EnumValues => enumValues;
		public PROPERTYCATEGORY Category => category;
		public bool Enabled => true;
		public bool Visible => true;

		/// <summary>Index is a position, a child's name or the full name of a property below this one.</summary>
		public IConverterProperty this[object Index]
		{
			get
			{
				if (Index is string s)
					return items.Cast<ConverterProperty>().FirstOrDefault(c => c.name == s)
						?? Tree().FirstOrDefault(c => c.fullName == s)
						?? throw new ArgumentException("The property " + fullName + " has no child " + s + ".");
				return items[Position(Index)];
			}
		}
	}

	/// <summary>
	/// The named values that an enum property takes.
	/// </summary>
	public class ConverterEnumValues : ItemList<IConverterEnumValue>, IConverterEnumValues
	{
		public ConverterEnumValues(IEnumerable<ConverterEnumValue> values)
		{
			items.AddRange(values);
		}

		internal IEnumerable<IConverterEnumValue> All => items;

		/// <summary>Index is a position or a value's name.</summary>
		public IConverterEnumValue this[object Index]
		{
			get
			{
				if (Index is string s)
					return items.FirstOrDefault(v => string.Equals(v.Name, s, StringComparison.OrdinalIgnoreCase))
						?? throw new ArgumentException("No enum value is named " + s + ".");
				return items[Position(Index)];
			}
		}
	}

	public class ConverterEnumValue : IConverterEnumValue
	{
		public ConverterEnumValue(int value, string name, string displayName)
		{
			Value = value;
			Name = name;
			DisplayName = displayName;
		}

		public int Value { get; }
		public string Name { get; }
		public string DisplayName { get; }
		public bool Enabled => true;
	}
}
