/*
 * One node of the setting tree: its name and full name, an optional value (HasSetting) with type,
 * array size, defaults and a symbolic form, and child nodes that can be enumerated, indexed, added
 * and deleted.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("5698DB89-3C7F-4DC6-B94C-0754CB41B314")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface ISettingNode
{
	string Name { get; }
	string FullName { get; }
	bool HasSetting { get; }
	STSTYPES Type { get; }
	int ArraySize { get; }
	object DefaultValue(int Index);
	void SetValue(int Index, object Value);
	object GetValue(int Index);
	string SymbolicValue { get; }
	bool IsFlagSet(STSAPICONSTANTS Flag);
	System.Collections.IEnumerator GetEnumerator();
	int Count { get; }
	/// <summary>Index is a position or a child name.</summary>
	ISettingNode this[object Index] { get; }
	void Save(string FileName, bool Full, bool Append);
	void SetToDefault(bool Recursive);
	void SetToDefaultAt(int Index);
	/// <summary>
	/// Flags here are plain ints, while the matching ISettingManager methods take STSAPICONSTANTS.
	/// </summary>
	ISettingNode AddBasicSetting(string Name, object DefaultValue, int Flags);
	ISettingNode AddArraySetting(string Name, object DefaultValues, int Flags);
	ISettingNode AddEnumSetting(string Name, int DefaultValue, object EnumValues, object EnumNames, int Flags);
	void DeleteSetting(string Name, bool Recursive);
	void GetEnumInfo(out object EnumValues, out object EnumNames);
}
