/*
 * Moves pixels between memory and pages. An 8-bit bitmap is loaded as a page, part of its image is
 * read back, the whole image is rendered at a larger size, and the bitmap, refilled with white, is
 * written as a PNG file.
 */
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class MemoryBitmapTests
	{
		[Fact]
		public void BitmapPixelsGoToAPageAndComeBackFromItsImage()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			engine.GetMemoryBitmaps(out MemoryBitmaps bitmaps);
			var info = new ImageInfo { Width = 3, Height = 2, DPIX = 100, DPIY = 100, BitsPerPixel = 8 };
			// Three 8-bit pixels per row, with each row padded to four bytes: row 0 is 0, 60, 120
			// plus a pad byte, and row 1 is 180, 240, 30 plus one.
			bitmaps.Add(info, new byte[] { 0, 60, 120, 0, 180, 240, 30, 0 }, null, out MemoryBitmap bitmap);
			Assert.Equal(1, bitmaps.Count);

			document.LoadBitmap(bitmap, -1, out Page page);
			page.GetImage(out Image image);
			var rect = new IPRORECT { left = 1, top = 0, right = 3, bottom = 2 };
			// Columns 1 and 2 of both rows come back, each two-pixel row padded to four bytes: 60,
			// 120, 0, 0 and 240, 30, 0, 0.
			image.GetToMemory(IMAGEINDEX.IMG_ORIGINALIMAGE, ref rect, out MemoryBitmap part);
			part.GetBitmap(out object pixels, out ImageInfo partInfo, out object palette);
			Assert.Equal(new[] { 2, 2, 8, 100 }, new[] { partInfo.Width, partInfo.Height, partInfo.BitsPerPixel, partInfo.DPIX });
			Assert.Equal(new byte[] { 60, 120, 0, 0, 240, 30, 0, 0 }, (byte[]) pixels);

			var all = new IPRORECT { left = 0, top = 0, right = 3, bottom = 2 };
			image.RenderToMemory(all, new IPROSIZE { cx = 6, cy = 4 }, IMAGEINDEX.IMG_ORIGINALIMAGE, out MemoryBitmap rendered);
			rendered.GetBitmap(out object rgb, out ImageInfo renderedInfo, out palette);
			Assert.Equal(new[] { 6, 4, 24 }, new[] { renderedInfo.Width, renderedInfo.Height, renderedInfo.BitsPerPixel });
			// Byte 15 starts pixel 5 of the top row, which scales from source column 2 (value
			// 120). It must therefore exceed byte 0, which comes from the black source column 0.
			Assert.True(((byte[]) rgb)[0] < ((byte[]) rgb)[5 * 3]);

			var white = new ImageInfo { Width = 2, Height = 1, DPIX = 100, DPIY = 100, BitsPerPixel = 24 };
			// Two white 24-bit pixels take six bytes, plus two pad bytes to reach a four-byte row.
			bitmap.PutBitmap(white, new byte[] { 255, 255, 255, 255, 255, 255, 0, 0 });
			engine.GetImageFiles(out ImageFiles files);
			files.CreateImageFromBitmap(Path.Combine(TestImage.Folder(), "white.png"), IMF_FORMAT.IMF_PNG, bitmap, out ImageFile file);
			file.Info(0, out ImageInfo fileInfo);
			Assert.Equal(new[] { 2, 1 }, new[] { fileInfo.Width, fileInfo.Height });
			Assert.True(file.IsBlank(0));
			engine.Dispose();
		}
	}
}
