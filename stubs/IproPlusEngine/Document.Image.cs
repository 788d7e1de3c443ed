// The engine's stand-in: a document's image members (memory bitmaps as pages, saving images, preprocessing and its templates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;
using ImageIndex = Galtarix.OmniPageCSDK.IproPlus.IMAGEINDEX;

namespace IproPlusEngine
{
	/// <summary>
	/// The document settings that preprocessing uses. A preprocessing template is an XML file of
	/// "setting" elements (name, value), as Document.SaveSettings writes them; the settings that it
	/// names replace the document's.
	/// </summary>
	internal class PreprocessSettings
	{
		public IMG_CONVERSION Conversion, Binarization;
		public int Brightness = 50, BrightnessThreshold = 128, Slope;
		public IMG_INVERT Inversion;
		public IMG_RESENH ResEnhancement;
		public bool FaxCorrection, DownSample, DespeckleMode;
		public IMG_ROTATE Rotation;
		public IMG_DESKEW Deskew;

		public static PreprocessSettings Of(IDocument d) => d == null ? new PreprocessSettings() : new PreprocessSettings
		{
			Conversion = d.Conversion, Binarization = d.Binarization, Brightness = d.Brightness, BrightnessThreshold = d.BrightnessThreshold,
			Inversion = d.Inversion, ResEnhancement = d.ResEnhancement, FaxCorrection = d.FaxCorrection, DownSample = d.DownSample,
			DespeckleMode = d.DespeckleMode, Rotation = d.Rotation, Deskew = d.Deskew, Slope = d.Slope,
		};

		public PreprocessSettings With(XElement template)
		{
			foreach (XElement s in template.DescendantsAndSelf("setting"))
			{
				FieldInfo f = typeof(PreprocessSettings).GetField((string) s.Attribute("name") ?? "");
				string v = (string) s.Attribute("value");
				if (f != null && v != null)
					f.SetValue(this, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v) : Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
			}
			return this;
		}
	}

	public partial class Document
	{
		string preprocessTemplate = "";
		bool preprocessTemplateEmbedded;

		/// <summary>Inserts a page made from the memory bitmap at InsertPos (the end when -1).</summary>
		public IPage LoadBitmap(IMemoryBitmap Bitmap, int InsertPos)
		{
			if (!(Bitmap is MemoryBitmap m))
				throw new ArgumentException("The bitmap is not a memory bitmap of this engine.", "Bitmap");
			Raster r = m.ToRaster();
			var page = new Page(engine, r.ToBitmap(), r.Bpp);
			pages.Insert(new[] { page }, InsertPos);
			return page;
		}

		/// <summary>
		/// Saves the images of the pages that Range names (all when not given): into one file when
		/// MultiPage (TIFF only; the default for TIFF), else one file per page, named FileName with
		/// the page's number (from NumberingBase, default 1, padded to NumberingDigits, default 3)
		/// before the extension. IMAGEINDEX chooses the original or (default) the current images.
		/// </summary>
		public void SaveImages(string FileName, IMF_FORMAT Format, object MultiPage, object Range, object NumberingBase, object NumberingDigits, object IMAGEINDEX)
		{
			IMF_FORMAT format = ImageIO.Resolve(Format, FileName);
			List<Page> chosen = PagesOf(Range);
			if (chosen.Count == 0)
				throw new InvalidOperationException("There is no page to save.");
			ImageIndex index = Arg.Given(IMAGEINDEX) ? (ImageIndex) Convert.ToInt32(IMAGEINDEX) : (ImageIndex) 2;
			if (Arg.Given(MultiPage) ? Convert.ToBoolean(MultiPage) : ImageIO.IsTiff(format))
			{
				ImageIO.Write(FileName, chosen.Select(p => (p.Pixels(index), format)).ToList(), format);
				return;
			}
			int number = Arg.Given(NumberingBase) ? Convert.ToInt32(NumberingBase) : 1, digits = Arg.Given(NumberingDigits) ? Convert.ToInt32(NumberingDigits) : 3;
			string stem = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FileName)), Path.GetFileNameWithoutExtension(FileName)), extension = Path.GetExtension(FileName);
			foreach (Page p in chosen)
				ImageIO.Write(stem + (number++).ToString(CultureInfo.InvariantCulture).PadLeft(digits, '0') + extension, new[] { (p.Pixels(index), format) }, format);
		}

		/// <summary>The preprocessing settings now: the document's, with those of the preprocessing template when one is set.</summary>
		internal PreprocessSettings PreprocessSettingsInUse()
		{
			PreprocessSettings s = PreprocessSettings.Of(this);
			return preprocessTemplate.Length == 0 ? s : s.With(ReadPreprocessTemplate(this, preprocessTemplate, preprocessTemplateEmbedded));
		}

		/// <summary>A preprocessing template: the file Name, or (Embedded) the document's custom data CD_PREPROCTEMPLATE named Name.</summary>
		internal static XElement ReadPreprocessTemplate(Document document, string Name, bool Embedded)
		{
			if (string.IsNullOrEmpty(Name))
				throw new ArgumentException("A preprocessing template needs a name.", "Name");
			if (!Embedded)
				return XElement.Load(Name);
			object data = document.customData.Get(CD_TYPE.CD_PREPROCTEMPLATE, Name);
			return XElement.Parse(data as string ?? Encoding.UTF8.GetString((byte[]) data).TrimStart('\uFEFF'));
		}

		public void ImagePreprocess(object Pages)
		{
			PreprocessSettings s = PreprocessSettingsInUse();
			foreach (Page p in PagesOf(Pages))
				p.Preprocess(s);
		}

		/// <summary>Sets the template that ImagePreprocess uses (none when Name is empty); it is read now, so it must exist.</summary>
		public void SetPreprocessTemplate(string Name, bool Embedded)
		{
			if (!string.IsNullOrEmpty(Name))
				ReadPreprocessTemplate(this, Name, Embedded);
			preprocessTemplate = Name ?? "";
			preprocessTemplateEmbedded = Embedded;
		}

		public void GetPreprocessTemplate(out string Name, out bool Embedded)
		{
			Name = preprocessTemplate;
			Embedded = preprocessTemplateEmbedded;
		}

		public void ApplyPreprocessTemplate(string Name, bool Embedded, object Pages)
		{
			PreprocessSettings s = PreprocessSettings.Of(this).With(ReadPreprocessTemplate(this, Name, Embedded));
			foreach (Page p in PagesOf(Pages))
				p.Preprocess(s);
		}
	}
}
