// The engine's stand-in: workflow steps and objects with their parameters, information tags, and their collections.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A step or object of a workflow: class ID, name and an ordered list of named parameters.
	/// </summary>
	public abstract class WFItem
	{
		protected readonly List<WFPARAMETER> parameters = new List<WFPARAMETER>();
		readonly string clsid, name;
		readonly int uniqueID;

		protected WFItem(Engine engine, string clsid, string name)
		{
			this.clsid = clsid;
			this.name = name;
			uniqueID = engine.NewUniqueID();
		}

		public string Name => name;
		public int UniqueID => uniqueID;
		public string ClassID => clsid;
		public WFPARAMETER[] Parameters => parameters.ToArray();

		public bool Has(string Name) => parameters.Any(p => p.Name == Name);

		/// <summary>Getting a parameter that the item lacks throws; setting one adds it.</summary>
		public object this[string Name]
		{
			get
			{
				int i = parameters.FindIndex(p => p.Name == Name);
				if (i < 0)
					throw new ArgumentException("\"" + name + "\" has no parameter \"" + Name + "\".", "Name");
				return parameters[i].Value;
			}
			set
			{
				int i = parameters.FindIndex(p => p.Name == Name);
				var p = new WFPARAMETER { Name = Name, Value = value };
				if (i < 0)
					parameters.Add(p);
				else
					parameters[i] = p;
			}
		}

		/// <summary>
		/// A parameter as XML: &lt;param name= type= value=/&gt;, the type being a TypeCode name
		/// (String when absent) with "[]" for arrays, whose elements are &lt;item value=/&gt;.
		/// </summary>
		public static XElement ParamXml(string tag, string name, object value)
		{
			var e = new XElement(tag, new XAttribute("name", name));
			if (value is Array a)
			{
				e.Add(new XAttribute("type", Type.GetTypeCode(a.GetType().GetElementType()) + "[]"));
				foreach (object x in a)
					e.Add(new XElement("item", new XAttribute("value", Text(x))));
			}
			else if (value != null)
				e.Add(new XAttribute("type", Convert.GetTypeCode(value).ToString()), new XAttribute("value", Text(value)));
			return e;
		}

		static string Text(object v) => Convert.ToString(Convert.ChangeType(v, Convert.GetTypeCode(v), CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

		public static object ParamValue(XElement e)
		{
			string type = (string) e.Attribute("type") ?? (e.Attribute("value") == null ? null : "String");
			if (type == null)
				return null;
			bool array = type.EndsWith("[]");
			var code = (TypeCode) Enum.Parse(typeof(TypeCode), array ? type.Substring(0, type.Length - 2) : type);
			object Parse(XElement x) => Convert.ChangeType((string) x.Attribute("value") ?? "", code, CultureInfo.InvariantCulture);
			if (!array)
				return Parse(e);
			var items = e.Elements("item").ToList();
			Array result = Array.CreateInstance(Type.GetType("System." + code), items.Count);
			for (int i = 0; i < items.Count; i++)
				result.SetValue(Parse(items[i]), i);
			return result;
		}

		public XElement ToXml(string tag)
		{
			return new XElement(tag, new XAttribute("clsid", clsid), new XAttribute("name", name), parameters.Select(p => ParamXml("param", p.Name, p.Value)));
		}

		public void ParamsFromXml(XElement e)
		{
			foreach (XElement p in e.Elements("param"))
				this[(string) p.Attribute("name")] = ParamValue(p);
		}
	}

	/// <summary>
	/// A workflow step. The class IDs of WFStepCLSIDs are the steps that the stand-in runs.
	/// </summary>
	public class WFStep : WFItem, IWFStep
	{
		/// <summary>The known step classes, in the order of CreateWF's type bits (bit 0 = load image, …).</summary>
		public static readonly (string clsid, string name, WFSTEP_TYPE type)[] Known =
		{
			(WFStepCLSIDs.CLSID_LoadImage, "Load image", WFSTEP_TYPE.WFSTEP_TYPE_INPUT),
			(WFStepCLSIDs.CLSID_LoadCameraImage, "Load camera image", WFSTEP_TYPE.WFSTEP_TYPE_INPUT),
			(WFStepCLSIDs.CLSID_EnhanceImage, "Enhance image", WFSTEP_TYPE.WFSTEP_TYPE_PROCESS),
			(WFStepCLSIDs.CLSID_ZoneImage, "Zone image", WFSTEP_TYPE.WFSTEP_TYPE_PROCESS),
			(WFStepCLSIDs.CLSID_RecognizeImage, "Recognize image", WFSTEP_TYPE.WFSTEP_TYPE_PROCESS),
			(WFStepCLSIDs.CLSID_ProofReadPage, "Proofread page", WFSTEP_TYPE.WFSTEP_TYPE_INTERACTIVE),
			(WFStepCLSIDs.CLSID_MarkText, "Mark text", WFSTEP_TYPE.WFSTEP_TYPE_INTERACTIVE),
			(WFStepCLSIDs.CLSID_ClassifyPage, "Classify page", WFSTEP_TYPE.WFSTEP_TYPE_PROCESS),
			(WFStepCLSIDs.CLSID_SavePages, "Save pages", WFSTEP_TYPE.WFSTEP_TYPE_OUTPUT),
		};

		public static int KnownIndex(string clsid) => Array.FindIndex(Known, k => string.Equals(k.clsid, clsid, StringComparison.OrdinalIgnoreCase));

		public WFEXEC_STATE state;
		/// <summary>The link type (interface ID) that the step takes or gives; may be empty.</summary>
		public string iid = "";
		/// <summary>The page that the step processed last.</summary>
		public Page lastPage;

		public WFStep(Engine engine, string clsid, string name = null)
			: base(engine, KnownIndex(clsid) >= 0 ? Known[KnownIndex(clsid)].clsid : clsid, name ?? (KnownIndex(clsid) >= 0 ? Known[KnownIndex(clsid)].name : clsid))
		{
		}

		public WFEXEC_STATE State => state;
		public WFSTEP_TYPE Type => KnownIndex(ClassID) >= 0 ? Known[KnownIndex(ClassID)].type : WFSTEP_TYPE.WFSTEP_TYPE_UNKNOWN;
		public bool Interactive => Type == WFSTEP_TYPE.WFSTEP_TYPE_INTERACTIVE;

		/// <summary>A PNG of the page image that the step processed last; null before the step has run.</summary>
		public IStream Image
		{
			get
			{
				if (lastPage == null)
					return null;
				var png = new MemoryStream();
				lastPage.current.Save(png, ImageFormat.Png);
				png.Position = 0;
				return new ComStream(png);
			}
		}
	}

	/// <summary>
	/// A workflow object (an input file, an output file, …). Hidden objects are the ones that
	/// AddWFInput and AddWFOutput add for one handler; workflow files do not keep them.
	/// </summary>
	public class WFObject : WFItem, IWFObject
	{
		readonly bool hidden;

		public WFObject(Engine engine, string clsid, string name = null, bool hidden = false)
			: base(engine, Canonical(clsid), name ?? (Canonical(clsid) == WFObjectCLSIDs.CLSID_FileName ? "File name" : Canonical(clsid) == WFObjectCLSIDs.CLSID_OutputFile ? "Output file" : clsid))
		{
			this.hidden = hidden;
		}

		public bool Hidden => hidden;

		static string Canonical(string clsid) => new[] { WFObjectCLSIDs.CLSID_FileName, WFObjectCLSIDs.CLSID_OutputFile }.FirstOrDefault(c => string.Equals(c, clsid, StringComparison.OrdinalIgnoreCase)) ?? clsid;
	}

	/// <summary>
	/// A note that a workflow run leaves: what happened, its severity, and the step and object it concerns.
	/// </summary>
	public class WFInfoTag : IWFInfoTag
	{
		readonly int uniqueID;

		public WFInfoTag(Engine engine, WFSEVERITY severity, string token, int code, string text, WFStep step, WFObject obj)
		{
			uniqueID = engine.NewUniqueID();
			Severity = severity;
			InfoToken = token;
			Code = code;
			InfoText = text;
			WFStep = step;
			WFObject = obj;
		}

		public string InfoText { get; }
		public string InfoToken { get; }
		public int Code { get; }
		public WFSEVERITY Severity { get; }
		public int UniqueID => uniqueID;
		public IWFObject WFObject { get; }
		public IWFStep WFStep { get; }
	}

	public class WFSteps : ItemList<IWFStep>, IWFSteps
	{
		internal List<IWFStep> list => items;
	}

	public class WFObjects : ItemList<IWFObject>, IWFObjects
	{
		internal List<IWFObject> list => items;

		public IWFObject ItemByUniqueID(int ID) => items.FirstOrDefault(o => o.UniqueID == ID) ?? throw new ArgumentException("No workflow object has the unique ID " + ID + ".", "ID");
	}

	public class WFInfoTags : ItemList<IWFInfoTag>, IWFInfoTags
	{
		internal List<IWFInfoTag> list => items;
	}

	/// <summary>
	/// The progress object of a workflow handler (its interface has no members).
	/// </summary>
	public class WFProgress : IWFProgress
	{
	}
}
