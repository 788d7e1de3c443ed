// The engine's stand-in: a document's workflow handler and the legacy workflow run.
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document
	{
		WFHandler wfHandler;

		public IWFHandler WFHandler => wfHandler ??= new WFHandler(this);

		/// <summary>Loads the workflow file and runs it on this thread, page by page.</summary>
		public void ExecuteWorkflow(string FileName)
		{
			WFHandler.LoadWF(FileName);
			WFHandler.StartWorkflow(true, WFPROCMODE.WFPROCMODE_PAGEBYPAGE);
		}
	}
}
