// The engine's stand-in: the recognized characters of a page, laid out from tesseract's words.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A character: a letter of a word (the word's box split evenly over its letters, the word's
	/// confidence), or the space between two words of a line.
	/// </summary>
	public class Character : ICharacter
	{
		readonly Page page;
		readonly Word word;
		public readonly char code;
		public readonly Rectangle box;
		readonly int spaces;

		/// <param name="spaces">For a space, or a letter that a space follows: the number of blanks the gap is wide.</param>
		public Character(Page page, Word word, char code, Rectangle box, int spaces)
		{
			this.page = page;
			this.word = word;
			this.code = code;
			this.box = box;
			this.spaces = spaces;
		}

		public int left => box.Left;
		public int top => box.Top;
		public int Width => box.Width;
		public int Height => box.Height;
		/// <summary>The base line's offset from the top: the bottom of the word's box.</summary>
		public int Base => box.Height;
		public int Code => code;
		public int Confidence => word.Confidence;
		/// <summary>True for the characters of a word of letters read with a confidence of 90 or more.</summary>
		public bool CertainWord => code != ' ' && word.Confidence >= 90 && word.Text.All(char.IsLetter);
		/// <summary>The height of the word's box in points.</summary>
		public int FontSize => (int) Math.Round(box.Height * 72.0 / Math.Max(1f, page.current.VerticalResolution));
		/// <summary>Tesseract reports no styles: always normal (0).</summary>
		public int Font => 0;
		public int Data => 0;
		public uint ForeColor => new Ink(page.current, box).Color(box, true);
		public uint BackColor => new Ink(page.current, box).Color(box, false);
		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		public short[] Guesses => new[] { (short) code };
		public string[] Suggestions => code == ' ' ? new string[0] : new[] { word.Text };

		/// <summary>The enabled languages whose alphabets hold the character's word.</summary>
		List<LANGUAGES> Languages
		{
			get
			{
				var enabled = page.document != null ? page.document.EnabledLanguages() : LanguageInfo.All.Take(1).ToList();
				return enabled.Where(l => (code == ' ' ? " " : word.Text).All(l.Supports)).Select(l => l.ID).ToList();
			}
		}

		public LANGUAGES Language => Languages.DefaultIfEmpty(LANGUAGES.LANG_ENG).First();
		/// <summary>A second language that also holds the word; -1 when there is none.</summary>
		public int Language2 => Languages.Count > 1 ? (int) Languages[1] : -1;

		/// <summary>Count: the blanks that follow a letter (or that a space stands for); Type: 0, a plain space.</summary>
		public void GetSpaceInfo(out int Count, out int Type)
		{
			Count = spaces;
			Type = 0;
		}

		/// <summary>
		/// The characters of the words: each word's letters, and a space between words that follow
		/// each other on one line.
		/// </summary>
		public static List<Character> Of(Page page, List<Word> words)
		{
			var chars = new List<Character>();
			for (int k = 0; k < words.Count; k++)
			{
				Word w = words[k], next = k + 1 < words.Count && words[k + 1].Line == w.Line ? words[k + 1] : null;
				int n = w.Text.Length, spaces = 0;
				Rectangle b = w.Box;
				if (next != null)
				{
					double letter = Math.Max(1.0, (double) b.Width / Math.Max(1, n));
					spaces = Math.Max(1, (int) Math.Round((next.Box.Left - b.Right) / letter));
				}
				for (int i = 0; i < n; i++)
				{
					int x0 = b.Left + b.Width * i / n, x1 = b.Left + b.Width * (i + 1) / n;
					chars.Add(new Character(page, w, w.Text[i], new Rectangle(x0, b.Top, x1 - x0, b.Height), i == n - 1 ? spaces : 0));
				}
				if (next != null)
					chars.Add(new Character(page, w, ' ', new Rectangle(b.Right, b.Top, Math.Max(0, next.Box.Left - b.Right), b.Height), spaces));
			}
			return chars;
		}

		public IPROCHARACTER Plain() => new IPROCHARACTER { Code = code, Left = box.Left, Top = box.Top, Width = box.Width, Height = box.Height, Confidence = word.Confidence };
	}

	/// <summary>The characters of a page, of one of its OCR zones or of one table cell of it; one-based.</summary>
	public class Characters : ItemList<ICharacter>, ICharacters
	{
		readonly Page page;

		public Characters(Page page, int zone, int cell, IEnumerable<Character> chars) : base(1)
		{
			this.page = page;
			OCRZoneIndex = zone;
			CellNumber = cell;
			items.AddRange(chars);
		}

		public IEngine Engine => page.engine;
		public IDocument Document => page.document;
		/// <summary>The OCR zone (zero-based) the characters come from; -1 for the whole page.</summary>
		public int OCRZoneIndex { get; }
		/// <summary>The table cell (one-based) the characters come from; -1 for the whole zone.</summary>
		public int CellNumber { get; }
	}
}
