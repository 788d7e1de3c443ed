/*
 * Holds the root activity of a job: it registers every job item type, builds a job from one of
 * three file formats, attaches it to a workflow designer or a model tree, merges its items' XML
 * into one OCRJob document, and applies a service result message back onto the items. The static
 * constructor fills the shared JobItems table, keyed by lower-cased clsid. The flat XML loader
 * resolves element types through that table, and the XAML loader uses the UpgradedItems list it
 * also fills. LoadXML, LoadXWF, LoadJob and New all follow one order: build the job, clear
 * typedescriptorfallback, load it into a new WorkflowDesigner or the given ModelTreeManager, then
 * call SetDesigner. CacheMetadata keeps JobState in step with validation, and the StateChanged
 * event reports each change. Evaluate matches the message's per-item arrays to jobitems by
 * position.
 */
#pragma warning disable 1591

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Xml.Serialization;
    using System.Text;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Threading;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Configuration;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Threading;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using System.Activities;
    using System.Activities.Core.Presentation;
    using System.Activities.Presentation;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.PropertyEditing;
    using System.Activities.Presentation.View;

    /// <summary>
    /// It is a job.
    /// It descends from <see cref="Sequence" />.
    /// </summary>
    [TypeDescriptionProvider(typeof(JobTypeDescriptionProvider))]
    [Designer(typeof(JobSequenceDesigner))]
    public class Job : Sequence
    {
        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Dictionary<string, Type> JobItems = new Dictionary<string, Type>();

        // It has "Upgrade" method.
        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<Type> UpgradedItems = new List<Type>();

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static MethodInfo clearcachedinformationmethod = typeof(Job).GetMethod("ClearCachedInformation", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static FieldInfo rootactivityfield = typeof(Activity).GetField("rootActivity", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ModelTreeManager modeltreemanager;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowDesigner workflowdesigner;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal JOBLAUNCHER joblauncher;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool typedescriptorfallback = true;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal JOBSTATE jobstate = JOBSTATE.VALID;

        /// <summary>
        /// It defines a profile.
        /// </summary>
        public string Profile
        {
            // The file constructor sets Profile from the root element's "profile" attribute.
            // InputXMLContainer writes it back as the OCRJob "profile" attribute, but only when it
            // is neither null nor empty.
            get;
            set;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string messageid;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SynchronizationContext synchronizationcontext;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<string> jobitems = new List<string>();

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Register(JobItem item)
        {
            // Any exception ends this item's registration silently. Entries already written to
            // JobItems or UpgradedItems stay in place.
            try
            {
                Type type = item.GetType();
                // Clsids are stored lower-cased, and every lookup lower-cases its key too, so a
                // match on "ABC" and "abc" is the same.
                string clsid = item.Clsid.ToLower();
                // A type with a non-public static Upgrade(IEnumerable<XElement>, XmlNameTable) is
                // queued for the upgrade pass in LoadJob. This happens only when its clsid is not
                // already in the table, so a clsid first claimed by another type's compatible list
                // keeps this type out of UpgradedItems.
                if (!JobItems.ContainsKey(clsid) && type.GetMethod("Upgrade", BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(IEnumerable<XElement>), typeof(XmlNameTable) }, null) != null)
                {
                    UpgradedItems.Add(type);
                }
                // The indexer overwrites, so the last registration wins. If type B lists A's clsid
                // as compatible and is registered after A, files naming that clsid load as B.
                JobItems[clsid] = type;
                foreach (string compatibleclsid in item.GetCompatibleCLSIDs())
                    JobItems[compatibleclsid.ToLower()] = type;
            }
            catch
            {
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        static Job()
        {
            // The block below uses reflection on internal property-inspector types. If any type,
            // field or method is not found, the resulting exception is caught and the rest of the
            // static constructor still runs.
            try
            {
                Assembly assembly = typeof(System.Activities.Presentation.Model.ModelItem).Assembly;
                ResourceDictionary resourcedictionary = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.Resources.PropertyInspectorResources").GetMethod("GetResources", BindingFlags.Public | BindingFlags.Static).Invoke(null, null) as ResourceDictionary;
                Type choiceeditortype = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.FromExpression.Framework.ValueEditors.ChoiceEditor");
                Type automatedchoiceeditortype = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.Automation.AutomatedChoiceEditor");
                object combo = assembly.GetType("System.Activities.Presentation.Internal.PropertyEditing.FromExpression.Framework.ValueEditors.ChoiceEditorViewType").GetField("Combo", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                DependencyProperty viewtypeproperty = choiceeditortype.GetField("ViewTypeProperty", BindingFlags.Public | BindingFlags.Static).GetValue(null) as DependencyProperty;
                DependencyProperty itemtemplateproperty = choiceeditortype.GetField("ItemTemplateProperty", BindingFlags.Public | BindingFlags.Static).GetValue(null) as DependencyProperty;
                // Only triggers on the automated choice editor style whose Value text equals the
                // Combo view type and whose Property is ViewTypeProperty get the extra Setter.
                // Comparing ToString results matches on the value's text rather than on object
                // identity.
                foreach (TriggerBase trigger in (resourcedictionary[automatedchoiceeditortype] as Style).Triggers)
                {
                    Trigger datatrigger = trigger as Trigger;
                    if (datatrigger != null && (datatrigger.Value.ToString() == combo.ToString()) && datatrigger.Property == viewtypeproperty)
                    {
                        DataTemplate datatemplate = new DataTemplate();
                        // The combo items are shown through a TextBlock with a custom text converter.
                        datatemplate.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
                        // A Binding with no Path binds to the data context itself, which is the
                        // combo item. The converter then turns that item into the text shown.
                        Binding binding = new Binding();
                        binding.Converter = new CustomTextConverter();
                        // Explicit means the TextBlock never pushes its text back to the item
                        // unless UpdateSource is called.
                        binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
                        datatemplate.VisualTree.SetBinding(TextBlock.TextProperty, binding);
                        Setter setter = new Setter(itemtemplateproperty, datatemplate);
                        datatrigger.Setters.Add(setter);
                    }
                }
            }
            catch
            {
                // Ignore errors.
            }
            DesignerMetadata designerMetadata = new DesignerMetadata();
            // This registers the standard activity designers, so built-in activities placed inside
            // a job get their usual designer surfaces.
            designerMetadata.Register();
            // When Decrypt returns null for a stored value, the setting is cleared to null. Later
            // readers, including the password field initializers, then see no value rather than
            // that one.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.SBSharedAccessKey))
            {
                string password = PasswordConverter.Decrypt(Properties.Settings.Default.SBSharedAccessKey, false) as string;
                if (password == null)
                {
                    Properties.Settings.Default.SBSharedAccessKey = null;
                }
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.OPSPassword))
            {
                string password = PasswordConverter.Decrypt(Properties.Settings.Default.OPSPassword, false) as string;
                if (password == null)
                {
                    Properties.Settings.Default.OPSPassword = null;
                }
            }
            // These static flags copy the current settings. Settings() copies them again after the
            // dialog is confirmed.
            JobItem.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            JobItem.VerboseOutput = Properties.Settings.Default.VerboseXMLOutput;
            JobItemContainer.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            // Initialize lazy fields eagerly.
            new CSDK.Settings();
            new CSDK.Properties();
            new CSDK.Parameters();
            // Register JobItems.
            Assembly executingassembly = Assembly.GetExecutingAssembly();
            // Each exported, non-abstract JobItem subclass is built by full name through its
            // parameterless constructor, so its Clsid and compatible clsids can be read. The
            // enumeration order decides which type wins when two claim the same clsid.
            foreach (Type type in executingassembly.GetExportedTypes())
            {
                if (typeof(JobItem).IsAssignableFrom(type))
                {
                    if (!type.IsAbstract)
                    {
                        JobItem item = executingassembly.CreateInstance(type.FullName) as JobItem;
                        if (item != null)
                            Register(item);
                    }
                }
            }
            // Every value is marked dirty before JobSettings.Save, so each current value,
            // including any cleared above, counts as changed.
            foreach (SettingsPropertyValue property in Properties.Settings.Default.PropertyValues)
                property.IsDirty = true;
            JobSettings.Save();
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Job()
        {
            // Connection defaults come from user settings each time a job is created. The two
            // password fields are filled by their initializers and not through the property
            // setters, so both valid flags start true whatever the stored text is.
            OmniPageServiceEndPoint = Properties.Settings.Default.OPSEndPoint;
            OmniPageServiceUserName = Properties.Settings.Default.OPSUserName;
            OmniPageServiceDomain = Properties.Settings.Default.OPSDomain;
            OmniPageServiceV3EndPoint = Properties.Settings.Default.OPSV3EndPoint;
            OmniPageServiceV3UserName = Properties.Settings.Default.OPSV3UserName;
            OmniPageServiceV3Domain = Properties.Settings.Default.OPSV3Domain;
            joblauncher = Properties.Settings.Default.JobLauncher;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Job(string filename)
            : this()
        {
            // Parses the flat job format: each JobItem element names its type by clsid, its own
            // id, and optionally the id of the item it depends on.
            Dictionary<string, JobItemDescriptor> descriptors = new Dictionary<string, JobItemDescriptor>();
            List<JobItemDescriptor> roots = new List<JobItemDescriptor>();
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document with a DTD makes XmlReader throw, and with no resolver no external
            // resource is fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XDocument xdocument = null;
            using (XmlReader reader = XmlReader.Create(filename, settings))
            {
                xdocument = XDocument.Load(reader);
            }
            // XPathEvaluate returns an untyped sequence for an attribute query. FirstOrDefault
            // yields null when the root has no "profile" attribute, and Profile is then left
            // unset.
            XAttribute profile = ((System.Collections.IEnumerable)xdocument.Root.XPathEvaluate("./@profile")).Cast<XAttribute>().FirstOrDefault();
            if (profile != null)
            {
                Profile = profile.Value;
            }
            // Elements are taken in document order, at any depth, so a dependency must name an id
            // that appeared earlier. With A (id a) followed by B (dependency a), B becomes A's
            // child. With the order reversed, "Unknown dependency id: a" is thrown.
            foreach (XElement element in xdocument.Root.XPathSelectElements(".//JobItem"))
            {
                JobItemDescriptor descriptor = new JobItemDescriptor();
                descriptor.content = element;
                XAttribute attribute = element.Attribute("clsid");
                if (attribute == null)
                    throw new Exception("Missing attribute: clsid");
                // The out argument writes the resolved type straight into the descriptor's type
                // field.
                if (!JobItems.TryGetValue(attribute.Value.ToLower(), out descriptor.type))
                    throw new Exception(string.Format("Unknown clsid: {0}", attribute.Value));
                attribute = element.Attribute("id");
                if (attribute == null)
                    throw new Exception("Missing attribute: id");
                // Ids are lower-cased, so "Item1" and "item1" count as duplicates.
                string id = attribute.Value.ToLower();
                if (descriptors.ContainsKey(id))
                    throw new Exception(string.Format("Duplicate id: {0}", attribute.Value));
                attribute = element.Attribute("dependency");
                if (attribute != null)
                {
                    JobItemDescriptor parent;
                    if (!descriptors.TryGetValue(attribute.Value.ToLower(), out parent))
                        throw new Exception(string.Format("Unknown dependency id: {0}", attribute.Value));
                    parent.children.Add(descriptor);
                }
                else
                {
                    roots.Add(descriptor);
                }
                // The id is added only after the dependency lookup, so an element that names
                // itself as its dependency fails as unknown.
                descriptors[id] = descriptor;
            }
            // A file without JobItem elements gives an empty job, and Load is never called.
            if (roots.Count > 0)
            {
                Load(roots);
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Settings()
        {
            JobSettings settings = new JobSettings();
            // On OK an empty Converters list is rebuilt by deserializing the setting's default XML
            // text into a StringCollection. CreateRuntime is set, everything is saved, and the
            // verbose flags are copied again. On cancel, Reload drops the in-memory edits the
            // dialog made.
            if (settings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (Properties.Settings.Default.Converters.Count == 0)
                {
                    StringReader stringreader = new StringReader(Properties.Settings.Default.Properties["Converters"].DefaultValue as string);
                    XmlSerializer xmlserialer = new XmlSerializer(Properties.Settings.Default.Converters.GetType());
                    Properties.Settings.Default.Converters = xmlserialer.Deserialize(stringreader) as StringCollection;
                }
                Properties.Settings.Default.CreateRuntime = true;
                JobSettings.Save();
                JobItem.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
                JobItem.VerboseOutput = Properties.Settings.Default.VerboseXMLOutput;
                JobItemContainer.VerboseInput = Properties.Settings.Default.VerboseXMLInput;
            }
            else
            {
                Properties.Settings.Default.Reload();
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static WorkflowDesigner CreateDesigner()
        {
            WorkflowDesigner result = new WorkflowDesigner();
            // The designer targets .NET Framework 4.5 with annotations off and auto-surround with
            // Sequence on. Each loader calls this only when no ModelTreeManager is passed in.
            result.Context.Services.GetService<DesignerConfigurationService>().TargetFrameworkName = new System.Runtime.Versioning.FrameworkName(".NETFramework", new Version(4, 5));
            result.Context.Services.GetService<DesignerConfigurationService>().AnnotationEnabled = false;
            result.Context.Services.GetService<DesignerConfigurationService>().AutoSurroundWithSequenceEnabled = true;
            result.Context.Services.GetService<DesignerConfigurationService>().LoadingFromUntrustedSourceEnabled = true;
            return result;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadXML(string file, ModelTreeManager manager = null)
        {
            // The file is parsed before any designer exists, so a malformed file throws without
            // creating one.
            Job job = new Job(file);
            // Loading into the designer happens with typedescriptorfallback cleared. SaveJob sets
            // it only for the length of a save.
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            // The name comes from the file name alone, so "jobs/scan.xml" shows as "scan".
            job.DisplayName = Path.GetFileNameWithoutExtension(file);
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadXWF(string file, ModelTreeManager manager = null)
        {
            Workflow[] workflows = Workflow.Load(file);
            Job job = new Job();
            job.DisplayName = Path.GetFileNameWithoutExtension(file);
            // Each workflow read from the file becomes a direct child activity, in the order
            // Workflow.Load returned them.
            foreach (Workflow workflow in workflows)
            {
                job.Activities.Add(workflow);
            }
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanDependencies()
        {
            // After the base cleanup, the cached information and the root activity link are reset
            // through reflection. Both steps are skipped when the member was not found.
            base.CleanDependencies();
            if (clearcachedinformationmethod != null)
                clearcachedinformationmethod.Invoke(this, null);
            if (rootactivityfield != null)
                rootactivityfield.SetValue(this, null);
            // Once the manager is cleared, CleanErrors, Evaluate and UpdatePropertyInspector stop
            // writing to the model until SetDesigner runs again.
            modeltreemanager = null;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SaveJob(string filename)
        {
            // The flag is on only while Flush and Save run, and is cleared afterwards rather than
            // restored. If either call throws, it stays set. Without a designer nothing is written
            // and no error is raised.
            typedescriptorfallback = true;
            if (workflowdesigner != null)
            {
                workflowdesigner.Flush();
                workflowdesigner.Save(filename);
            }
            typedescriptorfallback = false;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job LoadJob(string file, ModelTreeManager manager = null)
        {
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            Job job = null;
            // Reads a XAML job file. Before the XAML is parsed, each registered type with an
            // Upgrade method gets to rewrite its own elements in the document.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                XDocument xdocument = null;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(fs, settings))
                {
                    xdocument = XDocument.Load(reader);
                    if (UpgradedItems.Count > 0)
                    {
                        XmlNamespaceManager namespacemanager = new XmlNamespaceManager(reader.NameTable);
                        // The "upgrade" prefix is bound to the root's default namespace, so only
                        // elements in that namespace match. For a type named X the query is
                        // ".//upgrade:X", and X's Upgrade receives every such element together
                        // with the reader's name table.
                        namespacemanager.AddNamespace("upgrade", xdocument.Root.GetDefaultNamespace().NamespaceName);
                        foreach (Type type in UpgradedItems)
                        {
                            IEnumerable<XElement> elements = ((System.Collections.IEnumerable)xdocument.XPathEvaluate(string.Format(".//upgrade:{0}", type.Name), namespacemanager)).Cast<XElement>();
                            if (elements != null && elements.Count() > 0)
                            {
                                type.GetMethod("Upgrade", BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(IEnumerable<XElement>), typeof(XmlNameTable) }, null).Invoke(null, new object[] { elements, reader.NameTable });
                            }
                        }
                    }
                }
                // The upgraded document is written to memory and parsed again by XamlReader, so
                // any edits made by Upgrade methods are what gets built. The root must be a Job.
                using (MemoryStream ms = new MemoryStream())
                {
                    xdocument.Save(ms);
                    ms.Seek(0, SeekOrigin.Begin);
                    job = XamlReader.Load(ms) as Job;
                }
            }
            job.typedescriptorfallback = false;
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Job New(ModelTreeManager manager = null)
        {
            // Creates an empty job and attaches it the same way the loaders do.
            Job job = new Job();
            job.typedescriptorfallback = false;
            WorkflowDesigner designer = null;
            if (manager == null)
            {
                designer = CreateDesigner();
            }
            if (designer != null)
            {
                designer.Load(job);
            }
            else
            {
                manager.Load(job);
            }
            job.SetDesigner(designer, manager);
            return job;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal event Action<JOBSTATE> StateChanged;

        /// <summary>
        /// It returns the state.
        /// It is <see cref="JOBSTATE.VALID" /> for valid, <see cref="JOBSTATE.INVALID" /> for erred,
        /// and <see cref="JOBSTATE.INVALID_REFRESH" /> for not refreshed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public JOBSTATE JobState
        {
            get
            {
                return jobstate;
            }
            internal set
            {
                // Handlers run only when the value really changes, and they run after it is
                // stored. VALID to INVALID raises the event once, while setting INVALID again
                // raises nothing.
                bool changed = jobstate != value;
                jobstate = value;
                if (changed)
                {
                    if (StateChanged != null)
                    {
                        StateChanged(jobstate);
                    }
                }
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkflowDesigner WorkflowDesigner
        {
            get
            {
                return workflowdesigner;
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetDesigner(WorkflowDesigner designer, ModelTreeManager manager)
        {
            // When there is a designer, its own ModelTreeManager replaces the one passed in.
            // Validation then runs once right after loading.
            modeltreemanager = manager;
            workflowdesigner = designer;
            if (workflowdesigner != null)
            {
                modeltreemanager = workflowdesigner.Context.Services.GetService<ModelTreeManager>();
                workflowdesigner.Context.Services.GetService<System.Activities.Presentation.Validation.ValidationService>().ValidateWorkflow();
                // The filter hides Cut, Copy and Paste by matching their header text, including
                // the access-key underscore. Entries that are not MenuItems, and all other items,
                // stay visible.
                workflowdesigner.ContextMenu.Items.Filter = delegate(object obj)
                {
                    MenuItem item = obj as MenuItem;
                    if (item == null)
                        return true;
                    string header = item.Header as string;
                    if (header == "_Paste" || header == "_Copy" || header == "Cu_t")
                        // _Paste, _Copy and Cu_t are not supported.
                        return false;
                    return true;
                };
                // The shell bar keeps only zoom, minimap and pan mode.
                workflowdesigner.Context.Services.GetService<DesignerView>().WorkflowShellBarItemVisibility = ShellBarItemVisibility.Zoom | ShellBarItemVisibility.MiniMap | ShellBarItemVisibility.PanMode;
            }
            if (modeltreemanager != null)
            {
                // Passing true creates the job's model item if needed. CleanErrors and Evaluate
                // look it up with false and skip the model update when it is missing.
                modeltreemanager.GetModelItem(this, true);
            }
            UpdateDependency("", modeltreemanager);
        }

        /// <summary>
        /// It defines the end point for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the name of EndPoint")]
        [ToolTipText("Enter the name of EndPoint")]
        [DisplayName("EndPoint")]
        public string OmniPageServiceEndPoint
        {
            get;
            set;
        }

        /// <summary>
        /// It defines the user name for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the User Name")]
        [ToolTipText("Enter the User Name")]
        [DisplayName("UserName")]
        public string OmniPageServiceUserName
        {
            get;
            set;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool opsuserpasswordvalid = true;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string opsuserpassword = Properties.Settings.Default.OPSPassword;

        /// <summary>
        /// It defines the password for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(PasswordPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the Password")]
        [ToolTipText("Enter the Password")]
        [DisplayName("Password")]
        public string OmniPageServiceSecurePassword
        {
            get
            {
                return opsuserpassword;
            }
            set
            {
                // The stored text is kept as given. The valid flag is true for null or empty
                // input; otherwise it is true only when Decrypt returns a value.
                opsuserpassword = value;
                if (string.IsNullOrEmpty(opsuserpassword))
                {
                    opsuserpasswordvalid = true;
                    return;
                }
                opsuserpasswordvalid = PasswordConverter.Decrypt(value, false) != null;
            }
        }

        /// <exclude />
        public bool OmniPageServicePasswordValid
        {
            get
            {
                return opsuserpasswordvalid;
            }
        }

        /// <exclude />
        public string OmniPageServicePassword
        {
            set
            {
                // This setter is write-only. It encrypts the plain text and goes through the
                // secure setter, so the valid flag is recomputed.
                OmniPageServiceSecurePassword = PasswordConverter.Encrypt(value) as string;
            }
        }

        /// <summary>
        /// It defines the domain for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the Domain")]
        [ToolTipText("Enter the Domain")]
        [DisplayName("Domain")]
        public string OmniPageServiceDomain
        {
            get;
            set;
        }

        /// <summary>
        /// It defines the end point for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the name of EndPoint")]
        [ToolTipText("Enter the name of EndPoint")]
        [DisplayName("EndPoint")]
        public string OmniPageServiceV3EndPoint
        {
            get;
            set;
        }

        /// <summary>
        /// It defines the user name for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the User Name")]
        [ToolTipText("Enter the User Name")]
        [DisplayName("UserName")]
        public string OmniPageServiceV3UserName
        {
            get;
            set;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool opsv3userpasswordvalid = true;

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string opsv3userpassword = Properties.Settings.Default.OPSV3Password;

        /// <summary>
        /// It defines the password for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(PasswordPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the Password")]
        [ToolTipText("Enter the Password")]
        [DisplayName("Password")]
        public string OmniPageServiceV3SecurePassword
        {
            get
            {
                return opsv3userpassword;
            }
            set
            {
                // Follows the same rules as the first connection's secure password: empty counts
                // as valid, otherwise the text must decrypt.
                opsv3userpassword = value;
                if (string.IsNullOrEmpty(opsv3userpassword))
                {
                    opsv3userpasswordvalid = true;
                    return;
                }
                opsv3userpasswordvalid = PasswordConverter.Decrypt(value, false) != null;
            }
        }

        /// <exclude />
        public bool OmniPageServiceV3PasswordValid
        {
            get
            {
                return opsv3userpasswordvalid;
            }
        }

        /// <exclude />
        public string OmniPageServiceV3Password
        {
            set
            {
                // Encrypts the plain text and routes it through the V3 secure setter, which
                // refreshes opsv3userpasswordvalid.
                OmniPageServiceV3SecurePassword = PasswordConverter.Encrypt(value) as string;
            }
        }

        /// <summary>
        /// It defines the domain for connection.
        /// </summary>
        [Category("Connection")]
        [Editor(typeof(StringPropertyValueEditor), typeof(PropertyValueEditor))]
        [HintText("Enter the Domain")]
        [ToolTipText("Enter the Domain")]
        [DisplayName("Domain")]
        public string OmniPageServiceV3Domain
        {
            get;
            set;
        }

        /// <summary>
        /// It defines the service for the job execution.
        /// </summary>
        [DisplayName("Executor")]
        [Category("Input")]
        public JOBLAUNCHER JobLauncher
        {
            get
            {
                return joblauncher;
            }
            set
            {
                // After the executor changes, the property grid is asked to re-read the job, but
                // only when the grid is currently showing this job.
                joblauncher = value;
                UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static bool UpdatePropertyInspector(ModelTreeManager modeltreemanager, WorkflowDesigner workflowdesigner, object update)
        {
            // Nothing happens unless a manager and a designer are both set, the designer view is
            // visible and there is an object to refresh. Otherwise the method returns false.
            if (modeltreemanager != null && workflowdesigner != null && workflowdesigner.View != null && workflowdesigner.View.IsVisible && update != null)
            {
                UIElement propertyview = workflowdesigner.PropertyInspectorView;
                FieldInfo displayedselectionfield = null;
                if (propertyview != null)
                {
                    // The private selection field of the inspector view gives the item now
                    // displayed. The object is refreshed only when its model item, created here if
                    // needed, is that same primary selection.
                    displayedselectionfield = propertyview.GetType().GetField("_displayedSelection", BindingFlags.Instance | BindingFlags.NonPublic);
                }
                Selection primaryselection = null;
                if (displayedselectionfield != null)
                {
                    primaryselection = (displayedselectionfield.GetValue(propertyview) as Selection);
                }
                ModelItem primaryitem = null;
                if (primaryselection != null)
                {
                    primaryitem = primaryselection.PrimarySelection;
                }
                ModelItem item = null;
                if (primaryitem != null)
                {
                    item = modeltreemanager.GetModelItem(update, true);
                }
                MethodInfo refreshpropertylist = null;
                if (item != null && primaryitem == item)
                {
                    refreshpropertylist = propertyview.GetType().GetMethod("RefreshPropertyList", BindingFlags.Instance | BindingFlags.NonPublic);
                }
                Delegate asyncrefreshpropertylist = null;
                if (refreshpropertylist != null)
                {
                    // Delay the update until the application is idle.
                    asyncrefreshpropertylist = Delegate.CreateDelegate(System.Linq.Expressions.Expression.GetDelegateType(refreshpropertylist.GetParameters().Select(p => p.ParameterType).Concat(new Type[] { refreshpropertylist.ReturnType }).ToArray()), propertyview, refreshpropertylist);
                }
                if (asyncrefreshpropertylist != null)
                {
                    // True means the refresh was queued, not that it ran. A false result covers
                    // every failed lookup and the case where the inspector shows a different item.
                    propertyview.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, asyncrefreshpropertylist, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// It defines the workflow.
        /// </summary>
        /// <seealso cref="InputXMLText" />
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Editor(typeof(IndirectTextPropertyValueEditor), typeof(DialogPropertyValueEditor))]
        [Description("It is the XML description of the job.")]
        [DisplayName("Workflow XML")]
        [Category("Input")]
        public override string InputXML
        {
            get
            {
                // The override only passes through to the base storage. It exists to give the
                // value its own editor, category and display name in the property grid.
                return base.InputXML;
            }
            set
            {
                base.InputXML = value;
            }
        }

        /// <summary>
        /// It defines whether the input XML is verbose.
        /// </summary>
        [DisplayName("Commented Workflow XML")]
        [Category("Input")]
        public override bool VerboseXMLInput
        {
            // Being an overriding auto-property, it has its own backing field. InputXMLContainer
            // reads it to decide whether to prepend explanatory comments.
            get;
            set;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void CleanErrors()
        {
            // Setting the value through the model item property lets the designer see the reset
            // StartError. The base cleanup then runs for the child items.
            StartError = new ExecutionError();
            ModelItem item = null;
            if (modeltreemanager != null)
            {
                item = modeltreemanager.GetModelItem(this, false);
            }
            if (item != null)
            {
                item.Properties["StartError"].SetValue(StartError);
            }
            base.CleanErrors();
        }

        /// <summary>
        /// It defines the start error occured at the last execution.
        /// </summary>
        [Editor(typeof(ExecutionErrorPropertyValueEditor), typeof(PropertyValueEditor))]
        [Category("Result")]
        [Description("It is the start error occured at the last execution.")]
        [DisplayName("Start Error")]
        public ExecutionError StartError
        {
            get;
            set;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Launcher.AddMetaData and UpdateDependency run before HasViolations is read, so
            // anything they record is part of the check.
            base.CacheMetadata(metadata);
            Launcher.AddMetaData(this, metadata);
            UpdateDependency("", modeltreemanager);
            // VALID_REFRESH is left as it is. Every other state, INVALID_REFRESH included, becomes
            // INVALID or VALID depending on violations.
            if (JobState != JOBSTATE.VALID_REFRESH)
            {
                if (metadata.HasViolations)
                {
                    JobState = JOBSTATE.INVALID;
                }
                else
                {
                    JobState = JOBSTATE.VALID;
                }
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Execute()
        {
            // Execute and Cancel both hand this job to Launcher, which does the actual work.
            Launcher.Launch(this);
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Cancel()
        {
            Launcher.Cancel(this);
        }

        /// <summary>
        /// It is an input XML file in the string format.
        /// </summary>
        public override string InputXMLText
        {
            get
            {
                // One local is passed for all three ref parameters, so the three counters share
                // the same storage during this call and each item sees the others' updates.
                int? fileindex = null;
                XContainer xmlcontainer = InputXMLContainer(ref fileindex, ref fileindex, ref fileindex) as XContainer;
                if (!(xmlcontainer is XDocument))
                {
                    return "";
                }
                StringBuilder sb = new StringBuilder();
                // Writing to a StringWriter makes the XML declaration report UTF-16, the writer's
                // encoding.
                using (TextWriter tw = new StringWriter(sb))
                {
                    (xmlcontainer as XDocument).Save(tw);
                }
                return sb.ToString();
            }
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XDocument root = new XDocument(new XElement("OCRJob"));
            if (!string.IsNullOrEmpty(Profile))
                root.Root.SetAttributeValue("profile", Profile);
            // The lock on the job is held while child activities are walked and their XML is
            // collected.
            lock (this)
            {
                if (VerboseXMLInput)
                {
                    // Each AddFirst puts its comment ahead of the earlier ones, so the document
                    // ends up starting with "This xml will be sent to OCRService." and ending with
                    // the enum hint.
                    root.AddFirst(new XComment(@"If ""type"" is an exported enum, then symbolic values can be applied."));
                    root.AddFirst(new XComment(@"""type"" attibutes determine the interpretation of ""value"" attributes."));
                    root.AddFirst(new XComment("The xml is case sensitive."));
                    root.AddFirst(new XComment("This xml will be sent to OCRService."));
                }
                foreach (Activity activity in Activities)
                {
                    // Activities that do not implement IJobItem, or that return no XML, add
                    // nothing. The shared counters are passed on, so numbering continues across
                    // items.
                    IJobItem jobitem = activity as IJobItem;
                    if (jobitem != null)
                    {
                        XContainer xmlcontainer = jobitem.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
                        if (xmlcontainer != null)
                        {
                            // A direct JobItem contributes its own comments and then its XML. Any
                            // other item is flattened instead: each JobItem element at any depth
                            // in its XML is copied up to OCRJob.
                            if (activity is JobItem)
                            {
                                List<XComment> comments = jobitem.Comments();
                                if (comments != null)
                                    foreach (XComment comment in comments)
                                        root.Root.Add(comment);
                                root.Root.Add(xmlcontainer);
                            }
                            else
                            {
                                foreach (XElement jobitemelement in xmlcontainer.XPathSelectElements(".//JobItem"))
                                {
                                    Stack<XComment> comments = new Stack<XComment>();
                                    XComment comment = null;
                                    // The backward walk collects only the comments directly before
                                    // the element. The stack restores their order, so comments c1,
                                    // c2 ahead of an item come out as c1, c2. Adding nodes that
                                    // already have a parent copies them.
                                    for (comment = jobitemelement.PreviousNode as XComment; comment != null; comment = comment.PreviousNode as XComment)
                                        comments.Push(comment);
                                    foreach (XComment comment2 in comments)
                                        root.Root.Add(comment2);
                                    root.Root.Add(jobitemelement);
                                }
                            }
                        }
                    }
                }
            }
            return root;
        }

        /// <exclude />
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Evaluate(OPServiceMessage message)
        {
            // The message arrays line up with jobitems by position. An id that no longer resolves
            // is skipped, but i still advances, so later items keep their slots.
            for (int i = 0; i < jobitems.Count; i++)
            {
                JobItem jobitem = (this as IJobItemInternal).FindJobItem(jobitems[i]);
                if (jobitem != null)
                {
                    int starterror = 0;
                    int[] runtimeerrors = null;
                    string[][] runtimeerrordescriptions = null;
                    string responsexml = null;
                    // Each array may be null or shorter than the list. A missing entry leaves the
                    // start error at 0 and the other values null.
                    if (message.StartErrors != null && i < message.StartErrors.Length)
                        starterror = message.StartErrors[i];
                    if (message.RuntimeErrors != null && i < message.RuntimeErrors.Length)
                        runtimeerrors = message.RuntimeErrors[i];
                    if (message.RuntimeErrorDescriptions != null && i < message.RuntimeErrorDescriptions.Length)
                        runtimeerrordescriptions = message.RuntimeErrorDescriptions[i];
                    if (message.ResponseXML != null && i < message.ResponseXML.Length)
                        responsexml = message.ResponseXML[i];
                    jobitem.SetErrors(CSDK.CSDK.Engine, starterror, runtimeerrors, runtimeerrordescriptions, responsexml);
                }
            }
            string param;
            // The job-level text is the trimmed description followed by the trimmed parameter in
            // parentheses. When there is no parameter, the code is shown in hex, so a start error
            // of 255 ends in "(FF)".
            string description = JobItem.GetErrorInfo(CSDK.CSDK.Engine, message.StartError, out param);
            StartError = new ExecutionError()
            {
                ErrorString = string.Format("{0} ({1})", description.Trim(), string.IsNullOrEmpty(param) ? message.StartError.ToString("X") : param.Trim()),
                Error = message.StartError
            };
            ModelItem item = null;
            if (modeltreemanager != null)
            {
                // The model item is looked up without being created. Only an existing item
                // receives the new StartError, which is the same path CleanErrors uses.
                item = modeltreemanager.GetModelItem(this, false);
            }
            if (item != null)
            {
                item.Properties["StartError"].SetValue(StartError);
            }
        }
    }
}

#pragma warning restore 1591
