/*
 * Tests form template libraries. A page with a user zone becomes one template and a second page
 * another; the library is then saved and reopened. Matching ranks the templates by confidence, and
 * applying the best match copies its zones to a new page and records the template name and
 * confidence there. Matching an empty library throws InvalidOperationException and leaves no
 * template applied.
 */
using System;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class FormTemplateTests
	{
		/// <summary>
		/// Builds a rectangle from its edges in the order left, top, right, bottom.
		/// </summary>
		static IPRORECT Rect(int left, int top, int right, int bottom) => new IPRORECT { left = left, top = top, right = right, bottom = bottom };

		/// <summary>
		/// Each call renders the lines into the same form.png path before loading it, and returns
		/// the loaded page.
		/// </summary>
		static Page Load(Document document, params string[] lines)
		{
			document.LoadImage(TestImage.Write(Path.Combine(TestImage.Folder(), "form.png"), lines), -1, -1, out Page page);
			return page;
		}

		[Fact]
		public void SavedLibraryRanksTheSamePageFirstAndAppliesItsZones()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			Page invoice = Load(document, "INVOICE 2024"), letter = Load(document, "DEAR SIR", "", "", "YOURS"), copy = Load(document, "INVOICE 2025");
			invoice.GetUserZones(out UserZones zones);
			zones.Add(ZONETYPE.ZONETYPE_Text, -1, out UserZone zone);
			IPRORECT r = Rect(60, 60, 700, 160);
			zone.AddRect(ref r);

			engine.GetFormTemplateLibraries(out FormTemplateLibraries libraries);
			libraries.Add("Forms", out FormTemplateLibrary library);
			library.Add(invoice, FormTemplate: out FormTemplate template);
			template.Name = "Invoice";
			// The source page's zones are copied into the template when it is added, checked here
			// by count and by rectangle.
			template.GetUserZones(out UserZones kept);
			library.Add(letter, FormTemplate: out template);
			Assert.Equal(1, kept.Count);
			kept.GetItem(0, out UserZone keptZone);
			Assert.Equal(r, keptZone.BoundingRect);

			string file = Path.Combine(TestImage.Folder(), "forms.xml");
			library.Save(file);
			libraries.Open(file, null, null, false, out FormTemplateLibrary opened);
			Assert.Equal(2, opened.Count);

			// The invoice page itself is matched, so its own template must rank first with at
			// least 90, and the letter template must rank lower.
			opened.Match(invoice, FormTemplates: out MatchingFormTemplates matches);
			matches.GetBestMatch(out MatchingFormTemplate best);
			matches.GetItem(1, out MatchingFormTemplate second);
			Assert.Equal("Invoice", best.Name);
			Assert.True(best.Confidence >= 90, "confidence " + best.Confidence);
			Assert.True(second.Confidence < best.Confidence);

			best.Apply(copy);
			copy.GetUserZones(out UserZones applied);
			Assert.Equal(1, applied.Count);
			applied.GetItem(0, out UserZone appliedZone);
			Assert.Equal(r, appliedZone.BoundingRect);
			// The returned name is that of the applied template, and the confidence equals the
			// match's.
			Assert.Equal("Invoice", copy.GetAppliedTemplate(out int confidence, out int pageNumber));
			Assert.Equal(best.Confidence, confidence);
			engine.Dispose();
		}

		[Fact]
		public void MatchingALibraryWithoutTemplatesFails()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			Page page = Load(document, "INVOICE");
			engine.GetFormTemplateLibraries(out FormTemplateLibraries libraries);
			libraries.Add("Empty", out FormTemplateLibrary library);
			Assert.Throws<InvalidOperationException>(() => library.Match(page, FormTemplates: out MatchingFormTemplates none));
			Assert.Equal("", page.GetAppliedTemplate(out int confidence, out int pageNumber));
			engine.Dispose();
		}
	}
}
