// The engine's stand-in: named custom data of a document or page, per CD_TYPE, with import and export to files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// Named data blobs of each CD_TYPE, in the order they were first stored; an item imported from
	/// a file remembers the file's full path.
	/// </summary>
	public class CustomData
	{
		class Item
		{
			public string Name, Path = "";
			public object Data;
		}

		readonly Dictionary<CD_TYPE, List<Item>> kinds = new Dictionary<CD_TYPE, List<Item>>();

		List<Item> Of(CD_TYPE type) => kinds.TryGetValue(type, out var list) ? list : kinds[type] = new List<Item>();

		Item Find(CD_TYPE type, string name) =>
			Of(type).FirstOrDefault(i => i.Name == name) ?? throw new ArgumentException("There is no custom data " + type + " named \"" + name + "\".", "Name");

		Item At(CD_TYPE type, int index)
		{
			List<Item> list = Of(type);
			if (index < 0 || index >= list.Count)
				throw new ArgumentOutOfRangeException("Index", index, "There are " + list.Count + " custom data of type " + type + ".");
			return list[index];
		}

		/// <summary>A copy of an array value, so that the stored data does not change with the caller's.</summary>
		static object Copy(object data) => data is Array a ? a.Clone() : data;

		public int Count(CD_TYPE type) => Of(type).Count;
		public string Name(CD_TYPE type, int index) => At(type, index).Name;

		public void NameEx(CD_TYPE type, int index, out string name, out string fullPath)
		{
			Item i = At(type, index);
			name = i.Name;
			fullPath = i.Path;
		}

		public object Get(CD_TYPE type, string name) => Copy(Find(type, name).Data);
		public void Remove(CD_TYPE type, string name) => Of(type).Remove(Find(type, name));

		public void Set(CD_TYPE type, string name, object data, string path = "")
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException("Custom data needs a name.", "Name");
			if (!Arg.Given(data))
				throw new ArgumentNullException("Data");
			Item i = Of(type).FirstOrDefault(x => x.Name == name);
			if (i == null)
				Of(type).Add(i = new Item { Name = name });
			i.Data = Copy(data);
			i.Path = path;
		}

		/// <summary>Stores the bytes of a file as a byte array.</summary>
		public void Import(CD_TYPE type, string name, string fileName) => Set(type, name, File.ReadAllBytes(fileName), System.IO.Path.GetFullPath(fileName));

		/// <summary>The data as XML, for a saved document: bytes in base64, other values with their type (see Typed).</summary>
		public XElement ToXml() => new XElement("customdata", kinds.SelectMany(k => k.Value.Select(i =>
			new XElement("item", new XAttribute("type", k.Key), new XAttribute("name", i.Name), new XAttribute("path", i.Path),
				i.Data is byte[] bytes ? new XAttribute("base64", Convert.ToBase64String(bytes)) : Typed(i.Data)))));

		/// <summary>A value's type and text, or an array's type and items (as "value" elements), for Untyped.</summary>
		static object[] Typed(object v) =>
			new object[] { new XAttribute("class", v.GetType()), v is Array a ? (object) a.Cast<object>().Select(x => new XElement("value", Typed(x))) : new XAttribute("text", v) };

		/// <summary>The value that Typed wrote into an element.</summary>
		static object Untyped(XElement e)
		{
			Type t = Type.GetType((string) e.Attribute("class"));
			if (!t.IsArray)
				return Convert.ChangeType((string) e.Attribute("text"), t, CultureInfo.InvariantCulture);
			XElement[] items = e.Elements("value").ToArray();
			Array a = Array.CreateInstance(t.GetElementType(), items.Length);
			for (int k = 0; k < items.Length; k++)
				a.SetValue(Untyped(items[k]), k);
			return a;
		}

		/// <summary>Replaces the data by that of ToXml's output.</summary>
		public void Load(XElement xml)
		{
			kinds.Clear();
			foreach (XElement i in xml?.Elements("item") ?? Enumerable.Empty<XElement>())
				Set((CD_TYPE) Enum.Parse(typeof(CD_TYPE), (string) i.Attribute("type")), (string) i.Attribute("name"),
					i.Attribute("base64") != null ? Convert.FromBase64String((string) i.Attribute("base64")) : Untyped(i), (string) i.Attribute("path"));
		}

		/// <summary>Writes the data to a file: a byte array as it is, a string as UTF-8, other values as their invariant text.</summary>
		public void Export(CD_TYPE type, string name, string fileName)
		{
			object data = Find(type, name).Data;
			File.WriteAllBytes(fileName, data as byte[] ?? Encoding.UTF8.GetBytes(data as string ?? Convert.ToString(data, CultureInfo.InvariantCulture)));
		}
	}
}
