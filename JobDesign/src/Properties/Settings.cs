/*
 * Holds the designer's per-user settings through the .NET application settings: connection details
 * under the OPS and OPSV3 names (end point, user name, password, domain), a shared access key, the
 * job launcher, XML verbosity and creation flags, editor paths and the list of converter names.
 * One synchronized instance, Default, is shared by all callers. Each property reads and writes the
 * base class's indexer under its own name and casts the result to its declared type. Until a user
 * value is stored, a property gives the text of its DefaultSettingValueAttribute, converted to the
 * property's type.
 */
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads are
        /// serialized on it; the field is set once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller shares this instance; values set through it stay in memory until Save,
        /// inherited from ApplicationSettingsBase, writes them to the user's configuration.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// UserScopedSetting gives each Windows user a value of their own that can be changed and
        /// saved at run time; PasswordPropertyText asks a property grid to mask the text, and the
        /// empty default means no key until one is set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.ComponentModel.PasswordPropertyTextAttribute(true)]
        public string SBSharedAccessKey {
            get {
                // The indexer returns object, so this cast throws InvalidCastException if anything
                // other than a string was stored under the name; a stored null passes through as
                // null.
                return ((string)(this["SBSharedAccessKey"]));
            }
            set {
                this["SBSharedAccessKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSEndPoint {
            get {
                return ((string)(this["OPSEndPoint"]));
            }
            set {
                this["OPSEndPoint"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSUserName {
            get {
                return ((string)(this["OPSUserName"]));
            }
            set {
                this["OPSUserName"] = value;
            }
        }
        
        /// <summary>
        /// Masked in a property grid like SBSharedAccessKey; OPSV3Password further down has the
        /// same attributes and a value of its own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.ComponentModel.PasswordPropertyTextAttribute(true)]
        public string OPSPassword {
            get {
                return ((string)(this["OPSPassword"]));
            }
            set {
                this["OPSPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSDomain {
            get {
                return ((string)(this["OPSDomain"]));
            }
            set {
                this["OPSDomain"] = value;
            }
        }
        
        /// <summary>
        /// The OPSV3 settings repeat the four OPS names under their own keys, so changing one set
        /// leaves the other as it was.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSV3EndPoint {
            get {
                return ((string)(this["OPSV3EndPoint"]));
            }
            set {
                this["OPSV3EndPoint"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSV3UserName {
            get {
                return ((string)(this["OPSV3UserName"]));
            }
            set {
                this["OPSV3UserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.ComponentModel.PasswordPropertyTextAttribute(true)]
        public string OPSV3Password {
            get {
                return ((string)(this["OPSV3Password"]));
            }
            set {
                this["OPSV3Password"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OPSV3Domain {
            get {
                return ((string)(this["OPSV3Domain"]));
            }
            set {
                this["OPSV3Domain"] = value;
            }
        }
        
        /// <summary>
        /// The settings system converts the default text OmniPageService to a JOBLAUNCHER value
        /// when the setting is first read without a user value; if JOBLAUNCHER no longer accepts
        /// that text, the default cannot be converted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OmniPageService")]
        public global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.JOBLAUNCHER JobLauncher {
            get {
                // Casts the stored object to JOBLAUNCHER; a value of another type stored under
                // this name would throw here.
                return ((global::Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.JOBLAUNCHER)(this["JobLauncher"]));
            }
            set {
                this["JobLauncher"] = value;
            }
        }
        
        /// <summary>
        /// The default text False is parsed into a bool; the unboxing cast in the getter throws if
        /// the stored value is not a bool, and a null would throw as well.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VerboseXMLInput {
            get {
                return ((bool)(this["VerboseXMLInput"]));
            }
            set {
                this["VerboseXMLInput"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool VerboseXMLOutput {
            get {
                return ((bool)(this["VerboseXMLOutput"]));
            }
            set {
                this["VerboseXMLOutput"] = value;
            }
        }
        
        /// <summary>
        /// AutoCreate is the only bool setting here whose default is True; the others start as
        /// False.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoCreate {
            get {
                return ((bool)(this["AutoCreate"]));
            }
            set {
                this["AutoCreate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HiddenSettings {
            get {
                return ((bool)(this["HiddenSettings"]));
            }
            set {
                this["HiddenSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateRuntime {
            get {
                return ((bool)(this["CreateRuntime"]));
            }
            set {
                this["CreateRuntime"] = value;
            }
        }
        
        /// <summary>
        /// XMLEditor and CSEditor both start empty, so a caller reading them has to handle the
        /// empty string as well as any path that was set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string XMLEditor {
            get {
                return ((string)(this["XMLEditor"]));
            }
            set {
                this["XMLEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CSEditor {
            get {
                return ((string)(this["CSEditor"]));
            }
            set {
                this["CSEditor"] = value;
            }
        }
        
        /// <summary>
        /// The default is an XML-serialized string array with six entries, Text, CSV, XML, HTML,
        /// hOCR and ALTO, which the settings system deserializes into a StringCollection when the
        /// user has no stored value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>Text</string>\r\n  <string>CSV</string>\r\n  <string>XML</string>\r\n  <string>HTML</string>\r\n  <string>hOCR</string>\r\n  <string>ALTO</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection Converters {
            get {
                // The cast requires the stored value to be a StringCollection; the indexer's
                // result is handed on as it is, without building a new collection.
                return ((global::System.Collections.Specialized.StringCollection)(this["Converters"]));
            }
            set {
                this["Converters"] = value;
            }
        }
    }
}
