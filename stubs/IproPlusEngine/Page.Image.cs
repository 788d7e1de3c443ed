// The engine's stand-in: a page's image members, its preprocessing and the image analyses of the page.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		Image image;
		int currentBpp;
		PREPROCINFO preprocessInfo;

		/// <summary>The map (a, b, c, d, e, f: x' = a x + b y + c, y' = d x + e y + f) from the original image's coordinates to the current image's.</summary>
		internal double[] toCurrent = { 1, 0, 0, 0, 1, 0 };

		/// <summary>The format that the current image was last saved in, while it has not changed since.</summary>
		internal IMF_FORMAT? savedFormat;

		/// <summary>The file and page (from 0) that the original image was loaded from; empty for scanned and memory images.</summary>
		internal string originFile = "";
		internal int originPage;

		public IImage Image => image ??= new Image(this);
		public bool Preprocessed => PageState.HasFlag(PAGESTATE.PAGESTATE_PREPROCESSED);

		/// <summary>The turn and the slope (ten-thousandths of a degree) that the last preprocessing removed.</summary>
		public PREPROCINFO PreprocessInfo => preprocessInfo;

		int Bpp(IMAGEINDEX index) =>
			index == IMAGEINDEX.IMG_ORIGINALIMAGE ? bitsPerPixel : currentBpp > 0 ? currentBpp
			: (current.PixelFormat & PixelFormat.Indexed) != 0 ? System.Drawing.Image.GetPixelFormatSize(current.PixelFormat) : bitsPerPixel;

		/// <summary>The pixels of the original image (IMG_ORIGINALIMAGE) or of the current one (any other index).</summary>
		internal Raster Pixels(IMAGEINDEX index) => Raster.Of(index == IMAGEINDEX.IMG_ORIGINALIMAGE ? original : current, Bpp(index));

		internal ImageInfo Info(IMAGEINDEX index)
		{
			Bitmap b = index == IMAGEINDEX.IMG_ORIGINALIMAGE ? original : current;
			return new ImageInfo(b.Width, b.Height, (int) Math.Round(b.HorizontalResolution), (int) Math.Round(b.VerticalResolution), Raster.Depth(Bpp(index)));
		}

		/// <summary>
		/// Makes r the current image; move is the map from the old current image's coordinates to
		/// the new one's (null when they are the same).
		/// </summary>
		internal void SetCurrent(Raster r, double[] move = null)
		{
			current = r.ToBitmap();
			currentBpp = r.Bpp;
			if (move != null)
				toCurrent = Compose(move, toCurrent);
			savedFormat = null;
			if (document != null && document.pageList.Contains(this))
			{
				document.Modified = true;
				document.pages.ImageChanged(this);
			}
		}

		/// <summary>The map that applies m1, then m2.</summary>
		internal static double[] Compose(double[] m2, double[] m1) => new[]
		{
			m2[0] * m1[0] + m2[1] * m1[3], m2[0] * m1[1] + m2[1] * m1[4], m2[0] * m1[2] + m2[1] * m1[5] + m2[2],
			m2[3] * m1[0] + m2[4] * m1[3], m2[3] * m1[1] + m2[4] * m1[4], m2[3] * m1[2] + m2[4] * m1[5] + m2[5],
		};

		internal static double[] Inverse(double[] m)
		{
			double det = m[0] * m[4] - m[1] * m[3];
			return new[] { m[4] / det, -m[1] / det, (m[1] * m[5] - m[4] * m[2]) / det, -m[3] / det, m[0] / det, (m[3] * m[2] - m[0] * m[5]) / det };
		}

		static double[] TurnMove(int quarters, int w, int h) =>
			quarters == 1 ? new double[] { 0, -1, h - 1, 1, 0, 0 } : quarters == 2 ? new double[] { -1, 0, w - 1, 0, -1, h - 1 } : new double[] { 0, 1, 0, -1, 0, w - 1 };

		static double[] RotateMove(double degrees, int w, int h)
		{
			double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a), cx = (w - 1) / 2.0, cy = (h - 1) / 2.0;
			return new[] { cos, -sin, cx - cos * cx + sin * cy, sin, cos, cy - sin * cx - cos * cy };
		}

		internal void Turn(IMG_ROTATE rotation)
		{
			int quarters = (int) rotation;
			if (quarters < 0 || quarters > 3)
				throw new ArgumentOutOfRangeException("Rotation", rotation, "Not a turn of the image.");
			if (quarters == 0)
				return;
			Raster r = Pixels(IMAGEINDEX.IMG_CONVERTED);
			SetCurrent(r.Turn(quarters), TurnMove(quarters, r.W, r.H));
		}

		internal void Deskew(int slope)
		{
			if (slope == 0)
				return;
			Raster r = Pixels(IMAGEINDEX.IMG_CONVERTED);
			SetCurrent(r.RotateBy(-slope / 10000.0), RotateMove(-slope / 10000.0, r.W, r.H));
		}

		/// <summary>Whitens specks of a few pixels (4 at 300 dpi).</summary>
		internal static void EraseSpecks(Raster r)
		{
			int most = Math.Max(2, (int) Math.Round(4 * (r.Dpi / 300) * (r.Dpi / 300)));
			r.Despeckle(r.Bounds, (box, count) => count <= most);
		}

		internal void Despeckle(Raster r)
		{
			EraseSpecks(r);
			SetCurrent(r);
		}

		static bool IsBlackAndWhite(IMG_CONVERSION c) => c == IMG_CONVERSION.IMG_CONVBW_AUTO || c == IMG_CONVERSION.IMG_CONVBW_THRESHOLD || c == IMG_CONVERSION.IMG_CONVBW_FIXED;

		internal static Raster ToBlackAndWhite(Raster r, IMG_CONVERSION conversion, int brightness, int threshold, IMG_RESENH enhancement)
		{
			if (!IsBlackAndWhite(conversion))
				throw new ArgumentOutOfRangeException("Conversion", conversion, "Not a black-and-white conversion.");
			int t = conversion == IMG_CONVERSION.IMG_CONVBW_AUTO ? r.OtsuThreshold() : threshold;
			if (conversion != IMG_CONVERSION.IMG_CONVBW_FIXED)
				t += (50 - (brightness >= 1 && brightness <= 100 ? brightness : 50)) * 255 / 100;
			if (enhancement == IMG_RESENH.IMG_RESOL_DOUBLE)
				r = r.Scale(r.W * 2, r.H * 2, true);
			return r.Binarize(Math.Max(1, Math.Min(255, t)));
		}

		internal void Convert2BW(IMG_CONVERSION conversion, int brightness, int threshold, IMG_RESENH enhancement)
		{
			Raster r = Pixels(IMAGEINDEX.IMG_CONVERTED);
			bool twice = enhancement == IMG_RESENH.IMG_RESOL_DOUBLE;
			SetCurrent(ToBlackAndWhite(r, conversion, brightness, threshold, enhancement), twice ? new double[] { 2, 0, 0, 0, 2, 0 } : null);
		}

		/// <summary>
		/// Makes the current image anew from the original: inversion, fax correction (square
		/// pixels), turn, deskew, gray, black and white (with the Binarization method when
		/// Conversion asks for black and white), despeckle; the page is then preprocessed.
		/// </summary>
		internal void Preprocess(PreprocessSettings s)
		{
			var clock = Stopwatch.StartNew();
			Raster r = Pixels(IMAGEINDEX.IMG_ORIGINALIMAGE);
			double[] move = { 1, 0, 0, 0, 1, 0 };
			if (s.Inversion == IMG_INVERT.IMG_INVERT_YES || s.Inversion == IMG_INVERT.IMG_INVERT_AUTO && r.Dark().Count(d => d) * 2 > r.Px.Length)
				for (int i = 0; i < r.Px.Length; i++)
					r.Px[i] ^= 0xFFFFFF;
			if (s.FaxCorrection && r.DpiX > 0 && r.DpiY > 0 && Math.Abs(r.DpiX - r.DpiY) >= 1)
			{
				float dpi = Math.Max(r.DpiX, r.DpiY);
				double fx = dpi / r.DpiX, fy = dpi / r.DpiY;
				r = r.Scale((int) Math.Round(r.W * fx), (int) Math.Round(r.H * fy), true);
				move = Compose(new[] { fx, 0, 0, 0, fy, 0 }, move);
			}
			IMG_ROTATE turn = s.Rotation == IMG_ROTATE.IMG_ROTATE_AUTO ? IproPlusEngine.Image.Orientation(r) : s.Rotation;
			if (turn != IMG_ROTATE.IMG_ANGLE_0)
			{
				move = Compose(TurnMove((int) turn, r.W, r.H), move);
				r = r.Turn((int) turn);
			}
			int slope = s.Deskew == IMG_DESKEW.IMG_DESKEW_SLOPE ? s.Slope : s.Deskew == IMG_DESKEW.IMG_DESKEW_AUTO ? (int) Math.Round(r.SkewDegrees() * 10000) : 0;
			if (s.Deskew == IMG_DESKEW.IMG_DESKEW_AUTO && s.Slope > 0 && Math.Abs(slope) > s.Slope)
				slope = 0;
			if (slope != 0)
			{
				move = Compose(RotateMove(-slope / 10000.0, r.W, r.H), move);
				r = r.RotateBy(-slope / 10000.0);
			}
			if (s.DownSample && r.Bpp > 8)
				r = r.ToGray();
			if (s.Conversion == IMG_CONVERSION.IMG_CONV_GRAY && r.Bpp != 1)
				r = r.ToGray();
			else if (IsBlackAndWhite(s.Conversion) && r.Bpp != 1)
			{
				r = ToBlackAndWhite(r, IsBlackAndWhite(s.Binarization) ? s.Binarization : s.Conversion, s.Brightness, s.BrightnessThreshold, s.ResEnhancement);
				if (s.ResEnhancement == IMG_RESENH.IMG_RESOL_DOUBLE)
					move = Compose(new double[] { 2, 0, 0, 0, 2, 0 }, move);
			}
			if (s.DespeckleMode && r.Bpp == 1)
				EraseSpecks(r);
			toCurrent = new double[] { 1, 0, 0, 0, 1, 0 };
			SetCurrent(r, move);
			preprocessInfo = new PREPROCINFO { Rotation = turn, Slope = slope };
			preprocTime = (int) clock.ElapsedMilliseconds;
			SetState(PAGESTATE.PAGESTATE_PREPROCESSED, true);
		}

		/// <summary>Preprocesses the page with its document's settings (and preprocessing template, when one is set).</summary>
		public void ImagePreprocess() => Preprocess(document != null ? document.PreprocessSettingsInUse() : PreprocessSettings.Of(null));

		public void ApplyPreprocessTemplate(string Name, bool Embedded)
		{
			if (Embedded && document == null)
				throw new InvalidOperationException("An embedded template needs the page's document.");
			Preprocess(PreprocessSettings.Of(document).With(IproPlusEngine.Document.ReadPreprocessTemplate(document, Name, Embedded)));
		}

		public void SaveImage(string FileName, IMF_FORMAT Format, IMAGEINDEX IMAGEINDEX, bool Append) => Save(FileName, Format, IMAGEINDEX, Append, null);

		public void SaveImageArea(string FileName, IMF_FORMAT Format, ref IPRORECT Rect, IMAGEINDEX IMAGEINDEX, bool Append) => Save(FileName, Format, IMAGEINDEX, Append, Rect);

		void Save(string file, IMF_FORMAT format, IMAGEINDEX index, bool append, IPRORECT? area)
		{
			Raster r = Pixels(index);
			if (area.HasValue)
			{
				Rectangle a = r.Clip(area.Value);
				if (a.Width <= 0 || a.Height <= 0)
					throw new ArgumentException("The rectangle lies outside the image.", "Rect");
				r = r.Crop(a);
			}
			ImageIO.Save(file, r, format, append);
			if (index != IMAGEINDEX.IMG_ORIGINALIMAGE && !area.HasValue)
				savedFormat = ImageIO.Resolve(format, file);
		}

		public IRemovedLines RemoveLines()
		{
			var whole = new IPRORECT();
			return Image.RemoveLines(ref whole);
		}

		/// <summary>
		/// Weights (summing to 1000) under which the area's dominant colour (the mean of its clearly
		/// coloured pixels) comes out bright and so drops out; brightness weights when nothing is
		/// coloured.
		/// </summary>
		public void DetectDropoutColorWeights(out int WRed, out int WGreen, out int WBlue, ref IPRORECT Rect, IMAGEINDEX CSImgIndex)
		{
			Raster r = Pixels(CSImgIndex);
			Rectangle a = r.Clip(Rect);
			long red = 0, green = 0, blue = 0, n = 0;
			for (int y = a.Top; y < a.Bottom; y++)
				for (int x = a.Left; x < a.Right; x++)
				{
					int c = r.Px[y * r.W + x], cr = (c >> 16) & 255, cg = (c >> 8) & 255, cb = c & 255;
					if (Math.Max(cr, Math.Max(cg, cb)) - Math.Min(cr, Math.Min(cg, cb)) < 48)
						continue;
					red += cr;
					green += cg;
					blue += cb;
					n++;
				}
			WRed = 299;
			WGreen = 587;
			WBlue = 114;
			if (n == 0)
				return;
			long low = Math.Min(red, Math.Min(green, blue)), sum = red + green + blue - 3 * low;
			WRed = (int) ((red - low) * 1000 / sum);
			WGreen = (int) ((green - low) * 1000 / sum);
			WBlue = 1000 - WRed - WGreen;
		}

		/// <summary>
		/// Sets each user zone's filling method (the document's default filling method when the page
		/// has no user zones) to what the content shows: FM_NO_OCR when blank, FM_DRAFTDOT9 when it
		/// is mostly made of dots, else FM_OMNIFONT.
		/// </summary>
		public void DetectFillingMethod()
		{
			Raster r = Pixels(IMAGEINDEX.IMG_CONVERTED);
			FILLINGMETHOD Detect(Rectangle a)
			{
				var parts = r.Components(a);
				int dot = Math.Max(2, (int) (r.Dpi / 60));
				if (parts.Count == 0)
					return FILLINGMETHOD.FM_NO_OCR;
				int dots = parts.Select(r.Box).Count(b => b.Width <= dot && b.Height <= dot);
				return parts.Count >= 50 && dots * 10 >= parts.Count * 7 ? FILLINGMETHOD.FM_DRAFTDOT9 : FILLINGMETHOD.FM_OMNIFONT;
			}
			IUserZones zones = ((IPage) this).UserZones;
			if (zones != null && zones.Count > 0)
			{
				IEnumerator e = zones.GetEnumerator();
				while (e.MoveNext())
				{
					var z = (IUserZone) e.Current;
					z.ZoneFillingMethod = Detect(r.Clip(z.BoundingRect));
				}
			}
			else if (document != null)
				document.DefaultFillingMethod = Detect(r.Bounds);
		}

		/// <summary>The rectangular frames drawn on the image (see Raster.Frames), in reading order.</summary>
		public IPROFRAME GetFrameInfo(int Index, IMAGEINDEX Image)
		{
			var frames = Pixels(Image).Frames();
			if (Index < 0 || Index >= frames.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "The image has " + frames.Count + " frames.");
			return new IPROFRAME { Rect = Raster.Rect(frames[Index]) };
		}

		public int FrameCount => Pixels(IMAGEINDEX.IMG_CONVERTED).Frames().Count;
	}
}
