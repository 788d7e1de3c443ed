// The engine's stand-in: the language catalogue with alphabets, a document's recognition languages, spell and UI languages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A language of the catalogue: its names and codes, tesseract's code and its alphabet.
	/// </summary>
	public class LanguageInfo
	{
		public LANGUAGES ID;
		public string Name, Native, Iso1, Iso2B, Iso3, Win, Tesseract;
		public int WinLangID;
		public BASIC_LANGUAGE_CHARSET Charset;
		public bool UI;
		/// <summary>The letters of the language beyond the digits and punctuation that all share.</summary>
		public string Letters;

		const string Latin = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
		const string Common = " \t\r\n0123456789!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";

		static LanguageInfo L(LANGUAGES id, string name, string native, string iso1, string iso2B, string iso3, string win, int lcid, string letters, bool ui,
			BASIC_LANGUAGE_CHARSET charset = BASIC_LANGUAGE_CHARSET.BLC_LATIN)
		{
			return new LanguageInfo
			{
				ID = id, Name = name, Native = native, Iso1 = iso1, Iso2B = iso2B, Iso3 = iso3, Tesseract = iso3, Win = win, WinLangID = lcid,
				Letters = (charset == BASIC_LANGUAGE_CHARSET.BLC_LATIN ? Latin : "") + letters, UI = ui, Charset = charset,
			};
		}

		static string Range(char from, char to) => new string(Enumerable.Range(from, to - from + 1).Select(c => (char) c).ToArray());

		public static readonly LanguageInfo[] All =
		{
			L(LANGUAGES.LANG_ENG, "English", "English", "en", "eng", "eng", "ENU", 0x0409, "", true),
			L(LANGUAGES.LANG_GER, "German", "Deutsch", "de", "ger", "deu", "DEU", 0x0407, "ÄÖÜäöüß", true),
			L(LANGUAGES.LANG_FRE, "French", "Français", "fr", "fre", "fra", "FRA", 0x040C, "ÀÂÆÇÈÉÊËÎÏÔŒÙÛÜŸàâæçèéêëîïôœùûüÿ", true),
			L(LANGUAGES.LANG_SPA, "Spanish", "Español", "es", "spa", "spa", "ESN", 0x0C0A, "ÁÉÍÑÓÚÜáéíñóúü¡¿", true),
			L(LANGUAGES.LANG_ITA, "Italian", "Italiano", "it", "ita", "ita", "ITA", 0x0410, "ÀÈÉÌÍÎÒÓÙÚàèéìíîòóùú", true),
			L(LANGUAGES.LANG_DUT, "Dutch", "Nederlands", "nl", "dut", "nld", "NLD", 0x0413, "ÉËÏÓÖÜÈÀéëïóöüèà", true),
			L(LANGUAGES.LANG_POR, "Portuguese", "Português", "pt", "por", "por", "PTG", 0x0816, "ÀÁÂÃÇÉÊÍÓÔÕÚàáâãçéêíóôõú", true),
			L(LANGUAGES.LANG_SWE, "Swedish", "Svenska", "sv", "swe", "swe", "SVE", 0x041D, "ÅÄÖåäö", false),
			L(LANGUAGES.LANG_DAN, "Danish", "Dansk", "da", "dan", "dan", "DAN", 0x0406, "ÆØÅæøå", false),
			L(LANGUAGES.LANG_NOR, "Norwegian", "Norsk", "no", "nor", "nor", "NOR", 0x0414, "ÆØÅæøå", false),
			L(LANGUAGES.LANG_FIN, "Finnish", "Suomi", "fi", "fin", "fin", "FIN", 0x040B, "ÅÄÖåäöŠšŽž", false),
			L(LANGUAGES.LANG_POL, "Polish", "Polski", "pl", "pol", "pol", "PLK", 0x0415, "ĄĆĘŁŃÓŚŹŻąćęłńóśźż", false),
			L(LANGUAGES.LANG_CZE, "Czech", "Čeština", "cs", "cze", "ces", "CSY", 0x0405, "ÁČĎÉĚÍŇÓŘŠŤÚŮÝŽáčďéěíňóřšťúůýž", false),
			L(LANGUAGES.LANG_HUN, "Hungarian", "Magyar", "hu", "hun", "hun", "HUN", 0x040E, "ÁÉÍÓÖŐÚÜŰáéíóöőúüű", false),
			L(LANGUAGES.LANG_RUS, "Russian", "Русский", "ru", "rus", "rus", "RUS", 0x0419, Range('А', 'я') + "Ёё", false, BASIC_LANGUAGE_CHARSET.BLC_CYRILLIC),
			L(LANGUAGES.LANG_GRE, "Greek", "Ελληνικά", "el", "gre", "ell", "ELL", 0x0408, Range('Α', 'Ρ') + Range('Σ', 'Ω') + Range('α', 'ω') + "ΆΈΉΊΌΎΏάέήίόύώϊϋΐΰ", false, BASIC_LANGUAGE_CHARSET.BLC_GREEK),
		};

		public static LanguageInfo Of(LANGUAGES id) => All.FirstOrDefault(l => l.ID == id) ?? throw new ArgumentOutOfRangeException("Language", id, "The engine has no such language.");

		/// <summary>The language's bit in the flag word of the Kernel.Languages setting.</summary>
		public static int Bit(LANGUAGES id) => 1 << (int) id;

		public bool Supports(char c) => Common.IndexOf(c) >= 0 || Letters.IndexOf(c) >= 0;

		/// <summary>Whether tesseract has this language's data installed.</summary>
		public bool Installed => TesseractProbe.Languages.Contains(Tesseract);
	}

	/// <summary>
	/// What the installed tesseract program offers: its version and its languages (asked once).
	/// </summary>
	static class TesseractProbe
	{
		static string versionOutput;
		static HashSet<string> languages;

		/// <summary>Runs tesseract with the arguments; null when it cannot be started.</summary>
		public static string Run(string arguments, out int exitCode)
		{
			exitCode = -1;
			try
			{
				var info = new ProcessStartInfo("tesseract", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
				using (Process p = Process.Start(info))
				{
					var err = p.StandardError.ReadToEndAsync();
					string output = p.StandardOutput.ReadToEnd() + err.Result;
					p.WaitForExit();
					exitCode = p.ExitCode;
					return output;
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
				return null;
			}
		}

		public static HashSet<string> Languages
		{
			get
			{
				if (languages == null)
				{
					string output = Run("--list-langs", out int code) ?? "";
					languages = new HashSet<string>(output.Split('\n').Skip(1).Select(s => s.Trim()).Where(s => s.Length > 0 && code == 0));
				}
				return languages;
			}
		}

		/// <summary>Tesseract's version as major·10000 + minor·100 + patch; 0 when it cannot be started, -1 when it reports none.</summary>
		public static int Version
		{
			get
			{
				versionOutput = versionOutput ?? Run("--version", out _) ?? "";
				var m = System.Text.RegularExpressions.Regex.Match(versionOutput, @"tesseract\s+v?(\d+)\.(\d+)(?:\.(\d+))?");
				if (!m.Success)
					return versionOutput.Length == 0 ? 0 : -1;
				return int.Parse(m.Groups[1].Value) * 10000 + int.Parse(m.Groups[2].Value) * 100 + (m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0);
			}
		}
	}

	/// <summary>
	/// A document's recognition languages (one-based); Enabled is the document's Kernel.Languages
	/// setting and a change fires LanguageChanged.
	/// </summary>
	public class RecognitionLanguages : ItemList<IRecognitionLanguage>, IRecognitionLanguages
	{
		internal readonly Document document;

		public RecognitionLanguages(Document document) : base(1)
		{
			this.document = document;
			foreach (LanguageInfo l in LanguageInfo.All)
				items.Add(new RecognitionLanguage(this, l));
		}

		public IEngine Engine => document.engine;
		public IDocument Document => document;

		internal int Mask
		{
			get => (int) document.Settings.GetSettingValue("Kernel.Languages", -1);
			set
			{
				int old = Mask;
				document.Settings.SetSettingValue("Kernel.Languages", -1, value);
				foreach (LanguageInfo l in LanguageInfo.All.Where(l => ((old ^ value) & LanguageInfo.Bit(l.ID)) != 0))
					Fire<IRecognitionLanguagesEvents>(s => s.FireLanguageChanged(l.ID, (value & LanguageInfo.Bit(l.ID)) != 0));
			}
		}

		public void DisableAll() => Mask = 0;
		public void EnableAll() => Mask = LanguageInfo.All.Aggregate(0, (a, l) => a | LanguageInfo.Bit(l.ID));

		/// <summary>For each character, whether some language of the engine has it.</summary>
		public bool[] SupportedCharacters(ushort[] Characters) => Characters.Select(c => LanguageInfo.All.Any(l => l.Supports((char) c))).ToArray();

		/// <summary>For each character, whether some enabled language has it.</summary>
		public bool[] EnabledCharacters(ushort[] Characters)
		{
			var enabled = document.EnabledLanguages();
			return Characters.Select(c => enabled.Any(l => l.Supports((char) c))).ToArray();
		}
	}

	public class RecognitionLanguage : IRecognitionLanguage
	{
		readonly RecognitionLanguages owner;
		internal readonly LanguageInfo info;

		public RecognitionLanguage(RecognitionLanguages owner, LanguageInfo info)
		{
			this.owner = owner;
			this.info = info;
		}

		public LANGUAGES ID => info.ID;
		public string Name => info.Name;
		public string Name_639_1 => info.Iso1;
		public string Name_639_2B => info.Iso2B;
		public string Name_639_3 => info.Iso3;
		public string Name_Win => info.Win;
		/// <summary>The machine-print module when tesseract has the language's data.</summary>
		public RM_FLAGS UsableModule => info.Installed ? RM_FLAGS.RM_FLAG_MACHINEPRINT : RM_FLAGS.RM_FLAG_NONE;
		public BASIC_LANGUAGE_CHARSET LanguageGroup => info.Charset;
		public CONTINENT Continent => CONTINENT.CONTINENT_EUROPE;
		public int WinLangID => info.WinLangID;
		public IEngine Engine => owner.Engine;
		public IDocument Document => owner.document;

		public bool Enabled
		{
			get => (owner.Mask & LanguageInfo.Bit(info.ID)) != 0;
			set => owner.Mask = value ? owner.Mask | LanguageInfo.Bit(info.ID) : owner.Mask & ~LanguageInfo.Bit(info.ID);
		}
	}

	public class SpellLanguages : ItemList<ISpellLanguage>, ISpellLanguages
	{
		readonly Engine engine;

		public SpellLanguages(Engine engine)
		{
			this.engine = engine;
			foreach (LanguageInfo l in LanguageInfo.All)
				items.Add(new SpellLanguage(engine, l.ID));
		}

		public IEngine Engine => engine;
	}

	public class SpellLanguage : ISpellLanguage
	{
		readonly Engine engine;

		public SpellLanguage(Engine engine, LANGUAGES id)
		{
			this.engine = engine;
			ID = id;
		}

		public LANGUAGES ID { get; }
		public IEngine Engine => engine;
	}

	/// <summary>The languages that the user interface may use; a language's name is given in that language.</summary>
	public class UILanguages : ItemList<IUILanguage>, IUILanguages
	{
		readonly Engine engine;

		public UILanguages(Engine engine)
		{
			this.engine = engine;
			foreach (LanguageInfo l in LanguageInfo.All.Where(l => l.UI))
				items.Add(new UILanguage(engine, l));
		}

		public IEngine Engine => engine;
	}

	public class UILanguage : IUILanguage
	{
		readonly Engine engine;
		readonly LanguageInfo info;

		public UILanguage(Engine engine, LanguageInfo info)
		{
			this.engine = engine;
			this.info = info;
		}

		public LANGUAGES ID => info.ID;
		public string Name => info.Native;
		public IEngine Engine => engine;
		public string Name_639_2B => info.Iso2B;
	}
}
