/*
 * Binds to the engine root through a dual COM interface: the engine-wide collections and managers
 * are reached from its read-only properties, and GetErrorInfo returns a string for an error code,
 * with the error's name given through an out parameter.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("41C263E6-6982-45BD-826F-8F7D634AD876")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IEngine
{
	IDocuments Documents { get; }
	IConverters Converters { get; }
	ISettingManager SettingManager { get; }
	IScanners Scanners { get; }
	IImageFiles ImageFiles { get; }
	IMemoryBitmaps MemoryBitmaps { get; }
	IUDManager UDManager { get; }
	ILinks Links { get; }
	ISpellLanguages SpellLanguages { get; }
	IUILanguages UILanguages { get; }
	IModuleInfos ModuleInfos { get; }
	IFormTemplateLibraries FormTemplateLibraries { get; }
	IDocumentClassifierProjects DocumentClassifierProjects { get; }
	string GetErrorInfo(int ErrorCode, out string ErrorName);
}
