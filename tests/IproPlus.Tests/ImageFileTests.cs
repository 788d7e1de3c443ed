/*
 * Builds a multi-page TIFF from two PNG files, edits its pages in place, reopens it and saves one
 * page as a PNG. Along the way it checks page counts, formats, blank detection and the size swap
 * caused by rotation.
 */
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ImageFileTests
	{
		[Fact]
		public void MultiPageTiffIsBuiltEditedAndSavedPageByPage()
		{
			using (var engine = new Engine())
			{
				string dir = TestImage.Folder(), tiff = Path.Combine(dir, "pages.tif"), turned = Path.Combine(dir, "turned.png");
				engine.GetImageFiles(out ImageFiles files);
				files.Add(TestImage.Write(Path.Combine(dir, "text.png"), "SOME TEXT"), out ImageFile text);
				files.Add(TestImage.Write(Path.Combine(dir, "blank.png"), ""), out ImageFile blank);
				text.Info(0, out ImageInfo info);
				Assert.Equal(new[] { 1200, 270, 24, 1 }, new[] { info.Width, info.Height, info.BitsPerPixel, text.PageCount });
				Assert.Equal(IMF_FORMAT.IMF_PNG, text.Format(0));

				// Pages after each step: text alone; appending blank gives text, blank; inserting
				// blank at 0 gives blank, text, blank; deleting index 2 leaves blank, text.
				files.CreateImageFromPage(tiff, IMF_FORMAT.IMF_TIFF, text, 0, out ImageFile pages);
				pages.AppendPage(blank);
				pages.InsertPage(0, blank);
				pages.DeletePage(2);
				Assert.Equal(2, pages.PageCount);
				Assert.True(pages.IsBlank(0));
				Assert.False(pages.IsBlank(1));
				// Page 0 is replaced by the text page and page 1 is turned 90 degrees, so neither
				// page is blank and the saved page 1 measures 270 by 1200.
				pages.UpdatePage(0, text, 0);
				pages.Rotate(IMG_ROTATE.IMG_ANGLE_90, 1);

				files.Add(tiff, out ImageFile reopened);
				Assert.Equal(2, reopened.PageCount);
				Assert.Equal(IMF_FORMAT.IMF_TIFF, reopened.Format(1));
				Assert.False(reopened.IsBlank(0));
				reopened.SaveAs(turned, IMF_FORMAT.IMF_PNG, 1);
				files.Add(turned, out ImageFile single);
				single.Info(0, out ImageInfo turnedInfo);
				Assert.Equal(new[] { 270, 1200, 1 }, new[] { turnedInfo.Width, turnedInfo.Height, single.PageCount });
				Assert.False(single.IsBlank(0));
				// Adding a file inside a folder that does not exist throws
				// DirectoryNotFoundException.
				Assert.Throws<DirectoryNotFoundException>(() => files.Add(Path.Combine(dir, "none", "new.png"), out ImageFile none));
			}
		}
	}
}
