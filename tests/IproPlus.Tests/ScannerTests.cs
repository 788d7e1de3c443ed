/*
 * These tests drive the engine's first scanner with a folder of PNG sheets in place of a device.
 * They set resolution, colour mode, paper size and scan area, then scan both into the document and
 * into a TIFF file. They check the progress and finish events and the size of the resulting pages.
 * A second test checks that a folder holding no images is refused at Init and leaves the scanner
 * unusable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ScannerTests
	{
		/// <summary>
		/// Takes the scanner at index 0 of the engine's list. Both tests rely on that scanner
		/// accepting a folder path as the second Init argument.
		/// </summary>
		static Scanner FolderScanner(Engine engine)
		{
			engine.GetScanners(out Scanners scanners);
			scanners.GetItem(0, out Scanner scanner);
			return scanner;
		}

		/// <summary>
		/// Walks Pages, then Page, then Image, down to the info of the original image for the page
		/// at the given index.
		/// </summary>
		static ImageInfo Info(Pages pages, int index)
		{
			pages.GetItem(index, out Page page);
			page.GetImage(out Image image);
			image.ImageInfo(IMAGEINDEX.IMG_ORIGINALIMAGE, out ImageInfo info);
			return info;
		}

		/// <summary>
		/// Flattens width, height, horizontal DPI and bits per pixel into one array, so a single
		/// Assert.Equal compares all four in that order.
		/// </summary>
		static int[] Numbers(ImageInfo info) => new[] { info.Width, info.Height, info.DPIX, info.BitsPerPixel };

		[Fact]
		public void ScanTakesTheFolderSheetsAsTheSettingsMakeThem()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), tiff = Path.Combine(TestImage.Folder(), "scan.tif");
			TestImage.Write(Path.Combine(dir, "a.png"), "SHEET ONE");
			TestImage.Write(Path.Combine(dir, "b.png"), "SHEET TWO");
			Scanner scanner = FolderScanner(engine);
			var percents = new List<int>();
			var finished = new List<int>();
			// The handler only records the percent and leaves go unchanged.
			scanner.OnScanProgress += (Scanner s, int percent, ref bool go) => percents.Add(percent);
			scanner.OnScanFinished += (s, code) => finished.Add(code);

			// The settings below are applied after Init and Select and before any scan; the
			// expected page numbers come from them, not from the source PNGs.
			scanner.Init(false, dir);
			scanner.Select();
			scanner.Resolution = 100;
			scanner.ColorMode = RSDII.RSDII_GRAY;
			scanner.SetPaperSize(4000, 1000);
			scanner.SetScanArea(1000, 0, 2000, 500);
			// With a null scanner, the test expects the selected one to be used. It also expects
			// one progress report per sheet (50 and 100 for two sheets) and a single finish code
			// of 0.
			document.ScanImage(null, -1, out Page first);
			Assert.Equal(new[] { 50, 100 }, percents);
			Assert.Equal(new[] { 0 }, finished);

			document.GetPages(out Pages pages);
			Assert.Equal(2, pages.Count);
			// Page index 1 is the second sheet: 200 by 50 pixels at 100 dpi, with 8 bits from the
			// gray mode.
			Assert.Equal(new[] { 200, 50, 100, 8 }, Numbers(Info(pages, 1)));

			// ScanPages writes to a file instead of the document; its pages are read back through
			// ImageFiles. The second finish code in the list comes from this call.
			scanner.ScanPages(tiff, IMF_FORMAT.IMF_TIFF, false);
			engine.GetImageFiles(out ImageFiles files);
			files.Add(tiff, out ImageFile scanned);
			Assert.Equal(2, scanned.PageCount);
			scanned.Info(1, out ImageInfo second);
			Assert.Equal(new[] { 200, 50, 100, 8 }, Numbers(second));
			Assert.Equal(2, finished.Count);
			engine.Dispose();
		}

		[Fact]
		public void FolderWithoutImagesCannotBeScanned()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder();
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "not an image");
			Scanner scanner = FolderScanner(engine);
			int code = 0;
			scanner.OnScanInitFinished += (s, error) => code = error;

			// Init throws for a folder whose only file is text, but OnScanInitFinished still fires
			// with a nonzero code first.
			Assert.Throws<InvalidOperationException>(() => scanner.Init(false, dir));
			Assert.NotEqual(0, code);
			Assert.False(scanner.Initialized);
			// Passing the uninitialized scanner explicitly also throws, and no page is added.
			Assert.Throws<InvalidOperationException>(() => document.ScanImage(scanner, -1, out Page none));
			document.GetPages(out Pages pages);
			Assert.Equal(0, pages.Count);
			engine.Dispose();
		}
	}
}
