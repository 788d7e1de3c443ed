/*
 * Describes a workflow over COM: friendly name, file, origin, steps, objects and info tags, page
 * membership by index or unique ID, metadata and parameters, and barcode output. Steps and objects
 * can be added by CLSID string before saving.
 */
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("3BA12642-88B7-4A74-A404-1C6AAE8C1B76")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFDescInfo
{
	string FriendlyName { get; set; }
	string FileName { get; }
	WFORIGIN Origin { get; }
	int StepCount { get; }
	bool PageInWF(int PageIndex);
	bool BarcodeCompatible { get; }
	void SetMetaData(string Name, object Value);
	object GetMetaData(string Name);
	object QueryWFParam(string Name);
	WFSTEP_TYPE QueryStepInfo(int StepIndex, out bool UserInteractive, out string StepIID);
	void PrintBarcode();
	/// <summary>
	/// FileName is passed by reference, so a value the callee writes comes back to the caller.
	/// </summary>
	void SaveBarcode(ref string FileName);
	void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity);
	bool PageInWFByID(int UniqueID);
	IWFSteps WFSteps { get; }
	IWFObjects WFObjects { get; }
	IWFInfoTags WFInfoTags { get; }
	string[] AvailableWFStepCLSIDs { get; }
	IWFStep AddWFStep(string StepCLSID);
	IWFObject AddWFObject(string ObjectCLSID);
	void Save(string FileName, string FriendlyName);
}
