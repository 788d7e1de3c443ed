// The engine's stand-in: the engine's documents.
using System;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class Documents : ItemList<IDocument>, IDocuments
	{
		readonly Engine engine;

		public Documents(Engine engine)
		{
			this.engine = engine;
		}

		public IEngine Engine => engine;

		public ACTIVEDOCMODE ActiveDocumentMode { get; set; }

		public IDocument Add()
		{
			var d = new Document(engine);
			items.Add(d);
			Fire<IDocumentsEvents>(s => s.FireDocumentAdded(d, d.uniqueID));
			return d;
		}

		public void Remove(object Item)
		{
			var d = (Document) items[Position(Item)];
			items.Remove(d);
			Fire<IDocumentsEvents>(s => s.FireDocumentRemoved(d, d.uniqueID));
		}

		public IDocument ItemByUniqueID(int UniqueID)
		{
			IDocument d = items.FirstOrDefault(x => ((Document) x).uniqueID == UniqueID);
			if (d == null)
				throw new ArgumentException("No document has the unique ID " + UniqueID + ".");
			return d;
		}

		/// <summary>
		/// Tells the advised sinks of a change of a document (closed, title changed).
		/// </summary>
		public void Closed(Document d) => Fire<IDocumentsEvents>(s => s.FireDocumentClosed(d, d.uniqueID));
		public void TitleChanged(Document d, string title) => Fire<IDocumentsEvents>(s => s.FireDocumentTitleChanged(d, d.uniqueID, title));
	}
}
