// The engine's stand-in: a document's workflow handler, which runs workflow steps through the document's own operations, and its processing info.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// Creates, loads, saves and runs workflows on its document. A run loads the input files
	/// (objects of class CLSID_FileName, OP_FO_FILENAME, optional OP_FO_PAGES) with LoadImage,
	/// then, for the pages added (AddPageByIndex, AddPagesByState) and loaded, preprocesses,
	/// zones, recognizes, proofreads (reports words under 60% confidence), marks text, classifies
	/// (with the project file SP_CLS_PROJECT) and saves with ConvertResults (SP_EXP_FILENAMEOUT
	/// with SP_EXP_CONVERTERNAME; the last save step, or the end of a workflow without one, also
	/// writes the AddWFOutput files). Page steps in a row run page by page or step by step
	/// (WFPROCMODE). Stop and pause take effect between pages.
	/// </summary>
	public class WFHandler : EventSource, IWFHandler
	{
		public readonly Document document;
		readonly Engine engine;
		readonly Dictionary<string, (object value, bool force)> tempParams = new Dictionary<string, (object, bool)>();
		readonly Dictionary<int, UISTEP_IVMODE> uiModes = new Dictionary<int, UISTEP_IVMODE>();
		readonly WFProcInfo procInfo;
		readonly WFProgress progress = new WFProgress();
		WFDescInfo current, pending;
		IEnumerator<bool> runner;
		Thread thread;
		volatile bool stop, pause;
		bool sync;

		/// <summary>The pages that the workflow processes: those added and those its load steps loaded.</summary>
		public readonly List<Page> Pages = new List<Page>();
		/// <summary>The pages that the run loaded, in order.</summary>
		public readonly List<Page> newPages = new List<Page>();
		/// <summary>The index of the step that processed each page last.</summary>
		public readonly Dictionary<Page, int> lastStep = new Dictionary<Page, int>();
		public WFEXEC_STATE state;
		public int busyStep = -1, activeUIStep = -1;
		public Page busyPage;

		public WFHandler(Document document)
		{
			this.document = document;
			engine = document.engine;
			procInfo = new WFProcInfo(this);
		}

		public bool Running => state == WFEXEC_STATE.WFEXEC_STATE_RUNNING;
		public int WFHOption { get; set; }
		public IntPtr WindowHandle { get; set; }
		public IWFProcInfo WFProcInfo => procInfo;
		public IWFProgress WFProgress => progress;
		public IWFDescInfo WFDescInfo => Current;

		public WFDescInfo Current => current ?? throw new InvalidOperationException("The handler has no workflow; create or load one first.");

		public void SetTempParam(string Name, object Value, bool ForceUse) => tempParams[Name] = (Value, ForceUse);
		public object GetTempParam(string Name) => tempParams.TryGetValue(Name, out var p) ? p.value : throw new ArgumentException("No temporary parameter \"" + Name + "\".", "Name");
		public void ClearTempParams() => tempParams.Clear();

		public void SetWFParam(string Name, object Value) => Current.wfParams[Name] = Value;
		public object GetWFParam(string Name) => Current.wfParams.TryGetValue(Name, out object v) ? v : throw new ArgumentException("The workflow has no parameter \"" + Name + "\".", "Name");

		/// <summary>A step's parameter as the run uses it: the workflow parameter of that name first (as QueryWFParam), else the step's; null when neither has it.</summary>
		object Param(WFStep step, string Name) => Current.wfParams.TryGetValue(Name, out object v) ? v : step.Has(Name) ? step[Name] : null;

		/// <summary>Makes wf the handler's workflow, with no pages or interventions of an earlier one.</summary>
		IWFDescInfo Use(WFDescInfo wf)
		{
			if (Running)
				throw new InvalidOperationException("A workflow is running.");
			current = wf;
			runner = null;
			state = WFEXEC_STATE.WFEXEC_STATE_IDLE;
			Pages.Clear();
			newPages.Clear();
			lastStep.Clear();
			uiModes.Clear();
			return wf;
		}

		/// <summary>
		/// Prepares a workflow with the steps whose bits WFType sets (bit i = WFStep.Known[i]); the
		/// first step takes the InLinkTypeIID, the last gives the OutLinkTypeIID. FinalizeWF makes it the handler's.
		/// </summary>
		public void CreateWF(int WFType, string InLinkTypeIID, string OutLinkTypeIID)
		{
			var wf = new WFDescInfo(engine, this, WFORIGIN.WFORIGIN_CREATED);
			for (int i = 0; i < WFStep.Known.Length; i++)
				if ((WFType >> i & 1) != 0)
					wf.steps.list.Add(new WFStep(engine, WFStep.Known[i].clsid));
			if (wf.StepCount == 0 || WFType >> WFStep.Known.Length != 0)
				throw new ArgumentException("The workflow type 0x" + WFType.ToString("X") + " names no known steps only.", "WFType");
			((WFStep) wf.steps.list[0]).iid = InLinkTypeIID ?? "";
			((WFStep) wf.steps.list.Last()).iid = OutLinkTypeIID ?? "";
			pending = wf;
		}

		/// <summary>
		/// Makes the workflow that CreateWF prepared (else the current one) final, setting the
		/// temporary parameters (all when ApplyTempParams, else the forced ones) on the steps and
		/// objects that have them, or as workflow parameters where none has.
		/// </summary>
		public IWFDescInfo FinalizeWF(bool ApplyTempParams)
		{
			WFDescInfo wf = pending ?? Current;
			foreach (var t in tempParams.Where(t => ApplyTempParams || t.Value.force))
			{
				var owners = wf.StepList.Cast<WFItem>().Concat(wf.ObjectList).Where(x => x.Has(t.Key)).ToList();
				owners.ForEach(x => x[t.Key] = t.Value.value);
				if (owners.Count == 0)
					wf.wfParams[t.Key] = t.Value.value;
			}
			if (pending == null)
				return wf;
			pending = null;
			return Use(wf);
		}

		public IWFDescInfo CreateNewWF() => Use(new WFDescInfo(engine, this, WFORIGIN.WFORIGIN_NEW));
		public IWFDescInfo LoadWF(string FileName) => Use(IproPlusEngine.WFDescInfo.Load(engine, this, FileName));
		public void SaveWF(string FileName) => Current.Save(FileName, "");

		public void UIStepIntervention(int StepIndex, UISTEP_IVMODE Mode)
		{
			_ = Current.steps[StepIndex];
			if (!Enum.IsDefined(typeof(UISTEP_IVMODE), Mode))
				throw new ArgumentException("Unknown intervention mode " + Mode + ".", "Mode");
			uiModes[StepIndex] = Mode;
		}

		void AddPage(Page p)
		{
			if (!Pages.Contains(p))
				Pages.Add(p);
		}

		/// <summary>Adds the document's pages whose state has all flags of the first set and none of the second.</summary>
		public void AddPagesByState(int PageStateFlagSet, int PageStateFlagNotSet)
		{
			foreach (Page p in document.pageList.Where(p => (p.State & PageStateFlagSet) == PageStateFlagSet && (p.State & PageStateFlagNotSet) == 0))
				AddPage(p);
		}

		public void AddPageByIndex(int PageIndex) => AddPage((Page) document.pages[PageIndex]);

		/// <summary>
		/// InputObj is an image file name, an image file or a page of the document; ImgPageList
		/// the zero-based images of the file to load (all when not given).
		/// </summary>
		public void AddWFInput(object InputObj, object ImgPageList)
		{
			if (InputObj is IPage page)
			{
				AddPage((Page) document.pages.ItemByUniqueID(page.UniqueID));
				return;
			}
			string file = InputObj as string ?? (InputObj as IImageFile)?.FileName;
			if (string.IsNullOrEmpty(file))
				throw new ArgumentException("The input is no file name, image file or page.", "InputObj");
			var o = new WFObject(engine, WFObjectCLSIDs.CLSID_FileName, null, true);
			o[WFObjectParameters.OP_FO_FILENAME] = file;
			if (Arg.Given(ImgPageList))
				o[WFObjectParameters.OP_FO_PAGES] = ImgPageList is System.Collections.IEnumerable list
					? list.Cast<object>().Select(Convert.ToInt32).ToArray() : new[] { Convert.ToInt32(ImgPageList) };
			Current.objects.list.Add(o);
		}

		public void AddWFOutput(string FileName, string ConverterName)
		{
			var o = new WFObject(engine, WFObjectCLSIDs.CLSID_OutputFile, null, true);
			o[WFObjectParameters.OP_FO_FILENAME] = FileName;
			o[WFObjectParameters.OP_OF_CONVERTERNAME] = ConverterName;
			Current.objects.list.Add(o);
		}

		/// <summary>True for a step class that the stand-in runs, with an empty IID or one of the engine's link types.</summary>
		public bool QueryStepSupport(string clsid, string IID)
		{
			if (WFStep.KnownIndex(clsid) < 0)
				return false;
			for (var links = engine.Links.GetEnumerator(); !string.IsNullOrEmpty(IID) && links.MoveNext(); )
				if (string.Equals(((ILink) links.Current).IID, IID, StringComparison.OrdinalIgnoreCase))
					return true;
			return string.IsNullOrEmpty(IID);
		}

		public void RemoveAllWFObjects() => Current.objects.list.Clear();

		void SetState(WFEXEC_STATE s)
		{
			state = s;
			Fire<IWFHandlerEvents>(x => x.FireWorkflowStateChanged(this, s));
		}

		/// <summary>Adds an information tag to the workflow and tells the sinks.</summary>
		WFInfoTag Tag(WFSEVERITY severity, string token, int code, string text, WFStep step, WFObject obj = null)
		{
			var t = new WFInfoTag(engine, severity, token, code, text, step, obj);
			Current.tags.list.Add(t);
			Fire<IWFHandlerEvents>(x => x.FireWorkflowInfo(this, severity, t));
			return t;
		}

		/// <summary>
		/// Runs the workflow (or resumes a paused run) on this thread (SyncMode; errors are then
		/// thrown) or on another one. A step of an unknown class stops the run before it begins.
		/// </summary>
		public IWFProcInfo StartWorkflow(bool SyncMode, WFPROCMODE procMode)
		{
			WFDescInfo wf = Current;
			if (Running)
				throw new InvalidOperationException("The workflow is running already.");
			if (state != WFEXEC_STATE.WFEXEC_STATE_PAUSED || runner == null)
			{
				WFStep unknown = wf.StepList.FirstOrDefault(s => WFStep.KnownIndex(s.ClassID) < 0);
				if (unknown != null)
				{
					Tag(WFSEVERITY.WFSEVERITY_ERROR, "UNKNOWN_STEP", unchecked((int) 0x80070057), "Unknown step class ID " + unknown.ClassID + " (\"" + unknown.Name + "\").", unknown);
					throw new ArgumentException("The workflow step \"" + unknown.Name + "\" has an unknown class ID " + unknown.ClassID + ".");
				}
				wf.tags.list.Clear();
				Pages.RemoveAll(newPages.Contains);
				newPages.Clear();
				lastStep.Clear();
				foreach (WFStep s in wf.StepList)
				{
					s.state = WFEXEC_STATE.WFEXEC_STATE_IDLE;
					s.lastPage = null;
				}
				runner = Plan(wf, procMode).GetEnumerator();
				Fire<IWFHandlerEvents>(x => x.FireWorkflowBegin(this));
			}
			stop = pause = false;
			sync = SyncMode;
			SetState(WFEXEC_STATE.WFEXEC_STATE_RUNNING);
			if (SyncMode)
				Loop();
			else
				(thread = new Thread(Loop) { IsBackground = true }).Start();
			return procInfo;
		}

		void Loop()
		{
			try
			{
				while (true)
				{
					if (stop)
					{
						End(WFEXEC_STATE.WFEXEC_STATE_STOPPED);
						return;
					}
					if (pause)
					{
						SetState(WFEXEC_STATE.WFEXEC_STATE_PAUSED);
						return;
					}
					if (!runner.MoveNext())
					{
						End(WFEXEC_STATE.WFEXEC_STATE_FINISHED);
						return;
					}
				}
			}
			catch (Exception e)
			{
				WFStep step = busyStep >= 0 ? (WFStep) Current.steps[busyStep] : null;
				if (step != null)
					step.state = WFEXEC_STATE.WFEXEC_STATE_FAILED;
				busyStep = activeUIStep = -1;
				busyPage = null;
				Tag(WFSEVERITY.WFSEVERITY_ERROR, "STEP_FAILED", e.HResult, e.Message, step);
				End(WFEXEC_STATE.WFEXEC_STATE_FAILED);
				if (sync)
					throw;
			}
		}

		void End(WFEXEC_STATE s)
		{
			runner = null;
			SetState(s);
			Fire<IWFHandlerEvents>(x => x.FireWorkflowEnd(this));
		}

		/// <summary>Asks the run to stop before its next page; waits for a run on another thread.</summary>
		public void StopWorkflow()
		{
			if (state == WFEXEC_STATE.WFEXEC_STATE_PAUSED && runner != null)
				End(WFEXEC_STATE.WFEXEC_STATE_STOPPED);
			else if (Running)
			{
				stop = true;
				Wait();
			}
		}

		/// <summary>Asks the run to pause before its next page (SyncMode: and waits for that); StartWorkflow resumes it.</summary>
		public void PauseWorkflow(bool SyncMode)
		{
			if (!Running)
				throw new InvalidOperationException("No workflow is running.");
			pause = true;
			if (SyncMode)
				Wait();
		}

		void Wait()
		{
			Thread t = thread;
			if (t != null && t != Thread.CurrentThread)
				t.Join();
		}

		static bool PageStep(WFStep s) => s.Type == WFSTEP_TYPE.WFSTEP_TYPE_PROCESS || s.Type == WFSTEP_TYPE.WFSTEP_TYPE_INTERACTIVE;

		int[] Indices(IEnumerable<Page> pages) => pages.Select(p => document.pageList.IndexOf(p)).Where(i => i >= 0).ToArray();

		/// <summary>The run, one element per unit of work: a document step, or one page through one step (step by step) or through a row of page steps (page by page).</summary>
		IEnumerable<bool> Plan(WFDescInfo wf, WFPROCMODE mode)
		{
			List<WFStep> steps = wf.StepList.ToList();
			if (Pages.Count == 0 && !steps.Any(s => s.Type == WFSTEP_TYPE.WFSTEP_TYPE_INPUT))
				Pages.AddRange(document.pageList);
			var projects = new Dictionary<WFStep, IDocumentClassifierProject>();
			int lastSave = steps.FindLastIndex(s => s.ClassID == WFStepCLSIDs.CLSID_SavePages);
			for (int i = 0; i < steps.Count; i++)
			{
				if (uiModes.TryGetValue(i, out UISTEP_IVMODE m) && m == UISTEP_IVMODE.UISTEP_IVMODE_SKIP)
				{
					steps[i].state = WFEXEC_STATE.WFEXEC_STATE_SKIPPED;
					continue;
				}
				if (!PageStep(steps[i]))
				{
					steps[i].state = WFEXEC_STATE.WFEXEC_STATE_RUNNING;
					busyStep = i;
					if (steps[i].Type == WFSTEP_TYPE.WFSTEP_TYPE_INPUT)
						Load(i, steps[i], wf);
					else
						Save(i, steps[i], wf, i == lastSave);
					busyStep = -1;
					steps[i].state = WFEXEC_STATE.WFEXEC_STATE_FINISHED;
					Tag(WFSEVERITY.WFSEVERITY_INFO, "STEP_DONE", 0, "\"" + steps[i].Name + "\" done.", steps[i]);
					yield return true;
					continue;
				}
				int j = i;
				if (mode == WFPROCMODE.WFPROCMODE_PAGEBYPAGE)
					while (j + 1 < steps.Count && PageStep(steps[j + 1]))
						j++;
				var row = Enumerable.Range(i, j - i + 1).Where(k => !(uiModes.TryGetValue(k, out UISTEP_IVMODE v) && v == UISTEP_IVMODE.UISTEP_IVMODE_SKIP)).ToList();
				foreach (int k in Enumerable.Range(i, j - i + 1).Except(row))
					steps[k].state = WFEXEC_STATE.WFEXEC_STATE_SKIPPED;
				row.ForEach(k => steps[k].state = WFEXEC_STATE.WFEXEC_STATE_RUNNING);
				foreach (Page p in Pages.ToList())
				{
					foreach (int k in row)
					{
						if (!document.pageList.Contains(p))
							break;
						busyStep = k;
						busyPage = p;
						RunPageStep(k, steps[k], p, projects);
						steps[k].lastPage = p;
						lastStep[p] = k;
					}
					busyStep = -1;
					busyPage = null;
					yield return true;
				}
				foreach (int k in row)
				{
					steps[k].state = WFEXEC_STATE.WFEXEC_STATE_FINISHED;
					Tag(WFSEVERITY.WFSEVERITY_INFO, "STEP_DONE", 0, "\"" + steps[k].Name + "\" done.", steps[k]);
				}
				i = j;
			}
			if (lastSave < 0 && wf.ObjectList.Any(o => o.ClassID == WFObjectCLSIDs.CLSID_OutputFile))
			{
				Save(-1, null, wf, true);
				yield return true;
			}
		}

		void Load(int index, WFStep step, WFDescInfo wf)
		{
			var inputs = wf.ObjectList.Where(o => o.ClassID == WFObjectCLSIDs.CLSID_FileName && o.Has(WFObjectParameters.OP_FO_FILENAME)
				&& !string.IsNullOrEmpty(o[WFObjectParameters.OP_FO_FILENAME] as string)).ToList();
			if (inputs.Count == 0 && Pages.Count == 0)
				throw new InvalidOperationException("The workflow has no input: no file objects and no pages.");
			var doc = (IDocument) document;
			foreach (WFObject o in inputs)
			{
				string file = (string) o[WFObjectParameters.OP_FO_FILENAME];
				int[] images = o.Has(WFObjectParameters.OP_FO_PAGES) ? ((Array) o[WFObjectParameters.OP_FO_PAGES]).Cast<object>().Select(Convert.ToInt32).ToArray() : new[] { -1 };
				foreach (int image in images)
				{
					var before = new HashSet<Page>(document.pageList);
					doc.LoadImage(file, -1, image);
					foreach (Page p in document.pageList.Where(p => !before.Contains(p)))
					{
						AddPage(p);
						newPages.Add(p);
						lastStep[p] = index;
						step.lastPage = p;
					}
				}
			}
		}

		/// <summary>Writes the step's output files and, when outputs, the AddWFOutput files; step is null for the closing save of a workflow without save steps.</summary>
		void Save(int index, WFStep step, WFDescInfo wf, bool outputs)
		{
			var files = new List<(string file, string converter)>();
			if (step != null && Param(step, WFStepParameters.SP_EXP_FILENAMEOUT) is object names)
			{
				string converter = Param(step, WFStepParameters.SP_EXP_CONVERTERNAME) as string;
				foreach (string f in names is string one ? new[] { one } : (names as string[] ?? new string[0]))
					files.Add((f, converter));
			}
			if (outputs)
				foreach (WFObject o in wf.ObjectList.Where(o => o.ClassID == WFObjectCLSIDs.CLSID_OutputFile))
					files.Add((o[WFObjectParameters.OP_FO_FILENAME] as string, o.Has(WFObjectParameters.OP_OF_CONVERTERNAME) ? o[WFObjectParameters.OP_OF_CONVERTERNAME] as string : null));
			if (files.Count == 0)
				throw new InvalidOperationException("The save step \"" + step?.Name + "\" has no output file.");
			int[] pages = Indices(Pages);
			foreach (var (file, converterName) in files)
			{
				if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(converterName))
					throw new InvalidOperationException("An output needs a file name and a converter name.");
				((IDocument) document).ConvertResults(file, engine.Converters[converterName], pages);
				var written = new WFObject(engine, WFObjectCLSIDs.CLSID_OutputFile, null, true);
				written[WFObjectParameters.OP_FO_FILENAME] = file;
				written[WFObjectParameters.OP_OF_CONVERTERNAME] = converterName;
				Fire<IWFHandlerEvents>(x => x.FireNewWorkflowObject(this, written, index));
				Tag(WFSEVERITY.WFSEVERITY_INFO, "FILE_WRITTEN", 0, "Wrote \"" + file + "\" with " + converterName + ".", step, written);
			}
			foreach (Page p in Pages.Where(document.pageList.Contains))
				lastStep[p] = index;
			if (step != null)
				step.lastPage = Pages.LastOrDefault(document.pageList.Contains);
		}

		void RunPageStep(int index, WFStep step, Page p, Dictionary<WFStep, IDocumentClassifierProject> projects)
		{
			var doc = (IDocument) document;
			int[] at = Indices(new[] { p });
			switch (step.ClassID)
			{
				case WFStepCLSIDs.CLSID_EnhanceImage:
					doc.ImagePreprocess(at);
					break;
				case WFStepCLSIDs.CLSID_ZoneImage:
					doc.LocateZones(0, at);
					break;
				case WFStepCLSIDs.CLSID_RecognizeImage:
					doc.Recognize(at);
					break;
				case WFStepCLSIDs.CLSID_ClassifyPage:
					if (!projects.TryGetValue(step, out IDocumentClassifierProject project))
					{
						string file = Param(step, WFStepParameters.SP_CLS_PROJECT) as string;
						if (string.IsNullOrEmpty(file))
							throw new InvalidOperationException("The classify step \"" + step.Name + "\" names no classifier project (" + WFStepParameters.SP_CLS_PROJECT + ").");
						projects[step] = project = engine.DocumentClassifierProjects.Open(file, doc, null, false);
					}
					project.ClassifyPage(p, out IDocumentClassifierClass cls, out int confidence, out _, out bool confident, false);
					Tag(confident ? WFSEVERITY.WFSEVERITY_INFO : WFSEVERITY.WFSEVERITY_WARNING, "PAGE_CLASSIFIED", confidence,
						"Page " + (at[0] + 1) + ": " + (cls?.Name ?? "no class") + " (confidence " + confidence + ").", step);
					break;
				default:
					bool ui = !(uiModes.TryGetValue(index, out UISTEP_IVMODE m) && m == UISTEP_IVMODE.UISTEP_IVMODE_NOUI);
					if (ui)
					{
						activeUIStep = index;
						Fire<IWFHandlerEvents>(x => x.FireEnterInteractiveMode(this, index));
					}
					var words = p.words ?? new List<Word>();
					if (step.ClassID == WFStepCLSIDs.CLSID_ProofReadPage)
					{
						var doubtful = words.Where(w => w.Confidence < 60).Select(w => w.Text).ToList();
						Tag(doubtful.Count > 0 ? WFSEVERITY.WFSEVERITY_WARNING : WFSEVERITY.WFSEVERITY_INFO, "PAGE_PROOFREAD", doubtful.Count,
							"Page " + (at[0] + 1) + ": " + doubtful.Count + " uncertain word(s)" + (doubtful.Count > 0 ? ": " + string.Join(" ", doubtful) : "."), step);
					}
					else
						Tag(WFSEVERITY.WFSEVERITY_INFO, "PAGE_MARKED", words.Count, "Page " + (at[0] + 1) + ": " + words.Count + " word(s) marked.", step);
					if (ui)
					{
						Fire<IWFHandlerEvents>(x => x.FireLeaveInteractiveMode(this, index));
						activeUIStep = -1;
					}
					break;
			}
		}
	}

	/// <summary>
	/// What a workflow handler's run is doing: its state, the busy step and page, and which step
	/// processed each page last.
	/// </summary>
	public class WFProcInfo : IWFProcInfo
	{
		readonly WFHandler handler;

		public WFProcInfo(WFHandler handler)
		{
			this.handler = handler;
		}

		Page PageAt(int PageIndex) => (Page) handler.document.pages[PageIndex];
		Page PageByID(int UniqueID) => (Page) handler.document.pages.ItemByUniqueID(UniqueID);
		WFStep Step(int StepIndex) => (WFStep) handler.Current.steps[StepIndex];

		public WFEXEC_STATE WFExecState => handler.state;
		public bool PageBusy(int PageIndex) => handler.busyPage == PageAt(PageIndex);
		public bool PageBusyByID(int UniqueID) => handler.busyPage == PageByID(UniqueID);
		public bool WFStepBusy(int StepIndex) => Step(StepIndex) != null && handler.busyStep == StepIndex;
		public bool ActiveUIStep(int StepIndex) => Step(StepIndex) != null && handler.activeUIStep == StepIndex;

		/// <summary>The index of the step that processed the page last (-1 if none); StepType gets that step's WFSTEP_TYPE.</summary>
		public int PageProcType(int PageIndex, out object StepType) => ProcType(PageAt(PageIndex), out StepType);
		public int PageProcTypeByID(int UniqueID, out object StepType) => ProcType(PageByID(UniqueID), out StepType);

		int ProcType(Page p, out object StepType)
		{
			if (!handler.lastStep.TryGetValue(p, out int k))
			{
				StepType = WFSTEP_TYPE.WFSTEP_TYPE_UNKNOWN;
				return -1;
			}
			StepType = Step(k).Type;
			return k;
		}

		/// <summary>True while a step of that class (any when empty), link type (any when empty) and kind (any when UNKNOWN) runs.</summary>
		public bool IsWFStepBusyEx(string clsid, string IID, WFSTEP_TYPE StepType)
		{
			int k = handler.busyStep;
			if (k < 0)
				return false;
			WFStep s = Step(k);
			return (string.IsNullOrEmpty(clsid) || string.Equals(s.ClassID, clsid, StringComparison.OrdinalIgnoreCase))
				&& (string.IsNullOrEmpty(IID) || string.Equals(s.iid, IID, StringComparison.OrdinalIgnoreCase))
				&& (StepType == WFSTEP_TYPE.WFSTEP_TYPE_UNKNOWN || s.Type == StepType);
		}

		/// <summary>The document index of the Position-th page that the run loaded (-1 when it has left the document).</summary>
		public int QueryNewDocPage(int Position)
		{
			if (Position < 0 || Position >= handler.newPages.Count)
				throw new ArgumentOutOfRangeException("Position", Position, "The workflow loaded " + handler.newPages.Count + " pages.");
			return handler.document.pageList.IndexOf(handler.newPages[Position]);
		}
	}
}
