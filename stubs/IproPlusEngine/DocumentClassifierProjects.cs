// The engine's stand-in: the engine's document classifier projects.
using System;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class DocumentClassifierProjects : ItemList<IDocumentClassifierProject>, IDocumentClassifierProjects
	{
		readonly Engine engine;

		public DocumentClassifierProjects(Engine engine)
		{
			this.engine = engine;
		}

		public IEngine Engine => engine;

		/// <summary>
		/// Adds an empty, editable project; without a setting manager it uses the engine's.
		/// </summary>
		public IDocumentClassifierProject Add(string Name, ISettingManager SettingManager)
		{
			return Added(new DocumentClassifierProject(engine, this, Name, SettingManager ?? engine.SettingManager, true));
		}

		/// <summary>
		/// Adds the project saved by DocumentClassifierProject.Save (file, or embedded in the document).
		/// </summary>
		public IDocumentClassifierProject Open(string Project, IDocument EmbeddingDocument, ISettingManager SettingManager, bool Editable)
		{
			return Added(DocumentClassifierProject.Load(engine, this, Project, (Document) EmbeddingDocument, SettingManager ?? engine.SettingManager, Editable));
		}

		DocumentClassifierProject Added(DocumentClassifierProject p)
		{
			items.Add(p);
			Fire<IDocumentClassifierProjectsEvents>(s => s.FireProjectAdded(p, p.UniqueID));
			return p;
		}

		/// <summary>
		/// Removes the project given by index, name or object.
		/// </summary>
		public void Remove(object Item)
		{
			var p = (DocumentClassifierProject) (Item is string name
				? items.FirstOrDefault(x => x.Name == name) ?? throw new ArgumentException("No document classifier project is named '" + name + "'.")
				: items[Position(Item)]);
			items.Remove(p);
			p.owner = null;
			Fire<IDocumentClassifierProjectsEvents>(s => s.FireProjectRemoved(p, p.UniqueID));
		}

		public void RemoveAll()
		{
			while (items.Count > 0)
				Remove(0);
		}

		public IDocumentClassifierProject ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(p => p.UniqueID == ID) ?? throw new ArgumentException("No document classifier project has the unique ID " + ID + ".");
		}

		internal void NameChanged(DocumentClassifierProject p) => Fire<IDocumentClassifierProjectsEvents>(s => s.FireProjectNameChanged(p, p.UniqueID, p.Name));
	}
}
