/*
 * Builds, at runtime, an object model of the OCR engine's output converters that a property grid
 * can edit, and writes the edited values out as XML. Initialize reads each converter's property
 * tree into ConverterWrapper nodes. It then emits one XMLProperty-derived class per converter and
 * an OutputConverters class that holds one property per converter, and fills the static name lists
 * from the same names. The static constructor instead reloads OutputConverters from
 * CSDK.ConvertersAssembly when that assembly exists, and rebuilds the lists from its properties.
 * Each Properties instance creates an OutputConverters object as Converters, and
 * XMLProperty.GetXML writes one Property element for each value that differs from its default.
 */
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties;
using System.Collections.Generic;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using System.Xml.Serialization;
using Galtarix.OmniPageCSDK.IproPlus;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;
using System.Linq;
using System.Xml;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
    /// <summary>
    /// GetXML and GetRoot below walk TypeDescriptor.GetProperties(this), so the properties they can
    /// reach are whatever PropertiesTypeDescriptionProvider reports for this class.
    /// </summary>
    [TypeDescriptionProvider(typeof(PropertiesTypeDescriptionProvider))]
    [DisplayName("")]
    public class Properties : XMLSnippet
    {
        /// <summary>
        /// Holds the emitted OutputConverters type. It is set either by Initialize or by the static
        /// constructor, and every instance constructor instantiates it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static Type ConvertersType = null;
        /// <summary>
        /// Maps the names of emitted enum types (a property name plus "Enum", as
        /// CreateClassProperty builds them) to the engine's own enum types. XMLProperty uses the
        /// map to write member names instead of numbers and to parse them back. For example, a
        /// property named FileOption gets the type FileOptionEnum, which is paired here with
        /// CONV_FILEOPTIONS.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static Dictionary<string, Type> TrueEnums = new Dictionary<string, Type>();
        /// <summary>
        /// Typed as object because OutputConverters exists only after the types are emitted. It
        /// holds one property per converter.
        /// </summary>
        public object Converters { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<string> ConverterListAll { get; private set; } = new List<string>();
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static Dictionary<string, string> ConverterMapAll { get; private set; } = new Dictionary<string, string>();
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<string> ConverterListImage { get; private set; } = new List<string>();
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static List<string> ConverterListText { get; private set; } = new List<string>();
        /// <summary>
        /// Requires ConvertersType to be set already, either by the static constructor from a
        /// loaded assembly or by Initialize; Activator builds the emitted class through its
        /// parameterless constructor.
        /// </summary>
        public Properties()
        {
            Converters = Activator.CreateInstance(ConvertersType);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetXML(bool verbose, string parameter)
        {
            // A null or empty converter name yields no XML at all.
            if (string.IsNullOrEmpty(parameter))
                return null;
            // Emitted property names use underscores where converter names have dots, so
            // "X.Text.Y" is looked up as "X_Text_Y". The match below is exact and case-sensitive.
            string attrval = parameter.Replace('.', '_');
            foreach (PropertyDescriptor info in TypeDescriptor.GetProperties(this))
            {
                if (info.Name == attrval)
                {
                    XElement element = GetRoot();
                    // When a converter property was left null (AutoCreate off) or does not hold an
                    // XMLSnippet, the converter produces no XML.
                    XMLSnippet item = info.GetValue(this) as XMLSnippet;
                    if (item == null)
                        return null;
                    // The converter writes its values into the fresh root element; if it reports
                    // false, that element is dropped and null is returned.
                    if (!item.GetXML(element, verbose))
                        return null;
                    return element;
                }
            }
            // No property matched the converted name.
            return null;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XMLSnippet GetRoot(string parameter = null)
        {
            // Unlike GetXML, this overload creates the converter object on demand, so the caller
            // always gets an instance for a valid name.
            if (string.IsNullOrEmpty(parameter))
                return null;
            string attrval = parameter.Replace('.', '_');
            foreach (PropertyDescriptor info in TypeDescriptor.GetProperties(this))
            {
                if (info.Name == attrval)
                {
                    object item = info.GetValue(this);
                    if (item == null)
                    {
                        // Creates the object through the emitted parameterless constructor and
                        // stores it back, so later calls to GetXML or GetRoot see the same
                        // instance.
                        item = Activator.CreateInstance(info.PropertyType);
                        info.SetValue(this, item);
                    }
                    return item as XMLSnippet;
                }
            }
            return null;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement GetRoot()
        {
            // This is the root element that GetXML fills with one converter's Property children.
            return new XElement("Properties");
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override string GetChildName()
        {
            // XPath relative to the current node that selects Property elements at any depth, the
            // element name XMLProperty.GetXML writes.
            return @".//Property";
        }
        /// <summary>
        /// Generates the converter classes from the live engine and persists the resolved converter
        /// names. Its results go into locals first, and the static lists are replaced only after
        /// all types are built. Each run defines OutputConverters and the converter classes in
        /// CSDK.ConvertersModuleBuilder, and a module rejects a second type with the same name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Initialize()
        {
            List<string> cvlist = new List<string>();
            List<string> imagelist = new List<string>();
            List<string> textlist = new List<string>();
            Dictionary<string, string> cvmap = new Dictionary<string, string>();
            ModuleBuilder mb = CSDK.ConvertersModuleBuilder;
            OmniPageCSDK.IproPlus.Converters converters = null;
            // The converters collection stays open through both passes, because the emitting pass
            // below opens each converter again by name.
            CSDK.Engine.GetConverters(out converters);
            using (converters)
            {
                // The saved setting lists the converters to offer; a name the engine cannot
                // resolve throws from GetItem and is skipped by the empty catch.
                foreach (string converter in BuiltIn.Properties.Settings.Default.Converters)
                {
                    OmniPageCSDK.IproPlus.Converter cvter = null;
                    try
                    {
                        converters.GetItem(converter, out cvter);
                    }
                    catch
                    {
                        // just ignore it
                        continue;
                    }

                    using (cvter)
                    {
                        // Stores the engine's own name rather than the setting string. Two
                        // settings that resolve to the same converter make cvmap.Add throw an
                        // ArgumentException.
                        string cvname = cvter.Name;
                        cvlist.Add(cvname);
                        cvmap.Add(cvname, cvter.DisplayName);
                        // Only names containing ".Text." or ".Image." are grouped; any other
                        // converter appears in cvlist alone.
                        if (cvname.Contains(".Text."))
                        {
                            textlist.Add(cvname);
                        }
                        else if (cvname.Contains(".Image."))
                        {
                            imagelist.Add(cvname);
                        }
                    }
                }
                // when the user has no converters
                if (cvlist.Count == 0)
                {
                    // The setting's default value is the serialized XML form of a
                    // StringCollection. It is deserialized here and resolved with the same loop as
                    // above, so a user with no usable converters falls back to the shipped list.
                    XmlSerializer serializer = new XmlSerializer(typeof(StringCollection));
                    // The using statement covers the whole foreach, so the reader stays open while
                    // the collection is enumerated.
                    using (XmlReader reader = XmlReader.Create(new StringReader((string)BuiltIn.Properties.Settings.Default.Properties["Converters"].DefaultValue)))
                    foreach (string converter in (StringCollection)serializer.Deserialize(reader))
                    {
                        OmniPageCSDK.IproPlus.Converter cvter = null;
                        try
                        {
                            converters.GetItem(converter, out cvter);
                        }
                        catch
                        {
                            // just ignore it
                            continue;
                        }

                        using (cvter)
                        {
                            string cvname = cvter.Name;
                            cvlist.Add(cvname);
                            cvmap.Add(cvname, cvter.DisplayName);
                            if (cvname.Contains(".Text."))
                            {
                                textlist.Add(cvname);
                            }
                            else if (cvname.Contains(".Image."))
                            {
                                imagelist.Add(cvname);
                            }
                        }
                    }
                }

                // OutputConverters is the class that Properties.Converters holds, with one
                // expandable property per converter.
                TypeBuilder tb = mb.DefineType("OutputConverters", TypeAttributes.Public);
                // FamANDAssem (2) combined with Family (4) gives 6, the bit value of Public;
                // HideBySig and SpecialName mark the methods as property accessors.
                MethodAttributes sma = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                // The emitted constructor must first call object's constructor on "this"; the
                // per-converter field stores are appended to it in the loop and closed with Ret
                // after it.
                ILGenerator ilconstructor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes).GetILGenerator();

                ilconstructor.Emit(OpCodes.Ldarg_0);
                ilconstructor.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));

                // The names come from the engine in the first pass, so this second GetItem call is
                // not wrapped in a try.
                foreach (string convertername in cvlist)
                {
                    OmniPageCSDK.IproPlus.Converter rootcvter = null;
                    converters.GetItem(convertername, out rootcvter);

                    using (rootcvter)
                    {
                        ConverterWrapper cpw = new ConverterWrapper();
                        // Fills the wrapper tree: FileOption, then OutputMode when present, then
                        // the visible top-level properties.
                        ConverterWrapper.BuildConverter(cpw, rootcvter);
                        // Each converter gets a public class named after its raw name and derived
                        // from XMLProperty; CreateClass fills in its members, constructor body and
                        // attributes.
                        TypeBuilder pvtb = mb.DefineType(cpw.Name, TypeAttributes.Public, typeof(XMLProperty));
                        ConstructorBuilder cptb = pvtb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);

                        // CreateClass calls CreateType on the class itself, so it is complete
                        // before OutputConverters refers to it; the returned Type is not needed
                        // here.
                        ConverterWrapper.CreateClass(mb, pvtb, cpw, cptb);

                        // The static constructor reverses this with Replace("_", "."), so a name
                        // round-trips only if it contains no underscore: "X.Text.Y" becomes
                        // "X_Text_Y" and back, while "X_a.Text" would come back as "X.a.Text".
                        string cvname = cpw.Name.Replace(".", "_");

                        // This private field backs the converter property and is hidden from the
                        // editor and the debugger.
                        FieldBuilder fb = tb.DefineField("_" + cvname, pvtb, FieldAttributes.Private);
                        // [EditorBrowsable(EditorBrowsableState.Never)]
                        var editorbrowsablebuilder = new CustomAttributeBuilder(
                                                  typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }),
                                                  new object[] { EditorBrowsableState.Never });

                        // [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                        var debuggerbrowsablebuilder = new CustomAttributeBuilder(
                                                  typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }),
                                                  new object[] { DebuggerBrowsableState.Never });

                        fb.SetCustomAttribute(editorbrowsablebuilder);
                        fb.SetCustomAttribute(debuggerbrowsablebuilder);

                        // Each converter property is expandable in a property grid, shows the
                        // engine display name, and keeps the raw name in DeveloperDisplayName.
                        PropertyBuilder pb = tb.DefineProperty(cvname, PropertyAttributes.None, pvtb, null);
                        var attributebuilder = new CustomAttributeBuilder(
                                                            typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                                                            new object[] { typeof(ExpandableObjectConverter) });
                        pb.SetCustomAttribute(attributebuilder);

                        attributebuilder = new CustomAttributeBuilder(
                                                        typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                        new object[] { rootcvter.DisplayName });
                        pb.SetCustomAttribute(attributebuilder);

                        attributebuilder = new CustomAttributeBuilder(
                                                        typeof(DeveloperDisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                        new object[] { cpw.Name });
                        pb.SetCustomAttribute(attributebuilder);

                        attributebuilder = new CustomAttributeBuilder(
                                                        typeof(BrowsableAttribute).GetConstructor(new Type[] { typeof(bool) }),
                                                        new object[] { true });
                        pb.SetCustomAttribute(attributebuilder);

                        // get method
                        MethodBuilder mtb = tb.DefineMethod("get_" + cvname, sma, pvtb, Type.EmptyTypes);
                        // The getter returns the backing field.
                        ILGenerator ilget = mtb.GetILGenerator();

                        // load it
                        ilget.Emit(OpCodes.Ldarg_0);
                        ilget.Emit(OpCodes.Ldfld, fb);
                        ilget.Emit(OpCodes.Ret);

                        pb.SetGetMethod(mtb);

                        // set method
                        mtb = tb.DefineMethod("set_" + cvname, sma, null, new Type[] { pvtb });
                        // The setter stores its argument into the backing field without any check.
                        ILGenerator ilset = mtb.GetILGenerator();
                        ilset.Emit(OpCodes.Ldarg_0);
                        ilset.Emit(OpCodes.Ldarg_1);
                        ilset.Emit(OpCodes.Stfld, fb);
                        ilset.Emit(OpCodes.Ret);

                        pb.SetSetMethod(mtb);

                        // Whether each converter starts as a new object or as null depends on
                        // AutoCreate at generation time. The choice is baked into the IL, so
                        // changing the setting later has no effect until the types are emitted
                        // again.
                        ilconstructor.Emit(OpCodes.Ldarg_0);
                        if (BuiltIn.Properties.Settings.Default.AutoCreate)
                            ilconstructor.Emit(OpCodes.Newobj, cptb);
                        else
                            ilconstructor.Emit(OpCodes.Ldnull);
                        ilconstructor.Emit(OpCodes.Stfld, fb);
                    }
                }
                // Closes the constructor body once every field store has been emitted.
                ilconstructor.Emit(OpCodes.Ret);

                // Completes OutputConverters. Every converter class it uses as a field type was
                // already created by CreateClass.
                ConvertersType = tb.CreateType();
            }

            // Publishes the new lists, in engine order and unsorted.
            ConverterListAll = cvlist;
            ConverterMapAll = cvmap;
            ConverterListImage = imagelist;
            ConverterListText = textlist;

            // Rewrites the saved setting with the resolved engine names. This drops unresolved
            // entries, or replaces them with the default list when the fallback was used, and
            // JobSettings.Save persists the result.
            BuiltIn.Properties.Settings.Default.Converters.Clear();
            BuiltIn.Properties.Settings.Default.Converters.AddRange(cvlist.ToArray());
            JobSettings.Save();
        }

        static Properties()
        {
            // The keys match the enum names that CreateClassProperty generates for the properties
            // FileOption, OutputMode, ColorQuality, Pictures, UseMRC and PictureColor.
            TrueEnums.Add("FileOptionEnum", typeof(OmniPageCSDK.IproPlus.CONV_FILEOPTIONS));
            TrueEnums.Add("OutputModeEnum", typeof(OmniPageCSDK.IproPlus.CONV_FORMATLEVEL));
            TrueEnums.Add("ColorQualityEnum", typeof(OmniPageCSDK.IproPlus.TColorQValues));
            TrueEnums.Add("PicturesEnum", typeof(OmniPageCSDK.IproPlus.R2_PICTURES_DPI));
            TrueEnums.Add("UseMRCEnum", typeof(OmniPageCSDK.IproPlus.TMRCTypeValues));
            TrueEnums.Add("PictureColorEnum", typeof(OmniPageCSDK.IproPlus.R2_PICTURES_BPP));

            // CSDK.Initialize runs before ConvertersAssembly is read. When no assembly is
            // available, the lists stay empty and ConvertersType stays null until Initialize is
            // called.
            CSDK.Initialize();
            if (CSDK.ConvertersAssembly != null)
            {
                // Instead of emitting the types again, the converter lists are rebuilt from the
                // properties of the already generated OutputConverters class.
                ConvertersType = CSDK.ConvertersAssembly.GetType("OutputConverters");

                foreach (PropertyInfo pi in ConvertersType.GetProperties())
                {
                    // Restores the dotted converter name from the property name that Initialize
                    // built with underscores.
                    string name = pi.Name.Replace("_", ".");
                    if (name.Contains(".Text."))
                    {
                        ConverterListText.Add(name);
                    }
                    else if (name.Contains(".Image."))
                    {
                        ConverterListImage.Add(name);
                    }
                    ConverterListAll.Add(name);
                    // Initialize puts the engine display name on each converter property; when
                    // that attribute is absent, the name itself is used as the display text.
                    DisplayNameAttribute attrib = Attribute.GetCustomAttribute(pi, typeof(DisplayNameAttribute)) as DisplayNameAttribute;
                    ConverterMapAll.Add(name, attrib != null ? attrib.DisplayName : name);
                }
                // In developer mode the lists are sorted by raw name; otherwise they are sorted by
                // the text ConverterNameConverter produces, using the culture-sensitive
                // String.CompareTo.
                if (Personalization.DeveloperMode)
                {
                    ConverterListText.Sort();
                    ConverterListImage.Sort();
                    ConverterListAll.Sort();
                }
                else
                {
                    ConverterNameConverter converter = new ConverterNameConverter();
                    ConverterListText.Sort((string a, string b) =>
                        converter.Convert(a, typeof(string), null, null).ToString().CompareTo(converter.Convert(b, typeof(string), null, null)));
                    ConverterListImage.Sort((string a, string b) =>
                        converter.Convert(a, typeof(string), null, null).ToString().CompareTo(converter.Convert(b, typeof(string), null, null)));
                    ConverterListAll.Sort((string a, string b) =>
                        converter.Convert(a, typeof(string), null, null).ToString().CompareTo(converter.Convert(b, typeof(string), null, null)));
                }
            }
        }

        /// <summary>
        /// Base of every emitted converter class and node class. The emitted subclasses add a
        /// private _fullname field and one property per child, and this class turns one leaf
        /// property into a Property element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class XMLProperty : XMLSnippet
        {
            public XMLProperty() : base()
            {
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override bool GetXML(XElement root, PropertyDescriptor propertyinfo, object value, bool verbose)
            {
                // Reflection is needed because _fullname is a private field defined on the emitted
                // subclass, so GetType() must return that runtime type. The field holds the node's
                // engine path, which is empty for a converter's root class.
                string fullname = (string)GetType().GetField(@"_fullname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                object defaultValue = null;
                // Takes the first DefaultValueAttribute. CreateClassProperty gives every leaf one:
                // a bool, int, double or string, and an int for enums.
                foreach (object attribute in propertyinfo.Attributes)
                {
                    DefaultValueAttribute defAttrib = attribute as DefaultValueAttribute;
                    if (defAttrib != null)
                    {
                        defaultValue = defAttrib.Value;
                        break;
                    }
                }

                bool isEnum = false;
                Type enumType = null;
                // Emitted enums have an int underlying type and an int default, so unboxing to int
                // and comparing with the boxed default works; a value equal to its default is
                // skipped, and the method returns false.
                if (propertyinfo.PropertyType.IsEnum)//all IproPlus arguments should be represented as enum
                {
                    isEnum = true;
                    if (((int)value).Equals(defaultValue))
                        return false;
                    // Finds the engine enum whose members should name the value in the XML; an
                    // enum with no entry in TrueEnums is written as a number.
                    foreach (KeyValuePair<string, Type> pair in TrueEnums)
                    {
                        if (pair.Key == propertyinfo.PropertyType.Name)
                        {
                            enumType = pair.Value;
                            break;
                        }
                    }
                }
                else if (value.Equals(defaultValue))
                {
                    return false;
                }

                // Builds the dotted path: a _fullname of "A.B" and a property named "C" give
                // "A.B.C", and an empty _fullname gives just "C".
                if (!string.IsNullOrEmpty(fullname))
                    fullname += @".";
                fullname += propertyinfo.Name;

                // Maps the CLR type to the type word written in the XML; enums are written as
                // integer.
                string type = @"";
                if (propertyinfo.PropertyType == typeof(System.Int32))
                {
                    type = @"integer";
                }
                else if (propertyinfo.PropertyType == typeof(System.Double))
                {
                    type = @"double";
                }
                else if (propertyinfo.PropertyType == typeof(System.String))
                {
                    // CreateClassProperty adds this editor only to password properties, so they
                    // are written with type securedstring.
                    EditorAttribute attr = propertyinfo.Attributes[typeof(EditorAttribute)] as EditorAttribute;
                    if (attr != null && attr.EditorTypeName == typeof(PasswordPropertyValueEditor).AssemblyQualifiedName)
                        type = @"securedstring";
                    else
                        type = @"string";
                }
                else if (propertyinfo.PropertyType == typeof(System.Boolean))
                {
                    type = @"boolean";
                }
                else if (propertyinfo.PropertyType.IsEnum)
                {
                    type = @"integer";
                }
                else
                {
                    // Any other type, such as a nested node class, produces no element from this
                    // method.
                    return false;
                }

                // Writes an element such as <Property propertyname="A.B.C" type="integer"
                // value="3"/>.
                XElement item = new XElement(@"Property");
                item.Add(new XAttribute(GetAttribName(), fullname));
                item.Add(new XAttribute(@"type", type));
                if (isEnum)
                {
                    // With an engine enum, ToString gives the member name, which ParseEnum reads
                    // back; a value that matches no member is written as its number.
                    if (enumType == null)
                        item.Add(new XAttribute(@"value", (int)value));
                    else
                        item.Add(new XAttribute(@"value", Enum.ToObject(enumType, (int)value).ToString())); //ToObject writes the name of the true enum member instead of the number
                }
                else
                    item.Add(new XAttribute(@"value", value));
                root.Add(item);
                return true;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override string GetAttribName()
            {
                // This is the attribute that carries the dotted property path in each Property
                // element.
                return @"propertyname";
            }

            /// <summary>
            /// Reads back values written by GetXML. For the TrueEnums types, '|' separators are
            /// turned into commas so Enum.Parse accepts combined names such as "A|B", and the
            /// result is the engine's enum type rather than the emitted one.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override object ParseEnum(PropertyDescriptor propertyinfo, string value)
            {
                foreach (KeyValuePair<string, Type> pair in TrueEnums)
                {
                    if (pair.Key == propertyinfo.PropertyType.Name)
                    {
                        return Enum.Parse(pair.Value, value.Replace('|', ','));
                    }
                }
                return base.ParseEnum(propertyinfo, value);
            }
        }
        /// <summary>
        /// An in-memory copy of the engine's converter property tree. BuildConverter and
        /// BuilConverterTree fill it from live engine objects, and CreateClass and
        /// CreateClassProperty turn it into emitted types.
        /// </summary>
        private class ConverterWrapper
        {
            public object Value { get; private set; }
            public string Name { get; private set; }
            public string FullName { get; private set; }
            public string DisplayName { get; private set; }
            /// <summary>
            /// Defaults to NODE, so a wrapper the engine never fills in looks like an empty node.
            /// </summary>
            public PROPERTYTYPE PorpertyType { get; private set; }
            public PROPERTYCATEGORY PropertyCategory { get; private set; }
            public List<ConverterWrapper> Children { get; private set; }
            /// <summary>
            /// CreateClass uses this to choose between a leaf property and a nested class. A NODE
            /// with no children is treated as a leaf, and CreateClassProperty's default branch then
            /// emits nothing for it.
            /// </summary>
            public bool HasChildren
            {
                get
                {
                    return Children.Count > 0;
                }
            }
            /// <summary>
            /// The values, names and descriptions are parallel arrays of equal length, filled only
            /// for ENUM properties; the same index refers to the same member in all three.
            /// </summary>
            public int[] EnumValues { get; private set; }
            public string[] EnumNames { get; private set; }
            public string[] EnumDescriptions { get; private set; }

            public ConverterWrapper()
            {
                Children = new List<ConverterWrapper>();
                PorpertyType = OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_NODE;
                PropertyCategory = OmniPageCSDK.IproPlus.PROPERTYCATEGORY.PROPERTYCATEGORY_BASE;
            }

            /// <summary>
            /// The root keeps the converter's name and an empty FullName, so the converter class's
            /// _fullname is empty and its direct leaves are written under their bare names.
            /// </summary>
            public static void BuildConverter(ConverterWrapper converterwrapper, OmniPageCSDK.IproPlus.Converter converter)
            {
                converterwrapper.Name = converter.Name;
                converterwrapper.FullName = "";

                OmniPageCSDK.IproPlus.ConverterProperty converterproperty = null;
                // root node is not visible and not settable, no need to parse it
                converter.Item(@"FileOption", out converterproperty);
                using (converterproperty)
                {
                    ConverterWrapper child = new ConverterWrapper();
                    ConverterWrapper.BuilConverterTree(child, converterproperty);
                    converterwrapper.Children.Add(child);
                }

                OmniPageCSDK.IproPlus.ConverterProperty cvtp_outputmode = null;
                try
                {
                    // OutputMode is optional: a failing lookup is swallowed, and the converter
                    // simply has no such child.
                    converter.Item(@"OutputMode", out cvtp_outputmode);
                    using (cvtp_outputmode)
                    {
                        ConverterWrapper child = new ConverterWrapper();
                        ConverterWrapper.BuilConverterTree(child, cvtp_outputmode);
                        converterwrapper.Children.Add(child);
                    }
                }
                catch //for OmniLine "OutputMode" is not supported
                {
                }


                // children will always sort by the Alphabetica order, no need to sort it

                OmniPageCSDK.IproPlus.ConverterProperty cvtp = null;
                // "." addresses the converter's root property; enumerating it yields its top-level
                // properties.
                converter.Item(@".", out cvtp);
                using (cvtp)
                {
                    foreach (OmniPageCSDK.IproPlus.ConverterProperty item in cvtp)
                    {
                        ConverterWrapper child = new ConverterWrapper();
                        // Each enumerated item is disposed even when it is skipped by the continue
                        // statements.
                        using (item)
                        {
                            if (!item.Visible)
                                continue;

                            // After recursion, a NODE that ended up with no visible children is
                            // dropped, so no empty class is generated for it.
                            ConverterWrapper.BuilConverterTree(child, item);

                            // avoid build property class for the classes which are empty
                            if (!child.HasChildren &&
                                child.PorpertyType == PROPERTYTYPE.PROPERTYTYPE_NODE)
                                continue;
                            converterwrapper.Children.Add(child);
                        }
                    }
                }
            }

            /// <summary>
            /// Copies one engine property into the wrapper and recurses through its visible
            /// children.
            /// </summary>
            public static void BuilConverterTree(ConverterWrapper converter, OmniPageCSDK.IproPlus.ConverterProperty converterproperty)
            {
                converter.FullName = converterproperty.FullName;
                converter.DisplayName = converterproperty.DisplayName;
                converter.Name = converterproperty.Name;
                converter.PorpertyType = converterproperty.Type;
                try
                {
                    // Reading Category can throw; the wrapper then keeps PROPERTYCATEGORY_BASE.
                    converter.PropertyCategory = converterproperty.Category;
                }
                catch
                {
                    // for old converter, i.e. R2, CSV, no category found, ignore it
                }

                // Leaf types store the engine's current value, which CreateClassProperty later
                // uses as the field's initial value and as its DefaultValue.
                switch (converter.PorpertyType)
                {
                    #region Parsed converter property types

                    case PROPERTYTYPE.PROPERTYTYPE_BOOL:
                        converter.Value = converterproperty.Value;
                        break;

                    case PROPERTYTYPE.PROPERTYTYPE_CONSTCHAR:
                        converter.Value = converterproperty.Value;
                        break;

                    case PROPERTYTYPE.PROPERTYTYPE_INT:
                        converter.Value = converterproperty.Value;
                        break;

                    case PROPERTYTYPE.PROPERTYTYPE_DOUBLE:
                        converter.Value = converterproperty.Value;
                        break;

                    case PROPERTYTYPE.PROPERTYTYPE_ENUM:
                        converter.Value = converterproperty.Value;
                        OmniPageCSDK.IproPlus.ConverterEnumValues cvterenumvalues = null;
                        // Collects the allowed members into three parallel lists, disposing each
                        // engine value after reading it.
                        converterproperty.GetEnumValues(out cvterenumvalues);
                        using (cvterenumvalues)
                        {
                            List<int> values = new List<int>();
                            List<string> names = new List<string>();
                            List<string> descriptions = new List<string>();
                            foreach (OmniPageCSDK.IproPlus.ConverterEnumValue enumvalue in cvterenumvalues)
                            {
                                using (enumvalue)
                                {
                                    values.Add(enumvalue.Value);
                                    names.Add(enumvalue.Name);
                                    descriptions.Add(enumvalue.DisplayName);
                                }
                            }
                            converter.EnumValues = values.ToArray();
                            converter.EnumNames = names.ToArray();
                            converter.EnumDescriptions = descriptions.ToArray();
                        }
                        break;

                    case PROPERTYTYPE.PROPERTYTYPE_NODE:
                        // A node recurses into its visible children and keeps only those that are
                        // leaves or non-empty nodes.
                        foreach (OmniPageCSDK.IproPlus.ConverterProperty item in converterproperty)
                        {
                            ConverterWrapper child = new ConverterWrapper();
                            using (item)
                            {
                                if (!item.Visible)
                                    continue;
                                ConverterWrapper.BuilConverterTree(child, item);
                                // avoid build property class for the classes which are empty
                                if (!child.HasChildren &&
                                    child.PorpertyType == PROPERTYTYPE.PROPERTYTYPE_NODE)
                                    continue;
                                converter.Children.Add(child);
                            }
                        }
                        break;

                    #endregion Parsed converter property types

                    // An INVALID or unknown type keeps no value and no children and falls through
                    // to CreateClassProperty's default branch.
                    case PROPERTYTYPE.PROPERTYTYPE_INVALID:
                    default:
                        break;
                }
            }

            /// <summary>
            /// Emits one leaf: a hidden backing field, a property with a DefaultValue attribute,
            /// accessors, and constructor IL that stores the engine's value. The constructor
            /// sequence is "this", then the value, then Stfld, so the Ldarg_0 below must be
            /// balanced in every branch.
            /// </summary>
            public static void CreateClassProperty(TypeBuilder typebuilder, ILGenerator ilconstructor, ConverterWrapper converter, string name)
            {
                MethodAttributes sma = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                Type vartype = null;
                TypeBuilder enumtypebuilder = null;
                FieldBuilder fieldbuilder = null;
                CustomAttributeBuilder attributebuilder = null;
                ilconstructor.Emit(OpCodes.Ldarg_0);
                switch (converter.PorpertyType)
                {
                    #region Create a class with memebers for the "PROPERTYTYPE"

                    // BOOL
                    case OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_BOOL:
                        // IL has no bool constant, so true and false are pushed as 1 and 0.
                        ilconstructor.Emit(OpCodes.Ldc_I4, Convert.ToInt32((bool)converter.Value));
                        vartype = typeof(bool);
                        attributebuilder = new CustomAttributeBuilder(
                            typeof(DefaultValueAttribute).GetConstructor(new Type[] { vartype }),
                            new object[] { (bool)converter.Value });
                        break;

                    // INT
                    case OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_INT:
                        ilconstructor.Emit(OpCodes.Ldc_I4, (int)converter.Value);
                        vartype = typeof(int);
                        attributebuilder = new CustomAttributeBuilder(
                            typeof(DefaultValueAttribute).GetConstructor(new Type[] { vartype }),
                            new object[] { (int)converter.Value });
                        break;

                    // DOUBLE
                    case OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_DOUBLE:
                        ilconstructor.Emit(OpCodes.Ldc_R8, (double)converter.Value);
                        vartype = typeof(double);
                        attributebuilder = new CustomAttributeBuilder(
                            typeof(DefaultValueAttribute).GetConstructor(new Type[] { vartype }),
                            new object[] { (double)converter.Value });
                        break;

                    // CONSTCHAR
                    case OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_CONSTCHAR:
                        vartype = typeof(string);
                        ilconstructor.Emit(OpCodes.Ldstr, (string)converter.Value);
                        attributebuilder = new CustomAttributeBuilder(
                            typeof(DefaultValueAttribute).GetConstructor(new Type[] { vartype }),
                            new object[] { (string)converter.Value });
                        break;

                    // ENUM
                    case OmniPageCSDK.IproPlus.PROPERTYTYPE.PROPERTYTYPE_ENUM:
                        // The nested enum is named after the property plus "Enum", the name that
                        // TrueEnums and XMLProperty look up.
                        enumtypebuilder = typebuilder.DefineNestedType(name + "Enum",
                                                    TypeAttributes.NestedPublic | TypeAttributes.Sealed, typeof(Enum), null);
                        fieldbuilder = enumtypebuilder.DefineField("value__", typeof(int), FieldAttributes.Private | FieldAttributes.SpecialName);
                        fieldbuilder.SetConstant(converter.Value);
                        // Each engine member becomes a literal static field with the engine's int
                        // value, plus a Description attribute when it has display text.
                        for (int index = 0; index < converter.EnumValues.Count(); ++index)
                        {
                            fieldbuilder = enumtypebuilder.DefineField(converter.EnumNames[index], enumtypebuilder,
                                FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static | FieldAttributes.Literal);
                            fieldbuilder.SetConstant(converter.EnumValues[index]);
                            if (!string.IsNullOrEmpty(converter.EnumDescriptions[index]))
                            {
                                attributebuilder = new CustomAttributeBuilder(
                                typeof(System.ComponentModel.DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }),
                                new object[] { converter.EnumDescriptions[index] });
                                fieldbuilder.SetCustomAttribute(attributebuilder);
                            }
                        }
                        // The converter type is given as an assembly-qualified name string,
                        // because CustomizedEnumConverter closed over the enum type being built
                        // cannot be passed as a Type argument.
                        Type customizedenumconverter = typeof(CustomizedEnumConverter<>).MakeGenericType(enumtypebuilder);
                        attributebuilder = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                                   new object[] { customizedenumconverter.AssemblyQualifiedName });
                        enumtypebuilder.SetCustomAttribute(attributebuilder);
                        // The nested enum is completed here, before the outer class that uses it
                        // as a field type.
                        enumtypebuilder.CreateType();
                        // The enum default is pushed and recorded as an int, which is what
                        // XMLProperty.GetXML compares against after unboxing the value.
                        ilconstructor.Emit(OpCodes.Ldc_I4, (int)converter.Value);
                        vartype = enumtypebuilder;
                        attributebuilder = new CustomAttributeBuilder(
                                     typeof(DefaultValueAttribute).GetConstructor(new Type[] { typeof(int) }),
                                     new object[] { (int)converter.Value });
                        break;
                    #endregion Create a class with memebers for the "PROPERTYTYPE"

                    // Covers empty NODE and INVALID entries. No member is emitted for them, so the
                    // "this" pushed for the store has to come off the stack.
                    default:
                        // No value to store: the this pushed above is popped again.
                        ilconstructor.Emit(OpCodes.Pop);
                        return;
                }

                // [EditorBrowsable(EditorBrowsableState.Never)]
                var editorbrowsablebuilder = new CustomAttributeBuilder(
                                          typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }),
                                          new object[] { EditorBrowsableState.Never });

                // [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                var debuggerbrowsablebuilder = new CustomAttributeBuilder(
                                          typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }),
                                          new object[] { DebuggerBrowsableState.Never });

                // Completes the constructor store begun above by naming the target field.
                FieldBuilder fb = typebuilder.DefineField("_" + name, vartype, FieldAttributes.Private);
                fb.SetCustomAttribute(editorbrowsablebuilder);
                fb.SetCustomAttribute(debuggerbrowsablebuilder);
                ilconstructor.Emit(OpCodes.Stfld, fb);

                // Every branch that reaches this point has set attributebuilder to the
                // DefaultValue attribute, so it is applied first.
                PropertyBuilder pb = typebuilder.DefineProperty(name, PropertyAttributes.HasDefault, vartype, null);
                pb.SetCustomAttribute(attributebuilder);
                if (!string.IsNullOrEmpty(converter.DisplayName))
                {
                    attributebuilder = new CustomAttributeBuilder(
                                                    typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                    new object[] { converter.DisplayName });
                    pb.SetCustomAttribute(attributebuilder);
                }

                // the "PropertyCategory" feature is only applied to the "Password" field
                if (converter.PropertyCategory == PROPERTYCATEGORY.PROPERTYCATEGORY_PASSWORD)
                {
                    attributebuilder = new CustomAttributeBuilder(
                        typeof(EditorAttribute).GetConstructor(new Type[] { typeof(Type), typeof(Type) }),
                        new object[] { typeof(PasswordPropertyValueEditor), typeof(System.Activities.Presentation.PropertyEditing.PropertyValueEditor) });
                    pb.SetCustomAttribute(attributebuilder);
                    attributebuilder = new CustomAttributeBuilder(
                        typeof(HintTextAttribute).GetConstructor(new Type[] { typeof(string) }),
                        new object[] { @"Enter password" });
                    pb.SetCustomAttribute(attributebuilder);
                    attributebuilder = new CustomAttributeBuilder(
                        typeof(ToolTipTextAttribute).GetConstructor(new Type[] { typeof(string) }),
                        new object[] { @"Enter password" });
                    pb.SetCustomAttribute(attributebuilder);
                }

                MethodBuilder mb = typebuilder.DefineMethod("get_" + name, sma, vartype, Type.EmptyTypes);
                ILGenerator ilget = mb.GetILGenerator();

                // load it
                ilget.Emit(OpCodes.Ldarg_0);
                ilget.Emit(OpCodes.Ldfld, fb);
                ilget.Emit(OpCodes.Ret);

                pb.SetGetMethod(mb);

                // set method
                mb = typebuilder.DefineMethod("set_" + name, sma, null, new Type[] { vartype });
                ILGenerator ilset = mb.GetILGenerator();

                // For a password, a write-only <name>Unsecured property is added. Its setter
                // passes plain text through PasswordConverter.Encrypt, casts the result to string
                // and calls the normal setter, so the field holds the encrypted form.
                if (converter.PropertyCategory == PROPERTYCATEGORY.PROPERTYCATEGORY_PASSWORD)
                {
                    PropertyBuilder unsecuredpb = typebuilder.DefineProperty(name + @"Unsecured", PropertyAttributes.None, vartype, null);
                    MethodBuilder unsecuredmb = typebuilder.DefineMethod("set_" + name + @"Unsecured", sma, null, new Type[] { vartype });
                    ILGenerator ilunsecuredset = unsecuredmb.GetILGenerator();
                    ilunsecuredset.Emit(OpCodes.Ldarg_0);
                    ilunsecuredset.Emit(OpCodes.Ldarg_1);
                    ilunsecuredset.Emit(OpCodes.Call, typeof(PasswordConverter).GetMethod(@"Encrypt",
                                        BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static));
                    ilunsecuredset.Emit(OpCodes.Castclass, typeof(string));
                    ilunsecuredset.Emit(OpCodes.Call, mb);
                    ilunsecuredset.Emit(OpCodes.Ret);
                    unsecuredpb.SetSetMethod(unsecuredmb);
                }

                // The ordinary setter stores its argument unchanged; the Unsecured setter defined
                // above calls this same method.
                ilset.Emit(OpCodes.Ldarg_0);
                ilset.Emit(OpCodes.Ldarg_1);
                ilset.Emit(OpCodes.Stfld, fb);
                ilset.Emit(OpCodes.Ret);

                pb.SetSetMethod(mb);
            }

            /// <summary>
            /// Emits one converter or node class. Its constructor calls XMLProperty's constructor
            /// and sets _fullname, then leaf children become value properties and node children
            /// become properties typed by their own classes. The class is completed and returned,
            /// so a parent can use it as a field type.
            /// </summary>
            public static Type CreateClass(ModuleBuilder modulebuilder, TypeBuilder typebuilder, ConverterWrapper converter, ConstructorBuilder constructorbuilder)
            {
                MethodAttributes sma = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                ILGenerator ilconstructor = constructorbuilder.GetILGenerator();
                ilconstructor.Emit(OpCodes.Ldarg_0);
                // The constructor body is shared with CreateClassProperty, which appends its field
                // stores to this same IL stream.
                ilconstructor.Emit(OpCodes.Call, typeof(XMLProperty).GetConstructor(Type.EmptyTypes));

                // create a new string to cache the fullname of the converter
                FieldBuilder fb = typebuilder.DefineField("_fullname", typeof(string), FieldAttributes.Private);
                // [EditorBrowsable(EditorBrowsableState.Never)]
                var editorbrowsablebuilder = new CustomAttributeBuilder(
                                          typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }),
                                          new object[] { EditorBrowsableState.Never });

                // [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                var debuggerbrowsablebuilder = new CustomAttributeBuilder(
                                          typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState) }),
                                          new object[] { DebuggerBrowsableState.Never });
                CustomAttributeBuilder attributebuilder = null;

                fb.SetCustomAttribute(editorbrowsablebuilder);
                fb.SetCustomAttribute(debuggerbrowsablebuilder);
                ilconstructor.Emit(OpCodes.Ldarg_0);
                // Stores the node's engine path, empty for a converter's root, which
                // XMLProperty.GetXML reads through reflection.
                ilconstructor.Emit(OpCodes.Ldstr, converter.FullName);
                ilconstructor.Emit(OpCodes.Stfld, fb);

                foreach (ConverterWrapper subclass in converter.Children)
                {
                    // A leaf, including an empty or invalid entry, becomes a simple property or
                    // nothing at all.
                    if (!subclass.HasChildren)
                    {
                        CreateClassProperty(typebuilder, ilconstructor, subclass, subclass.Name);
                        continue;
                    }

                    // not all the converters have been created
                    Type subclasstype = modulebuilder.GetType(subclass.FullName + @"Property", false, false);

                    if (subclasstype == null)
                    {
                        TypeBuilder subtypebuilder = modulebuilder.DefineType(subclass.FullName + @"Property", TypeAttributes.Public, typeof(XMLProperty));
                        ConstructorBuilder subconstructorbuilder = subtypebuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
                        // Recursion completes the child class before this class refers to it in a
                        // field, a property or Newobj.
                        subclasstype = CreateClass(modulebuilder, subtypebuilder, subclass, subconstructorbuilder);
                    }

                    fb = typebuilder.DefineField("_" + subclass.Name, subclasstype, FieldAttributes.Private);
                    fb.SetCustomAttribute(editorbrowsablebuilder);
                    fb.SetCustomAttribute(debuggerbrowsablebuilder);

                    PropertyBuilder pb = typebuilder.DefineProperty(subclass.Name, PropertyAttributes.None, subclasstype, null);
                    attributebuilder = new CustomAttributeBuilder(
                                                    typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                                                    new object[] { typeof(ExpandableObjectConverter) });
                    pb.SetCustomAttribute(attributebuilder);

                    if (!string.IsNullOrEmpty(subclass.DisplayName))
                    {
                        attributebuilder = new CustomAttributeBuilder(
                                                        typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                        new object[] { subclass.DisplayName });
                        pb.SetCustomAttribute(attributebuilder);
                    }

                    MethodBuilder mb = typebuilder.DefineMethod("get_" + subclass.Name, sma, subclasstype, Type.EmptyTypes);
                    ILGenerator ilget = mb.GetILGenerator();

                    // load it
                    ilget.Emit(OpCodes.Ldarg_0);
                    ilget.Emit(OpCodes.Ldfld, fb);
                    ilget.Emit(OpCodes.Ret);

                    pb.SetGetMethod(mb);

                    // set method
                    mb = typebuilder.DefineMethod("set_" + subclass.Name, sma, null, new Type[] { subclasstype });
                    ILGenerator ilset = mb.GetILGenerator();
                    ilset.Emit(OpCodes.Ldarg_0);
                    ilset.Emit(OpCodes.Ldarg_1);
                    ilset.Emit(OpCodes.Stfld, fb);
                    ilset.Emit(OpCodes.Ret);

                    pb.SetSetMethod(mb);

                    // As for converters, AutoCreate at generation time decides whether nested node
                    // objects start as new instances or as null.
                    ilconstructor.Emit(OpCodes.Ldarg_0);
                    if (BuiltIn.Properties.Settings.Default.AutoCreate)
                        ilconstructor.Emit(OpCodes.Newobj, subclasstype.GetConstructor(Type.EmptyTypes));
                    else
                        ilconstructor.Emit(OpCodes.Ldnull);
                    ilconstructor.Emit(OpCodes.Stfld, fb);
                }

                // Closes the constructor after every child's store has been emitted.
                ilconstructor.Emit(OpCodes.Ret);

                // The provider is named by an assembly-qualified string, since
                // CustomizedClassTypeDescriptonProvider closed over a type under construction
                // cannot be passed as a Type.
                attributebuilder = new CustomAttributeBuilder(
                                                typeof(TypeDescriptionProviderAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                new object[] { typeof(CustomizedClassTypeDescriptonProvider<>).MakeGenericType(typebuilder).AssemblyQualifiedName });
                typebuilder.SetCustomAttribute(attributebuilder);

                attributebuilder = new CustomAttributeBuilder(
                                                typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                                                new object[] { string.Empty });
                // The empty display name keeps the class from showing its own name; the parent's
                // property supplies the label.
                typebuilder.SetCustomAttribute(attributebuilder); //this class have no display name, it is addressed by a property in parent class

                // The completed type is returned so the parent can use it as a field type and call
                // its constructor.
                return typebuilder.CreateType();
            }
        }
    }
}
