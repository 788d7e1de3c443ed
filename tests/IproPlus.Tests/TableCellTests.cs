/*
 * These tests put a table user zone on a loaded page and work on its TableCells. They build and
 * resize grids, merge and split cells, and locate cells from ruled lines drawn on the image. Cell
 * numbers run from 1 to Count, while column and row indexes start at 0. Every helper call creates
 * its own engine, which is handed back so the test can dispose it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class TableCellTests
	{
		static IPRORECT Rect(int left, int top, int right, int bottom) => new IPRORECT { left = left, top = top, right = right, bottom = bottom };

		/// <summary>A page holding the image file, and a table zone on it with the rectangle r.</summary>
		static TableCells ZoneCells(string image, IPRORECT r, out Engine engine)
		{
			// A fresh engine with one document; the page holds a single table zone whose only
			// rectangle is r.
			Document document = TestImage.NewDocument(out engine);
			document.LoadImage(image, -1, -1, out Page page);
			page.GetUserZones(out UserZones zones);
			zones.Add(ZONETYPE.ZONETYPE_Table, -1, out UserZone zone);
			zone.AddRect(ref r);
			// A new table zone starts with one cell, as the first assert checks.
			zone.GetTableCells(out TableCells cells);
			return cells;
		}

		/// <summary>
		/// CELLMAPPING_MAXAVAIL gives the cell's full grid area, and CELLMAPPING_EXACT gives the
		/// bounds of its content, as the located-text asserts show.
		/// </summary>
		static IPRORECT CellRect(TableCells cells, int index, CELLMAPPING mapping)
		{
			cells.GetItem(index, out TableCell cell);
			return cell.Rect(mapping);
		}

		[Fact]
		public void GridIsSizedMergedAndSplitOverTheZone()
		{
			string image = TestImage.Write(Path.Combine(TestImage.Folder(), "page.png"), "GRID");
			TableCells cells = ZoneCells(image, Rect(100, 100, 400, 300), out Engine engine);
			Assert.Equal(1, cells.Count);
			// A 300 by 200 zone in 3 columns and 2 rows gives 6 cells, each 100 wide and 100 high.
			cells.SetGrid(3, 2);
			Assert.Equal(6, cells.Count);
			Assert.Equal(100, cells.GetColumnWidth(2));
			Assert.Equal(100, cells.GetRowHeight(1));

			// The totals stay fixed: the columns become 150 + 50 + 100 = 300 and the rows 140 + 60
			// = 200.
			cells.SetColumnWidth(0, 150);
			cells.SetRowHeight(1, 60);
			Assert.Equal(50, cells.GetColumnWidth(1));
			Assert.Equal(140, cells.GetRowHeight(0));
			// Cell 1 is the top-left cell, spanning 100 to 100+150 = 250 across and 100 to 100+140
			// = 240 down.
			Assert.Equal(Rect(100, 100, 250, 240), CellRect(cells, 1, CELLMAPPING.CELLMAPPING_MAXAVAIL));

			// Merging columns 0 and 1 in row 0 takes 6 cells down to 5. Cell 1 now reaches 300,
			// since 150 + 50 = 200 wide.
			cells.MergeColumns(0, 1, 0);
			Assert.Equal(5, cells.Count);
			Assert.Equal(Rect(100, 100, 300, 240), CellRect(cells, 1, CELLMAPPING.CELLMAPPING_MAXAVAIL));

			// The split is at y = 170 and gives 3 rows and 6 cells. The merged cell 1 keeps its
			// full height, and only the column-2 cell of row 0 is cut into 100–170 and 170–240.
			cells.SplitRow(0, 170, 2);
			Assert.Equal(3, cells.RowCount);
			Assert.Equal(6, cells.Count);
			Assert.Equal(Rect(100, 100, 300, 240), CellRect(cells, 1, CELLMAPPING.CELLMAPPING_MAXAVAIL));
			Assert.Equal(Rect(300, 100, 400, 170), CellRect(cells, 2, CELLMAPPING.CELLMAPPING_MAXAVAIL));
			Assert.Equal(Rect(300, 170, 400, 240), CellRect(cells, 3, CELLMAPPING.CELLMAPPING_MAXAVAIL));
			engine.Dispose();
		}

		[Fact]
		public void LocateCellsFindsTheDrawnGridAndTheCellContent()
		{
			string image = Path.Combine(TestImage.Folder(), "table.png");
			// Three empty lines make a 1200 by 490 white image. The drawn table spans 50–1050 by
			// 50–450, with inner lines at x = 550 and y = 250, and "FOUR" sits in the bottom-right
			// cell.
			using (Bitmap b = TestImage.Draw("", "", ""))
			using (Graphics g = Graphics.FromImage(b))
			using (var pen = new Pen(Color.Black, 3))
			using (var font = new Font("DejaVu Sans", 26, GraphicsUnit.Point))
			{
				g.DrawRectangle(pen, 50, 50, 1000, 400);
				g.DrawLine(pen, 550, 50, 550, 450);
				g.DrawLine(pen, 50, 250, 1050, 250);
				g.DrawString("FOUR", font, Brushes.Black, 600, 300);
				b.Save(image, ImageFormat.Png);
			}
			// The zone encloses the drawn table with a 10-pixel margin on each side.
			TableCells cells = ZoneCells(image, Rect(40, 40, 1060, 460), out Engine engine);
			cells.LocateCells();

			Assert.Equal(2, cells.ColumnCount);
			Assert.Equal(2, cells.RowCount);
			Assert.Equal(4, cells.Count);
			Assert.Equal(CELLBORDERSTYLE.CELLBORDERSTYLE_SOLID, cells.CellBorder);
			IPRORECT first = CellRect(cells, 1, CELLMAPPING.CELLMAPPING_MAXAVAIL);
			// Outer edges follow the zone (40, not the drawn 50). Inner edges land within 2 pixels
			// of the drawn 3-pixel lines.
			Assert.Equal(40, first.left);
			Assert.InRange(first.right, 548, 552);
			Assert.InRange(first.bottom, 248, 252);

			// Cell 4 is the bottom-right cell. The exact mapping gives the bounds of "FOUR" near
			// (600, 300) instead of the cell's grid edges.
			IPRORECT text = CellRect(cells, 4, CELLMAPPING.CELLMAPPING_EXACT);
			Assert.InRange(text.left, 600, 640);
			Assert.InRange(text.top, 300, 340);
			Assert.InRange(text.right, 660, 900);
			Assert.InRange(text.bottom, 320, 400);
			engine.Dispose();
		}

		[Fact]
		public void AutomaticSplitTakesTheDrawnInnerLineOfATableInsideTheZone()
		{
			string image = Path.Combine(TestImage.Folder(), "ruled.png");
			// Five empty lines make the image 1200 by 710, tall enough for a 100–1100 by 100–600
			// table. The table has inner columns at 500 and 800 and an inner row at 350.
			using (Bitmap b = TestImage.Draw("", "", "", "", ""))
			using (Graphics g = Graphics.FromImage(b))
			using (var pen = new Pen(Color.Black, 3))
			{
				g.DrawRectangle(pen, 100, 100, 1000, 500);
				g.DrawLine(pen, 500, 100, 500, 600);
				g.DrawLine(pen, 800, 100, 800, 600);
				g.DrawLine(pen, 100, 350, 1100, 350);
				b.Save(image, ImageFormat.Png);
			}
			TableCells cells = ZoneCells(image, Rect(40, 40, 1160, 660), out Engine engine);
			// Splitting without a position should take the first drawn inner line. Column 0 then
			// runs from the zone edge 40 to 500 (about 460), and row 0 from 40 to 350 (about 310).
			cells.SplitColumn(0);
			cells.SplitRow(0);
			Assert.InRange(cells.GetColumnWidth(0), 458, 462);
			Assert.InRange(cells.GetRowHeight(0), 308, 312);
			engine.Dispose();
		}

		[Fact]
		public void CellIndexOutOfRangeFails()
		{
			string image = TestImage.Write(Path.Combine(TestImage.Folder(), "page.png"), "GRID");
			TableCells cells = ZoneCells(image, Rect(100, 100, 400, 300), out Engine engine);
			// A 2 by 2 grid has cells 1 to 4 and columns and rows 0 to 1. Cell 0, cell 5, column 2
			// and a merge reaching row 2 all fall outside these ranges.
			cells.SetGrid(2, 2);
			Assert.Throws<ArgumentOutOfRangeException>(() => cells.GetItem(0, out TableCell none));
			Assert.Throws<ArgumentOutOfRangeException>(() => cells.GetItem(5, out TableCell none));
			Assert.Throws<ArgumentOutOfRangeException>(() => cells.GetColumnWidth(2));
			Assert.Throws<ArgumentOutOfRangeException>(() => cells.MergeRows(0, 2));
			engine.Dispose();
		}
	}
}
