// The engine's stand-in: zone geometry (areas made of rectangles, their outlines) and the ink of page images.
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
	/// An area of the page as a list of disjoint rectangles, in a canonical form: horizontal bands
	/// from top to bottom, runs from left to right, equal runs of adjacent bands joined.
	/// </summary>
	public static class Area
	{
		public static Rectangle Rect(IPRORECT r) => Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);
		public static IPRORECT Ipro(Rectangle r) => new IPRORECT { left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom };

		public static Rectangle Bounds(IEnumerable<Rectangle> rects) =>
			rects.Where(r => r.Width > 0 && r.Height > 0).Aggregate(Rectangle.Empty, (a, r) => a.IsEmpty ? r : Rectangle.Union(a, r));

		/// <summary>The grid of distinct edges of the rectangles and the cells of it inside the area.</summary>
		static bool[,] Grid(List<Rectangle> plus, List<Rectangle> minus, out int[] xs, out int[] ys)
		{
			var all = plus.Concat(minus).Where(r => r.Width > 0 && r.Height > 0).ToList();
			xs = all.SelectMany(r => new[] { r.Left, r.Right }).Distinct().OrderBy(v => v).ToArray();
			ys = all.SelectMany(r => new[] { r.Top, r.Bottom }).Distinct().OrderBy(v => v).ToArray();
			var inside = new bool[Math.Max(0, xs.Length - 1), Math.Max(0, ys.Length - 1)];
			for (int i = 0; i < xs.Length - 1; i++)
				for (int j = 0; j < ys.Length - 1; j++)
				{
					var cell = Rectangle.FromLTRB(xs[i], ys[j], xs[i + 1], ys[j + 1]);
					inside[i, j] = plus.Any(r => r.Contains(cell)) && !minus.Any(r => r.Contains(cell));
				}
			return inside;
		}

		/// <summary>The area covered by plus and not by minus, in canonical form.</summary>
		public static List<Rectangle> Combine(IEnumerable<Rectangle> plus, IEnumerable<Rectangle> minus)
		{
			bool[,] inside = Grid(plus.ToList(), minus.ToList(), out int[] xs, out int[] ys);
			var done = new List<Rectangle>();
			var open = new List<Rectangle>();
			for (int j = 0; j < ys.Length - 1; j++)
			{
				var band = new List<Rectangle>();
				for (int i = 0; i < xs.Length - 1; i++)
				{
					if (!inside[i, j])
						continue;
					int k = i;
					while (k + 1 < xs.Length - 1 && inside[k + 1, j])
						k++;
					Rectangle above = open.FirstOrDefault(r => r.Left == xs[i] && r.Right == xs[k + 1]);
					if (!above.IsEmpty)
						open.Remove(above);
					band.Add(above.IsEmpty ? Rectangle.FromLTRB(xs[i], ys[j], xs[k + 1], ys[j + 1]) : Rectangle.FromLTRB(above.Left, above.Top, above.Right, ys[j + 1]));
					i = k;
				}
				done.AddRange(open);
				open = band;
			}
			done.AddRange(open);
			return done.OrderBy(r => r.Top).ThenBy(r => r.Left).ToList();
		}

		/// <summary>
		/// The corners of the area's outline: each boundary loop in turn (outer boundaries
		/// clockwise on the page, holes the other way), starting at its top left corner.
		/// </summary>
		public static List<Point> Outline(List<Rectangle> rects)
		{
			bool[,] inside = Grid(rects, new List<Rectangle>(), out int[] xs, out int[] ys);
			int w = xs.Length - 1, h = ys.Length - 1;
			bool In(int i, int j) => i >= 0 && j >= 0 && i < w && j < h && inside[i, j];
			var edges = new List<(Point from, Point to)>();
			for (int i = 0; i < w; i++)
				for (int j = 0; j < h; j++)
				{
					if (!inside[i, j])
						continue;
					Point a = new Point(xs[i], ys[j]), b = new Point(xs[i + 1], ys[j]), c = new Point(xs[i + 1], ys[j + 1]), d = new Point(xs[i], ys[j + 1]);
					if (!In(i, j - 1)) edges.Add((a, b));
					if (!In(i + 1, j)) edges.Add((b, c));
					if (!In(i, j + 1)) edges.Add((c, d));
					if (!In(i - 1, j)) edges.Add((d, a));
				}
			var points = new List<Point>();
			while (edges.Count > 0)
			{
				var edge = edges.OrderBy(e => e.from.Y).ThenBy(e => e.from.X).First();
				var loop = new List<Point>();
				Point start = edge.from;
				while (true)
				{
					edges.Remove(edge);
					loop.Add(edge.from);
					if (edge.to == start)
						break;
					Point at = edge.to;
					edge = edges.First(e => e.from == at);
				}
				for (int k = 0; k < loop.Count; k++)
				{
					Point p = loop[(k + loop.Count - 1) % loop.Count], q = loop[k], r = loop[(k + 1) % loop.Count];
					if (Math.Sign(q.X - p.X) != Math.Sign(r.X - q.X) || Math.Sign(q.Y - p.Y) != Math.Sign(r.Y - q.Y))
						points.Add(q);
				}
			}
			return points;
		}

		/// <summary>The rectangles moved linearly from the box "from" into the box "to".</summary>
		public static List<Rectangle> Map(List<Rectangle> rects, Rectangle from, Rectangle to)
		{
			if (from.Width <= 0 || from.Height <= 0)
				return new List<Rectangle> { to };
			int X(int x) => to.Left + (int) Math.Round((x - from.Left) * (double) to.Width / from.Width);
			int Y(int y) => to.Top + (int) Math.Round((y - from.Top) * (double) to.Height / from.Height);
			return Combine(rects.Select(r => Rectangle.FromLTRB(X(r.Left), Y(r.Top), X(r.Right), Y(r.Bottom))), new Rectangle[0]);
		}

		public static List<Rectangle> Scale(List<Rectangle> rects, double factor)
		{
			int S(int v) => (int) Math.Round(v * factor);
			return Combine(rects.Select(r => Rectangle.FromLTRB(S(r.Left), S(r.Top), S(r.Right), S(r.Bottom))), new Rectangle[0]);
		}

		/// <summary>The areas of the list that touch each other along an edge, each as one list.</summary>
		public static List<List<Rectangle>> Connected(List<Rectangle> rects)
		{
			bool Touch(Rectangle a, Rectangle b) =>
				(a.Right == b.Left || b.Right == a.Left) && Math.Min(a.Bottom, b.Bottom) > Math.Max(a.Top, b.Top) ||
				(a.Bottom == b.Top || b.Bottom == a.Top) && Math.Min(a.Right, b.Right) > Math.Max(a.Left, b.Left);
			var left = rects.ToList();
			var groups = new List<List<Rectangle>>();
			while (left.Count > 0)
			{
				var group = new List<Rectangle> { left[0] };
				left.RemoveAt(0);
				for (int k = 0; k < group.Count; k++)
				{
					var near = left.Where(r => Touch(group[k], r)).ToList();
					group.AddRange(near);
					left.RemoveAll(near.Contains);
				}
				groups.Add(group.OrderBy(r => r.Top).ThenBy(r => r.Left).ToList());
			}
			return groups;
		}

		/// <summary>True when the point lies in one of the rectangles.</summary>
		public static bool Holds(IEnumerable<Rectangle> rects, Point p) => rects.Any(r => r.Contains(p));

		/// <summary>The items in reading order: by text line (those whose heights overlap share the line of the highest of them), then left to right.</summary>
		public static List<T> Reading<T>(List<T> items, Func<T, Rectangle> box) =>
			items.OrderBy(i => items.Select(box).Where(o => o.Top < box(i).Bottom && o.Bottom > box(i).Top).Min(o => o.Top)).ThenBy(i => box(i).Left).ThenBy(i => box(i).Top).ToList();

		public static Point Center(Rectangle r) => new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
	}

	/// <summary>
	/// The pixels of an area of a page image: dark pixels (luminance below half) are ink.
	/// </summary>
	public sealed class Ink
	{
		public readonly Rectangle Bounds;
		readonly byte[] bgr;
		readonly int stride;

		public Ink(Bitmap image, Rectangle area)
		{
			area.Intersect(new Rectangle(0, 0, image.Width, image.Height));
			Bounds = area.Width > 0 && area.Height > 0 ? area : new Rectangle(area.Location, Size.Empty);
			if (Bounds.IsEmpty)
			{
				bgr = new byte[0];
				return;
			}
			using (Bitmap part = image.Clone(Bounds, PixelFormat.Format24bppRgb))
			{
				BitmapData data = part.LockBits(new Rectangle(Point.Empty, part.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				stride = Math.Abs(data.Stride);
				bgr = new byte[stride * part.Height];
				Marshal.Copy(data.Scan0, bgr, 0, bgr.Length);
				part.UnlockBits(data);
			}
		}

		int Offset(int x, int y) => (y - Bounds.Top) * stride + (x - Bounds.Left) * 3;

		public bool Dark(int x, int y)
		{
			int o = Offset(x, y);
			return bgr[o + 2] * 299 + bgr[o + 1] * 587 + bgr[o] * 114 < 128000;
		}

		/// <summary>The number of ink pixels in each column (axis 0) or row (axis 1) of the area r.</summary>
		public int[] Profile(Rectangle r, int axis)
		{
			r.Intersect(Bounds);
			var counts = new int[Math.Max(0, axis == 0 ? r.Width : r.Height)];
			for (int y = r.Top; y < r.Bottom; y++)
				for (int x = r.Left; x < r.Right; x++)
					if (Dark(x, y))
						counts[axis == 0 ? x - r.Left : y - r.Top]++;
			return counts;
		}

		/// <summary>
		/// The box of the ink inside r, leaving out the rows and columns drawn across it (ink over
		/// four fifths of it) when skipLines; an empty rectangle at r's corner when there is none.
		/// </summary>
		public Rectangle Box(Rectangle r, bool skipLines = false)
		{
			r.Intersect(Bounds);
			int[] cols = Profile(r, 0), rows = Profile(r, 1);
			bool[] lineCol = cols.Select(c => skipLines && c * 5 >= r.Height * 4).ToArray(), lineRow = rows.Select(c => skipLines && c * 5 >= r.Width * 4).ToArray();
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
			for (int y = r.Top; y < r.Bottom; y++)
				for (int x = r.Left; x < r.Right; x++)
					if (!lineRow[y - r.Top] && !lineCol[x - r.Left] && Dark(x, y))
					{
						x0 = Math.Min(x0, x);
						y0 = Math.Min(y0, y);
						x1 = Math.Max(x1, x + 1);
						y1 = Math.Max(y1, y + 1);
					}
			return x0 > x1 ? new Rectangle(r.Location, Size.Empty) : Rectangle.FromLTRB(x0, y0, x1, y1);
		}

		/// <summary>The area r less the lines drawn along its edges, the blank before them and two pixels of their fringe.</summary>
		public Rectangle Inner(Rectangle r)
		{
			r.Intersect(Bounds);
			int[] cols = Profile(r, 0), rows = Profile(r, 1);
			int Skip(int[] counts, int across, bool back)
			{
				int cut = 0;
				for (int n = 0; n < counts.Length; n++)
				{
					int c = counts[back ? counts.Length - 1 - n : n];
					if (c * 5 >= across * 4)
						cut = n + 3;
					else if (c > 0)
						break;
				}
				return cut;
			}
			Rectangle inner = Rectangle.FromLTRB(r.Left + Skip(cols, r.Height, false), r.Top + Skip(rows, r.Width, false), r.Right - Skip(cols, r.Height, true), r.Bottom - Skip(rows, r.Width, true));
			return inner.Width > 0 && inner.Height > 0 ? inner : r;
		}

		public int Count(Rectangle r) => Profile(r, 0).Sum();

		/// <summary>The average colour (COLORREF, 0x00BBGGRR) of the ink or of the paper in r; white or black when there is none.</summary>
		public uint Color(Rectangle r, bool ink)
		{
			r.Intersect(Bounds);
			long b = 0, g = 0, red = 0, n = 0;
			for (int y = r.Top; y < r.Bottom; y++)
				for (int x = r.Left; x < r.Right; x++)
					if (Dark(x, y) == ink)
					{
						int o = Offset(x, y);
						b += bgr[o];
						g += bgr[o + 1];
						red += bgr[o + 2];
						n++;
					}
			if (n == 0)
				return ink ? 0u : 0xFFFFFFu;
			return (uint) (red / n | g / n << 8 | b / n << 16);
		}

		/// <summary>
		/// The blocks of ink: boxes of dark pixels, joined while they are less than gap apart or side by side
		/// on one text line (no blank row across both) less than the line's height apart, in reading order
		/// (see Area.Reading), each with its number of ink pixels.
		/// </summary>
		public List<(Rectangle box, int ink)> Blocks(int gap)
		{
			int g = Math.Max(1, gap / 2);
			int cw = (Bounds.Width + g - 1) / g, ch = (Bounds.Height + g - 1) / g;
			var boxes = new Rectangle[cw, ch];
			var counts = new int[cw, ch];
			for (int y = Bounds.Top; y < Bounds.Bottom; y++)
				for (int x = Bounds.Left; x < Bounds.Right; x++)
					if (Dark(x, y))
					{
						int i = (x - Bounds.Left) / g, j = (y - Bounds.Top) / g;
						var px = new Rectangle(x, y, 1, 1);
						boxes[i, j] = counts[i, j]++ == 0 ? px : Rectangle.Union(boxes[i, j], px);
					}
			var blocks = new List<(Rectangle box, int ink)>();
			var seen = new bool[cw, ch];
			for (int i = 0; i < cw; i++)
				for (int j = 0; j < ch; j++)
				{
					if (counts[i, j] == 0 || seen[i, j])
						continue;
					Rectangle box = boxes[i, j];
					int n = 0;
					var todo = new Stack<Point>();
					todo.Push(new Point(i, j));
					seen[i, j] = true;
					while (todo.Count > 0)
					{
						Point c = todo.Pop();
						box = Rectangle.Union(box, boxes[c.X, c.Y]);
						n += counts[c.X, c.Y];
						for (int a = Math.Max(0, c.X - 1); a <= Math.Min(cw - 1, c.X + 1); a++)
							for (int b = Math.Max(0, c.Y - 1); b <= Math.Min(ch - 1, c.Y + 1); b++)
								if (counts[a, b] > 0 && !seen[a, b])
								{
									seen[a, b] = true;
									todo.Push(new Point(a, b));
								}
					}
					blocks.Add((box, n));
				}
			var lines = new Dictionary<Rectangle, bool>();
			bool Line(Rectangle r) => lines.TryGetValue(r, out bool one) ? one : lines[r] = Profile(r, 1).All(c => c > 0);
			bool Near(Rectangle a, Rectangle b) =>
				Math.Max(a.Left - b.Right, b.Left - a.Right) < gap && Math.Max(a.Top - b.Bottom, b.Top - a.Bottom) < gap ||
				Math.Max(a.Top - b.Bottom, b.Top - a.Bottom) < 0 && Math.Max(a.Left - b.Right, b.Left - a.Right) < Rectangle.Union(a, b).Height && Line(Rectangle.Union(a, b));
			for (bool joined = true; joined;)
			{
				joined = false;
				for (int a = 0; a < blocks.Count && !joined; a++)
					for (int b = a + 1; b < blocks.Count && !joined; b++)
						if (Near(blocks[a].box, blocks[b].box))
						{
							blocks[a] = (Rectangle.Union(blocks[a].box, blocks[b].box), blocks[a].ink + blocks[b].ink);
							blocks.RemoveAt(b);
							joined = true;
						}
			}
			return Area.Reading(blocks, k => k.box);
		}

		/// <summary>The distance under which ink belongs to one block: a fifth of an inch.</summary>
		public static int Gap(Bitmap image) => Math.Max(8, (int) (Math.Max(72f, image.HorizontalResolution) * 0.2f));
	}
}
