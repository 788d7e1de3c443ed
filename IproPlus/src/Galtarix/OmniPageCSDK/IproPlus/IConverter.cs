/*
 * Declares the dual COM interface of an output converter: its settings are reached by full name or
 * through Item, it can load and save settings, clone itself into a setting manager, and list or
 * set its child converters.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("E2F441AA-368F-4D31-AA7F-B9A106E396F8")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IConverter
{
    System.Collections.IEnumerator GetEnumerator();
    /// <summary>
    /// IndexerName renames the indexer's property to Properties; with the default name Item, it
    /// would clash with the Item method declared below.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Properties")]
    object this[string FullName] { get; set; }
    string Name { get; }
    string DisplayName { get; }
    IEngine Engine { get; }
    void SetDefaults();
    void LoadSettings(string FileName);
    void SaveSettings(string FileName);
    bool Cloned { get; }
    IConverter Parent { get; }
    CONV_FILEOPTIONS FileOption { get; set; }
    CONV_FORMATLEVEL FormattingLevel { get; set; }
    IConverterProperty Item(object Index);
    int Count { get; }
    string Extension { get; }
    IConverter CloneAt(ISettingManager SettingManager);
    void CopyTo(ISettingManager SettingManager);
    void CopyFrom(ISettingManager SettingManager);
    /// <summary>
    /// The names and sub-paths come back as two parallel arrays, and SetChildConverters takes the
    /// same pair.
    /// </summary>
    void GetChildConverters(out string[] Names, out string[] SubPathes);
    void SetChildConverters(string[] Names, string[] SubPathes);
}
