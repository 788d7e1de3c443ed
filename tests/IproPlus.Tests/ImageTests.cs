/*
 * Checks page images. Loading keeps the file's size and depth, and pages saved to TIFF and BMP
 * load back with the same size. The preprocessing test runs rotation, black-and-white conversion,
 * cropping, filling and document-wide preprocessing in sequence, each step working on the previous
 * result. Those steps change the image at index 2 while the original stays as loaded.
 */
using System.IO;
using System.Reflection;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ImageTests
	{
		/// <summary>
		/// Reads the information of one of the page's images, chosen by index.
		/// </summary>
		static ImageInfo Info(Page page, IMAGEINDEX index)
		{
			page.GetImage(out Image image);
			image.ImageInfo(index, out ImageInfo info);
			return info;
		}

		[Fact]
		public void LoadedPagesHaveTheFilesSizeDepthAndPageCount()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			TestImage.LoadPages(document, "ONE", "TWO");
			document.GetPages(out Pages pages);
			pages.GetItem(1, out Page second);
			ImageInfo info = Info(second, IMAGEINDEX.IMG_ORIGINALIMAGE);
			Assert.Equal((1200, 270, 24), (info.Width, info.Height, info.BitsPerPixel));

			string dir = TestImage.Folder(), tiff = Path.Combine(dir, "both.tif"), bmp = Path.Combine(dir, "second.bmp");
			document.SaveImages(tiff, IMF_FORMAT.IMF_TIFF, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
			second.SaveImage(bmp, IMF_FORMAT.IMF_BMP);
			// Four pages afterwards means one page was added, and the returned page is at index 0.
			document.LoadImage(tiff, 0, -1, out Page first);
			Assert.Equal(4, pages.Count);
			Assert.Equal(0, first.PageNumber);
			document.LoadImage(bmp, -1, -1, out Page reloaded);
			info = Info(reloaded, IMAGEINDEX.IMG_ORIGINALIMAGE);
			Assert.Equal((1200, 270), (info.Width, info.Height));
			// Passing 2 as the last argument for this two-page TIFF is refused as out of range.
			Assert.Throws<System.ArgumentOutOfRangeException>(() => document.LoadImage(tiff, -1, 2, out Page none));
			engine.Dispose();
		}

		[Fact]
		public void PreprocessingChangesThePixelsOfTheCurrentImage()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			TestImage.LoadPages(document, "UPRIGHT TEXT");
			document.GetPages(out Pages pages);
			pages.GetItem(0, out Page page);
			page.GetImage(out Image image);

			Assert.Equal(IMG_ROTATE.IMG_ANGLE_0, image.DetectSkew(out int slope));
			Assert.InRange(slope, -2000, 2000);
			// Rotation swaps width and height only in the image at index 2: 1200 by 270 becomes
			// 270 by 1200, while the original stays 1200 wide.
			image.Rotate(IMG_ROTATE.IMG_ANGLE_90);
			ImageInfo turned = Info(page, (IMAGEINDEX) 2);
			Assert.Equal((270, 1200), (turned.Width, turned.Height));
			Assert.Equal(1200, Info(page, IMAGEINDEX.IMG_ORIGINALIMAGE).Width);

			image.Convert2BW(IMG_CONVERSION.IMG_CONVBW_AUTO);
			Assert.Equal(1, Info(page, (IMAGEINDEX) 2).BitsPerPixel);
			image.AutoCrop(0, 0, 0);
			ImageInfo cropped = Info(page, (IMAGEINDEX) 2);
			Assert.True(cropped.Width < 100 && cropped.Height < 600);
			Assert.False(image.IsBlank());
			var all = new IPRORECT { left = 0, top = 0, right = cropped.Width, bottom = cropped.Height };
			// The white fill covers the whole cropped image, so IsBlank turns from false to true.
			image.Fill(ref all, 0xFFFFFF, 0);
			Assert.True(image.IsBlank());

			// ImagePreprocess applies the document's rotation and records it on the page. The
			// width of 1200 shows that the image at index 2 is no longer the cropped one, which
			// was under 100 wide.
			document.Rotation = IMG_ROTATE.IMG_ANGLE_180;
			document.ImagePreprocess();
			Assert.True(page.Preprocessed);
			Assert.Equal(IMG_ROTATE.IMG_ANGLE_180, page.PreprocessInfo.Rotation);
			Assert.Equal(1200, Info(page, (IMAGEINDEX) 2).Width);
			engine.Dispose();
		}
	}
}
