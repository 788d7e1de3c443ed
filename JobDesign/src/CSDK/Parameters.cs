using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// The parameters of a workflow's steps. Parameter holds them in an object of the type
    /// CSDKParameters, built beside the settings: one string property per parameter, named as the
    /// engine names the parameter.
    /// </summary>
    [DisplayName("")]
    public class Parameters : XMLSnippet
    {
        /// <summary>
        /// The step parameters that a workflow job item edits. The output files and the converter
        /// of a save step are not among them: Workflow has its own properties for them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static readonly string[] Names = { WFStepParameters.SP_CLS_PROJECT };

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static readonly Type ParameterType;

        /// <summary>
        /// The property of each engine parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Dictionary<string, string> ParameterMap { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The type of the properties whose engine values do not give it (none of the string
        /// parameters).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static Dictionary<string, Type> ParameterTypes { get; } = new Dictionary<string, Type>();

        /// <summary>
        /// The properties that hold passwords, encrypted (none of the parameters).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static HashSet<string> EncryptedString { get; } = new HashSet<string>();

        public object Parameter { get; set; }

        static Parameters()
        {
            CSDK.Initialize();
            foreach (string name in Names)
                ParameterMap[name] = name;
            // A saved CSDKWorkflow assembly holds the type; else it is built into the one being built.
            if (CSDK.CSDKModuleBuilder == null)
            {
                ParameterType = CSDK.CSDKAssembly.GetType("CSDKParameters");
                return;
            }
            MethodAttributes accessor = MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            TypeBuilder typebuilder = CSDK.CSDKModuleBuilder.DefineType("CSDKParameters", TypeAttributes.Public, typeof(XMLParameter));
            ILGenerator ilconstructor = typebuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes).GetILGenerator();
            ilconstructor.Emit(OpCodes.Ldarg_0);
            ilconstructor.Emit(OpCodes.Call, typeof(XMLParameter).GetConstructor(Type.EmptyTypes));
            foreach (string name in Names)
            {
                FieldBuilder field = typebuilder.DefineField("_" + name, typeof(string), FieldAttributes.Private);
                ilconstructor.Emit(OpCodes.Ldarg_0);
                ilconstructor.Emit(OpCodes.Ldstr, "");
                ilconstructor.Emit(OpCodes.Stfld, field);

                string description = string.Format("Set '{0}' parameter.", name);
                PropertyBuilder property = typebuilder.DefineProperty(name, PropertyAttributes.HasDefault, typeof(string), null);
                property.SetCustomAttribute(new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { "" }));
                property.SetCustomAttribute(new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { description }));
                CSDK.XMLDocumentation.Add(new XElement("member", new XAttribute("name", "P:CSDKParameters." + name), new XElement("summary", description)));

                MethodBuilder getter = typebuilder.DefineMethod("get_" + name, accessor, typeof(string), Type.EmptyTypes);
                ILGenerator ilget = getter.GetILGenerator();
                ilget.Emit(OpCodes.Ldarg_0);
                ilget.Emit(OpCodes.Ldfld, field);
                ilget.Emit(OpCodes.Ret);
                property.SetGetMethod(getter);

                MethodBuilder setter = typebuilder.DefineMethod("set_" + name, accessor, null, new Type[] { typeof(string) });
                ILGenerator ilset = setter.GetILGenerator();
                ilset.Emit(OpCodes.Ldarg_0);
                ilset.Emit(OpCodes.Ldarg_1);
                ilset.Emit(OpCodes.Stfld, field);
                ilset.Emit(OpCodes.Ret);
                property.SetSetMethod(setter);
            }
            ilconstructor.Emit(OpCodes.Ret);
            ParameterType = typebuilder.CreateType();
        }

        public Parameters()
        {
            Parameter = Activator.CreateInstance(ParameterType);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetRoot()
        {
            return new XElement("Parameters");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XMLSnippet GetRoot(string parameter = null)
        {
            return Parameter as XMLSnippet;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string GetChildName()
        {
            return ".//Parameter";
        }

        /// <summary>
        /// The base of CSDKParameters: it writes a changed parameter as
        /// &lt;Parameter parametername type value&gt;.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class XMLParameter : XMLSnippet
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override bool GetXML(XElement root, PropertyDescriptor propertyinfo, object value, bool verbose)
            {
                DefaultValueAttribute defaultvalue = propertyinfo.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
                if (defaultvalue != null && value.Equals(defaultvalue.Value))
                    return false;
                if (verbose && !string.IsNullOrEmpty(propertyinfo.Description))
                    root.Add(new XComment(propertyinfo.Description));
                root.Add(new XElement("Parameter",
                    new XAttribute(GetAttribName(), propertyinfo.Name),
                    new XAttribute("type", EncryptedString.Contains(propertyinfo.Name) ? "securedstring" : "string"),
                    new XAttribute("value", value)));
                return true;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override string GetAttribName()
            {
                return "parametername";
            }
        }
    }
}
