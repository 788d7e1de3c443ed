// The engine's stand-in: recognition is handed to the tesseract program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace IproPlusEngine
{
	/// <summary>
	/// A recognized word: its text, its box on the page and tesseract's confidence (0 to 100).
	/// </summary>
	public class Word
	{
		public string Text;
		public Rectangle Box;
		public int Confidence;
		public int Line;
	}

	public static class Tesseract
	{
		const int Margin = 16;

		/// <summary>
		/// Recognizes the area of the bitmap and returns its words in reading order, with page
		/// coordinates. Language is tesseract's code ("eng", "deu", ...; joined by '+'); userWords,
		/// when there are any, are handed to tesseract as its user words.
		/// </summary>
		public static List<Word> Recognize(Bitmap page, Rectangle area, string language, IList<string> userWords = null)
		{
			area.Intersect(new Rectangle(0, 0, page.Width, page.Height));
			var words = new List<Word>();
			if (area.Width <= 0 || area.Height <= 0)
				return words;
			string file = Path.Combine(Path.GetTempPath(), "iproplus-" + Guid.NewGuid().ToString("N") + ".png"), wordFile = Path.ChangeExtension(file, ".words");
			try
			{
				// The zone is recognized as one block on white paper with a margin, as tesseract
				// reads text that touches the image's edge poorly.
				using (var part = new Bitmap(area.Width + 2 * Margin, area.Height + 2 * Margin, PixelFormat.Format24bppRgb))
				{
					part.SetResolution(page.HorizontalResolution, page.VerticalResolution);
					using (Graphics g = Graphics.FromImage(part))
					{
						g.Clear(Color.White);
						g.DrawImage(page, new Rectangle(Margin, Margin, area.Width, area.Height), area, GraphicsUnit.Pixel);
					}
					part.Save(file, ImageFormat.Png);
				}
				bool withWords = userWords?.Count > 0;
				if (withWords)
					File.WriteAllLines(wordFile, userWords);
				var info = new ProcessStartInfo("tesseract", "\"" + file + "\" stdout -l " + language + " --psm 6" + (withWords ? " --user-words \"" + wordFile + "\"" : "") + " tsv")
				{
					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					CreateNoWindow = true,
				};
				string output;
				using (Process p = Process.Start(info))
				{
					p.ErrorDataReceived += (s, e) => { };
					p.BeginErrorReadLine();
					output = p.StandardOutput.ReadToEnd();
					p.WaitForExit();
					if (p.ExitCode != 0)
						throw new InvalidOperationException("tesseract failed with exit code " + p.ExitCode + ".");
				}
				int lastLineKey = -1, line = -1;
				foreach (string row in output.Split('\n'))
				{
					string[] c = row.TrimEnd('\r').Split('\t');
					// level page block par line word left top width height conf text
					if (c.Length < 12 || c[0] != "5" || c[11].Trim().Length == 0)
						continue;
					int key = int.Parse(c[2]) * 1000000 + int.Parse(c[3]) * 1000 + int.Parse(c[4]);
					if (key != lastLineKey)
					{
						lastLineKey = key;
						line++;
					}
					words.Add(new Word
					{
						Text = c[11].Trim(),
						Box = new Rectangle(area.Left - Margin + int.Parse(c[6]), area.Top - Margin + int.Parse(c[7]), int.Parse(c[8]), int.Parse(c[9])),
						Confidence = Math.Max(0, Math.Min(100, (int) Math.Round(double.Parse(c[10], CultureInfo.InvariantCulture)))),
						Line = line,
					});
				}
			}
			finally
			{
				File.Delete(file);
				File.Delete(wordFile);
			}
			return words;
		}
	}
}
