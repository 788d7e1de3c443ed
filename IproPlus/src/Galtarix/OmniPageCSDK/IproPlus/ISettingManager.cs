/*
 * Manages a tree of settings over COM. Values are read and written by full name plus an index, and
 * new basic, array and enum settings can be added or deleted. Whole trees can be saved, loaded,
 * reset, cloned or copied into another manager. The root is enumerable and indexable in the same
 * way as ISettingNode children.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("DDED1362-6508-4E50-B451-3E6EAA65C711")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ISettingManager
{
	System.Collections.IEnumerator GetEnumerator();
	int Count { get; }
	/// <summary>Index is a position or a setting name.</summary>
	ISettingNode this[object Index] { get; }
	void SetSettingValue(string FullName, int Index, object SettingValue);
	object GetSettingValue(string FullName, int Index);
	IEngine Engine { get; }
	void Save(string FileName, bool Full, bool Append);
	void Load(string FileName);
	void SetDefaults();
	ISettingNode AddBasicSetting(string FullName, object DefaultValue, STSAPICONSTANTS Flags);
	ISettingNode AddArraySetting(string FullName, object DefaultValues, STSAPICONSTANTS Flags);
	ISettingNode AddEnumSetting(string FullName, int DefaultValue, object EnumValues, object EnumNames, STSAPICONSTANTS Flags);
	void DeleteSetting(string FullName, bool Recursive);
	ISettingManager Clone();
	object DefaultSettingValue(string FullName, int Index);
	void CopySetting(string FullName, ISettingManager CopyTo, bool Recursive);
	IDocument Document { get; }
	string Profile { set; }
}
