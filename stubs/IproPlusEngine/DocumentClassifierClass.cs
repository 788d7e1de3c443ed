// The engine's stand-in: a class of a document classifier project and its training documents.
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class DocumentClassifierClass : ItemList<IDocumentClassifierDocument>, IDocumentClassifierClass
	{
		readonly Engine engine;
		readonly IntPtr uniqueID;
		internal DocumentClassifierProject project;
		string name;
		bool hidden;
		internal readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		internal readonly Dictionary<LANGUAGES, DCNGRAM[]> ngrams = new Dictionary<LANGUAGES, DCNGRAM[]>();

		internal DocumentClassifierClass(Engine engine, DocumentClassifierProject project, string name)
		{
			this.engine = engine;
			this.project = project;
			this.name = name ?? "";
			uniqueID = new IntPtr(engine.NewUniqueID());
		}

		public IEngine Engine => engine;
		public IDocumentClassifierProject Project => project;
		public bool Editable => project == null || project.Editable;
		public IntPtr UniqueID => uniqueID;
		public DCATTRIBUTE[] Attributes => ClassifierAttributes.Known(attributes);
		internal IEnumerable<DocumentClassifierDocument> Documents => items.Cast<DocumentClassifierDocument>();

		public string Name
		{
			get => name;
			set
			{
				if (name == (value ?? ""))
					return;
				project?.Edit(false);
				if (project != null && project.ClassByName(value) != null)
					throw new ArgumentException("The project already has a class named '" + value + "'.");
				name = value ?? "";
				project?.ClassNameChanged(this);
			}
		}

		/// <summary>
		/// Hidden classes take no part in training.
		/// </summary>
		public bool Hidden
		{
			get => hidden;
			set
			{
				project?.Edit(true);
				hidden = value;
			}
		}

		public string[] Warnings
		{
			get
			{
				var w = new List<string>();
				if (!Documents.Any(d => !d.Hidden))
					w.Add("The class '" + name + "' has no documents to train with.");
				foreach (DocumentClassifierDocument d in Documents)
					w.AddRange(d.Warnings.Select(m => "Document " + items.IndexOf(d) + ": " + m));
				return w.ToArray();
			}
		}

		/// <summary>
		/// The word n-grams that the class's features use for texts of the language (single words
		/// unless set).
		/// </summary>
		public DCNGRAM[] GetNGrams(LANGUAGES Language) => (DCNGRAM[]) (ngrams.TryGetValue(Language, out DCNGRAM[] n) ? n : new[] { DCNGRAM.DCNG_WORD }).Clone();

		public void SetNGrams(LANGUAGES Language, DCNGRAM[] NGrams)
		{
			project?.Edit(true);
			ngrams[Language] = (NGrams ?? new DCNGRAM[0]).Distinct().ToArray();
		}

		public string GetAttribute(string Key) => ClassifierAttributes.Get(attributes, Key);

		public void SetAttribute(string Key, string Value)
		{
			project?.Edit(false);
			ClassifierAttributes.Set(attributes, Key, Value);
		}

		public void Remove(object IndexOrDocument)
		{
			project?.Edit(true);
			var d = (DocumentClassifierDocument) items[Position(IndexOrDocument)];
			items.Remove(d);
			d.cls = null;
			Fire<IDocumentClassifierClassEvents>(s => s.FireDocumentRemoved(d, d.UniqueID));
		}

		public IDocumentClassifierDocument ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(d => d.UniqueID == ID) ?? throw new ArgumentException("No document of the class has the unique ID " + ID + ".");
		}

		/// <summary>
		/// Adds a page (zero-based) of a file: a text file, or an image file that training recognizes.
		/// </summary>
		public IDocumentClassifierDocument AddFile(string File, int Page)
		{
			if (!System.IO.File.Exists(File))
				throw new System.IO.FileNotFoundException("The file does not exist.", File);
			return Take(new DocumentClassifierDocument(engine, System.IO.Path.GetFullPath(File), Page, null));
		}

		/// <summary>
		/// Adds a page (zero-based) of an image file, taken as it is now.
		/// </summary>
		public IDocumentClassifierDocument AddImage(IImageFile File, int Page)
		{
			return Take(new DocumentClassifierDocument(engine, File.FileName, Page, ClassifierSample.PageOf(engine, ClassifierSample.BitmapOf(File, Page))));
		}

		/// <summary>
		/// Adds a page of a document; training reads its text (recognizing it first if needed).
		/// </summary>
		public IDocumentClassifierDocument AddPage(IPage Page)
		{
			var p = (Page) Page;
			return Take(new DocumentClassifierDocument(engine, p.document != null ? ((IDocument) p.document).FileName : "", p.PageNumber, p));
		}

		/// <summary>
		/// Moves the document into this class (out of its old class, if any).
		/// </summary>
		internal DocumentClassifierDocument Take(DocumentClassifierDocument d)
		{
			if (d.cls == this)
				return d;
			d.cls?.Remove(d);
			project?.Edit(true);
			d.cls = this;
			items.Add(d);
			Fire<IDocumentClassifierClassEvents>(s => s.FireDocumentAdded(d, d.UniqueID));
			return d;
		}
	}
}
