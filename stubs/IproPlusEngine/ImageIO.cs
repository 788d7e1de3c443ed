// The engine's stand-in: reading and writing image files; multi-page TIFF is written by the stand-in itself.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// Image files. TIFF holds any number of pages (uncompressed or PackBits, 1, 8, 24 or 32 bits
	/// per pixel, with the resolution); the other formats hold one image and are written with
	/// System.Drawing, with the resolution put into PNG, BMP and JPEG files.
	/// </summary>
	internal static class ImageIO
	{
		public static bool IsTiff(IMF_FORMAT f) => f == IMF_FORMAT.IMF_TIFF || f == IMF_FORMAT.IMF_TIFF_PACKBITS;

		public static IMF_FORMAT ByExtension(string file)
		{
			switch (Path.GetExtension(file ?? "").ToLowerInvariant())
			{
				case ".png": return IMF_FORMAT.IMF_PNG;
				case ".bmp": case ".dib": return IMF_FORMAT.IMF_BMP;
				case ".jpg": case ".jpeg": case ".jpe": case ".jfif": return IMF_FORMAT.IMF_JPEG;
				case ".gif": return IMF_FORMAT.IMF_GIF;
				default: return IMF_FORMAT.IMF_TIFF;
			}
		}

		/// <summary>The format asked for or, for a value outside IMF_FORMAT (such as the library's default 0x2e), the one that the file name's extension names.</summary>
		public static IMF_FORMAT Resolve(IMF_FORMAT format, string file) => Enum.IsDefined(typeof(IMF_FORMAT), format) ? format : ByExtension(file);

		static IMF_FORMAT Kind(ImageFormat f) =>
			f.Equals(ImageFormat.Png) ? IMF_FORMAT.IMF_PNG : f.Equals(ImageFormat.Bmp) || f.Equals(ImageFormat.MemoryBmp) ? IMF_FORMAT.IMF_BMP
			: f.Equals(ImageFormat.Jpeg) ? IMF_FORMAT.IMF_JPEG : f.Equals(ImageFormat.Gif) ? IMF_FORMAT.IMF_GIF : IMF_FORMAT.IMF_TIFF;

		static ImageFormat SystemFormat(IMF_FORMAT f) =>
			f == IMF_FORMAT.IMF_PNG ? ImageFormat.Png : f == IMF_FORMAT.IMF_BMP ? ImageFormat.Bmp : f == IMF_FORMAT.IMF_JPEG ? ImageFormat.Jpeg : f == IMF_FORMAT.IMF_GIF ? ImageFormat.Gif : ImageFormat.Tiff;

		static int Tag(System.Drawing.Image image, int id) =>
			image.PropertyIdList.Contains(id) ? BitConverter.ToUInt16(image.GetPropertyItem(id).Value, 0) : -1;

		/// <summary>The pages of an image file with their bit depth and format.</summary>
		public static List<(Raster image, IMF_FORMAT format)> Read(string file)
		{
			var pages = new List<(Raster, IMF_FORMAT)>();
			byte[] bytes = File.ReadAllBytes(file);
			using (var image = (Bitmap) System.Drawing.Image.FromStream(new MemoryStream(bytes)))
			{
				IMF_FORMAT kind = Kind(image.RawFormat);
				int count = kind == IMF_FORMAT.IMF_TIFF ? image.GetFrameCount(FrameDimension.Page) : 1;
				for (int i = 0; i < count; i++)
				{
					if (count > 1)
						image.SelectActiveFrame(FrameDimension.Page, i);
					int bpp = System.Drawing.Image.GetPixelFormatSize(image.PixelFormat);
					if (kind == IMF_FORMAT.IMF_TIFF && Tag(image, 0x102) > 0)
						bpp = Tag(image, 0x102) * Math.Max(1, Tag(image, 0x115));
					else if (bpp == 32 && (image.Flags & (int) ImageFlags.HasAlpha) == 0)
						bpp = 24;
					Raster r = Raster.Of(image, bpp);
					if (kind == IMF_FORMAT.IMF_TIFF && r.Bpp == 8 && Tag(image, 0x106) == 3)
						r.Palette = TiffColorMap(bytes, i) ?? r.Palette;
					r.KeepColors();
					if (kind == IMF_FORMAT.IMF_BMP && bytes.Length >= 46 && BitConverter.ToInt32(bytes, 38) > 0 && BitConverter.ToInt32(bytes, 42) > 0)
					{
						r.DpiX = (float) Math.Round(BitConverter.ToInt32(bytes, 38) * 0.0254, 2);
						r.DpiY = (float) Math.Round(BitConverter.ToInt32(bytes, 42) * 0.0254, 2);
					}
					pages.Add((r, kind == IMF_FORMAT.IMF_TIFF && Tag(image, 0x103) == 32773 ? IMF_FORMAT.IMF_TIFF_PACKBITS : kind));
				}
			}
			return pages;
		}

		/// <summary>The ColorMap of a TIFF file's page as ARGB colours (System.Drawing does not give all of it); null when there is none.</summary>
		static int[] TiffColorMap(byte[] tiff, int page)
		{
			bool big = tiff[0] == 'M';
			int U16(long at) => big ? tiff[at] << 8 | tiff[at + 1] : tiff[at] | tiff[at + 1] << 8;
			long U32(long at) => (long) (uint) (big ? U16(at) << 16 | U16(at + 2) : U16(at) | U16(at + 2) << 16);
			long ifd = U32(4);
			for (int k = 0; k < page && ifd > 0; k++)
				ifd = U32(ifd + 2 + 12 * U16(ifd));
			if (ifd <= 0 || ifd + 2 > tiff.Length)
				return null;
			for (int e = 0, count = U16(ifd); e < count; e++)
			{
				long entry = ifd + 2 + 12 * e, n = U32(entry + 4) / 3, at = U32(entry + 8);
				if (U16(entry) != 320 || at + 6 * n > tiff.Length)
					continue;
				return Enumerable.Range(0, (int) n).Select(c => Raster.Black | U16(at + 2 * c) >> 8 << 16 | U16(at + 2 * (n + c)) >> 8 << 8 | U16(at + 2 * (2 * n + c)) >> 8).ToArray();
			}
			return null;
		}

		/// <summary>
		/// Writes the pages to a file of the format: TIFF pages compressed as each page's own TIFF
		/// format says (else as the file's); other formats take exactly one page.
		/// </summary>
		public static void Write(string file, IList<(Raster image, IMF_FORMAT format)> pages, IMF_FORMAT format)
		{
			if (pages.Count == 0)
				throw new ArgumentException("There is no page to write.");
			if (IsTiff(format))
			{
				File.WriteAllBytes(file, Tiff(pages.Select(p => (p.image, IsTiff(p.format) ? p.format : format)).ToList()));
				return;
			}
			if (pages.Count > 1)
				throw new InvalidOperationException("A " + format + " file holds one image, not " + pages.Count + "; TIFF holds many.");
			Raster r = pages[0].image;
			using (Bitmap b = r.ToBitmap())
			using (var m = new MemoryStream())
			{
				b.Save(m, SystemFormat(format));
				File.WriteAllBytes(file, WithResolution(m.ToArray(), format, r.DpiX, r.DpiY));
			}
		}

		/// <summary>Writes one image; with append, a TIFF file's pages are kept and the image is added after them.</summary>
		public static void Save(string file, Raster image, IMF_FORMAT format, bool append)
		{
			format = Resolve(format, file);
			var pages = new List<(Raster, IMF_FORMAT)>();
			if (append && File.Exists(file))
			{
				if (!IsTiff(format))
					throw new InvalidOperationException("Only TIFF files take more pages; a " + format + " file holds one image.");
				pages.AddRange(Read(file));
			}
			pages.Add((image, format));
			Write(file, pages, format);
		}

		static byte[] WithResolution(byte[] data, IMF_FORMAT format, float dpiX, float dpiY)
		{
			if (dpiX <= 0 || dpiY <= 0)
				return data;
			if (format == IMF_FORMAT.IMF_BMP && data.Length >= 46)
			{
				BitConverter.GetBytes((int) Math.Round(dpiX / 0.0254)).CopyTo(data, 38);
				BitConverter.GetBytes((int) Math.Round(dpiY / 0.0254)).CopyTo(data, 42);
			}
			if (format == IMF_FORMAT.IMF_JPEG && data.Length > 18 && data[2] == 0xFF && data[3] == 0xE0 && Encoding.ASCII.GetString(data, 6, 4) == "JFIF")
			{
				data[13] = 1;
				data[14] = (byte) ((int) dpiX >> 8);
				data[15] = (byte) dpiX;
				data[16] = (byte) ((int) dpiY >> 8);
				data[17] = (byte) dpiY;
			}
			if (format == IMF_FORMAT.IMF_PNG && data.Length > 33 && Encoding.ASCII.GetString(data, 12, 4) == "IHDR" && !Encoding.ASCII.GetString(data).Contains("pHYs"))
			{
				var chunk = new List<byte>();
				chunk.AddRange(Encoding.ASCII.GetBytes("pHYs"));
				chunk.AddRange(BigEndian((uint) Math.Round(dpiX / 0.0254)));
				chunk.AddRange(BigEndian((uint) Math.Round(dpiY / 0.0254)));
				chunk.Add(1);
				byte[] body = chunk.ToArray();
				return data.Take(33).Concat(BigEndian(9)).Concat(body).Concat(BigEndian(Crc32(body))).Concat(data.Skip(33)).ToArray();
			}
			return data;
		}

		static byte[] BigEndian(uint v) => new[] { (byte) (v >> 24), (byte) (v >> 16), (byte) (v >> 8), (byte) v };

		static uint Crc32(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}

		/// <summary>
		/// A TIFF file of the pages, one strip each: 1 bit (0 = black), 8-bit gray or palette, RGB
		/// or RGBA; PackBits-compressed row by row for IMF_TIFF_PACKBITS pages.
		/// </summary>
		static byte[] Tiff(List<(Raster image, IMF_FORMAT format)> pages)
		{
			var m = new MemoryStream();
			var w = new BinaryWriter(m);
			w.Write((ushort) 0x4949);
			w.Write((ushort) 42);
			long link = m.Position;
			w.Write(0u);
			foreach (var (r, format) in pages)
			{
				int samples = r.Bpp == 24 ? 3 : r.Bpp == 32 ? 4 : 1, rowBytes = (r.W * r.Bpp + 7) / 8;
				byte[] data = r.Bytes(r.Bpp, rowBytes, true, false);
				bool packed = format == IMF_FORMAT.IMF_TIFF_PACKBITS;
				if (packed)
					data = PackBits(data, rowBytes);
				long strip = m.Position;
				w.Write(data);
				if (m.Position % 2 == 1)
					w.Write((byte) 0);
				long bitsAt = m.Position;
				for (int k = 0; k < samples; k++)
					w.Write((ushort) 8);
				long resAt = m.Position;
				w.Write((uint) Math.Round((r.DpiX > 0 ? r.DpiX : 300) * 100));
				w.Write(100u);
				w.Write((uint) Math.Round((r.DpiY > 0 ? r.DpiY : 300) * 100));
				w.Write(100u);
				long mapAt = m.Position;
				if (r.Palette != null && r.Bpp == 8)
					for (int shift = 16; shift >= 0; shift -= 8)
						for (int k = 0; k < 256; k++)
							w.Write((ushort) (k < r.Palette.Length ? ((r.Palette[k] >> shift) & 255) * 257 : 0));
				var entries = new List<(ushort tag, ushort type, uint count, uint value)>
				{
					(256, 4, 1, (uint) r.W), (257, 4, 1, (uint) r.H),
					(258, 3, (uint) samples, samples == 1 ? (uint) r.Bpp : (uint) bitsAt),
					(259, 3, 1, packed ? 32773u : 1u),
					(262, 3, 1, samples > 1 ? 2u : r.Palette != null && r.Bpp == 8 ? 3u : 1u),
					(273, 4, 1, (uint) strip), (277, 3, 1, (uint) samples), (278, 4, 1, (uint) r.H), (279, 4, 1, (uint) data.Length),
					(282, 5, 1, (uint) resAt), (283, 5, 1, (uint) resAt + 8), (296, 3, 1, 2),
				};
				if (r.Palette != null && r.Bpp == 8)
					entries.Add((320, 3, 768, (uint) mapAt));
				if (samples == 4)
					entries.Add((338, 3, 1, 2));
				long ifd = m.Position;
				m.Position = link;
				w.Write((uint) ifd);
				m.Position = ifd;
				w.Write((ushort) entries.Count);
				foreach (var e in entries)
				{
					w.Write(e.tag);
					w.Write(e.type);
					w.Write(e.count);
					if (e.type == 3 && e.count == 1)
					{
						w.Write((ushort) e.value);
						w.Write((ushort) 0);
					}
					else
						w.Write(e.value);
				}
				link = m.Position;
				w.Write(0u);
			}
			return m.ToArray();
		}

		/// <summary>PackBits, each row on its own: runs of a repeated byte and literal stretches.</summary>
		static byte[] PackBits(byte[] data, int rowBytes)
		{
			var o = new List<byte>(data.Length);
			for (int start = 0; start < data.Length; start += rowBytes)
			{
				int end = start + rowBytes, i = start;
				while (i < end)
				{
					int run = 1;
					while (i + run < end && run < 128 && data[i + run] == data[i])
						run++;
					if (run >= 2)
					{
						o.Add((byte) (1 - run));
						o.Add(data[i]);
						i += run;
						continue;
					}
					int literal = 1;
					while (i + literal < end && literal < 128 && !(i + literal + 1 < end && data[i + literal] == data[i + literal + 1]))
						literal++;
					o.Add((byte) (literal - 1));
					for (int k = 0; k < literal; k++)
						o.Add(data[i + k]);
					i += literal;
				}
			}
			return o.ToArray();
		}
	}
}
