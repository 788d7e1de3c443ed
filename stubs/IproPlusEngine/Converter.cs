// The engine's stand-in: a converter (an output format with its property tree, settings files, clones and child converters).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;
using static Galtarix.OmniPageCSDK.IproPlus.PROPERTYCATEGORY;
using static Galtarix.OmniPageCSDK.IproPlus.PROPERTYTYPE;

namespace IproPlusEngine
{
	/// <summary>
	/// An output converter. Its top-level properties are FileOption, OutputMode and the root node
	/// "." that holds the format's group of options (e.g. "Text.LineBreaks").
	/// </summary>
	public partial class Converter : ItemList<IConverterProperty>, IConverter
	{
		/// <summary>The formats that the stand-in writes; the engine has one converter of each, named after it.</summary>
		public static readonly string[] Formats = { "Text", "CSV", "XML", "HTML", "hOCR", "ALTO" };

		readonly Engine engine;
		readonly string name, displayName, format;
		readonly Converter parent;
		/// <summary>The setting manager that a converter made by CloneAt keeps its values in.</summary>
		ISettingManager store;
		string[] childNames = new string[0], childPaths = new string[0];

		public Converter(Engine engine, string name, string format, Converter parent = null)
		{
			this.engine = engine;
			this.name = name;
			this.format = format;
			this.parent = parent;
			displayName = parent != null ? name : Describe(format);
			items.Add(ConverterProperty.Enum("FileOption", "Output files", 0, PROPERTYCATEGORY_GENERAL,
				((int) CONV_FILEOPTIONS.CONV_FILEOPTIONS_ONEFILE, CONV_FILEOPTIONS.CONV_FILEOPTIONS_ONEFILE.ToString(), "All pages in one file"),
				((int) CONV_FILEOPTIONS.CONV_FILEOPTIONS_FILEPERPAGE, CONV_FILEOPTIONS.CONV_FILEOPTIONS_FILEPERPAGE.ToString(), "One file per page")));
			items.Add(ConverterProperty.Enum("OutputMode", "Formatting", 0, PROPERTYCATEGORY_GENERAL,
				((int) CONV_FORMATLEVEL.CONV_FORMATLEVEL_LINES, CONV_FORMATLEVEL.CONV_FORMATLEVEL_LINES.ToString(), "Keep the lines"),
				((int) CONV_FORMATLEVEL.CONV_FORMATLEVEL_FLOWING, CONV_FORMATLEVEL.CONV_FORMATLEVEL_FLOWING.ToString(), "Flowing text"),
				((int) CONV_FORMATLEVEL.CONV_FORMATLEVEL_LAYOUT, CONV_FORMATLEVEL.CONV_FORMATLEVEL_LAYOUT.ToString(), "Keep the layout")));
			items.Add(ConverterProperty.Node(".", displayName, ConverterProperty.Node(format, Describe(format), Options(format))));
			foreach (ConverterProperty p in items)
				p.Attach(this, null);
		}

		static string Describe(string format)
		{
			switch (format)
			{
				case "Text": return "Plain text";
				case "CSV": return "Comma-separated values, one record per text line";
				case "XML": return "XML with pages, lines and words and their positions";
				case "HTML": return "HTML";
				case "hOCR": return "hOCR (HTML with word boxes)";
				case "ALTO": return "ALTO XML";
				default: throw new ArgumentException("The stand-in has no " + format + " converter.");
			}
		}

