// The engine's stand-in: a page's own form template and the template applied to it.
using System;
using System.Collections.Generic;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		/// <summary>The page's own form template (CreateFormTemplate, FormTemplate.SaveToPage).</summary>
		internal FormTemplate formTemplate;
		/// <summary>The name, confidence and page number of the template last applied to the page.</summary>
		internal string appliedTemplate;
		internal int appliedConfidence, appliedPage;

		/// <summary>
		/// Makes the page's own form template from its fingerprint and user zones.
		/// </summary>
		public void CreateFormTemplate()
		{
			formTemplate = FormTemplate.FromPage(this, document != null ? "Page " + (PageNumber + 1) : "Page");
		}

		/// <summary>
		/// Saves the page's own form template (made first when there is none) to a file, or embeds it in
		/// the page's document; the template takes the name of the file.
		/// </summary>
		public void SaveFormTemplate(string Name, bool Embedded)
		{
			if (formTemplate == null)
				CreateFormTemplate();
			formTemplate.Name = System.IO.Path.GetFileNameWithoutExtension(Name);
			formTemplate.Save(Name, Embedded ? DocumentForTemplates() : null);
		}

		public void ApplyFormTemplate(string Name, bool Embedded)
		{
			FormTemplate t = FormTemplate.Load(engine, Name, Embedded ? DocumentForTemplates() : null);
			t.ApplyTo(this, t.Confidence(this));
		}

		Document DocumentForTemplates() => document ?? throw new InvalidOperationException("The page is in no document to embed form templates in.");

		/// <summary>
		/// The problems of the page's own form template against the page, one a line; empty when
		/// there are none.
		/// </summary>
		public string CheckFormTemplate()
		{
			if (formTemplate == null)
				return "The page has no form template.";
			var problems = new List<string>();
			IUserZones zones = formTemplate.UserZones;
			if (zones.Count == 0)
				problems.Add("The form template has no zones.");
			foreach (IUserZone z in zones)
			{
				IPRORECT r = z.BoundingRect;
				if (r.left < 0 || r.top < 0 || r.right > current.Width || r.bottom > current.Height)
					problems.Add("A zone (" + r.left + "," + r.top + "," + r.right + "," + r.bottom + ") lies outside the page.");
			}
			int confidence = formTemplate.Confidence(this);
			if (confidence < 50)
				problems.Add("The page does not look like the template (confidence " + confidence + ").");
			return string.Join(Environment.NewLine, problems);
		}

		/// <summary>
		/// The name of the template last applied to the page ("" when none), its confidence and its
		/// page number in the form.
		/// </summary>
		public string GetAppliedTemplate(out int Confidence, out int PageNumber)
		{
			Confidence = appliedConfidence;
			PageNumber = appliedPage;
			return appliedTemplate ?? "";
		}
	}
}
