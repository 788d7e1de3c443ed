// The engine's stand-in: the engine object and the core state of documents and pages, shared by
// the other stand-in classes (each adds its interface members in partial parts).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// Helpers for the engine's VARIANT arguments.
	/// </summary>
	public static class Arg
	{
		/// <summary>
		/// False for an optional argument that the caller left out (Missing, null or an empty VARIANT).
		/// </summary>
		public static bool Given(object o)
		{
			return o != null && !(o is Missing) && !(o is DBNull);
		}
	}

	/// <summary>
	/// The engine: the root that holds every collection.
	/// </summary>
	[ComVisible(true)]
	[ProgId("IproPlus.Engine")]
	[Guid("6E2C3E0B-6B7A-4F06-9C53-2D1F0A4E8B17")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class Engine : IEngine
	{
		int lastUniqueID;

		/// <summary>
		/// A new unique ID, shared by documents, pages and the other objects that have one.
		/// </summary>
		public int NewUniqueID()
		{
			return ++lastUniqueID;
		}
	}

	/// <summary>
	/// A document: an ordered list of pages and the settings that its operations use.
	/// </summary>
	public partial class Document : EventSource
	{
		public readonly Engine engine;
		public readonly int uniqueID;

		public Document(Engine engine)
		{
			this.engine = engine;
			uniqueID = engine.NewUniqueID();
			RememberDefaults();
		}
	}

	/// <summary>
	/// A page: its images (as loaded and as preprocessed), its resolution, its zones and its
	/// recognition result.
	/// </summary>
	public partial class Page
	{
		public readonly Engine engine;
		public Document document;
		public readonly int uniqueID;

		/// <summary>The image as it was loaded (IMG_ORIGINALIMAGE).</summary>
		public Bitmap original;
		/// <summary>The working image after preprocessing; zoning and recognition use it.</summary>
		public Bitmap current;
		/// <summary>Bits per pixel of the loaded image (1, 8, 24, …).</summary>
		public int bitsPerPixel;

		/// <summary>The recognized words, in reading order; null until the page is recognized.</summary>
		public List<Word> words;

		public Page(Engine engine, Bitmap image, int bitsPerPixel)
		{
			this.engine = engine;
			uniqueID = engine.NewUniqueID();
			original = image;
			current = (Bitmap) image.Clone();
			this.bitsPerPixel = bitsPerPixel;
		}

		/// <summary>
		/// The recognized text of the words inside area (all words when area is null): words of a
		/// line joined by spaces, lines by line breaks; empty before recognition.
		/// </summary>
		public string Text(Rectangle? area = null)
		{
			var text = new System.Text.StringBuilder();
			int line = -1;
			foreach (Word w in words ?? new List<Word>())
			{
				if (area.HasValue && !area.Value.Contains(w.Box))
					continue;
				if (line >= 0)
					text.Append(w.Line != line ? Environment.NewLine : " ");
				text.Append(w.Text);
				line = w.Line;
			}
			return text.ToString();
		}
	}
}
