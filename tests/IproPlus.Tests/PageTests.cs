/*
 * Tests a document's page list on three loaded pages, identified by the unique IDs read right
 * after loading. It covers moves, removals, undo and redo, and selection queries. It also covers
 * copying and moving selected pages to another document, and setting the active page by index or
 * by ID.
 */
using System;
using System.IO;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class PageTests
	{
		/// <summary>
		/// Creates a document with pages one, two and three, and returns their list plus the IDs in
		/// page order.
		/// </summary>
		static Pages ThreePages(out Document document, out Engine engine, out int[] ids)
		{
			document = TestImage.NewDocument(out engine);
			TestImage.LoadPages(document, "one", "two", "three");
			document.GetPages(out Pages pages);
			ids = pages.UniqueIDs(0, 0);
			return pages;
		}

		[Fact]
		public void PagesAreMovedRemovedAndRestoredByUndo()
		{
			Pages pages = ThreePages(out Document document, out Engine engine, out int[] ids);
			Assert.Equal(3, ids.Distinct().Count());

			// Trace with IDs a, b, c: MoveAt(0, 2) gives b, c, a; removing index 1 gives b, a;
			// each Undo steps back one operation, and Redo reapplies the move.
			pages.MoveAt(0, 2);
			Assert.Equal(new[] { ids[1], ids[2], ids[0] }, pages.UniqueIDs(0, 0));
			pages.Remove(1);
			Assert.Equal(new[] { ids[1], ids[0] }, pages.UniqueIDs(0, 0));

			pages.Undo();
			Assert.Equal(new[] { ids[1], ids[2], ids[0] }, pages.UniqueIDs(0, 0));
			pages.Undo();
			Assert.Equal(ids, pages.UniqueIDs(0, 0));
			Assert.True(pages.CanRedo);
			pages.Redo();
			Assert.Equal(new[] { ids[1], ids[2], ids[0] }, pages.UniqueIDs(0, 0));
			Assert.Throws<ArgumentOutOfRangeException>(() => pages.GetItem(3, out Page none));
			pages.GetItem(0, out Page second);
			pages.GetItem(2, out Page first);
			// Pages are now b, c, a; moving page a to the place of page b restores a, b, c.
			pages.MoveAt(first, second);
			Assert.Equal(ids, pages.UniqueIDs(0, 0));
			engine.Dispose();
		}

		[Fact]
		public void SelectedPagesAreCountedAndCopiedToAnotherDocument()
		{
			Pages pages = ThreePages(out Document document, out Engine engine, out int[] ids);
			pages.GetItem(0, out Page first);
			pages.GetItem(2, out Page last);
			first.Selected = true;
			last.Selected = true;

			// With SELECTED as both arguments, the first and last pages match. UniqueIDs with 0
			// and SELECTED returns only the unselected middle page.
			Assert.Equal(2, pages.CountByState(PAGESTATE.PAGESTATE_SELECTED, PAGESTATE.PAGESTATE_SELECTED));
			Assert.Equal(new[] { 0, 2 }, pages.Indices(PAGESTATE.PAGESTATE_SELECTED, PAGESTATE.PAGESTATE_SELECTED));
			Assert.Equal(new[] { ids[1] }, pages.UniqueIDs(0, PAGESTATE.PAGESTATE_SELECTED));

			engine.GetDocuments(out Documents documents);
			documents.Add(out Document other);
			// Copies get new IDs, and the source keeps all three pages.
			pages.CopySelectedPages(other);
			other.GetPages(out Pages copies);
			Assert.Equal(2, copies.Count);
			Assert.Empty(copies.UniqueIDs(0, 0).Intersect(ids));
			Assert.Equal(3, pages.Count);

			// Moving inserts at index 0 of the other document, ahead of the two copies. Undo on
			// the source list then takes the moved pages back.
			pages.MoveSelectedPages(other, 0);
			Assert.Equal(4, copies.Count);
			Assert.Equal(new[] { ids[1] }, pages.UniqueIDs(0, 0));
			Assert.Equal(new[] { ids[0], ids[2] }, copies.UniqueIDs(0, 0).Take(2));
			pages.Undo();
			Assert.Equal(ids, pages.UniqueIDs(0, 0));
			Assert.Equal(2, copies.Count);
			engine.Dispose();
		}

		[Fact]
		public void ActivePageFollowsIndexAndUniqueID()
		{
			Pages pages = ThreePages(out Document document, out Engine engine, out int[] ids);
			pages.ActivePageIndex = 1;
			Assert.Equal(ids[1], pages.ActivePageID);
			pages.ActivePageID = ids[2];
			Assert.Equal(2, pages.ActivePageIndex);
			document.GetActivePage(out Page active);
			Assert.True(active.Active);
			Assert.Equal(ids[2], active.UniqueID);
			// An index past the three pages is refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => pages.ActivePageIndex = 5);
			engine.Dispose();
		}
	}
}
