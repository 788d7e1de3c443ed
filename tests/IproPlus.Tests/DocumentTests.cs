/*
 * Covers the document collection and the state of a single document. It tests adding documents,
 * finding them by index or unique ID, and removing them. It saves settings to XML, resets them
 * with SetDefaults and loads them back. It also saves a whole document, including pages, image
 * resolution, custom data and properties, then opens it into another document. Save without a file
 * name is expected to throw ArgumentException, and a successful Save clears Modified.
 */
using System;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class DocumentTests
	{
		[Fact]
		public void DocumentsAreAddedFoundAndRemoved()
		{
			using (var engine = new Engine())
			{
				engine.GetDocuments(out Documents documents);
				documents.Add(out Document first);
				documents.Add(out Document second);

				Assert.Equal(2, documents.Count);
				// After two adds the indices follow insertion order, so index 1 is the second
				// document.
				documents.GetItem(1, out Document item);
				Assert.Equal(second.UniqueID, item.UniqueID);
				documents.ItemByUniqueID(first.UniqueID, out Document found);
				Assert.Equal(first.UniqueID, found.UniqueID);

				// Removing shifts the rest down: the second document moves to index 0, and index 1
				// is then out of range.
				documents.Remove(first);
				Assert.Equal(1, documents.Count);
				documents.GetItem(0, out item);
				Assert.Equal(second.UniqueID, item.UniqueID);
				Assert.Throws<ArgumentOutOfRangeException>(() => documents.GetItem(1, out item));
				Assert.ThrowsAny<ArgumentException>(() => documents.ItemByUniqueID(first.UniqueID, out found));
			}
		}

		[Fact]
		public void SettingsAreSavedLoadedAndReset()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string file = Path.Combine(TestImage.Folder(), "settings.xml");
			int brightness = document.Brightness;
			document.Brightness = brightness + 7;
			document.MissingSymbol = "#";
			document.GetRecognitionLanguages(out RecognitionLanguages languages);
			// Index 2 is taken as German and turned on to show that language state is part of the
			// saved settings.
			languages.GetItem(2, out RecognitionLanguage german);
			german.Enabled = true;
			document.SaveSettings(file);

			// SetDefaults restores brightness, the missing symbol and the enabled languages, and
			// the same German object already reflects the change.
			document.SetDefaults();
			Assert.Equal(brightness, document.Brightness);
			Assert.NotEqual("#", document.MissingSymbol);
			Assert.False(german.Enabled);

			document.LoadSettings(file);
			Assert.Equal(brightness + 7, document.Brightness);
			Assert.Equal("#", document.MissingSymbol);
			Assert.True(german.Enabled);
			engine.Dispose();
		}

		[Fact]
		public void SavedDocumentOpensWithItsPagesAndSettings()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), file = Path.Combine(dir, "doc.xml");
			TestImage.LoadPages(document, "first", "second");
			document.GetActivePage(out Page first);
			first.GetImage(out Image image);
			// Setting 300 dpi on the first page's image is checked after reopening, through DPIX
			// of the original image.
			image.Resolution = new IPROSIZE { cx = 300, cy = 300 };
			document.Title = "Letters";
			document.RejectionSymbol = "?";
			document.CDSetData(CD_TYPE.CD_CUSTOM, "note", "kept");
			// Custom data is not limited to strings: an int array comes back with the same values
			// after the round trip.
			document.CDSetData(CD_TYPE.CD_CUSTOM, "numbers", new[] { 4, 2 });
			document.SetDocumentProperty(DOCUMENT_PROPERTY.DOCUMENT_PROPERTY_AUTHOR, "Ann");
			Assert.True(document.Modified);
			Assert.Throws<ArgumentException>(() => document.Save());

			document.Save(file);
			Assert.False(document.Modified);
			engine.GetDocuments(out Documents documents);
			documents.Add(out Document copy);
			copy.Open(file);

			copy.GetPages(out Pages pages);
			Assert.Equal(2, pages.Count);
			pages.GetItem(0, out Page page);
			page.GetImage(out image);
			image.ImageInfo(IMAGEINDEX.IMG_ORIGINALIMAGE, out ImageInfo info);
			Assert.Equal(300, info.DPIX);
			Assert.Equal("Letters", copy.Title);
			Assert.Equal("?", copy.RejectionSymbol);
			Assert.Equal("kept", copy.CDGetData(CD_TYPE.CD_CUSTOM, "note"));
			Assert.Equal(new[] { 4, 2 }, (int[]) copy.CDGetData(CD_TYPE.CD_CUSTOM, "numbers"));
			Assert.Equal("Ann", copy.GetDocumentProperty(DOCUMENT_PROPERTY.DOCUMENT_PROPERTY_AUTHOR));
			Assert.Equal(file, copy.FileName);
			// Opening a file into the existing document leaves its page list with no undo history.
			document.Open(file);
			document.GetPages(out Pages reopened);
			Assert.False(reopened.CanUndo);
			engine.Dispose();
		}

		[Fact]
		public void LoadingAMissingFileFails()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			// A failed load must leave the page list empty.
			Assert.Throws<FileNotFoundException>(() => document.LoadImage(Path.Combine(TestImage.Folder(), "none.png"), -1, -1, out Page page));
			document.GetPages(out Pages pages);
			Assert.Equal(0, pages.Count);
			engine.Dispose();
		}
	}
}
