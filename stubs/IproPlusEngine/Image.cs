// The engine's stand-in: a page's image and the image operations on it.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// The image of a page. Queries take an IMAGEINDEX (IMG_ORIGINALIMAGE: the image as loaded;
	/// any other value: the current, preprocessed image); the operations change the current
	/// image. Rectangles of all zeros mean the whole image; colours are COLORREF (0x00BBGGRR);
	/// slopes are in ten-thousandths of a degree, clockwise when positive.
	/// </summary>
	public class Image : IImage
	{
		readonly Page page;

		internal Image(Page page)
		{
			this.page = page;
		}

		Raster Current => page.Pixels(IMAGEINDEX.IMG_CONVERTED);

		public IImageInfo ImageInfo(IMAGEINDEX Image) => page.Info(Image);
		public bool Paletted(IMAGEINDEX Image) => page.Info(Image).BitsPerPixel <= 8;
		public object Palette(IMAGEINDEX Image) => page.Pixels(Image).Colors;
		public IEngine Engine => page.engine;
		public IDocument Document => page.document;

		/// <summary>The resolution of the current image; setting it sets the original's, and the current image's in the same proportion.</summary>
		public IPROSIZE Resolution
		{
			get => new IPROSIZE { cx = (int) Math.Round(page.current.HorizontalResolution), cy = (int) Math.Round(page.current.VerticalResolution) };
			set
			{
				if (value.cx <= 0 || value.cy <= 0)
					throw new ArgumentOutOfRangeException("Resolution", "A resolution must be positive.");
				float fx = page.original.HorizontalResolution > 0 ? page.current.HorizontalResolution / page.original.HorizontalResolution : 1;
				float fy = page.original.VerticalResolution > 0 ? page.current.VerticalResolution / page.original.VerticalResolution : 1;
				page.original.SetResolution(value.cx, value.cy);
				if (page.current != page.original)
					page.current.SetResolution(value.cx * (fx > 0 ? fx : 1), value.cy * (fy > 0 ? fy : 1));
			}
		}

		/// <summary>True when the current image was saved in this format and has not changed since.</summary>
		public bool MatchFileFormat(IMF_FORMAT ImgFileFormat) => page.savedFormat == ImgFileFormat;

		public IMemoryBitmap GetToMemory(IMAGEINDEX Image, ref IPRORECT Rect)
		{
			Raster r = page.Pixels(Image);
			return MemoryBitmap.Of(page.engine, r.Crop(r.Clip(Rect)), r.Bpp);
		}

		public IPROPOINT TransformCoordinates(IMAGEINDEX SrcImage, ref IPROPOINT Point, IMAGEINDEX DstImage)
		{
			bool fromOriginal = SrcImage == IMAGEINDEX.IMG_ORIGINALIMAGE, toOriginal = DstImage == IMAGEINDEX.IMG_ORIGINALIMAGE;
			if (fromOriginal == toOriginal)
				return Point;
			double[] m = fromOriginal ? page.toCurrent : Page.Inverse(page.toCurrent);
			return new IPROPOINT { x = (int) Math.Round(m[0] * Point.x + m[1] * Point.y + m[2]), y = (int) Math.Round(m[3] * Point.x + m[4] * Point.y + m[5]) };
		}

		public bool IsBlank() => Current.IsBlank();

		/// <summary>The skew of the text lines (Slope) and the turn that the text's orientation needs (tesseract's orientation detection).</summary>
		public IMG_ROTATE DetectSkew(out int Slope)
		{
			Raster r = Current;
			Slope = (int) Math.Round(r.SkewDegrees() * 10000);
			return Orientation(r);
		}

		/// <summary>Rotates the current image by -Slope, so that a slope from DetectSkew straightens it.</summary>
		public void Deskew(int Slope) => page.Deskew(Slope);

		/// <summary>Erases specks of a few pixels (4 at 300 dpi) from a black-and-white image.</summary>
		public void Despeckle()
		{
			Raster r = Current;
			if (r.Bpp != 1)
				throw new InvalidOperationException("Despeckle takes a black-and-white image; this one has " + r.Bpp + " bits per pixel.");
			page.Despeckle(r);
		}

		public void Invert(ref IPRORECT Rect)
		{
			Raster r = Current;
			Rectangle a = r.Clip(Rect);
			for (int y = a.Top; y < a.Bottom; y++)
				for (int x = a.Left; x < a.Right; x++)
					r.Px[y * r.W + x] ^= 0xFFFFFF;
			page.SetCurrent(r);
		}

		public void Rotate(IMG_ROTATE Rotation) => page.Turn(Rotation == IMG_ROTATE.IMG_ROTATE_AUTO ? Orientation(Current) : Rotation);

		/// <summary>
		/// Makes the current image black and white; the threshold comes from the image (AUTO) or
		/// Threshold, moved by Brightness (1 darkest to 100 brightest, 50 neutral) except for FIXED.
		/// IMG_RESOL_DOUBLE doubles the resolution first.
		/// </summary>
		public void Convert2BW(IMG_CONVERSION Conversion, int Brightness, int Threshold, IMG_RESENH ResolEnh) => page.Convert2BW(Conversion, Brightness, Threshold, ResolEnh);

		public void Render(IntPtr DC, IPRORECT SourceRect, IPRORECT DestRect, IMAGEINDEX Image)
		{
			if (DC == IntPtr.Zero)
				throw new ArgumentException("There is no device context to render to.", "DC");
			Raster r = page.Pixels(Image);
			Rectangle from = r.Clip(SourceRect), to = Rectangle.FromLTRB(DestRect.left, DestRect.top, DestRect.right, DestRect.bottom);
			using (Bitmap b = r.ToBitmap())
			using (Graphics g = Graphics.FromHdc(DC))
				g.DrawImage(b, to, from, GraphicsUnit.Pixel);
		}

		public IMemoryBitmap RenderToMemory(IPRORECT SourceRect, IPROSIZE DestSize, IMAGEINDEX Image) =>
			RenderToMemoryByParams(SourceRect, DestSize, Image, IMG_STRETCHMODE.IMG_STRETCH, IMG_LINEORDER.IMG_LO_TOPDOWN, IMG_RGBORDER.IMG_RGBO_BGR, true);

		/// <summary>
		/// A 24-bit memory bitmap of the source rectangle scaled to DestSize (the rectangle's own size
		/// where DestSize is 0); unless Strict, the aspect ratio is kept within DestSize.
		/// </summary>
		public IMemoryBitmap RenderToMemoryByParams(IPRORECT SourceRect, IPROSIZE DestSize, IMAGEINDEX Image, IMG_STRETCHMODE StretchMode, IMG_LINEORDER LineOrder, IMG_RGBORDER RGBOrder, bool Strict)
		{
			Raster r = page.Pixels(Image);
			Raster part = r.Crop(r.Clip(SourceRect));
			int w = DestSize.cx > 0 ? DestSize.cx : part.W, h = DestSize.cy > 0 ? DestSize.cy : part.H;
			if (!Strict)
			{
				double f = Math.Min((double) w / part.W, (double) h / part.H);
				w = Math.Max(1, (int) Math.Round(part.W * f));
				h = Math.Max(1, (int) Math.Round(part.H * f));
			}
			Raster scaled = w == part.W && h == part.H ? part : part.Scale(w, h, StretchMode != IMG_STRETCHMODE.IMG_STRETCH_NEAREST);
			return MemoryBitmap.Of(page.engine, scaled, 24, RGBOrder == IMG_RGBORDER.IMG_RGBO_RGB, LineOrder == IMG_LINEORDER.IMG_LO_UPBOTTOM);
		}

		/// <summary>The file and page that the original image was loaded from (empty and 0 when not known, as for scanned and memory images).</summary>
		public void GetOrigin(out string Source, out int PageNamber)
		{
			Source = page.originFile ?? "";
			PageNamber = page.originPage;
		}

		/// <summary>Erases dark specks of the area: boxes of at most Level x Level pixels (SMALLSPECKLES), such boxes at least half filled (EREASEDOTS) or fewer than Level pixels (NPIXELS).</summary>
		public void DespeckleByMethod(ref IPRORECT Rect, DESPECKLE_METHOD Method, int Level)
		{
			Raster r = Current;
			r.Despeckle(r.Clip(Rect), (box, count) =>
				Method == DESPECKLE_METHOD.DMM_NPIXELS ? count < Level
				: box.Width <= Level && box.Height <= Level && (Method != DESPECKLE_METHOD.DMM_EREASEDOTS || count * 2 >= box.Width * box.Height));
			page.SetCurrent(r);
		}

		/// <summary>Dark round spots (box sides between the diameters, nearly square, about π/4 filled) inside the ROIs (the whole image when none).</summary>
		public IPRORECT[] DetectPunchHoles(IPRORECT[] ROIs, int MinDiameter, int MaxDiameter)
		{
			Raster r = Current;
			var areas = ROIs == null || ROIs.Length == 0 ? new[] { r.Bounds } : ROIs.Select(r.Clip).ToArray();
			int max = MaxDiameter > 0 ? MaxDiameter : int.MaxValue;
			return areas.SelectMany(a => r.Components(a)).Select(c => (box: r.Box(c), count: c.Length))
				.Where(h => h.box.Width >= MinDiameter && h.box.Height >= MinDiameter && h.box.Width <= max && h.box.Height <= max
					&& Math.Abs(h.box.Width - h.box.Height) * 4 <= Math.Max(h.box.Width, h.box.Height)
					&& h.count >= 0.6 * h.box.Width * h.box.Height && h.count <= 0.92 * h.box.Width * h.box.Height)
				.Select(h => Raster.Rect(h.box)).ToArray();
		}

		public void RemovePunchHoles(IPRORECT[] Holes)
		{
			Raster r = Current;
			foreach (IPRORECT hole in Holes ?? new IPRORECT[0])
			{
				Rectangle a = r.Clip(hole);
				for (int y = a.Top; y < a.Bottom; y++)
					for (int x = a.Left; x < a.Right; x++)
						r.Px[y * r.W + x] = Raster.White;
			}
			page.SetCurrent(r);
		}

		/// <summary>Whitens the dark areas that touch the image's edges: wholly, or (MaxWidth &gt; 0) within MaxWidth pixels of the edges.</summary>
		public void RemoveBorders(int MaxWidth)
		{
			Raster r = Current;
			foreach (int[] c in r.Components(r.Bounds))
			{
				Rectangle b = r.Box(c);
				if (b.Left > 0 && b.Top > 0 && b.Right < r.W && b.Bottom < r.H)
					continue;
				foreach (int i in c)
				{
					int x = i % r.W, y = i / r.W;
					if (MaxWidth <= 0 || Math.Min(Math.Min(x, y), Math.Min(r.W - 1 - x, r.H - 1 - y)) < MaxWidth)
						r.Px[i] = Raster.White;
				}
			}
			page.SetCurrent(r);
		}

		/// <summary>Cuts the current image to its dark content plus the margins (pixels); a blank image stays. Flags are not used.</summary>
		public void AutoCrop(int LeftRightMargin, int TopBottomMargin, int Flags)
		{
			Raster r = Current;
			Rectangle c = r.Content(r.Bounds);
			if (c.IsEmpty)
				return;
			c.Inflate(Math.Max(0, LeftRightMargin), Math.Max(0, TopBottomMargin));
			c.Intersect(r.Bounds);
			page.SetCurrent(r.Crop(c), new double[] { 1, 0, -c.X, 0, 1, -c.Y });
		}

		public void Erode(ERO_DIL_TYPE Type) => Morph(Type, false);
		public void Dilate(ERO_DIL_TYPE Type) => Morph(Type, true);

		void Morph(ERO_DIL_TYPE type, bool dilate)
		{
			Raster r = Current;
			r.Morph(Raster.Window(type), dilate);
			page.SetCurrent(r);
		}

		/// <summary>Converts the current image to 1 bit (threshold 128), 8-bit gray (or its palette), 24 or 32 bits; other counts go to the next of these. Flags are not used.</summary>
		public void Convert(int BitsPerPixel, int Flags)
		{
			if (BitsPerPixel <= 0 || BitsPerPixel > 32)
				throw new ArgumentOutOfRangeException("BitsPerPixel", BitsPerPixel, "The stand-in converts to 1 to 32 bits per pixel.");
			Raster r = Current;
			int bpp = Raster.Depth(BitsPerPixel);
			Raster converted = bpp == 1 ? r.Binarize(128) : bpp == 8 && r.Palette == null ? r.ToGray() : r.Like(r.W, r.H, r.Px);
			converted.Bpp = bpp;
			if (bpp != 8)
				converted.Palette = null;
			converted.KeepColors();
			page.SetCurrent(converted);
		}

		/// <summary>Paints the rectangle (FILL_INSIDE, FILL_FLEXIBLEBPS) or all around it (FILL_OUTSIDE) with the colour.</summary>
		public void Fill(ref IPRORECT Rect, uint Color, FILLAREA_FLAGS Flags)
		{
			Raster r = Current;
			Rectangle a = r.Clip(Rect);
			int c = Raster.FromColorRef(Color);
			bool outside = Flags == FILLAREA_FLAGS.FILL_OUTSIDE;
			for (int y = 0; y < r.H; y++)
				for (int x = 0; x < r.W; x++)
					if (a.Contains(x, y) != outside)
						r.Px[y * r.W + x] = c;
			page.SetCurrent(r);
		}

		public void Copy(ref IPRORECT RectTarget, IImage ImageSource, ref IPRORECT RectSource) => Paste(ref RectTarget, ImageSource, ref RectSource, null);

		/// <summary>As Copy, except that the source's pixels of the given colour are left out (the target shows through).</summary>
		public void Merge(ref IPRORECT RectTarget, IImage ImageSource, ref IPRORECT RectSource, uint Color) => Paste(ref RectTarget, ImageSource, ref RectSource, Raster.FromColorRef(Color));

		void Paste(ref IPRORECT target, IImage source, ref IPRORECT sourceRect, int? transparent)
		{
			if (!(source is Image from))
				throw new ArgumentException("The source is not an image of this engine.", "ImageSource");
			Raster src = from.Current, r = Current;
			Rectangle s = src.Clip(sourceRect), t = r.Clip(target);
			if (s.Width <= 0 || s.Height <= 0 || t.Width <= 0 || t.Height <= 0)
				return;
			for (int y = 0; y < t.Height; y++)
				for (int x = 0; x < t.Width; x++)
				{
					int c = src.Px[(s.Top + y * s.Height / t.Height) * src.W + s.Left + x * s.Width / t.Width];
					if (transparent == null || (c & 0xFFFFFF) != (transparent.Value & 0xFFFFFF))
						r.Px[(t.Top + y) * r.W + t.Left + x] = c;
				}
			page.SetCurrent(r);
		}

		public IRemovedLines RemoveLines(ref IPRORECT Rect)
		{
			Raster r = Current;
			var lines = r.RemoveLines(r.Clip(Rect));
			page.SetCurrent(r);
			return new RemovedLines(lines);
		}

		/// <summary>The lines of the area that tesseract reads only with low confidence (below 60), taken as handwriting.</summary>
		public IPRORECT[] LocateHandWriting(ref IPRORECT Rect)
		{
			Raster r = Current;
			using (Bitmap b = r.ToBitmap())
				return Tesseract.Recognize(b, r.Clip(Rect), page.document?.TesseractLanguages() ?? "eng")
					.Where(w => w.Confidence < 60).GroupBy(w => w.Line)
					.Select(g => Raster.Rect(g.Select(w => w.Box).Aggregate(Rectangle.Union))).ToArray();
		}

		/// <summary>The quarter turns that tesseract's orientation detection finds the image to need; IMG_ANGLE_0 when it finds too little text.</summary>
		internal static IMG_ROTATE Orientation(Raster r)
		{
			if (r.IsBlank())
				return IMG_ROTATE.IMG_ANGLE_0;
			string file = Path.Combine(Path.GetTempPath(), "iproplus-" + Guid.NewGuid().ToString("N") + ".png");
			try
			{
				using (Bitmap b = r.ToBitmap())
					b.Save(file, ImageFormat.Png);
				var start = new ProcessStartInfo("tesseract", "\"" + file + "\" stdout --psm 0") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
				using (Process p = Process.Start(start))
				{
					p.StandardError.ReadToEndAsync();
					string output = p.StandardOutput.ReadToEnd();
					p.WaitForExit();
					Match m = Regex.Match(output, @"Rotate:\s*(\d+)");
					return m.Success ? (IMG_ROTATE) (int.Parse(m.Groups[1].Value) / 90 % 4) : IMG_ROTATE.IMG_ANGLE_0;
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