		static ConverterProperty[] Options(string format)
		{
			var options = new List<ConverterProperty>
			{
				ConverterProperty.Enum("Encoding", "Character encoding", 0, PROPERTYCATEGORY_CODEPAGE,
					(0, "UTF8", "UTF-8"), (1, "UTF16", "UTF-16 (little endian, with byte order mark)"),
					(2, "ASCII", "ASCII (other characters become '?')"), (3, "Latin1", "ISO 8859-1")),
				ConverterProperty.Enum("LineBreaks", "Line breaks", 0, PROPERTYCATEGORY_GENERAL,
					(0, "CRLF", "CR LF"), (1, "LF", "LF"), (2, "CR", "CR")),
			};
			switch (format)
			{
				case "Text":
					options.Add(ConverterProperty.Leaf("PageSeparator", "Text written between pages", PROPERTYTYPE_CONSTCHAR, "\\f", PROPERTYCATEGORY_ESCAPEDSTRING));
					options.Add(ConverterProperty.Leaf("PageNumbers", "A \"Page n\" line before each page", PROPERTYTYPE_BOOL, false));
					options.Add(ConverterProperty.Leaf("MaxLineLength", "Wrap lines longer than this (0: no wrapping)", PROPERTYTYPE_INT, 0));
					break;
				case "CSV":
					options.Add(ConverterProperty.Enum("Separator", "Field separator", 0, PROPERTYCATEGORY_GENERAL,
						(0, "Comma", "Comma"), (1, "Semicolon", "Semicolon"), (2, "Tab", "Tab")));
					options.Add(ConverterProperty.Leaf("Header", "A header record first", PROPERTYTYPE_BOOL, true));
					options.Add(ConverterProperty.Leaf("QuoteAll", "Quote every field", PROPERTYTYPE_BOOL, false));
					break;
				case "XML":
					options.Add(ConverterProperty.Leaf("RootElement", "Name of the root element", PROPERTYTYPE_CONSTCHAR, "document"));
					options.Add(ConverterProperty.Leaf("Indent", "Indent the elements", PROPERTYTYPE_BOOL, true));
					options.Add(ConverterProperty.Leaf("WordConfidence", "Word confidences", PROPERTYTYPE_BOOL, true));
					options.Add(ConverterProperty.Leaf("CoordinateScale", "Factor applied to the pixel coordinates", PROPERTYTYPE_DOUBLE, 1.0, PROPERTYCATEGORY_DISTANCE));
					break;
				case "HTML":
					options.Add(ConverterProperty.Leaf("Title", "Title (empty: the file name)", PROPERTYTYPE_CONSTCHAR, ""));
					options.Add(ConverterProperty.Leaf("FontSize", "Font size in points", PROPERTYTYPE_DOUBLE, 12.0, PROPERTYCATEGORY_FONTSIZE));
					options.Add(ConverterProperty.Leaf("PageBreaks", "Each page on a new printed page", PROPERTYTYPE_BOOL, true));
					break;
				default:
					options.Add(ConverterProperty.Leaf("WordConfidence", "Word confidences", PROPERTYTYPE_BOOL, true));
					break;
			}
			return options.ToArray();
		}

		IEnumerable<ConverterProperty> Leaves()
		{
			return items.Cast<ConverterProperty>().SelectMany(p => p.Tree()).Where(p => p.Type != PROPERTYTYPE_NODE);
		}

		ConverterProperty Find(string fullName)
		{
			return items.Cast<ConverterProperty>().SelectMany(p => p.Tree()).FirstOrDefault(p => p.FullName == fullName)
				?? throw new ArgumentException("The converter " + name + " has no property " + fullName + ".");
		}

		/// <summary>A clone with this converter's values, outside the engine's collection.</summary>
		internal Converter Clone(string cloneName)
		{
			var c = new Converter(engine, cloneName, format, this) { childNames = (string[]) childNames.Clone(), childPaths = (string[]) childPaths.Clone() };
			foreach (ConverterProperty p in Leaves())
				c.Find(p.FullName).Value = p.Value;
			return c;
		}

		internal void Changed(ConverterProperty p)
		{
			if (store != null)
				Put(store, p);
		}

		[System.Runtime.CompilerServices.IndexerName("Properties")]
		public object this[string FullName]
		{
			get { return Find(FullName).Value; }
			set { Find(FullName).Value = value; }
		}

		public string Name => name;
		public string DisplayName => displayName;
		public IEngine Engine => engine;
		public bool Cloned => parent != null;
		public IConverter Parent => parent;

		public string Extension
		{
			get
			{
				switch (format)
				{
					case "Text": return "txt";
					case "CSV": return "csv";
					case "HTML": return "html";
					case "hOCR": return "hocr";
					default: return "xml";
				}
			}
		}

		public CONV_FILEOPTIONS FileOption
		{
			get { return (CONV_FILEOPTIONS) (int) this["FileOption"]; }
			set { this["FileOption"] = (int) value; }
		}

		public CONV_FORMATLEVEL FormattingLevel
		{
			get { return (CONV_FORMATLEVEL) (int) this["OutputMode"]; }
			set { this["OutputMode"] = (int) value; }
		}

		/// <summary>Index is a position among the top-level properties or a property's full name.</summary>
		public IConverterProperty Item(object Index)
		{
			return Index is string s ? Find(s) : items[Position(Index)];
		}

		public void SetDefaults()
		{
			foreach (ConverterProperty p in items)
				p.ToDefault();
		}

