// The engine's stand-in: scanning pages into a document.
using System.Collections.Generic;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document
	{
		/// <summary>
		/// Scans with the scanner (the one selected in the document's setting manager, else the
		/// engine's, when null), inserts the pages at InsertPos (the end when -1) and returns the first.
		/// </summary>
		public IPage ScanImage(IScanner UsedScanner, int InsertPos)
		{
			var scanner = (Scanner) UsedScanner;
			if (scanner == null)
			{
				var all = (Scanners) engine.Scanners;
				try { scanner = (Scanner) all.Selected(SettingManager); }
				catch (System.InvalidOperationException) { scanner = (Scanner) all.Selected(null); }
			}
			List<Page> scanned = scanner.Scan();
			pages.Insert(scanned, InsertPos);
			return scanned[0];
		}
	}
}
