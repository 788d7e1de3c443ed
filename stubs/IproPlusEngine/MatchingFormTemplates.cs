// The engine's stand-in: the templates of a library ranked against a page by Match.
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class MatchingFormTemplates : ItemList<IMatchingFormTemplate>, IMatchingFormTemplates
	{
		readonly Engine engine;
		readonly FormTemplateLibrary library;
		readonly int libraryCount;

		internal MatchingFormTemplates(Engine engine, FormTemplateLibrary library, List<MatchingFormTemplate> ranked, int libraryCount)
		{
			this.engine = engine;
			this.library = library;
			this.libraryCount = libraryCount;
			items.AddRange(ranked);
		}

		public IEngine Engine => engine;
		public IFormTemplateLibrary Library => library;

		/// <summary>
		/// The best match, or null when no template passed the filters of Match.
		/// </summary>
		public IMatchingFormTemplate BestMatch => items.FirstOrDefault();

		public string Info => items.Count + " of " + libraryCount + " templates compared" +
			(items.Count == 0 ? "" : "; best: '" + items[0].Name + "' with confidence " + items[0].Confidence);

		public IMatchingFormTemplate ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(m => m.UniqueID == ID) ?? throw new ArgumentException("No matching template has the unique ID " + ID + ".");
		}
	}

	/// <summary>
	/// A template as matched against a page: its confidence and the page count of its form (the
	/// library's templates of the same name and folder). Its UniqueID is the template's.
	/// </summary>
	public class MatchingFormTemplate : IMatchingFormTemplate
	{
		readonly FormTemplate template;
		readonly int confidence, pages;

		internal MatchingFormTemplate(FormTemplate template, int confidence, int pages)
		{
			this.template = template;
			this.confidence = confidence;
			this.pages = pages;
		}

		public IEngine Engine => template.Engine;
		public IntPtr UniqueID => template.UniqueID;
		public string Name => template.Name;
		public string Folder => template.Folder;
		public int Page => template.Page;
		public int Pages => pages;
		public int Confidence => confidence;
		public IFormTemplateLibrary Library => template.Library;

		/// <summary>
		/// Applies the template to the page, recording the match's confidence.
		/// </summary>
		public void Apply(IPage Page) => template.ApplyTo((Page) Page, confidence);
	}
}
