/*
 * Checks the events raised by the document collection, a document and its page list. These cover
 * added documents, title changes, page inserts, moves, removals and statistics after recognition,
 * and the test shows that removing a handler stops it. The second test expects that handlers on a
 * disposed wrapper no longer fire for changes made through another wrapper. It also expects that
 * removing a handler that was never added leaves the others in place.
 */
using System.Collections.Generic;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class EventTests
	{
		[Fact]
		public void HandlersHearDocumentsDocumentAndPagesChanges()
		{
			using (var engine = new Engine())
			{
				engine.GetDocuments(out Documents documents);
				var added = new List<int>();
				Documents.DocumentAddedHandler onAdded = (d, id) => added.Add(id);
				documents.OnDocumentAdded += onAdded;
				documents.Add(out Document document);
				Assert.Equal(new[] { document.UniqueID }, added);

				string title = null;
				document.OnTitleChanged += (d, id, t) => title = t;
				document.Title = "Invoice";
				Assert.Equal("Invoice", title);

				document.GetPages(out Pages pages);
				var inserted = new List<int>();
				int removed = -1;
				pages.OnPageInserted += (p, id, index) => inserted.Add(index);
				pages.OnPageRemoved += (p, id, index) => removed = index;
				TestImage.LoadPages(document, "a", "b", "c");
				// Loading three pages raises one insert per page, with indices 0, 1 and 2.
				Assert.Equal(new[] { 0, 1, 2 }, inserted);
				int[] movedTo = null;
				pages.OnPagesMoved += (p, ids, from, to) => movedTo = to;
				pages.GetItem(0, out Page first);
				pages.GetItem(1, out Page second);
				first.Selected = second.Selected = true;
				// Moving the selected first two pages within the same document reports their new
				// indices 1 and 2 and raises no inserts.
				pages.MoveSelectedPages(document);
				Assert.Equal(new[] { 1, 2 }, movedTo);
				Assert.Equal(3, inserted.Count);
				pages.Remove(1);
				Assert.Equal(1, removed);

				int recognized = -1;
				pages.OnStatisticsChanged += (p, id, index) => recognized = index;
				document.Recognize(1);
				Assert.Equal(1, recognized);

				documents.OnDocumentAdded -= onAdded;
				documents.Add(out Document other);
				// The handler was removed before this add, so the list still holds only the first
				// ID.
				Assert.Single(added);
			}
		}

		[Fact]
		public void AHandlerHearsNoMoreOnceTheWrapperIsDisposedAndARemoveOfAnotherDoesNotSilenceIt()
		{
			using (var engine = new Engine())
			{
				engine.GetDocuments(out Documents documents);
				var added = 0;
				Documents.DocumentAddedHandler onAdded = (d, id) => added++;
				documents.OnDocumentAdded += onAdded;
				// This new lambda was never registered, so removing it must not affect onAdded.
				documents.OnDocumentRemoved -= (d, id) => { };
				documents.Add(out Document first);
				Assert.Equal(1, added);

				documents.Dispose();
				engine.GetDocuments(out Documents others);
				others.Add(out Document second);
				Assert.Equal(1, added);
				// Removing a handler from the disposed wrapper must not throw.
				documents.OnDocumentAdded -= onAdded;
			}
		}
	}
}
