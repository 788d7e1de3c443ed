using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// Shows the properties of the engine's settings (Settings.Setting) as those of Settings.
    /// </summary>
    internal class SettingsTypeDescriptionProvider : TypeDescriptionProvider
    {
        public SettingsTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance is Settings)
                return new ForwardingTypeDescriptor(typedescriptor, instance, settings => ((Settings)settings).Setting);
            return typedescriptor;
        }
    }

    /// <summary>
    /// Shows the converters (Properties.Converters), one property each, as the properties of
    /// Properties.
    /// </summary>
    internal class PropertiesTypeDescriptionProvider : TypeDescriptionProvider
    {
        public PropertiesTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance is Properties)
                return new ForwardingTypeDescriptor(typedescriptor, instance, properties => ((Properties)properties).Converters);
            return typedescriptor;
        }
    }

    /// <summary>
    /// The provider of a converter's property class T: in developer mode its properties show
    /// their names.
    /// </summary>
    internal class CustomizedClassTypeDescriptonProvider<T> : TypeDescriptionProvider
    {
        public CustomizedClassTypeDescriptonProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance != null && Personalization.DeveloperMode)
                return new ForwardingTypeDescriptor(typedescriptor, instance, null);
            return typedescriptor;
        }
    }
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;

    /// <summary>
    /// In the designer (while the job does not fall back to its plain description, as for saving)
    /// a job shows the connection properties of its launcher only.
    /// </summary>
    internal class JobTypeDescriptionProvider : TypeDescriptionProvider
    {
        public JobTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            Job job = instance as Job;
            if (job == null || job.typedescriptorfallback)
                return typedescriptor;
            return new FilteringTypeDescriptor(typedescriptor, property =>
            {
                if (property.Name.EndsWith("PasswordValid"))
                    return false;
                if (property.Name.StartsWith("OmniPageServiceV3"))
                    return job.JobLauncher == JOBLAUNCHER.OmniPageServiceV3;
                if (property.Name.StartsWith("OmniPageService"))
                    return job.JobLauncher == JOBLAUNCHER.OmniPageService;
                return true;
            });
        }
    }

    /// <summary>
    /// In the designer a workflow shows the properties of its steps only: the inputs with a load
    /// step, output, converter and its properties with an export step; the engine's settings in
    /// developer mode.
    /// </summary>
    internal class WorkflowTypeDescriptionProvider : TypeDescriptionProvider
    {
        public WorkflowTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            Workflow workflow = instance as Workflow;
            if (workflow == null || workflow.parentjob == null || workflow.parentjob.typedescriptorfallback)
                return typedescriptor;
            return new FilteringTypeDescriptor(typedescriptor, property =>
            {
                switch (property.Name)
                {
                    case "Settings":
                        return Personalization.DeveloperMode;
                    case "Inputs":
                        return (workflow.Type & WORKFLOWTYPE.CWFF_LOADIMG) != 0;
                    case "Output":
                    case "Converter":
                    case "Properties":
                        return (workflow.Type & WORKFLOWTYPE.CWFF_EXPORTDOC) != 0;
                    default:
                        return true;
                }
            });
        }
    }

    /// <summary>
    /// Added to the parameters of a workflow in the designer: shows the parameters of its steps
    /// (as their prefixes tell) as the properties of Parameters.
    /// </summary>
    internal class ParametersObjectTypeDescriptionProvider : TypeDescriptionProvider
    {
        static readonly Dictionary<string, WORKFLOWTYPE> Steps = new Dictionary<string, WORKFLOWTYPE>
        {
            { "SP_CLS_", WORKFLOWTYPE.CWFF_CLASSIFY },
            { "SP_EXP_", WORKFLOWTYPE.CWFF_EXPORTDOC }
        };

        readonly IWorkflowBase workflow;

        public ParametersObjectTypeDescriptionProvider(IWorkflowBase workflow)
            : base(TypeDescriptor.GetProvider(workflow.Parameters))
        {
            this.workflow = workflow;
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            if (!(instance is Parameters))
                return typedescriptor;
            return new FilteringTypeDescriptor(new ForwardingTypeDescriptor(typedescriptor, instance, parameters => ((Parameters)parameters).Parameter), property =>
            {
                string prefix = Steps.Keys.FirstOrDefault(p => property.Name.StartsWith(p));
                return prefix == null || (workflow.Type & Steps[prefix]) != 0;
            });
        }
    }

    /// <summary>
    /// Added to the converters' properties of a workflow in the designer: shows those of its
    /// converter only.
    /// </summary>
    internal class PropertiesObjectTypeDescriptionProvider : TypeDescriptionProvider
    {
        readonly Workflow workflow;

        public PropertiesObjectTypeDescriptionProvider(Workflow workflow)
            : base(TypeDescriptor.GetProvider(workflow.Properties))
        {
            this.workflow = workflow;
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor typedescriptor = base.GetTypeDescriptor(objectType, instance);
            if (!(instance is CSDK.Properties))
                return typedescriptor;
            return new FilteringTypeDescriptor(typedescriptor, property => property.Name == (workflow.Converter ?? "").Replace('.', '_'));
        }
    }
}
