/*
 * Tests the custom-data store that documents and pages carry. Entries are keyed by type and name,
 * setting an existing name replaces its value, and stored bytes do not change with the caller's
 * array. Entries can be exported to files, imported from them, removed, and kept separately per
 * owner. A second test checks that invalid dropout colour weights are refused and leave the stored
 * ones unchanged.
 */
using System;
using System.IO;
using System.Text;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class CustomDataTests
	{
		[Fact]
		public void CustomDataIsKeptByNamePerTypeAndPerOwner()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), exported = Path.Combine(dir, "customer.txt"), source = Path.Combine(dir, "blob.bin");
			var bytes = new byte[] { 1, 2, 3 };
			document.CDSetData(CD_TYPE.CD_CUSTOM, "Customer", "ACME");
			document.CDSetData(CD_TYPE.CD_CUSTOM, "Bytes", bytes);
			// The same name again replaces the value rather than adding a third entry, so the
			// count stays 2 and Bytes sits at index 1.
			document.CDSetData(CD_TYPE.CD_CUSTOM, "Customer", "Globex");
			// Changing the caller's array afterwards must not reach the stored copy.
			bytes[0] = 9;
			Assert.Equal(2, document.CDCount(CD_TYPE.CD_CUSTOM));
			Assert.Equal(0, document.CDCount(CD_TYPE.CD_USERDICT));
			Assert.Equal("Bytes", document.CDName(CD_TYPE.CD_CUSTOM, 1));
			Assert.Equal(new byte[] { 1, 2, 3 }, document.CDGetData(CD_TYPE.CD_CUSTOM, "Bytes"));

			document.CDExport(CD_TYPE.CD_CUSTOM, "Customer", exported);
			Assert.Equal("Globex", File.ReadAllText(exported, Encoding.UTF8));
			File.WriteAllBytes(source, new byte[] { 7, 8 });
			document.CDImport(CD_TYPE.CD_FORMTEMPLATE, "Blob", source);
			Assert.Equal(new byte[] { 7, 8 }, document.CDGetData(CD_TYPE.CD_FORMTEMPLATE, "Blob"));
			// An imported entry remembers the full path of its source file.
			document.CDNameEx(CD_TYPE.CD_FORMTEMPLATE, 0, out string name, out string path);
			Assert.Equal(Path.GetFullPath(source), path);

			document.CDRemove(CD_TYPE.CD_CUSTOM, "Customer");
			Assert.Equal(1, document.CDCount(CD_TYPE.CD_CUSTOM));
			Assert.ThrowsAny<ArgumentException>(() => document.CDGetData(CD_TYPE.CD_CUSTOM, "Customer"));

			TestImage.LoadPages(document, "page");
			document.GetPages(out Pages pages);
			pages.GetItem(0, out Page page);
			// A page's store is separate from the document's: the same name holds different data
			// on each owner.
			page.CDSetData(CD_TYPE.CD_CUSTOM, "Bytes", "on the page");
			Assert.Equal("on the page", page.CDGetData(CD_TYPE.CD_CUSTOM, "Bytes"));
			Assert.Equal(new byte[] { 1, 2, 3 }, document.CDGetData(CD_TYPE.CD_CUSTOM, "Bytes"));
			page.CDRemove(CD_TYPE.CD_CUSTOM, "Bytes");
			Assert.Equal(0, page.CDCount(CD_TYPE.CD_CUSTOM));
			engine.Dispose();
		}

		[Fact]
		public void RejectedDropoutWeightsLeaveTheFormerOnes()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			document.SetDropoutColorWeights(1, 2, 3);
			// A negative weight and all three weights zero are both refused with
			// ArgumentOutOfRangeException.
			Assert.Throws<ArgumentOutOfRangeException>(() => document.SetDropoutColorWeights(-1, 5, 5));
			Assert.Throws<ArgumentOutOfRangeException>(() => document.SetDropoutColorWeights(0, 0, 0));
			document.GetDropoutColorWeights(out int red, out int green, out int blue);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { red, green, blue });
			engine.Dispose();
		}
	}
}
