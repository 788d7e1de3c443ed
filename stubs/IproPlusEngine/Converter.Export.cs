// The engine's stand-in: how a converter writes recognized pages in its format, following its properties.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Converter
	{
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		/// <summary>A line of output: its words, its box and its text at the formatting level.</summary>
		class Line
		{
			public readonly List<Word> Words = new List<Word>();
			public string Text;
			public Rectangle Box;
		}

		/// <summary>
		/// Writes the recognized text of the pages (none for a page not recognized) to fileName, or
		/// to one file per page, then runs the child converters.
		/// </summary>
		public void Export(string fileName, IList<Page> pages)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentException("An output file name is needed.", "fileName");
			string dir = Path.GetDirectoryName(Path.GetFullPath(fileName)), stem = Path.GetFileNameWithoutExtension(fileName);
			Directory.CreateDirectory(dir);
			if (FileOption == CONV_FILEOPTIONS.CONV_FILEOPTIONS_FILEPERPAGE)
				for (int i = 0; i < pages.Count; i++)
					Write(Path.Combine(dir, stem + "_" + Number(pages[i], i) + Path.GetExtension(fileName)), new[] { pages[i] });
			else
				Write(fileName, pages);
			for (int i = 0; i < childNames.Length; i++)
			{
				Converter child = ((Converters) engine.Converters).Find(childNames[i]);
				child?.Export(Path.Combine(dir, childPaths[i], stem + "." + child.Extension), pages);
			}
		}

		void Write(string file, IList<Page> pages)
		{
			switch (format)
			{
				case "Text": WriteText(file, pages); break;
				case "CSV": WriteCsv(file, pages); break;
				case "XML": WriteXml(file, pages); break;
				case "HTML": WriteHtml(file, pages); break;
				case "hOCR": WriteHocr(file, pages); break;
				default: WriteAlto(file, pages); break;
			}
		}

		object Option(string option) => this[format + "." + option];

		Encoding TextEncoding()
		{
			switch ((int) Option("Encoding"))
			{
				case 1: return new UnicodeEncoding(false, true);
				case 2: return Encoding.ASCII;
				case 3: return Encoding.GetEncoding(28591);
				default: return new UTF8Encoding(false);
			}
		}

		string NewLine => new[] { "\r\n", "\n", "\r" }[(int) Option("LineBreaks")];

		StreamWriter Writer(string file) => new StreamWriter(file, false, TextEncoding()) { NewLine = NewLine };

		XmlWriter XmlOutput(string file, bool indent) => XmlWriter.Create(file, new XmlWriterSettings
		{
			Encoding = TextEncoding(), Indent = indent, NewLineChars = NewLine, NewLineHandling = NewLineHandling.Replace,
		});

		/// <summary>The page's number in its document (else in the list), from 1.</summary>
		static int Number(Page page, int i)
		{
			return page.document != null && page.document.pageList.Contains(page) ? page.document.pageList.IndexOf(page) + 1 : i + 1;
		}

		/// <summary>
		/// The page's output lines: the recognized lines, or one line for the whole page when the
		/// text flows; with the layout kept, words are padded to the column of their left edge
		/// (from the page's leftmost word, in average character widths).
		/// </summary>
		List<Line> Lines(Page page)
		{
			List<Word> words = page.words ?? new List<Word>();
			var lines = new List<Line>();
			int last = 0;
			foreach (Word w in words)
			{
				if (lines.Count == 0 || (w.Line != last && FormattingLevel != CONV_FORMATLEVEL.CONV_FORMATLEVEL_FLOWING))
					lines.Add(new Line());
				lines[lines.Count - 1].Words.Add(w);
				last = w.Line;
			}
			double charWidth = Math.Max(1.0, (double) words.Sum(w => w.Box.Width) / Math.Max(1, words.Sum(w => w.Text.Length)));
			int margin = words.Count > 0 ? words.Min(w => w.Box.Left) : 0;
			foreach (Line line in lines)
			{
				line.Box = line.Words.Select(w => w.Box).Aggregate(Rectangle.Union);
				var text = new StringBuilder();
				foreach (Word w in line.Words)
				{
					int gap = text.Length > 0 ? 1 : 0;
					if (FormattingLevel == CONV_FORMATLEVEL.CONV_FORMATLEVEL_LAYOUT)
						gap = Math.Max(gap, (int) Math.Round((w.Box.Left - margin) / charWidth) - text.Length);
					text.Append(' ', gap).Append(w.Text);
				}
				line.Text = text.ToString();
			}
			return lines;
		}

		static IEnumerable<string> Wrap(string text, int max)
		{
			while (max > 0 && text.Length > max)
			{
				int cut = text.LastIndexOf(' ', max);
				if (cut <= 0)
					cut = max;
				yield return text.Substring(0, cut).TrimEnd();
				text = text.Substring(cut).TrimStart();
			}
			yield return text;
		}

		void WriteText(string file, IList<Page> pages)
		{
			using (StreamWriter o = Writer(file))
				for (int i = 0; i < pages.Count; i++)
				{
					if (i > 0)
						o.Write(Regex.Unescape((string) Option("PageSeparator")));
					if ((bool) Option("PageNumbers"))
						o.WriteLine("Page " + Number(pages[i], i));
					foreach (Line line in Lines(pages[i]))
						foreach (string part in Wrap(line.Text, (int) Option("MaxLineLength")))
							o.WriteLine(part);
				}
		}

		void WriteCsv(string file, IList<Page> pages)
		{
			char separator = ",;\t"[(int) Option("Separator")];
			bool quoteAll = (bool) Option("QuoteAll");
			Func<string, string> field = s => quoteAll || s.IndexOfAny(new[] { separator, '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
			using (StreamWriter o = Writer(file))
			{
				if ((bool) Option("Header"))
					o.WriteLine(string.Join(separator.ToString(), new[] { "Page", "Line", "Text" }.Select(field)));
				for (int i = 0; i < pages.Count; i++)
				{
					List<Line> lines = Lines(pages[i]);
					for (int j = 0; j < lines.Count; j++)
						o.WriteLine(string.Join(separator.ToString(), new[] { Number(pages[i], i).ToString(inv), (j + 1).ToString(inv), lines[j].Text }.Select(field)));
				}
			}
		}

		void WriteXml(string file, IList<Page> pages)
		{
			double scale = (double) Option("CoordinateScale");
			bool confidence = (bool) Option("WordConfidence");
			Action<XmlWriter, Rectangle> box = (x, r) =>
			{
				x.WriteAttributeString("left", (r.Left * scale).ToString("0.##", inv));
				x.WriteAttributeString("top", (r.Top * scale).ToString("0.##", inv));
				x.WriteAttributeString("right", (r.Right * scale).ToString("0.##", inv));
				x.WriteAttributeString("bottom", (r.Bottom * scale).ToString("0.##", inv));
			};
			using (XmlWriter x = XmlOutput(file, (bool) Option("Indent")))
			{
				x.WriteStartElement((string) Option("RootElement"));
				for (int i = 0; i < pages.Count; i++)
				{
					x.WriteStartElement("page");
					x.WriteAttributeString("number", Number(pages[i], i).ToString(inv));
					box(x, new Rectangle(Point.Empty, pages[i].current.Size));
					List<Line> lines = Lines(pages[i]);
					for (int j = 0; j < lines.Count; j++)
					{
						x.WriteStartElement("line");
						x.WriteAttributeString("number", (j + 1).ToString(inv));
						box(x, lines[j].Box);
						foreach (Word w in lines[j].Words)
						{
							x.WriteStartElement("word");
							box(x, w.Box);
							if (confidence)
								x.WriteAttributeString("confidence", w.Confidence.ToString(inv));
							x.WriteString(w.Text);
							x.WriteEndElement();
						}
						x.WriteEndElement();
					}
					x.WriteEndElement();
				}
				x.WriteEndElement();
			}
		}

		void WriteHtml(string file, IList<Page> pages)
		{
			string title = (string) Option("Title");
			using (StreamWriter o = Writer(file))
			{
				o.WriteLine("<!DOCTYPE html>");
				o.WriteLine("<html>");
				o.WriteLine("<head>");
				o.WriteLine("<meta charset=\"" + o.Encoding.WebName + "\">");
				o.WriteLine("<title>" + WebUtility.HtmlEncode(title.Length > 0 ? title : Path.GetFileNameWithoutExtension(file)) + "</title>");
				o.WriteLine("<style>body { font-size: " + ((double) Option("FontSize")).ToString("0.##", inv) + "pt; }"
					+ ((bool) Option("PageBreaks") ? " .page { page-break-after: always; }" : "") + "</style>");
				o.WriteLine("</head>");
				o.WriteLine("<body>");
				for (int i = 0; i < pages.Count; i++)
				{
					o.WriteLine("<div class=\"page\" id=\"page" + Number(pages[i], i) + "\">");
					List<Line> lines = Lines(pages[i]);
					if (FormattingLevel == CONV_FORMATLEVEL.CONV_FORMATLEVEL_LAYOUT)
						o.WriteLine("<pre>" + string.Join(NewLine, lines.Select(l => WebUtility.HtmlEncode(l.Text))) + "</pre>");
					else
						foreach (Line line in lines)
							o.WriteLine("<p>" + WebUtility.HtmlEncode(line.Text) + "</p>");
					o.WriteLine("</div>");
				}
				o.WriteLine("</body>");
				o.WriteLine("</html>");
			}
		}

		static string Bbox(Rectangle r) => string.Format(inv, "bbox {0} {1} {2} {3}", r.Left, r.Top, r.Right, r.Bottom);

		void WriteHocr(string file, IList<Page> pages)
		{
			bool confidence = (bool) Option("WordConfidence");
			using (StreamWriter o = Writer(file))
			{
				o.WriteLine("<!DOCTYPE html>");
				o.WriteLine("<html>");
				o.WriteLine("<head>");
				o.WriteLine("<meta charset=\"" + o.Encoding.WebName + "\">");
				o.WriteLine("<meta name=\"ocr-capabilities\" content=\"ocr_page ocr_line ocrx_word\">");
				o.WriteLine("<title>" + WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(file)) + "</title>");
				o.WriteLine("</head>");
				o.WriteLine("<body>");
				for (int i = 0; i < pages.Count; i++)
				{
					int n = Number(pages[i], i);
					o.WriteLine("<div class=\"ocr_page\" id=\"page_" + n + "\" title=\"" + Bbox(new Rectangle(Point.Empty, pages[i].current.Size)) + "; ppageno " + (n - 1) + "\">");
					List<Line> lines = Lines(pages[i]);
					for (int j = 0; j < lines.Count; j++)
					{
						o.WriteLine("<span class=\"ocr_line\" id=\"line_" + n + "_" + (j + 1) + "\" title=\"" + Bbox(lines[j].Box) + "\">");
						for (int k = 0; k < lines[j].Words.Count; k++)
						{
							Word w = lines[j].Words[k];
							o.WriteLine("<span class=\"ocrx_word\" id=\"word_" + n + "_" + (j + 1) + "_" + (k + 1) + "\" title=\"" + Bbox(w.Box)
								+ (confidence ? "; x_wconf " + w.Confidence.ToString(inv) : "") + "\">" + WebUtility.HtmlEncode(w.Text) + "</span>");
						}
						o.WriteLine("</span>");
					}
					o.WriteLine("</div>");
				}
				o.WriteLine("</body>");
				o.WriteLine("</html>");
			}
		}

		void WriteAlto(string file, IList<Page> pages)
		{
			const string ns = "http://www.loc.gov/standards/alto/ns-v3#";
			bool confidence = (bool) Option("WordConfidence");
			Action<XmlWriter, Rectangle> box = (x, r) =>
			{
				x.WriteAttributeString("HPOS", r.Left.ToString(inv));
				x.WriteAttributeString("VPOS", r.Top.ToString(inv));
				x.WriteAttributeString("WIDTH", r.Width.ToString(inv));
				x.WriteAttributeString("HEIGHT", r.Height.ToString(inv));
			};
			using (XmlWriter x = XmlOutput(file, true))
			{
				x.WriteStartElement("alto", ns);
				x.WriteStartElement("Description", ns);
				x.WriteElementString("MeasurementUnit", ns, "pixel");
				x.WriteEndElement();
				x.WriteStartElement("Layout", ns);
				for (int i = 0; i < pages.Count; i++)
				{
					int n = Number(pages[i], i);
					var size = new Rectangle(Point.Empty, pages[i].current.Size);
					x.WriteStartElement("Page", ns);
					x.WriteAttributeString("ID", "page_" + n);
					x.WriteAttributeString("PHYSICAL_IMG_NR", n.ToString(inv));
					x.WriteAttributeString("WIDTH", size.Width.ToString(inv));
					x.WriteAttributeString("HEIGHT", size.Height.ToString(inv));
					x.WriteStartElement("PrintSpace", ns);
					box(x, size);
					List<Line> lines = Lines(pages[i]);
					if (lines.Count > 0)
					{
						x.WriteStartElement("TextBlock", ns);
						x.WriteAttributeString("ID", "block_" + n);
						box(x, lines.Select(l => l.Box).Aggregate(Rectangle.Union));
						for (int j = 0; j < lines.Count; j++)
						{
							x.WriteStartElement("TextLine", ns);
							x.WriteAttributeString("ID", "line_" + n + "_" + (j + 1));
							box(x, lines[j].Box);
							for (int k = 0; k < lines[j].Words.Count; k++)
							{
								Word w = lines[j].Words[k];
								if (k > 0)
									x.WriteElementString("SP", ns, "");
								x.WriteStartElement("String", ns);
								x.WriteAttributeString("CONTENT", w.Text);
								box(x, w.Box);
								if (confidence)
									x.WriteAttributeString("WC", (w.Confidence / 100.0).ToString("0.##", inv));
								x.WriteEndElement();
							}
							x.WriteEndElement();
						}
						x.WriteEndElement();
					}
					x.WriteEndElement();
					x.WriteEndElement();
				}
				x.WriteEndElement();
				x.WriteEndElement();
			}
		}
	}
}
