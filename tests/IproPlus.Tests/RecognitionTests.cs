/*
 * Checks recognition output: the characters of a page with their codes, positions and confidence,
 * document statistics, and text export that keeps the words of a line together. It also covers
 * whole-word search in recognized text and recognition of a document with no pages. The Recognized
 * helper loads one rendered image and recognizes it before returning the page.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class RecognitionTests
	{
		static Page Recognized(out Document document, out Engine engine, params string[] lines)
		{
			document = TestImage.NewDocument(out engine);
			document.LoadImage(TestImage.Write(Path.Combine(TestImage.Folder(), "page.png"), lines), -1, -1, out Page page);
			document.Recognize();
			return page;
		}

		[Fact]
		public void CharactersAndStatisticsComeFromThePageText()
		{
			Page page = Recognized(out Document document, out Engine engine, "HELLO WORLD", "GOOD MORNING");
			Assert.True(page.Recognized);

			page.Characters(Missing.Value, Missing.Value, out Characters characters);
			var text = new StringBuilder();
			foreach (Character c in characters)
				text.Append((char) c.Code);
			Assert.Contains("HELLO", text.ToString());
			Assert.Contains("MORNING", text.ToString());

			// The H at index 1 must lie between x 60 and 200, have a positive size, and carry a
			// confidence from 1 to 100.
			characters.GetItem(1, out Character h);
			Assert.Equal('H', (char) h.Code);
			Assert.InRange(h.left, 60, 200);
			Assert.True(h.Width > 0 && h.Height > 0);
			Assert.InRange(h.Confidence, 1, 100);

			document.GetStatistics(out Statistics statistics);
			// Four words and 21 characters: 5 + 5 + 4 + 7 letters is 21, so spaces are not
			// counted.
			Assert.Equal(4, statistics.WordNum);
			Assert.Equal(21, statistics.CharNum);
			engine.Dispose();
		}

		[Fact]
		public void TheWordsOfALineAreExportedInOrderOnOneLine()
		{
			// At 96 dpi, the word spacing of this font is wider than a fifth of an inch.
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), image = Path.Combine(dir, "line.png"), text = Path.Combine(dir, "line.txt");
			TestImage.WriteText(image, 1200, 200, 48, "Delivery note 2025 shipped");
			document.LoadImage(image, -1, -1, out Page page);
			document.Recognize();
			engine.GetConverters(out Converters converters);
			converters.GetItem("Text", out Converter converter);
			document.ConvertResults(text, converter);
			Assert.Contains("Delivery note 2025 shipped", File.ReadAllText(text));
			engine.Dispose();
		}

		[Fact]
		public void FindTextReturnsEachMatchInTurn()
		{
			Page page = Recognized(out Document document, out Engine engine, "APPLE PEAR APPLE");
			// The 3 sets the context on each side of a match. The first APPLE comes back with
			// three following characters, the second with three preceding ones, and TextStart
			// gives the match's offset in that string.
			document.GetFindText(0, 0, "APPLE", FINDTEXTFLAG.FTF_WHOLEWORD, 3, out SearchText search);

			Assert.Equal("APPLE PE", search.FindText(out FINDTEXTCONTEXT first));
			Assert.Equal(0, first.TextStart);
			Assert.Equal(5, first.TextLen);
			Assert.Equal("AR APPLE", search.FindText(out FINDTEXTCONTEXT second));
			Assert.Equal(3, second.TextStart);
			Assert.True(second.Boxes[0].left > first.Boxes[0].right);
			// After the last match, FindText returns null.
			Assert.Null(search.FindText(out FINDTEXTCONTEXT none));
			engine.Dispose();
		}

		[Fact]
		public void AnEmptyDocumentRecognizesNothing()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			document.Recognize();
			document.GetStatistics(out Statistics statistics);
			Assert.Equal(0, statistics.WordNum);
			document.GetActivePage(out Page active);
			// With no pages there is no active page, and recognition still completes with zero
			// words.
			Assert.Null(active);
			engine.Dispose();
		}
	}
}
