/*
 * One test takes a user dictionary through its whole lifecycle. It creates a section of words,
 * saves it as XML and exports it as a list, then reopens and re-imports both. Next it embeds the
 * dictionary in a document and reopens it from there. Finally it checks that recognition reads a
 * tiny word that only the dictionary contains.
 */
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class UserDictionaryTests
	{
		/// <summary>
		/// The section key is an object: a name string here, or the section value returned by
		/// GetUserDictionary.
		/// </summary>
		static UDItems Items(UDSections sections, object section)
		{
			sections.GetItem(section, out UDSection found);
			found.GetUDItems(out UDItems items);
			return items;
		}

		[Fact]
		public void DictionaryKeepsItsWordsThroughSaveOpenExportImportAndTheDocument()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), file = Path.Combine(dir, "names.xml"), list = Path.Combine(dir, "names.txt");
			engine.GetUDManager(out UDManager dictionary);
			dictionary.Create();
			dictionary.GetUDSections(out UDSections sections);
			sections.Add("Names", out UDSection names);
			names.GetUDItems(out UDItems items);
			items.Add("Zeta", ITEMATTRIBUTE.ITA_CONFIDENT, out UDItem item);
			items.Add("Alpha", ITEMATTRIBUTE.ITA_NOTCONFIDENT, out item);
			// Adding words marks the dictionary dirty; by the second assert, saving and exporting
			// have cleared the flag.
			Assert.True(dictionary.IsDirty);
			dictionary.SaveAs(file);
			dictionary.Export(list, UDSAVESTYLE.UDS_SECTIONS);
			Assert.False(dictionary.IsDirty);

			dictionary.Close();
			// The sections collection fetched before Close stays live: it is empty after Close and
			// filled again after Open.
			Assert.Equal(0, sections.Count);
			dictionary.Open(file);
			// With two words, index 1 gives Alpha and index 2 gives Zeta, both here and after
			// import. So the test expects the items to come back as Alpha then Zeta, not in the
			// order they were added.
			Items(sections, "Names").GetItem(1, out UDItem first);
			Assert.Equal("Alpha", first.Value);
			Assert.Equal(ITEMATTRIBUTE.ITA_NOTCONFIDENT, first.Attribute);

			dictionary.Create();
			// The exported list lands in one section named "Imported", and each word keeps its
			// confidence attribute.
			dictionary.Import(list, false, "Imported");
			Assert.Equal(1, sections.Count);
			Items(sections, "Imported").GetItem(2, out UDItem second);
			Assert.Equal("Zeta", second.Value);
			Assert.Equal(ITEMATTRIBUTE.ITA_CONFIDENT, second.Attribute);

			Items(sections, "Imported").Add("clonk", ITEMATTRIBUTE.ITA_NONE, out item);
			// Saving with a document stores the dictionary inside it under "embedded".
			// SetUserDictionary records that name, the embedded flag and the section for
			// recognition.
			dictionary.SaveAs("embedded", document);
			document.SetUserDictionary("embedded", true, "Imported");
			dictionary.Close();
			document.GetUserDictionary(out string name, out bool embedded, out object section);
			dictionary.Open(name, embedded ? document : null);
			Assert.True(dictionary.Embedded);
			// Three items: Alpha, Zeta and the added clonk.
			Assert.Equal(3, Items(sections, section).Count);

			// Drawn this small, "clonk" is read as "clone" without the user dictionary.
			string image = TestImage.WriteText(Path.Combine(dir, "small.png"), 300, 100, 7, "clonk");
			document.LoadImage(image, -1, -1, out Page page);
			document.Recognize();
			// A non-null find result shows the recognized text contains the whole word "clonk".
			document.GetFindText(0, 0, "clonk", FINDTEXTFLAG.FTF_WHOLEWORD, 0, out SearchText search);
			Assert.NotNull(search.FindText(out FINDTEXTCONTEXT found));
			engine.Dispose();
		}
	}
}
