using System;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// A step of a job: its element of the OCR service's request (&lt;JobItem clsid id
    /// dependency&gt;), and the errors and the response of its last execution.
    /// </summary>
    public abstract class JobItem : CodeActivity, IJobItem
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string clsid;

        /// <summary>
        /// Class IDs that earlier versions gave the same item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<string> clsids = new List<string>();

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ModelTreeManager modeltreemanager;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Sequence container;

        /// <summary>
        /// The id of the item that this one depends on; empty for none.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string dependency;

        /// <summary>
        /// Whether new items comment their request XML when no job holds them.
        /// </summary>
        internal static bool VerboseInput { get; set; }

        /// <summary>
        /// Whether items ask the OCR service for a commented response.
        /// </summary>
        internal static bool VerboseOutput { get; set; }

        protected JobItem()
        {
            JobItemId = Guid.NewGuid().ToString("B");
        }

        [Browsable(false)]
        public string JobItemId { get; set; }

        [Browsable(false)]
        public string Clsid
        {
            get { return clsid; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IEnumerable<string> GetCompatibleCLSIDs()
        {
            return clsids;
        }

        /// <summary>
        /// Whether the item keeps the response XML of its execution.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool XMLOutputRequired { get; set; }

        /// <summary>
        /// Whether the request XML is commented: as the job that holds the item says.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool VerboseXMLInput
        {
            get
            {
                Sequence root = container;
                while (root != null && root.container != null)
                    root = root.container;
                return root != null ? root.VerboseXMLInput : VerboseInput;
            }
        }

        [Editor(typeof(ExecutionErrorPropertyValueEditor), typeof(PropertyValueEditor))]
        [Category("Result")]
        [Description("It is the start error occured at the last execution.")]
        [DisplayName("Start Error")]
        public ExecutionError StartError { get; set; }

        [Category("Result")]
        [Description("They are the runtime errors occured at the last execution.")]
        [DisplayName("Runtime Errors")]
        public List<ExecutionError> RuntimeErrors { get; set; }

        [Editor(typeof(TextPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [TextType(TextType.XML)]
        [Category("Result")]
        [Description("It is the response XML of the last execution.")]
        [DisplayName("Response XML")]
        public string ResponseXML { get; set; }

        /// <summary>
        /// A file parameter of the request in place of a file name: the files are then passed
        /// with the request, the index counting them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static string ParameterInputFile(ref int? index)
        {
            return FileParameter("InputFile", ref index);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static string ParameterOutputFile(ref int? index)
        {
            return FileParameter("OutputFile", ref index);
        }

        static string FileParameter(string name, ref int? index)
        {
            string parameter = string.Format("$({0}{1})", name, index);
            index++;
            return parameter;
        }

        /// <summary>
        /// The engine's description of an error code; param receives its name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static string GetErrorInfo(Engine engine, int error, out string param)
        {
            return engine.GetErrorInfo(error, out param);
        }

        static string ErrorString(Engine engine, int error)
        {
            string param;
            string description = GetErrorInfo(engine, error, out param);
            return string.Format("{0} ({1})", description.Trim(), string.IsNullOrEmpty(param) ? error.ToString("X") : param.Trim());
        }

        /// <summary>
        /// Takes the results of an execution: the start error, the runtime errors (with the
        /// service's descriptions, or else the engine's) and the response XML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetErrors(Engine engine, int starterror, int[] runtimeerrors, string[][] runtimeerrordescriptions, string responsexml)
        {
            StartError = new ExecutionError { Error = starterror, ErrorString = ErrorString(engine, starterror) };
            RuntimeErrors = (runtimeerrors ?? new int[0]).Select((error, i) => new ExecutionError
            {
                Error = error,
                ErrorString = runtimeerrordescriptions != null && i < runtimeerrordescriptions.Length && runtimeerrordescriptions[i] != null && runtimeerrordescriptions[i].Length > 0
                    ? string.Join(" ", runtimeerrordescriptions[i])
                    : ErrorString(engine, error)
            }).ToList();
            ResponseXML = XMLOutputRequired ? responsexml : null;
            UpdateResults();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanErrors()
        {
            StartError = new ExecutionError();
            RuntimeErrors = new List<ExecutionError>();
            ResponseXML = null;
            UpdateResults();
        }

        void UpdateResults()
        {
            ModelItem item = modeltreemanager != null ? modeltreemanager.GetModelItem(this, false) : null;
            if (item != null)
            {
                item.Properties["StartError"].SetValue(StartError);
                item.Properties["RuntimeErrors"].SetValue(RuntimeErrors);
                item.Properties["ResponseXML"].SetValue(ResponseXML);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanDependencies()
        {
            modeltreemanager = null;
            container = null;
        }

        /// <summary>
        /// Makes the item depend on the item with the id ("" for none); gives its own id.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string UpdateDependency(string id, ModelTreeManager manager)
        {
            modeltreemanager = manager;
            dependency = id;
            return JobItemId;
        }

        /// <summary>
        /// The item's element of the request; the items add their content to it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XElement element = new XElement("JobItem", new XAttribute("clsid", clsid), new XAttribute("id", JobItemId));
            if (!string.IsNullOrEmpty(dependency))
                element.Add(new XAttribute("dependency", dependency));
            if (VerboseOutput)
                element.Add(new XAttribute("verbose", true));
            return element;
        }

        /// <summary>
        /// The comments before the item's element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual List<XComment> Comments()
        {
            return new List<XComment> { new XComment(string.Format("Job item \"{0}\".", DisplayName)) };
        }

        /// <summary>
        /// Takes the item's data from its element of a job file.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Load(XElement node)
        {
            XAttribute id = node.Attribute("id");
            if (id != null)
                JobItemId = id.Value;
        }

        /// <summary>
        /// Job items run on the OCR service (see Launcher); here they do nothing.
        /// </summary>
        protected override void Execute(CodeActivityContext context)
        {
        }
    }

    /// <summary>
    /// A step where the user takes part: the items after it may leave their inputs, output and
    /// converter to the user, and may proofread.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    public class UserInterface : JobItem
    {
        public UserInterface()
        {
            clsid = "{6BBB9B99-5429-4B75-95BD-00DB4FB8D5AE}";
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                comments = base.Comments();
                comments.Add(new XComment(string.Format("\"{0}\" job item lets the user supply what the items after it leave open, and proofread.", GetType().Name)));
            }
            return comments;
        }
    }
}
