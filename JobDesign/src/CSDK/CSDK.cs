using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// The engine, and the types built from it in two dynamic assemblies: CSDKWorkflow (the
    /// settings, the workflow parameters and the error codes) and CSDKConverters (the
    /// converters' properties).
    /// </summary>
    internal static class CSDK
    {
        static bool initialized;

        internal static Engine Engine { get; private set; }

        internal static Assembly CSDKAssembly { get; private set; }

        /// <summary>
        /// Converter types that an earlier run saved, for Properties to take its lists from; null
        /// when this run builds them (Properties.Initialize fills the lists).
        /// </summary>
        internal static Assembly ConvertersAssembly { get; private set; }

        internal static ModuleBuilder CSDKModuleBuilder { get; private set; }

        internal static ModuleBuilder ConvertersModuleBuilder { get; private set; }

        /// <summary>
        /// The documentation of the built properties, as members of an XML documentation file.
        /// </summary>
        internal static XElement XMLDocumentation { get; } = new XElement("members");

        /// <summary>
        /// Creates the engine and loads the settings and converter types that an earlier run saved
        /// beside the user's settings, once; those not saved, or all when the user's settings ask
        /// for it (CreateRuntime), are built and saved. The static constructors of Settings,
        /// Properties and Parameters call it.
        /// </summary>
        internal static void Initialize()
        {
            // Settings' static constructor takes its type from CSDKAssembly once its call of
            // Initialize returns, so that call must be the one that builds: it runs first.
            RuntimeHelpers.RunClassConstructor(typeof(Settings).TypeHandle);
            if (initialized)
                return;
            initialized = true;
            Engine = new Engine();
            string folder = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
            bool create = BuiltIn.Properties.Settings.Default.CreateRuntime;
            Assembly csdk = Load(folder, "CSDKWorkflow", create);
            Assembly converters = ConvertersAssembly = Load(folder, "CSDKConverters", create);
            // Type names in attributes and in saved jobs name these assemblies.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                return name == "CSDKWorkflow" ? csdk : name == "CSDKConverters" ? converters : null;
            };
            if (csdk == null)
            {
                CSDKModuleBuilder = Define(folder, "CSDKWorkflow");
                csdk = CSDKModuleBuilder.Assembly;
                Settings.Initialize();
                // The workflow parameters' type is built into the same assembly, before it is saved.
                RuntimeHelpers.RunClassConstructor(typeof(Parameters).TypeHandle);
                ((AssemblyBuilder)csdk).Save("CSDKWorkflow.dll");
            }
            CSDKAssembly = csdk;
            if (converters == null)
            {
                ConvertersModuleBuilder = Define(folder, "CSDKConverters");
                converters = ConvertersModuleBuilder.Assembly;
                try
                {
                    Properties.Initialize();
                    ((AssemblyBuilder)converters).Save("CSDKConverters.dll");
                }
                catch (FileNotFoundException)
                {
                    // The converter types name WF4's property editors; without WF4 (on Mono) only the
                    // settings types are built.
                }
            }
            BuiltIn.Properties.Settings.Default.CreateRuntime = false;
            JobSettings.Save();
        }

        /// <summary>
        /// The assembly that an earlier run saved in the folder, or null when there is none or a new
        /// one is to be built. Its bytes are loaded, so that the file stays free to be replaced.
        /// </summary>
        static Assembly Load(string folder, string name, bool create)
        {
            string file = Path.Combine(folder, name + ".dll");
            return !create && File.Exists(file) ? Assembly.Load(File.ReadAllBytes(file)) : null;
        }

        /// <summary>
        /// The module of a new assembly, to be saved in the folder.
        /// </summary>
        static ModuleBuilder Define(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            return AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.RunAndSave, folder).DefineDynamicModule(name, name + ".dll");
        }
    }
}
