using System;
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
        /// Converter types that an earlier run saved, for Properties to take its lists from.
        /// Initialize builds them anew in each run (Properties.Initialize fills the lists), so
        /// there are none.
        /// </summary>
        internal static Assembly ConvertersAssembly
        {
            get { return null; }
        }

        internal static ModuleBuilder CSDKModuleBuilder { get; private set; }

        internal static ModuleBuilder ConvertersModuleBuilder { get; private set; }

        /// <summary>
        /// The documentation of the built properties, as members of an XML documentation file.
        /// </summary>
        internal static XElement XMLDocumentation { get; } = new XElement("members");

        /// <summary>
        /// Creates the engine and builds the settings and converter types, once; the static
        /// constructors of Settings, Properties and Parameters call it.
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
            AssemblyBuilder csdk = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CSDKWorkflow"), AssemblyBuilderAccess.Run);
            AssemblyBuilder converters = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CSDKConverters"), AssemblyBuilderAccess.Run);
            CSDKModuleBuilder = csdk.DefineDynamicModule("CSDKWorkflow");
            ConvertersModuleBuilder = converters.DefineDynamicModule("CSDKConverters");
            // Type names in attributes and in saved jobs name these assemblies.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                return name == "CSDKWorkflow" ? csdk : name == "CSDKConverters" ? converters : null;
            };
            Settings.Initialize();
            CSDKAssembly = csdk;
            try
            {
                Properties.Initialize();
            }
            catch (FileNotFoundException)
            {
                // The converter types name WF4's property editors; without WF4 (on Mono) only the
                // settings types are built.
            }
        }
    }
}
