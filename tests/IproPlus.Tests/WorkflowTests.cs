/*
 * These tests run OCR workflows through a document's WFHandler. One builds a workflow, sets its
 * save step and input, saves it, and loads and runs it in a second document while watching the
 * state and object events. Others run a hand-written workflow XML file in one call, and set
 * parameters and an image-file input on the handler itself. The last checks that an unknown step
 * class ID is accepted on load but stops the start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class WorkflowTests
	{
		[Fact]
		public void SavedWorkflowLoadsRecognizesAndWritesTheImageWords()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), file = Path.Combine(dir, "wf.xml"), output = Path.Combine(dir, "out.txt");
			string image = TestImage.Write(Path.Combine(dir, "page.png"), "HELLO WORLD");
			document.GetWFHandler(out WFHandler builder);
			// The test expects this flag value to create three steps, the one at index 2 being
			// SavePages.
			builder.CreateWF(1 | 1 << 4 | 1 << 8, "", "");
			builder.FinalizeWF(false, out WFDescInfo created);
			created.GetWFSteps(out WFSteps steps);
			steps.GetItem(2, out WFStep save);
			Assert.Equal(WFStepCLSIDs.CLSID_SavePages, save.ClassID);
			// The step indexer sets its parameters: the output file and the "Text" converter.
			save[WFStepParameters.SP_EXP_FILENAMEOUT] = output;
			save[WFStepParameters.SP_EXP_CONVERTERNAME] = "Text";
			// The file-name input object is part of the description, so SaveWF writes it along
			// with the steps.
			created.AddWFObject(WFObjectCLSIDs.CLSID_FileName, out WFObject input);
			input[WFObjectParameters.OP_FO_FILENAME] = image;
			builder.SaveWF(file);

			// Loading the file into a second document shows the saved file alone carries the
			// steps, parameters and input.
			engine.GetDocuments(out Documents documents);
			documents.Add(out Document other);
			other.GetWFHandler(out WFHandler handler);
			var states = new List<WFEXEC_STATE>();
			var written = new List<string>();
			handler.OnWorkflowStateChanged += (h, state) => states.Add(state);
			// Records each new object as its step number and file name. Exactly one entry is
			// expected, from step 2, naming the output file.
			handler.OnNewWorkflowObject += (h, o, step) => written.Add(step + " " + o[WFObjectParameters.OP_FO_FILENAME]);
			handler.LoadWF(file, out WFDescInfo loaded);
			Assert.Equal(3, loaded.StepCount);
			// The asserts run right after this returns and find the state FINISHED, so in this use
			// the call completes the run before returning.
			handler.StartWorkflow(true, WFPROCMODE.WFPROCMODE_PAGEBYPAGE, out WFProcInfo info);

			Assert.Equal(WFEXEC_STATE.WFEXEC_STATE_FINISHED, info.WFExecState);
			Assert.Equal(new[] { WFEXEC_STATE.WFEXEC_STATE_RUNNING, WFEXEC_STATE.WFEXEC_STATE_FINISHED }, states.ToArray());
			Assert.Equal(new[] { "2 " + output }, written);
			// For page 0, the last step run was step 2, an output step.
			Assert.Equal(2, info.PageProcType(0, out object type));
			Assert.Equal(WFSTEP_TYPE.WFSTEP_TYPE_OUTPUT, type);
			Assert.Contains("HELLO WORLD", File.ReadAllText(output));
			engine.Dispose();
		}

		[Fact]
		public void ExecuteWorkflowRunsAPlainWorkflowFile()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), file = Path.Combine(dir, "wf.xml"), output = Path.Combine(dir, "out.txt");
			string image = TestImage.Write(Path.Combine(dir, "page.png"), "GOOD MORNING");
			File.WriteAllText(file,
				"<workflow name='Plain'>" +
				"<step clsid='" + WFStepCLSIDs.CLSID_LoadImage + "' name='Load'/>" +
				"<step clsid='" + WFStepCLSIDs.CLSID_RecognizeImage + "' name='Read'/>" +
				"<step clsid='" + WFStepCLSIDs.CLSID_SavePages + "' name='Save'>" +
				"<param name='SP_EXP_FILENAMEOUT' value='" + output + "'/><param name='SP_EXP_CONVERTERNAME' value='Text'/></step>" +
				"<object clsid='" + WFObjectCLSIDs.CLSID_FileName + "' name='In'><param name='OP_FO_FILENAME' value='" + image + "'/></object>" +
				"</workflow>");

			// ExecuteWorkflow loads and runs the file in one call. The single page shows that the
			// Load step's image went into this document.
			document.ExecuteWorkflow(file);
			document.GetPages(out Pages pages);
			Assert.Equal(1, pages.Count);
			Assert.Contains("GOOD MORNING", File.ReadAllText(output));
			engine.Dispose();
		}

		[Fact]
		public void CreatedWorkflowReadsAnImageFileInputAndWritesTheOutputOfTheWorkflowParameters()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string dir = TestImage.Folder(), output = Path.Combine(dir, "out.txt");
			engine.GetImageFiles(out ImageFiles files);
			// The input here is an ImageFile from the engine rather than a file-name object in the
			// description.
			files.Add(TestImage.Write(Path.Combine(dir, "page.png"), "GOOD EVENING"), out ImageFile image);
			document.GetWFHandler(out WFHandler handler);
			handler.CreateWF(1 | 1 << 4 | 1 << 8, "", "");
			handler.FinalizeWF(false, out _);
			// Parameters set on the handler are expected to reach the SavePages step without
			// fetching it.
			handler.SetWFParam(WFStepParameters.SP_EXP_FILENAMEOUT, output);
			handler.SetWFParam(WFStepParameters.SP_EXP_CONVERTERNAME, "Text");
			handler.AddWFInput(image);
			handler.StartWorkflow(true, WFPROCMODE.WFPROCMODE_PAGEBYPAGE, out WFProcInfo info);
			Assert.Contains("GOOD EVENING", File.ReadAllText(output));
			engine.Dispose();
		}

		[Fact]
		public void UnknownStepClassIDStopsTheRun()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			string file = Path.Combine(TestImage.Folder(), "wf.xml");
			File.WriteAllText(file, "<workflow name='Odd'><step clsid='{00000000-0000-0000-0000-000000000001}' name='Mystery'/></workflow>");
			document.GetWFHandler(out WFHandler handler);
			var tokens = new List<string>();
			// Records every info message as its severity and token; exactly one error,
			// UNKNOWN_STEP, is expected.
			handler.OnWorkflowInfo += (h, severity, tag) => tokens.Add(severity + " " + tag.InfoToken);
			bool began = false;
			handler.OnWorkflowBegin += h => began = true;

			// Loading does not check the class IDs; the failure comes at start, before
			// OnWorkflowBegin would fire.
			handler.LoadWF(file, out WFDescInfo workflow);
			Assert.Throws<ArgumentException>(() => handler.StartWorkflow(true, WFPROCMODE.WFPROCMODE_PAGEBYPAGE, out WFProcInfo none));
			Assert.Equal(new[] { "WFSEVERITY_ERROR UNKNOWN_STEP" }, tokens);
			Assert.False(began);
			// Adding a step with the same ID to the loaded description fails at once.
			Assert.Throws<ArgumentException>(() => workflow.AddWFStep("{00000000-0000-0000-0000-000000000001}", out WFStep step));
			engine.Dispose();
		}
	}
}
