// The engine's stand-in: a document's form templates, and the templates and libraries embedded in it.
using System.Collections.Generic;
using System.Xml.Linq;

namespace IproPlusEngine
{
	public partial class Document
	{
		/// <summary>
		/// Form templates, template libraries and classifier projects saved into the document, by
		/// kind and name ("template:…", "library:…", "project:…").
		/// </summary>
		internal readonly Dictionary<string, XElement> embedded = new Dictionary<string, XElement>();

		/// <summary>
		/// Applies the form template (a file, or embedded in this document) to the pages.
		/// </summary>
		public void ApplyFormTemplate(string Name, bool Embedded, object Pages)
		{
			FormTemplate t = FormTemplate.Load(engine, Name, Embedded ? this : null);
			foreach (Page p in PagesOf(Pages))
				t.ApplyTo(p, t.Confidence(p));
		}
	}
}
