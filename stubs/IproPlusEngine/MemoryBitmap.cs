// The engine's stand-in: bitmaps held in memory (raw rows of pixels with their description).
using System;
using System.Drawing;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A bitmap in memory: the pixel data, image information and palette that Add or PutBitmap
	/// were given. The data is a byte array of ImageInfo.Height rows of ImageInfo.BytesPerLine
	/// bytes, top row first (1 bit: 1 = white unless the palette says otherwise; 8 bits: gray or
	/// palette index; 24: B,G,R; 32: B,G,R,A), or a System.Drawing image. A palette is an array of
	/// ARGB colours.
	/// </summary>
	public class MemoryBitmap : IMemoryBitmap
	{
		readonly Engine engine;
		object bitmap;
		ImageInfo info;
		int[] palette;

		internal MemoryBitmap(Engine engine, IImageInfo ImgInfo, object Bitmap, object Palette)
		{
			this.engine = engine;
			UniqueID = engine.NewUniqueID();
			PutBitmap(ImgInfo, Bitmap, Palette);
		}

		/// <summary>A memory bitmap of the image in the engine's collection: bpp bits per pixel, rows bottom-up and colours R,G,B when asked.</summary>
		internal static MemoryBitmap Of(Engine engine, Raster r, int bpp, bool rgb = false, bool bottomUp = false)
		{
			bpp = Raster.Depth(bpp);
			var info = new ImageInfo(r.W, r.H, (int) Math.Round(r.DpiX), (int) Math.Round(r.DpiY), bpp);
			object pal = bpp == 8 && r.Palette != null ? r.Palette : (object) null;
			return ((MemoryBitmaps) engine.MemoryBitmaps).Register(new MemoryBitmap(engine, info, r.Bytes(bpp, info.BytesPerLine, rgb, bottomUp), pal));
		}

		public string Name { get; set; } = "";
		public IEngine Engine => engine;
		public int UniqueID { get; }
		public bool Paletted => palette != null || info.BitsPerPixel <= 8;

		public void GetBitmap(out object Bitmap, out IImageInfo ImgInfo, out object Palette)
		{
			Bitmap = bitmap is byte[] b ? b.Clone() : bitmap;
			ImgInfo = new ImageInfo(info.Width, info.Height, info.DPIX, info.DPIY, info.BitsPerPixel);
			Palette = palette?.Clone();
		}

		public void PutBitmap(IImageInfo ImgInfo, object Bitmap, object Palette)
		{
			if (!Arg.Given(Bitmap))
				throw new ArgumentNullException("Bitmap");
			System.Drawing.Image image = Bitmap as System.Drawing.Image;
			if (ImgInfo == null && image == null)
				throw new ArgumentNullException("ImgInfo", "A bitmap of raw bytes needs its image information.");
			var newInfo = ImgInfo == null
				? new ImageInfo(image.Width, image.Height, (int) image.HorizontalResolution, (int) image.VerticalResolution, System.Drawing.Image.GetPixelFormatSize(image.PixelFormat))
				: new ImageInfo(ImgInfo.Width, ImgInfo.Height, ImgInfo.DPIX, ImgInfo.DPIY, ImgInfo.BitsPerPixel);
			object data = image != null ? (image is Bitmap bm ? bm.Clone() : new Bitmap(image)) : Bitmap is byte[] bytes ? bytes.Clone() : Bitmap is Array a ? ToBytes(a) : throw new ArgumentException("A bitmap is a byte array or a System.Drawing image.", "Bitmap");
			int[] colors = ColorsOf(Palette);
			ToRaster(data, newInfo, colors);
			bitmap = data;
			info = newInfo;
			palette = colors;
		}

		static byte[] ToBytes(Array a)
		{
			var bytes = new byte[Buffer.ByteLength(a)];
			Buffer.BlockCopy(a, 0, bytes, 0, bytes.Length);
			return bytes;
		}

		/// <summary>A palette argument as ARGB colours: int or uint values, Colors, or bytes in B,G,R,x quadruples; null when not given.</summary>
		internal static int[] ColorsOf(object palette)
		{
			if (!Arg.Given(palette))
				return null;
			int[] colors = palette is int[] i ? i : palette is uint[] u ? u.Select(c => (int) c).ToArray() : palette is Color[] c ? c.Select(x => x.ToArgb()).ToArray()
				: palette is byte[] b ? Enumerable.Range(0, b.Length / 4).Select(k => Raster.Black | b[4 * k + 2] << 16 | b[4 * k + 1] << 8 | b[4 * k]).ToArray()
				: palette is Array a ? a.Cast<object>().Select(Convert.ToInt32).ToArray()
				: throw new ArgumentException("A palette is an array of colours.", "Palette");
			return colors.Length == 0 ? null : colors.Select(x => x | Raster.Black).ToArray();
		}

		static Raster ToRaster(object data, ImageInfo info, int[] palette)
		{
			if (data is Bitmap image)
				return Raster.Of(image, info.BitsPerPixel);
			if (info.Width <= 0 || info.Height <= 0)
				throw new ArgumentException("The image information gives no size.", "ImgInfo");
			return Raster.FromBytes((byte[]) data, info.Width, info.Height, info.BitsPerPixel, info.BytesPerLine, palette, info.DPIX, info.DPIY);
		}

		/// <summary>The bitmap's pixels.</summary>
		internal Raster ToRaster() => ToRaster(bitmap, info, palette);
	}

	public class MemoryBitmaps : ItemList<IMemoryBitmap>, IMemoryBitmaps
	{
		readonly Engine engine;

		public MemoryBitmaps(Engine engine)
		{
			this.engine = engine;
		}

		public IEngine Engine => engine;

		public IMemoryBitmap Add(IImageInfo ImgInfo, object Bitmap, object Palette) => Register(new MemoryBitmap(engine, ImgInfo, Bitmap, Palette));

		/// <summary>Lists a memory bitmap that the engine made (from an image or image file).</summary>
		internal MemoryBitmap Register(MemoryBitmap b)
		{
			items.Add(b);
			return b;
		}

		public void Remove(object Item) => items.RemoveAt(Position(Item));
		public void RemoveAll() => items.Clear();
	}
}
