// The engine's stand-in: the user dictionary (sections of words with attributes), kept in an XML file or embedded in a document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// The open user dictionary. It lives in a file, or (Embedded) as custom data CD_USERDICT of a
	/// document; any edit makes it dirty until it is saved, opened, created or closed.
	/// </summary>
	public class UDManager : IUDManager
	{
		readonly Engine engine;
		readonly UDSections sections;
		internal bool dirty;
		string name = "";
		Document home;

		public UDManager(Engine engine)
		{
			this.engine = engine;
			sections = new UDSections(this);
		}

		public IUDSections UDSections => sections;
		public bool IsDirty => dirty;
		public string Name => name;
		public bool Embedded => home != null;
		public IEngine Engine => engine;

		public void Save()
		{
			if (name.Length == 0)
				throw new InvalidOperationException("The user dictionary has no name yet; save it with SaveAs.");
			Write(name, home);
		}

		public void SaveAs(string UDName, IDocument Document)
		{
			Write(UDName, Document as Document);
			name = UDName;
			home = Document as Document;
		}

		void Write(string to, Document document)
		{
			var xml = new XElement("UserDictionary", sections.All.Select(s => new XElement("Section", new XAttribute("Name", s.Name),
				s.items.All.Select(i => new XElement("Item", new XAttribute("Attribute", i.Attribute), i.Value)))));
			byte[] bytes = Encoding.UTF8.GetBytes(xml.ToString());
			if (document != null)
				document.CDSetData(CD_TYPE.CD_USERDICT, to, bytes);
			else
				File.WriteAllBytes(to, bytes);
			dirty = false;
		}

		public void Close()
		{
			sections.All.Clear();
			name = "";
			home = null;
			dirty = false;
		}

		public void Create() => Close();

		public void Open(string UDName, IDocument Document)
		{
			var document = Document as Document;
			byte[] bytes = document != null ? (byte[]) document.CDGetData(CD_TYPE.CD_USERDICT, UDName) : File.ReadAllBytes(UDName);
			XElement xml = XElement.Parse(Encoding.UTF8.GetString(bytes), LoadOptions.PreserveWhitespace);
			Close();
			foreach (XElement s in xml.Elements("Section"))
			{
				UDSection section = sections.Get((string) s.Attribute("Name"), true);
				foreach (XElement i in s.Elements("Item"))
					section.items.Put(i.Value, (ITEMATTRIBUTE) Enum.Parse(typeof(ITEMATTRIBUTE), (string) i.Attribute("Attribute")));
			}
			name = UDName;
			home = document;
			dirty = false;
		}

		/// <summary>The words of the user dictionary that the document recognizes with (see Document.SetUserDictionary); none when it has none.</summary>
		internal static List<string> Words(Document document)
		{
			document.GetUserDictionary(out string name, out bool embedded, out _);
			var dictionary = new UDManager((Engine) document.Engine);
			if (name.Length > 0)
				dictionary.Open(name, embedded ? document : null);
			return dictionary.sections.All.SelectMany(s => s.items.All.Select(i => i.Value)).ToList();
		}

		/// <summary>
		/// Writes a plain word list: one word a line; UDS_SECTIONS puts a [section] line before each
		/// section's words and a tab and the attribute after a word that has one.
		/// </summary>
		public void Export(string UDName, UDSAVESTYLE Style)
		{
			var lines = new List<string>();
			foreach (UDSection s in sections.All)
			{
				if (Style == UDSAVESTYLE.UDS_SECTIONS)
					lines.Add("[" + s.Name + "]");
				foreach (UDItem i in s.items.All)
					lines.Add(Style == UDSAVESTYLE.UDS_SECTIONS && i.Attribute != ITEMATTRIBUTE.ITA_NONE ? i.Value + "\t" + i.Attribute : i.Value);
			}
			File.WriteAllLines(UDName, lines, Encoding.UTF8);
		}

		/// <summary>
		/// Adds the words of a list written by Export. With KeepSections a [name] line starts that
		/// section; other words go to Section (else the first section, else one named after the file).
		/// </summary>
		public void Import(string UDName, bool KeepSections, string Section)
		{
			string[] lines = File.ReadAllLines(UDName, Encoding.UTF8);
			UDSection target = null;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0)
					continue;
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					if (KeepSections)
						target = sections.Get(line.Substring(1, line.Length - 2), true);
					continue;
				}
				if (target == null)
					target = !string.IsNullOrEmpty(Section) ? sections.Get(Section, true)
						: sections.All.FirstOrDefault() ?? sections.Get(Path.GetFileNameWithoutExtension(UDName), true);
				string[] parts = line.Split('\t');
				ITEMATTRIBUTE attribute = ITEMATTRIBUTE.ITA_NONE;
				if (parts.Length > 1)
					Enum.TryParse(parts[1].Trim(), out attribute);
				target.items.Put(parts[0].Trim(), attribute);
			}
			dirty = true;
		}
	}

	/// <summary>
	/// The dictionary's sections (one-based; also found by name).
	/// </summary>
	public class UDSections : ItemList<UDSection>, IUDSections
	{
		readonly UDManager manager;

		public UDSections(UDManager manager) : base(1)
		{
			this.manager = manager;
		}

		internal List<UDSection> All => items;

		public IUDSection this[object Item] => Item is string ? Get((string) Item, false) : items[Position(Item)];
		public IEngine Engine => manager.Engine;

		/// <summary>The section of that name; added when missing and add is true, else an unknown name throws.</summary>
		internal UDSection Get(string name, bool add)
		{
			UDSection s = items.FirstOrDefault(x => x.Name == name);
			if (s == null && !add)
				throw new ArgumentException("The user dictionary has no section named \"" + name + "\".", "Item");
			if (s == null)
			{
				items.Add(s = new UDSection(manager, name));
				manager.dirty = true;
			}
			return s;
		}

		public IUDSection Add(string NewSection)
		{
			if (string.IsNullOrEmpty(NewSection))
				throw new ArgumentException("A section needs a name.", nameof(NewSection));
			if (items.Any(x => x.Name == NewSection))
				throw new ArgumentException("The user dictionary already has a section named \"" + NewSection + "\".", nameof(NewSection));
			return Get(NewSection, true);
		}

		public void Remove(object Item)
		{
			items.Remove((UDSection) this[Item]);
			manager.dirty = true;
		}

		public void RemoveAll()
		{
			items.Clear();
			manager.dirty = true;
		}
	}

	public class UDSection : IUDSection
	{
		readonly UDManager manager;
		internal readonly UDItems items;

		public UDSection(UDManager manager, string name)
		{
			this.manager = manager;
			Name = name;
			items = new UDItems(manager);
		}

		public string Name { get; }
		public IUDItems UDItems => items;
		public IEngine Engine => manager.Engine;
	}

	/// <summary>
	/// A section's words, kept sorted (ordinal) and one-based; index 0 gives an empty item.
	/// NewIndex is the index of the word added last.
	/// </summary>
	public class UDItems : ItemList<UDItem>, IUDItems
	{
		readonly UDManager manager;
		UDItem added;

		public UDItems(UDManager manager) : base(1)
		{
			this.manager = manager;
		}

		internal List<UDItem> All => items;

		public new IUDItem this[int Index] => Index == 0 ? new UDItem("", ITEMATTRIBUTE.ITA_NONE) : items[Position(Index)];
		public IEngine Engine => manager.Engine;
		public int NewIndex => added == null ? 0 : items.IndexOf(added) + 1;

		/// <summary>Adds a word in sort order; a word already there takes the new attribute.</summary>
		public IUDItem Add(string Item, ITEMATTRIBUTE Flag)
		{
			if (string.IsNullOrEmpty(Item))
				throw new ArgumentException("A user dictionary item needs a word.", nameof(Item));
			return Put(Item, Flag);
		}

		internal UDItem Put(string word, ITEMATTRIBUTE attribute)
		{
			UDItem i = items.FirstOrDefault(x => x.Value == word);
			if (i == null)
			{
				int at = items.FindIndex(x => string.CompareOrdinal(x.Value, word) > 0);
				items.Insert(at < 0 ? items.Count : at, i = new UDItem(word, attribute));
			}
			i.Attribute = attribute;
			added = i;
			manager.dirty = true;
			return i;
		}

		/// <summary>Removes the item (a word, an index or the item), only if it has Attribute when that is not ITA_NONE.</summary>
		public void Remove(object Item, ITEMATTRIBUTE Attribute)
		{
			UDItem i = Item is string ? items.FirstOrDefault(x => x.Value == (string) Item) ?? throw new ArgumentException("The section has no item \"" + Item + "\".", nameof(Item))
				: items[Position(Item)];
			if (Attribute != ITEMATTRIBUTE.ITA_NONE && i.Attribute != Attribute)
				return;
			items.Remove(i);
			manager.dirty = true;
		}

		public void RemoveAll()
		{
			items.Clear();
			manager.dirty = true;
		}
	}

	public class UDItem : IUDItem
	{
		public UDItem(string value, ITEMATTRIBUTE attribute)
		{
			Value = value;
			Attribute = attribute;
		}

		public string Value { get; }
		public ITEMATTRIBUTE Attribute { get; internal set; }
	}
}
