/*
 * Builds, loads, runs and controls a workflow over COM. FinalizeWF, LoadWF and CreateNewWF each
 * return an IWFDescInfo. Temporary parameters, which FinalizeWF can apply, are kept apart from
 * workflow parameters. Pages, inputs and outputs are added before StartWorkflow, which returns an
 * IWFProcInfo, and Stop and Pause control the run.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("BBE177C1-7E3D-4DB5-83B7-1901A4283F98")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IWFHandler
{
	bool Running { get; }
	int WFHOption { get; set; }
	IntPtr WindowHandle { get; set; }
	IWFDescInfo WFDescInfo { get; }
	IWFProcInfo WFProcInfo { get; }
	void SetTempParam(string Name, object Value, bool ForceUse);
	object GetTempParam(string Name);
	void ClearTempParams();
	void SetWFParam(string Name, object Value);
	object GetWFParam(string Name);
	void CreateWF(int WFType, string InLinkTypeIID, string OutLinkTypeIID);
	IWFDescInfo FinalizeWF(bool ApplyTempParams);
	IWFDescInfo LoadWF(string FileName);
	void SaveWF(string FileName);
	IWFProcInfo StartWorkflow(bool SyncMode, WFPROCMODE procMode);
	void StopWorkflow();
	void PauseWorkflow(bool SyncMode);
	void UIStepIntervention(int StepIndex, UISTEP_IVMODE Mode);
	void AddPagesByState(int PageStateFlagSet, int PageStateFlagNotSet);
	void AddPageByIndex(int PageIndex);
	void AddWFInput(object InputObj, object ImgPageList);
	void AddWFOutput(string FileName, string ConverterName);
	bool QueryStepSupport(string clsid, string IID);
	void RemoveAllWFObjects();
	IWFProgress WFProgress { get; }
	IWFDescInfo CreateNewWF();
}
