// The engine's stand-in: a page's state, recognition through tesseract, and copy and move.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page : IPage
	{
		/// <summary>Milliseconds spent loading, preprocessing, zoning and recognizing the page.</summary>
		public int loadTime, preprocTime, decompTime, recognitionTime;
		PAGESTATE state;

		public PAGESTATE PageState => state;

		/// <summary>
		/// Sets or clears a state flag and tells the document's Pages sinks of the change.
		/// </summary>
		public void SetState(PAGESTATE flag, bool on)
		{
			PAGESTATE old = state;
			state = on ? state | flag : state & ~flag;
			if (state != old && document != null && document.pageList.Contains(this))
				document.pages.StateChanged(this, old);
		}

		public int State => (int) state;
		public int PageNumber => document == null ? -1 : document.pageList.IndexOf(this);
		public bool Active => document != null && document.pages.ActivePageIndex == PageNumber;
		public bool Recognized => state.HasFlag(PAGESTATE.PAGESTATE_RECOGNIZED);

		public bool Selected
		{
			get => state.HasFlag(PAGESTATE.PAGESTATE_SELECTED);
			set => SetState(PAGESTATE.PAGESTATE_SELECTED, value);
		}

		public bool Bookmarked
		{
			get => state.HasFlag(PAGESTATE.PAGESTATE_BOOKMARKED);
			set => SetState(PAGESTATE.PAGESTATE_BOOKMARKED, value);
		}

		public string Note { get; set; } = "";
		public int UniqueID => uniqueID;
		public IEngine Engine => engine;
		public IDocument Document => document;
		public IStatistics Statistics => new Statistics(document, new[] { this });

		/// <summary>
		/// Recognizes the page's OCR zones (locating them first when there are none) with the
		/// document's enabled languages and user dictionary.
		/// </summary>
		public void Recognize()
		{
			var clock = Stopwatch.StartNew();
			List<Rectangle> areas = RecognitionAreas();
			decompTime = (int) clock.ElapsedMilliseconds;
			clock.Restart();
			string language = document != null ? document.TesseractLanguages() : "eng";
			List<string> userWords = document != null ? UDManager.Words(document) : null;
			var result = new List<Word>();
			foreach (Rectangle area in areas)
			{
				int lineBase = result.Count == 0 ? 0 : result[result.Count - 1].Line + 1;
				foreach (Word w in Tesseract.Recognize(current, area, language, userWords))
				{
					w.Line += lineBase;
					document?.Reject(w);
					result.Add(w);
				}
			}
			words = result;
			recognitionTime = (int) clock.ElapsedMilliseconds;
			SetState(PAGESTATE.PAGESTATE_RECOGNIZED, true);
			document?.StatisticsChanged(this);
		}

		/// <summary>
		/// A copy of the page with a new unique ID, outside any document.
		/// </summary>
		public Page Copy()
		{
			var p = new Page(engine, (Bitmap) original.Clone(), bitsPerPixel)
			{
				current = (Bitmap) current.Clone(),
				words = words?.Select(w => new Word { Text = w.Text, Box = w.Box, Confidence = w.Confidence, Line = w.Line }).ToList(),
				state = state & ~PAGESTATE.PAGESTATE_SELECTED,
				Note = Note,
				currentBpp = currentBpp,
				toCurrent = (double[]) toCurrent.Clone(),
				preprocessInfo = preprocessInfo,
				originFile = originFile,
				originPage = originPage,
			};
			CopyZonesTo(p);
			return p;
		}

		/// <summary>
		/// Copies the page's zones to a copy of it (where the zone classes provide it).
		/// </summary>
		partial void CopyZonesTo(Page copy);

		public void CopyPage(IDocument Document, object PageIndex)
		{
			var to = (Document) Document;
			to.pages.Insert(new[] { Copy() }, to.pages.InsertPosition(PageIndex));
		}

		public void MovePage(IDocument Document, object PageIndex)
		{
			var to = (Document) Document;
			int at = to.pages.InsertPosition(PageIndex);
			if (to == document)
				to.pages.MoveAt(PageNumber, PageNumber < at ? at - 1 : at);
			else
			{
				document?.pages.Remove(PageNumber);
				to.pages.Insert(new[] { this }, at);
			}
		}
	}
}
