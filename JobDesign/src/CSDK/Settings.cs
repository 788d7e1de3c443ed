/*
 * Builds, at run time, a typed object model of the engine's setting tree and writes changed values
 * back as XML. Initialize reads hint text from a compiled help file and enum member names from the
 * engine's assembly. It then walks the engine's SettingNode tree into SettingWrapper objects and
 * emits CSDKSettings, one class per setting group and one nested enum per enumerated setting on
 * CSDK.CSDKModuleBuilder, plus a RECERR enum described from the engine's error info. The static
 * constructor looks up CSDKSettings by name, and each Settings instance holds a new object of it
 * in Setting. Generated classes derive from XMLSetting, whose GetXML writes a Setting element only
 * for values that differ from those read when the class was emitted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK
{
	[TypeDescriptionProvider(typeof(SettingsTypeDescriptionProvider))]
	[DisplayName("")]
	public class Settings : XMLSnippet
	{
		#region Private Class

		#region COM Interface Definitions

		/// <summary>
		/// COM view of the help-file storage object used by LoadHints. Dummy1 to Dummy4 are
		/// declared only to fill the first four vtable slots, so StgOpenStorage is called through
		/// the fifth; ComImport interfaces bind by slot, so this member order must follow the
		/// native interface.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[ComImport]
		[Guid("88cc31de-27ab-11d0-9df9-00a0c922e6ec")]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IITStorage
		{
			// Create and Open methods
			[PreserveSig]
			void Dummy1();
			[PreserveSig]
			void Dummy2();
			[PreserveSig]
			void Dummy3();
			[PreserveSig]
			void Dummy4();
			int StgOpenStorage([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, int grfMode, IntPtr snbExclude, int reserved, out IStorage ppstg);
		}
		/// <summary>
		/// Minimal IStorage view: Dummy1 occupies the slot of CreateStream, the first IStorage
		/// method, so OpenStream maps to the second slot; nothing after OpenStream is declared
		/// because nothing after it is called.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[ComImport]
		[Guid("0000000b-0000-0000-C000-000000000046")]	// IID_IStorage 
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IStorage
		{
			// Create/Destroy methods
			[PreserveSig]
			void Dummy1();
			int OpenStream([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int reserved1, int grfMode, int reserved2, out System.Runtime.InteropServices.ComTypes.IStream ppstm);
		}
		#endregion
		#endregion

		#region Private Members
		/// <summary>
		/// Every enum member name found in the engine's assembly, filled by LoadEnums;
		/// CreateClassProperty checks generated enum member names against it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static HashSet<string> EnumSet = new HashSet<string>();

		/// <summary>
		/// Maps a lower-cased, trimmed setting full name to its hint text, filled by LoadHints;
		/// CreateClassProperty looks properties up here by lower-cased FullName and falls back to a
		/// generic description when absent.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static Dictionary<string, string> HintMap = new Dictionary<string, string>();
		/// <summary>
		/// The generated CSDKSettings type, resolved by the static constructor; it stays null when
		/// CSDK.CSDKAssembly is null, and the instance constructor then throws from
		/// Activator.CreateInstance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		static Type SettingType = null;
		#endregion

		#region Public Members

		/// <summary>
		/// Instance of the generated CSDKSettings class; its nested properties mirror the engine's
		/// setting tree and start at the values read when the type was emitted.
		/// </summary>
		public Object Setting
		{
			get;
			set;
		}
		#endregion

		#region Public Managed

		#region Inherited from XMLSnippet
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override XElement GetRoot()
		{
			XElement root = new XElement("Settings");
			return root;
		}

		/// <summary>
		/// XPath that finds, at any depth, the Setting elements that XMLSetting.GetXML writes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override String GetChildName()
		{
			return ".//Setting";
		}

		/// <summary>
		/// Attribute holding the dotted setting name; it matches the settingname attribute that
		/// GetXML writes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override String GetAttribName()
		{
			return "settingname";
		}

		/// <summary>
		/// Applies the same rule as SettingWrapper.BuildTree: a name whose first character is not a
		/// letter gets a leading underscore, e.g. "1abc" becomes "_1abc"; null, empty and
		/// letter-first names come back unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override String ProcessName(String name)
		{
			if (String.IsNullOrEmpty(name) || Char.IsLetter(name[0]))
			{
				return name;
			}
			return "_" + name;
		}
		#endregion

		#region Constructor

		static Settings()
		{
			// CSDK.Initialize runs first so CSDK.CSDKAssembly is available; the type is then found
			// by the name CSDKSettings, which Settings.Initialize passes to DefineType.
			CSDK.Initialize();
			if (CSDK.CSDKAssembly != null)
			{
				SettingType = CSDK.CSDKAssembly.GetType("CSDKSettings");
			}
		}

		/// <summary>
		/// Each instance gets its own newly created settings object.
		/// </summary>
		public Settings()
		{
			Setting = Activator.CreateInstance(SettingType);
		}
		#endregion
		#endregion

		#region Private Managed
		/// <summary>
		/// Fills HintMap from the ALLSTS_DESC.html page inside a compiled help file. RecAPIChm.bin
		/// next to the application is tried first, then RecAPI.chm by a relative path; if neither
		/// exists HintMap stays empty. The page is read whole through the ITStorage COM object,
		/// parsed as XML, and each table row of the contents div adds one entry.
		/// </summary>
		static void LoadHints()
		{
			// Load the hint map
			try
			{
				string chm_path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "RecAPIChm.bin");
				if (!System.IO.File.Exists(chm_path))
				{
					chm_path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, @"..\..\..\..\..\..\..\..\Documentation\RecApi\RecAPI.chm");
				}
				if (System.IO.File.Exists(chm_path))
				{
					Type type_IITStorage = Type.GetTypeFromCLSID(new Guid("5D02926A-212E-11D0-9DF9-00A0C922E6EC"), true); // CLSID_IITStorage 
					IITStorage compIITStorage = (IITStorage)Activator.CreateInstance(type_IITStorage, true);
					if (compIITStorage != null)
					{
						IStorage l_StructuredSystem = null;
						compIITStorage.StgOpenStorage(chm_path, null, 0, System.IntPtr.Zero, 0, out l_StructuredSystem);
						if (l_StructuredSystem != null)
						{
							System.Runtime.InteropServices.ComTypes.IStream istream = null;
							l_StructuredSystem.OpenStream("ALLSTS_DESC.html", 0, 0, 0, out istream);
							if (istream != null)
							{
								System.Runtime.InteropServices.ComTypes.STATSTG stat = new System.Runtime.InteropServices.ComTypes.STATSTG();
								// Stat supplies the stream length, so the whole page is read by
								// one Read call into a buffer of exactly that size.
								istream.Stat(out stat, 0);
								byte[] buffer = new byte[stat.cbSize];
								istream.Read(buffer, (int)stat.cbSize, IntPtr.Zero);
								XElement content = null;
								XmlNamespaceManager ns = null;
								using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
								{
									XmlReaderSettings settings = new XmlReaderSettings();
									// The page is parsed as XML; ignoring the DTD lets a doctype
									// declaration pass without being processed.
									settings.DtdProcessing = DtdProcessing.Ignore;
									using (var r = XmlReader.Create(ms, settings))
									{
										r.MoveToContent();
										// Scans sibling div elements, starting at the first
										// descendant div, for the one whose class attribute is
										// "contents"; non-matching divs are skipped whole.
										if (r.ReadToDescendant("div"))
										{
											do
											{
												// MoveToAttribute leaves the reader on the element
												// when there is no class attribute, so the Name
												// check below is what rejects such divs.
												r.MoveToAttribute("class");
												if (r.HasAttributes &&
													r.Name == "class" &&
													r.Value == "contents")
												{
													break;
												}
												r.MoveToElement();
												r.Skip();
											} while (r.ReadToNextSibling("div"));
											// MoveToElement returns true only when the reader sits
											// on an attribute, as it does after the break above;
											// when no contents div was found the reader is not on
											// an attribute and content stays null.
											if (r.MoveToElement())
											{
												// The contents div becomes its own XElement; the sts
												// prefix is bound to its default namespace because
												// XPath cannot match default-namespace elements
												// without a prefix.
												content = XElement.Parse(r.ReadOuterXml());
												ns = new XmlNamespaceManager(r.NameTable);
												ns.AddNamespace("sts", content.GetDefaultNamespace().NamespaceName);
											}
										}
									}
								}
								if (content != null && ns != null)
								{
									// Each table row's first cell is the key and the fifth cell of
									// the same row is the hint; rows without a fifth cell add
									// nothing.
									foreach (XElement desc in (IEnumerable)content.XPathEvaluate(@".//sts:table/sts:tr/sts:td[1]", ns))
									{
										XElement hint = ((IEnumerable)desc.Parent.XPathEvaluate(@"sts:td[5]", ns)).Cast<XElement>().FirstOrDefault();
										if (hint != null)
										{
											// List items in the row get a trailing newline, and
											// the first also a leading one, so after tags are
											// stripped each item stands on its own line.
											IEnumerable<XElement> l_listItems = ((IEnumerable)desc.Parent.XPathEvaluate(@".//sts:li", ns)).Cast<XElement>();
											int nProcessedListItems = 0;
											foreach (XElement listItem in l_listItems)
											{
												listItem.Value += "\n";
												if (nProcessedListItems == 0)
												{
													listItem.Value = "\n" + listItem.Value;
                                                }
												++nProcessedListItems;
											}
											// The hint cell is serialized and every tag removed
											// with non-greedy patterns, leaving its text and the
											// newlines added above; a later row with the same key
											// overwrites an earlier one.
											String s_hint = hint.ToString();
											s_hint = Regex.Replace(s_hint, @"<.+?>", string.Empty); // Remove tags
											s_hint = Regex.Replace(s_hint, @"</.+?>", string.Empty); // Remove closing tags
											HintMap[desc.Value.ToLower().Trim()] = s_hint;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure ends hint loading without rethrowing; entries already added stay,
				// and missing ones get the generic description in CreateClassProperty. Debug
				// builds stop here on the assertion.
				Debug.Assert(false);
			}
		}
		/// <summary>
		/// Collects the member names of every enum in the engine object's assembly; names repeated
		/// across enums collapse in the set.
		/// </summary>
		static void LoadEnums()
		{
			Assembly l_assembly = CSDK.Engine.GetType().Assembly;
			foreach (Type l_enumType in l_assembly.GetTypes())
			{
				if (l_enumType.IsEnum)
				{
					foreach (string l_enumName in l_enumType.GetEnumNames())
					{
						EnumSet.Add(l_enumName);
					}
				}
			}
		}

		/// <summary>
		/// Order matters: LoadHints and LoadEnums fill HintMap and EnumSet, which are read while
		/// classes are emitted; a document is added and disposed, the setting tree is read into
		/// l_root, CreateClass emits CSDKSettings with all group classes, and the RECERR enum is
		/// emitted last.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static void Initialize()
		{
			LoadHints();
			LoadEnums();
			SettingWrapper l_root = new SettingWrapper();
			Documents l_documents = null;
			CSDK.Engine.GetDocuments(out l_documents);
			using (l_documents)
			{
				Document l_document = null;
				l_documents.Add(out l_document);
				using (l_document)
				{
				}
			}
			SettingManager l_manager = null;
			CSDK.Engine.GetSettingManager(out l_manager);
			using (l_manager)
			{
				// With the HiddenSettings option on, the manager is told to list hidden settings
				// so they also appear in the tree built below.
				if (BuiltIn.Properties.Settings.Default.HiddenSettings)
				{
					l_manager.SetSettingValue("Global.StsMan.ListHidden", -1, true);
				}
				SettingNode l_rootNode = null;
				// The empty name yields the root node; BuildTree fills l_root recursively from it
				// before the node handle is disposed.
				l_manager.GetItem("", out l_rootNode);
				using (l_rootNode)
				{
					SettingWrapper.BuildTree(l_root, l_rootNode);
				}
			}
			// Passing null makes CreateClass define the public parameterless constructor that
			// Activator.CreateInstance in the instance constructor needs.
			SettingWrapper.CreateClass(CSDK.CSDKModuleBuilder.DefineType("CSDKSettings", TypeAttributes.Public, typeof(XMLSetting)), l_root, null);

			// Emits an internal RECERR enum whose members take the names and descriptions the
			// engine reports for each value of the existing RECERR enum, each description carried
			// as a DescriptionAttribute.
			EnumBuilder l_errorEnum = CSDK.CSDKModuleBuilder.DefineEnum("RECERR", TypeAttributes.NotPublic, typeof(int));
			typeof(RECERR).GetFields();
			foreach (RECERR l_error in Enum.GetValues(typeof(RECERR)))
			{
				string l_errorName;
				string l_errorDescription = CSDK.Engine.GetErrorInfo((int)l_error, out l_errorName);
				// Names are trimmed before use as literal names; the numeric values stay those of
				// RECERR.
				FieldBuilder l_errorField = l_errorEnum.DefineLiteral(l_errorName.Trim(), (int)l_error);
				CustomAttributeBuilder l_description = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { l_errorDescription });
				l_errorField.SetCustomAttribute(l_description);
			}
			l_errorEnum.CreateType();
		}
		#endregion

		#region CSDK Assembly
		/// <summary>
		/// Base of every generated settings class; each such class has a private _fullname field
		/// set by its constructor, which GetXML reads by reflection to build dotted setting names.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class XMLSetting : XMLSnippet
		{
			[EditorBrowsable(EditorBrowsableState.Never)]
			internal override Boolean GetXML(XElement root, PropertyDescriptor propertyinfo, Object value, bool verbose)
			{
				String exname = (String)this.GetType().GetField("_fullname", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(this);

				Object oDefault = null;
				// The first DefaultValueAttribute wins; without one oDefault stays null and, for a
				// non-null value, the Equals checks below never match, so the value is written.
				foreach (var x in propertyinfo.Attributes)
				{
					DefaultValueAttribute dv = x as DefaultValueAttribute;
					if (dv != null)
					{
						
						oDefault = dv.Value;
						break;
					}
				}

				Boolean enumType = false;
				Boolean enumFlags = false;
				// Generated enum properties carry an int DefaultValue, so the boxed enum is
				// unboxed to int for the comparison; this works because CreateClassProperty gives
				// those enums an int value__ field.
				if (propertyinfo.PropertyType.IsEnum)
				{
					enumType = true;
					if (((int)value).Equals(oDefault))
					{
						return false;
					}
					// AttributeCollection.Contains compares by equality, and IntegerAttribute has
					// no fields, so a new instance matches the one CreateClassProperty applied.
					if(propertyinfo.Attributes.Contains(new IntegerAttribute()))
					{
						enumFlags = true;
					}
				}
				else if (value.Equals(oDefault))
				{
					return false;
				}

				bool includeName = true;
				// A group's own value is the property named Value; when the class has other
				// properties too, its element uses the group's full name alone. Example: _fullname
				// "A.B" gives "A.B" for Value and "A.B.C" for property C, but "A.B.Value" when
				// Value is the only property.
				if (propertyinfo.Name == "Value" &&
                    TypeDescriptor.GetProperties(this).Count > 1)
				{
					includeName = false;
				}

				if (includeName)
				{
					// An empty _fullname gets no leading dot, so a top-level property is named by
					// the property name alone.
					if (!String.IsNullOrEmpty(exname))
					{
                        exname += ".";
					}
					exname += propertyinfo.Name;
				}

				String p_type = "";
				if (propertyinfo.PropertyType == typeof(int))
				{
					p_type = "integer";
				}
				else if (propertyinfo.PropertyType == typeof(double))
				{
					p_type = "double";
				}
				else if (propertyinfo.PropertyType == typeof(String))
				{
					p_type = "string";
				}
				else if (propertyinfo.PropertyType == typeof(bool))
				{
					p_type = "boolean";
				}
				else if (propertyinfo.PropertyType.IsEnum)
				{
					// Enums are typed integer whether their value is written as a number or as
					// names.
					p_type = "integer";
				}
				else
				{
					// Other property types, such as the generated group classes, produce no
					// element here.
					return false;
				}
				if (verbose)
				{
					String s_description = propertyinfo.Description;
					if (!String.IsNullOrEmpty(s_description))
					{
						root.Add(new XComment(s_description));
					}
				}
				var xSetting = new XElement("Setting");
				xSetting.Add(new XAttribute("settingname", exname));
				xSetting.Add(new XAttribute("type", p_type));
				// Enums marked with IntegerAttribute write their numeric value; the others write
				// ToString, where a flags combination's comma-separated names have each comma
				// turned into '|'.
				if (enumType)
				{
					if (enumFlags)
					{
						xSetting.Add(new XAttribute("value", (int)value));
					}
					else
					{
						xSetting.Add(new XAttribute("value", value.ToString().Replace(',', '|')));
					}
				}
				else
				{
					xSetting.Add(new XAttribute("value", value));
				}

				root.Add(xSetting);
				return true;
			}
		}
		/// <summary>
		/// Marker that CreateClassProperty puts on enum properties whose member names are not all
		/// plain engine enum names; GetXML then writes the value as a number.
		/// </summary>
		public class IntegerAttribute : Attribute
		{
		}
		/// <summary>
		/// Managed copy of one engine SettingNode and its kept children, built by BuildTree and
		/// turned into emitted types by CreateClass and CreateClassProperty; a wrapper stays in the
		/// tree only with a supported value or kept children.
		/// </summary>
		private class SettingWrapper
		{
			public object Value
			{
				get;
				private set;
			}
			public bool HasValue
			{
				get;
				private set;
			}
			/// <summary>
			/// Identifier used for the generated property or field; a leading underscore is added
			/// when the engine name does not start with a letter.
			/// </summary>
			public string Name
			{
				get;
				private set;
			}
			/// <summary>
			/// Set only when Name was altered; holds the engine's name and becomes a
			/// DisplayNameAttribute on the generated property.
			/// </summary>
			public string DisplayName
			{
				get;
				private set;
			}
			/// <summary>
			/// FullName with its last segment replaced by Name; used to name generated group
			/// classes.
			/// </summary>
			public string FullClassName
			{
				get;
				private set;
			}
			public string FullName
			{
				get;
				private set;
			}
			public STSTYPES SettingType
			{
				get;
				private set;
			}
			public List<SettingWrapper> Children
			{
				get;
				private set;
			}
			public bool HasChildren
			{
				get
				{
					return Children.Count > 0;
				}
			}
			public int[] EnumValues
			{
				get;
				private set;
			}
			public string[] EnumNames
			{
				get;
				private set;
			}
			/// <summary>
			/// Whether the engine lets the enum hold several values at once; then combinations of
			/// listed values are accepted and the generated enum gets FlagsAttribute.
			/// </summary>
			public bool EnumFlags
			{
				get;
				private set;
			}
			public SettingWrapper()
			{
				Children = new List<SettingWrapper>();
			}
			/// <summary>
			/// Fills setting from settingnode and recurses into children. Example: FullName
			/// "A.B.1c" gives Name "_1c", DisplayName "1c" and FullClassName "A.B._1c", since only
			/// the last dotted segment is replaced.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			internal static void BuildTree(SettingWrapper setting, SettingNode settingnode)
			{
				setting.Name = settingnode.Name;
				if (setting.Name.Length > 0 && !Char.IsLetter(setting.Name[0]))
				{
					setting.DisplayName = setting.Name;
					setting.Name = "_" + setting.Name;
				}
				setting.FullName = settingnode.FullName;
				if (String.IsNullOrEmpty(setting.DisplayName))
				{
					setting.FullClassName = setting.FullName;
				}
				else
				{
					String[] split = setting.FullName.Split('.');
					split[split.Length - 1] = setting.Name;
					setting.FullClassName = String.Join(".", split);
				}
				setting.HasValue = settingnode.HasSetting;
				Object pvarValues = null;
				Object pvarDescriptions = null;
				// Only the types CreateClassProperty handles keep HasValue; the other listed types
				// clear it, so no property is generated for them.
				if (setting.HasValue)
				{
					STSTYPES lType = settingnode.Type;
					switch (lType)
					{
						case STSTYPES.STSTYPE_NONE:
							{
								setting.HasValue = false;
							}
							break;
						case STSTYPES.STSTYPE_ENUM:
							{
								// Values and descriptions must be equal-length, non-empty arrays;
								// otherwise the setting is dropped.
								settingnode.GetEnumInfo(out pvarValues, out pvarDescriptions);
								setting.EnumValues = (int[])pvarValues;
								setting.EnumNames = (string[])pvarDescriptions;
								setting.EnumFlags = settingnode.IsFlagSet(STSAPICONSTANTS.STSAPI_ESF_ENUM_MULTIPLE);

								if(setting.EnumValues.Count() == setting.EnumNames.Count()
									&& setting.EnumValues.Count() > 0)
								{
									setting.SettingType = lType;
									setting.Value = settingnode.GetValue(0);
									// A current value that is not a listed member is kept only for
									// flags enums, and only when it is built from listed values.
									if (!setting.EnumValues.Contains((int)setting.Value))
									{
										if (!setting.EnumFlags)
										{
											setting.HasValue = false;
											break;
										}
										int l_flags = (int)setting.Value;
										// A zero flags value gets an extra member named "0", so
										// the generated enum can hold it.
										if (l_flags == 0)
										{
											setting.EnumValues = setting.EnumValues.Append(0).ToArray();
											setting.EnumNames = setting.EnumNames.Append("0").ToArray();
										}
										// Clears each listed value's bits in turn; leftover bits
										// mean the value can't be built from members. Example:
										// members 1, 2, 4 and value 6 clear to 0 and stay; value 8
										// leaves 8 and the setting is dropped.
										foreach (var l_flag in setting.EnumValues)
										{
											l_flags &= ~l_flag;
											if (l_flags == 0)
											{
												break;
											}
										}
										if (l_flags != 0)
										{
											setting.HasValue = false;
										}
									}
								}
								else
								{
									setting.HasValue = false;
								}
							}
							break;
						case STSTYPES.STSTYPE_INT:
							{
								setting.SettingType = lType;
								setting.Value = settingnode.GetValue(0);
							}
							break;
						case STSTYPES.STSTYPE_FLOAT:
							{
								setting.SettingType = lType;
								setting.Value = settingnode.GetValue(0);
							}
							break;
						case STSTYPES.STSTYPE_BOOL:
							{
								setting.SettingType = lType;
								setting.Value = settingnode.GetValue(0);
							}
							break;
						case STSTYPES.STSTYPE_STRING:
							{
								setting.SettingType = lType;
								setting.Value = settingnode.GetValue(0);
							}
							break;
						case STSTYPES.STSTYPE_PATH:
							{
								setting.SettingType = lType;
								setting.Value = settingnode.GetValue(0);
							}
							break;

						// Not Supported
						case STSTYPES.STSTYPE_ARRAY:
						case STSTYPES.STSTYPE_FILEPATH:
						case STSTYPES.STSTYPE_ENUM_REC:
						case STSTYPES.STSTYPE_ENUM_DBL:
						case STSTYPES.STSTYPE_XML:
						case STSTYPES.STSTYPE_LINE_DESC:
						case STSTYPES.STSTYPE_RECT:
						case STSTYPES.STSTYPE_POINT:
							{
								setting.HasValue = false;
							}
							break;
					}
				}
				// Each child handle is disposed by the using block, including when the child is
				// skipped with continue.
				foreach(SettingNode childsetting in settingnode)
				{
					SettingWrapper child = new SettingWrapper();
					using (childsetting)
					{
						String key = childsetting.FullName;
						// Subtrees whose full names start with these prefixes are left out of the
						// generated model entirely.
						if (key.StartsWith("Kernel.Scanner") ||
							key.StartsWith("Scanners") ||
							key.StartsWith("ScannersW") ||
							key.StartsWith("IProPlus") ||
							key.StartsWith("Converters"))
						{
							continue;
						}
						// Recurse Children
						SettingWrapper.BuildTree(child, childsetting);
						// Pruning works bottom-up: a child whose whole subtree was dropped has no
						// children and is dropped in turn.
						if (!child.HasChildren && !child.HasValue)
						{
							continue;
						}
						setting.Children.Add(child);
					}
				}
			}

			/// <summary>
			/// Adds a private field, a property with get and set accessors, and constructor IL that
			/// stores the setting's current value in the field; it emits nothing when HasValue is
			/// false. The property also gets a DefaultValue of that same value, a Description from
			/// HintMap or generated text, an optional DisplayName, and an entry in
			/// CSDK.XMLDocumentation.
			/// </summary>
			public static void CreateClassProperty(TypeBuilder typebuilder, ILGenerator ilconstructor, SettingWrapper setting, string name, string displayname)
			{
				// Family (4) ORed with FamANDAssem (2) gives access bits 6, equal to
				// MethodAttributes.Public, so the accessors are public.
				MethodAttributes getSetAttr = MethodAttributes.Family
					| MethodAttributes.FamANDAssem
					| MethodAttributes.HideBySig
					| MethodAttributes.SpecialName;
				if (!setting.HasValue)
				{
					return;
				}
				Type proptype = null;
				TypeBuilder enumBuilder = null;
				CustomAttributeBuilder attributeBuilder = null;
                CustomAttributeBuilder attrForInt = null;
				// The this pointer is pushed first; each case then pushes the value, and the Stfld
				// emitted once the field exists completes the store.
				ilconstructor.Emit(OpCodes.Ldarg_0);
				
				switch(setting.SettingType)
				{
					case STSTYPES.STSTYPE_INT:
						{
							proptype = typeof(int);
							ilconstructor.Emit(OpCodes.Ldc_I4, (int)setting.Value);
							attributeBuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { proptype }), new object[] {(int)setting.Value});
						}
						break;
					case STSTYPES.STSTYPE_BOOL:
						{
							proptype = typeof(bool);
							// The bool is pushed as 0 or 1, its IL form.
							ilconstructor.Emit(OpCodes.Ldc_I4, Convert.ToInt32((bool)setting.Value));
							attributeBuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { proptype }), new object[] { (bool)setting.Value });
						}
						break;
					case STSTYPES.STSTYPE_FLOAT:
						{
							proptype = typeof(double);
							ilconstructor.Emit(OpCodes.Ldc_R8, (double)setting.Value);
							attributeBuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { proptype }), new object[] { (double)setting.Value });
						}
						break;
					case STSTYPES.STSTYPE_STRING:
					case STSTYPES.STSTYPE_PATH:
						{
							proptype = typeof(string);
							ilconstructor.Emit(OpCodes.Ldstr, (string)setting.Value);
							attributeBuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { proptype }), new object[] { (string)setting.Value });
						}
						break;
					case STSTYPES.STSTYPE_ENUM:
						{
							// Each enum setting gets its own nested enum type named after the
							// property plus "Enum", with an int value__ field and one literal per
							// engine member.
							enumBuilder = typebuilder.DefineNestedType(name + "Enum",
								TypeAttributes.NestedPublic | TypeAttributes.Sealed,
								typeof(System.Enum),
								null);
							if(setting.EnumFlags)
							{
								CustomAttributeBuilder flags = new CustomAttributeBuilder(typeof(FlagsAttribute).GetConstructor(Type.EmptyTypes), new List<Object>().ToArray());
								enumBuilder.SetCustomAttribute(flags);
                            }
							
							// Create value_
							FieldBuilder valueField = enumBuilder.DefineField("value__",
								typeof(int),
								FieldAttributes.Private |
								FieldAttributes.SpecialName);
							valueField.SetConstant(setting.Value);

							bool l_needattribute = false;
							for (int i = 0; i < setting.EnumValues.Count(); i++)
							{
								// Create fields
								FieldBuilder enumField = enumBuilder.DefineField(setting.EnumNames[i],
									enumBuilder,
									FieldAttributes.Public |
									FieldAttributes.Static |
									FieldAttributes.Literal);
								enumField.SetConstant(setting.EnumValues[i]);
								// A member name with a space, a character that ToUpper changes, or
								// absence from EnumSet marks the property with IntegerAttribute,
								// so GetXML writes a number instead of names.
								if (!l_needattribute)
								{
									if (setting.EnumNames[i].Contains(' '))
									{
										l_needattribute = true;
									}
									else if (setting.EnumNames[i].ToUpper() != setting.EnumNames[i])
									{
										l_needattribute = true;
									}
									else if (!Settings.EnumSet.Contains(setting.EnumNames[i]))
									{
										l_needattribute = true;
									}
								}
							}
							// The nested enum is created before it serves as the field and
							// property type.
							enumBuilder.CreateType();
							if (l_needattribute)
							{
								attrForInt = new CustomAttributeBuilder(typeof(IntegerAttribute).GetConstructor(Type.EmptyTypes), new List<Object>().ToArray());
							}
							ilconstructor.Emit(OpCodes.Ldc_I4, (int)setting.Value); // Push Default Value

							proptype = enumBuilder;
							// The default is stored as int, not as the enum, matching the int
							// comparison in GetXML.
							attributeBuilder = new CustomAttributeBuilder(typeof(DefaultValueAttribute).GetConstructor(new Type[] { typeof(int) }), new object[] { (int)setting.Value });
                        }
						break;
					default:
						return;
				}

				FieldBuilder propfield = typebuilder.DefineField("_" + name, proptype, FieldAttributes.Private);
				var editorBrowsable = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new object[] { EditorBrowsableState.Never });
				var debuggerBrowsable = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState)} ), new object[] { DebuggerBrowsableState.Never });
				propfield.SetCustomAttribute(editorBrowsable);
				propfield.SetCustomAttribute(debuggerBrowsable);
				
				ilconstructor.Emit(OpCodes.Stfld, propfield);
				PropertyBuilder propinfo = typebuilder.DefineProperty(name, PropertyAttributes.HasDefault, proptype, null);
				propinfo.SetCustomAttribute(attributeBuilder);
				if(attrForInt != null)
				{
					propinfo.SetCustomAttribute(attrForInt);
                }
				
				if (!String.IsNullOrEmpty(displayname))
				{
					attributeBuilder = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { displayname });
					propinfo.SetCustomAttribute(attributeBuilder);
                }
				String description = null;
				// Hint lookup uses the lower-cased full name, as LoadHints keys are lower-cased;
				// without a hint the description reads "Set '<FullName>' setting.".
				if (!Settings.HintMap.TryGetValue(setting.FullName.ToLower(), out description))
				{
					description = String.Format("Set '{0}' setting.", setting.FullName);
				}
				attributeBuilder = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { description });
				propinfo.SetCustomAttribute(attributeBuilder);
				XElement xPropXMLDoc = new XElement("member");
				// The P: prefix with the dotted type and property name follows the .NET XML
				// documentation member ID format.
				xPropXMLDoc.Add(new XAttribute("name", "P:" + propinfo.DeclaringType.FullName + "." + propinfo.Name));
				xPropXMLDoc.Add(new XElement("summary", description));
				CSDK.XMLDocumentation.Add(xPropXMLDoc);

				MethodBuilder getter = typebuilder.DefineMethod("get_" + name, getSetAttr, proptype, Type.EmptyTypes);
				ILGenerator ilget = getter.GetILGenerator();
				ilget.Emit(OpCodes.Ldarg_0);
				ilget.Emit(OpCodes.Ldfld, propfield);
				ilget.Emit(OpCodes.Ret);
				propinfo.SetGetMethod(getter);

				MethodBuilder setter = typebuilder.DefineMethod("set_" + name, getSetAttr, null, new Type[] { proptype });
				ILGenerator ilset = setter.GetILGenerator();
				ilset.Emit(OpCodes.Ldarg_0);
				ilset.Emit(OpCodes.Ldarg_1);
				ilset.Emit(OpCodes.Stfld, propfield);
				ilset.Emit(OpCodes.Ret);
				propinfo.SetSetMethod(setter);

			}
			/// <summary>
			/// Emits the class for one setting group and returns the created type. Its constructor
			/// calls the XMLSetting constructor, stores FullName in _fullname and initializes every
			/// property. The group's own value becomes the property Value, leaf children become
			/// value properties, and children with children become separate public classes named
			/// FullClassName plus "Setting", built recursively and exposed through a property.
			/// </summary>
			public static Type CreateClass(TypeBuilder typebuilder, SettingWrapper setting, ConstructorBuilder constructorbuilder)
			{
				MethodAttributes getSetAttr = MethodAttributes.Family
					| MethodAttributes.FamANDAssem
					| MethodAttributes.HideBySig
					| MethodAttributes.SpecialName;
				// Only the root call passes null; for groups the caller defines the constructor,
				// because its own constructor IL refers to it with Newobj.
				if (constructorbuilder == null)
				{
					constructorbuilder = typebuilder.DefineConstructor(
						MethodAttributes.Public,
						CallingConventions.Standard,
						Type.EmptyTypes);
				}
				ILGenerator ilconstructor = constructorbuilder.GetILGenerator();
				ilconstructor.Emit(OpCodes.Ldarg_0);
				// The base XMLSetting constructor runs before any field is set.
				ilconstructor.Emit(OpCodes.Call, typeof(XMLSetting).GetConstructor(Type.EmptyTypes));
				FieldBuilder fieldfullname = typebuilder.DefineField("_fullname", typeof(string), FieldAttributes.Private);
				var editorBrowsable = new CustomAttributeBuilder(typeof(EditorBrowsableAttribute).GetConstructor(new Type[] { typeof(EditorBrowsableState) }), new object[] { EditorBrowsableState.Never });
				var debuggerBrowsable = new CustomAttributeBuilder(typeof(DebuggerBrowsableAttribute).GetConstructor(new Type[] { typeof(DebuggerBrowsableState)} ), new object[] { DebuggerBrowsableState.Never });
				fieldfullname.SetCustomAttribute(editorBrowsable);
				fieldfullname.SetCustomAttribute(debuggerBrowsable);
				ilconstructor.Emit(OpCodes.Ldarg_0);
				ilconstructor.Emit(OpCodes.Ldstr, setting.FullName);
				ilconstructor.Emit(OpCodes.Stfld, fieldfullname);
				
				SettingWrapper.CreateClassProperty(typebuilder, ilconstructor, setting, "Value", null);
				

				foreach (SettingWrapper child in setting.Children)
				{
					if (!child.HasChildren)
					{
						SettingWrapper.CreateClassProperty(typebuilder, ilconstructor, child, child.Name, child.DisplayName);
					}
					else
					{
						TypeBuilder childBuilder = CSDK.CSDKModuleBuilder.DefineType(child.FullClassName + "Setting",
							TypeAttributes.Public,
							typeof(XMLSetting));
						ConstructorBuilder childcon = childBuilder.DefineConstructor(
							MethodAttributes.Public,
							CallingConventions.Standard,
							Type.EmptyTypes);

						// Recursion creates each child type before the parent's CreateType, so
						// group types are finished innermost first.
						SettingWrapper.CreateClass(childBuilder, child, childcon);
						FieldBuilder childField = typebuilder.DefineField("_" + child.Name, childBuilder, FieldAttributes.Private);
						childField.SetCustomAttribute(editorBrowsable);
						childField.SetCustomAttribute(debuggerBrowsable);

						PropertyBuilder childProperty = typebuilder.DefineProperty(child.Name, PropertyAttributes.None, childBuilder, null);
						// ExpandableObjectConverter lets property grids expand the group object in
						// place.
						var attributeBuilder = new CustomAttributeBuilder(typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }), new object[] { typeof(ExpandableObjectConverter) });
						childProperty.SetCustomAttribute(attributeBuilder);
						if (!String.IsNullOrEmpty(child.DisplayName))
						{
							attributeBuilder = new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { child.DisplayName });
							childProperty.SetCustomAttribute(attributeBuilder);
						}
						String s_Description = String.Format("Edit settings in '{0}' namespace.", child.FullName);
						attributeBuilder = new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }), new object[] { s_Description });
						childProperty.SetCustomAttribute(attributeBuilder);

						XElement xPropXMLDoc = new XElement("member");
						xPropXMLDoc.Add(new XAttribute("name", "P:" + childProperty.DeclaringType.FullName + "." + childProperty.Name));
						xPropXMLDoc.Add(new XElement("summary", s_Description));
						CSDK.XMLDocumentation.Add(xPropXMLDoc);

						MethodBuilder getter = typebuilder.DefineMethod("get_" + child.Name, getSetAttr, childBuilder, Type.EmptyTypes);
						ILGenerator ilget = getter.GetILGenerator();
						ilget.Emit(OpCodes.Ldarg_0);
						ilget.Emit(OpCodes.Ldfld, childField);
						ilget.Emit(OpCodes.Ret);
						childProperty.SetGetMethod(getter);

						MethodBuilder setter = typebuilder.DefineMethod("set_" + child.Name, getSetAttr, null, new Type[] { childBuilder });
						ILGenerator ilset = setter.GetILGenerator();
						ilset.Emit(OpCodes.Ldarg_0);
						ilset.Emit(OpCodes.Ldarg_1);
						ilset.Emit(OpCodes.Stfld, childField);
						ilset.Emit(OpCodes.Ret);
						childProperty.SetSetMethod(setter);

						ilconstructor.Emit(OpCodes.Ldarg_0);
                        // With AutoCreate on, the constructor builds each group object eagerly,
                        // and so recursively the whole tree; otherwise the field starts null.
                        if (BuiltIn.Properties.Settings.Default.AutoCreate)
						{
							ilconstructor.Emit(OpCodes.Newobj, childcon);
						}
						else
						{
							ilconstructor.Emit(OpCodes.Ldnull);
						}
						ilconstructor.Emit(OpCodes.Stfld, childField);
					}
					
				}
				// Ret closes the constructor body; CreateType then finishes the type, after which
				// no members can be added.
				ilconstructor.Emit(OpCodes.Ret);
				return typebuilder.CreateType();
			}
		}
            #endregion
    }
}
