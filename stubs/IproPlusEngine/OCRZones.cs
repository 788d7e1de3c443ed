// The engine's stand-in: a page's OCR zones (the located zones that recognition reads) and background zones.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class OCRZone : ZoneShape, IOCRZone
	{
		public OCRZone(Page page, List<Rectangle> area, ZoneSettings settings) : base(page)
		{
			rects = area;
			this.settings = settings;
		}

		public ZONETYPE Type => settings.Type;
		public IPRORECT BoundingRect => Area.Ipro(Bounds);
		public RECOGNITIONMODULE Module => settings.Module;
		public FILLINGMETHOD ZoneFillingMethod => settings.ZoneFillingMethod;
		public CHR_FILTER Filter => settings.Filter;
		public string UserDictSection => settings.UserDictSection;
		public bool IgnoreCase => settings.IgnoreCase;
		public bool DisableUserDict => settings.DisableUserDict;
		public bool DisableVerticalDict => settings.DisableVerticalDict;
		public bool DisableSpellLangDict => settings.DisableSpellLangDict;
		public bool DisableCorrection => settings.DisableCorrection;
		public bool DisableUserCheck => settings.DisableUserCheck;
		public bool IgnoreWhiteSpace => settings.IgnoreWhiteSpace;
		public bool CheckFullLines => settings.CheckFullLines;
		public bool IncludePunctuation => settings.IncludePunctuation;
		public bool CorrectProperNames => settings.CorrectProperNames;
		public ITableCells TableCells => Cells;
		public string FormFieldName => settings.FormFieldName;

		/// <summary>True when recognition reads the zone: not a picture, a bar code or a zone marked for no OCR.</summary>
		public bool Readable => Type != ZONETYPE.ZONETYPE_Graphic && Type != ZONETYPE.ZONETYPE_Background &&
			ZoneFillingMethod != FILLINGMETHOD.FM_NO_OCR && ZoneFillingMethod != FILLINGMETHOD.FM_BARCODE && ZoneFillingMethod != FILLINGMETHOD.FM_BARCODE2D;

		public OCRZone CopyFor(Page p) => CopyTo(new OCRZone(p, null, null));
	}

	/// <summary>A page's OCR zones, zero-based, in the order recognition reads them.</summary>
	public class OCRZones : ItemList<IOCRZone>, IOCRZones
	{
		readonly Page page;

		public OCRZones(Page page)
		{
			this.page = page;
		}

		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		public IOCRZone ItemByUniqueID(int ID) => items.FirstOrDefault(z => z.UniqueID == ID);
		public IEnumerable<OCRZone> Zones => items.Cast<OCRZone>();

		public void Set(IEnumerable<OCRZone> zones)
		{
			items.Clear();
			items.AddRange(zones);
		}
	}

	public class BackgroundZone : ZoneShape, IBackgroundZone
	{
		public BackgroundZone(Page page, List<Rectangle> area) : base(page)
		{
			rects = area;
			settings.Type = ZONETYPE.ZONETYPE_Background;
		}

		public ZONETYPE Type => settings.Type;
		public IPRORECT BoundingRect => Area.Ipro(Bounds);
		public BackgroundZone CopyFor(Page p) => new BackgroundZone(p, rects.ToList());
	}

	/// <summary>A page's background zones, zero-based: the connected areas of the page outside its OCR zones.</summary>
	public class BackgroundZones : ItemList<IBackgroundZone>, IBackgroundZones
	{
		readonly Page page;

		public BackgroundZones(Page page)
		{
			this.page = page;
		}

		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		public IBackgroundZone ItemByUniqueID(int ID) => items.FirstOrDefault(z => z.UniqueID == ID);
		public IEnumerable<BackgroundZone> Zones => items.Cast<BackgroundZone>();

		public void Set(IEnumerable<BackgroundZone> zones)
		{
			items.Clear();
			items.AddRange(zones);
		}
	}
}
