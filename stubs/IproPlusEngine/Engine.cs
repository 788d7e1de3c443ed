// The engine's stand-in: the engine's collections and its error descriptions.
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Engine
	{
		Documents documents;
		Converters converters;
		SettingManager settingManager;
		Scanners scanners;
		ImageFiles imageFiles;
		MemoryBitmaps memoryBitmaps;
		UDManager udManager;
		Links links;
		SpellLanguages spellLanguages;
		UILanguages uiLanguages;
		ModuleInfos moduleInfos;
		FormTemplateLibraries formTemplateLibraries;
		DocumentClassifierProjects documentClassifierProjects;

		public IDocuments Documents => documents ??= new Documents(this);
		public IConverters Converters => converters ??= new Converters(this);
		public ISettingManager SettingManager => settingManager ??= new SettingManager(this);
		public IScanners Scanners => scanners ??= new Scanners(this);
		public IImageFiles ImageFiles => imageFiles ??= new ImageFiles(this);
		public IMemoryBitmaps MemoryBitmaps => memoryBitmaps ??= new MemoryBitmaps(this);
		public IUDManager UDManager => udManager ??= new UDManager(this);
		public ILinks Links => links ??= new Links(this);
		public ISpellLanguages SpellLanguages => spellLanguages ??= new SpellLanguages(this);
		public IUILanguages UILanguages => uiLanguages ??= new UILanguages(this);
		public IModuleInfos ModuleInfos => moduleInfos ??= new ModuleInfos(this);
		public IFormTemplateLibraries FormTemplateLibraries => formTemplateLibraries ??= new FormTemplateLibraries(this);
		public IDocumentClassifierProjects DocumentClassifierProjects => documentClassifierProjects ??= new DocumentClassifierProjects(this);

		/// <summary>
		/// The description of an engine error code (an HRESULT); ErrorName receives its name.
		/// </summary>
		public string GetErrorInfo(int ErrorCode, out string ErrorName)
		{
			ErrorName = ErrorCode == 0 ? "S_OK" : "0x" + ErrorCode.ToString("X8");
			return new System.ComponentModel.Win32Exception(ErrorCode).Message;
		}
	}
}
