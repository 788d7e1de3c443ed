/*
 * Defines job items that name the pages an operation acts on, and turns their designer-edited
 * properties into an XML input container and back. Each InputXMLContainer override first calls the
 * base, then prepends its own elements with AddFirst, so a subclass's pages sit above the base's
 * settings and parameters. Load rebuilds the same properties from a node by XPath. PageWorkflow
 * carries OCR Settings and workflow Parameters. A type description provider hides Settings from
 * the property grid once UpdateDependency has bound the item to its parent Job, unless that job's
 * fallback flag or developer mode is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using Galtarix.CaptureSS.Util;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn;
#pragma warning disable CS1591
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
	[Designer(typeof(DynamicJobItemDesigner))]

	public class RemoveQualifiedPageZones : JobItem
	{
		/// <summary>
		/// Sets the fixed clsid and turns off XMLOutputRequired. Pages starts as null, which
		/// InputXMLContainer treats the same as an empty list.
		/// </summary>
		public RemoveQualifiedPageZones()
		{
			clsid = "{71462C49-BE62-446F-B3FF-FFEFE994DFC4}";
			XMLOutputRequired = false;
		}

		[Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
		[Category("Input")]
		[Description("Edit input page indices.")]
		[DisplayName("Pages")]

		public List<FileIndices> Pages { get; set; }

		/// <summary>
		/// Adds at most one validation error: the loop stops at the first non-null entry whose File
		/// is null or empty. Null entries are skipped, and a null Pages list passes without error.
		/// </summary>
		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			base.CacheMetadata(metadata);
			if (null != Pages)
			{
				foreach (FileIndices item in Pages)
				{
					if (null != item && string.IsNullOrEmpty(item.File))
					{
						metadata.AddValidationError("File name is required.");
						break;
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer xml = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			// A null or empty Pages list writes no Pages element. The comment text produced by
			// Comments describes an empty collection as meaning every page.
			if (null != Pages && 0 < Pages.Count)
			{
				XElement Pages_xml = new XElement("Pages");
				foreach (FileIndices FileIndices_value in Pages)
				{
					if (null != FileIndices_value)
					{
						XElement fileindices_xml = new XElement("Source");
						fileindices_xml.Add(new XAttribute("type", "string"));
						// When an input file index is being tracked, the Source value comes from
						// ParameterInputFile and the entry's own File is ignored. Passing the
						// index by ref lets that call change the counter seen by later entries and
						// later items.
						if (inputfileindex != null)
						{
							fileindices_xml.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
						}
						else
						{
							// Environment variables in the path are expanded when the XML is
							// built, so "%TEMP%\scan.tif" is written with the real temp folder. A
							// null File is written as an empty value.
							fileindices_xml.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(FileIndices_value.File) ? "" : FileIndices_value.File)));
						}
						// A Source whose page list is null or empty gets no SourcePages child.
						if (null != FileIndices_value.Pages && 0 < FileIndices_value.Pages.Count)
						{
							XElement SourcePages = new XElement("SourcePages");
							SourcePages.Add(new XAttribute("type", "array"));
							foreach (Index Index_value in FileIndices_value.Pages)
							{
								if (null != Index_value)
								{
									XElement index_xml = new XElement("Page");
									index_xml.Add(new XAttribute("type", "integer"));
									// The value is written with Index.ToString, and Load reads it
									// back with Index.Parse, so the two formats must match.
									index_xml.Add(new XAttribute("value", Index_value.ToString()));
									SourcePages.Add(index_xml);
								}
							}
							fileindices_xml.Add(SourcePages);
						}
						Pages_xml.Add(fileindices_xml);
					}
				}
				// AddFirst places the Pages element before everything the base container already
				// holds.
				xml.AddFirst(Pages_xml);
				if (VerboseXMLInput)
				{
					// Each AddFirst inserts at the top, so the comments are added in reverse of
					// reading order. After the five calls, "\"value\" attribute of the \"Source\"
					// tag…" is read first and "e.g. -1…" sits directly above the first Source.
					Pages_xml.AddFirst(new XComment("e.g. -1 means the last page in the source."));
					Pages_xml.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
					Pages_xml.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from Galtarix.OmniPageCSDK.IproPlus.JobDesign.SPECIALINDEX enumeration"));
					Pages_xml.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
					Pages_xml.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
					xml.AddFirst(new XComment("For details see Galtarix.OmniPageCSDK.IproPlus.Page.GetImage and Galtarix.OmniPageCSDK.IproPlus.Image.GetOrigin."));
					xml.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
					xml.AddFirst(new XComment("Definition of the input pages."));
				}
			}
			return xml;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override List<XComment> Comments()
		{
			// Returns null, not an empty list, when VerboseXMLInput is off, so callers must check
			// for null. In verbose mode the two lines are appended after the base comments.
			List<XComment> list = null;
			if (VerboseXMLInput)
			{
				list = base.Comments();
				list.Add(new XComment(string.Format("\"{0}\" job item removes zones of the required page(s).", GetType().Name)));
				list.Add(new XComment("If the collection is empty then every pages will be included."));
			}
			return list;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Load(System.Xml.Linq.XElement node)
		{
			base.Load(node);

			// Pages is replaced on every load, so entries from before the load are dropped rather
			// than merged.
			Pages = new List<FileIndices>();
			// ".//Source/@value" collects the value attribute of every Source descendant of node,
			// in document order. Each one becomes one FileIndices entry.
			foreach (XAttribute xsourceattribute in from xattribute in ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value")).Cast<XAttribute>() select xattribute)
			{
				FileIndices fileindices = new FileIndices() { File = xsourceattribute.Value };
				// The search starts at the attribute's parent Source element, so only Page
				// elements nested under that Source, such as those in its SourcePages, are
				// assigned to this file.
				foreach (XAttribute xpageattribute in from xattribute in ((System.Collections.IEnumerable)xsourceattribute.Parent.XPathEvaluate(".//Page/@value")).Cast<XAttribute>() select xattribute)
				{
					fileindices.Pages.Add(Index.Parse(xpageattribute.Value));
				}
				Pages.Add(fileindices);
			}
		}
	}

	/// <summary>
	/// Wraps the provider that was registered for PageWorkflow, so that descriptors for workflow
	/// instances can be swapped for a filtering one.
	/// </summary>
	internal class PageWorkflowTypeDescriptionProvider : TypeDescriptionProvider
	{
		/// <summary>
		/// Captured once when the class is first used and passed to the base constructor as the
		/// provider to delegate to.
		/// </summary>
		private static TypeDescriptionProvider defaulttypeprovider = System.ComponentModel.TypeDescriptor.GetProvider(typeof(PageWorkflow));

		public PageWorkflowTypeDescriptionProvider()
			: base(defaulttypeprovider)
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
			// Only non-null instances of PageWorkflow or a subclass get the filtering descriptor.
			// Queries made with just a type, or for other objects, get the base descriptor
			// unchanged.
			if (instance != null && typeof(PageWorkflow).IsAssignableFrom(instance.GetType()))
			{
				return new PageWorkflowCustomTypeDescriptor(typedescriptor, instance as PageWorkflow);
			}
			return typedescriptor;
		}
	}

	internal class PageWorkflowCustomTypeDescriptor : CustomTypeDescriptor
	{
		private PageWorkflow workflow = null;

		public PageWorkflowCustomTypeDescriptor(ICustomTypeDescriptor parent, PageWorkflow parentworkflow)
			: base(parent)
		{
			workflow = parentworkflow;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return FilterProperties(base.GetProperties());
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return FilterProperties(base.GetProperties(attributes));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertydescriptorcollection)
		{
			// Filtering applies only when the workflow has a parent job, that job's
			// typedescriptorfallback is false, and Personalization.DeveloperMode is off. In every
			// other case the collection is returned unchanged.
			if (null != workflow && null != workflow.parentjob && !workflow.parentjob.typedescriptorfallback && !Personalization.DeveloperMode)
			{
				List<PropertyDescriptor> result = new List<PropertyDescriptor>();
				foreach (PropertyDescriptor descr in propertydescriptorcollection)
				{
					// The match is on the literal name "Settings", so renaming that property would
					// make it visible again.
					if (descr.Name != "Settings")
					{
						result.Add(descr);
					}
				}
				return new PropertyDescriptorCollection(result.ToArray());
			}
			else return propertydescriptorcollection;
		}
	}

	[TypeDescriptionProvider(typeof(PageWorkflowTypeDescriptionProvider))]
	public abstract class PageWorkflow : JobItem, IWorkflowBase
	{
		/// <summary>
		/// Not set in this class. It is exposed read-only through Type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WORKFLOWTYPE type;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WorkflowDesigner workflowdesigner;

		/// <summary>
		/// Set together with workflowdesigner in UpdateDependency. Until then both are null, and
		/// FilterProperties leaves all properties visible.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Job parentjob;

		/// <summary>
		/// Both objects are created up front so that InputXMLContainer and the property grid find
		/// non-null instances before any Load.
		/// </summary>
		public PageWorkflow()
		{
			Settings = new Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Settings();
			Parameters = new Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Parameters();
		}

		#region "JobItems Input Properties"
		[Category("Input")]
		[Description("Specify workflow type.")]
		[Editor(typeof(FlagPropertyValueEditor<WORKFLOWTYPE>), typeof(System.Activities.Presentation.PropertyEditing.PropertyValueEditor))]
		public WORKFLOWTYPE Type
		{
			get
			{
				return type;
			}
		}

		[Browsable(true)]
		[ReadOnly(true)]
		[Category("Input")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DisplayName("OCR Engine's Settings")]
		[Description("Modify OCR settings.")]

		public Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Settings Settings { get; set; }

		[Browsable(true)]
		[ReadOnly(true)]
		[Category("Input")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DisplayName("Workflow's Parameters")]
		[Description("Modify workflow's parameters")]

		public Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Parameters Parameters { get; set; }

		#endregion

		#region "JobItems Properties"

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Job ParentJob
		{
			get
			{
				return parentjob;
			}
		}

		#endregion

		/// <summary>
		/// Binding happens only while workflowdesigner is still null and a manager is given, so it
		/// runs once. If the model root is not a Job, nothing is stored and a later call tries
		/// again.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override string UpdateDependency(string id, ModelTreeManager manager)
		{
			string updatedid = base.UpdateDependency(id, manager);
			if (null == workflowdesigner && null != manager)
			{
				Job job = manager.Root.GetCurrentValue() as Job;
				if (null != job)
				{
					parentjob = job;
					workflowdesigner = job.workflowdesigner;
					if (null != Parameters)
					{
						// Registers a description provider on this particular Parameters instance,
						// not on its type, so other Parameters objects are not affected.
						TypeDescriptor.AddProvider(new ParametersObjectTypeDescriptionProvider(this), Parameters);
					}
					JobDesign.BuiltIn.Job.UpdatePropertyInspector(modeltreemanager, workflowdesigner, this);
				}
			}
			return updatedid;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			// Order of the final XML: settings are prepended first and parameters after them, so
			// parameters come before settings. A subclass's Pages, prepended last, end up above
			// both, all of it ahead of the base content.
			XContainer xml = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			{
				// The local copy makes the null check, the lock and GetXML all use the same object
				// even if the property is reassigned meanwhile.
				var settings = Settings;
				if (null != settings)
				{
					// Holds the object's monitor while GetXML reads it. Other code that locks the
					// same instance cannot run at the same time.
					lock (settings)
					{
						XElement settings_xml = settings.GetXML(VerboseXMLInput, null);
						// A null result adds neither the element nor its verbose comments.
						if (null != settings_xml)
						{
							xml.AddFirst(settings_xml);
							if (VerboseXMLInput)
							{
								xml.AddFirst(new XComment("For details see the CSDK documentation."));
								xml.AddFirst(new XComment("Each setting is defined with \"settingname\", \"type\" and \"value\"."));
								xml.AddFirst(new XComment("Definition of the Document's settings."));
							}
						}
					}
				}
			}
			{
				var parameters = Parameters;
				if (null != parameters)
				{
					lock (parameters)
					{
						XElement parameters_xml = parameters.GetXML(VerboseXMLInput, null);
						if (null != parameters_xml)
						{
							xml.AddFirst(parameters_xml);
							if (VerboseXMLInput)
							{
								xml.AddFirst(new XComment("For available parameters see Galtarix.OmniPageCSDK.IproPlus.WFStepParameters class."));
								xml.AddFirst(new XComment("Default values are not transmitted."));
								xml.AddFirst(new XComment("Each parameter is defined with \"parametername\", \"type\" and \"value\"."));
								xml.AddFirst(new XComment("Definition of the Workflow's parameters."));
							}
						}
					}
				}
			}
			return xml;


		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override List<XComment> Comments()
		{
			// As in the other Comments overrides, this returns null when not verbose. Subclasses
			// change the extra lines through AppendComments instead of overriding this method.
			List<XComment> list = null;
			if (VerboseXMLInput)
			{
				list = base.Comments();
				AppendComments(list);
			}
			return list;
		}

		/// <summary>
		/// Receives the list that base.Comments returned and appends to it in place. It is called
		/// only in verbose mode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual void AppendComments(List<XComment> list)
		{
			list.Add(new XComment("If the collection is empty then every pages will be included."));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Load(System.Xml.Linq.XElement node)
		{
			base.Load(node);
			// Fresh objects are created before SetXML, so any setting missing from node keeps its
			// default instead of a value left over from before the load.
			Settings = new Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Settings();
			Parameters = new Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK.Parameters();

			Settings.SetXML(node, null);
			Parameters.SetXML(node, null);
		}
	}

	/// <summary>
	/// The page list is a flat set of indices with no source file, unlike RelativePageWorkflow,
	/// which pairs each index list with a file.
	/// </summary>
	public abstract class AbsolutePageWorkflow : PageWorkflow
	{
		public AbsolutePageWorkflow() : base()
		{
		}

		#region "JobItems Input Properties"

		/// <summary>
		/// UniqueCollectionAttribute marks the list for the collection editor. Neither
		/// InputXMLContainer nor Load removes duplicates.
		/// </summary>
		[Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
		[Category("Input")]
		[UniqueCollectionAttribute]
		[Description("Edit input page indices.")]
		[DisplayName("Pages")]

		public List<Index> Pages { get; set; }
		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer xml = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			if (null != Pages && 0 < Pages.Count)
			{
				XElement xpages = new XElement("Pages");
				// Here the Pages element itself carries type="array", because it holds Page
				// children directly without Source wrappers.
				xpages.Add(new XAttribute("type", "array"));
				foreach (Index index in Pages)
				{
					if (null != index)
					{
						XElement xpage = new XElement("Page");
						xpage.Add(new XAttribute("type", "integer"));
						xpage.Add(new XAttribute("value", index.ToString()));
						xpages.Add(xpage);
					}
				}
				xml.AddFirst(xpages);
				if (VerboseXMLInput)
				{
					// Added in reverse so they read in order. The array-level comment is prepended
					// to xml, and so appears above the Pages element.
					xpages.AddFirst(new XComment("e.g. -1 means the last page."));
					xpages.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
					xpages.AddFirst(new XComment("\"value\": any integer or any value from Galtarix.OmniPageCSDK.IproPlus.JobDesign.SPECIALINDEX enumeration"));
					xml.AddFirst(new XComment("Definition of the input page indices in an array."));
				}
			}
			return xml;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Load(System.Xml.Linq.XElement node)
		{
			base.Load(node);

			// The list is rebuilt from scratch. ".//Page/@value" matches Page elements at any
			// depth below node, in document order.
			Pages = new List<Index>();
			foreach (XAttribute xattribute in from xattribute in ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value")).Cast<XAttribute>() select xattribute)
			{
				Pages.Add(Index.Parse(xattribute.Value));
			}
		}
	}

	/// <summary>
	/// Reads and writes each page together with the source file it came from, in the
	/// Source/SourcePages layout.
	/// </summary>
	public abstract class RelativePageWorkflow : PageWorkflow
	{
		public RelativePageWorkflow() : base()
		{
		}

		#region "JobItems Input Properties"

		[Editor(typeof(CollectionPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.DialogPropertyValueEditor))]
		[Category("Input")]
		[Description("Edit input page indices.")]
		[DisplayName("Pages")]

		public List<FileIndices> Pages { get; set; }

		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			// Same rule as in RemoveQualifiedPageZones: one error at most, reported for the first
			// entry that has no file name.
			base.CacheMetadata(metadata);
			if (null != Pages)
			{
				foreach (FileIndices item in Pages)
				{
					if (null != item && string.IsNullOrEmpty(item.File))
					{
						metadata.AddValidationError("File name is required.");
						break;
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer xml = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			if (null != Pages && 0 < Pages.Count)
			{
				XElement Pages_xml = new XElement("Pages");
				foreach (FileIndices FileIndices_value in Pages)
				{
					if (null != FileIndices_value)
					{
						XElement fileindices_xml = new XElement("Source");
						fileindices_xml.Add(new XAttribute("type", "string"));
						// As above, a tracked input index takes the place of the entry's File.
						if (inputfileindex != null)
						{
							fileindices_xml.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
						}
						else
						{
							fileindices_xml.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(FileIndices_value.File) ? "" : FileIndices_value.File)));
						}
						if (null != FileIndices_value.Pages && 0 < FileIndices_value.Pages.Count)
						{
							XElement SourcePages = new XElement("SourcePages");
							SourcePages.Add(new XAttribute("type", "array"));
							foreach (Index Index_value in FileIndices_value.Pages)
							{
								if (null != Index_value)
								{
									XElement index_xml = new XElement("Page");
									index_xml.Add(new XAttribute("type", "integer"));
									index_xml.Add(new XAttribute("value", Index_value.ToString()));
									SourcePages.Add(index_xml);


								}
							}
							fileindices_xml.Add(SourcePages);
						}
						Pages_xml.Add(fileindices_xml);
					}
				}
				// Prepended after the base call, so this block ends up above the settings and
				// parameters that PageWorkflow added.
				xml.AddFirst(Pages_xml);
				if (VerboseXMLInput)
				{
					Pages_xml.AddFirst(new XComment("e.g. -1 means the last page in the source."));
					Pages_xml.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
					Pages_xml.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from Galtarix.OmniPageCSDK.IproPlus.JobDesign.SPECIALINDEX enumeration"));
					Pages_xml.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
					Pages_xml.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
					xml.AddFirst(new XComment("For details see Galtarix.OmniPageCSDK.IproPlus.Page.GetImage and Galtarix.OmniPageCSDK.IproPlus.Image.GetOrigin."));
					xml.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
					xml.AddFirst(new XComment("Definition of the input pages."));
				}
			}
			return xml;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Load(System.Xml.Linq.XElement node)
		{
			base.Load(node);

			Pages = new List<FileIndices>();
			// Each Source value attribute yields one entry. Its pages come only from Page elements
			// under that Source.
			foreach (XAttribute xsourceattribute in from xattribute in ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value")).Cast<XAttribute>() select xattribute)
			{
				FileIndices fileindices = new FileIndices() { File = xsourceattribute.Value };
				foreach (XAttribute xpageattribute in from xattribute in ((System.Collections.IEnumerable)xsourceattribute.Parent.XPathEvaluate(".//Page/@value")).Cast<XAttribute>() select xattribute)
				{
					fileindices.Pages.Add(Index.Parse(xpageattribute.Value));
				}
				Pages.Add(fileindices);
			}
		}
	}
}
#pragma warning restore CS1591
