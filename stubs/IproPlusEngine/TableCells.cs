// The engine's stand-in: the table grid of a zone and its cells.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A cell: the columns (axis 0) and rows (axis 1) of the grid that it covers.
	/// </summary>
	public class TableCell : ITableCell
	{
		readonly TableCells table;
		public readonly int[] start, span;

		public TableCell(TableCells table, int column, int row, int columns, int rows, ZONETYPE type)
		{
			this.table = table;
			start = new[] { column, row };
			span = new[] { columns, rows };
			Type = type;
		}

		public IEngine Engine => table.Engine;
		public IDocument Document => table.Document;
		public ZONETYPE Type { get; set; }
		public int End(int axis) => start[axis] + span[axis];
		public Rectangle Grid => table.CellRect(this);

		/// <summary>
		/// The box of the ink in the cell, leaving out ruling lines; with inside, the cell within its
		/// ruling lines instead. Empty when the cell is blank.
		/// </summary>
		public Rectangle Content(bool inside)
		{
			Rectangle grid = Grid;
			var ink = new Ink(table.zone.page.current, grid);
			Rectangle box = ink.Box(grid, true);
			return box.Width == 0 || !inside ? box : ink.Inner(grid);
		}

		/// <summary>CELLMAPPING_MAXAVAIL: the cell's rectangle in the grid; CELLMAPPING_EXACT: the box of its content.</summary>
		public IPRORECT Rect(CELLMAPPING Mapping)
		{
			switch (Mapping)
			{
				case CELLMAPPING.CELLMAPPING_MAXAVAIL:
					return Area.Ipro(Grid);
				case CELLMAPPING.CELLMAPPING_EXACT:
					return Area.Ipro(Content(false));
				default:
					throw new ArgumentOutOfRangeException("Mapping", Mapping, "Unknown cell mapping.");
			}
		}
	}

	/// <summary>
	/// A grid over the zone's bounding box: column and row lines (zero-based columns and rows) and
	/// the cells, one-based, row by row. A zone starts with one cell.
	/// </summary>
	public class TableCells : ItemList<ITableCell>, ITableCells
	{
		public readonly ZoneShape zone;
		readonly List<int>[] lines = { new List<int>(), new List<int>() };

		public TableCells(ZoneShape zone) : base(1)
		{
			this.zone = zone;
			SetGrid(1, 1);
		}

		public IEngine Engine => zone.page.engine;
		public IDocument Document => zone.page.document;
		public CELLBORDERSTYLE TableBorder { get; set; }
		public CELLBORDERSTYLE CellBorder { get; set; }
		public int ColumnCount => lines[0].Count - 1;
		public int RowCount => lines[1].Count - 1;
		public IEnumerable<TableCell> Cells => items.Cast<TableCell>();

		public Rectangle CellRect(TableCell c) =>
			Rectangle.FromLTRB(lines[0][c.start[0]], lines[1][c.start[1]], lines[0][c.End(0)], lines[1][c.End(1)]);

		static List<int> Even(int from, int to, int n) => Enumerable.Range(0, n + 1).Select(i => from + (int) ((long) (to - from) * i / n)).ToList();

		void FullGrid()
		{
			items.Clear();
			for (int r = 0; r < RowCount; r++)
				for (int c = 0; c < ColumnCount; c++)
					items.Add(new TableCell(this, c, r, 1, 1, ZONETYPE.ZONETYPE_Undefined));
		}

		void Sort()
		{
			var sorted = Cells.OrderBy(c => c.start[1]).ThenBy(c => c.start[0]).ToList();
			items.Clear();
			items.AddRange(sorted);
		}

		public void SetGrid(int Columns, int Rows)
		{
			if (Columns < 1 || Rows < 1)
				throw new ArgumentOutOfRangeException(Columns < 1 ? "Columns" : "Rows", "A grid has at least one column and one row.");
			Rectangle b = zone.Bounds;
			lines[0] = Even(b.Left, b.Right, Columns);
			lines[1] = Even(b.Top, b.Bottom, Rows);
			FullGrid();
		}

		/// <summary>Moves the grid with its zone, from the zone's old bounding box to its new one.</summary>
		public void Fit(Rectangle old)
		{
			Rectangle b = zone.Bounds;
			if (old.Width <= 0 || old.Height <= 0)
			{
				lines[0] = Even(b.Left, b.Right, ColumnCount);
				lines[1] = Even(b.Top, b.Bottom, RowCount);
				return;
			}
			lines[0] = lines[0].Select(x => b.Left + (int) Math.Round((x - old.Left) * (double) b.Width / old.Width)).ToList();
			lines[1] = lines[1].Select(y => b.Top + (int) Math.Round((y - old.Top) * (double) b.Height / old.Height)).ToList();
		}

		void Check(int axis, int index, string name)
		{
			int n = lines[axis].Count - 1;
			if (index < 0 || index >= n)
				throw new ArgumentOutOfRangeException(name, index, "The grid has " + n + (axis == 0 ? " columns" : " rows") + ", counted from zero.");
		}

		int Size(int axis, int index, string name)
		{
			Check(axis, index, name);
			return lines[axis][index + 1] - lines[axis][index];
		}

		/// <summary>Gives a column or row a size; the next one (the previous one for the last) takes up the difference.</summary>
		void SetSize(int axis, int index, int size, string name)
		{
			int old = Size(axis, index, name), n = lines[axis].Count - 1;
			List<int> l = lines[axis];
			bool ok = size >= 1 && (n > 1 || size == old);
			if (ok && n > 1 && index < n - 1)
				ok = l[index] + size < l[index + 2];
			else if (ok && n > 1)
				ok = l[index + 1] - size > l[index - 1];
			if (!ok)
				throw new ArgumentOutOfRangeException("Width", size, "The size does not fit in the zone beside its neighbour.");
			if (n == 1)
				return;
			if (index < n - 1)
				l[index + 1] = l[index] + size;
			else
				l[index] = l[index + 1] - size;
		}

		public int GetColumnWidth(int Column) => Size(0, Column, "Column");
		public int GetRowHeight(int Row) => Size(1, Row, "Row");
		public void SetColumnWidth(int Column, int Width) => SetSize(0, Column, Width, "Column");
		public void SetRowHeight(int Row, int Height) => SetSize(1, Row, Height, "Row");

		/// <summary>Joins the cells from Start to End along the axis, in one row (column) of the other axis or, when -1, in each.</summary>
		void Merge(int axis, int from, int to, int other, string otherName)
		{
			Check(axis, from, "Start");
			Check(axis, to, "End");
			int o = 1 - axis;
			if (other != -1)
				Check(o, other, otherName);
			foreach (int k in other == -1 ? Enumerable.Range(0, lines[o].Count - 1) : new[] { other })
			{
				int[] lo = new int[2], hi = new int[2];
				lo[axis] = Math.Min(from, to);
				hi[axis] = Math.Max(from, to) + 1;
				lo[o] = k;
				hi[o] = k + 1;
				List<TableCell> found;
				while (true)
				{
					found = Cells.Where(c => c.start[0] < hi[0] && c.End(0) > lo[0] && c.start[1] < hi[1] && c.End(1) > lo[1]).ToList();
					int[] l2 = { found.Min(c => c.start[0]), found.Min(c => c.start[1]) }, h2 = { found.Max(c => c.End(0)), found.Max(c => c.End(1)) };
					if (l2.SequenceEqual(lo) && h2.SequenceEqual(hi))
						break;
					lo = l2;
					hi = h2;
				}
				if (found.Count < 2)
					continue;
				foreach (TableCell c in found)
					items.Remove(c);
				items.Add(new TableCell(this, lo[0], lo[1], hi[0] - lo[0], hi[1] - lo[1], found[0].Type));
			}
			Sort();
		}

		public void MergeColumns(int Start, int End, int Row) => Merge(0, Start, End, Row, "Row");
		public void MergeRows(int Start, int End, int Column) => Merge(1, Start, End, Column, "Column");

		/// <summary>
		/// Splits a column (row) in two at Position, a page coordinate inside it; a negative Position
		/// takes a line drawn inside its content, else its widest blank gap, else its middle. The cells in the
		/// row (column) Other are split, or all when -1; the others grow over both halves.
		/// </summary>
		void Split(int axis, int index, int position, int other, string name, string otherName)
		{
			Check(axis, index, name);
			int o = 1 - axis;
			if (other != -1)
				Check(o, other, otherName);
			List<int> l = lines[axis];
			if (position < 0)
			{
				Rectangle strip = axis == 0 ? Rectangle.FromLTRB(l[index], lines[1][0], l[index + 1], lines[1].Last()) : Rectangle.FromLTRB(lines[0][0], l[index], lines[0].Last(), l[index + 1]);
				var ink = new Ink(zone.page.current, strip);
				Rectangle content = ink.Box(strip);
				position = DrawnLines(ink, content, axis, false).Concat(GapLines(ink, content, axis, 1)).Where(p => p > l[index] && p < l[index + 1])
					.DefaultIfEmpty((l[index] + l[index + 1]) / 2).First();
			}
			if (position <= l[index] || position >= l[index + 1])
				throw new ArgumentOutOfRangeException("Position", position, "The position is not inside the " + (axis == 0 ? "column." : "row."));
			l.Insert(index + 1, position);
			foreach (TableCell c in Cells.ToList())
			{
				if (c.End(axis) <= index)
					continue;
				if (c.start[axis] > index)
					c.start[axis]++;
				else if (other == -1 || c.start[o] <= other && other < c.End(o))
				{
					var right = new TableCell(this, 0, 0, 1, 1, c.Type);
					right.start[axis] = index + 1;
					right.span[axis] = c.End(axis) - index;
					right.start[o] = c.start[o];
					right.span[o] = c.span[o];
					c.span[axis] = index + 1 - c.start[axis];
					items.Add(right);
				}
				else
					c.span[axis]++;
			}
			Sort();
		}

		public void SplitColumn(int Column, int Position, int Row) => Split(0, Column, Position, Row, "Column", "Row");
		public void SplitRow(int Row, int Position, int Column) => Split(1, Row, Position, Column, "Row", "Column");

		/// <summary>
		/// Positions of lines drawn across the area (ink over at least four fifths of it), one per
		/// line at its middle; only those inside when interior.
		/// </summary>
		public static List<int> DrawnLines(Ink ink, Rectangle area, int axis, bool edges)
		{
			int[] counts = ink.Profile(area, axis);
			int across = axis == 0 ? area.Height : area.Width, from = axis == 0 ? area.Left : area.Top, margin = 3;
			var found = new List<int>();
			for (int p = 0; p < counts.Length; p++)
			{
				if (counts[p] * 5 < across * 4)
					continue;
				int q = p;
				while (q + 1 < counts.Length && counts[q + 1] * 5 >= across * 4)
					q++;
				bool atEdge = p < margin || q >= counts.Length - margin;
				if (atEdge == edges)
					found.Add(from + (p + q + 1) / 2);
				p = q;
			}
			return found;
		}

		/// <summary>Middles of the blank gaps (at least minGap wide) that have ink on both sides, widest first.</summary>
		public static List<int> GapLines(Ink ink, Rectangle area, int axis, int minGap)
		{
			int[] counts = ink.Profile(area, axis);
			int from = axis == 0 ? area.Left : area.Top;
			var gaps = new List<(int middle, int width)>();
			int first = Array.FindIndex(counts, c => c > 0), last = Array.FindLastIndex(counts, c => c > 0);
			for (int p = first + 1; first >= 0 && p < last; p++)
			{
				if (counts[p] > 0)
					continue;
				int q = p;
				while (counts[q + 1] == 0)
					q++;
				if (q - p + 1 >= minGap)
					gaps.Add((from + (p + q + 1) / 2, q - p + 1));
				p = q;
			}
			return gaps.OrderByDescending(g => g.width).Select(g => g.middle).ToList();
		}

		/// <summary>
		/// Builds the grid from the zone's image: the lines drawn inside its content, else (per axis) its blank
		/// gaps, columns only at gaps wider than a word space. Borders are solid where lines are drawn.
		/// </summary>
		public void LocateCells()
		{
			Rectangle b = zone.Bounds;
			var ink = new Ink(zone.page.current, b);
			Rectangle content = ink.Box(b);
			bool drawn = false, outer = false;
			for (int axis = 0; axis < 2; axis++)
			{
				List<int> inner = DrawnLines(ink, content, axis, false);
				drawn |= inner.Count > 0;
				outer |= DrawnLines(ink, content, axis, true).Count > 0;
				if (inner.Count == 0)
					inner = GapLines(ink, content, axis, axis == 0 ? Ink.Gap(zone.page.current) : 1);
				lines[axis] = new[] { axis == 0 ? b.Left : b.Top, axis == 0 ? b.Right : b.Bottom }.Concat(inner).Distinct().OrderBy(v => v).ToList();
			}
			FullGrid();
			TableBorder = outer ? CELLBORDERSTYLE.CELLBORDERSTYLE_SOLID : CELLBORDERSTYLE.CELLBORDERSTYLE_NONE;
			CellBorder = drawn ? CELLBORDERSTYLE.CELLBORDERSTYLE_SOLID : CELLBORDERSTYLE.CELLBORDERSTYLE_NONE;
		}

		public TableCells CopyFor(ZoneShape z)
		{
			var t = new TableCells(z) { TableBorder = TableBorder, CellBorder = CellBorder };
			t.lines[0] = lines[0].ToList();
			t.lines[1] = lines[1].ToList();
			t.items.Clear();
			t.items.AddRange(Cells.Select(c => new TableCell(t, c.start[0], c.start[1], c.span[0], c.span[1], c.Type)));
			return t;
		}

		public XElement ToXml() => new XElement("Grid", new XAttribute("tableBorder", (int) TableBorder), new XAttribute("cellBorder", (int) CellBorder),
			new XAttribute("columns", string.Join(" ", lines[0])), new XAttribute("rows", string.Join(" ", lines[1])),
			Cells.Select(c => new XElement("Cell", new XAttribute("cell", string.Join(" ", c.start[0], c.start[1], c.span[0], c.span[1])), new XAttribute("type", (int) c.Type))));

		public static TableCells FromXml(ZoneShape z, XElement e, double scale)
		{
			var t = new TableCells(z) { TableBorder = (CELLBORDERSTYLE) (int) e.Attribute("tableBorder"), CellBorder = (CELLBORDERSTYLE) (int) e.Attribute("cellBorder") };
			List<int> Lines(string name) => ((string) e.Attribute(name)).Split(' ').Select(v => (int) Math.Round(int.Parse(v, CultureInfo.InvariantCulture) * scale)).ToList();
			t.lines[0] = Lines("columns");
			t.lines[1] = Lines("rows");
			t.items.Clear();
			foreach (XElement c in e.Elements("Cell"))
			{
				int[] v = ((string) c.Attribute("cell")).Split(' ').Select(int.Parse).ToArray();
				t.items.Add(new TableCell(t, v[0], v[1], v[2], v[3], (ZONETYPE) (int) c.Attribute("type")));
			}
			return t;
		}
	}
}
