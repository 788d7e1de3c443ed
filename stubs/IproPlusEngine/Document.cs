// The engine's stand-in: a document's files, settings, image loading, recognition and statistics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document : IDocument
	{
		public readonly List<Page> pageList = new List<Page>();
		Pages pagesObject;
		Dictionary<string, object> defaults;
		string title;

		public Pages pages => pagesObject ??= new Pages(this);

		public IEngine Engine => engine;
		public IPages Pages => pages;
		public string FileName { get; private set; } = "";
		public string WorkingFileName => FileName;
		public bool Modified { get; set; }
		public int UniqueID => uniqueID;
		public bool Active { get; set; }
		public IStatistics Statistics => new Statistics(this, pageList);

		public IPage ActivePage
		{
			get
			{
				int i = pages.ActivePageIndex;
				return i < 0 ? null : pageList[i];
			}
		}

		public string Title
		{
			get => title ?? (FileName.Length > 0 ? Path.GetFileNameWithoutExtension(FileName) : "Document " + uniqueID);
			set
			{
				title = value;
				Fire<IDocumentEvents>(s => s.FireTitleChanged(this, uniqueID, value));
				((Documents) engine.Documents).TitleChanged(this, value);
			}
		}

		public IMG_CONVERSION Conversion { get; set; }
		public int Brightness { get; set; } = 50;
		public int BrightnessThreshold { get; set; } = 128;
		public IMG_CONVERSION Binarization { get; set; }
		public IMG_INVERT Inversion { get; set; }
		public IMG_RESENH ResEnhancement { get; set; }
		public bool FaxCorrection { get; set; }
		public bool DownSample { get; set; }
		public IMG_ROTATE Rotation { get; set; }
		public bool DespeckleMode { get; set; }
		public IMG_DESKEW Deskew { get; set; }
		public int Slope { get; set; }
		public IMG_DECOMP DecompMethod { get; set; }
		public bool NongriddedTableDetect { get; set; }
		public bool MORFax { get; set; }
		public FILLINGMETHOD DefaultFillingMethod { get; set; }
		public string LanguagePlus { get; set; } = "";
		public CHR_FILTER Filter { get; set; }
		public string FilterPlus { get; set; } = "";
		public HNR_STYLE HNRStyle { get; set; }
		public int HNRBoxHeight { get; set; }
		public int HNRBoxWidth { get; set; }
		public int HNRBoxSpace { get; set; }
		public bool HNRSpaceIncluded { get; set; }
		public RMTRADEOFF TradeOff { get; set; }
		public bool OMRFill { get; set; }
		public OMR_FRAME OMRFrame { get; set; }
		public OMR_SENSE OMRSensitivity { get; set; }
		public bool Check { get; set; }
		public bool Correction { get; set; }
		public RECOGNITIONMODULE DefaultRecognitionModule { get; set; }
		public string MissingSymbol { get; set; } = "^";
		public string RejectionSymbol { get; set; } = "~";
		public IntPtr WindowHandle { get; set; }
		public bool LookForHeaderFooter { get; set; }
		public bool LookForHyperlinks { get; set; }
		public bool KeepOriginalImage { get; set; } = true;
		public int OCRThreadCount { get; set; } = 1;
		public RETAINCOLOR RetainColors { get; set; }
		public bool KeepOCRImage { get; set; }
		public int ZoningFlags { get; set; }
		public bool LegalPleading { get; set; }
		public bool SingleLanguageDetection { get; set; }
		public bool UIMode { get; private set; }

		public void EnableUIMode(bool Enable) => UIMode = Enable;

		static IEnumerable<PropertyInfo> SettingProperties =>
			typeof(IDocument).GetProperties().Where(p => p.CanRead && p.CanWrite && p.PropertyType != typeof(IntPtr) && p.Name != "Title" && p.Name != "Active");

		/// <summary>
		/// The values of the document's settable settings, by name.
		/// </summary>
		Dictionary<string, object> SettingValues() => SettingProperties.ToDictionary(p => p.Name, p => p.GetValue(this, null));

		void ApplySettings(IDictionary<string, object> values)
		{
			foreach (PropertyInfo p in SettingProperties)
				if (values.ContainsKey(p.Name))
					p.SetValue(this, values[p.Name], null);
			Fire<IDocumentEvents>(s => s.FireZoningSettingsChanged(this, uniqueID));
		}

		/// <summary>
		/// Records the settings' initial values for SetDefaults.
		/// </summary>
		void RememberDefaults() => defaults ??= SettingValues();

		public void SetDefaults()
		{
			RememberDefaults();
			Settings.SetDefaults();
			ApplySettings(defaults);
		}

		XElement SettingsXml()
		{
			string tree = Path.GetTempFileName();
			Settings.Save(tree, true, false);
			XElement settingTree = XElement.Load(tree);
			File.Delete(tree);
			return new XElement("settings", new XElement("settingtree", settingTree),
				SettingValues().Select(kv => new XElement("setting", new XAttribute("name", kv.Key), new XAttribute("value", Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)))));
		}

		void ReadSettingsXml(XElement settings)
		{
			var values = new Dictionary<string, object>();
			foreach (XElement s in settings.Elements("setting"))
			{
				PropertyInfo p = typeof(IDocument).GetProperty((string) s.Attribute("name"));
				if (p == null || !SettingProperties.Contains(p))
					continue;
				string v = (string) s.Attribute("value");
				values[p.Name] = p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, v) : Convert.ChangeType(v, p.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
			}
			string tree = Path.GetTempFileName();
			settings.Element("settingtree").Elements().First().Save(tree);
			Settings.Load(tree);
			File.Delete(tree);
			ApplySettings(values);
		}

		public void SaveSettings(string SettingFile) => SettingsXml().Save(SettingFile);

		public void LoadSettings(string SettingFile)
		{
			RememberDefaults();
			ReadSettingsXml(XElement.Load(SettingFile));
		}

		/// <summary>
		/// The pages that a "Pages" argument names: all when it is not given, else one index or an
		/// array of indices.
		/// </summary>
		public List<Page> PagesOf(object Pages)
		{
			if (!Arg.Given(Pages))
				return pageList.ToList();
			if (Pages is IEnumerable list && !(Pages is string))
				return list.Cast<object>().Select(i => (Page) pages[Convert.ToInt32(i)]).ToList();
			return new List<Page> { (Page) pages[Convert.ToInt32(Pages)] };
		}

		/// <summary>
		/// Inserts a page per image of the file (only the page IMAGEINDEX when it is not -1) at
		/// InsertPos (the end when -1) and returns the first of them.
		/// </summary>
		public IPage LoadImage(string FileName, int InsertPos, int IMAGEINDEX)
		{
			if (!File.Exists(FileName))
				throw new FileNotFoundException("The image file does not exist.", FileName);
			var clock = System.Diagnostics.Stopwatch.StartNew();
			var images = ImageIO.Read(FileName);
			if (IMAGEINDEX >= images.Count)
				throw new ArgumentOutOfRangeException("IMAGEINDEX", IMAGEINDEX, "The file has " + images.Count + " pages.");
			var loaded = new List<Page>();
			foreach (int i in IMAGEINDEX < 0 ? Enumerable.Range(0, images.Count) : new[] { IMAGEINDEX })
			{
				loaded.Add(new Page(engine, images[i].image.ToBitmap(), images[i].image.Bpp) { loadTime = (int) clock.ElapsedMilliseconds, originFile = FileName, originPage = i });
				clock.Restart();
			}
			pages.Insert(loaded, InsertPos);
			return loaded[0];
		}

		public void Recognize(object Pages)
		{
			foreach (Page p in PagesOf(Pages))
			{
				bool go = true;
				Fire<IDocumentEvents>(s => s.FireCanContinue(this, uniqueID, ref go));
				if (!go)
					break;
				p.Recognize();
			}
		}

		/// <summary>
		/// Tells the advised sinks that a page's statistics changed.
		/// </summary>
		public void StatisticsChanged(Page p)
		{
			Modified = true;
			Fire<IDocumentEvents>(s => s.FireStatisticsChanged(this, uniqueID));
			pages.StatisticsChanged(p);
		}

		public void ClearModified() => Modified = false;

		public void CleanBuffers()
		{
			foreach (Page p in pageList.Where(p => !KeepOriginalImage && p.original != p.current))
				p.original = p.current;
		}

		/// <summary>
		/// Saves the document (settings, setting tree, custom data, properties, pages with their images
		/// and resolutions, custom data and recognized words) as XML, to
		/// DocName or, when not given, to the file it was opened from or saved to before.
		/// </summary>
		public void Save(object DocName)
		{
			string file = Arg.Given(DocName) ? (string) DocName : FileName;
			if (string.IsNullOrEmpty(file))
				throw new ArgumentException("The document has no file name yet.", "DocName");
			new XElement("document", new XAttribute("title", Title), SettingsXml(), customData.ToXml(),
				properties.Select(kv => new XElement("property", new XAttribute("type", kv.Key), kv.Value)),
				pageList.Select(p => new XElement("page", p.customData.ToXml(),
					new XAttribute("bpp", p.bitsPerPixel), new XAttribute("state", (int) p.PageState), new XAttribute("note", p.Note),
					Png("original", p.original), Png("current", p.current),
					p.words?.Select(w => new XElement("word", new XAttribute("line", w.Line), new XAttribute("conf", w.Confidence),
						new XAttribute("box", w.Box.X + " " + w.Box.Y + " " + w.Box.Width + " " + w.Box.Height), w.Text))))).Save(file);
			FileName = file;
			Modified = false;
			Fire<IDocumentEvents>(s => s.FireDocumentSaved(this, uniqueID));
		}

		static XElement Png(string name, Bitmap b)
		{
			using (var m = new MemoryStream())
			{
				b.Save(m, ImageFormat.Png);
				return new XElement(name, new XAttribute("dpix", b.HorizontalResolution), new XAttribute("dpiy", b.VerticalResolution), Convert.ToBase64String(m.ToArray()));
			}
		}

		static Bitmap FromPng(XElement e)
		{
			var b = new Bitmap(new MemoryStream(Convert.FromBase64String((string) e)));
			b.SetResolution((float) e.Attribute("dpix"), (float) e.Attribute("dpiy"));
			return b;
		}

		public void Open(string DocName)
		{
			XElement d = XElement.Load(DocName);
			Close();
			RememberDefaults();
			ReadSettingsXml(d.Element("settings"));
			title = (string) d.Attribute("title");
			customData.Load(d.Element("customdata"));
			properties.Clear();
			foreach (XElement e in d.Elements("property"))
				properties[(DOCUMENT_PROPERTY) Enum.Parse(typeof(DOCUMENT_PROPERTY), (string) e.Attribute("type"))] = e.Value;
			var loaded = new List<Page>();
			foreach (XElement e in d.Elements("page"))
			{
				var p = new Page(engine, FromPng(e.Element("original")), (int) e.Attribute("bpp")) { Note = (string) e.Attribute("note") };
				p.current = FromPng(e.Element("current"));
				p.customData.Load(e.Element("customdata"));
				if (e.Elements("word").Any())
					p.words = e.Elements("word").Select(w =>
					{
						int[] b = ((string) w.Attribute("box")).Split(' ').Select(int.Parse).ToArray();
						return new Word { Text = w.Value, Line = (int) w.Attribute("line"), Confidence = (int) w.Attribute("conf"), Box = new Rectangle(b[0], b[1], b[2], b[3]) };
					}).ToList();
				p.SetState((PAGESTATE) (int) e.Attribute("state"), true);
				loaded.Add(p);
			}
			pages.Insert(loaded, -1, false);
			FileName = DocName;
			Modified = false;
			Fire<IDocumentEvents>(s => s.FireDocumentLoaded(this, uniqueID));
		}

		/// <summary>
		/// Closes the document: its pages and their undo history are dropped and it has no file any more.
		/// </summary>
		public void Close()
		{
			pageList.Clear();
			pages.ClearHistory();
			FileName = "";
			title = null;
			Modified = false;
			Fire<IDocumentEvents>(s => s.FireDocumentClosed(this, uniqueID));
			((Documents) engine.Documents).Closed(this);
		}

		public ISearchText GetFindText(int Page, int Position, object WordList, FINDTEXTFLAG Flags, int WordEnvLen)
		{
			var words = WordList is string one ? new[] { one } : ((IEnumerable) WordList).Cast<object>().Select(Convert.ToString).ToArray();
			return new SearchText(this, Page, Position, words, Flags, WordEnvLen);
		}
	}
}
