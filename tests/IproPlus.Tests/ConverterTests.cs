/*
 * Checks that recognized pages are written out through the Text converter with a form feed between
 * pages. It also checks that converter properties such as Text.PageNumbers change later output,
 * and that one page can be exported alone with ConvertToDirectTXT. Recognize runs before
 * ConvertResults so there is text to write.
 */
using System;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ConverterTests
	{
		[Fact]
		public void ConvertResultsWritesTheTextAndFollowsTheConverterProperties()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder();
			TestImage.LoadPages(document, "FIRST PAGE", "SECOND PAGE");
			document.GetPages(out Pages pages);
			pages.GetItem(0, out Page page);
			document.Recognize();

			engine.GetConverters(out Converters converters);
			converters.GetItem("Text", out Converter text);
			Assert.Equal("txt", text.Extension);
			string plain = Path.Combine(dir, "plain.txt"), numbered = Path.Combine(dir, "numbered.txt");
			document.ConvertResults(plain, text);
			Assert.Contains("FIRST PAGE", File.ReadAllText(plain));
			Assert.Contains("SECOND PAGE", File.ReadAllText(plain));
			Assert.Contains("\f", File.ReadAllText(plain));
			text.SaveSettings(Path.Combine(dir, "text.xml"));

			text["Text.PageNumbers"] = true;
			Assert.Equal(true, text["Text.PageNumbers"]);
			// The third argument limits output to the page at index 1, so only the second page
			// appears, labelled Page 2.
			document.ConvertResults(numbered, text, 1);
			string only = File.ReadAllText(numbered);
			Assert.Contains("SECOND PAGE", only);
			Assert.DoesNotContain("FIRST", only);
			Assert.Contains("Page 2", only);

			string direct = Path.Combine(dir, "direct.txt");
			// Direct export works on one page only, so the second page's text must be absent.
			page.ConvertToDirectTXT(direct, DTXTOUTPUTFORMATS.DTXT_TXTS);
			Assert.Contains("FIRST PAGE", File.ReadAllText(direct));
			Assert.DoesNotContain("SECOND", File.ReadAllText(direct));

			Assert.ThrowsAny<ArgumentException>(() => converters.GetItem("No such format", out Converter none));
			engine.Dispose();
		}
	}
}
