// The engine's stand-in: a document's setting manager and the document members kept in its settings and custom data.
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document
	{
		SettingManager settingManager;
		RecognitionLanguages recognitionLanguages;
		BarcodeTypes barcodeTypes;
		VerticalDictionaries verticalDictionaries;
		readonly CustomData customData = new CustomData();
		readonly Dictionary<DOCUMENT_PROPERTY, string> properties = new Dictionary<DOCUMENT_PROPERTY, string>();
		IImageInfo thumbnailInfo;
		uint thumbnailColor;

		/// <summary>The document's own settings, starting from the engine's.</summary>
		internal SettingManager Settings
		{
			get
			{
				if (settingManager == null)
				{
					var m = new IproPlusEngine.SettingManager(engine) { document = this };
					engine.SettingManager.CopySetting("", m, true);
					settingManager = m;
				}
				return settingManager;
			}
		}

		public ISettingManager SettingManager => Settings;
		public IRecognitionLanguages RecognitionLanguages => recognitionLanguages ??= new IproPlusEngine.RecognitionLanguages(this);
		public IBarcodeTypes BarcodeTypes => barcodeTypes ??= new IproPlusEngine.BarcodeTypes(this);
		public IVerticalDictionaries VerticalDictionaries => verticalDictionaries ??= new IproPlusEngine.VerticalDictionaries(this);

		/// <summary>The enabled recognition languages, in catalogue order.</summary>
		internal List<LanguageInfo> EnabledLanguages()
		{
			int mask = (int) Settings.GetSettingValue("Kernel.Languages", -1);
			return LanguageInfo.All.Where(l => (mask & LanguageInfo.Bit(l.ID)) != 0).ToList();
		}

		/// <summary>
		/// The enabled languages as tesseract's language argument ("eng+deu"), leaving out those
		/// whose data tesseract lacks; "eng" when none is left, to find the words (see Reject).
		/// </summary>
		public string TesseractLanguages()
		{
			string[] codes = EnabledLanguages().Where(l => l.Installed).Select(l => l.Tesseract).ToArray();
			return codes.Length == 0 ? "eng" : string.Join("+", codes);
		}

		/// <summary>Substitutes the rejection symbol for the letters of the word that no enabled language has; such a word is rejected (confidence 0).</summary>
		internal void Reject(Word w)
		{
			List<LanguageInfo> enabled = EnabledLanguages();
			string text = string.Concat(w.Text.Select(c => !char.IsLetter(c) || enabled.Any(l => l.Supports(c)) ? c.ToString() : RejectionSymbol));
			if (text != w.Text)
			{
				w.Text = text;
				w.Confidence = 0;
			}
		}

		/// <summary>One of the spell languages (the Kernel.SpellLanguage setting).</summary>
		public LANGUAGES SpellLanguage
		{
			get => (LANGUAGES) (int) Settings.GetSettingValue("Kernel.SpellLanguage", -1);
			set => Settings.SetSettingValue("Kernel.SpellLanguage", -1, (int) value);
		}

		/// <summary>One of the UI languages (the Kernel.UILanguage setting).</summary>
		public LANGUAGES UILang
		{
			get => (LANGUAGES) (int) Settings.GetSettingValue("Kernel.UILanguage", -1);
			set => Settings.SetSettingValue("Kernel.UILanguage", -1, (int) value);
		}

		public void SetUserDictionary(string Name, bool Embedded, object SectionName)
		{
			Settings.SetSettingValue("Kernel.Dictionary.UserDictionary", -1, Name ?? "");
			Settings.SetSettingValue("Kernel.Dictionary.UserDictionaryEmbedded", -1, Embedded);
			Settings.SetSettingValue("Kernel.Dictionary.UserDictionarySection", -1, Arg.Given(SectionName) ? Convert.ToString(SectionName) : "");
		}

		public void GetUserDictionary(out string Name, out bool Embedded, out object SectionName)
		{
			Name = (string) Settings.GetSettingValue("Kernel.Dictionary.UserDictionary", -1);
			Embedded = (bool) Settings.GetSettingValue("Kernel.Dictionary.UserDictionaryEmbedded", -1);
			SectionName = Settings.GetSettingValue("Kernel.Dictionary.UserDictionarySection", -1);
		}

		public void SetTrainingData(string Name, bool Embedded)
		{
			Settings.SetSettingValue("Kernel.OCR.TrainingData", -1, Name ?? "");
			Settings.SetSettingValue("Kernel.OCR.TrainingDataEmbedded", -1, Embedded);
		}

		public void GetTrainingData(out string Name, out bool Embedded)
		{
			Name = (string) Settings.GetSettingValue("Kernel.OCR.TrainingData", -1);
			Embedded = (bool) Settings.GetSettingValue("Kernel.OCR.TrainingDataEmbedded", -1);
		}

		/// <summary>The weights of red, green and blue in a colour's brightness (the Kernel.Image.DropoutWeights setting); none may be negative.</summary>
		public void SetDropoutColorWeights(int Red, int Green, int Blue)
		{
			if (Red < 0 || Green < 0 || Blue < 0 || Red + Green + Blue == 0)
				throw new ArgumentOutOfRangeException("Red", "The weights must not be negative and not all zero.");
			Settings.SetSettingValue("Kernel.Image.DropoutWeights", -1, new[] { Red, Green, Blue });
		}

		public void GetDropoutColorWeights(out int Red, out int Green, out int Blue)
		{
			var w = (int[]) Settings.GetSettingValue("Kernel.Image.DropoutWeights", -1);
			Red = w[0];
			Green = w[1];
			Blue = w[2];
		}

		public void SetThumbnailImgInfo(IImageInfo Info, uint Color)
		{
			thumbnailInfo = Info;
			thumbnailColor = Color;
		}

		public void GetThumbnailImgInfo(out IImageInfo Info, out uint Color)
		{
			Info = thumbnailInfo;
			Color = thumbnailColor;
		}

		public string GetDocumentProperty(DOCUMENT_PROPERTY Type) => properties.TryGetValue(Type, out string v) ? v : "";
		public void SetDocumentProperty(DOCUMENT_PROPERTY Type, string Value) => properties[Type] = Value ?? "";

		public void CDImport(CD_TYPE Type, string Name, string FileName) => customData.Import(Type, Name, FileName);
		public void CDExport(CD_TYPE Type, string Name, string FileName) => customData.Export(Type, Name, FileName);
		public void CDRemove(CD_TYPE Type, string Name) => customData.Remove(Type, Name);
		public int CDCount(CD_TYPE Type) => customData.Count(Type);
		public string CDName(CD_TYPE Type, int Index) => customData.Name(Type, Index);
		public void CDNameEx(CD_TYPE Type, int Index, out string Name, out string FullPath) => customData.NameEx(Type, Index, out Name, out FullPath);
		public void CDSetData(CD_TYPE Type, string Name, object Data) => customData.Set(Type, Name, Data);
		public object CDGetData(CD_TYPE Type, string Name) => customData.Get(Type, Name);
	}
}
