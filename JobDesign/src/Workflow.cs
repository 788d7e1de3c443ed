/*
 * Builds and serialises a job item that runs a standard engine workflow. A set of step-type flags
 * chooses the steps, and the item carries engine settings, step parameters, a converter with its
 * properties, input files and an output file. The static Load turns a saved engine workflow file
 * into one or more items by walking its steps in order. The instance Load and InputXMLContainer
 * read and write the same data as XML, so the Type text format and the case-insensitive converter
 * matching must stay in step on both sides. CacheMetadata checks the item depending on whether a
 * UserInterface item precedes it, and UpdateDependency binds it to its parent Job so that later
 * Type or Converter assignments refresh the property inspector. Upgrade rewrites older saved XAML
 * in place, first renaming assembly namespaces and then element names and type arguments.
 */
using System; 
using System.Activities; 
using System.Collections;
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Diagnostics;
using System.Linq; 

using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Windows.Controls;
using System.IO;
using System.Reflection;
using System.ComponentModel.Design;
using System.Activities.Presentation.Converters;

using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;
using Galtarix.OmniPageCSDK.IproPlus;
using IProPlus = Galtarix.OmniPageCSDK.IproPlus;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// Job item whose Type flags select the workflow steps; it owns its Settings, Parameters and
    /// Properties objects, which the property grid expands.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    [TypeDescriptionProvider(typeof(WorkflowTypeDescriptionProvider))]
    public class Workflow : JobItem, IWorkflowBase
    {
        /// <summary>
        /// Backing field of Type; assigning it directly bypasses the setter and so never triggers
        /// the inspector refresh.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WORKFLOWTYPE type;
        /// <summary>
        /// Raised by UpdateDependency once a provider is registered for Parameters; while true,
        /// every assignment to Type refreshes the property inspector.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool updateparameters;
        /// <summary>
        /// Backing field of Converter; after a file or XML load it holds the spelling taken from
        /// the known converter list, not the spelling found in the source.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string converter;
        /// <summary>
        /// Raised by UpdateDependency once a provider is registered for Properties; while true,
        /// every assignment to Converter refreshes the property inspector.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool updateproperies;
        /// <summary>
        /// Result of the UserInterface path check, recomputed on each CacheMetadata call; within
        /// this class only CacheMetadata reads it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool userinterface;
        /// <summary>
        /// Designer taken from the parent Job and handed to Job.UpdatePropertyInspector; while it
        /// is null, UpdateDependency tries the binding again on each call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal System.Activities.Presentation.WorkflowDesigner workflowdesigner;
        /// <summary>
        /// Parent Job found at the model tree root by UpdateDependency; it stays null until that
        /// binding succeeds and is exposed read-only through ParentJob.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Job parentjob;

        /// <summary>
        /// Starts with empty settings, parameters and properties objects and an empty converter
        /// name, so the grid and the XML export have objects to work on before anything is loaded.
        /// </summary>
        public Workflow()
            : base()
        {
            // Sets the inherited class id and adds a second id to the inherited clsids list; both
            // are used as they stand.
            clsid = "{14ABDDC9-0DF7-4D1C-9687-0AE5F2AD1C3D}";
            clsids.Add("{EA3FFD22-C089-411F-B5DD-8829E2B48C47}");

            Settings = new CSDK.Settings();
            Parameters = new CSDK.Parameters();
            Properties = new CSDK.Properties();
            // Goes through the setter, which does not refresh the inspector here because
            // updateproperies is still false in a new object.
            Converter = "";
            XMLOutputRequired = false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanDependencies()
        {
            // The base cleanup runs first; after the three owned objects are dropped,
            // InputXMLContainer skips their blocks through its null checks, while CacheMetadata
            // would need Parameters again for a load step.
            base.CleanDependencies();
            Settings = null;
            Parameters = null;
            Properties = null;
        }

        /// <summary>
        /// Load workflow from file
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Workflow[] Load(string filename)
        {
            // The list starts with one item, so the returned array is never empty, even for a file
            // with no steps; the current item is always the last one added.
            List<Workflow> workflowitems = new List<Workflow>();

            Workflow workflowitem = new Workflow();
            workflowitems.Add(workflowitem);

            //Load file to get correct descriptions
            IProPlus.Documents documents = null;
            IProPlus.Document document = null;
            IProPlus.WFHandler wfhandler = null;
            IProPlus.WFDescInfo wfdescinfo = null;
            IProPlus.WFSteps wfsteps = null;
            // wfobjects is fetched again for every load step, so each load step scans all workflow
            // objects of the file.
            IProPlus.WFObjects wfobjects = null;

            // Each engine object is disposed right after the next one is obtained from it; the
            // order documents, document, handler, description follows the ownership chain.
            CSDK.CSDK.Engine.GetDocuments(out documents);
            using (documents)
            {
                documents.Add(out document);
            }

            using (document)
            {
                document.GetWFHandler(out wfhandler);
            }

            using (wfhandler)
            {
                // The file name goes straight to the engine; no existence or format check is made
                // here.
                wfhandler.LoadWF(filename, out wfdescinfo);
            }

            using (wfdescinfo)
            {
                wfdescinfo.GetWFSteps(out wfsteps);
                using (wfsteps)
                {
                    // Each step adds its flag to the current item and copies its parameters into
                    // that item's Parameters object; an unknown step class id throws and ends the
                    // whole load.
                    foreach (IProPlus.WFStep wfstep in wfsteps)
                    {
                        using (wfstep)
                        {
                            // The step's parameters are read once and reused by the two export
                            // lookups and by the final fill loop.
                            IProPlus.WFPARAMETER[] stepparameters = wfstep.Parameters;

                            WORKFLOWTYPE workflowtype = WORKFLOWTYPE.CWFF_UNKNOWN;

                            string classid = wfstep.ClassID;

                            // Both load variants map to the same CWFF_LOADIMG flag; their input
                            // names come from the file's FileName objects, not from the step's own
                            // parameters.
                            if (classid == IProPlus.WFStepCLSIDs.CLSID_LoadImage || classid == IProPlus.WFStepCLSIDs.CLSID_LoadCameraImage)
                            {
                                wfdescinfo.GetWFObjects(out wfobjects);
                                using (wfobjects)
                                {
                                    foreach (IProPlus.WFObject wfobject in wfobjects)
                                    {
                                        using (wfobject)
                                        {
                                            if (wfobject.ClassID == IProPlus.WFObjectCLSIDs.CLSID_FileName)
                                            {
                                                foreach (IProPlus.WFPARAMETER parameter in wfobject.Parameters)
                                                {
                                                    if (parameter.Name == IProPlus.WFObjectParameters.OP_FO_FILENAME)
                                                    {
                                                        // An empty file name ends the search for this object
                                                        // without adding an input.
                                                        if (String.IsNullOrEmpty((string)parameter.Value))
                                                        {
                                                            break;
                                                        }

                                                        // Inputs is created only when a named file is found,
                                                        // so an item whose file has no named FileName object
                                                        // keeps Inputs null.
                                                        if (workflowitem.Inputs == null)
                                                        {
                                                            workflowitem.Inputs = new List<FilePages>();
                                                        }

                                                        // Only the name is set here; no page selection is
                                                        // taken from the file.
                                                        workflowitem.Inputs.Add(new FilePages() { Name = (string)parameter.Value });

                                                        // Only the first file-name parameter of each
                                                        // FileName object is used.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                workflowtype = WORKFLOWTYPE.CWFF_LOADIMG;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_RecognizeImage)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_RECOGNIZE;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_ZoneImage)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_ZONEIMG;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_EnhanceImage)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_PREPROCIMG;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_MarkText)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_MARKTEXT;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_ProofReadPage)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_PROOFREAD;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_ClassifyPage)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_CLASSIFY;
                            }
                            else if (classid == IProPlus.WFStepCLSIDs.CLSID_SavePages)
                            {
                                workflowtype = WORKFLOWTYPE.CWFF_EXPORTDOC;
                                // A save step when the current item already has an export step
                                // starts a new Workflow item, so one file can yield several items,
                                // each ending in its own export. Steps after that save go into the
                                // new item.
                                if ((workflowtype & workflowitem.Type) == workflowtype)
                                {
                                    // Example: the steps load, recognize, save, save give two
                                    // items; the first holds load, recognize and export together
                                    // with the inputs, and the second starts from constructor
                                    // defaults and gets only the second export with its output and
                                    // converter.
                                    workflowitem = new Workflow();
                                    workflowitems.Add(workflowitem);
                                }

                                // The output name is looked up first and the converter second,
                                // each in its own pass over the same parameter array.
                                foreach (IProPlus.WFPARAMETER parameter in stepparameters)
                                {
                                    if (parameter.Name == IProPlus.WFStepParameters.SP_EXP_FILENAMEOUT)
                                    {
                                        // The value is expected to be a string array; a single
                                        // name is taken as it is.
                                        string[] outputnames = (string[])parameter.Value;

                                        // With no names, Output stays unset on this item, and
                                        // CacheMetadata then reports it as missing unless a
                                        // UserInterface item precedes the item.
                                        if (outputnames == null || outputnames.Length == 0)
                                        {
                                            break;
                                        }

                                        // Several output names are accepted only if all equal the
                                        // first one; any differing name throws.
                                        if(outputnames.Length > 1)
                                        {
                                            foreach(string name in outputnames)
                                            {
                                                if(name != outputnames[0])
                                                {
                                                    throw new Exception(String.Format("Multiple output files are not allowed.", wfstep.Name));
                                                }
                                            }
                                        }

                                        // Example: { "a.pdf", "a.pdf" } gives Output "a.pdf",
                                        // while { "a.pdf", "b.pdf" } has already thrown above.
                                        workflowitem.Output = outputnames[0];

                                        break;
                                    }
                                }
                                foreach (IProPlus.WFPARAMETER parameter in stepparameters)
                                {
                                    if (parameter.Name == IProPlus.WFStepParameters.SP_EXP_CONVERTERNAME)
                                    {
                                        //Converter names are compared case-insensitively, e.g. gifconverter:GIF and gifconverter:Gif
                                        string converterName = (string)parameter.Value;

                                        // A null name stays null and cannot equal any lowered list
                                        // entry, so it ends in the unknown-converter exception
                                        // below.
                                        if (!String.IsNullOrEmpty(converterName))
                                        {
                                            converterName = converterName.ToLower();
                                        }

                                        bool foundMatch = false;

                                        // The file's converter name is matched against the known
                                        // list ignoring case, and the canonical spelling from the
                                        // list is stored. No match throws.
                                        foreach(string knownConverter in CSDK.Properties.ConverterListAll)
                                        {
                                            string lowerConverterName = knownConverter.ToLower();

                                            if(lowerConverterName == converterName)
                                            {
                                                workflowitem.Converter = knownConverter;
                                                foundMatch = true;
                                                break;
                                            }
                                        }

                                        // Breaking here skips the throw; either way only the first
                                        // converter-name parameter of the step is examined, since
                                        // a miss throws.
                                        if(foundMatch)
                                        {
                                            break;
                                        }

                                        // The message shows the name as stored in the file, before
                                        // lowering.
                                        throw new Exception(String.Format("Unknown converter:\"{0}\".", parameter.Value));
                                    }
                                }
                            }
                            else
                            {
                                // Any class id outside the handled set aborts the load, so a file
                                // with an extra step type yields no items at all.
                                throw new Exception(String.Format("Unknown step type:\"{0}\".", wfstep.Name));
                            }

                            // Each step type may appear once per item; a repeat throws. The export
                            // case avoids this because a new item was started above when the flag
                            // was already set.
                            if ((workflowtype & workflowitem.Type) == workflowtype)
                            {
                                throw new Exception(String.Format("Multiple instances of \"{0}\" step are not allowed.", workflowtype.ToString()));
                            }
                            // Flags accumulate with OR; for example, a load step followed by a
                            // recognize step leaves Type as CWFF_LOADIMG combined with
                            // CWFF_RECOGNIZE.
                            workflowitem.Type |= workflowtype;

                            //Fill parameters
                            foreach (IProPlus.WFPARAMETER parameter in stepparameters)
                            {
                                // ParameterMap translates the engine's parameter name into the
                                // name of a property on Parameters.Parameter; names not in the map
                                // are ignored.
                                if (CSDK.Parameters.ParameterMap.ContainsKey(parameter.Name))
                                {
                                    // The property is found by reflection on the runtime type of
                                    // the parameter object, so a mapped name with no matching
                                    // property is skipped silently.
                                    PropertyInfo ppi = workflowitem.Parameters.Parameter.GetType().GetProperty(CSDK.Parameters.ParameterMap[parameter.Name]);
                                    if (ppi != null)
                                    {
                                        Type ppi_type = null;
                                        bool is_forced = false;
                                        object value = parameter.Value;
                                        // ParameterTypes, keyed by property name, forces the
                                        // target type; otherwise the runtime type of the engine
                                        // value decides how it is converted.
                                        if (CSDK.Parameters.ParameterTypes.ContainsKey(CSDK.Parameters.ParameterMap[parameter.Name]))
                                        {
                                            ppi_type = CSDK.Parameters.ParameterTypes[CSDK.Parameters.ParameterMap[parameter.Name]];
                                            is_forced = true;
                                        }
                                        else
                                        {
                                            // Without a forced type, a null value gives no type to
                                            // build from, so the parameter is skipped.
                                            if (value == null)
                                            {
                                                continue;
                                            }

                                            ppi_type = value.GetType();
                                        }

                                        // A null value for a forced type is replaced by that
                                        // type's default instance.
                                        if (value == null)
                                        {
                                            // Example: a forced list type with a null engine value
                                            // becomes a new empty list; Activator needs a type it
                                            // can build without arguments, or it throws.
                                            value = Activator.CreateInstance(ppi_type);
                                        }
                                        else if (value.GetType() == typeof(int))
                                        {
                                            // Integers from the engine are turned into the enum
                                            // type of the target property where it is one.
                                            if (ppi_type.IsEnum)
                                            {
                                                // Example: engine value 2 for an enum property
                                                // becomes the member whose underlying value is 2;
                                                // for a non-enum target the int is kept as it is.
                                                value = Enum.ToObject(ppi_type, value);
                                            }
                                        }
                                        else if (value.GetType().IsArray)
                                        {
                                            // Arrays are copied only into a forced generic list
                                            // type; element enums are converted per item,
                                            // otherwise the array parameter is skipped.
                                            if (is_forced == false || ppi_type.IsGenericType == false)
                                            {
                                                continue;
                                            }

                                            // The forced type must implement IList for this cast,
                                            // and its first generic argument gives the element
                                            // type used below.
                                            IList ppi_value = (IList)Activator.CreateInstance(ppi_type);
                                            foreach (object item in (Array)value)
                                            {
                                                if (ppi_type.GenericTypeArguments[0].IsEnum)
                                                {
                                                    // Example: an int array { 1, 3 } for a forced list
                                                    // of an enum gives that list holding the members
                                                    // with values 1 and 3.
                                                    ppi_value.Add(Enum.ToObject(ppi_type.GenericTypeArguments[0], item));
                                                }
                                                else
                                                {
                                                    ppi_value.Add(item);
                                                }
                                            }
                                            value = ppi_value;
                                        }
                                        else if (value.GetType() == typeof(string))
                                        {
                                            // Strings listed as encrypted are stored in encrypted
                                            // form, matching how the parameter object keeps them.
                                            if (CSDK.Parameters.EncryptedString.Contains(ppi.Name))
                                            {
                                                value = PasswordConverter.Encrypt((string)value);
                                            }
                                        }

                                        // Any other value, such as a bool, passes through
                                        // unchanged; SetValue throws if the final value does not
                                        // fit the property type, which aborts the load.
                                        ppi.SetValue(workflowitem.Parameters.Parameter, value);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Items are returned in the order they were started, each one ending at the export
            // step that closed it.
            return workflowitems.ToArray();

        }

        /// <summary>
        /// Input files, each with an optional page list; null or unnamed entries are tolerated by
        /// validation and left out of the XML.
        /// </summary>
        [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Category("Input")]
        [DisplayName("File Names")]
        [Description("Edit input file names.")]
        public List<FilePages> Inputs { get; set; }

        [Category("Input")]
        [Description("Specify workflow type.")]
        [Editor(typeof(FlagPropertyValueEditor<WORKFLOWTYPE>), typeof(PropertyValueEditor))]
        public WORKFLOWTYPE Type
        {
            get { return type; }
            set
            {
                type = value;
                // Until UpdateDependency has bound the item, the flag is false, so assignments
                // made during construction or the static Load do not touch the inspector.
                if (updateparameters)
                {
                    Job.UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
                }
            }
        }

        /// <summary>
        /// Engine settings; Load(XElement) replaces the object with a new one and CleanDependencies
        /// sets it to null.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("OCR Engine's Settings")]
        [Description("Modify OCR settings.")]
        public Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Settings Settings { get; set; }

        /// <summary>
        /// Step parameters; the static Load fills its Parameter object by reflection, and
        /// CacheMetadata reads the PDF password flag from it.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Input")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Workflow's Parameters")]
        [Description("Modify workflow's parameters")]
        public Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Parameters Parameters { get; set; }

        /// <summary>
        /// Converter used for export; InputXMLContainer writes it, together with the matching
        /// properties, only when it is not empty.
        /// </summary>
        [Editor(typeof(ConverterNamePropertyValueEditor), typeof(PropertyValueEditor))]
        [Category("Input")]
        [Description("Select a converter for output")]
        public virtual string Converter
        {
            get { return converter; }
            set
            {
                converter = value;
                // Same gating as Type, through its own flag, so the two setters can refresh
                // independently depending on which provider was registered.
                if (updateproperies)
                {
                    Job.UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
                }
            }
        }

        /// <summary>
        /// Converter properties, written to XML and read back under the current Converter name.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Input")]
        [DisplayName("Converters' Properties")]
        [Description("Modify converters' properties")]
        public Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Properties Properties { get; set; }

        /// <summary>
        /// Output file name; it is written to XML only when Type includes the export step, and any
        /// environment variables in it are expanded at that point.
        /// </summary>
        [Editor(typeof(FileNamePropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [FileBrowserEditorAttribute(FileBrowserEditorMode.Save, "All files (*.*)|*.*")]
        [ToolTipTextAttribute("Enter file name for workflow output")]
        [Category("Input")]
        [Description("Edit output file name.")]
        public string Output { get; set; }

        /// <summary>
        /// Reports problems as validation errors rather than exceptions, so several can be listed
        /// at once; the root of the metadata environment must be a Job, or the cast throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            bool found = false;
            // Whether a UserInterface item lies on the path decides the checks below: with one,
            // output, converter and inputs may be supplied interactively.
            userinterface = ((Job)(metadata.Environment.Root)).IsJobItemTypeOnPath(this, typeof(UserInterface), out found);

            // Base metadata is gathered before the item-specific checks add their errors.
            base.CacheMetadata(metadata);

            if (Type == WORKFLOWTYPE.CWFF_UNKNOWN)
            {
                metadata.AddValidationError("Type is required.");
            }

            // Example: Type CWFF_LOADIMG with CWFF_EXPORTDOC, no UserInterface item on the path,
            // and an empty Converter and Output gives two errors here.
            if ((Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC && !userinterface)
            {
                if (String.IsNullOrEmpty(Converter))
                {
                    metadata.AddValidationError("Converter is required.");
                }
                if (String.IsNullOrEmpty(Output))
                {
                    metadata.AddValidationError("Output is required.");
                }
            }

            if ((Type & WORKFLOWTYPE.CWFF_LOADIMG) == WORKFLOWTYPE.CWFF_LOADIMG)
            {
                // The parameter is looked up by reflection; if the property is absent no password
                // check is made.
                PropertyInfo ppi = Parameters.Parameter.GetType().GetProperty("SP_LDI_PDFPASSWORD_VALID");
                if (ppi != null)
                {
                    // The property must hold a bool for this cast; false adds the password error
                    // whether or not a UserInterface item is present.
                    if ((bool)ppi.GetValue(Parameters.Parameter) == false)
                    {
                        metadata.AddValidationError("PDF password needs to be reset.");
                    }
                }

                // The input checks run only when no UserInterface item is on the path.
                if (!userinterface)
                {
                    if (Inputs == null || Inputs.Count == 0)
                    {
                        metadata.AddValidationError("Input files are required.");
                    }
                    else
                    {
                        // At least one input with a non-empty name is needed; null and unnamed
                        // entries are ignored rather than rejected.
                        bool validinput = false;
                        // Example: Inputs { null, Name "" } fails with the file-name error, while
                        // Inputs { null, Name "a.tif" } passes.
                        foreach (FilePages input in Inputs)
                        {
                            if (input == null)
                            {
                            }
                            else if (String.IsNullOrEmpty(input.Name))
                            {
                            }
                            else
                            {
                                validinput = true;
                            }
                        }
                        if (!validinput)
                        {
                            metadata.AddValidationError("File names are required.");
                        }
                    }
                }
            }

            // Proofreading needs a UserInterface item earlier on the path.
            if ((Type & WORKFLOWTYPE.CWFF_PROOFREAD) != 0 && !userinterface)
            {
                metadata.AddValidationError("Preceeding UserInterface job item is required.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Job ParentJob
        {
            // Null until UpdateDependency finds a Job at the model tree root.
            get { return parentjob; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string UpdateDependency(string id, ModelTreeManager manager)
        {
            // The base result is returned unchanged; the binding below is a side effect.
            string value = base.UpdateDependency(id, manager);

            // Wiring happens only once, when no designer is attached and a Job root exists; the
            // type description providers make property edits refresh the inspector.
            if (workflowdesigner == null && manager != null)
            {
                Job job = manager.Root.GetCurrentValue() as Job;

                if (job != null)
                {
                    parentjob = job;
                    workflowdesigner = job.workflowdesigner;
                    // A provider is registered only for an object that exists, and the matching
                    // refresh flag is raised with it.
                    if (Properties != null)
                    {
                        updateproperies = true;
                        // The provider is attached to this instance only, so an object assigned to
                        // Properties later gets no provider from here.
                        TypeDescriptor.AddProvider(new PropertiesObjectTypeDescriptionProvider(this), Properties);
                    }

                    if (Parameters != null)
                    {
                        updateparameters = true;
                        TypeDescriptor.AddProvider(new ParametersObjectTypeDescriptionProvider(this), Parameters);
                    }

                    // The inspector is refreshed once after binding, using the inherited
                    // modeltreemanager rather than the manager argument.
                    Job.UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
                }
            }

            return value;
        }

        /// <summary>
        /// Specifies XML input data
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            // Elements are added with AddFirst, so each block lands above the earlier ones; the
            // final order is Type, Inputs, Parameters, Settings, Output, Converter, and comments
            // are added in reverse to read correctly above their element.
            XContainer value = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

            // The whole Converter block, including its properties, is skipped when no converter is
            // chosen.
            if (!string.IsNullOrEmpty(Converter))
            {
                XElement converter = new XElement("Converter");
                converter.Add(new XAttribute("value", Converter));

                CSDK.Properties properties = Properties;
                if (properties != null)
                {
                    // The settings objects are locked while their XML is built so they are not
                    // read mid-change.
                    lock (properties)
                    {
                        // GetXML receives the converter name, so only that converter's properties
                        // are written; a null result leaves the Converter element with just its
                        // value attribute.
                        XElement converterproperties = properties.GetXML(VerboseXMLInput, Converter);
                        if (converterproperties != null)
                        {
                            converter.Add(converterproperties);

                            if (VerboseXMLInput)
                            {
                                converter.AddFirst(new XComment("For details see the CSDK documentation."));
                                converter.AddFirst(new XComment("Default values are not transmitted."));
                                converter.AddFirst(new XComment("Each property is defined with \"propertyname\", \"type\" and \"value\"."));
                                converter.AddFirst(new XComment("Definition of the Converter's properties."));
                            }
                        }
                    }
                }

                value.AddFirst(converter);

                if (VerboseXMLInput)
                {
                    value.AddFirst(new XComment("Definition of the converter used to generate output."));
                }
            }

            // Output is written only when an export step is set, even if a name is stored.
            if (!String.IsNullOrEmpty(Output) && (Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == WORKFLOWTYPE.CWFF_EXPORTDOC)
            {
                XElement output = new XElement("Output");
                output.Add(new XAttribute("type", "string"));
                // With an index the output is replaced by a numbered file parameter; otherwise
                // environment variables in the name are expanded.
                if (outputfileindex != null)
                {
                    // With an index set, the stored name is not written; ParameterOutputFile
                    // supplies the value and takes the index by reference, so any change it makes
                    // is seen by the caller and by later job items.
                    output.Add(new XAttribute("value", ParameterOutputFile(ref outputfileindex)));
                }
                else
                {
                    // Example: "%TEMP%\out.pdf" is written with %TEMP% replaced from the current
                    // process environment; unknown variables stay as written.
                    output.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(Output)));
                }
                value.AddFirst(output);

                if (VerboseXMLInput)
                {
                    value.AddFirst(new XComment("Definition of the output file."));
                }
            }

            CSDK.Settings settings = Settings;
            if (settings != null)
            {
                lock (settings)
                {
                    // Settings and parameters pass a null key where the converter block passes its
                    // name, mirroring how Load reads them back.
                    XElement settingsvalue = settings.GetXML(VerboseXMLInput, null);
                    if (settingsvalue != null)
                    {
                        value.AddFirst(settingsvalue);
                        if (VerboseXMLInput)
                        {
                            value.AddFirst(new XComment("For details see the CSDK documentation."));
                            value.AddFirst(new XComment("Each setting is defined with \"settingname\", \"type\" and \"value\"."));
                            value.AddFirst(new XComment("Definition of the Document's settings."));
                        }
                    }
                }
            }

            CSDK.Parameters parameters = Parameters;
            if (parameters != null)
            {
                lock (parameters)
                {
                    XElement parametersvalue = parameters.GetXML(VerboseXMLInput, null);
                    if (parametersvalue != null)
                    {
                        value.AddFirst(parametersvalue);

                        if (VerboseXMLInput)
                        {
                            value.AddFirst(new XComment("For available parameters see Galtarix.OmniPageCSDK.IproPlus.WFStepParameters class."));
                            value.AddFirst(new XComment("Default values are not transmitted."));
                            value.AddFirst(new XComment("Each parameter is defined with \"parametername\", \"type\" and \"value\"."));
                            value.AddFirst(new XComment("Definition of the Workflow's parameters."));
                        }
                    }
                }
            }

            // An Inputs element is written whenever the list has entries, even if all of them are
            // null or unnamed, which leaves an empty array.
            if (Inputs != null && Inputs.Count > 0)
            {
                XElement inputs = new XElement("Inputs");
                inputs.Add(new XAttribute("type", "array"));
                foreach (FilePages input in Inputs)
                {
                    if (input == null)
                    {
                    }
                    else if (String.IsNullOrEmpty(input.Name))
                    {
                    }
                    else
                    {
                        XElement inputelement = new XElement("Input");
                        inputelement.Add(new XAttribute("type", "string"));
                        // Null or unnamed inputs are left out, matching validation. Each written
                        // input either takes the next indexed file parameter or its expanded name.
                        if (inputfileindex != null)
                        {
                            // The index is passed by reference once per written input, so skipped
                            // entries do not consume an index.
                            inputelement.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
                        }
                        else
                        {
                            inputelement.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(input.Name)));
                        }
                        // Pages are written in list order as integer elements inside their Input
                        // element, which is where Load looks for them.
                        if (input.Pages != null && input.Pages.Count > 0)
                        {
                            XElement pages = new XElement("Pages");
                            pages.Add(new XAttribute("type", "array"));
                            foreach (int page in input.Pages)
                            {
                                XElement pageelement = new XElement("Page");
                                pageelement.Add(new XAttribute("type", "integer"));
                                pageelement.Add(new XAttribute("value", page));
                                pages.Add(pageelement);
                            }
                            inputelement.Add(pages);
                        }
                        inputs.Add(inputelement);
                    }
                }
                value.AddFirst(inputs);
                if (VerboseXMLInput)
                {
                    value.AddFirst(new XComment("Input files are always passed in an array."));
                    value.AddFirst(new XComment("Definition of the input files."));
                }
            }

            // The Type element is always written, even for CWFF_UNKNOWN, and because it is added
            // last it ends up first.
            XElement type = new XElement("Type");
            type.Add(new XAttribute("type", "integer"));
            // Flag names are joined with '|' after the fixed direct-workflow prefix, e.g.
            // "IWFT_WFS_DIRECT|CWFF_LOADIMG|CWFF_RECOGNIZE". Load reverses exactly this format, so
            // both sides must change together.
            type.Add(new XAttribute("value", "IWFT_WFS_DIRECT|" + Type.ToString().Replace(',', '|')));
            value.AddFirst(type);

            if (VerboseXMLInput)
            {
                value.AddFirst(new XComment("Definition of the steps in the workflow."));
            }

            return value;
        }

        /// <summary>
        /// Returns a list of comments that describes the element
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<XComment> Comments()
        {
            // Returns null when verbose XML is off.
            List<XComment> comments = null;
            if (VerboseXMLInput)
            {
                // The base comments come first, and this item's own lines are appended to the same
                // list.
                comments = base.Comments();
                AppendComments(comments);
            }
            return comments;
        }

        /// <summary>
        /// Appends a list of comments that describes the element
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void AppendComments(List<XComment> list)
        {
            // GetType().Name gives the runtime class name, so a derived item reports its own name.
            list.Add(new XComment(String.Format("\"{0}\" job item executes a standard OmniPage workflow.",
                                this.GetType().Name)));

            list.Add(new XComment("The number of the available steps is limited."));
        }

        /// <summary>
        /// Specifies data from XML
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Load(XElement node)
        {
            // All state is reset before reading, so anything missing from the XML stays at its
            // empty default instead of keeping earlier values.
            base.Load(node);
            Settings = new CSDK.Settings();
            Parameters = new CSDK.Parameters();
            Properties = new CSDK.Properties();
            Converter = null;
            Output = null;
            Inputs = new List<FilePages>();
            // Type and Converter are assigned through their setters, so on a bound item each of
            // these resets also refreshes the property inspector.
            Type = WORKFLOWTYPE.CWFF_UNKNOWN;

            // The XPath searches all descendants, so the first Converter value anywhere under the
            // node is used.
            XAttribute attribute = ((IEnumerable)node.XPathEvaluate(".//Converter/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                //Converter names are compared case-insensitively, e.g. gifconverter:GIF and gifconverter:Gif
                bool foundMatch = false;

                foreach (string knownConverter in CSDK.Properties.ConverterListAll)
                {
                    // Both sides are lowered before comparing, and a match stores the list
                    // spelling rather than the XML spelling.
                    if(knownConverter.ToLower() == attribute.Value.ToLower())
                    {
                        this.Converter = knownConverter;
                        foundMatch = true;
                        break;
                    }
                }

                if(foundMatch == false)
                {
                    throw new Exception(String.Format("Unknown converter:\"{0}\".", attribute.Value));
                }

                // Converter properties are read only after the converter is known, since they are
                // keyed by it.
                Properties.SetXML(node, Converter);
            }

            // Output is kept exactly as written, with environment variables unexpanded; expansion
            // happens only when the XML is produced.
            attribute = ((IEnumerable)node.XPathEvaluate(".//Output/@value")).Cast<XAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                Output = attribute.Value;
            }

            // Settings and parameters read from the same node with a null key, matching how
            // InputXMLContainer wrote them.
            Settings.SetXML(node, null);
            Parameters.SetXML(node, null);

            // Every Input value anywhere under the node becomes one FilePages entry, in document
            // order.
            foreach (XAttribute input in ((IEnumerable)node.XPathEvaluate(".//Input/@value")).Cast<XAttribute>())
            {
                // Example: an Input element with value "a.tif" holding a Page with value "2" adds
                // an entry named a.tif with page 2; pages are searched under the Input element
                // only.
                FilePages item = new FilePages() { Name = input.Value };
                // Page numbers must parse as integers; int.Parse throws otherwise.
                foreach (XAttribute page in ((IEnumerable)input.Parent.XPathEvaluate(".//Page/@value")).Cast<XAttribute>())
                {
                    item.Pages.Add(int.Parse(page.Value));
                }
                Inputs.Add(item);
            }

            // A missing Type element leaves Type at CWFF_UNKNOWN, which CacheMetadata then
            // reports.
            XAttribute typeattribute = ((IEnumerable)node.XPathEvaluate(".//Type/@value")).Cast<XAttribute>().FirstOrDefault();
            if (typeattribute != null)
            {
                int value = 0;
                // A purely numeric value is taken as the raw flag integer; anything else is parsed
                // as flag names.
                if (Int32.TryParse(typeattribute.Value, out value))
                {
                    // The stored integer has bit 0x10000000 cleared before the cast, so a value
                    // saved with the direct-workflow flag combined into it maps back to plain step
                    // flags. Example: 0x10000003 becomes 3.
                    Type = (WORKFLOWTYPE)(value & ~0x10000000);
                }
                else
                {
                    // The symbolic form is written as "IWFT_WFS_DIRECT|A|B" by InputXMLContainer;
                    // pipes become commas and the direct marker is dropped in either position so
                    // Enum.Parse sees only WORKFLOWTYPE names. Any other unknown name makes
                    // Enum.Parse throw.
                    Type = (WORKFLOWTYPE)Enum.Parse(typeof(WORKFLOWTYPE), (typeattribute.Value.Replace('|', ',')
                                                   .Replace(",IWFT_WFS_DIRECT", "")
                                                   .Replace("IWFT_WFS_DIRECT,", "")));
                }
            }

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static bool Upgrade(IEnumerable<XElement> elements, XmlNameTable table)
        {
            // The manager binds the prefixes used by the XPath queries below, with upgrade mapped
            // to the first element's default namespace.
            XmlNamespaceManager manager = new XmlNamespaceManager(table);
            // Only the first element decides the document and default namespace; an empty sequence
            // means nothing to upgrade.
            XElement xelement = (from x in elements select x).FirstOrDefault<XElement>();
            if (xelement == null)
            {
                return false;
            }

            bool upgraded = false;

            manager.AddNamespace("upgrade", xelement.GetDefaultNamespace().NamespaceName);
            manager.AddNamespace("scg", "clr-namespace:System.Collections.Generic;assembly=mscorlib");
            manager.AddNamespace("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            // local and local1 already name the new assembly names, so the element queries further
            // down match only after the namespace rewrite has run.
            manager.AddNamespace("local", "clr-namespace:;assembly=CSDKWorkflow");
            manager.AddNamespace("local1", "clr-namespace:;assembly=CSDKConverters");
            manager.AddNamespace("s", "clr-namespace:System;assembly=mscorlib");

            // iterate over all namespaces that are defined in .xaml: "xmlns clr-namespace:..."
            XDocument xdocument = xelement.Document;
            XPathNavigator xpathnavigator = xdocument.Root.CreateNavigator();
            // The in-scope namespaces are read once from the root before any rewrite, so the loop
            // sees the original declarations.
            foreach (KeyValuePair<string, string> keyValuePair in xpathnavigator.GetNamespacesInScope(XmlNamespaceScope.All))
            {
                // Example: "clr-namespace:;assembly=Converters" splits into "clr-namespace:" and
                // "assembly=Converters", and only the last segment is tested.
                string[] segments = keyValuePair.Value.Split(new char[]
                {
                    ';'
                });
                // Namespaces whose last segment is "assembly=Converters" or "assembly=CSDK" are
                // rewritten on the root and on every element using them, so the old assembly names
                // resolve. The test is exact, so already upgraded names are not matched again.
                if (segments.Last<string>() == "assembly=Converters")
                {
                    upgraded = true;

                    string value = keyValuePair.Value;
                    // Example: "clr-namespace:;assembly=Converters" becomes
                    // "clr-namespace:;assembly=CSDKConverters".
                    XNamespace xnamespace = value.Replace("assembly=Converters", "assembly=CSDKConverters");

                    // The root declaration is pointed at the new namespace under the same prefix.
                    xdocument.Root.SetAttributeValue(XNamespace.Xmlns + keyValuePair.Key, xnamespace);

                    foreach (XElement element in from x in xdocument.Root.Descendants()
                                                 where x.Name.Namespace == value
                                                 select x)
                    {
                        // Elements are renamed by local name into the new namespace, because
                        // changing the declaration alone does not change an element's expanded
                        // name.
                        element.Name = xnamespace + element.Name.LocalName;
                    }
                }

                // The two tests exclude each other for any one namespace, since the last segment
                // can equal only one of them.
                if (segments.Last<string>() == "assembly=CSDK")
                {
                    upgraded = true;

                    string value = keyValuePair.Value;
                    // Example: "clr-namespace:;assembly=CSDK" becomes
                    // "clr-namespace:;assembly=CSDKWorkflow".
                    XNamespace xnamespace = value.Replace("assembly=CSDK", "assembly=CSDKWorkflow");
                    xdocument.Root.SetAttributeValue(XNamespace.Xmlns + keyValuePair.Key, xnamespace);
                    foreach (XElement element in from x in xdocument.Root.Descendants()
                                                 where x.Name.Namespace == value
                                                 select x)
                    {
                        element.Name = xnamespace + element.Name.LocalName;
                    }
                }
            }

            // At the moment all elements of matching namespace are upgraded.
            foreach (XElement element in elements)
            {
                if (xdocument == null)
                {
                    xdocument = element.Document;
                }

                // Old FileName lists become FilePages lists, each text entry moving into a Name
                // attribute.
                foreach (XElement filenamelist in ((IEnumerable)element.XPathEvaluate(".//scg:List[@x:TypeArguments=\"FileName\"]", manager)).Cast<XElement>())
                {
                    upgraded = true;

                    //Upgrade element type
                    //<scg:List x:TypeArguments="FileName"> to <scg:List x:TypeArguments="FilePages">
                    ((IEnumerable)filenamelist.XPathEvaluate("./@x:TypeArguments", manager)).Cast<XAttribute>().FirstOrDefault<XAttribute>().Value = "FilePages";

                    foreach (XElement filename in ((IEnumerable)filenamelist.XPathEvaluate(".//upgrade:FileName", manager)).Cast<XElement>())
                    {
                        //<upgrade:FileName>test2.tif</upgrade:FileName> to <upgrade:FilePages Name="test2.tif"/>
                        filename.Name = XName.Get("FilePages", filename.Name.NamespaceName);
                        // The text is copied into Name before it is cleared; reversing these two
                        // lines would store an empty name.
                        filename.Add(new XAttribute("Name", filename.Value));
                        filename.Value = "";
                    }
                }

                XNamespace xamlnamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
                XNamespace systemnamespace = "clr-namespace:System;assembly=mscorlib";
                // Page lists of unsigned integers inside FilePages lists are converted to Int32 to
                // match the current page type.
                IEnumerable<XElement> pagelists = ((IEnumerable)element.XPathEvaluate(".//scg:List[@x:TypeArguments=\"FilePages\"]//upgrade:ClonableList[@x:TypeArguments=\"s:UInt32\"]", manager)).Cast<XElement>();
                foreach (XElement pagelist in pagelists)
                {
                    upgraded = true;

                    //<upgrade:ClonableList x:TypeArguments="s:UInt32"> to <upgrade:ClonableList x:TypeArguments="s:Int32">
                    //<s:UInt32 to <s:Int32
                    pagelist.SetAttributeValue(xamlnamespace + "TypeArguments", "s:Int32");

                    foreach (XElement page in ((IEnumerable)pagelist.XPathEvaluate(".//s:UInt32", manager)).Cast<XElement>())
                    {
                        page.Name = systemnamespace + "Int32";
                    }
                }

                XNamespace workflownamespace = "clr-namespace:;assembly=CSDKWorkflow";
                // <Setting> to <CSDKSettings>
                foreach (XElement setting in ((IEnumerable)element.XPathEvaluate(".//local:Setting", manager)).Cast<XElement>())
                {
                    upgraded = true;

                    setting.Name = workflownamespace + "CSDKSettings";
                    foreach (XElement child in setting.Elements())
                    {
                        // Children move into the workflow namespace whatever namespace they had
                        // before.
                        child.Name = workflownamespace + child.Name.LocalName.Replace("Setting", "CSDKSettings");
                    }
                }

                // <Settings> to <CSDKSettings>
                foreach (XElement settings in ((IEnumerable)element.XPathEvaluate(".//local:Settings", manager)).Cast<XElement>())
                {
                    upgraded = true;

                    settings.Name = workflownamespace + "CSDKSettings";
                    foreach (XElement child in settings.Elements())
                    {
                        // Example: a child Settings.Items becomes CSDKSettings.Items.
                        child.Name = workflownamespace + child.Name.LocalName.Replace("Settings", "CSDKSettings");
                    }
                }

                // <Parameters> to <CSDKParameters>
                foreach (XElement parameters in ((IEnumerable)element.XPathEvaluate(".//local:Parameters", manager)).Cast<XElement>())
                {
                    upgraded = true;

                    parameters.Name = workflownamespace + "CSDKParameters";
                    foreach (XElement child in parameters.Elements())
                    {
                        // Example: a child Parameters.X becomes CSDKParameters.X, in the workflow
                        // namespace.
                        child.Name = workflownamespace + child.Name.LocalName.Replace("Parameters", "CSDKParameters");
                    }
                }

                // <Converters> to <OutputConverters>
                IEnumerable<XElement> converterselements = ((IEnumerable)element.XPathEvaluate(".//local1:Converters", manager)).Cast<XElement>();
                XNamespace xoutputnamespace = "clr-namespace:;assembly=CSDKConverters";
                foreach (XElement converters in converterselements)
                {
                    upgraded = true;

                    converters.Name = xoutputnamespace + "OutputConverters";
                    foreach (XElement child in converters.Elements())
                    {
                        // Only "Converters." with its dot is replaced, so a property element
                        // Converters.X becomes OutputConverters.X in the converters namespace.
                        child.Name = xoutputnamespace + child.Name.LocalName.Replace("Converters.", "OutputConverters.");
                    }
                }
            }

            // True when any rewrite happened, so the caller knows the document changed.
            return upgraded;
        }
        
    }
}
