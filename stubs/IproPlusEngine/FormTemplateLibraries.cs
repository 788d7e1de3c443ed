// The engine's stand-in: the engine's form template libraries.
using System;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class FormTemplateLibraries : ItemList<IFormTemplateLibrary>, IFormTemplateLibraries
	{
		readonly Engine engine;

		public FormTemplateLibraries(Engine engine)
		{
			this.engine = engine;
		}

		public IEngine Engine => engine;

		public IFormTemplateLibrary Add(string Name) => Added(new FormTemplateLibrary(engine, this, Name, true));

		/// <summary>
		/// Adds the library saved by FormTemplateLibrary.Save (file, or embedded in the document).
		/// </summary>
		public IFormTemplateLibrary Open(string Library, IDocument EmbeddingDocument, ISettingManager SettingManager, bool Editable)
		{
			return Added(FormTemplateLibrary.Load(engine, this, Library, (Document) EmbeddingDocument, Editable));
		}

		FormTemplateLibrary Added(FormTemplateLibrary l)
		{
			items.Add(l);
			Fire<IFormTemplateLibrariesEvents>(s => s.FireLibraryAdded(l, l.UniqueID));
			return l;
		}

		/// <summary>
		/// Removes the library given by index, name or object.
		/// </summary>
		public void Remove(object Item)
		{
			var l = (FormTemplateLibrary) (Item is string name
				? items.FirstOrDefault(x => x.Name == name) ?? throw new ArgumentException("No form template library is named '" + name + "'.")
				: items[Position(Item)]);
			items.Remove(l);
			l.owner = null;
			Fire<IFormTemplateLibrariesEvents>(s => s.FireLibraryRemoved(l, l.UniqueID));
		}

		public void RemoveAll()
		{
			while (items.Count > 0)
				Remove(0);
		}

		public IFormTemplateLibrary ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(l => l.UniqueID == ID) ?? throw new ArgumentException("No form template library has the unique ID " + ID + ".");
		}

		internal void NameChanged(FormTemplateLibrary l) => Fire<IFormTemplateLibrariesEvents>(s => s.FireLibraryNameChanged(l, l.UniqueID, l.Name));
	}
}
