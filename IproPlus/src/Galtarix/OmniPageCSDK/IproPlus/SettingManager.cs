using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	///	<summary>
	/// CSettingManager object
	/// </summary>

	public class SettingManager: IproPlusClass, IDisposable
	{
		/// <summary>
		/// Owned COM reference. It is null after release, and members then throw
		/// NullReferenceException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ISettingManager pInterface;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override object IproPlusInterface 
		{
			[SecuritySafeCritical]
			get 
			{
				return(pInterface);
			}
		}
		/// <summary>
		/// Constructor
		///</summary>
		/// <param name="p">CSetting manager interface</param>
		[SecuritySafeCritical]
		internal SettingManager(object p)
		{
			// Cleared before registration so the finalizer prints a stack trace only if one is
			// stored later.
			strStack = null;
			// A null argument leaves pInterface null. An object of the wrong type throws
			// InvalidCastException.
			pInterface = (ISettingManager) p;
			CDebugObjects.Debug(this);
		}
		[SecuritySafeCritical]
		void ReleaseInterface()
		{
			// Release errors are swallowed and the field is cleared, so repeated Dispose calls are
			// harmless.
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			pInterface = null;
		}
		[SecuritySafeCritical]
		void ReleaseInterfaceOnFinalize(){
			// Any stored stack trace is written to the debug output before releasing on the
			// finalizer path.
			if (strStack != null)
				Debug.Write(strStack);
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			pInterface = null;
		}

		[SecuritySafeCritical]
		public new IEnumerator GetEnumerator()
		{
			// Enumerates the top-level nodes, wrapping each as it is reached.
			return((IEnumerator) new SettingNodeEnumerator(pInterface.GetEnumerator()));
		}

		public int Count
		{
			[SecuritySafeCritical]
			get {return(pInterface.Count);}
		}

		[SecuritySafeCritical]
		public void GetItem(
			object Item,
			out SettingNode SettingNode)
		{
			// Item may be an index or a name. The engine indexer decides how it is read.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface[Item]);
		}

		[SecuritySafeCritical]
		public void SetSettingValue(
			[In] string FullName,
			[In] int Index,
			[In] object SettingValue)
		{
			// Addresses a setting by its full dotted name, without fetching a SettingNode wrapper
			// first.
			pInterface.SetSettingValue(FullName, Index, SettingValue);
		}

		[SecuritySafeCritical]
		public object GetSettingValue(
			[In] string FullName,
			[In] [Optional] [DefaultParameterValue(-1)] int Index)
		{
			// Index defaults to -1, which non-array settings ignore.
			return(pInterface.GetSettingValue(FullName, Index));
		}

		/// <summary>
		/// Retrieves the engine object associated with this manager.
		/// </summary>
		/// 
		/// <param name="Engine">
		/// Object Engine reference
		/// </param>
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			// Each call wraps the engine reference again; the caller owns the returned wrapper.
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		/// <summary>
		/// Save settings to file.
		/// </summary>
		/// <param name="FileName">
		/// File to which settings are to be saved.
		/// </param>
		/// <param name="Full">
		/// (optional, false) Whether to save all settings (False means save only non-default settings).
		/// </param>
		/// <param name="Append">
		/// (optional, false) Whether to append to the end of the file.
		/// </param>
		[SecuritySafeCritical]
		public void Save(
			[In] string FileName,
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Full,
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Append)
		{
			// With Full false, only non-default values are saved.
			pInterface.Save(FileName, Full, Append);
		}

		/// <summary>
		/// Loads complete setting information from the specified file into memory.
		/// </summary>
		/// <param name="FileName">
		/// Name and path to the file to load.
		/// </param>
		[SecuritySafeCritical]
		public void Load(
			[In] string FileName)
		{
			// Loads into this manager's in-memory settings.
			pInterface.Load(FileName);
		}

		/// <summary>
		/// Sets all settings node in the engine settings manager to engine default values 
		/// </summary>
		[SecuritySafeCritical]
		public void SetDefaults()
		{
			pInterface.SetDefaults();
		}

		/// <summary>
		/// Method to create and add a new settingnode of basic type.
		/// </summary>
		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>
		/// <param name="FullName">
		/// FullName of the settingnode to be added in the form Category.SubCategory.Name.
		/// </param>
		/// <param name="DefaultValue">
		/// Default value of the new settingnode.
		/// </param>
		/// <param name="Flags">
		/// (optional, 0) STS API constant values defining the setting scope and 
		/// other attributes. Only one of State flag can be set with this call.
		/// </param>
		[SecuritySafeCritical]
		public void AddBasicSetting
			([In] string FullName,
			[In] object DefaultValue,
			[In] [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSAPI_NONE)] STSAPICONSTANTS Flags,
			out SettingNode SettingNode)
		{
			// Flags is typed STSAPICONSTANTS here but is an int in SettingNode.AddBasicSetting.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddBasicSetting(FullName, DefaultValue, Flags));
		}

		/// <summary>
		/// Method to create and add a new settingnode of array type.
		/// </summary>
		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>
		/// <param name="FullName">
		/// FullName of the settingnode to be added in the form Category.SubCategory.Name.
		/// If already exists then returns the existing node.
		/// </param>
		/// <param name="DefaultValues">
		/// Array containing default values of the new settingnode.
		/// </param>
		/// <param name="Flags">
		/// (optional, 0) STS API constant values defining the setting scope and 
		/// other attributes. Only one of State flag can be set with this call.
		/// </param>
		[SecuritySafeCritical]
		public void AddArraySetting(
			[In] string FullName,
			[In] object DefaultValues,
			[In] [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSAPI_NONE)] STSAPICONSTANTS Flags,
			out SettingNode SettingNode)
		{
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddArraySetting(FullName, DefaultValues, Flags));
		}

		/// <summary>
		/// Method to create and add a new settingnode of enum type.
		/// </summary>
		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>
		/// <param name="FullName">
		/// FullName of the settingnode to be added in the form Category.SubCategory.Name.
		/// If already exists then returns the existing node.
		/// </param>
		/// <param name="DefaultValue">
		/// Default value of the new settingnode.
		/// </param>
		/// <param name="EnumValues">
		/// Array containing enum values of the new settingnode. This can be in a comma 
		/// separated string or a variant array of strings or long values.
		/// </param>
		/// <param name="EnumNames">
		/// Array containing enum names of the new settingnode. This can be in a comma 
		/// separated string or a variant array of strings.
		/// </param>
		/// <param name="Flags">
		/// (optional, 0) STS API constant values defining the setting scope and 
		/// other attributes. Only one of State flag can be set with this call.
		/// </param>
		[SecuritySafeCritical]
		public void AddEnumSetting(
			[In] string FullName,
			[In] int DefaultValue,
			[In] object EnumValues,
			[In] object EnumNames,
			[In] [Optional] [DefaultParameterValue(STSAPICONSTANTS.STSAPI_NONE)] STSAPICONSTANTS Flags,
			out SettingNode SettingNode)
		{
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddEnumSetting(FullName, DefaultValue, EnumValues, EnumNames, Flags));
		}

		/// <summary>
		/// Method to delete a setting node.
		/// </summary>
		/// <param name="FullName">
		/// FullName of the setting node to be deleted.
		/// </param>
		/// <param name="Recursive">
		/// (optional, false) Whether the Settingnode that needs to be deleted has child nodes.
		/// </param>
		[SecuritySafeCritical]
		public void DeleteSetting(
			[In] string FullName,
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Recursive)
		{
			pInterface.DeleteSetting(FullName, Recursive);
		}

		/// <summary>
		/// Method to clone SettingManager object
		/// </summary>
		/// <param name="SettingManager">
		/// Cloned CSettisngManager object
		/// </param>
		[SecuritySafeCritical]
		public void Clone(
			out SettingManager SettingManager)
		{
			// The clone is a separate wrapper with its own COM reference and must be disposed on
			// its own.
			SettingManager = SettingManagerConverter.InterfaceToClass(pInterface.Clone());
		}

		/// <summary>
		/// Returns the default value of the for the setting at the index specified..
		/// </summary>
		/// <returns>
		/// Value for setting
		/// </returns>
		/// <param name="FullName">
		/// Full Name of the setting node.
		/// </param>
		/// <param name="Index">
		/// (optional, -1) Index for array type setting. For non-array setting this parameter is discarded.
		/// </param>
		[SecuritySafeCritical]
		public object DefaultSettingValue(
			[In] string FullName,
			[In] [Optional] [DefaultParameterValue(-1)] int Index)
		{
			return(pInterface.DefaultSettingValue(FullName, Index));
		}

		/// <summary>
		/// Copy a particular branch from one settings manager to another, also simples way to create copy for SettingManager object.
		/// </summary>
		/// <param name="FullName">
		/// Full path of the settings branch.
		/// </param>
		/// <param name="CopyTo">
		/// CSettingManager object where settings branch shall be copied.
		/// </param>
		/// <param name="Recursive">
		/// (optional, false) Copy recursively including all children or not.
		/// </param>
		[SecuritySafeCritical]
		public void CopySetting(
			[In] string FullName,
			[In] SettingManager CopyTo,
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Recursive)
		{
			// The target wrapper is unwrapped to its COM interface, so CopyTo must not be disposed
			// before this call.
			pInterface.CopySetting(FullName, SettingManagerUnwrapper.ClassToInterface(CopyTo), Recursive);
		}

		[SecuritySafeCritical]
		public void GetDocument(
			out Document Document)
		{
			// The returned wrapper is new on each call and is owned by the caller.
			Document = DocumentConverter.InterfaceToClass(pInterface.Document);
		}

		/// <summary>
		/// Profile to use as the parent settings manager.
		/// </summary>

		public string Profile
		{
			// Write-only; no getter is exposed.
			[SecuritySafeCritical]
			set {pInterface.Profile = value;}
		}
		/// <summary>
		/// Releases the underlying interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// True means explicit Dispose. False means the finalizer path.
			if (disposing)
				ReleaseInterface();
			else
			{
				try
				{
					ReleaseInterfaceOnFinalize();
				}
				finally
				{
				}
			}
		}
		/// <summary>
		/// Calls Dispose 
		/// </summary>
		public new void Dispose()
		{
			// GC.SuppressFinalize is called after the release, so a throwing Dispose(true) leaves
			// finalization in place.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
