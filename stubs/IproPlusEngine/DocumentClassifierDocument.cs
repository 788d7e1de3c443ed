// The engine's stand-in: a classifier's training document and the text it reads from files and pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A document: a page of a file (text file, or image file that is recognized), an image of an
	/// image file, a page of a document, or (in a reopened project) the text saved with it.
	/// </summary>
	public class DocumentClassifierDocument : IDocumentClassifierDocument
	{
		readonly Engine engine;
		readonly IntPtr uniqueID;
		internal DocumentClassifierClass cls;
		internal readonly string path;
		internal readonly int page;
		/// <summary>The page whose text and image it is (AddPage, AddImage; made on use for an image file).</summary>
		internal Page source;
		/// <summary>The text and thumbnail saved with a reopened project; no source then.</summary>
		internal ClassifierSample stored;
		internal ClassifierSample cached;
		bool hidden;
		internal readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> warnings = new List<string>();

		readonly bool fromFile;

		internal DocumentClassifierDocument(Engine engine, string path, int page, Page source)
		{
			this.engine = engine;
			fromFile = source == null;
			this.path = path ?? "";
			this.page = page;
			this.source = source;
			uniqueID = new IntPtr(engine.NewUniqueID());
			attributes[DCATTRIBUTE.DCATTR_PATH.ToString()] = this.path;
			attributes[DCATTRIBUTE.DCATTR_PAGE.ToString()] = page.ToString();
		}

		public IEngine Engine => engine;
		public IDocumentClassifierProject Project => cls?.project;
		public IDocumentClassifierClass Class => cls;
		public IntPtr UniqueID => uniqueID;
		public bool Editable => cls?.project == null || cls.project.Editable;
		public string[] Warnings => warnings.ToArray();
		public DCATTRIBUTE[] Attributes => ClassifierAttributes.Known(attributes);

		/// <summary>
		/// Hidden documents take no part in training.
		/// </summary>
		public bool Hidden
		{
			get => hidden;
			set
			{
				cls?.project?.Edit(true);
				hidden = value;
			}
		}

		/// <summary>
		/// The image of the document's page; null for a text document.
		/// </summary>
		public IImage Image => SourcePage() is Page p ? ((IPage) p).Image : null;

		public string GetAttribute(string Key) => ClassifierAttributes.Get(attributes, Key);

		public void SetAttribute(string Key, string Value)
		{
			cls?.project?.Edit(false);
			ClassifierAttributes.Set(attributes, Key, Value);
		}

		/// <summary>
		/// The file (or the page's document file) the document came from, and its page there.
		/// </summary>
		public int GetOriginalPath(out string Path)
		{
			Path = path;
			return page;
		}

		public void SetClass(IDocumentClassifierClass Class) => ((DocumentClassifierClass) Class).Take(this);

		Page SourcePage()
		{
			if (source == null && stored == null && ClassifierSample.IsImage(path))
				source = ClassifierSample.PageOf(engine, ClassifierSample.LoadFrame(path, page));
			return source;
		}

		/// <summary>
		/// The document's text and thumbnail, read (and recognized) again unless cached.
		/// </summary>
		internal ClassifierSample GetSample(bool cache)
		{
			if (stored != null)
				return stored;
			warnings.Clear();
			ClassifierSample s = cached;
			try
			{
				if (s == null)
					s = SourcePage() is Page p ? ClassifierSample.OfPage(p) : new ClassifierSample { Text = File.ReadAllText(path) };
			}
			catch (Exception e)
			{
				warnings.Add(e.Message);
				throw;
			}
			if (s.Text.Trim().Length == 0)
				warnings.Add("No text was found in the document.");
			cached = s;
			if (!cache)
				ClearCache();
			return s;
		}

		/// <summary>
		/// Forgets the text read from the document (and the page read from its image file).
		/// </summary>
		internal void ClearCache()
		{
			cached = null;
			if (fromFile)
				source = null;
		}
	}

	/// <summary>
	/// What the classifier reads from a document: its text and, for an image, its 16×16 grey
	/// thumbnail.
	/// </summary>
	internal sealed class ClassifierSample
	{
		public string Text = "";
		public byte[] Thumb;

		/// <summary>
		/// The page's text (recognized first if needed) and thumbnail.
		/// </summary>
		public static ClassifierSample OfPage(Page p)
		{
			if (p.words == null)
				p.Recognize();
			return new ClassifierSample { Text = p.Text(), Thumb = FormTemplate.Thumbnail(p.current) };
		}

		/// <summary>
		/// A page of a file: a text file is read as text, an image file is recognized.
		/// </summary>
		public static ClassifierSample OfFile(Engine engine, string file, int page)
		{
			return IsImage(file) ? OfPage(PageOf(engine, LoadFrame(file, page))) : new ClassifierSample { Text = File.ReadAllText(file) };
		}

		static readonly string[] ImageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".tif", ".tiff", ".gif" };

		public static bool IsImage(string file) => ImageExtensions.Contains(System.IO.Path.GetExtension(file ?? "").ToLowerInvariant());

		public static Page PageOf(Engine engine, Bitmap b) => new Page(engine, b, System.Drawing.Image.GetPixelFormatSize(b.PixelFormat));

		/// <summary>
		/// The page (zero-based) of an image file.
		/// </summary>
		public static Bitmap LoadFrame(string file, int page)
		{
			var pages = ImageIO.Read(file);
			if (page < 0 || page >= pages.Count)
				throw new ArgumentOutOfRangeException("Page", page, "The file '" + file + "' has " + pages.Count + " page(s).");
			return pages[page].image.ToBitmap();
		}

		/// <summary>
		/// A page (zero-based) of an image file object as it is now (saved to a temporary file), or
		/// as its file holds it.
		/// </summary>
		public static Bitmap BitmapOf(IImageFile image, int page)
		{
			string temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "iproplus-" + Guid.NewGuid().ToString("N"));
			try
			{
				image.SaveAs(temp, image.Format(page), page);
				return LoadFrame(temp, 0);
			}
			catch (Exception) when (File.Exists(image.FileName))
			{
				return LoadFrame(image.FileName, page);
			}
			finally
			{
				File.Delete(temp);
			}
		}
	}

	/// <summary>
	/// The string attributes of classes and documents; DCATTRIBUTE names the ones the engine sets.
	/// </summary>
	internal static class ClassifierAttributes
	{
		public static DCATTRIBUTE[] Known(Dictionary<string, string> attributes)
		{
			return Enum.GetValues(typeof(DCATTRIBUTE)).Cast<DCATTRIBUTE>().Where(a => attributes.ContainsKey(a.ToString())).ToArray();
		}

		public static string Get(Dictionary<string, string> attributes, string key)
		{
			return attributes.TryGetValue(key ?? "", out string v) ? v : "";
		}

		/// <summary>
		/// Sets an attribute (a null value removes it); a key is not empty and does not start with a digit.
		/// </summary>
		public static void Set(Dictionary<string, string> attributes, string key, string value)
		{
			if (string.IsNullOrEmpty(key) || char.IsDigit(key[0]))
				throw new ArgumentException("An attribute key is not empty and does not start with a digit.", "Key");
			if (value == null)
				attributes.Remove(key);
			else
				attributes[key] = value;
		}
	}
}
