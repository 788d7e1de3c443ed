// The engine's stand-in: a page's user zones (areas of rectangles with recognition settings) and zone templates.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// The recognition settings that a zone carries from the user zone to the OCR zone.
	/// </summary>
	public class ZoneSettings
	{
		public ZONETYPE Type;
		public RECOGNITIONMODULE Module;
		public FILLINGMETHOD ZoneFillingMethod;
		public CHR_FILTER Filter;
		public string UserDictSection = "";
		public string FormFieldName = "";
		public bool IgnoreCase, DisableUserDict, DisableVerticalDict, DisableSpellLangDict, DisableCorrection, DisableUserCheck,
			IgnoreWhiteSpace, CheckFullLines, IncludePunctuation, CorrectProperNames;

		public ZoneSettings Copy() => (ZoneSettings) MemberwiseClone();

		static readonly FieldInfo[] Fields = typeof(ZoneSettings).GetFields();

		public void Write(XElement e)
		{
			foreach (FieldInfo f in Fields)
			{
				object v = f.GetValue(this);
				e.SetAttributeValue(f.Name, v is Enum ? Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture));
			}
		}

		public void Read(XElement e)
		{
			foreach (FieldInfo f in Fields)
			{
				string v = (string) e.Attribute(f.Name);
				if (v != null)
					f.SetValue(this, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, long.Parse(v, CultureInfo.InvariantCulture)) : Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}

	/// <summary>
	/// A zone's area on its page and the members that user, OCR and background zones share.
	/// </summary>
	public abstract class ZoneShape
	{
		public readonly Page page;
		public readonly int uniqueID;
		public List<Rectangle> rects = new List<Rectangle>();
		public ZoneSettings settings = new ZoneSettings();
		public TableCells cells;
		List<Point> outline;

		protected ZoneShape(Page page)
		{
			this.page = page;
			uniqueID = page.engine.NewUniqueID();
		}

		public Rectangle Bounds => Area.Bounds(rects);
		public TableCells Cells => cells ??= new TableCells(this);

		/// <summary>Replaces the area; a table grid follows it.</summary>
		public void SetArea(List<Rectangle> area)
		{
			Rectangle old = Bounds;
			rects = area;
			outline = null;
			cells?.Fit(old);
		}

		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		public int UniqueID => uniqueID;
		public int RectCount => rects.Count;
		public int PointCount => (outline ??= Area.Outline(rects)).Count;

		public IPRORECT Rect(int Index)
		{
			if (Index < 0 || Index >= rects.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "The zone has " + rects.Count + " rectangles.");
			return Area.Ipro(rects[Index]);
		}

		public IPROPOINT Point(int Index)
		{
			outline ??= Area.Outline(rects);
			if (Index < 0 || Index >= outline.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "The zone's outline has " + outline.Count + " points.");
			return new IPROPOINT { x = outline[Index].X, y = outline[Index].Y };
		}

		/// <summary>Copies the area, settings and grid into another zone.</summary>
		protected T CopyTo<T>(T z) where T : ZoneShape
		{
			z.rects = rects.ToList();
			z.settings = settings.Copy();
			z.cells = cells?.CopyFor(z);
			return z;
		}
	}

	public class UserZone : ZoneShape, IUserZone
	{
		public bool selected;

		public UserZone(Page page, ZONETYPE type) : base(page)
		{
			settings.Type = type;
		}

		void Edit(Action change)
		{
			change();
			page.UserZonesEdited();
		}

		void Edit(List<Rectangle> area) => Edit(() => SetArea(area));

		public ZONETYPE Type { get => settings.Type; set => Edit(() => settings.Type = value); }
		public RECOGNITIONMODULE Module { get => settings.Module; set => Edit(() => settings.Module = value); }
		public FILLINGMETHOD ZoneFillingMethod { get => settings.ZoneFillingMethod; set => Edit(() => settings.ZoneFillingMethod = value); }
		public CHR_FILTER Filter { get => settings.Filter; set => Edit(() => settings.Filter = value); }
		public string UserDictSection { get => settings.UserDictSection; set => Edit(() => settings.UserDictSection = value ?? ""); }
		public string FormFieldName { get => settings.FormFieldName; set => Edit(() => settings.FormFieldName = value ?? ""); }
		public bool IgnoreCase { get => settings.IgnoreCase; set => Edit(() => settings.IgnoreCase = value); }
		public bool DisableUserDict { get => settings.DisableUserDict; set => Edit(() => settings.DisableUserDict = value); }
		public bool DisableVerticalDict { get => settings.DisableVerticalDict; set => Edit(() => settings.DisableVerticalDict = value); }
		public bool DisableSpellLangDict { get => settings.DisableSpellLangDict; set => Edit(() => settings.DisableSpellLangDict = value); }
		public bool DisableCorrection { get => settings.DisableCorrection; set => Edit(() => settings.DisableCorrection = value); }
		public bool DisableUserCheck { get => settings.DisableUserCheck; set => Edit(() => settings.DisableUserCheck = value); }
		public bool IgnoreWhiteSpace { get => settings.IgnoreWhiteSpace; set => Edit(() => settings.IgnoreWhiteSpace = value); }
		public bool CheckFullLines { get => settings.CheckFullLines; set => Edit(() => settings.CheckFullLines = value); }
		public bool IncludePunctuation { get => settings.IncludePunctuation; set => Edit(() => settings.IncludePunctuation = value); }
		public bool CorrectProperNames { get => settings.CorrectProperNames; set => Edit(() => settings.CorrectProperNames = value); }
		public bool Selected { get => selected; set => selected = value; }
		public ITableCells TableCells => Cells;

		/// <summary>The box around the zone; setting it moves and stretches the zone into the new box.</summary>
		public IPRORECT BoundingRect
		{
			get => Area.Ipro(Bounds);
			set => Edit(Area.Map(rects, Bounds, Area.Rect(value)));
		}

		public void AddRect(ref IPRORECT Rect) => Edit(Area.Combine(rects.Concat(new[] { Area.Rect(Rect) }), new Rectangle[0]));
		public void SubRect(ref IPRORECT Rect) => Edit(Area.Combine(rects, new[] { Area.Rect(Rect) }));

		public void Shift(ref IPROPOINT Shift)
		{
			int dx = Shift.x, dy = Shift.y;
			Edit(rects.Select(r => new Rectangle(r.X + dx, r.Y + dy, r.Width, r.Height)).ToList());
		}

		/// <summary>Scales the zone's coordinates (from the page's origin) by Percent / 100.</summary>
		public void Scale(float Percent)
		{
			if (Percent <= 0)
				throw new ArgumentOutOfRangeException("Percent", Percent, "The scale must be positive.");
			Edit(Area.Scale(rects, Percent / 100.0));
		}

		public UserZone CopyFor(Page p) => CopyTo(new UserZone(p, Type) { selected = selected });

		public XElement ToXml()
		{
			var e = new XElement("Zone");
			settings.Write(e);
			foreach (Rectangle r in rects)
				e.Add(new XElement("Rect", new XAttribute("left", r.Left), new XAttribute("top", r.Top), new XAttribute("right", r.Right), new XAttribute("bottom", r.Bottom)));
			if (cells != null)
				e.Add(cells.ToXml());
			return e;
		}

		public static UserZone FromXml(Page p, XElement e, double scale)
		{
			var z = new UserZone(p, ZONETYPE.ZONETYPE_Undefined);
			z.settings.Read(e);
			int S(XElement r, string name) => (int) Math.Round((int) r.Attribute(name) * scale);
			z.rects = Area.Combine(e.Elements("Rect").Select(r => Rectangle.FromLTRB(S(r, "left"), S(r, "top"), S(r, "right"), S(r, "bottom"))), new Rectangle[0]);
			if (e.Element("Grid") != null)
				z.cells = IproPlusEngine.TableCells.FromXml(z, e.Element("Grid"), scale);
			return z;
		}
	}

	/// <summary>
	/// A page's user zones (zero-based). A zone template is a plain XML file (or custom data of
	/// type CD_ZONETEMPLATE in the document) holding the zones and the resolution they were drawn at.
	/// </summary>
	public class UserZones : ItemList<IUserZone>, IUserZones
	{
		readonly Page page;

		public UserZones(Page page)
		{
			this.page = page;
		}

		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		IEnumerable<UserZone> Zones => items.Cast<UserZone>();

		void Edited() => page.UserZonesEdited();

		public IUserZone Add(ZONETYPE Type, int Index)
		{
			if (Index < -1 || Index > items.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "Zones can be added at 0 to " + items.Count + ", or -1 for the end.");
			var z = new UserZone(page, Type);
			items.Insert(Index < 0 ? items.Count : Index, z);
			Edited();
			return z;
		}

		public void Remove(object Item)
		{
			items.RemoveAt(Position(Item));
			Edited();
		}

		public void RemoveAll()
		{
			items.Clear();
			Edited();
		}

		public void ShiftZones(ref IPROPOINT Shift)
		{
			foreach (UserZone z in Zones)
				z.Shift(ref Shift);
		}

		public void ScaleZones(float Percent)
		{
			foreach (UserZone z in Zones)
				z.Scale(Percent);
		}

		public IUserZone ItemByUniqueID(int ID) => Zones.FirstOrDefault(z => z.uniqueID == ID);

		public void SelectAll()
		{
			foreach (UserZone z in Zones)
				z.selected = true;
		}

		public void DeselectAll()
		{
			foreach (UserZone z in Zones)
				z.selected = false;
		}

		/// <summary>Writes the zones as a template: to the file, or (ToFile false) into the document under that name.</summary>
		public void SaveTemplate(string FileName, bool ToFile)
		{
			if (string.IsNullOrEmpty(FileName))
				throw new ArgumentException("The template needs a name.", "FileName");
			var x = new XElement("ZoneTemplate", new XAttribute("dpi", page.current.HorizontalResolution.ToString(CultureInfo.InvariantCulture)),
				new XAttribute("width", page.current.Width), new XAttribute("height", page.current.Height), Zones.Select(z => z.ToXml()));
			if (ToFile)
				x.Save(FileName);
			else
				page.DocumentForZoneTemplates().CDSetData(CD_TYPE.CD_ZONETEMPLATE, FileName, x.ToString());
		}

		/// <summary>
		/// Puts back the zones of the page's zone template (the one last applied to it, else the
		/// document's); false when there is none.
		/// </summary>
		public bool RestoreUserZones() => page.RestoreZoneTemplate();

		/// <summary>Replaces the zones by a template's, scaled from its resolution to the page's.</summary>
		public void Load(XElement template)
		{
			float dpi = float.Parse((string) template.Attribute("dpi") ?? "0", CultureInfo.InvariantCulture);
			double scale = dpi > 0 ? page.current.HorizontalResolution / dpi : 1;
			items.Clear();
			items.AddRange(template.Elements("Zone").Select(e => UserZone.FromXml(page, e, scale)));
			Edited();
		}

		/// <summary>A template by name: from the document's custom data (Embedded) or from a file.</summary>
		public static XElement ReadTemplate(Document document, string name, bool embedded)
		{
			if (!embedded)
				return XElement.Load(name);
			if (document == null)
				throw new InvalidOperationException("The page is in no document to take an embedded zone template from.");
			object data = document.CDGetData(CD_TYPE.CD_ZONETEMPLATE, name);
			return data is byte[] bytes ? XElement.Load(new MemoryStream(bytes)) : XElement.Parse(Convert.ToString(data, CultureInfo.InvariantCulture));
		}

		public void CopyTo(UserZones to)
		{
			to.items.AddRange(Zones.Select(z => z.CopyFor(to.page)));
		}
	}
}
