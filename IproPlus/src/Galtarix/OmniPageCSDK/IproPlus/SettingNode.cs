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
	/// Setting node object.
	/// </summary>

	public class SettingNode: IproPlusClass, IDisposable
	{
		/// <summary>
		/// Owned COM reference. It is null before construction finishes and after release, and
		/// every member below then throws NullReferenceException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ISettingNode pInterface;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object IproPlusInterface 
		{
			// Exposes the raw COM object so shared code can reach it without knowing the concrete
			// interface type.
			[SecuritySafeCritical]
			get 
			{
				return(pInterface);
			}
		}
		
		/// <summary>
		/// Constructor
		///</summary>
		/// <param name="p">Setting node interface</param>
		[SecuritySafeCritical]
		internal SettingNode(object p)
		{
			// Cleared before registration so a finalizer only writes a stack trace if one is later
			// stored.
			strStack = null;
			// A null argument is accepted and leaves pInterface null. An object not implementing
			// ISettingNode throws InvalidCastException here, before the object is registered.
			pInterface = (ISettingNode) p;
			CDebugObjects.Debug(this);
		}
		/// <summary>
		/// Explicit release path, reached only through Dispose(true).
		/// </summary>
		[SecuritySafeCritical]
		void ReleaseInterface()
		{
			// Release failures are swallowed so Dispose never throws. The field is still cleared,
			// so a second call skips the release.
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			
			pInterface = null;
		}
		
		/// <summary>
		/// Finalizer path. It writes any stored stack trace to the debug output before releasing,
		/// so a wrapper that was never disposed can be traced.
		/// </summary>
		[SecuritySafeCritical]
		void ReleaseInterfaceOnFinalize (){
			if (strStack != null)
				Debug.Write(strStack);
			// Same release as ReleaseInterface. The engine object is released even when the wrapper was
			// only collected.
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			
			pInterface = null;
		}
		/// <summary>
		/// Setting node name.
		/// </summary>

		public string Name
		{
			[SecuritySafeCritical]
			get {return(pInterface.Name);}
		}

		/// <summary>
		/// Settingnode full name.
		/// </summary>

		public string FullName
		{
			[SecuritySafeCritical]
			get {return(pInterface.FullName);}
		}

		/// <summary>
		/// Has setting true
		/// </summary>

		public bool HasSetting
		{
			// Marshalled as a one-byte boolean to match the engine's interface signature.
			[return: MarshalAs(UnmanagedType.U1)]
			[SecuritySafeCritical]
			get {return(pInterface.HasSetting);}
		}

		/// <summary>
		/// Settingnode type as specified by STSTYPES.
		/// </summary>

		public STSTYPES Type
		{
			[SecuritySafeCritical]
			get {return(pInterface.Type);}
		}

		/// <summary>
		/// Size of the settingnode array.
		/// </summary>

		public int ArraySize
		{
			[SecuritySafeCritical]
			get {return(pInterface.ArraySize);}
		}

		/// <summary>
		/// Returns the default value for an array type setting at the index location.
		/// </summary>

		/// <returns>
		/// Value found at index.
		/// </returns>

		/// <param name="Index">
		/// (optional, default -1) Index for array 	type setting. For non-array setting this parameter is discarded.
		/// </param>
		[SecuritySafeCritical]
		public object DefaultValue(
			[In] [Optional] [DefaultParameterValue(-1)] int Index)
		{
			// With the default Index of -1, a non-array setting ignores the index.
			return(pInterface.DefaultValue(Index));
		}

		/// <summary>
		/// Sets the value for setting at the specified array index.
		/// </summary>
		/// <param name="Index">
		/// Index for array type setting. For non-array setting this parameter is discarded.
		/// </param>
		/// <param name="Value">
		/// Value setting. Enum type value for enum setting.
		/// </param>
		[SecuritySafeCritical]
		public void SetValue(
			[In] int Index,
			[In] object Value)
		{
			// Index is required here, unlike in GetValue and DefaultValue. For a non-array setting
			// any value may be passed.
			pInterface.SetValue(Index, Value);
		}

		/// <summary>
		/// Return value for setting at the specified array index
		/// Value returned is in Enum type for enum setting.
		/// </summary>
		/// <remarks>
		/// For enums, please note that GetValue and SetValue accept the values
		/// as defined in the rules .knd file.
		/// </remarks>

		/// <returns>
		/// Value for setting. Enum type value for enum setting.
		/// </returns>

		/// <param name="Index">
		/// (optional, default -1) Index for array type setting. For non-array setting the parameter is discarded.
		/// </param>
		[SecuritySafeCritical]
		public object GetValue(
			[In] [Optional] [DefaultParameterValue(-1)] int Index)
		{
			return(pInterface.GetValue(Index));
		}

		/// <summary>
		/// Textual representation of the value of the setting
		/// for enum and array settings. Empty string for Other type of setting.
		/// </summary>

		public string SymbolicValue
		{
			[SecuritySafeCritical]
			get {return(pInterface.SymbolicValue);}
		}

		/// <summary>
		/// Is particular settingnode flag set.
		/// </summary>

		/// <returns>
		/// True if specified flag is set.
		/// </returns>

		/// <param name="Flag">
		/// Bitmask for the flag.
		/// </param>
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public new bool IsFlagSet(
			[In] STSAPICONSTANTS Flag)
		{
			// Flag is a bitmask constant. The test is done by the engine, not by this wrapper.
			return(pInterface.IsFlagSet(Flag));
		}

		/// <summary>
		/// Returns an enumerator over the reference setting its children.
		/// </summary>

		/// <returns>
		/// Enumeration of Setting object references.
		/// </returns>
		[SecuritySafeCritical]
		public new IEnumerator GetEnumerator()
		{
			// Each item is wrapped by SettingNodeEnumerator as it is enumerated, not in advance.
			return((IEnumerator) new SettingNodeEnumerator(pInterface.GetEnumerator()));
		}

		/// <summary>
		/// Returns count of the children settings.
		/// </summary>

		public int Count
		{
			[SecuritySafeCritical]
			get {return(pInterface.Count);}
		}

		/// <summary>
		/// Retrieves a child at a specified index, or by name.
		/// </summary>
		/// <param name="Item">
		/// Either an integer index, or a string name of the child.
		/// </param>
		/// <param name="SettingNode">
		/// Reference to the Setting object that was retrieved.
		/// </param>
		[SecuritySafeCritical]
		public void GetItem(
			object Item,
			out SettingNode SettingNode)
		{
			// Item may be an int index or a string name. It is passed unchanged to the engine
			// indexer, which resolves it.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface[Item]);
		}
		/// <summary>
		/// save settings node to a file.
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
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)]bool Append)
		{
			// With Full false, only non-default values are written. With Append false, the file is
			// not appended to.
			pInterface.Save(FileName, Full, Append);
		}

		/// <summary>
		/// Method to set the specified setting node and all its child setting nodes
		/// set to the default values.
		/// </summary>
		/// <param name="Recursive">
		/// (optional, false) Specifies whether to recursively 
		/// set the children nodes to its default value as well.
		/// </param>
		[SecuritySafeCritical]
		public void SetToDefault(
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)]bool Recursive)
		{
			// With Recursive false, only this node is reset.
			pInterface.SetToDefault(Recursive);
		}

		/// <summary>
		/// Method to set the array setting value at the specified
		/// index to its default value.
		/// </summary>

		/// <param name="Index">
		/// Index for array setting. For non-array type setting specifying 
		/// this value has no effect.
		/// </param>
		[SecuritySafeCritical]
		public void SetToDefaultAt(
			[In] int Index)
		{
			pInterface.SetToDefaultAt(Index);
		}
		/// <summary>
		/// Method to create and add a new settingnode of basic type.
		/// </summary>

		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>

		/// <param name="Name">
		/// Name of the settingnode to be added in the form Category.SubCategory.Name.
		/// If already exists then returns the existing node.
		/// </param>

		/// <param name="DefaultValue">
		/// Default value of the new settingnode.
		/// </param>

		/// <param name="Flags">
		/// (optional, 0) STS API constant values defining the setting scope and 
		/// other attributes. Only one of State flag can be set with this call.
		/// </param>
		[SecuritySafeCritical]
		public void AddBasicSetting(
			[In] string Name,
			[In] object DefaultValue,
			[In] [Optional] [DefaultParameterValue(0)] int Flags,
			out SettingNode SettingNode)
		{
			// If the name already exists, the existing node is returned wrapped rather than a new
			// one being added. Flags is an int here but STSAPICONSTANTS in SettingManager.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddBasicSetting(Name, DefaultValue, Flags));
		}

		/// <summary>
		/// Method to create and add a new settingnode of array type.
		/// </summary>
		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>
		/// <param name="Name">
		/// Name of the settingnode to be added in the form Category.SubCategory.Name.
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
			[In] string Name,
			[In] object DefaultValues,
			[In] [Optional] [DefaultParameterValue(0)] int Flags,
			out SettingNode SettingNode)
		{
			// DefaultValues is passed as an untyped object so the engine can receive an array as a
			// variant.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddArraySetting(Name, DefaultValues, Flags));
		}

		/// <summary>
		/// Method to create and add a new settingnode of enum type.
		/// </summary>
		/// <returns>
		/// Object Setting reference containing the newly added setting node.
		/// </returns>
		/// <param name="Name">
		/// Name of the settingnode to be added in the form Category.SubCategory.Name.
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
			[In] string Name,
			[In] int DefaultValue,
			[In] object EnumValues,
			[In] object EnumNames,
			[In] [Optional] [DefaultParameterValue(0)] int Flags,
			out SettingNode SettingNode)
		{
			// EnumValues and EnumNames may each be a comma separated string or an array. They are
			// passed through unconverted.
			SettingNode = SettingNodeWrapper.InterfaceToClass(pInterface.AddEnumSetting(Name, DefaultValue, EnumValues, EnumNames, Flags));
		}

		/// <summary>
		/// Method to delete a setting node.
		/// </summary>
		/// <param name="Name">
		/// Name of the setting node to be deleted.
		/// </param>
		/// <param name="Recursive">
		/// (optional, false) Whether the Settingnode that needs to be deleted has child nodes.
		/// </param>
		[SecuritySafeCritical]
		public void DeleteSetting(
			[In] string Name,
			[In] [Optional] [DefaultParameterValue(false)] [MarshalAs(UnmanagedType.U1)] bool Recursive)
		{
			// Name is resolved by the engine relative to this node.
			pInterface.DeleteSetting(Name, Recursive);
		}

		/// <summary>
		/// Method to get enum info for enum setting node.
		/// </summary>
		/// <param name="EnumValues">
		/// Array containing enum values of the setting.
		/// </param>
		/// <param name="EnumNames">
		/// Array containing enum names of the setting.
		/// </param>
		[SecuritySafeCritical]
		public void GetEnumInfo(
			out object EnumValues,
			out object EnumNames)
		{
			// Both outputs come straight from the engine as untyped objects.
			pInterface.GetEnumInfo(out EnumValues, out EnumNames);
		}
		/// <summary>
		/// Releases the underlying interface.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// True means a Dispose call; false means the finalizer path.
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
			// The finalizer is suppressed only after the release, so if Dispose(true) throws,
			// finalization still runs.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
