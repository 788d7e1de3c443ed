// The engine's stand-in: a document's export of its recognized pages through a converter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document
	{
		/// <summary>A null converter means plain text; pages not given means all pages.</summary>
		public void ConvertResults(string FileName, IConverter Converter, object Pages)
		{
			((Converters) engine.Converters).OrDefault(Converter).Export(FileName, PagesOf(Pages));
		}

		/// <summary>
		/// Images is an image file name or an array of them (not given: the pages already in the
		/// document). Their pages are loaded at the end and recognized, then exported when
		/// OutputFileName is given.
		/// </summary>
		public void ProcessPages(object Images, string OutputFileName, IConverter Converter)
		{
			var document = (IDocument) this;
			List<Page> pages;
			if (Arg.Given(Images))
			{
				int first = pageList.Count;
				foreach (object file in Images is string name ? new object[] { name } : ((IEnumerable) Images).Cast<object>())
					document.LoadImage(Convert.ToString(file), -1, -1);
				pages = pageList.GetRange(first, pageList.Count - first);
			}
			else
				pages = pageList.ToList();
			if (pages.Count > 0)
				document.Recognize(pages.Select(p => pageList.IndexOf(p)).ToArray());
			if (!string.IsNullOrEmpty(OutputFileName))
				((Converters) engine.Converters).OrDefault(Converter).Export(OutputFileName, pages);
		}
	}
}
