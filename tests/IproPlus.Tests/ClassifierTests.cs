/*
 * Exercises the document classifier. A project named Mail with two classes is filled with sample
 * files and one recognized page, trained, and then asked to classify new text and a new file. The
 * Project helper must run before any samples are added, since it creates the classes the samples
 * go into. Train followed by WaitForTrained must come before any classification: the second test
 * expects InvalidOperationException while Trained is still false.
 */
using System;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class ClassifierTests
	{
		/// <summary>
		/// Writes the text to dir/name.txt, replacing any earlier file of that name, and returns
		/// the path so it can go straight into AddFile.
		/// </summary>
		static string Text(string dir, string name, string text)
		{
			string file = Path.Combine(dir, name + ".txt");
			File.WriteAllText(file, text);
			return file;
		}

		/// <summary>
		/// Creates the project through the engine's project collection, passing null as the second
		/// argument, and adds the Invoice and Letter classes.
		/// </summary>
		static DocumentClassifierProject Project(Engine engine, out DocumentClassifierClass invoices, out DocumentClassifierClass letters)
		{
			engine.GetDocumentClassifierProjects(out DocumentClassifierProjects projects);
			projects.Add("Mail", null, out DocumentClassifierProject project);
			project.Add("Invoice", out invoices);
			project.Add("Letter", out letters);
			return project;
		}

		[Fact]
		public void TrainedProjectPutsEachInputInItsClass()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder();
			DocumentClassifierProject project = Project(engine, out DocumentClassifierClass invoices, out DocumentClassifierClass letters);
			invoices.AddFile(Text(dir, "i1", "Invoice number 1001. Total amount due: 250. Payment within 30 days."), 0, out DocumentClassifierDocument doc);
			invoices.AddFile(Text(dir, "i2", "Invoice for services. Amount due on receipt, total including tax."), 0, out doc);
			letters.AddFile(Text(dir, "l1", "Dear Anna, thank you for your kind letter. Best wishes to the family."), 0, out doc);
			// A letter sample can also be a page: an image of rendered text is loaded and the page
			// itself is added, so each class ends with two samples, as the counts below check.
			document.LoadImage(TestImage.Write(Path.Combine(dir, "l2.png"), "DEAR FRIEND THANK YOU FOR THE LOVELY LETTER"), -1, -1, out Page page);
			letters.AddPage(page, out doc);
			Assert.Equal(2, invoices.Count);
			Assert.Equal(2, letters.Count);

			project.Train(true);
			Assert.True(project.WaitForTrained());
			// The result array holds one entry per class, two here.
			project.ClassifyText("Please pay the total amount due on this invoice", out DocumentClassifierClass predicted, out int confidence, out DOCCLASSIFICATIONINFO[] result, out bool confident);
			Assert.Equal("Invoice", predicted.Name);
			Assert.Equal(2, result.Length);
			// GetDecision compares the predicted class with the expected one at a threshold. With
			// threshold 0, a match gives CORRECT and a mismatch gives MISCLASSIFIED.
			Assert.Equal(DCMatchDecision.DCMD_CORRECT, project.GetDecision(predicted, invoices, confidence, 0));
			Assert.Equal(DCMatchDecision.DCMD_MISCLASSIFIED, project.GetDecision(predicted, letters, confidence, 0));

			project.ClassifyFile(Text(dir, "query", "What a lovely friend"), 0, out predicted, out confidence, out result, out confident);
			Assert.Equal("Letter", predicted.Name);
			Assert.Equal(DCMatchDecision.DCMD_CORRECT, project.GetDecision(predicted, letters, confidence, 0));
			// Raising the threshold one above the returned confidence turns a right prediction
			// into a false negative, e.g. confidence 70 against threshold 71.
			Assert.Equal(DCMatchDecision.DCMD_FALSENEGATIVE, project.GetDecision(predicted, letters, confidence, confidence + 1));
			engine.Dispose();
		}

		[Fact]
		public void ClassifyingBeforeTrainingFails()
		{
			using (var engine = new Engine())
			{
				string dir = TestImage.Folder();
				DocumentClassifierProject project = Project(engine, out DocumentClassifierClass invoices, out DocumentClassifierClass letters);
				invoices.AddFile(Text(dir, "i", "Invoice total amount due"), 0, out DocumentClassifierDocument doc);
				letters.AddFile(Text(dir, "l", "Dear friend, best wishes"), 0, out doc);
				Assert.False(project.Trained);
				Assert.Throws<InvalidOperationException>(() => project.ClassifyText("Invoice total", out DocumentClassifierClass predicted, out int confidence, out DOCCLASSIFICATIONINFO[] result, out bool confident));
			}
		}
	}
}