		internal XElement ToXml()
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			return new XElement("Converter", new XAttribute("name", name), new XAttribute("format", format),
				parent != null ? new XAttribute("parent", parent.name) : null,
				Leaves().Select(p => new XElement("Property", new XAttribute("name", p.FullName),
					new XAttribute("value", p.Value is double d ? d.ToString("R", inv) : Convert.ToString(p.Value, inv)))),
				childNames.Select((n, i) => new XElement("Child", new XAttribute("name", n), new XAttribute("path", childPaths[i]))));
		}

		internal void FromXml(XElement e)
		{
			foreach (XElement p in e.Elements("Property"))
			{
				ConverterProperty property = Leaves().FirstOrDefault(x => x.FullName == (string) p.Attribute("name"));
				if (property != null)
					property.Value = (string) p.Attribute("value");
			}
			SetChildConverters(e.Elements("Child").Select(c => (string) c.Attribute("name")).ToArray(),
				e.Elements("Child").Select(c => (string) c.Attribute("path")).ToArray());
		}

		public void SaveSettings(string FileName)
		{
			new XDocument(new XElement("Converters", ToXml())).Save(FileName);
		}

		/// <summary>
		/// Reads the settings saved for this converter's name, or else the first ones saved for a
		/// converter of the same format.
		/// </summary>
		public void LoadSettings(string FileName)
		{
			List<XElement> saved = XDocument.Load(FileName).Root.Elements("Converter").ToList();
			FromXml(saved.FirstOrDefault(e => (string) e.Attribute("name") == name)
				?? saved.FirstOrDefault(e => (string) e.Attribute("format") == format)
				?? throw new InvalidDataException(FileName + " holds no settings of a " + format + " converter."));
		}

		/// <summary>
		/// A clone whose settings live in the setting manager (under "Converters.name."): it starts
		/// from the values stored there (this converter's where none are) and stores every change.
		/// </summary>
		public IConverter CloneAt(ISettingManager SettingManager)
		{
			Converter c = Clone(name);
			c.CopyFrom(SettingManager);
			c.store = SettingManager;
			c.CopyTo(SettingManager);
			return c;
		}

		public void CopyTo(ISettingManager SettingManager)
		{
			foreach (ConverterProperty p in Leaves())
				Put(SettingManager, p);
		}

		public void CopyFrom(ISettingManager SettingManager)
		{
			foreach (ConverterProperty p in Leaves())
			{
				object v;
				if (TryGet(SettingManager, Key(p), out v))
					p.Value = v;
			}
		}

		string Key(ConverterProperty p)
		{
			return "Converters." + name + "." + p.FullName;
		}

		void Put(ISettingManager sm, ConverterProperty p)
		{
			string key = Key(p);
			object old;
			if (!TryGet(sm, key, out old))
			{
				if (p.Type == PROPERTYTYPE_ENUM)
				{
					var values = ((ConverterEnumValues) p.EnumValues).All.ToList();
					sm.AddEnumSetting(key, (int) p.Default, values.Select(v => v.Value).ToArray(), values.Select(v => v.Name).ToArray(), STSAPICONSTANTS.STSAPI_NONE);
				}
				else
					sm.AddBasicSetting(key, p.Default, STSAPICONSTANTS.STSAPI_NONE);
			}
			sm.SetSettingValue(key, 0, p.Value);
		}

		static bool TryGet(ISettingManager sm, string key, out object value)
		{
			try
			{
				value = sm.GetSettingValue(key, 0);
			}
			catch (Exception)
			{
				value = null;
			}
			return value != null;
		}

		public void GetChildConverters(out string[] Names, out string[] SubPathes)
		{
			Names = (string[]) childNames.Clone();
			SubPathes = (string[]) childPaths.Clone();
		}

		/// <summary>
		/// Export also runs each child converter (named in the engine's collection) into its sub
		/// path of the output folder.
		/// </summary>
		public void SetChildConverters(string[] Names, string[] SubPathes)
		{
			Names = Names ?? new string[0];
			SubPathes = SubPathes ?? new string[Names.Length];
			if (Names.Length != SubPathes.Length)
				throw new ArgumentException("Names and SubPathes differ in length.");
			foreach (string n in Names)
			{
				Converter c = ((Converters) engine.Converters).Find(n) ?? throw new ArgumentException("The engine has no converter " + n + ".");
				if (c.Reaches(this))
					throw new ArgumentException("The converter " + n + " contains " + name + " already.");
			}
			childNames = (string[]) Names.Clone();
			childPaths = SubPathes.Select(s => s ?? "").ToArray();
		}

		bool Reaches(Converter c)
		{
			return c == this || childNames.Select(n => ((Converters) engine.Converters).Find(n)).Any(x => x != null && x.Reaches(c));
		}
	}
}
