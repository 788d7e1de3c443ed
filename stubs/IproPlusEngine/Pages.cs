// The engine's stand-in: a document's pages, with page states, selection, copy and move between
// documents, and an undo history of the page order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class Pages : EventSource, IPages
	{
		readonly Document document;
		readonly Stack<List<Page>> undo = new Stack<List<Page>>(), redo = new Stack<List<Page>>();
		int activeIndex = -1;

		public Pages(Document document)
		{
			this.document = document;
		}

		List<Page> list => document.pageList;

		public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();
		public int Count => list.Count;
		public IEngine Engine => document.engine;
		public IDocument Document => document;

		public IPage this[int Index] => list[Position(Index)];

		int Position(object Index)
		{
			int i = Index is IPage ? list.IndexOf((Page) Index) : Convert.ToInt32(Index);
			if (i < 0 || i >= list.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "No page at this index; the document has " + list.Count + ".");
			return i;
		}

		/// <summary>
		/// Where a page list is inserted: at PageIndex, or at the end when it is not given or -1.
		/// </summary>
		public int InsertPosition(object PageIndex)
		{
			int i = Arg.Given(PageIndex) ? Convert.ToInt32(PageIndex) : -1;
			return i < 0 || i > list.Count ? list.Count : i;
		}

		public int ActivePageIndex
		{
			get => activeIndex < list.Count ? activeIndex : list.Count - 1;
			set
			{
				int old = ActivePageIndex;
				if (value != -1)
					Position(value);
				activeIndex = value;
				if (old != value)
					Fire<IPagesEvents>(s => s.FireActivePageChanged(this, IdAt(old), IdAt(value), old, value));
			}
		}

		public int ActivePageID
		{
			get => IdAt(ActivePageIndex);
			set => ActivePageIndex = list.IndexOf((Page) ItemByUniqueID(value));
		}

		int IdAt(int i) => i >= 0 && i < list.Count ? list[i].uniqueID : 0;

		public IPage ItemByUniqueID(int ID)
		{
			Page p = list.FirstOrDefault(x => x.uniqueID == ID);
			if (p == null)
				throw new ArgumentException("No page has the unique ID " + ID + ".");
			return p;
		}

		/// <summary>
		/// Records the page order before a change, so that Undo can restore it.
		/// </summary>
		void Remember()
		{
			undo.Push(new List<Page>(list));
			redo.Clear();
		}

		/// <summary>
		/// Inserts pages at position (the end when -1) and tells the advised sinks.
		/// </summary>
		public void Insert(IEnumerable<Page> pages, int position, bool remember = true)
		{
			if (remember)
				Remember();
			int i = position < 0 || position > list.Count ? list.Count : position;
			foreach (Page p in pages.ToList())
			{
				p.document = document;
				list.Insert(i, p);
				int at = i++;
				Fire<IPagesEvents>(s => s.FirePageInserted(this, p.uniqueID, at));
			}
			document.Modified = true;
			if (ActivePageIndex < 0 && list.Count > 0)
				ActivePageIndex = 0;
		}

		void RemoveWhere(Func<Page, bool> which)
		{
			var gone = list.Where(which).ToList();
			if (gone.Count == 0)
				return;
			Remember();
			int[] ids = gone.Select(p => p.uniqueID).ToArray(), indices = gone.Select(p => list.IndexOf(p)).ToArray();
			list.RemoveAll(p => gone.Contains(p));
			document.Modified = true;
			if (gone.Count == 1)
				Fire<IPagesEvents>(s => s.FirePageRemoved(this, ids[0], indices[0]));
			else
				Fire<IPagesEvents>(s => s.FirePagesRemoved(this, ids, indices));
		}

		public void Remove(object Item)
		{
			Page p = list[Position(Item)];
			RemoveWhere(x => x == p);
		}

		public void MoveAt(object OldPosition, object NewPosition) => Reorder(new List<Page> { list[Position(OldPosition)] }, Position(NewPosition));

		/// <summary>
		/// Moves pages of the document to position (counted without them) and tells the advised sinks.
		/// </summary>
		void Reorder(List<Page> moved, int position)
		{
			if (moved.Count == 0)
				return;
			Remember();
			int[] ids = moved.Select(p => p.uniqueID).ToArray(), from = moved.Select(p => list.IndexOf(p)).ToArray();
			list.RemoveAll(p => moved.Contains(p));
			list.InsertRange(position, moved);
			document.Modified = true;
			int[] to = moved.Select(p => list.IndexOf(p)).ToArray();
			if (moved.Count == 1)
				Fire<IPagesEvents>(s => s.FirePageMoved(this, ids[0], from[0], to[0]));
			else
				Fire<IPagesEvents>(s => s.FirePagesMoved(this, ids, from, to));
		}

		static bool Matches(Page p, PAGESTATE flags, PAGESTATE mask) => (p.PageState & mask) == (flags & mask);

		public void SelectAll() => list.ForEach(p => p.Selected = true);
		public void DeselectAll() => list.ForEach(p => p.Selected = false);
		public void SelectPages(PAGESTATE PageFlags, PAGESTATE Mask) => list.ForEach(p => p.Selected = Matches(p, PageFlags, Mask));
		public int CountByState(PAGESTATE PageFlags, PAGESTATE Mask) => list.Count(p => Matches(p, PageFlags, Mask));
		public int[] Indices(PAGESTATE PageFlags, PAGESTATE Mask) => Enumerable.Range(0, list.Count).Where(i => Matches(list[i], PageFlags, Mask)).ToArray();
		public int[] UniqueIDs(PAGESTATE PageFlags, PAGESTATE Mask) => list.Where(p => Matches(p, PageFlags, Mask)).Select(p => p.uniqueID).ToArray();

		public void RemovePages(PAGESTATE PageFlags, PAGESTATE Mask) => RemoveWhere(p => Matches(p, PageFlags, Mask));
		public void RemoveAllPages() => RemoveWhere(p => true);
		public void RemoveSelectedPages() => RemoveWhere(p => p.Selected);

		/// <summary>
		/// Copies (or moves) the pages that match into the target document at PageIndex.
		/// </summary>
		void Transfer(Func<Page, bool> which, IDocument target, object PageIndex, bool move)
		{
			var chosen = list.Where(which).ToList();
			Document to = (Document) target;
			int at = to.pages.InsertPosition(PageIndex);
			if (move && to == document)
				Reorder(chosen, at - chosen.Count(p => list.IndexOf(p) < at));
			else
			{
				if (move)
					RemoveWhere(p => chosen.Contains(p));
				to.pages.Insert(move ? chosen : chosen.Select(p => p.Copy()), at);
			}
		}

		public void CopyPages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex) => Transfer(p => Matches(p, PageFlags, Mask), Document, PageIndex, false);
		public void MovePages(PAGESTATE PageFlags, PAGESTATE Mask, IDocument Document, object PageIndex) => Transfer(p => Matches(p, PageFlags, Mask), Document, PageIndex, true);
		public void CopyAllPages(IDocument Document, object PageIndex) => Transfer(p => true, Document, PageIndex, false);
		public void MoveAllPages(IDocument Document, object PageIndex) => Transfer(p => true, Document, PageIndex, true);
		public void CopySelectedPages(IDocument Document, object PageIndex) => Transfer(p => p.Selected, Document, PageIndex, false);
		public void MoveSelectedPages(IDocument Document, object PageIndex) => Transfer(p => p.Selected, Document, PageIndex, true);

		public bool CanUndo => undo.Count > 0;
		public bool CanRedo => redo.Count > 0;

		public void Undo() => Restore(undo, redo);
		public void Redo() => Restore(redo, undo);

		void Restore(Stack<List<Page>> from, Stack<List<Page>> to)
		{
			if (from.Count == 0)
				throw new InvalidOperationException("There is nothing to " + (from == undo ? "undo." : "redo."));
			List<Page> back = from.Pop();
			foreach (Page p in back.Where(p => p.document != document))
				p.document.pages.RemoveWhere(x => x == p);
			to.Push(new List<Page>(list));
			list.Clear();
			list.AddRange(back);
			list.ForEach(p => p.document = document);
			document.Modified = true;
			Fire<IPagesEvents>(s => s.FirePagesReordered(this));
		}

		/// <summary>
		/// Forgets the undo history, as when the document is closed.
		/// </summary>
		public void ClearHistory()
		{
			undo.Clear();
			redo.Clear();
		}

		/// <summary>
		/// Tells the advised sinks of a page's state change.
		/// </summary>
		public void StateChanged(Page p, PAGESTATE old)
		{
			int i = list.IndexOf(p);
			Fire<IPagesEvents>(s => s.FirePageStateChanged(this, p.uniqueID, i, old, p.PageState));
		}

		/// <summary>
		/// Tells the advised sinks that a page's statistics changed.
		/// </summary>
		public void StatisticsChanged(Page p)
		{
			int i = list.IndexOf(p);
			Fire<IPagesEvents>(s => s.FireStatisticsChanged(this, p.uniqueID, i));
		}

		/// <summary>
		/// Tells the advised sinks that a page's image changed.
		/// </summary>
		public void ImageChanged(Page p)
		{
			int i = list.IndexOf(p);
			Fire<IPagesEvents>(s => s.FireImageChanged(this, p.uniqueID, i));
		}
	}
}
