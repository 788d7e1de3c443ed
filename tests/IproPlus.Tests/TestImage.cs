using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlus.Tests
{
	/// <summary>
	/// Test images drawn here (black text on white), and a fresh engine with one document.
	/// </summary>
	static class TestImage
	{
		public static string Folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "iproplus-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Writes an image with one line of text per entry, in the format of the file's extension.
		/// </summary>
		public static string Write(string file, params string[] lines)
		{
			using (Bitmap b = Draw(lines))
				b.Save(file, file.EndsWith(".bmp") ? ImageFormat.Bmp : file.EndsWith(".tif") ? ImageFormat.Tiff : ImageFormat.Png);
			return file;
		}

		public static Bitmap Draw(params string[] lines)
		{
			var b = new Bitmap(1200, 160 + 110 * lines.Length, PixelFormat.Format24bppRgb);
			b.SetResolution(200, 200);
			using (Graphics g = Graphics.FromImage(b))
			using (var font = new Font("DejaVu Sans", 26, GraphicsUnit.Point))
			{
				g.Clear(Color.White);
				for (int i = 0; i < lines.Length; i++)
					g.DrawString(lines[i], font, Brushes.Black, 80, 80 + 110 * i);
			}
			return b;
		}

		/// <summary>
		/// Writes a PNG of that size, at 96 dpi (no resolution in the file), with the text drawn in that point size.
		/// </summary>
		public static string WriteText(string file, int width, int height, float points, string text)
		{
			using (var b = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(b))
			using (var font = new Font("DejaVu Sans", points, GraphicsUnit.Point))
			{
				g.Clear(Color.White);
				g.DrawString(text, font, Brushes.Black, 40, height / 4);
				b.Save(file, ImageFormat.Png);
			}
			return file;
		}

		/// <summary>
		/// Loads one page per text at the end of the document, from image files drawn here.
		/// </summary>
		public static void LoadPages(Document document, params string[] pageTexts)
		{
			string dir = Folder();
			for (int i = 0; i < pageTexts.Length; i++)
				document.LoadImage(Write(Path.Combine(dir, i + ".png"), pageTexts[i]), -1, -1, out Page page);
		}

		public static Document NewDocument(out Engine engine)
		{
			engine = new Engine();
			engine.GetDocuments(out Documents documents);
			documents.Add(out Document document);
			return document;
		}
	}
}
