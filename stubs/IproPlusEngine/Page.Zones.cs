// The engine's stand-in: a page's zones (user, OCR, background), zone templates, zoning and characters.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		IproPlusEngine.UserZones userZoneList;
		IproPlusEngine.OCRZones ocrZoneList;
		IproPlusEngine.BackgroundZones backgroundZoneList;
		int userZonesVersion, locatedVersion = -1;
		string zoneTemplateName;
		bool zoneTemplateEmbedded;

		public IproPlusEngine.UserZones userZones => userZoneList ??= new IproPlusEngine.UserZones(this);
		public IproPlusEngine.OCRZones ocrZones => ocrZoneList ??= new IproPlusEngine.OCRZones(this);
		public IproPlusEngine.BackgroundZones backgroundZones => backgroundZoneList ??= new IproPlusEngine.BackgroundZones(this);

		public IUserZones UserZones => userZones;
		public IOCRZones OCRZones => ocrZones;
		public IBackgroundZones BackgroundZones => backgroundZones;
		/// <summary>When true, LocateZones adds the content blocks that no user zone covers.</summary>
		public bool FindAdditionalZones { get; set; }
		/// <summary>When true, the OCR zones keep the user zones' order, else they are in reading order.</summary>
		public bool KeepZoneOrder { get; set; }

		/// <summary>Marks the user zones as changed: recognition locates the OCR zones again.</summary>
		public void UserZonesEdited() => userZonesVersion++;

		internal Document DocumentForZoneTemplates() => document ?? throw new InvalidOperationException("The page is in no document to embed zone templates in.");

		/// <summary>
		/// The zone type that the ink of the box suggests: a picture when its content is mostly ink, a table
		/// when lines are drawn across its content both ways, else text.
		/// </summary>
		static ZONETYPE Classify(Ink ink, Rectangle box)
		{
			Rectangle content = ink.Box(box);
			if (content.Width == 0)
				return ZONETYPE.ZONETYPE_Text;
			if (ink.Count(content) * 5L > (long) content.Width * content.Height * 2)
				return ZONETYPE.ZONETYPE_Graphic;
			if (IproPlusEngine.TableCells.DrawnLines(ink, content, 0, false).Count > 0 && IproPlusEngine.TableCells.DrawnLines(ink, content, 1, false).Count > 0)
				return ZONETYPE.ZONETYPE_Table;
			return ZONETYPE.ZONETYPE_Text;
		}

		/// <summary>True when the content of the box is vertical bars across its height and blanks between them, ten changes at least.</summary>
		static bool Bars(Ink ink, Rectangle box)
		{
			box = ink.Box(box);
			int[] cols = ink.Profile(box, 0);
			int clear = 0, changes = 0;
			bool? last = null;
			foreach (int c in cols)
			{
				bool bar = c * 10 >= box.Height * 9, blank = c * 10 <= box.Height;
				if (!bar && !blank)
					continue;
				clear++;
				if (last.HasValue && last.Value != bar)
					changes++;
				last = bar;
			}
			return changes >= 10 && clear * 10 >= cols.Length * 9;
		}

		/// <summary>An OCR zone of the type that the ink suggests (when type is undefined); a table gets its grid from the image.</summary>
		OCRZone Zone(Ink ink, List<Rectangle> area, ZoneSettings settings, TableCells grid)
		{
			var z = new OCRZone(this, area, settings);
			z.cells = grid?.CopyFor(z);
			bool guess = settings.Type == ZONETYPE.ZONETYPE_Undefined;
			if (guess)
				settings.Type = Classify(ink, z.Bounds);
			if (settings.Type == ZONETYPE.ZONETYPE_Table && z.Cells.Count == 1)
				z.Cells.LocateCells();
			if (document != null && document.FindBarZones && settings.ZoneFillingMethod == FILLINGMETHOD.FM_DEFAULT &&
				(guess || settings.Type == ZONETYPE.ZONETYPE_Text) && Bars(ink, z.Bounds))
			{
				settings.Type = ZONETYPE.ZONETYPE_Text;
				settings.ZoneFillingMethod = FILLINGMETHOD.FM_BARCODE;
			}
			return z;
		}

		/// <summary>
		/// Makes the OCR zones: one per user zone (the document's zone template is applied first when
		/// the page has no user zones), plus the content blocks outside them when FindAdditionalZones;
		/// without user zones, the content blocks of the image (ink joined when close, with a margin of a
		/// third of that distance), or the whole page when it is blank. The background zones are the connected areas left over.
		/// </summary>
		public void LocateZones(int Flags)
		{
			if (userZones.Count == 0 && document != null && !string.IsNullOrEmpty(document.zoneTemplateName))
				ApplyZoneTemplate(document.zoneTemplateName, document.zoneTemplateEmbedded);
			var page = new Rectangle(0, 0, current.Width, current.Height);
			var ink = new Ink(current, page);
			var zones = new List<OCRZone>();
			foreach (UserZone u in userZones)
			{
				List<Rectangle> area = Area.Combine(u.rects.Select(r => Rectangle.Intersect(r, page)), new Rectangle[0]);
				if (area.Count > 0)
					zones.Add(Zone(ink, area, u.settings.Copy(), u.cells));
			}
			int gap = Ink.Gap(current);
			if (zones.Count == 0 || FindAdditionalZones)
				foreach (var block in ink.Blocks(gap))
				{
					Rectangle box = Rectangle.Inflate(block.box, gap / 3, gap / 3);
					box.Intersect(page);
					if (!zones.Any(z => z.rects.Any(r => r.IntersectsWith(box))))
						zones.Add(Zone(ink, new List<Rectangle> { box }, new ZoneSettings(), null));
				}
			if (zones.Count == 0)
				zones.Add(new OCRZone(this, new List<Rectangle> { page }, new ZoneSettings { Type = ZONETYPE.ZONETYPE_Text }));
			if (!KeepZoneOrder)
				zones = Area.Reading(zones, z => z.Bounds);
			ocrZones.Set(zones);
			backgroundZones.Set(Area.Connected(Area.Combine(new[] { page }, zones.SelectMany(z => z.rects))).Select(a => new BackgroundZone(this, a)));
			locatedVersion = userZonesVersion;
			SetState(PAGESTATE.PAGESTATE_ZONED, true);
		}

		/// <summary>
		/// The areas to recognize, in order: the rectangles of the readable OCR zones (for a table,
		/// each cell that is not blank, within its ruling lines). Locates the zones first when there are none or the user zones changed since.
		/// </summary>
		public List<Rectangle> RecognitionAreas()
		{
			if (ocrZones.Count == 0 || locatedVersion != userZonesVersion)
				LocateZones(0);
			var page = new Rectangle(0, 0, current.Width, current.Height);
			return ocrZones.Zones.Where(z => z.Readable)
				.SelectMany(z => z.cells != null && z.cells.Count > 1 ? z.cells.Cells.Select(c => c.Content(true)).Where(r => r.Width > 0) : z.rects)
				.Select(r => Rectangle.Intersect(r, page)).Where(r => r.Width > 0 && r.Height > 0).ToList();
		}

		/// <summary>The content block at the point and its type; an empty rectangle and ZONETYPE_Undefined when the point is on blank paper.</summary>
		public ZONETYPE RecommendUserZone(int x, int y, out IPRORECT Rect)
		{
			var ink = new Ink(current, new Rectangle(0, 0, current.Width, current.Height));
			var block = ink.Blocks(Ink.Gap(current)).FirstOrDefault(b => b.box.Contains(x, y));
			Rect = block.box.IsEmpty ? new IPRORECT { left = x, top = y, right = x, bottom = y } : Area.Ipro(block.box);
			return block.box.IsEmpty ? ZONETYPE.ZONETYPE_Undefined : Classify(ink, block.box);
		}

		/// <summary>Replaces the user zones by those of a zone template (a file, or embedded in the document).</summary>
		public void ApplyZoneTemplate(string Name, bool Embedded)
		{
			XElement template = IproPlusEngine.UserZones.ReadTemplate(document, Name, Embedded);
			userZones.Load(template);
			zoneTemplateName = Name;
			zoneTemplateEmbedded = Embedded;
		}

		public bool RestoreZoneTemplate()
		{
			string name = zoneTemplateName ?? document?.zoneTemplateName;
			if (string.IsNullOrEmpty(name))
				return false;
			ApplyZoneTemplate(name, zoneTemplateName != null ? zoneTemplateEmbedded : document.zoneTemplateEmbedded);
			return true;
		}

		partial void CopyZonesTo(Page copy)
		{
			userZones.CopyTo(copy.userZones);
			copy.ocrZones.Set(ocrZones.Zones.Select(z => z.CopyFor(copy)));
			copy.backgroundZones.Set(backgroundZones.Zones.Select(z => z.CopyFor(copy)));
			copy.FindAdditionalZones = FindAdditionalZones;
			copy.KeepZoneOrder = KeepZoneOrder;
			copy.zoneTemplateName = zoneTemplateName;
			copy.zoneTemplateEmbedded = zoneTemplateEmbedded;
			copy.userZonesVersion = userZonesVersion;
			copy.locatedVersion = locatedVersion;
		}

		/// <summary>
		/// The characters of the recognized words whose centres lie in the OCR zone (zero-based)
		/// and in its table cell (one-based); all of the page when not given or negative.
		/// </summary>
		List<Character> CharactersOf(object OCRZoneIndex, object CellNumber, out int zone, out int cell)
		{
			zone = Arg.Given(OCRZoneIndex) ? Convert.ToInt32(OCRZoneIndex) : -1;
			cell = zone >= 0 && Arg.Given(CellNumber) ? Convert.ToInt32(CellNumber) : -1;
			List<Word> list = words ?? new List<Word>();
			if (zone >= 0)
			{
				var z = (OCRZone) ocrZones[zone];
				List<Rectangle> area = cell >= 0 ? new List<Rectangle> { ((TableCell) z.Cells[cell]).Grid } : z.rects;
				list = list.Where(w => Area.Holds(area, Area.Center(w.Box))).ToList();
			}
			return Character.Of(this, list);
		}

		public ICharacters Characters(object OCRZoneIndex, object CellNumber)
		{
			List<Character> chars = CharactersOf(OCRZoneIndex, CellNumber, out int zone, out int cell);
			return new IproPlusEngine.Characters(this, zone, cell, chars);
		}

		public IPROCHARACTER[] CharacterArray(object OCRZoneIndex, object CellNumber) =>
			CharactersOf(OCRZoneIndex, CellNumber, out _, out _).Select(c => c.Plain()).ToArray();
	}
}
