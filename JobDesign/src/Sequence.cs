using System;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Markup;
using System.Xml.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// A job item or a container of them: it gives its part of the OCR service's request.
    /// </summary>
    public interface IJobItem
    {
        XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex);

        List<XComment> Comments();
    }

    internal interface IJobItemInternal
    {
        /// <summary>
        /// The job item with the id in this container, or null.
        /// </summary>
        JobItem FindJobItem(string id);
    }

    /// <summary>
    /// A job item that runs an engine workflow.
    /// </summary>
    public interface IWorkflowBase
    {
        WORKFLOWTYPE Type { get; }

        CSDK.Parameters Parameters { get; }
    }

    /// <summary>
    /// A job item of a job file, before it is built: its element, its type and the items that
    /// depend on it.
    /// </summary>
    internal class JobItemDescriptor
    {
        internal XElement content;
        internal Type type;
        internal List<JobItemDescriptor> children = new List<JobItemDescriptor>();
    }

    /// <summary>
    /// An activity that holds job items.
    /// </summary>
    public abstract class JobItemContainer : NativeActivity
    {
        /// <summary>
        /// Whether new containers comment their request XML.
        /// </summary>
        internal static bool VerboseInput { get; set; }
    }

    /// <summary>
    /// Job items that run one after the other: each depends on the one before it. A nested
    /// Sequence is a branch: its first item depends on the item before the Sequence, as does the
    /// first item of each Sequence beside it.
    /// </summary>
    [ContentProperty("Activities")]
    public class Sequence : JobItemContainer, IJobItem, IJobItemInternal
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Variable<int> next = new Variable<int>();

        /// <summary>
        /// The Sequence that holds this one, as the last dependency update found it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Sequence container;

        public Sequence()
        {
            VerboseXMLInput = VerboseInput;
        }

        [Browsable(false)]
        public Collection<Activity> Activities { get; } = new Collection<Activity>();

        /// <summary>
        /// The XML description of the items, shown (not edited) through the property grid.
        /// </summary>
        public virtual string InputXML
        {
            get { return InputXMLText; }
            set { }
        }

        /// <summary>
        /// InputXML is computed, so it is not saved.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool ShouldSerializeInputXML()
        {
            return false;
        }

        public virtual bool VerboseXMLInput { get; set; }

        public virtual string InputXMLText
        {
            get
            {
                int? fileindex = null;
                return InputXMLContainer(ref fileindex, ref fileindex, ref fileindex).ToString();
            }
        }

        /// <summary>
        /// The items' elements, each after its comments, in a Sequence element.
        /// </summary>
        public virtual XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
        {
            XElement root = new XElement("Sequence");
            foreach (Activity activity in Activities)
            {
                IJobItem jobitem = activity as IJobItem;
                if (jobitem == null)
                    continue;
                XContainer xmlcontainer = jobitem.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
                if (xmlcontainer == null)
                    continue;
                if (activity is JobItem)
                {
                    List<XComment> comments = jobitem.Comments();
                    if (comments != null)
                        root.Add(comments);
                    root.Add(xmlcontainer);
                }
                else
                {
                    root.Add(xmlcontainer.Nodes());
                }
            }
            return root;
        }

        public virtual List<XComment> Comments()
        {
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanErrors()
        {
            foreach (Activity activity in Activities)
            {
                if (activity is JobItem)
                    ((JobItem)activity).CleanErrors();
                else if (activity is Sequence)
                    ((Sequence)activity).CleanErrors();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void CleanDependencies()
        {
            foreach (Activity activity in Activities)
            {
                if (activity is JobItem)
                    ((JobItem)activity).CleanDependencies();
                else if (activity is Sequence)
                    ((Sequence)activity).CleanDependencies();
            }
            container = null;
        }

        /// <summary>
        /// Makes each item depend on the one before it, the first on the item with the id ("" for
        /// none); gives the id of the last item, on which the item after this Sequence depends.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual string UpdateDependency(string id, ModelTreeManager manager)
        {
            string last = id;
            foreach (Activity activity in Activities)
            {
                if (activity is JobItem)
                {
                    ((JobItem)activity).container = this;
                    last = ((JobItem)activity).UpdateDependency(last, manager);
                }
                else if (activity is Sequence)
                {
                    ((Sequence)activity).container = this;
                    ((Sequence)activity).UpdateDependency(last, manager);
                }
            }
            return last;
        }

        /// <summary>
        /// Builds the items of a job file: a chain of single dependencies in this Sequence, and
        /// items that depend on the same item each in a nested Sequence.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Load(List<JobItemDescriptor> roots)
        {
            List<JobItemDescriptor> descriptors = roots;
            while (descriptors.Count == 1)
            {
                JobItem item = (JobItem)Activator.CreateInstance(descriptors[0].type);
                item.Load(descriptors[0].content);
                Activities.Add(item);
                descriptors = descriptors[0].children;
            }
            foreach (JobItemDescriptor descriptor in descriptors)
            {
                Sequence branch = new Sequence();
                branch.Load(new List<JobItemDescriptor> { descriptor });
                Activities.Add(branch);
            }
        }

        /// <summary>
        /// Whether an item of the type runs before the item on its path from this Sequence: found
        /// tells whether the item is in this Sequence at all.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool IsJobItemTypeOnPath(Activity item, Type type, out bool found)
        {
            bool onpath = false;
            foreach (Activity activity in Activities)
            {
                if (activity == item)
                {
                    found = true;
                    return onpath;
                }
                Sequence branch = activity as Sequence;
                if (branch != null)
                {
                    bool inbranch = branch.IsJobItemTypeOnPath(item, type, out found);
                    if (found)
                        return onpath || inbranch;
                }
                else if (type.IsInstanceOfType(activity))
                {
                    onpath = true;
                }
            }
            found = false;
            return false;
        }

        JobItem IJobItemInternal.FindJobItem(string id)
        {
            foreach (Activity activity in Activities)
            {
                JobItem jobitem = activity as JobItem;
                if (jobitem != null && string.Equals(jobitem.JobItemId, id, StringComparison.OrdinalIgnoreCase))
                    return jobitem;
                IJobItemInternal container = activity as IJobItemInternal;
                jobitem = container != null ? container.FindJobItem(id) : null;
                if (jobitem != null)
                    return jobitem;
            }
            return null;
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.SetChildrenCollection(Activities);
            metadata.AddImplementationVariable(next);
        }

        protected override void Execute(NativeActivityContext context)
        {
            ScheduleNext(context, null);
        }

        void ScheduleNext(NativeActivityContext context, ActivityInstance completed)
        {
            int index = next.Get(context);
            if (index < Activities.Count)
            {
                next.Set(context, index + 1);
                context.ScheduleActivity(Activities[index], ScheduleNext);
            }
        }
    }
}
