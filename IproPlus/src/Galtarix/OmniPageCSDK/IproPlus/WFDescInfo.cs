/*
 * Wraps one engine workflow-description object in a managed class. The constructor casts the
 * incoming object to IWFDescInfo and registers the wrapper with CDebugObjects. Every property and
 * method then forwards straight to that interface. Members that hand back related objects (steps,
 * objects, info tags, or a newly added step or object) pass the engine's result through the
 * matching converter, so the caller gets a managed wrapper rather than the raw interface. Both
 * Dispose paths release the COM reference and set pInterface to null. After that, every property
 * and method except IproPlusInterface dereferences null and throws NullReferenceException.
 */
#define DEBUG

namespace Galtarix.OmniPageCSDK.IproPlus {
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Wraps an IWFDescInfo COM reference. Through it a workflow is described, extended with steps
    /// and objects, and saved, and its barcode is printed or saved.
    /// </summary>
    public class WFDescInfo : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFDescInfo pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                // Returns null rather than throwing once the wrapper has been released, because
                // the field is cleared at release.
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFDescInfo(object p) : 
                base() {
            // Cleared so that the finalizer path has no debug trace to write unless strStack is
            // set later.
            this.strStack = null;
            // The cast throws InvalidCastException when p does not implement IWFDescInfo, so no
            // wrapper is built around an object of the wrong type.
            this.pInterface = ((IWFDescInfo)(p));
            // Registration comes after the field is set, so the wrapper handed to CDebugObjects
            // already holds its interface.
            CDebugObjects.Debug(this);
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterface() {
            // Release failures are ignored and the field is cleared anyway, so Dispose is safe to
            // repeat.
            try {
                // The field is tested directly, and a second call finds it null and skips
                // ReleaseComObject.
                if ((null != this.pInterface)) {
                    Marshal.ReleaseComObject(this.pInterface);
                }
            }
            catch {
            }
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            // Only the finalizer path writes the stored trace.
            if ((null != this.strStack)) {
                Debug.Write(this.strStack);
            }
            try {
                if ((null != this.pInterface)) {
                    Marshal.ReleaseComObject(this.pInterface);
                }
            }
            catch {
            }
            this.pInterface = null;
        }
        
        public string FriendlyName {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.FriendlyName;
            }
            [System.Security.SecuritySafeCritical]
            set {
                // The value is forwarded unchanged. Save takes its own FriendlyName argument,
                // separate from this property.
                this.pInterface.FriendlyName = value;
            }
        }
        
        public string FileName {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.FileName;
            }
        }
        
        public WFORIGIN Origin {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.Origin;
            }
        }
        
        public int StepCount {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.StepCount;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageInWF([In()] int PageIndex) {
            // PageIndex reaches the engine unchecked. PageInWFByID asks the same question by a
            // page's unique ID instead of its position.
            return this.pInterface.PageInWF(PageIndex);
        }
        
        public bool BarcodeCompatible {
            [System.Security.SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return this.pInterface.BarcodeCompatible;
            }
        }
        
        /// <summary>
        /// Name and value go to the COM object unchanged. Read a value back with GetMetaData under
        /// the same name.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void SetMetaData([In()] string Name, [In()] object Value) {
            // Value is an object, so whatever the interop layer can marshal as a variant is passed
            // through without conversion here.
            this.pInterface.SetMetaData(Name, Value);
        }
        
        [System.Security.SecuritySafeCritical]
        public object GetMetaData([In()] string Name) {
            return this.pInterface.GetMetaData(Name);
        }
        
        [System.Security.SecuritySafeCritical]
        public object QueryWFParam([In()] string Name) {
            return this.pInterface.QueryWFParam(Name);
        }
        
        [System.Security.SecuritySafeCritical]
        public WFSTEP_TYPE QueryStepInfo([In()] int StepIndex, out bool UserInteractive, out string StepIID) {
            // The returned value is the step type. The interactive flag and the step IID come back
            // through the out parameters. StepIndex is not range-checked here, and StepCount gives
            // the number of steps.
            return this.pInterface.QueryStepInfo(StepIndex, out UserInteractive, out StepIID);
        }
        
        [System.Security.SecuritySafeCritical]
        public void PrintBarcode() {
            this.pInterface.PrintBarcode();
        }
        
        [System.Security.SecuritySafeCritical]
        public void SaveBarcode([In()] [Out()] ref string FileName) {
            // FileName is passed by ref with In and Out, so the engine may overwrite the caller's
            // string with the name it actually used.
            this.pInterface.SaveBarcode(ref FileName);
        }
        
        [System.Security.SecuritySafeCritical]
        public void QueryInfoTagsSeverity(out WFSEVERITY WFISeverity) {
            // The severity is delivered through the out parameter, and the method itself returns
            // nothing.
            this.pInterface.QueryInfoTagsSeverity(out WFISeverity);
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageInWFByID([In()] int UniqueID) {
            return this.pInterface.PageInWFByID(UniqueID);
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetWFSteps(out WFSteps Steps) {
            // The engine's step collection is passed through WFStepsConverter, and the caller
            // receives the resulting wrapper and is responsible for it.
            Steps = WFStepsConverter.InterfaceToClass(this.pInterface.WFSteps);
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetWFObjects(out WFObjects Objects) {
            Objects = WFObjectsConverter.InterfaceToClass(this.pInterface.WFObjects);
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetWFInfoTags(out WFInfoTags InfoTags) {
            // Info tags follow the same pattern as steps and objects, each going through its own
            // converter.
            InfoTags = WFInfoTagsConverter.InterfaceToClass(this.pInterface.WFInfoTags);
        }
        
        public string[] AvailableWFStepCLSIDs {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.AvailableWFStepCLSIDs;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        public void AddWFStep([In()] string StepCLSID, out WFStep Step) {
            // The CLSID string goes to the engine as given, and the step the engine adds comes
            // back wrapped by WFStepConverter.
            Step = WFStepConverter.InterfaceToClass(this.pInterface.AddWFStep(StepCLSID));
        }
        
        [System.Security.SecuritySafeCritical]
        public void AddWFObject([In()] string ObjectCLSID, out WFObject Object) {
            // The new object comes back as a fresh wrapper owned by the caller.
            Object = WFObjectConverter.InterfaceToClass(this.pInterface.AddWFObject(ObjectCLSID));
        }
        
        [System.Security.SecuritySafeCritical]
        public void Save([In()] string FileName, [In()] string FriendlyName) {
            // Both strings go to the engine unchanged. This wrapper does no path or name checking
            // before saving.
            this.pInterface.Save(FileName, FriendlyName);
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // True means Dispose was called and false means finalization. Only false writes
            // strStack.
            if (disposing) {
                // This is the quiet path, which releases the reference without writing strStack.
                this.ReleaseInterface();
            }
            else {
                // This path writes any recorded strStack before releasing, so a trace can show
                // where an undisposed wrapper was created.
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Called after the release, so the finalizer does not repeat the work.
            System.GC.SuppressFinalize(this);
        }
    }
}
