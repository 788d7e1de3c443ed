// The engine's stand-in: recognition statistics, counted from the recognized words of the pages.
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public class Statistics : IStatistics
	{
		/// <summary>Words below this confidence are suspect.</summary>
		public const int SuspectConfidence = 70;
		/// <summary>Characters of words below this confidence are rejected.</summary>
		public const int RejectConfidence = 30;

		readonly Document document;
		readonly List<Page> pages;

		public Statistics(Document document, IEnumerable<Page> pages)
		{
			this.document = document;
			this.pages = pages.ToList();
		}

		IEnumerable<Word> Words => pages.SelectMany(p => p.words ?? new List<Word>());

		public int CharNum => Words.Sum(w => w.Text.Length);
		public int WordNum => Words.Count();
		public int RejectedCharNum => Words.Where(w => w.Confidence < RejectConfidence).Sum(w => w.Text.Length);
		public int SuspectWordNum => Words.Count(w => w.Confidence < SuspectConfidence);
		public int ZoneNum => pages.Sum(p => p.words == null ? 0 : p.OCRZones.Count);
		public int TableNum => ZonesOfType(ZONETYPE.ZONETYPE_Table);
		public int GraphicsNum => ZonesOfType(ZONETYPE.ZONETYPE_Graphic);
		public int RecognitionTime => pages.Sum(p => p.recognitionTime);
		public int ImageLoadTime => pages.Sum(p => p.loadTime);
		public int FullRecognitionTime => pages.Sum(p => p.preprocTime + p.decompTime + p.recognitionTime);
		public int PreprocTime => pages.Sum(p => p.preprocTime);
		public int DecompTime => pages.Sum(p => p.decompTime);
		int ZonesOfType(ZONETYPE type) => pages.Where(p => p.words != null).Sum(p => ((OCRZones) p.OCRZones).Zones.Count(z => z.Type == type));

		public IEngine Engine => document?.engine;
		public IDocument Document => document;
	}
}
