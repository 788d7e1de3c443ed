// The engine's stand-in: the virtual scanner, whose sheets are the image files of a folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A virtual scanner. Its sheets are the image files of its folder, sorted by name (every image
	/// of a file becomes a page); the folder comes from Init or a settings file, else from the
	/// IPROPLUS_SCAN_FOLDER environment variable, else from the scanner configuration file. Sizes
	/// are in 1/1000 inch. A scan turns, crops (paper size, scan area), rescales (resolution) and
	/// converts (brightness, contrast, dropout, colour mode) each sheet. Clones made for a setting
	/// manager share the device (folder, feeder position, reservation) and keep their own settings.
	/// </summary>
	public class Scanner : EventSource, IScanner
	{
		public const string FolderVariable = "IPROPLUS_SCAN_FOLDER";
		static readonly string[] Extensions = { ".bmp", ".png", ".jpg", ".jpeg", ".gif", ".tif", ".tiff" };

		readonly Engine engine;
		readonly Scanners scanners;
		readonly Scanner device;
		readonly ISettingManager settingManager;
		readonly Dictionary<string, int> values = new Dictionary<string, int>();
		string folder;
		int feed;
		Scanner reservedBy;
		bool initialized, scanning, selected;

		public Scanner(Engine engine, Scanners scanners, Scanner device = null, ISettingManager settingManager = null)
		{
			this.engine = engine;
			this.scanners = scanners;
			this.device = device ?? this;
			this.settingManager = settingManager;
			SetDefaults();
		}

		public string Name => "Folder Scanner";
		public string Version => typeof(Scanner).Assembly.GetName().Version.ToString();
		public bool Initialized => device.initialized;
		public bool Scanning => device.scanning;
		public IEngine Engine => engine;

		public RSDST AvailableUIModes => RSDST.RSDST_NOUI;
		public RSDPS AvailablePaperSources => RSDPS.RSDPS_FLATBED | RSDPS.RSDPS_ADF;
		public RSDPS AvailableADFModes => RSDPS.RSDPS_ADF | RSDPS.RSDPS_ADF_SINGLE;
		public RSDDX AvailableDuplexModes => RSDDX.RSDDX_SIMPLEX | RSDDX.RSDDX_DUPLEX;
		public RSDRS AvailableResolutions => (RSDRS) ((int) RSDRS.RSDRS_ANY * 2 - 1);
		public RSDOR AvailableOrientations => RSDOR.RSDOR_PORTRAIT | RSDOR.RSDOR_LANDSCAPE;
		public RSDII AvailableColorModes => RSDII.RSDII_BW | RSDII.RSDII_GRAY | RSDII.RSDII_COLOR;
		public RSDLC AvailableDropouts => RSDLC.RSDLC_RED | RSDLC.RSDLC_GREEN | RSDLC.RSDLC_BLUE;
		public bool AvailableAutoBrightness => false;
		public bool PaperSizeAdjustable => true;
		public bool MarginsAdjustable => true;

		public RSDPS PaperSource { get => (RSDPS) values["PaperSource"]; set => values["PaperSource"] = Choice((int) value, (int) AvailablePaperSources, false); }
		public RSDPS ADFMode { get => (RSDPS) values["ADFMode"]; set => values["ADFMode"] = Choice((int) value, (int) AvailableADFModes, false); }
		public RSDDX DuplexMode { get => (RSDDX) values["DuplexMode"]; set => values["DuplexMode"] = Choice((int) value, (int) AvailableDuplexModes, false); }
		public RSDOR Orientation { get => (RSDOR) values["Orientation"]; set => values["Orientation"] = Choice((int) value, (int) AvailableOrientations, false); }
		public RSDII ColorMode { get => (RSDII) values["ColorMode"]; set => values["ColorMode"] = Choice((int) value, (int) AvailableColorModes, false); }
		public RSDLC Dropout { get => (RSDLC) values["Dropout"]; set => values["Dropout"] = Choice((int) value, (int) AvailableDropouts, true); }

		/// <summary>One mode of the available set (or none, where allowed); anything else throws.</summary>
		static int Choice(int value, int available, bool noneAllowed)
		{
			if (value == 0 ? !noneAllowed : (value & (value - 1)) != 0 || (value & ~available) != 0)
				throw new ArgumentException("The scanner does not offer the mode " + value + ".");
			return value;
		}

		/// <summary>Any resolution from 75 to 1200 dpi.</summary>
		public int Resolution
		{
			get => values["Resolution"];
			set => values["Resolution"] = value >= 75 && value <= 1200 ? value : throw new ArgumentOutOfRangeException("Resolution", value, "The scanner scans at 75 to 1200 dpi.");
		}

		public int BrightnessMax => 255;
		public int BrightnessDefault => 128;
		public int ContrastMax => 255;
		public int ContrastDefault => 128;
		public int GetBrightness(bool Percent) => Percent ? (values["Brightness"] * 100 + 127) / 255 : values["Brightness"];
		public void SetBrightness(bool Percent, int Brightness) => values["Brightness"] = Level(Percent, Brightness);
		public int GetContrast(bool Percent) => Percent ? (values["Contrast"] * 100 + 127) / 255 : values["Contrast"];
		public void SetContrast(bool Percent, int Contrast) => values["Contrast"] = Level(Percent, Contrast);

		static int Level(bool percent, int value)
		{
			if (value < 0 || value > (percent ? 100 : 255))
				throw new ArgumentOutOfRangeException("value", value, percent ? "A percentage is 0 to 100." : "The level is 0 to 255.");
			return percent ? (value * 255 + 50) / 100 : value;
		}

		public RSDAS ADFStatus => !Initialized ? RSDAS.RSDAS_NOTAVAILABLE : device.feed < Files().Count ? RSDAS.RSDAS_LOADED : RSDAS.RSDAS_EMPTY;

		public void SetDefaults()
		{
			values["Resolution"] = 300;
			values["ColorMode"] = (int) RSDII.RSDII_COLOR;
			values["PaperSource"] = (int) RSDPS.RSDPS_ADF;
			values["ADFMode"] = (int) RSDPS.RSDPS_ADF;
			values["DuplexMode"] = (int) RSDDX.RSDDX_SIMPLEX;
			values["Orientation"] = (int) RSDOR.RSDOR_PORTRAIT;
			values["Dropout"] = 0;
			values["Brightness"] = BrightnessDefault;
			values["Contrast"] = ContrastDefault;
			values["UIMode"] = (int) RSDST.RSDST_NOUI;
			values["UIModeKeep"] = 0;
			foreach (string k in new[] { "PaperWidth", "PaperHeight", "AreaLeft", "AreaTop", "AreaWidth", "AreaHeight" })
				values[k] = 0;
		}

		/// <summary>The folder whose image files are the sheets.</summary>
		public string Folder => device.folder ?? Environment.GetEnvironmentVariable(FolderVariable) ?? scanners.ConfiguredFolder(Name);

		/// <summary>The image files of the folder, sorted by name; a missing or empty folder throws.</summary>
		List<string> Files()
		{
			string dir = Folder;
			if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
				throw new DirectoryNotFoundException("The scanner's folder does not exist (set " + FolderVariable + "): \"" + dir + "\".");
			var files = Directory.GetFiles(dir).Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase).ToList();
			if (files.Count == 0)
				throw new InvalidOperationException("The scanner's folder holds no image files: \"" + dir + "\".");
			return files;
		}

		/// <summary>
		/// Runs work now (errors are reported to done and thrown) or on a thread (errors are
		/// reported to done only); done gets 0 or the error's HRESULT.
		/// </summary>
		void Run(bool async, Action work, Action<int> done)
		{
			if (async)
			{
				new Thread(() =>
				{
					int code = 0;
					try { work(); }
					catch (Exception e) { code = e.HResult; }
					done(code);
				}) { IsBackground = true }.Start();
				return;
			}
			try { work(); }
			catch (Exception e) { done(e.HResult); throw; }
			done(0);
		}

		/// <summary>
		/// FileName names the folder (a directory) or a settings file to load; when empty the
		/// folder is found as the class summary says.
		/// </summary>
		public void Init(bool Asynchronously, string FileName)
		{
			Run(Asynchronously, () =>
			{
				if (!string.IsNullOrEmpty(FileName))
				{
					if (Directory.Exists(FileName))
						device.folder = Path.GetFullPath(FileName);
					else
						LoadSettings(FileName);
				}
				Files();
				device.feed = 0;
				device.initialized = true;
			}, code => Fire<IScannerEvents>(s => s.FireScanInitFinished(this, code)));
		}

		public XElement ToXml()
		{
			return new XElement("scanner", new XAttribute("name", Name), new XAttribute("folder", Folder ?? ""),
				values.Select(v => new XElement("setting", new XAttribute("name", v.Key), new XAttribute("value", v.Value))));
		}

		public void FromXml(XElement e)
		{
			string f = (string) e.Attribute("folder");
			if (!string.IsNullOrEmpty(f))
				device.folder = f;
			foreach (XElement s in e.Elements("setting").Where(s => values.ContainsKey((string) s.Attribute("name"))))
				values[(string) s.Attribute("name")] = (int) s.Attribute("value");
		}

		public void SaveSettings(string FileName) => ToXml().Save(FileName);

		/// <summary>Reads a file of SaveSettings, or this scanner's entry in a file of Scanners.SaveSettings.</summary>
		public void LoadSettings(string FileName)
		{
			XElement root = XDocument.Load(FileName).Root;
			XElement mine = root.Name == "scanner" ? root : root.Elements("scanner").FirstOrDefault(e => (string) e.Attribute("name") == Name);
			FromXml(mine ?? throw new ArgumentException("The file holds no settings of " + Name + ".", "FileName"));
		}

		public void ResetScanner()
		{
			SetDefaults();
			device.feed = 0;
			device.scanning = false;
		}

		public void ReserveScanner()
		{
			if (device.reservedBy != null && device.reservedBy != this)
				throw new InvalidOperationException("The scanner is reserved by another user.");
			device.reservedBy = this;
		}

		public void ReleaseScanner()
		{
			if (device.reservedBy != this)
				throw new InvalidOperationException("This scanner object has not reserved the scanner.");
			device.reservedBy = null;
		}

		public RSDST GetUIMode(out bool Keep)
		{
			Keep = values["UIModeKeep"] != 0;
			return (RSDST) values["UIMode"];
		}

		public void SetUIMode(RSDST UIMode, bool Keep)
		{
			values["UIMode"] = Choice((int) UIMode, (int) AvailableUIModes, false);
			values["UIModeKeep"] = Keep ? 1 : 0;
		}

		public void GetFlatbedSize(out int Width, out int Height) { Width = 8500; Height = 11693; }
		public void GetADFSize(out int Width, out int Height) { Width = 8500; Height = 14000; }
		public void GetTransparencySize(out int Width, out int Height) { Width = 0; Height = 0; }

		public void GetScannerSize(out int Width, out int Height)
		{
			GetFlatbedSize(out int fw, out int fh);
			GetADFSize(out int aw, out int ah);
			Width = Math.Max(fw, aw);
			Height = Math.Max(fh, ah);
		}

		void SourceSize(RSDPS source, out int Width, out int Height)
		{
			Width = Height = 0;
			if (source.HasFlag(RSDPS.RSDPS_FLATBED))
				GetFlatbedSize(out Width, out Height);
			else if (source.HasFlag(RSDPS.RSDPS_ADF))
				GetADFSize(out Width, out Height);
			else if (source.HasFlag(RSDPS.RSDPS_TRANSPARENCY))
				GetTransparencySize(out Width, out Height);
		}

		/// <summary>The size of a standard paper in 1/1000 inch.</summary>
		public static void StandardSize(RSDPP PaperSize, out int Width, out int Height)
		{
			double[] mm = PaperSize switch
			{
				RSDPP.RSDPP_A3 => new[] { 297.0, 420 },
				RSDPP.RSDPP_A4 => new[] { 210.0, 297 },
				RSDPP.RSDPP_A5 => new[] { 148.0, 210 },
				RSDPP.RSDPP_A6 => new[] { 105.0, 148 },
				RSDPP.RSDPP_B4 => new[] { 250.0, 353 },
				RSDPP.RSDPP_B5 => new[] { 176.0, 250 },
				RSDPP.RSDPP_LETTER => new[] { 215.9, 279.4 },
				RSDPP.RSDPP_LEGAL => new[] { 215.9, 355.6 },
				RSDPP.RSDPP_EXECUTIVE => new[] { 184.15, 266.7 },
				RSDPP.RSDPP_TABLOID => new[] { 279.4, 431.8 },
				RSDPP.RSDPP_BUSINESSCARD => new[] { 88.9, 50.8 },
				_ => throw new ArgumentException("Not a standard paper size: " + PaperSize + ".", "PaperSize"),
			};
			Width = (int) Math.Round(mm[0] * 1000 / 25.4);
			Height = (int) Math.Round(mm[1] * 1000 / 25.4);
		}

		/// <summary>RSDPP_CUSTOM gives the paper size set now.</summary>
		public void GetStandardPaperSize(RSDPP PaperSize, out int Width, out int Height)
		{
			if (PaperSize == RSDPP.RSDPP_CUSTOM)
				GetPaperSize(out Width, out Height);
			else
				StandardSize(PaperSize, out Width, out Height);
		}

		/// <summary>True when the paper fits one of the sources (any source when none is given).</summary>
		public bool IsPaperSizeSupported(RSDPP PaperSize, bool Portrait, RSDPS PaperSource)
		{
			GetStandardPaperSize(PaperSize, out int w, out int h);
			if (!Portrait)
				(w, h) = (h, w);
			var sources = new[] { RSDPS.RSDPS_FLATBED, RSDPS.RSDPS_ADF, RSDPS.RSDPS_TRANSPARENCY }
				.Where(s => PaperSource == RSDPS.RSDPS_NONE || PaperSource.HasFlag(s));
			return w > 0 && h > 0 && sources.Any(s => { SourceSize(s, out int sw, out int sh); return w <= sw && h <= sh; });
		}

		public RSDSUPPORTEDPAPER[] SupportedPapers(RSDPS PaperSource)
		{
			return Enum.GetValues(typeof(RSDPP)).Cast<RSDPP>().Where(p => p != RSDPP.RSDPP_CUSTOM && IsPaperSizeSupported(p, true, PaperSource))
				.Select(p => { StandardSize(p, out int w, out int h); return new RSDSUPPORTEDPAPER { PaperSize = p, Width = w, Height = h }; }).ToArray();
		}

		/// <summary>0 x 0 means the sheet's own size; other sizes must fit the current paper source.</summary>
		public void SetPaperSize(int Width, int Height)
		{
			SourceSize(PaperSource, out int sw, out int sh);
			if (!(Width == 0 && Height == 0) && (Width <= 0 || Height <= 0 || Width > sw || Height > sh))
				throw new ArgumentOutOfRangeException("Width", Width + " x " + Height, "The paper does not fit the paper source (" + sw + " x " + sh + ").");
			values["PaperWidth"] = Width;
			values["PaperHeight"] = Height;
		}

		public void GetPaperSize(out int Width, out int Height)
		{
			Width = values["PaperWidth"];
			Height = values["PaperHeight"];
		}

		/// <summary>A width or height of 0 means the whole paper; the area must lie on the paper when a paper size is set.</summary>
		public void SetScanArea(int left, int top, int Width, int Height)
		{
			GetPaperSize(out int pw, out int ph);
			if (left < 0 || top < 0 || Width < 0 || Height < 0 || pw > 0 && (left + Width > pw || top + Height > ph))
				throw new ArgumentOutOfRangeException("left", left + ", " + top + ", " + Width + " x " + Height, "The scan area must lie on the paper.");
			values["AreaLeft"] = left;
			values["AreaTop"] = top;
			values["AreaWidth"] = Width;
			values["AreaHeight"] = Height;
		}

		public void GetScanArea(out int left, out int top, out int Width, out int Height)
		{
			left = values["AreaLeft"];
			top = values["AreaTop"];
			Width = values["AreaWidth"];
			Height = values["AreaHeight"];
		}

		/// <summary>Puts the folder's sheets into the feeder (when it is empty).</summary>
		public void PreloadADF()
		{
			if (device.feed >= Files().Count)
				device.feed = 0;
		}

		/// <summary>Ejects the sheets left in the feeder.</summary>
		public void UnloadADF() => device.feed = Files().Count;

		/// <summary>Puts all the folder's sheets back into the feeder.</summary>
		public void ReloadADF()
		{
			Files();
			device.feed = 0;
		}

		/// <summary>
		/// Scans the next sheet (flatbed, or feeder in single mode; ScanContinue then asks for
		/// another) or the rest of the stack (feeder) into pages; an empty feeder is refilled from
		/// the folder first. ScanProgress may cancel after any sheet.
		/// </summary>
		public List<Page> ScanToPages()
		{
			if (!Initialized)
				Init(false, "");
			if (device.reservedBy != null && device.reservedBy != this)
				throw new InvalidOperationException("The scanner is reserved by another user.");
			List<string> files = Files();
			if (device.feed >= files.Count)
				device.feed = 0;
			int sheet = DuplexMode == RSDDX.RSDDX_DUPLEX ? 2 : 1;
			bool stack = PaperSource == RSDPS.RSDPS_ADF && ADFMode == RSDPS.RSDPS_ADF;
			var pages = new List<Page>();
			device.scanning = true;
			try
			{
				while (true)
				{
					int start = device.feed, end = stack ? files.Count : Math.Min(files.Count, start + sheet);
					while (device.feed < end)
					{
						pages.AddRange(Sheet(files[device.feed++]));
						bool go = true;
						int percent = (device.feed - start) * 100 / (end - start);
						Fire<IScannerEvents>(s => s.FireScanProgress(this, percent, ref go));
						if (!go)
							return pages;
					}
					bool more = false;
					if (!stack && device.feed < files.Count)
						Fire<IScannerEvents>(s => s.FireScanContinue(this, ref more));
					if (!more)
						return pages;
				}
			}
			finally
			{
				device.scanning = false;
			}
		}

		/// <summary>Scans (ScanToPages) and tells the sinks ScanFinished.</summary>
		public List<Page> Scan()
		{
			List<Page> pages = null;
			Run(false, () => pages = ScanToPages(), code => Fire<IScannerEvents>(s => s.FireScanFinished(this, code)));
			return pages;
		}

		List<Page> Sheet(string file)
		{
			var pages = new List<Page>();
			using (var image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
				for (int i = 0; i < image.GetFrameCount(FrameDimension.Page); i++)
				{
					image.SelectActiveFrame(FrameDimension.Page, i);
					using (var b = new Bitmap(image))
					{
						b.SetResolution(image.HorizontalResolution, image.VerticalResolution);
						pages.Add(new Page(engine, Process(b), ColorMode == RSDII.RSDII_BW ? 1 : ColorMode == RSDII.RSDII_GRAY ? 8 : 24));
					}
				}
			return pages;
		}

		/// <summary>The scanned image of one sheet image, as the settings make it.</summary>
		Bitmap Process(Bitmap sheet)
		{
			if (Orientation == RSDOR.RSDOR_LANDSCAPE)
				sheet.RotateFlip(RotateFlipType.Rotate90FlipNone);
			float dx = sheet.HorizontalResolution > 1 ? sheet.HorizontalResolution : 300, dy = sheet.VerticalResolution > 1 ? sheet.VerticalResolution : 300;
			GetPaperSize(out int pw, out int ph);
			var paper = pw > 0 ? new RectangleF(0, 0, pw, ph) : new RectangleF(0, 0, sheet.Width * 1000f / dx, sheet.Height * 1000f / dy);
			GetScanArea(out int l, out int t, out int w, out int h);
			RectangleF area = w > 0 && h > 0 ? RectangleF.Intersect(new RectangleF(l, t, w, h), paper) : paper;
			if (area.Width <= 0 || area.Height <= 0)
				throw new InvalidOperationException("The scan area lies outside the paper.");
			int res = Resolution;
			var result = new Bitmap(Math.Max(1, (int) Math.Round(area.Width * res / 1000)), Math.Max(1, (int) Math.Round(area.Height * res / 1000)), PixelFormat.Format24bppRgb);
			var from = new RectangleF(area.X * dx / 1000, area.Y * dy / 1000, area.Width * dx / 1000, area.Height * dy / 1000);
			var part = RectangleF.Intersect(from, new RectangleF(0, 0, sheet.Width, sheet.Height));
			using (var g = Graphics.FromImage(result))
			{
				g.Clear(Color.White);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				if (part.Width > 0 && part.Height > 0)
				{
					float sx = result.Width / from.Width, sy = result.Height / from.Height;
					g.DrawImage(sheet, new RectangleF((part.X - from.X) * sx, (part.Y - from.Y) * sy, part.Width * sx, part.Height * sy), part, GraphicsUnit.Pixel);
				}
			}
			Convert(result);
			result.SetResolution(res, res);
			return result;
		}

		/// <summary>Applies brightness, contrast, dropout and colour mode to the pixels.</summary>
		void Convert(Bitmap b)
		{
			var rect = new Rectangle(0, 0, b.Width, b.Height);
			BitmapData data = b.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			var px = new byte[data.Stride * b.Height];
			Marshal.Copy(data.Scan0, px, 0, px.Length);
			int bright = values["Brightness"] - BrightnessDefault, contrast = values["Contrast"];
			RSDII mode = ColorMode;
			RSDLC drop = Dropout;
			for (int y = 0; y < b.Height; y++)
				for (int i = y * data.Stride, end = i + b.Width * 3; i < end; i += 3)
				{
					for (int c = 0; c < 3; c++)
						px[i + c] = (byte) Math.Max(0, Math.Min(255, (px[i + c] - 128) * contrast / ContrastDefault + 128 + bright));
					if (mode == RSDII.RSDII_COLOR)
						continue;
					int gray = drop == RSDLC.RSDLC_RED ? px[i + 2] : drop == RSDLC.RSDLC_GREEN ? px[i + 1] : drop == RSDLC.RSDLC_BLUE ? px[i]
						: (px[i + 2] * 299 + px[i + 1] * 587 + px[i] * 114) / 1000;
					if (mode == RSDII.RSDII_BW)
						gray = gray < 128 ? 0 : 255;
					px[i] = px[i + 1] = px[i + 2] = (byte) gray;
				}
			Marshal.Copy(px, 0, data.Scan0, px.Length);
			b.UnlockBits(data);
		}

		/// <summary>
		/// Scans and writes the pages to FileName: TIFF holds them all (Append adds them to the
		/// file's pages); single-image formats put the second and later pages into FileName_2, … .
		/// The format is the one that Format's name or else the file extension names.
		/// </summary>
		public void ScanPages(string FileName, IMF_FORMAT Format, bool Asynchronously, bool Append)
		{
			Run(Asynchronously, () => Write(ScanToPages(), FileName, Format, Append), code => Fire<IScannerEvents>(s => s.FireScanFinished(this, code)));
		}

		static void Write(List<Page> pages, string file, IMF_FORMAT format, bool append)
		{
			string kind = format.ToString().ToUpperInvariant() + "|" + Path.GetExtension(file).ToUpperInvariant();
			IMF_FORMAT f = kind.Contains("PNG") ? IMF_FORMAT.IMF_PNG : kind.Contains("JP") ? IMF_FORMAT.IMF_JPEG : kind.Contains("BMP") ? IMF_FORMAT.IMF_BMP
				: kind.Contains("GIF") ? IMF_FORMAT.IMF_GIF : IMF_FORMAT.IMF_TIFF;
			var scanned = pages.Select(p => (p.Pixels(IMAGEINDEX.IMG_CONVERTED), f)).ToList();
			if (ImageIO.IsTiff(f))
			{
				var all = append && File.Exists(file) ? ImageIO.Read(file) : new List<(Raster image, IMF_FORMAT format)>();
				all.AddRange(scanned);
				ImageIO.Write(file, all, f);
				return;
			}
			int n = 1;
			string dir = Path.GetDirectoryName(Path.GetFullPath(file)), stem = Path.GetFileNameWithoutExtension(file), ext = Path.GetExtension(file);
			string Next() { int i = n++; return i == 1 ? file : Path.Combine(dir, stem + "_" + i + ext); }
			foreach (var page in scanned)
			{
				string name = Next();
				while (append && File.Exists(name))
					name = Next();
				ImageIO.Write(name, new[] { page }, f);
			}
		}

		public IScanner CloneAt(ISettingManager SettingManager)
		{
			var c = new Scanner(engine, scanners, device, SettingManager ?? throw new ArgumentNullException("SettingManager"));
			foreach (var v in values)
				c.values[v.Key] = v.Value;
			c.CopyTo(SettingManager);
			return c;
		}

		/// <summary>Writes the settings into the setting manager as Scanning.&lt;name&gt; (and Scanning.Scanner, the scanner's name).</summary>
		public void CopyTo(ISettingManager SettingManager)
		{
			foreach (var v in values)
				Put(SettingManager, "Scanning." + v.Key, v.Value);
			Put(SettingManager, "Scanning.Scanner", Name);
		}

		public void CopyFrom(ISettingManager SettingManager)
		{
			foreach (string key in values.Keys.ToList())
				if (Get(SettingManager, "Scanning." + key) is object o)
					values[key] = System.Convert.ToInt32(o);
		}

		static void Put(ISettingManager sm, string name, object value)
		{
			sm.AddBasicSetting(name, value, default(STSAPICONSTANTS));
			sm.SetSettingValue(name, 0, value);
		}

		public static object Get(ISettingManager sm, string name)
		{
			try { return sm.GetSettingValue(name, 0); }
			catch (ArgumentException) { return null; }
		}

		/// <summary>
		/// Selects this scanner: among the engine's scanners, or, for a clone, in its setting
		/// manager (with its settings).
		/// </summary>
		public void Select()
		{
			if (settingManager == null)
				foreach (Scanner s in scanners)
					s.selected = s == this;
			else
				CopyTo(settingManager);
			scanners.SelectionChanged(this);
		}

		public void Unselect()
		{
			if (settingManager == null)
				selected = false;
			else
				Put(settingManager, "Scanning.Scanner", "");
			scanners.SelectionChanged(null);
		}

		public bool Selected => settingManager == null ? selected : Get(settingManager, "Scanning.Scanner") as string == Name;
	}
}
