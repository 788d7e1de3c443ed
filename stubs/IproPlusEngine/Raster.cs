// The engine's stand-in: an image as an array of pixels, and the pixel operations on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// An image as 32-bit ARGB pixels, row by row, with its resolution and the bit depth that it
	/// stands for (1, 8, 24 or 32). An 8-bit image keeps its palette when that is not a gray ramp.
	/// "Dark" pixels are those whose brightness is below 128.
	/// </summary>
	internal sealed class Raster
	{
		public const int White = unchecked((int) 0xFFFFFFFF), Black = unchecked((int) 0xFF000000);
		public readonly int W, H;
		public readonly int[] Px;
		public float DpiX, DpiY;
		public int Bpp;
		public int[] Palette;

		public Raster(int w, int h, int bpp, float dpiX, float dpiY, int[] px = null)
		{
			if (w <= 0 || h <= 0)
				throw new ArgumentException("An image needs a positive width and height (" + w + " x " + h + ").");
			W = w;
			H = h;
			Bpp = Depth(bpp);
			DpiX = dpiX;
			DpiY = dpiY;
			Px = px ?? Enumerable.Repeat(White, w * h).ToArray();
		}

		/// <summary>The depth kept for a bit count: 1, 8, 24 or 32.</summary>
		public static int Depth(int bpp) => bpp <= 1 ? 1 : bpp <= 8 ? 8 : bpp <= 24 ? 24 : 32;

		public float Dpi => DpiX > 1 ? DpiX : 300;
		public Rectangle Bounds => new Rectangle(0, 0, W, H);
		public Raster Like(int w, int h, int[] px = null) => new Raster(w, h, Bpp, DpiX, DpiY, px) { Palette = Palette };
		public Raster Clone() => Like(W, H, (int[]) Px.Clone());

		public static int Lum(int c) => (((c >> 16) & 255) * 299 + ((c >> 8) & 255) * 587 + (c & 255) * 114) / 1000;
		public static int Gray(int v) => Black | v << 16 | v << 8 | v;
		public static bool IsGray(int c) => ((c >> 16) & 255) == (c & 255) && ((c >> 8) & 255) == (c & 255);

		/// <summary>A Windows COLORREF (0x00BBGGRR) as an opaque ARGB pixel.</summary>
		public static int FromColorRef(uint c) => Black | (int) (c & 255) << 16 | (int) (c & 0xFF00) | (int) ((c >> 16) & 255);

		public static Raster Of(Bitmap b, int bpp)
		{
			var r = new Raster(b.Width, b.Height, bpp, b.HorizontalResolution, b.VerticalResolution, new int[b.Width * b.Height]);
			BitmapData d = b.LockBits(r.Bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			for (int y = 0; y < r.H; y++)
				Marshal.Copy(d.Scan0 + y * d.Stride, r.Px, y * r.W, r.W);
			b.UnlockBits(d);
			if (r.Bpp == 8 && (b.PixelFormat & PixelFormat.Indexed) != 0)
			{
				int[] palette = b.Palette.Entries.Select(c => c.ToArgb()).ToArray();
				if (!palette.All(IsGray))
					r.Palette = palette;
			}
			return r;
		}

		/// <summary>
		/// Gives an 8-bit image whose pixels are not all gray a palette of its colours (or makes it a
		/// 24-bit image when they are more than 256).
		/// </summary>
		public void KeepColors()
		{
			if (Bpp != 8 || Palette != null || Px.All(IsGray))
				return;
			int[] colors = Px.Distinct().Take(257).ToArray();
			if (colors.Length > 256)
				Bpp = 24;
			else
				Palette = colors;
		}

		public Bitmap ToBitmap()
		{
			PixelFormat f = Bpp == 1 ? PixelFormat.Format1bppIndexed : Bpp == 8 ? PixelFormat.Format8bppIndexed : Bpp == 24 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
			var b = new Bitmap(W, H, f);
			if (DpiX > 0 && DpiY > 0)
				b.SetResolution(DpiX, DpiY);
			if (Bpp == 8)
			{
				ColorPalette p = b.Palette;
				int[] colors = PaletteOrGray();
				for (int i = 0; i < p.Entries.Length; i++)
					p.Entries[i] = Color.FromArgb(i < colors.Length ? colors[i] : Black);
				b.Palette = p;
			}
			BitmapData d = b.LockBits(Bounds, ImageLockMode.WriteOnly, f);
			byte[] bytes = Bytes(Bpp, d.Stride, false, false);
			Marshal.Copy(bytes, 0, d.Scan0, bytes.Length);
			b.UnlockBits(d);
			return b;
		}

		int[] PaletteOrGray() => Palette ?? Enumerable.Range(0, 256).Select(Gray).ToArray();

		/// <summary>The palette that GetPalette reports: the 8-bit palette, black and white for 1 bit, none above.</summary>
		public int[] Colors => Bpp == 1 ? new[] { Black, White } : Bpp == 8 ? PaletteOrGray() : null;

		/// <summary>Rows of stride bytes each: 1 bit (1 = white, first pixel in the high bit), 8 bits (palette index or gray), 24 (B,G,R or R,G,B) or 32 (B,G,R,A).</summary>
		public byte[] Bytes(int bpp, int stride, bool rgb, bool bottomUp)
		{
			var bytes = new byte[stride * H];
			var index = new Dictionary<int, byte>();
			int[] palette = bpp == 8 ? PaletteOrGray() : null;
			for (int y = 0; y < H; y++)
			{
				int row = (bottomUp ? H - 1 - y : y) * stride;
				for (int x = 0; x < W; x++)
				{
					int c = Px[y * W + x];
					if (bpp == 1)
					{
						if (Lum(c) >= 128)
							bytes[row + x / 8] |= (byte) (0x80 >> (x % 8));
					}
					else if (bpp == 8)
					{
						if (!index.TryGetValue(c, out byte i))
							index[c] = i = Palette == null ? (byte) Lum(c) : Nearest(palette, c);
						bytes[row + x] = i;
					}
					else
					{
						int o = row + x * (bpp / 8);
						bytes[o] = (byte) (rgb ? c >> 16 : c);
						bytes[o + 1] = (byte) (c >> 8);
						bytes[o + 2] = (byte) (rgb ? c : c >> 16);
						if (bpp == 32)
							bytes[o + 3] = (byte) (c >> 24);
					}
				}
			}
			return bytes;
		}

		static byte Nearest(int[] palette, int c)
		{
			int best = 0, bestD = int.MaxValue;
			for (int i = 0; i < palette.Length && i < 256; i++)
			{
				int p = palette[i], dr = ((p >> 16) & 255) - ((c >> 16) & 255), dg = ((p >> 8) & 255) - ((c >> 8) & 255), db = (p & 255) - (c & 255);
				int dist = dr * dr + dg * dg + db * db;
				if (dist < bestD)
				{
					best = i;
					bestD = dist;
				}
			}
			return (byte) best;
		}

		/// <summary>The image that rows of bytes laid out as Bytes writes them hold; palette (ARGB) maps 1- and 8-bit values when given.</summary>
		public static Raster FromBytes(byte[] bytes, int w, int h, int bpp, int stride, int[] palette, float dpiX, float dpiY)
		{
			if (bpp != 1 && bpp != 8 && bpp != 24 && bpp != 32)
				throw new ArgumentException("The stand-in reads bitmaps of 1, 8, 24 or 32 bits per pixel, not " + bpp + ".");
			if (bytes.Length < stride * h)
				throw new ArgumentException("The bitmap holds " + bytes.Length + " bytes; " + w + " x " + h + " pixels of " + bpp + " bits need " + stride * h + ".");
			var r = new Raster(w, h, bpp, dpiX, dpiY, new int[w * h]);
			if (bpp == 8 && palette != null && palette.Length > 0 && !palette.All(IsGray))
				r.Palette = palette.Select(c => c | Black).ToArray();
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int o = y * stride, v;
					if (bpp == 1)
					{
						v = (bytes[o + x / 8] >> (7 - x % 8)) & 1;
						r.Px[y * w + x] = palette != null && palette.Length >= 2 ? palette[v] | Black : v == 1 ? White : Black;
					}
					else if (bpp == 8)
					{
						v = bytes[o + x];
						r.Px[y * w + x] = palette != null && v < palette.Length ? palette[v] | Black : Gray(v);
					}
					else
					{
						o += x * (bpp / 8);
						r.Px[y * w + x] = (bpp == 32 ? bytes[o + 3] << 24 : Black) | bytes[o + 2] << 16 | bytes[o + 1] << 8 | bytes[o];
					}
				}
			return r;
		}

		/// <summary>The rectangle of the image that an IPRORECT names; all zeros means the whole image.</summary>
		public Rectangle Clip(IPRORECT r)
		{
			if (r.left == 0 && r.top == 0 && r.right == 0 && r.bottom == 0)
				return Bounds;
			Rectangle c = Rectangle.FromLTRB(Math.Min(r.left, r.right), Math.Min(r.top, r.bottom), Math.Max(r.left, r.right), Math.Max(r.top, r.bottom));
			c.Intersect(Bounds);
			return c;
		}

		public static IPRORECT Rect(Rectangle r) => new IPRORECT { left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom };

		public Raster Crop(Rectangle a)
		{
			a.Intersect(Bounds);
			var px = new int[Math.Max(0, a.Width * a.Height)];
			for (int y = 0; y < a.Height; y++)
				Array.Copy(Px, (a.Y + y) * W + a.X, px, y * a.Width, a.Width);
			return Like(a.Width, a.Height, px);
		}

		public bool[] Dark()
		{
			var dark = new bool[Px.Length];
			for (int i = 0; i < Px.Length; i++)
				dark[i] = Lum(Px[i]) < 128;
			return dark;
		}

		public bool IsBlank() => Px.All(c => Lum(c) >= 128);

		/// <summary>The smallest rectangle that holds all dark pixels of the area; empty when there is none.</summary>
		public Rectangle Content(Rectangle a)
		{
			int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
			for (int y = a.Top; y < a.Bottom; y++)
				for (int x = a.Left; x < a.Right; x++)
					if (Lum(Px[y * W + x]) < 128)
					{
						l = Math.Min(l, x);
						r = Math.Max(r, x);
						t = Math.Min(t, y);
						b = Math.Max(b, y);
					}
			return r < 0 ? Rectangle.Empty : Rectangle.FromLTRB(l, t, r + 1, b + 1);
		}

		/// <summary>The image turned clockwise by quarter turns.</summary>
		public Raster Turn(int quarters)
		{
			quarters = (quarters % 4 + 4) % 4;
			bool swap = quarters % 2 == 1;
			int w = swap ? H : W, h = swap ? W : H;
			Raster r = Like(w, h, new int[W * H]);
			if (swap)
			{
				r.DpiX = DpiY;
				r.DpiY = DpiX;
			}
			for (int y = 0; y < H; y++)
				for (int x = 0; x < W; x++)
				{
					int nx = quarters == 0 ? x : quarters == 1 ? H - 1 - y : quarters == 2 ? W - 1 - x : y;
					int ny = quarters == 0 ? y : quarters == 1 ? x : quarters == 2 ? H - 1 - y : W - 1 - x;
					r.Px[ny * w + nx] = Px[y * W + x];
				}
			return r;
		}

		/// <summary>The pixel at a fractional position: interpolated (except for 1-bit and paletted images), white outside.</summary>
		public int Sample(double x, double y, bool smooth)
		{
			if (!smooth || Bpp == 1 || Palette != null)
			{
				int ix = (int) Math.Round(x), iy = (int) Math.Round(y);
				return ix < 0 || iy < 0 || ix >= W || iy >= H ? White : Px[iy * W + ix];
			}
			int x0 = (int) Math.Floor(x), y0 = (int) Math.Floor(y);
			double fx = x - x0, fy = y - y0;
			if (x0 < -1 || y0 < -1 || x0 >= W || y0 >= H)
				return White;
			int At(int px, int py) => px < 0 || py < 0 || px >= W || py >= H ? White : Px[py * W + px];
			int c00 = At(x0, y0), c10 = At(x0 + 1, y0), c01 = At(x0, y0 + 1), c11 = At(x0 + 1, y0 + 1), result = 0;
			for (int shift = 0; shift < 32; shift += 8)
			{
				double v = ((c00 >> shift) & 255) * (1 - fx) * (1 - fy) + ((c10 >> shift) & 255) * fx * (1 - fy) + ((c01 >> shift) & 255) * (1 - fx) * fy + ((c11 >> shift) & 255) * fx * fy;
				result |= (int) Math.Round(v) << shift;
			}
			return result;
		}

		/// <summary>The image rotated by degrees (clockwise when positive) about its centre, same size, white where nothing was.</summary>
		public Raster RotateBy(double degrees)
		{
			double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a), cx = (W - 1) / 2.0, cy = (H - 1) / 2.0;
			Raster r = Like(W, H, new int[W * H]);
			for (int y = 0; y < H; y++)
				for (int x = 0; x < W; x++)
				{
					double dx = x - cx, dy = y - cy;
					r.Px[y * W + x] = Sample(cos * dx + sin * dy + cx, -sin * dx + cos * dy + cy, true);
				}
			return r;
		}

		/// <summary>
		/// The skew of the text lines in degrees (clockwise when positive, within ±15): the angle
		/// whose projection of the dark pixels gives the sharpest row profile; 0 when no angle is
		/// better than 0.
		/// </summary>
		public double SkewDegrees()
		{
			var points = new List<int>();
			bool[] dark = Dark();
			int count = dark.Count(d => d), step = Math.Max(1, count / 100000);
			for (int i = 0, n = 0; i < dark.Length; i++)
				if (dark[i] && n++ % step == 0)
					points.Add(i);
			if (points.Count < 10)
				return 0;
			var bins = new int[2 * W + H + 2];
			double Score(double degrees)
			{
				double t = Math.Tan(degrees * Math.PI / 180), s = 0;
				Array.Clear(bins, 0, bins.Length);
				foreach (int i in points)
					bins[(int) Math.Round(i / W - t * (i % W)) + W]++;
				foreach (int b in bins)
					s += (double) b * b;
				return s;
			}
			double best = 0, bestScore = Score(0);
			foreach (var (span, stepDeg) in new[] { (15.0, 0.5), (0.5, 0.05), (0.05, 0.005) })
			{
				double centre = best;
				for (double d = centre - span; d <= centre + span + 1e-9; d += stepDeg)
				{
					double s = Score(d);
					if (s > bestScore * (1 + 1e-9))
					{
						best = d;
						bestScore = s;
					}
				}
			}
			return Math.Round(best, 4);
		}

		/// <summary>Otsu's threshold of the brightness histogram.</summary>
		public int OtsuThreshold()
		{
			var hist = new long[256];
			foreach (int c in Px)
				hist[Lum(c)]++;
			long total = Px.Length, sumAll = 0, sumB = 0, wB = 0;
			for (int i = 0; i < 256; i++)
				sumAll += i * hist[i];
			double best = -1;
			int threshold = 128;
			for (int t = 0; t < 256; t++)
			{
				wB += hist[t];
				if (wB == 0 || wB == total)
					continue;
				sumB += t * hist[t];
				double mB = (double) sumB / wB, mF = (double) (sumAll - sumB) / (total - wB), between = (double) wB * (total - wB) * (mB - mF) * (mB - mF);
				if (between > best)
				{
					best = between;
					threshold = t + 1;
				}
			}
			return threshold;
		}

		/// <summary>A 1-bit image: pixels darker than threshold become black, the others white.</summary>
		public Raster Binarize(int threshold)
		{
			var px = Px.Select(c => Lum(c) < threshold ? Black : White).ToArray();
			return new Raster(W, H, 1, DpiX, DpiY, px);
		}

		public Raster ToGray() => new Raster(W, H, 8, DpiX, DpiY, Px.Select(c => Gray(Lum(c))).ToArray());

		/// <summary>The image scaled to w x h: by averaging (or the nearest pixel), with the resolution scaled alike.</summary>
		public Raster Scale(int w, int h, bool smooth)
		{
			Raster r = Like(w, h, new int[w * h]);
			r.DpiX = DpiX * w / W;
			r.DpiY = DpiY * h / H;
			double sx = (double) W / w, sy = (double) H / h;
			bool average = smooth && (sx > 1 || sy > 1) && Palette == null;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					if (!average)
					{
						r.Px[y * w + x] = Sample((x + 0.5) * sx - 0.5, (y + 0.5) * sy - 0.5, smooth);
						continue;
					}
					int x0 = (int) (x * sx), x1 = Math.Max(x0 + 1, Math.Min(W, (int) Math.Ceiling((x + 1) * sx)));
					int y0 = (int) (y * sy), y1 = Math.Max(y0 + 1, Math.Min(H, (int) Math.Ceiling((y + 1) * sy)));
					long a = 0, red = 0, g = 0, b = 0, n = (x1 - x0) * (y1 - y0);
					for (int yy = y0; yy < y1; yy++)
						for (int xx = x0; xx < x1; xx++)
						{
							int c = Px[yy * W + xx];
							a += (c >> 24) & 255;
							red += (c >> 16) & 255;
							g += (c >> 8) & 255;
							b += c & 255;
						}
					r.Px[y * w + x] = (int) (a / n) << 24 | (int) (red / n) << 16 | (int) (g / n) << 8 | (int) (b / n);
				}
			return r;
		}

		/// <summary>
		/// The image of w x h under a projective map m (3 x 3, row-major) from this image's
		/// coordinates to the new image's.
		/// </summary>
		public Raster Warp(double[] m, int w, int h)
		{
			double[] inv = Invert3(m);
			Raster r = Like(w, h, new int[w * h]);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					double z = inv[6] * x + inv[7] * y + inv[8];
					r.Px[y * w + x] = Math.Abs(z) < 1e-12 ? White : Sample((inv[0] * x + inv[1] * y + inv[2]) / z, (inv[3] * x + inv[4] * y + inv[5]) / z, true);
				}
			return r;
		}

		public static double[] Invert3(double[] m)
		{
			double a = m[0], b = m[1], c = m[2], d = m[3], e = m[4], f = m[5], g = m[6], h = m[7], i = m[8];
			double det = a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
			if (Math.Abs(det) < 1e-12)
				throw new ArgumentException("The transformation cannot be inverted.");
			return new[] { (e * i - f * h) / det, (c * h - b * i) / det, (b * f - c * e) / det, (f * g - d * i) / det, (a * i - c * g) / det, (c * d - a * f) / det, (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det };
		}

		/// <summary>
		/// The projective map (3 x 3, row-major) that takes the points from to the points to: affine
		/// for three pairs, a full perspective map for four or more (the first four are used).
		/// </summary>
		public static double[] MapOf(PointF[] from, PointF[] to)
		{
			int n = Math.Min(from.Length, to.Length);
			if (n < 3)
				throw new ArgumentException("A transformation needs at least three pairs of points.");
			bool affine = n == 3;
			int unknowns = affine ? 6 : 8;
			var a = new double[unknowns, unknowns + 1];
			for (int k = 0; k < (affine ? 3 : 4); k++)
			{
				double x = from[k].X, y = from[k].Y, u = to[k].X, v = to[k].Y;
				double[] rowU = affine ? new[] { x, y, 1, 0, 0, 0, u } : new[] { x, y, 1, 0, 0, 0, -u * x, -u * y, u };
				double[] rowV = affine ? new[] { 0, 0, 0, x, y, 1, v } : new[] { 0, 0, 0, x, y, 1, -v * x, -v * y, v };
				for (int j = 0; j <= unknowns; j++)
				{
					a[2 * k, j] = rowU[j];
					a[2 * k + 1, j] = rowV[j];
				}
			}
			for (int col = 0; col < unknowns; col++)
			{
				int pivot = Enumerable.Range(col, unknowns - col).OrderByDescending(r => Math.Abs(a[r, col])).First();
				if (Math.Abs(a[pivot, col]) < 1e-12)
					throw new ArgumentException("The points do not define a transformation (three of them lie on a line).");
				for (int j = 0; j <= unknowns; j++)
				{
					double t = a[col, j];
					a[col, j] = a[pivot, j];
					a[pivot, j] = t;
				}
				for (int r = 0; r < unknowns; r++)
					if (r != col)
					{
						double f = a[r, col] / a[col, col];
						for (int j = col; j <= unknowns; j++)
							a[r, j] -= f * a[col, j];
					}
			}
			double[] s = Enumerable.Range(0, unknowns).Select(k => a[k, unknowns] / a[k, k]).ToArray();
			return affine ? new[] { s[0], s[1], s[2], s[3], s[4], s[5], 0, 0, 1 } : new[] { s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], 1 };
		}

		/// <summary>The 8-connected groups of dark pixels inside the area, each as its pixel indices.</summary>
		public List<int[]> Components(Rectangle a)
		{
			bool[] dark = Dark();
			var seen = new bool[Px.Length];
			var result = new List<int[]>();
			var stack = new Stack<int>();
			for (int y = a.Top; y < a.Bottom; y++)
				for (int x = a.Left; x < a.Right; x++)
				{
					int start = y * W + x;
					if (!dark[start] || seen[start])
						continue;
					var pixels = new List<int>();
					seen[start] = true;
					stack.Push(start);
					while (stack.Count > 0)
					{
						int i = stack.Pop(), px = i % W, py = i / W;
						pixels.Add(i);
						for (int dy = -1; dy <= 1; dy++)
							for (int dx = -1; dx <= 1; dx++)
							{
								int nx = px + dx, ny = py + dy, j = ny * W + nx;
								if (nx >= a.Left && nx < a.Right && ny >= a.Top && ny < a.Bottom && dark[j] && !seen[j])
								{
									seen[j] = true;
									stack.Push(j);
								}
							}
					}
					result.Add(pixels.ToArray());
				}
			return result;
		}

		public Rectangle Box(int[] pixels)
		{
			int l = pixels.Min(i => i % W), t = pixels.Min(i => i / W), r = pixels.Max(i => i % W), b = pixels.Max(i => i / W);
			return Rectangle.FromLTRB(l, t, r + 1, b + 1);
		}

		/// <summary>Whitens the dark specks of the area for which erase says so (it gets their box and pixel count).</summary>
		public void Despeckle(Rectangle a, Func<Rectangle, int, bool> erase)
		{
			foreach (int[] c in Components(a))
				if (erase(Box(c), c.Length))
					foreach (int i in c)
						Px[i] = White;
		}

		/// <summary>The square window of the erosion types: 3, 4 or 8 pixels wide.</summary>
		public static int Window(ERO_DIL_TYPE type) => type == ERO_DIL_TYPE.ERO_DIL_8 ? 8 : type == ERO_DIL_TYPE.ERO_DIL_4 ? 4 : 3;

		/// <summary>Black dilation (each channel takes the darkest value of a size x size window) or, when not dilate, black erosion (the lightest).</summary>
		public void Morph(int size, bool dilate)
		{
			int lo = -(size - 1) / 2, hi = size / 2;
			int[] tmp = new int[Px.Length];
			for (int pass = 0; pass < 2; pass++)
			{
				int[] src = pass == 0 ? Px : tmp, dst = pass == 0 ? tmp : Px;
				for (int y = 0; y < H; y++)
					for (int x = 0; x < W; x++)
					{
						int result = 0;
						for (int shift = 0; shift < 32; shift += 8)
						{
							int v = dilate ? 255 : 0;
							for (int k = lo; k <= hi; k++)
							{
								int nx = pass == 0 ? x + k : x, ny = pass == 0 ? y : y + k;
								if (nx >= 0 && ny >= 0 && nx < W && ny < H)
									v = dilate ? Math.Min(v, (src[ny * W + nx] >> shift) & 255) : Math.Max(v, (src[ny * W + nx] >> shift) & 255);
							}
							result |= v << shift;
						}
						dst[y * W + x] = result;
					}
			}
		}

		/// <summary>Dark runs of neighbouring rows (or columns) that overlap: a line when it is thin enough.</summary>
		sealed class Stroke
		{
			public int First, Last, Start, End;
			public readonly List<(int pos, int s, int e)> Runs = new List<(int, int, int)>();
		}

		/// <summary>
		/// Finds the straight horizontal and vertical lines of the area (dark runs at least minLength
		/// long, at most maxWidth thick), whitens them and returns them.
		/// </summary>
		public List<RemovedLine> RemoveLines(Rectangle a)
		{
			bool[] dark = Dark();
			int maxWidth = Math.Max(5, (int) (Dpi / 20));
			var lines = new List<RemovedLine>();
			var erase = new List<int>();
			foreach (bool vertical in new[] { false, true })
			{
				int along = vertical ? a.Height : a.Width, across = vertical ? a.Width : a.Height;
				int minLength = Math.Max(15, (int) Math.Min(Dpi * 0.4, along * 0.5));
				int At(int pos, int k) => vertical ? (a.Top + k) * W + a.Left + pos : (a.Top + pos) * W + a.Left + k;
				var open = new List<Stroke>();
				var done = new List<Stroke>();
				for (int pos = 0; pos <= across; pos++)
				{
					var next = new List<Stroke>();
					for (int k = 0; pos < across && k < along;)
					{
						if (!dark[At(pos, k)])
						{
							k++;
							continue;
						}
						int s = k;
						while (k < along && dark[At(pos, k)])
							k++;
						if (k - s < minLength)
							continue;
						Stroke o = open.FirstOrDefault(x => Math.Min(x.End, k) - Math.Max(x.Start, s) >= Math.Min(x.End - x.Start, k - s) / 2) ?? new Stroke { First = pos, Start = s, End = k };
						open.Remove(o);
						o.Last = pos;
						o.Start = Math.Min(o.Start, s);
						o.End = Math.Max(o.End, k);
						o.Runs.Add((pos, s, k));
						next.Add(o);
					}
					done.AddRange(open);
					open = next;
				}
				foreach (Stroke l in done.Where(l => l.Last - l.First + 1 <= maxWidth))
				{
					int mid = (l.First + l.Last) / 2 + (vertical ? a.Left : a.Top), from = l.Start + (vertical ? a.Top : a.Left), to = l.End - 1 + (vertical ? a.Top : a.Left);
					lines.Add(vertical ? new RemovedLine(mid, from, mid, to, l.Last - l.First + 1, true) : new RemovedLine(from, mid, to, mid, l.Last - l.First + 1, false));
					foreach (var r in l.Runs)
						for (int k = r.s; k < r.e; k++)
							erase.Add(At(r.pos, k));
				}
			}
			foreach (int i in erase)
				Px[i] = White;
			return lines;
		}

		/// <summary>
		/// The rectangular frames drawn on the page: groups of dark pixels at least a quarter inch
		/// wide and high that lie along the four sides of their box, in reading order.
		/// </summary>
		public List<Rectangle> Frames()
		{
			int min = Math.Max(10, (int) (Dpi / 4));
			var frames = new List<Rectangle>();
			foreach (int[] c in Components(Bounds))
			{
				Rectangle b = Box(c);
				if (b.Width < min || b.Height < min)
					continue;
				int band = Math.Max(2, Math.Min(b.Width, b.Height) / 20), inner = 0;
				var top = new bool[b.Width];
				var bottom = new bool[b.Width];
				var left = new bool[b.Height];
				var right = new bool[b.Height];
				foreach (int i in c)
				{
					int x = i % W - b.Left, y = i / W - b.Top;
					bool edge = false;
					if (y < band) edge = top[x] = true;
					if (y >= b.Height - band) edge = bottom[x] = true;
					if (x < band) edge = left[y] = true;
					if (x >= b.Width - band) edge = right[y] = true;
					if (!edge)
						inner++;
				}
				double Covered(bool[] side) => side.Count(s => s) / (double) side.Length;
				if (inner <= c.Length / 10 && new[] { top, bottom, left, right }.All(s => Covered(s) >= 0.8))
					frames.Add(b);
			}
			return Area.Reading(frames, f => f);
		}
	}
}
