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
		/// This stub describes only these ten codes, and any other code, even one that RECERR
		/// names, gets just "Error" and its name, whereas the engine gives a description for its
		/// own error codes.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<RECERR, string> errors = new System.Collections.Generic.Dictionary<RECERR, string>
		{
			{ RECERR.REC_OK, "No error." },
			{ RECERR.E_NOTIMPL, "The operation is not implemented." },
			{ RECERR.E_POINTER, "An invalid pointer was passed." },
			{ RECERR.E_ABORT, "The operation was aborted." },
			{ RECERR.E_FAIL, "An unspecified failure." },
			{ RECERR.E_UNEXPECTED, "An unexpected failure." },
			{ RECERR.E_FILENOTFOUND, "A file was not found." },
			{ RECERR.E_ACCESSDENIED, "Access was denied." },
			{ RECERR.E_OUTOFMEMORY, "Not enough memory." },
			{ RECERR.E_INVALIDARG, "An argument is invalid." },
		};

		/// <summary>
		/// The description of an engine error code (an HRESULT); ErrorName receives its name, as RECERR names it.
		/// </summary>
		public string GetErrorInfo(int ErrorCode, out string ErrorName)
		{
			ErrorName = System.Enum.IsDefined(typeof(RECERR), ErrorCode) ? ((RECERR) ErrorCode).ToString() : "0x" + ErrorCode.ToString("X8");
			return errors.TryGetValue((RECERR) ErrorCode, out string description) ? description : "Error " + ErrorName + ".";
		}
	}
}
