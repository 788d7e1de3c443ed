// The engine's stand-in: a workflow description, read from and written to a plain XML file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A workflow: steps, objects, workflow parameters and metadata, and the information tags of
	/// its last run. Its file is
	/// &lt;workflow name=&gt;&lt;meta …/&gt;&lt;param …/&gt;&lt;step clsid= name= iid=&gt;&lt;param name= type= value=/&gt;…&lt;/step&gt;…&lt;object clsid= name=&gt;…&lt;/object&gt;&lt;/workflow&gt;
	/// (see WFItem.ParamXml for parameters).
	/// </summary>
	public class WFDescInfo : IWFDescInfo
	{
		readonly Engine engine;
		readonly WFHandler handler;
		readonly WFORIGIN origin;
		public readonly WFSteps steps = new WFSteps();
		public readonly WFObjects objects = new WFObjects();
		public readonly WFInfoTags tags = new WFInfoTags();
		public readonly Dictionary<string, object> wfParams = new Dictionary<string, object>();
		readonly Dictionary<string, object> meta = new Dictionary<string, object>();
		string fileName = "";

		public WFDescInfo(Engine engine, WFHandler handler, WFORIGIN origin)
		{
			this.engine = engine;
			this.handler = handler;
			this.origin = origin;
			FriendlyName = "";
		}

		public string FriendlyName { get; set; }
		public string FileName => fileName;
		public WFORIGIN Origin => origin;
		public int StepCount => steps.Count;
		public IWFSteps WFSteps => steps;
		public IWFObjects WFObjects => objects;
		public IWFInfoTags WFInfoTags => tags;
		public IEnumerable<WFStep> StepList => steps.list.Cast<WFStep>();
		public IEnumerable<WFObject> ObjectList => objects.list.Cast<WFObject>();

		public bool PageInWF(int PageIndex) => handler.Pages.Contains(handler.document.pages[PageIndex]);
		public bool PageInWFByID(int UniqueID) => handler.Pages.Contains(handler.document.pages.ItemByUniqueID(UniqueID));

		public void SetMetaData(string Name, object Value) => meta[Name] = Value;
		public object GetMetaData(string Name) => meta.TryGetValue(Name, out object v) ? v : null;

		/// <summary>A workflow parameter, else the first step parameter of that name; none throws.</summary>
		public object QueryWFParam(string Name)
		{
			if (wfParams.TryGetValue(Name, out object v))
				return v;
			WFStep s = StepList.FirstOrDefault(x => x.Has(Name));
			return s != null ? s[Name] : throw new ArgumentException("The workflow has no parameter \"" + Name + "\".", "Name");
		}

		public WFSTEP_TYPE QueryStepInfo(int StepIndex, out bool UserInteractive, out string StepIID)
		{
			var s = (WFStep) steps[StepIndex];
			UserInteractive = s.Interactive;
			StepIID = s.iid;
			return s.Type;
		}

		public void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity)
		{
			WFISeverity = tags.list.Select(t => t.Severity).DefaultIfEmpty(WFSEVERITY.WFSEVERITY_NONE).Max();
		}

		public string[] AvailableWFStepCLSIDs => WFStep.Known.Select(k => k.clsid).ToArray();

		/// <summary>Only the class IDs of AvailableWFStepCLSIDs can be added.</summary>
		public IWFStep AddWFStep(string StepCLSID)
		{
			if (WFStep.KnownIndex(StepCLSID) < 0)
				throw new ArgumentException("Unknown workflow step class ID " + StepCLSID + ".", "StepCLSID");
			var s = new WFStep(engine, WFStep.Known[WFStep.KnownIndex(StepCLSID)].clsid);
			steps.list.Add(s);
			return s;
		}

		public IWFObject AddWFObject(string ObjectCLSID)
		{
			if (string.IsNullOrEmpty(ObjectCLSID))
				throw new ArgumentException("A workflow object needs a class ID.", "ObjectCLSID");
			var o = new WFObject(engine, ObjectCLSID);
			objects.list.Add(o);
			return o;
		}

		/// <summary>
		/// A bar code holds the step sequence only, so it fits a workflow of known steps without
		/// parameters, metadata or (visible) objects.
		/// </summary>
		public bool BarcodeCompatible => StepList.All(s => WFStep.KnownIndex(s.ClassID) >= 0 && s.Parameters.Length == 0)
			&& steps.Count > 0 && wfParams.Count == 0 && meta.Count == 0 && ObjectList.All(o => o.Hidden);

		/// <summary>The bar code's content: "WF" and the steps' positions in WFStep.Known.</summary>
		public string BarcodeText => "WF" + string.Concat(StepList.Select(s => WFStep.KnownIndex(s.ClassID)));

		/// <summary>
		/// The bar code: a start pattern, then each byte of BarcodeText as 8 bars (wide for 1,
		/// narrow for 0, most significant first), then a stop pattern.
		/// </summary>
		Bitmap Barcode()
		{
			if (!BarcodeCompatible)
				throw new InvalidOperationException("This workflow does not fit a bar code.");
			var bars = new List<int> { 3, 1, 3 };
			foreach (byte c in System.Text.Encoding.ASCII.GetBytes(BarcodeText))
				for (int bit = 7; bit >= 0; bit--)
					bars.Add((c >> bit & 1) == 1 ? 3 : 1);
			bars.AddRange(new[] { 3, 3, 1 });
			const int unit = 2, quiet = 20, height = 80;
			var b = new Bitmap(quiet * 2 + bars.Sum(w => (w + 1) * unit), height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				int x = quiet;
				foreach (int w in bars)
				{
					g.FillRectangle(Brushes.Black, x, 10, w * unit, height - 20);
					x += (w + 1) * unit;
				}
			}
			b.SetResolution(300, 300);
			return b;
		}

		/// <summary>Writes the bar code as PNG; an empty FileName gets a new temporary file's name.</summary>
		public void SaveBarcode(ref string FileName)
		{
			if (string.IsNullOrEmpty(FileName))
				FileName = Path.Combine(Path.GetTempPath(), "workflow-" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap b = Barcode())
				b.Save(FileName, ImageFormat.Png);
		}

		/// <summary>Prints the bar code on the default printer.</summary>
		public void PrintBarcode()
		{
			using (Bitmap b = Barcode())
			using (var doc = new PrintDocument())
			{
				doc.DocumentName = FriendlyName;
				doc.PrintPage += (s, e) => e.Graphics.DrawImage(b, e.MarginBounds.Location);
				doc.Print();
			}
		}

		/// <summary>Writes the workflow file (without hidden objects); a non-empty FriendlyName renames the workflow.</summary>
		public void Save(string FileName, string FriendlyName)
		{
			if (!string.IsNullOrEmpty(FriendlyName))
				this.FriendlyName = FriendlyName;
			new XElement("workflow", new XAttribute("name", this.FriendlyName),
				meta.Select(m => WFItem.ParamXml("meta", m.Key, m.Value)),
				wfParams.Select(p => WFItem.ParamXml("param", p.Key, p.Value)),
				StepList.Select(s => { XElement e = s.ToXml("step"); e.Add(new XAttribute("iid", s.iid)); return e; }),
				ObjectList.Where(o => !o.Hidden).Select(o => o.ToXml("object"))).Save(FileName);
			fileName = Path.GetFullPath(FileName);
		}

		/// <summary>Reads a workflow file; steps of unknown classes are kept (running them fails).</summary>
		public static WFDescInfo Load(Engine engine, WFHandler handler, string FileName)
		{
			XElement root = XDocument.Load(FileName).Root;
			if (root.Name != "workflow")
				throw new InvalidDataException("\"" + FileName + "\" is not a workflow file.");
			var wf = new WFDescInfo(engine, handler, WFORIGIN.WFORIGIN_FILE)
			{
				FriendlyName = (string) root.Attribute("name") ?? Path.GetFileNameWithoutExtension(FileName),
				fileName = Path.GetFullPath(FileName),
			};
			foreach (XElement m in root.Elements("meta"))
				wf.meta[(string) m.Attribute("name")] = WFItem.ParamValue(m);
			foreach (XElement p in root.Elements("param"))
				wf.wfParams[(string) p.Attribute("name")] = WFItem.ParamValue(p);
			foreach (XElement e in root.Elements("step"))
			{
				var s = new WFStep(engine, (string) e.Attribute("clsid") ?? "", (string) e.Attribute("name")) { iid = (string) e.Attribute("iid") ?? "" };
				s.ParamsFromXml(e);
				wf.steps.list.Add(s);
			}
			foreach (XElement e in root.Elements("object"))
			{
				var o = new WFObject(engine, (string) e.Attribute("clsid") ?? "", (string) e.Attribute("name"));
				o.ParamsFromXml(e);
				wf.objects.list.Add(o);
			}
			return wf;
		}
	}
}
