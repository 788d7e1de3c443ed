// The engine's stand-in: the engine's converters, one per output format plus the caller's clones.
using System;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class Converters : ItemList<IConverter>, IConverters
	{
		readonly Engine engine;

		public Converters(Engine engine)
		{
			this.engine = engine;
			foreach (string format in Converter.Formats)
				items.Add(new Converter(engine, format, format));
		}

		/// <summary>The converter by name (any case), or null.</summary>
		internal Converter Find(string name)
		{
			return items.Cast<Converter>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The converter that a null converter argument means: plain text.</summary>
		internal Converter Default => Find("Text");

		/// <summary>The caller's converter, or the default one for null.</summary>
		internal Converter OrDefault(IConverter converter) => converter != null ? (Converter) converter : Default;

		/// <summary>Index is a position, a converter's name or the converter itself.</summary>
		public IConverter this[object Index]
		{
			get
			{
				if (Index is string s)
					return Find(s) ?? throw new ArgumentException("The engine has no converter " + s + ".");
				return items[Position(Index)];
			}
		}

		public IEngine Engine => engine;

		public void SetDefaults()
		{
			foreach (Converter c in items)
				c.SetDefaults();
		}

		public void SaveSettings(string FileName)
		{
			new XDocument(new XElement("Converters", items.Cast<Converter>().Select(c => c.ToXml()))).Save(FileName);
		}

		/// <summary>
		/// Restores the saved converters' settings; a saved clone that is missing is cloned again
		/// from its parent.
		/// </summary>
		public void LoadSettings(string FileName)
		{
			foreach (XElement e in XDocument.Load(FileName).Root.Elements("Converter"))
			{
				string name = (string) e.Attribute("name"), parent = (string) e.Attribute("parent");
				Converter c = Find(name);
				if (c == null && parent != null && Find(parent) != null)
					c = (Converter) CloneConverter(Find(parent), name);
				c?.FromXml(e);
			}
		}

		/// <summary>Only clones can be removed; Item is a position, a name or the converter.</summary>
		public void RemoveClonedConverter(object Item)
		{
			var c = (Converter) this[Item];
			if (!c.Cloned)
				throw new InvalidOperationException("The converter " + c.Name + " is not a clone and cannot be removed.");
			items.Remove(c);
			Fire<IConvertersEvents>(s => s.FireConverterRemoved(c.Name));
		}

		public IConverter CloneConverter(IConverter Source, string Name)
		{
			if (Source == null)
				throw new ArgumentNullException("Source");
			if (string.IsNullOrEmpty(Name) || Find(Name) != null)
				throw new ArgumentException("A clone needs a name that no converter has yet.", "Name");
			Converter c = ((Converter) Source).Clone(Name);
			items.Add(c);
			Fire<IConvertersEvents>(s => s.FireConverterAdded(Name));
			return c;
		}
	}
}
