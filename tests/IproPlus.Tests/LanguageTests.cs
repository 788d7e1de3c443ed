/*
 * Checks recognition languages per document: supported and enabled characters, change events
 * carrying the language and its new state, recognition with one language enabled, and separate
 * language sets for each document. A second test expects that setting UILang to a language without
 * a translation throws and keeps the former value.
 */
using System;
using System.Collections.Generic;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class LanguageTests
	{
		[Fact]
		public void EnabledLanguagesOfADocumentDecideItsCharactersAndAreAnnounced()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			engine.GetDocuments(out Documents documents);
			documents.Add(out Document other);
			document.GetRecognitionLanguages(out RecognitionLanguages languages);
			var changes = new List<string>();
			languages.OnLanguageChanged += (language, enabled) => changes.Add(language + "=" + enabled);
			ushort[] chars = { 'A', 'ß', 'Ж' };
			Assert.Equal(new[] { true, true, true }, languages.SupportedCharacters(chars));

			// With every language off, none of the three test characters is enabled. Turning
			// German on enables A and ß but not Ж.
			languages.DisableAll();
			Assert.Equal(new[] { false, false, false }, languages.EnabledCharacters(chars));
			languages.GetItem(2, out RecognitionLanguage german);
			Assert.Equal(LANGUAGES.LANG_GER, german.ID);
			german.Enabled = true;
			Assert.Equal(new[] { true, true, false }, languages.EnabledCharacters(chars));
			// Only languages whose state changed are reported: English turning off during
			// DisableAll, then German turning on.
			Assert.Equal(new[] { "LANG_ENG=False", "LANG_GER=True" }, changes);

			// Tesseract has no Greek data here: the Latin letters are found, and come back rejected.
			german.Enabled = false;
			languages.GetItem(16, out RecognitionLanguage greek);
			greek.Enabled = true;
			TestImage.LoadPages(document, "HELLO");
			document.Recognize();
			document.GetStatistics(out Statistics statistics);
			Assert.Equal(5, statistics.RejectedCharNum);

			// The other document keeps its own set, in which only A of the three characters is
			// enabled.
			other.GetRecognitionLanguages(out RecognitionLanguages otherLanguages);
			Assert.Equal(new[] { true, false, false }, otherLanguages.EnabledCharacters(chars));
			otherLanguages.GetItem(2, out RecognitionLanguage otherGerman);
			Assert.False(otherGerman.Enabled);
			engine.Dispose();
		}

		[Fact]
		public void AUserInterfaceLanguageWithoutATranslationIsRejected()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			document.UILang = LANGUAGES.LANG_GER;
			Assert.Throws<ArgumentOutOfRangeException>(() => document.UILang = LANGUAGES.LANG_RUS);
			Assert.Equal(LANGUAGES.LANG_GER, document.UILang);
			engine.Dispose();
		}
	}
}
