// The engine's stand-in: image files opened without a document, page by page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// An image file and its pages (numbered from 0). Every change is written to the file at once;
	/// a TIFF file holds any number of pages, other formats one. The pages are read from the file
	/// for each call, or kept between calls while AlwaysOpen. A Page of -1 means all pages for the
	/// operations and the end for CreatePage/AppendPage; a SrcPage of -1 means all source pages.
	/// A DstFormat outside IMF_FORMAT keeps the page's own format.
	/// </summary>
	public class ImageFile : IImageFile
	{
		readonly Engine engine;
		List<(Raster image, IMF_FORMAT format)> kept;
		bool alwaysOpen;

		internal ImageFile(Engine engine, string fileName)
		{
			this.engine = engine;
			FileName = Path.GetFullPath(fileName);
			Name = Path.GetFileName(FileName);
			UniqueID = engine.NewUniqueID();
		}

		public string FileName { get; }
		public string Name { get; set; }
		public int UniqueID { get; }
		public IEngine Engine => engine;

		public bool AlwaysOpen
		{
			get => alwaysOpen;
			set
			{
				alwaysOpen = value;
				kept = null;
			}
		}

		/// <summary>The format of the file as a whole: its first page's (TIFF for any TIFF page).</summary>
		static IMF_FORMAT FileFormat(List<(Raster image, IMF_FORMAT format)> pages) => ImageIO.IsTiff(pages[0].format) ? IMF_FORMAT.IMF_TIFF : pages[0].format;

		List<(Raster image, IMF_FORMAT format)> Pages()
		{
			if (kept != null)
				return kept;
			var pages = File.Exists(FileName) ? ImageIO.Read(FileName) : new List<(Raster, IMF_FORMAT)>();
			if (alwaysOpen)
				kept = pages;
			return pages;
		}

		void Write(List<(Raster image, IMF_FORMAT format)> pages)
		{
			if (pages.Count == 0)
				File.Delete(FileName);
			else
				ImageIO.Write(FileName, pages, FileFormat(pages));
			if (alwaysOpen)
				kept = pages;
		}

		int Check(List<(Raster image, IMF_FORMAT format)> pages, int page)
		{
			if (page < 0 || page >= pages.Count)
				throw new ArgumentOutOfRangeException("Page", page, "The file has " + pages.Count + " pages.");
			return page;
		}

		Raster At(int page)
		{
			var pages = Pages();
			return pages[Check(pages, page)].image;
		}

		/// <summary>Applies change to one page or, for -1, to every page, and writes the file.</summary>
		void Change(int page, Func<Raster, Raster> change)
		{
			var pages = Pages();
			foreach (int i in page == -1 ? Enumerable.Range(0, pages.Count) : new[] { Check(pages, page) })
				pages[i] = (change(pages[i].image), pages[i].format);
			Write(pages);
		}

		IMF_FORMAT PageFormat(IMF_FORMAT asked, IMF_FORMAT own) => Enum.IsDefined(typeof(IMF_FORMAT), asked) ? asked : own;

		void Put(int at, IEnumerable<(Raster image, IMF_FORMAT format)> added, IMF_FORMAT dstFormat, bool replace)
		{
			var pages = Pages();
			var list = added.Select(p => (p.image.Clone(), PageFormat(dstFormat, pages.Count > 0 ? pages[0].format : p.format))).ToList();
			if (replace)
			{
				Check(pages, at);
				pages.RemoveAt(at);
			}
			else if (at == -1)
				at = pages.Count;
			else if (at < 0 || at > pages.Count)
				throw new ArgumentOutOfRangeException("Page", at, "The file has " + pages.Count + " pages.");
			pages.InsertRange(at, list);
			Write(pages);
		}

		List<(Raster image, IMF_FORMAT format)> SourcePages(IImageFile src, int srcPage)
		{
			if (!(src is ImageFile f))
				throw new ArgumentException("The source is not an image file of this engine.", "SrcImage");
			var pages = f.Pages();
			return srcPage == -1 ? pages : new List<(Raster, IMF_FORMAT)> { pages[f.Check(pages, srcPage)] };
		}

		static Raster FromBitmap(IMemoryBitmap bitmap) =>
			(bitmap as MemoryBitmap ?? throw new ArgumentException("The bitmap is not a memory bitmap of this engine.", "Bitmap")).ToRaster();

		public int PageCount => Pages().Count;

		public IMF_FORMAT Format(int Page)
		{
			var pages = Pages();
			return pages[Check(pages, Page)].format;
		}

		public IImageInfo Info(int Page) => ImageInfo.Of(At(Page));
		public bool Paletted(int Page) => At(Page).Bpp <= 8;
		public object GetPalette(int Page) => At(Page).Colors;

		/// <summary>Gives an 8-bit page a palette (ARGB colours, up to 256) that its pixel values index; a 1-bit page takes two colours.</summary>
		public void SetPalette(int Page, object Palette)
		{
			int[] colors = MemoryBitmap.ColorsOf(Palette) ?? throw new ArgumentNullException("Palette");
			Change(Page, r =>
			{
				if (r.Bpp > 8)
					throw new InvalidOperationException("Page " + Page + " has " + r.Bpp + " bits per pixel and no palette.");
				int stride = r.Bpp == 1 ? (r.W + 7) / 8 : r.W;
				Raster p = Raster.FromBytes(r.Bytes(r.Bpp, stride, false, false), r.W, r.H, r.Bpp, stride, colors, r.DpiX, r.DpiY);
				p.KeepColors();
				return p;
			});
		}

		public void SaveAs(string FileName, IMF_FORMAT Format, int Page)
		{
			var pages = Pages();
			if (Page != -1)
				pages = new List<(Raster, IMF_FORMAT)> { pages[Check(pages, Page)] };
			IMF_FORMAT format = ImageIO.Resolve(Format, FileName);
			ImageIO.Write(FileName, pages.Select(p => (p.image, ImageIO.IsTiff(format) && ImageIO.IsTiff(p.format) ? p.format : format)).ToList(), format);
		}

		public void SaveArea(string FileName, IMF_FORMAT Format, int Page, ref IPRORECT Rect)
		{
			Raster r = At(Page);
			ImageIO.Save(FileName, r.Crop(r.Clip(Rect)), Format, false);
		}

		public IMemoryBitmap CreateMemoryBitmap(int Page)
		{
			Raster r = At(Page);
			return MemoryBitmap.Of(engine, r, r.Bpp);
		}

		public IMemoryBitmap CreateMemoryBitmapArea(int Page, ref IPRORECT Rect)
		{
			Raster r = At(Page);
			return MemoryBitmap.Of(engine, r.Crop(r.Clip(Rect)), r.Bpp);
		}

		/// <summary>Inserts a white page of the size, resolution and bit depth that Info gives.</summary>
		public void CreatePage(IImageInfo Info, int Page, IMF_FORMAT DstFormat)
		{
			if (Info == null)
				throw new ArgumentNullException("Info");
			var blank = new Raster(Info.Width, Info.Height, Info.BitsPerPixel, Info.DPIX, Info.DPIY);
			Put(Page, new[] { (blank, ImageIO.ByExtension(FileName)) }, DstFormat, false);
		}

		public void CreatePageFromBitmap(IMemoryBitmap Bitmap, int Page, IMF_FORMAT DstFormat) => Put(Page, new[] { (FromBitmap(Bitmap), ImageIO.ByExtension(FileName)) }, DstFormat, false);
		public void UpdatePageFromBitmap(IMemoryBitmap Bitmap, int Page, IMF_FORMAT DstFormat) => Put(Page, new[] { (FromBitmap(Bitmap), Format(Page)) }, DstFormat, true);
		public void AppendPage(IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat) => Put(-1, SourcePages(SrcImage, SrcPage), DstFormat, false);

		public void InsertPage(int Page, IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat)
		{
			if (Page < 0)
				throw new ArgumentOutOfRangeException("Page", Page, "A page number starts at 0.");
			Put(Page, SourcePages(SrcImage, SrcPage), DstFormat, false);
		}

		public void UpdatePage(int Page, IImageFile SrcImage, int SrcPage, IMF_FORMAT DstFormat)
		{
			var source = SourcePages(SrcImage, SrcPage);
			if (source.Count != 1)
				throw new ArgumentException("A page is updated from one source page.", "SrcPage");
			Put(Page, new[] { (source[0].image, Format(Page)) }, DstFormat, true);
		}

		public void DeletePage(int Page)
		{
			var pages = Pages();
			pages.RemoveAt(Check(pages, Page));
			Write(pages);
		}

		/// <summary>Writes the file anew from its pages, leaving nothing of deleted or replaced pages in it.</summary>
		public void Pack() => Write(Pages());

		public bool IsBlank(int Page) => At(Page).IsBlank();

		public void Clear(ref IPRORECT Rect, int Page) => Paint(Rect, Page, c => Raster.White);
		public void Invert(ref IPRORECT Rect, int Page) => Paint(Rect, Page, c => c ^ 0xFFFFFF);

		void Paint(IPRORECT rect, int page, Func<int, int> paint) => Change(page, r =>
		{
			Rectangle a = r.Clip(rect);
			for (int y = a.Top; y < a.Bottom; y++)
				for (int x = a.Left; x < a.Right; x++)
					r.Px[y * r.W + x] = paint(r.Px[y * r.W + x]);
			return r;
		});

		public void Rotate(IMG_ROTATE Rotation, int Page) =>
			Change(Page, r => r.Turn((int) (Rotation == IMG_ROTATE.IMG_ROTATE_AUTO ? IproPlusEngine.Image.Orientation(r) : Rotation)));

		static (int w, int h) SizeOf(IPROSIZE size, Raster r) => (size.cx > 0 ? size.cx : r.W, size.cy > 0 ? size.cy : r.H);

		/// <summary>Converts a page to the bit depth (as Image.Convert does) and scales it to Size (its own size where Size is 0); Size receives the result's size.</summary>
		public void Transform(int BitsPerPixel, ref IPROSIZE Size, int Page)
		{
			IPROSIZE size = Size, result = size;
			int bpp = Raster.Depth(BitsPerPixel);
			Change(Page, r =>
			{
				var (w, h) = SizeOf(size, r);
				Raster s = w == r.W && h == r.H ? r : r.Scale(w, h, true);
				Raster t = bpp == 1 ? s.Binarize(128) : bpp == 8 && s.Palette == null ? s.ToGray() : s.Like(s.W, s.H, s.Px);
				t.Bpp = bpp;
				if (bpp != 8)
					t.Palette = null;
				t.KeepColors();
				result = new IPROSIZE { cx = w, cy = h };
				return t;
			});
			Size = result;
		}

		/// <summary>Makes a paletted page true colour (24 bits), scaled to Size as in Transform.</summary>
		public void TransformPalette(ref IPROSIZE Size, int Page)
		{
			IPROSIZE size = Size, result = size;
			Change(Page, r =>
			{
				var (w, h) = SizeOf(size, r);
				Raster s = w == r.W && h == r.H ? r : r.Scale(w, h, true);
				Raster t = new Raster(w, h, Math.Max(24, r.Bpp), s.DpiX, s.DpiY, s.Px);
				result = new IPROSIZE { cx = w, cy = h };
				return t;
			});
			Size = result;
		}

		static PointF[] PointsOf(object points, string name)
		{
			if (points is IPROPOINT[] p)
				return p.Select(q => new PointF(q.x, q.y)).ToArray();
			if (points is Point[] pp)
				return pp.Select(q => new PointF(q.X, q.Y)).ToArray();
			if (points is Array a)
			{
				double[] v = a.Cast<object>().Select(Convert.ToDouble).ToArray();
				return Enumerable.Range(0, v.Length / 2).Select(i => new PointF((float) v[2 * i], (float) v[2 * i + 1])).ToArray();
			}
			throw new ArgumentException("Points are an array of IPROPOINT or of x, y numbers.", name);
		}

		/// <summary>Maps the page so that the Original points go to the Transformed ones (affine for three pairs, perspective for four), into an image of Size.</summary>
		public void TransformByPoints(object Original, object Transformed, ref IPROSIZE Size, int Page)
		{
			double[] m = Raster.MapOf(PointsOf(Original, "Original"), PointsOf(Transformed, "Transformed"));
			Warp(m, ref Size, Page);
		}

		/// <summary>Maps the page by the projective matrix (M22 = 1) from its coordinates to those of an image of Size.</summary>
		public void TransformByMatrix(double M00, double M01, double M02, double M10, double M11, double M12, double M20, double M21, ref IPROSIZE Size, int Page) =>
			Warp(new[] { M00, M01, M02, M10, M11, M12, M20, M21, 1 }, ref Size, Page);

		void Warp(double[] m, ref IPROSIZE Size, int page)
		{
			IPROSIZE size = Size, result = size;
			Change(page, r =>
			{
				var (w, h) = SizeOf(size, r);
				result = new IPROSIZE { cx = w, cy = h };
				return r.Warp(m, w, h);
			});
			Size = result;
		}

		public void Convert2BW(IMG_CONVERSION Conversion, int Brightness, int Threshold, IMG_RESENH ResolEnh, int Page)
		{
			Change(Page, r => IproPlusEngine.Page.ToBlackAndWhite(r, Conversion, Brightness, Threshold, ResolEnh));
		}

		public IMG_ROTATE DetectSkew(out int Slope, int Page)
		{
			Raster r = At(Page);
			Slope = (int) Math.Round(r.SkewDegrees() * 10000);
			return IproPlusEngine.Image.Orientation(r);
		}

		public void Deskew(int Slope, int Page) => Change(Page, r => Slope == 0 ? r : r.RotateBy(-Slope / 10000.0));

		/// <summary>Straightens the page by its detected skew.</summary>
		public void Deskew3D(int Page) => Change(Page, r =>
		{
			double skew = r.SkewDegrees();
			return skew == 0 ? r : r.RotateBy(-skew);
		});

		public void Despeckle(int Page) => Change(Page, r =>
		{
			IproPlusEngine.Page.EraseSpecks(r);
			return r;
		});

		public IRemovedLines RemoveLines(ref IPRORECT Rect, int Page)
		{
			IPRORECT rect = Rect;
			var lines = new List<RemovedLine>();
			Change(Page, r =>
			{
				lines = r.RemoveLines(r.Clip(rect));
				return r;
			});
			return new RemovedLines(lines);
		}
	}

	/// <summary>
	/// The engine's image files. Add opens a file (a new, empty one when it does not exist in an existing folder);
	/// MaxPix, MaxInch and MinPix, when not 0, bound the page sizes that Add accepts.
	/// </summary>
	public class ImageFiles : ItemList<IImageFile>, IImageFiles
	{
		readonly Engine engine;

		public ImageFiles(Engine engine)
		{
			this.engine = engine;
		}

		public IEngine Engine => engine;
		public IPROSIZE MaxPix { get; set; }
		public IPROSIZE MaxInch { get; set; }
		public IPROSIZE MinPix { get; set; }

		public IImageFile Add(string FileName)
		{
			if (string.IsNullOrEmpty(FileName))
				throw new ArgumentException("An image file needs a name.", "FileName");
			var file = new ImageFile(engine, FileName) { AlwaysOpen = true };
			if (!Directory.Exists(Path.GetDirectoryName(file.FileName)))
				throw new DirectoryNotFoundException("The folder of the image file \"" + FileName + "\" does not exist.");
			for (int i = 0; i < file.PageCount; i++)
			{
				IImageInfo info = file.Info(i);
				double inchX = info.DPIX > 0 ? (double) info.Width / info.DPIX : 0, inchY = info.DPIY > 0 ? (double) info.Height / info.DPIY : 0;
				if (MaxPix.cx > 0 && info.Width > MaxPix.cx || MaxPix.cy > 0 && info.Height > MaxPix.cy
					|| MinPix.cx > 0 && info.Width < MinPix.cx || MinPix.cy > 0 && info.Height < MinPix.cy
					|| MaxInch.cx > 0 && inchX > MaxInch.cx || MaxInch.cy > 0 && inchY > MaxInch.cy)
					throw new ArgumentException("Page " + i + " (" + info.Width + " x " + info.Height + " pixels) is outside the allowed image size.", "FileName");
			}
			file.AlwaysOpen = false;
			items.Add(file);
			return file;
		}

		public void Remove(object Item) => items.RemoveAt(Position(Item));
		public void RemoveAll() => items.Clear();

		public IImageFile CreateImageFromBitmap(string FileName, IMF_FORMAT Format, IMemoryBitmap Bitmap)
		{
			Raster r = (Bitmap as MemoryBitmap ?? throw new ArgumentException("The bitmap is not a memory bitmap of this engine.", "Bitmap")).ToRaster();
			ImageIO.Save(FileName, r, Format, false);
			return Add(FileName);
		}

		public IImageFile CreateImageFromPage(string FileName, IMF_FORMAT Format, IImageFile Image, int Page)
		{
			if (Image == null)
				throw new ArgumentNullException("Image");
			Image.SaveAs(FileName, Format, Page);
			return Add(FileName);
		}
	}
}
