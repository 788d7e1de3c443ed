// The engine's stand-in: a form template library, kept as a plain XML file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class FormTemplateLibrary : ItemList<IFormTemplate>, IFormTemplateLibrary
	{
		readonly Engine engine;
		readonly IntPtr uniqueID;
		internal FormTemplateLibraries owner;
		string name;
		bool editable, dirty;

		internal FormTemplateLibrary(Engine engine, FormTemplateLibraries owner, string name, bool editable)
		{
			this.engine = engine;
			this.owner = owner;
			this.name = name ?? "";
			this.editable = editable;
			uniqueID = new IntPtr(engine.NewUniqueID());
		}

		public IEngine Engine => engine;
		public IntPtr UniqueID => uniqueID;
		public bool Editable => editable;
		public bool Dirty => dirty;

		public string Name
		{
			get => name;
			set
			{
				Edit();
				if (name == (value ?? ""))
					return;
				name = value ?? "";
				owner?.NameChanged(this);
			}
		}

		void Edit()
		{
			if (!editable)
				throw new InvalidOperationException("The form template library is read-only.");
			dirty = true;
		}

		/// <summary>
		/// Marks the library changed and tells the sinks when fire is given.
		/// </summary>
		internal void Changed(FormTemplate t, Action<IFormTemplateLibraryEvents> fire)
		{
			dirty = true;
			if (fire != null)
				Fire(fire);
		}

		/// <summary>
		/// Writes the library as an XML file, or embeds it in the document under that name.
		/// </summary>
		public void Save(string Library, IDocument EmbeddingDocument, ISettingManager SettingManager)
		{
			var x = new XElement("FormTemplateLibrary", new XAttribute("Name", name), items.Cast<FormTemplate>().Select(t => t.ToXml()));
			if (EmbeddingDocument != null)
				((Document) EmbeddingDocument).embedded["library:" + Library] = x;
			else
				x.Save(Library);
			dirty = false;
		}

		internal static FormTemplateLibrary Load(Engine engine, FormTemplateLibraries owner, string library, Document embedding, bool editable)
		{
			XElement x;
			if (embedding != null)
			{
				if (!embedding.embedded.TryGetValue("library:" + library, out x))
					throw new ArgumentException("The document has no embedded form template library '" + library + "'.");
			}
			else
				x = XElement.Load(library);
			var l = new FormTemplateLibrary(engine, owner, (string) x.Attribute("Name") ?? System.IO.Path.GetFileNameWithoutExtension(library), editable);
			foreach (XElement t in x.Elements("FormTemplate"))
			{
				FormTemplate f = FormTemplate.FromXml(engine, t);
				f.library = l;
				l.items.Add(f);
			}
			return l;
		}

		/// <summary>
		/// Adds a template made from a page, or read from a template file written by
		/// FormTemplate.Save; Folder (when given) files it in that folder.
		/// </summary>
		public IFormTemplate Add(object PageOrTemplateFile, string Folder)
		{
			Edit();
			FormTemplate t;
			if (PageOrTemplateFile is Page p)
				t = FormTemplate.FromPage(p, "Template " + (items.Count + 1));
			else if (PageOrTemplateFile is string file)
				t = FormTemplate.Load(engine, file, null);
			else
				throw new ArgumentException("Add takes a page or the file name of a form template.", nameof(PageOrTemplateFile));
			if (Given(Folder))
				t.Folder = Folder;
			t.library = this;
			items.Add(t);
			Fire<IFormTemplateLibraryEvents>(s => s.FireTemplateAdded(t, t.UniqueID));
			return t;
		}

		public void Remove(object IndexOrFormTemplate)
		{
			Edit();
			var t = (FormTemplate) items[Position(IndexOrFormTemplate)];
			items.Remove(t);
			t.library = null;
			Fire<IFormTemplateLibraryEvents>(s => s.FireTemplateRemoved(t, t.UniqueID));
		}

		/// <summary>
		/// False for a folder or name left out: empty, or "0" (the library's default for them).
		/// </summary>
		static bool Given(string s) => !string.IsNullOrEmpty(s) && s != "0";

		public IFormTemplate ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(t => t.UniqueID == ID) ?? throw new ArgumentException("No form template has the unique ID " + ID + ".");
		}

		/// <summary>
		/// Ranks the library's templates by how much the page looks like them, best first. Folder and
		/// Name (when given) keep only the templates with that folder or name; FirstPage and
		/// LastPage (when above 0) bound the templates' page numbers.
		/// </summary>
		public IMatchingFormTemplates Match(IPage Page, string Folder, string Name, int FirstPage, int LastPage)
		{
			if (items.Count == 0)
				throw new InvalidOperationException("The form template library '" + name + "' has no templates to match.");
			var page = (Page) Page;
			List<FormTemplate> candidates = items.Cast<FormTemplate>().Where(t =>
				(!Given(Folder) || string.Equals(t.Folder, Folder, StringComparison.OrdinalIgnoreCase)) &&
				(!Given(Name) || string.Equals(t.Name, Name, StringComparison.OrdinalIgnoreCase)) &&
				(FirstPage <= 0 || t.Page >= FirstPage) && (LastPage <= 0 || t.Page <= LastPage)).ToList();
			var matches = candidates.Select(t => new MatchingFormTemplate(t, t.Confidence(page),
					items.Cast<FormTemplate>().Count(o => o.Name == t.Name && o.Folder == t.Folder)))
				.OrderByDescending(m => m.Confidence).ToList();
			return new MatchingFormTemplates(engine, this, matches, items.Count);
		}
	}
}
