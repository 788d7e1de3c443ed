// The engine's stand-in: the settings tree (setting manager and typed setting nodes), saved as plain XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A tree of settings addressed by dotted names; the root is the node named "". The engine's
	/// manager holds the defaults of new documents; each document has its own manager.
	/// </summary>
	public class SettingManager : ISettingManager
	{
		readonly Engine engine;
		internal Document document;
		internal readonly SettingNode root;

		public SettingManager(Engine engine)
		{
			this.engine = engine;
			root = new SettingNode(null, "");
			const STSAPICONSTANTS multiple = STSAPICONSTANTS.STSAPI_ESF_ENUM_MULTIPLE;
			var langs = LanguageInfo.All;
			AddEnumSetting("Kernel.Languages", LanguageInfo.Bit(LANGUAGES.LANG_ENG), langs.Select(l => LanguageInfo.Bit(l.ID)).ToArray(), langs.Select(l => l.ID.ToString()).ToArray(), multiple);
			AddEnumSetting("Kernel.SpellLanguage", (int) LANGUAGES.LANG_ENG, langs.Select(l => (int) l.ID).ToArray(), langs.Select(l => l.ID.ToString()).ToArray(), 0);
			var ui = langs.Where(l => l.UI).ToArray();
			AddEnumSetting("Kernel.UILanguage", (int) LANGUAGES.LANG_ENG, ui.Select(l => (int) l.ID).ToArray(), ui.Select(l => l.ID.ToString()).ToArray(), 0);
			var bars = BarcodeTypes.Names.Keys.ToArray();
			AddEnumSetting("Kernel.Barcodes", bars.Aggregate(0, (a, b) => a | 1 << (int) b), bars.Select(b => 1 << (int) b).ToArray(), bars.Select(b => b.ToString()).ToArray(), multiple);
			var dicts = VerticalDictionaries.Catalogue;
			AddEnumSetting("Kernel.VerticalDictionaries", 0, dicts.Select((d, i) => 1 << i).ToArray(), dicts.Select(d => d.Name).ToArray(), multiple);
			AddArraySetting("Kernel.Image.DropoutWeights", new[] { 299, 587, 114 }, 0);
			root.Ensure("Kernel.OCR.TrainingData").Define(STSTYPES.STSTYPE_PATH, STSTYPES.STSTYPE_NONE, 0, null, null, new object[] { "" });
			AddBasicSetting("Kernel.OCR.TrainingDataEmbedded", false, 0);
			root.Ensure("Kernel.Dictionary.UserDictionary").Define(STSTYPES.STSTYPE_PATH, STSTYPES.STSTYPE_NONE, 0, null, null, new object[] { "" });
			AddBasicSetting("Kernel.Dictionary.UserDictionaryEmbedded", false, 0);
			AddBasicSetting("Kernel.Dictionary.UserDictionarySection", "", 0);
			// The manager's own settings are hidden: listed only while Global.StsMan.ListHidden is set.
			root.Ensure("Global.StsMan.ListHidden").Define(STSTYPES.STSTYPE_BOOL, STSTYPES.STSTYPE_NONE, 0, null, null, new object[] { false });
			root.Find("Global").hidden = true;
		}

		public System.Collections.IEnumerator GetEnumerator() => root.GetEnumerator();
		public int Count => root.Count;
		public ISettingNode this[object Index] => Index is string ? root.Find((string) Index) : root[Convert.ToInt32(Index)];
		public void SetSettingValue(string FullName, int Index, object SettingValue) => root.Find(FullName).SetValue(Index, SettingValue);
		public object GetSettingValue(string FullName, int Index) => root.Find(FullName).GetValue(Index);
		public IEngine Engine => engine;
		public IDocument Document => document;
		public void Save(string FileName, bool Full, bool Append) => root.Save(FileName, Full, Append);
		public void SetDefaults() => root.SetToDefault(true);

		/// <summary>
		/// Sets the values of the settings in the file, adding the settings that this manager lacks.
		/// </summary>
		public void Load(string FileName)
		{
			foreach (XElement e in XDocument.Load(FileName, LoadOptions.PreserveWhitespace).Root.Elements("Setting"))
			{
				SettingNode n = root.Ensure((string) e.Attribute("Name"));
				if (!n.HasSetting)
				{
					var type = (STSTYPES) Enum.Parse(typeof(STSTYPES), (string) e.Attribute("Type"));
					var element = (STSTYPES) Enum.Parse(typeof(STSTYPES), (string) e.Attribute("ElementType") ?? "STSTYPE_NONE");
					var item = type == STSTYPES.STSTYPE_ARRAY ? element : type;
					n.Define(type, element, (int) e.Attribute("Flags"),
						e.Elements("Enum").Select(x => (int) x.Attribute("Value")).ToArray(),
						e.Elements("Enum").Select(x => (string) x.Attribute("Name")).ToArray(),
						e.Elements("Default").Select(x => SettingNode.Parse(x.Value, item)).ToArray());
				}
				var values = e.Elements("Value").Select(x => SettingNode.Parse(x.Value, n.ItemType)).ToArray();
				if (n.Type == STSTYPES.STSTYPE_ARRAY)
					n.SetValue(-1, values);
				else if (values.Length > 0)
					n.SetValue(0, values[0]);
			}
		}

		public ISettingNode AddBasicSetting(string FullName, object DefaultValue, STSAPICONSTANTS Flags) => root.AddBasicSetting(FullName, DefaultValue, (int) Flags);
		public ISettingNode AddArraySetting(string FullName, object DefaultValues, STSAPICONSTANTS Flags) => root.AddArraySetting(FullName, DefaultValues, (int) Flags);
		public ISettingNode AddEnumSetting(string FullName, int DefaultValue, object EnumValues, object EnumNames, STSAPICONSTANTS Flags) => root.AddEnumSetting(FullName, DefaultValue, EnumValues, EnumNames, (int) Flags);
		public void DeleteSetting(string FullName, bool Recursive) => root.DeleteSetting(FullName, Recursive);
		public object DefaultSettingValue(string FullName, int Index) => root.Find(FullName).DefaultValue(Index);

		public ISettingManager Clone()
		{
			var copy = new SettingManager(engine) { document = document };
			copy.root.Clear();
			CopySetting("", copy, true);
			return copy;
		}

		/// <summary>
		/// Copies a setting (its definition and values) into another manager, adding it there when
		/// missing; with Recursive also its whole branch.
		/// </summary>
		public void CopySetting(string FullName, ISettingManager CopyTo, bool Recursive)
		{
			var target = CopyTo as SettingManager ?? throw new ArgumentException("The target is not a setting manager of this engine.", nameof(CopyTo));
			SettingNode from = root.Find(FullName);
			from.CopyTo(target.root.Ensure(from.FullName), Recursive);
		}

		/// <summary>
		/// A settings file whose values this manager takes on; null or empty names none.
		/// </summary>
		public string Profile
		{
			set
			{
				if (!string.IsNullOrEmpty(value))
					Load(value);
			}
		}
	}

	/// <summary>
	/// A node of the settings tree: a branch (STSTYPE_NONE) or a typed value, an array of values or
	/// an enum, with its defaults, flags and children.
	/// </summary>
	public class SettingNode : ItemList<SettingNode>, ISettingNode
	{
		readonly SettingNode parent;
		readonly string name;
		STSTYPES type = STSTYPES.STSTYPE_NONE, elementType = STSTYPES.STSTYPE_NONE;
		int flags;
		int[] enumValues = new int[0];
		string[] enumNames = new string[0];
		List<object> values = new List<object>(), defaults = new List<object>();
		internal bool hidden;

		public SettingNode(SettingNode parent, string name)
		{
			this.parent = parent;
			this.name = name;
		}

		public string Name => name;
		public string FullName => parent == null ? "" : parent.parent == null ? name : parent.FullName + "." + name;
		public bool HasSetting => type != STSTYPES.STSTYPE_NONE;
		public STSTYPES Type => type;
		public int ArraySize => type == STSTYPES.STSTYPE_ARRAY ? values.Count : 0;
		public bool IsFlagSet(STSAPICONSTANTS Flag) => (flags & (int) Flag) != 0;
		public ISettingNode this[object Index] => Index is string ? Find((string) Index) : Listed[Convert.ToInt32(Index)];
		public new int Count => Listed.Length;
		public new System.Collections.IEnumerator GetEnumerator() => Listed.GetEnumerator();

		/// <summary>The children that are listed: a hidden one only while Global.StsMan.ListHidden is set.</summary>
		SettingNode[] Listed => items.Where(c => !c.hidden || (bool) Top.Find("Global.StsMan.ListHidden").GetValue(0)).ToArray();

		SettingNode Top => parent == null ? this : parent.Top;

		/// <summary>The type of each value: the element type of an array, else the node's type.</summary>
		internal STSTYPES ItemType => type == STSTYPES.STSTYPE_ARRAY ? elementType : type;

		bool IsEnum => type == STSTYPES.STSTYPE_ENUM || type == STSTYPES.STSTYPE_ENUM_REC || type == STSTYPES.STSTYPE_ENUM_DBL;

		/// <summary>The node at a dotted name below this one ("" is this node); an unknown name throws.</summary>
		internal SettingNode Find(string path)
		{
			SettingNode n = this;
			foreach (string part in Parts(path))
				n = n.items.FirstOrDefault(c => c.name == part) ?? throw new ArgumentException("There is no setting named \"" + path + "\" under \"" + FullName + "\".", "FullName");
			return n;
		}

		/// <summary>The node at a dotted name below this one, adding empty branches as needed.</summary>
		internal SettingNode Ensure(string path)
		{
			SettingNode n = this;
			foreach (string part in Parts(path))
			{
				SettingNode c = n.items.FirstOrDefault(x => x.name == part);
				if (c == null)
					n.items.Add(c = new SettingNode(n, part));
				n = c;
			}
			return n;
		}

		static string[] Parts(string path)
		{
			if (string.IsNullOrEmpty(path))
				return new string[0];
			string[] parts = path.Split('.');
			if (parts.Any(p => p.Length == 0))
				throw new ArgumentException("\"" + path + "\" is not a dotted setting name.", "FullName");
			return parts;
		}

		/// <summary>Makes this node a setting of the given type, its values set to the defaults.</summary>
		internal SettingNode Define(STSTYPES type, STSTYPES elementType, int flags, int[] enumValues, string[] enumNames, object[] defaults)
		{
			this.type = type;
			this.elementType = type == STSTYPES.STSTYPE_ARRAY ? elementType : STSTYPES.STSTYPE_NONE;
			this.flags = flags;
			this.enumValues = enumValues ?? new int[0];
			this.enumNames = enumNames ?? new string[0];
			if (this.enumValues.Length != this.enumNames.Length)
				throw new ArgumentException("An enum setting needs as many names as values.");
			this.defaults = defaults.Select(v => Coerce(v)).ToList();
			values = this.defaults.ToList();
			return this;
		}

		public object DefaultValue(int Index) => Pick(defaults, Index);
		public object GetValue(int Index) => Pick(values, Index);

		object Pick(List<object> list, int index)
		{
			if (!HasSetting)
				throw new InvalidOperationException("The setting node \"" + FullName + "\" has no value.");
			if (type != STSTYPES.STSTYPE_ARRAY)
				return list[0];
			if (index < 0)
			{
				Array a = Array.CreateInstance(ClrType(elementType), list.Count);
				for (int i = 0; i < list.Count; i++)
					a.SetValue(list[i], i);
				return a;
			}
			if (index >= list.Count)
				throw new ArgumentOutOfRangeException("Index", index, "The array setting \"" + FullName + "\" has " + list.Count + " values.");
			return list[index];
		}

		/// <summary>
		/// Sets the value (an array setting's value at Index, or all its values when Index is -1);
		/// the value is converted to the node's type and an enum value must be one of its values.
		/// </summary>
		public void SetValue(int Index, object Value)
		{
			Pick(values, Index);
			if (type != STSTYPES.STSTYPE_ARRAY)
				values[0] = Coerce(Value);
			else if (Index < 0)
				values = ((Value as System.Collections.IEnumerable) ?? new[] { Value }).Cast<object>().Select(v => Coerce(v)).ToList();
			else
				values[Index] = Coerce(Value);
		}

		public string SymbolicValue
		{
			get
			{
				if (IsEnum)
				{
					int v = Convert.ToInt32(values[0]);
					int at = Array.IndexOf(enumValues, v);
					if (at >= 0 || !IsFlagSet(STSAPICONSTANTS.STSAPI_ESF_ENUM_MULTIPLE))
						return at >= 0 ? enumNames[at] : v.ToString(CultureInfo.InvariantCulture);
					return string.Join("|", enumValues.Select((e, i) => e != 0 && (v & e) == e ? enumNames[i] : null).Where(s => s != null));
				}
				return type == STSTYPES.STSTYPE_ARRAY ? string.Join(",", values.Select(v => Format(v))) : "";
			}
		}

		public void SetToDefault(bool Recursive)
		{
			values = defaults.ToList();
			if (Recursive)
				foreach (SettingNode c in items)
					c.SetToDefault(true);
		}

		public void SetToDefaultAt(int Index)
		{
			if (type != STSTYPES.STSTYPE_ARRAY)
				values = defaults.ToList();
			else if (Index < 0)
				values = defaults.ToList();
			else
			{
				Pick(values, Index);
				values[Index] = Pick(defaults, Index);
			}
		}

		/// <summary>The setting at Name (added with its branch if missing), or the existing one.</summary>
		SettingNode Add(string Name, Func<SettingNode, SettingNode> define)
		{
			SettingNode n = Ensure(Name);
			if (n == this)
				throw new ArgumentException("A setting needs a name.", "Name");
			return n.HasSetting ? n : define(n);
		}

		public ISettingNode AddBasicSetting(string Name, object DefaultValue, int Flags)
		{
			return Add(Name, n => n.Define(TypeOf(DefaultValue), STSTYPES.STSTYPE_NONE, Flags, null, null, new[] { DefaultValue }));
		}

		public ISettingNode AddArraySetting(string Name, object DefaultValues, int Flags)
		{
			object[] d = ((DefaultValues as System.Collections.IEnumerable) ?? new[] { DefaultValues }).Cast<object>().ToArray();
			return Add(Name, n => n.Define(STSTYPES.STSTYPE_ARRAY, d.Length == 0 ? STSTYPES.STSTYPE_INT : TypeOf(d[0]), Flags, null, null, d));
		}

		/// <summary>
		/// EnumValues and EnumNames are arrays or comma-separated strings; without values the
		/// names get 0, 1, 2, ….
		/// </summary>
		public ISettingNode AddEnumSetting(string Name, int DefaultValue, object EnumValues, object EnumNames, int Flags)
		{
			string[] names = List(EnumNames).Select(x => Convert.ToString(x, CultureInfo.InvariantCulture).Trim()).ToArray();
			int[] vals = Arg.Given(EnumValues) ? List(EnumValues).Select(x => Convert.ToInt32(x is string ? ((string) x).Trim() : x, CultureInfo.InvariantCulture)).ToArray() : Enumerable.Range(0, names.Length).ToArray();
			return Add(Name, n => n.Define(STSTYPES.STSTYPE_ENUM, STSTYPES.STSTYPE_NONE, Flags, vals, names, new object[] { DefaultValue }));
		}

		static IEnumerable<object> List(object o)
		{
			if (!Arg.Given(o))
				return new object[0];
			if (o is string)
				return ((string) o).Split(',');
			return ((o as System.Collections.IEnumerable) ?? new[] { o }).Cast<object>();
		}

		public void DeleteSetting(string Name, bool Recursive)
		{
			SettingNode n = Find(Name);
			if (n.parent == null || n == this)
				throw new ArgumentException("The root of the settings cannot be deleted.", "Name");
			if (n.items.Count > 0 && !Recursive)
				throw new InvalidOperationException("The setting \"" + n.FullName + "\" has children; delete it recursively.");
			n.parent.items.Remove(n);
		}

		public void GetEnumInfo(out object EnumValues, out object EnumNames)
		{
			EnumValues = enumValues.ToArray();
			EnumNames = enumNames.ToArray();
		}

		/// <summary>Copies this node's definition and values onto another node; with recursive, its branch too.</summary>
		internal void CopyTo(SettingNode to, bool recursive)
		{
			to.type = type;
			to.elementType = elementType;
			to.flags = flags;
			to.hidden = hidden;
			to.enumValues = enumValues.ToArray();
			to.enumNames = enumNames.ToArray();
			to.defaults = defaults.ToList();
			to.values = values.ToList();
			if (recursive)
				foreach (SettingNode c in items)
					c.CopyTo(to.Ensure(c.name), true);
		}

		/// <summary>
		/// Writes the settings of this branch (only those that differ from their defaults unless
		/// Full) as XML; Append adds them to the file's settings, replacing those of the same name.
		/// </summary>
		public void Save(string FileName, bool Full, bool Append)
		{
			XDocument doc = Append && File.Exists(FileName) ? XDocument.Load(FileName, LoadOptions.PreserveWhitespace) : new XDocument(new XElement("Settings"));
			foreach (SettingNode n in Branch().Where(n => n.HasSetting && (Full || !n.values.SequenceEqual(n.defaults))))
			{
				doc.Root.Elements("Setting").Where(e => (string) e.Attribute("Name") == n.FullName).Remove();
				doc.Root.Add(new XElement("Setting",
					new XAttribute("Name", n.FullName), new XAttribute("Type", n.type), new XAttribute("Flags", n.flags),
					n.type == STSTYPES.STSTYPE_ARRAY ? new XAttribute("ElementType", n.elementType) : null,
					n.enumValues.Select((v, i) => new XElement("Enum", new XAttribute("Value", v), new XAttribute("Name", n.enumNames[i]))),
					n.defaults.Select(v => new XElement("Default", Format(v))),
					n.values.Select(v => new XElement("Value", Format(v)))));
			}
			doc.Save(FileName);
		}

		internal void Clear() => items.Clear();

		IEnumerable<SettingNode> Branch() => new[] { this }.Concat(items.SelectMany(c => c.Branch()));

		static STSTYPES TypeOf(object v)
		{
			switch (v)
			{
				case bool _: return STSTYPES.STSTYPE_BOOL;
				case Enum _: case int _: case short _: case long _: case byte _: case uint _: case ushort _: case sbyte _: return STSTYPES.STSTYPE_INT;
				case double _: case float _: case decimal _: return STSTYPES.STSTYPE_FLOAT;
				case string _: return STSTYPES.STSTYPE_STRING;
				case IPRORECT _: return STSTYPES.STSTYPE_RECT;
				case IPROPOINT _: return STSTYPES.STSTYPE_POINT;
				default: throw new ArgumentException("A setting cannot hold a value of type " + (v == null ? "null" : v.GetType().Name) + ".");
			}
		}

		static Type ClrType(STSTYPES t)
		{
			switch (t)
			{
				case STSTYPES.STSTYPE_INT: case STSTYPES.STSTYPE_ENUM: case STSTYPES.STSTYPE_ENUM_REC: return typeof(int);
				case STSTYPES.STSTYPE_FLOAT: case STSTYPES.STSTYPE_ENUM_DBL: return typeof(double);
				case STSTYPES.STSTYPE_BOOL: return typeof(bool);
				case STSTYPES.STSTYPE_RECT: return typeof(IPRORECT);
				case STSTYPES.STSTYPE_POINT: return typeof(IPROPOINT);
				default: return typeof(string);
			}
		}

		/// <summary>A value converted to this node's value type; an enum value is checked against its values (or names).</summary>
		object Coerce(object v)
		{
			STSTYPES t = ItemType;
			if (v is string && t != STSTYPES.STSTYPE_STRING && ClrType(t) != typeof(string))
			{
				int at = Array.IndexOf(enumNames, (string) v);
				v = at >= 0 ? enumValues[at] : Parse((string) v, t);
			}
			object r = v != null && v.GetType() == ClrType(t) ? v : Convert.ChangeType(v ?? "", ClrType(t), CultureInfo.InvariantCulture);
			if (t == STSTYPES.STSTYPE_ENUM || t == STSTYPES.STSTYPE_ENUM_REC)
			{
				int x = (int) r;
				bool ok = IsFlagSet(STSAPICONSTANTS.STSAPI_ESF_ENUM_MULTIPLE) ? (x & ~enumValues.Aggregate(0, (a, b) => a | b)) == 0 : enumValues.Contains(x);
				if (!ok)
					throw new ArgumentOutOfRangeException("Value", x, "The value is not one of the enum setting's values.");
			}
			return r;
		}

		internal static string Format(object v)
		{
			switch (v)
			{
				case IPRORECT r: return r.left + "," + r.top + "," + r.right + "," + r.bottom;
				case IPROPOINT p: return p.x + "," + p.y;
				case double d: return d.ToString("R", CultureInfo.InvariantCulture);
				default: return Convert.ToString(v, CultureInfo.InvariantCulture);
			}
		}

		internal static object Parse(string s, STSTYPES t)
		{
			Type c = ClrType(t);
			if (c == typeof(IPRORECT) || c == typeof(IPROPOINT))
			{
				int[] n = s.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
				if (c == typeof(IPROPOINT))
					return new IPROPOINT { x = n[0], y = n[1] };
				return new IPRORECT { left = n[0], top = n[1], right = n[2], bottom = n[3] };
			}
			return Convert.ChangeType(s, c, CultureInfo.InvariantCulture);
		}
	}
}
