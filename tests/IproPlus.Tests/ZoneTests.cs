/*
 * These tests work with user zones on a page drawn from text lines. They check how a zone's
 * rectangles combine, shift and subtract, and how LocateZones turns user zones into OCR zones and
 * background zones. They also check how a page without user zones gets one OCR zone per text
 * block, and how a saved zone template restores a zone.
 */
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ZoneTests
	{
		static IPRORECT Rect(int left, int top, int right, int bottom) => new IPRORECT { left = left, top = top, right = right, bottom = bottom };

		/// <summary>
		/// Loads one page drawn with the given lines into a fresh engine's document; the engine is
		/// returned for disposal.
		/// </summary>
		static Page OnePage(out Document document, out Engine engine, params string[] lines)
		{
			document = TestImage.NewDocument(out engine);
			document.LoadImage(TestImage.Write(Path.Combine(TestImage.Folder(), "page.png"), lines), -1, -1, out Page page);
			return page;
		}

		[Fact]
		public void UserZoneFollowsItsRectanglesAndBecomesTheOCRZone()
		{
			Page page = OnePage(out Document document, out Engine engine, "ZONED TEXT");
			page.GetUserZones(out UserZones zones);
			zones.Add(ZONETYPE.ZONETYPE_Text, -1, out UserZone zone);
			// The two rectangles meet at x = 250, so their bounding rectangle is 50–450 by 50–150.
			IPRORECT a = Rect(50, 50, 250, 150), b = Rect(250, 50, 450, 100);
			zone.AddRect(ref a);
			zone.AddRect(ref b);
			Assert.Equal(2, zone.RectCount);
			Assert.Equal(Rect(50, 50, 450, 150), zone.BoundingRect);

			var by = new IPROPOINT { x = 10, y = 20 };
			// Both rectangles move by (10, 20), and the bounds become 60–460 by 70–170.
			zone.Shift(ref by);
			Assert.Equal(Rect(60, 70, 460, 170), zone.BoundingRect);
			// This is exactly the shifted second rectangle (250+10, 50+20, 450+10, 100+20).
			// Subtracting it leaves only the shifted first one, 60–260 by 70–170.
			IPRORECT gone = Rect(260, 70, 460, 120);
			zone.SubRect(ref gone);
			Assert.Equal(1, zone.RectCount);
			Assert.Equal(Rect(60, 70, 260, 170), zone.BoundingRect);

			// With a user zone present, the test expects exactly one OCR zone with the same
			// bounds, plus at least one background zone.
			page.LocateZones();
			page.GetOCRZones(out OCRZones ocr);
			Assert.Equal(1, ocr.Count);
			ocr.GetItem(0, out OCRZone located);
			Assert.Equal(zone.BoundingRect, located.BoundingRect);
			page.GetBackgroundZones(out BackgroundZones background);
			Assert.True(background.Count > 0);
			engine.Dispose();
		}

		[Fact]
		public void PageWithoutUserZonesGetsAZonePerTextBlock()
		{
			// Lines are drawn 110 pixels apart, so the two empty entries leave a gap wide enough
			// for two separate blocks, the first above the second.
			Page page = OnePage(out Document document, out Engine engine, "FIRST BLOCK", "", "", "SECOND BLOCK");
			page.LocateZones();
			page.GetOCRZones(out OCRZones ocr);
			Assert.Equal(2, ocr.Count);
			ocr.GetItem(0, out OCRZone first);
			ocr.GetItem(1, out OCRZone second);
			Assert.True(first.BoundingRect.bottom < second.BoundingRect.top);
			engine.Dispose();
		}

		[Fact]
		public void ZoneTemplateRestoresTheSavedZones()
		{
			Page page = OnePage(out Document document, out Engine engine, "TEMPLATE");
			page.GetUserZones(out UserZones zones);
			zones.Add(ZONETYPE.ZONETYPE_Text, -1, out UserZone zone);
			IPRORECT r = Rect(10, 20, 300, 200);
			zone.AddRect(ref r);
			string file = Path.Combine(TestImage.Folder(), "zones.xml");
			// After saving, RemoveAll empties the page, and applying the template must bring back
			// one zone with the same rectangle.
			zones.SaveTemplate(file, true);

			zones.RemoveAll();
			Assert.Equal(0, zones.Count);
			page.ApplyZoneTemplate(file, false);
			Assert.Equal(1, zones.Count);
			zones.GetItem(0, out UserZone restored);
			Assert.Equal(r, restored.BoundingRect);
			engine.Dispose();
		}
	}
}
