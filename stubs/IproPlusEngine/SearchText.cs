// The engine's stand-in: finding words in a document's recognized text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// The matches of a word list in the recognized text of a document's pages, from a page and a
	/// position on, forward (or backward with FTF_BACKWARD); each FindText returns the next one.
	/// </summary>
	public class SearchText : ISearchText
	{
		readonly Document document;
		readonly string[] wordList;
		readonly FINDTEXTFLAG flags;
		readonly int environment;
		int page, position;

		public SearchText(Document document, int page, int position, string[] wordList, FINDTEXTFLAG flags, int environment)
		{
			this.document = document;
			this.page = page;
			this.position = position;
			this.wordList = wordList.Where(w => !string.IsNullOrEmpty(w)).ToArray();
			this.flags = flags;
			this.environment = Math.Max(0, environment);
		}

		bool Backward => flags.HasFlag(FINDTEXTFLAG.FTF_BACKWARD);

		/// <summary>
		/// A page's text, with the word that each character belongs to (-1 for separators).
		/// </summary>
		static string PageText(Page p, List<int> owner)
		{
			var text = new System.Text.StringBuilder();
			List<Word> words = p.words ?? new List<Word>();
			for (int i = 0; i < words.Count; i++)
			{
				if (i > 0)
				{
					text.Append(words[i].Line != words[i - 1].Line ? '\n' : ' ');
					owner.Add(-1);
				}
				text.Append(words[i].Text);
				owner.AddRange(Enumerable.Repeat(i, words[i].Text.Length));
			}
			return text.ToString();
		}

		bool IsMatch(string text, int at, string word)
		{
			if (at < 0 || at + word.Length > text.Length)
				return false;
			var comparison = flags.HasFlag(FINDTEXTFLAG.FTF_MATCHCASE) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			if (string.Compare(text, at, word, 0, word.Length, comparison) != 0)
				return false;
			return !flags.HasFlag(FINDTEXTFLAG.FTF_WHOLEWORD)
				|| ((at == 0 || !char.IsLetterOrDigit(text[at - 1])) && (at + word.Length == text.Length || !char.IsLetterOrDigit(text[at + word.Length])));
		}

		Match Next()
		{
			while (page >= 0 && page < document.pageList.Count)
			{
				Page p = document.pageList[page];
				var owner = new List<int>();
				string text = PageText(p, owner);
				for (int at = Math.Min(position, text.Length); Backward ? at >= 0 : at < text.Length; at += Backward ? -1 : 1)
					foreach (string w in wordList)
						if (IsMatch(text, at, w))
						{
							position = Backward ? at - 1 : at + w.Length;
							return new Match { Page = p, PageIndex = page, Text = text, Start = at, Length = w.Length, Owner = owner };
						}
				page += Backward ? -1 : 1;
				position = Backward && page >= 0 && page < document.pageList.Count ? PageText(document.pageList[page], new List<int>()).Length - 1 : 0;
			}
			return null;
		}

		class Match
		{
			public Page Page;
			public int PageIndex, Start, Length;
			public string Text;
			public List<int> Owner;
		}

		/// <summary>
		/// Returns the next match with up to WordEnvLen characters around it, or null when there is
		/// none; Context locates the match in that text and on the page.
		/// </summary>
		public string FindText(out FINDTEXTCONTEXT Context) => Find(out Context, out Match m);

		string Find(out FINDTEXTCONTEXT Context, out Match found)
		{
			Context = new FINDTEXTCONTEXT { Boxes = new IPRORECT[256] };
			Match m = found = Next();
			if (m == null)
				return null;
			int from = Math.Max(0, m.Start - environment), to = Math.Min(m.Text.Length, m.Start + m.Length + environment);
			var boxes = m.Owner.Skip(m.Start).Take(m.Length).Where(o => o >= 0).Distinct().Select(o => m.Page.words[o].Box).ToList();
			for (int i = 0; i < boxes.Count && i < 256; i++)
				Context.Boxes[i] = new IPRORECT { left = boxes[i].Left, top = boxes[i].Top, right = boxes[i].Right, bottom = boxes[i].Bottom };
			Context.Page = m.PageIndex;
			Context.Position = m.Start + m.Length - 1;
			Context.ValidLetters = m.Length;
			Context.TextStart = m.Start - from;
			Context.TextLen = m.Length;
			return m.Text.Substring(from, to - from);
		}

		/// <summary>
		/// As FindText, and marks the match on the page image: highlighted, struck out, or blacked
		/// out (then its words leave the recognized text).
		/// </summary>
		public string FindTextEx(FindTextAction Action, out FINDTEXTCONTEXT Context)
		{
			string found = Find(out Context, out Match m);
			if (m == null)
				return null;
			var words = m.Owner.Skip(m.Start).Take(m.Length).Where(o => o >= 0).Distinct().Select(o => m.Page.words[o]).ToList();
			using (Graphics g = Graphics.FromImage(m.Page.current))
				foreach (Word w in words)
				{
					if (Action == FindTextAction.FT_HIGHLIGHT)
						g.FillRectangle(new SolidBrush(Color.FromArgb(96, Color.Yellow)), w.Box);
					else if (Action == FindTextAction.FT_STRIKEOUT)
						g.DrawLine(new Pen(Color.Black, Math.Max(1, w.Box.Height / 10)), w.Box.Left, w.Box.Top + w.Box.Height / 2, w.Box.Right, w.Box.Top + w.Box.Height / 2);
					else
						g.FillRectangle(Brushes.Black, w.Box);
				}
			if (Action == FindTextAction.FT_MARKFORREDACT)
				m.Page.words.RemoveAll(words.Contains);
			document.pages.ImageChanged(m.Page);
			return found;
		}
	}
}
