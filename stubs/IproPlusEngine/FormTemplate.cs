// The engine's stand-in: a form template (a page fingerprint and a copy of the page's user zones).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A form template: the size and a 16×16 grey thumbnail of the page it was made from, and its
	/// user zones (kept on a blank page of the template's size).
	/// </summary>
	public class FormTemplate : IFormTemplate
	{
		const int Side = 16;
		readonly Engine engine;
		readonly IntPtr uniqueID;
		internal FormTemplateLibrary library;
		string name = "", folder = "";
		int page = 1;
		int width, height;
		byte[] thumb;
		Page zonePage;

		internal FormTemplate(Engine engine, string name)
		{
			this.engine = engine;
			this.name = name ?? "";
			uniqueID = new IntPtr(engine.NewUniqueID());
		}

		/// <summary>
		/// A template with the fingerprint and user zones of a page.
		/// </summary>
		internal static FormTemplate FromPage(Page p, string name)
		{
			var t = new FormTemplate(p.engine, name);
			t.Take(p);
			return t;
		}

		public IEngine Engine => engine;
		public IntPtr UniqueID => uniqueID;
		public bool Editable => library == null || library.Editable;
		public IFormTemplateLibrary Library => library;
		public IUserZones UserZones => ((IPage) zonePage).UserZones;

		public string Name
		{
			get => name;
			set
			{
				Edit();
				if (name == (value ?? ""))
					return;
				name = value ?? "";
				library?.Changed(this, s => s.FireTemplateNameChanged(this, uniqueID, name));
			}
		}

		public string Folder
		{
			get => folder;
			set
			{
				Edit();
				if (folder == (value ?? ""))
					return;
				folder = value ?? "";
				library?.Changed(this, s => s.FireTemplateFolderChanged(this, uniqueID, folder));
			}
		}

		public int Page
		{
			get => page;
			set
			{
				Edit();
				if (page == value)
					return;
				page = value;
				library?.Changed(this, s => s.FireTemplatePageChanged(this, uniqueID, page));
			}
		}

		void Edit()
		{
			if (!Editable)
				throw new InvalidOperationException("The form template library is read-only.");
		}

		/// <summary>
		/// Replaces the page's user zones by the template's (scaled to the page's size) and records
		/// the template as the page's applied one, with the fingerprint similarity as confidence.
		/// </summary>
		public void Apply(IPage Page) => ApplyTo((Page) Page, Confidence((Page) Page));

		internal void ApplyTo(Page p, int confidence)
		{
			IUserZones zones = ((IPage) p).UserZones;
			zones.RemoveAll();
			AddZones(ZonesXml(), zones, (double) p.current.Width / width, (double) p.current.Height / height);
			p.appliedTemplate = name;
			p.appliedConfidence = confidence;
			p.appliedPage = page;
		}

		/// <summary>
		/// Writes the template as an XML file, or embeds it in the document under that name.
		/// </summary>
		public void Save(string Template, IDocument EmbeddingDocument)
		{
			if (EmbeddingDocument != null)
				((Document) EmbeddingDocument).embedded["template:" + Template] = ToXml();
			else
				ToXml().Save(Template);
		}

		/// <summary>
		/// A template saved by Save: from the document's embedded templates, or from an XML file.
		/// </summary>
		internal static FormTemplate Load(Engine engine, string template, Document embedding)
		{
			XElement x;
			if (embedding != null)
			{
				if (!embedding.embedded.TryGetValue("template:" + template, out x))
					throw new ArgumentException("The document has no embedded form template '" + template + "'.");
			}
			else
				x = XElement.Load(template);
			return FromXml(engine, x);
		}

		/// <summary>
		/// Makes a copy of this template the page's own form template.
		/// </summary>
		public void SaveToPage(IPage Page) => ((Page) Page).formTemplate = FromXml(engine, ToXml());

		/// <summary>
		/// Takes the fingerprint and zones of the page's own form template, or of the page itself
		/// when it has none.
		/// </summary>
		public void LoadFromPage(IPage Page)
		{
			Edit();
			var p = (Page) Page;
			if (p.formTemplate != null)
				Read(p.formTemplate.ToXml());
			else
				Take(p);
			library?.Changed(this, null);
		}

		void Take(Page p)
		{
			width = p.current.Width;
			height = p.current.Height;
			thumb = Thumbnail(p.current);
			NewZonePage();
			AddZones(ZonesXml(((IPage) p).UserZones), UserZones, 1, 1);
		}

		void NewZonePage()
		{
			using (var blank = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format1bppIndexed))
				zonePage = new Page(engine, blank, 1);
		}

		/// <summary>
		/// How much the page looks like the template, 0 to 100: the correlation of the two
		/// thumbnails, scaled down by the difference of the aspect ratios.
		/// </summary>
		internal int Confidence(Page p)
		{
			double a = (double) width / height, b = (double) p.current.Width / p.current.Height;
			return (int) Math.Round(100 * Math.Max(0, Correlation(thumb, Thumbnail(p.current))) * Math.Min(a, b) / Math.Max(a, b));
		}

		/// <summary>
		/// The bitmap reduced to Side×Side grey levels, each the mean of its block of pixels.
		/// </summary>
		internal static byte[] Thumbnail(Bitmap image)
		{
			int w = image.Width, h = image.Height;
			var sum = new double[Side * Side];
			var count = new int[Side * Side];
			using (Bitmap rgb = image.Clone(new Rectangle(0, 0, w, h), PixelFormat.Format24bppRgb))
			{
				BitmapData data = rgb.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				var row = new byte[data.Stride];
				for (int y = 0; y < h; y++)
				{
					Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
					int cy = y * Side / h;
					for (int x = 0; x < w; x++)
					{
						int c = cy * Side + x * Side / w;
						sum[c] += (row[3 * x] * 0.114 + row[3 * x + 1] * 0.587 + row[3 * x + 2] * 0.299);
						count[c]++;
					}
				}
				rgb.UnlockBits(data);
			}
			return sum.Select((s, i) => (byte) Math.Round(count[i] == 0 ? 255 : s / count[i])).ToArray();
		}

		/// <summary>
		/// The correlation of two thumbnails (1 for the same picture); two flat ones compare by their
		/// grey level.
		/// </summary>
		internal static double Correlation(byte[] a, byte[] b)
		{
			double ma = a.Average(v => (double) v), mb = b.Average(v => (double) v), ab = 0, aa = 0, bb = 0;
			for (int i = 0; i < a.Length; i++)
			{
				ab += (a[i] - ma) * (b[i] - mb);
				aa += (a[i] - ma) * (a[i] - ma);
				bb += (b[i] - mb) * (b[i] - mb);
			}
			if (aa == 0 && bb == 0)
				return 1 - Math.Abs(ma - mb) / 255;
			return aa == 0 || bb == 0 ? 0 : ab / Math.Sqrt(aa * bb);
		}

		internal XElement ToXml()
		{
			return new XElement("FormTemplate",
				new XAttribute("Name", name), new XAttribute("Folder", folder), new XAttribute("Page", page),
				new XAttribute("Width", width), new XAttribute("Height", height),
				new XAttribute("Thumbnail", BitConverter.ToString(thumb).Replace("-", "")),
				ZonesXml());
		}

		internal static FormTemplate FromXml(Engine engine, XElement x)
		{
			var t = new FormTemplate(engine, (string) x.Attribute("Name"));
			t.folder = (string) x.Attribute("Folder") ?? "";
			t.page = (int?) x.Attribute("Page") ?? 1;
			t.Read(x);
			return t;
		}

		void Read(XElement x)
		{
			width = (int) x.Attribute("Width");
			height = (int) x.Attribute("Height");
			string hex = (string) x.Attribute("Thumbnail");
			thumb = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
			NewZonePage();
			AddZones(x.Element("Zones"), UserZones, 1, 1);
		}

		XElement ZonesXml() => ZonesXml(UserZones);

		/// <summary>
		/// The zones as XML: each zone's rectangles and its settable plain properties.
		/// </summary>
		static XElement ZonesXml(IUserZones zones)
		{
			var x = new XElement("Zones");
			foreach (IUserZone z in zones)
			{
				var e = new XElement("Zone");
				foreach (PropertyInfo p in ZoneProperties)
				{
					object v = p.GetValue(z);
					e.Add(new XAttribute(p.Name, v is Enum ? Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture)));
				}
				for (int i = 0; i < z.RectCount; i++)
				{
					IPRORECT r = z.Rect(i);
					e.Add(new XElement("Rect", new XAttribute("Left", r.left), new XAttribute("Top", r.top), new XAttribute("Right", r.right), new XAttribute("Bottom", r.bottom)));
				}
				x.Add(e);
			}
			return x;
		}

		static void AddZones(XElement x, IUserZones zones, double sx, double sy)
		{
			foreach (XElement e in x.Elements("Zone"))
			{
				IUserZone z = zones.Add((ZONETYPE) (int) e.Attribute("Type"), zones.Count);
				foreach (XElement r in e.Elements("Rect"))
				{
					var rect = new IPRORECT
					{
						left = (int) Math.Round((int) r.Attribute("Left") * sx),
						top = (int) Math.Round((int) r.Attribute("Top") * sy),
						right = (int) Math.Round((int) r.Attribute("Right") * sx),
						bottom = (int) Math.Round((int) r.Attribute("Bottom") * sy),
					};
					z.AddRect(ref rect);
				}
				foreach (PropertyInfo p in ZoneProperties)
				{
					string v = (string) e.Attribute(p.Name);
					if (v != null)
						p.SetValue(z, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, long.Parse(v, CultureInfo.InvariantCulture)) : Convert.ChangeType(v, p.PropertyType, CultureInfo.InvariantCulture));
				}
			}
		}

		/// <summary>
		/// The zone properties a template keeps: the settable strings, flags and enums.
		/// </summary>
		static readonly PropertyInfo[] ZoneProperties = typeof(IUserZone).GetProperties()
			.Where(p => p.CanWrite && p.Name != "Selected" && (p.PropertyType == typeof(string) || p.PropertyType == typeof(bool) || p.PropertyType.IsEnum))
			.ToArray();
	}
}
