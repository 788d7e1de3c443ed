/*
 * Wraps a COM IWFProcInfo and forwards processing-status queries to it. Callers can ask whether a
 * page or step is busy, what processing a page is in, whether a step is an active UI step, what
 * the overall execution state is, and what comes from a page query by position. Pages are
 * addressed either by index (PageBusy, PageProcType) or by unique ID (PageBusyByID,
 * PageProcTypeByID) through separate COM calls. Every result is read fresh from COM, and
 * pInterface is the only state. Bool returns are marshalled as one-byte values per the U1
 * attributes.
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
    
    
    public class WFProcInfo : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFProcInfo pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFProcInfo(object p) : 
                base() {
            this.strStack = null;
            // An object that is not an IWFProcInfo fails this cast immediately.
            this.pInterface = ((IWFProcInfo)(p));
            CDebugObjects.Debug(this);
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterface() {
            try {
                if ((null != this.pInterface)) {
                    Marshal.ReleaseComObject(this.pInterface);
                }
            }
            catch {
            }
            // Set to null whether or not the release threw, so Dispose can run twice.
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            if ((null != this.strStack)) {
                // The finalize path writes strStack first.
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
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageBusy([In()] int PageIndex) {
            // PageIndex is forwarded unchanged; its meaning and valid range belong to the COM
            // side.
            return this.pInterface.PageBusy(PageIndex);
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool WFStepBusy([In()] int StepIndex) {
            // Same forwarding as PageBusy, but keyed by step index.
            return this.pInterface.WFStepBusy(StepIndex);
        }
        
        [System.Security.SecuritySafeCritical]
        public int PageProcType([In()] int PageIndex, out object StepType) {
            // Yields two results from one COM call, the int return and StepType. StepType is typed
            // object, so callers must check its runtime type.
            return this.pInterface.PageProcType(PageIndex, out StepType);
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ActiveUIStep([In()] int StepIndex) {
            return this.pInterface.ActiveUIStep(StepIndex);
        }
        
        public WFEXEC_STATE WFExecState {
            [System.Security.SecuritySafeCritical]
            get {
                // Read from COM on every access.
                return this.pInterface.WFExecState;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsWFStepBusyEx([In()] string clsid, [In()] string IID, [In()] WFSTEP_TYPE StepType) {
            // Queries by step identity rather than position. Both strings and StepType pass to COM
            // unchanged.
            return this.pInterface.IsWFStepBusyEx(clsid, IID, StepType);
        }
        
        [System.Security.SecuritySafeCritical]
        public int QueryNewDocPage([In()] int Position) {
            // Returns the COM result for Position without change.
            return this.pInterface.QueryNewDocPage(Position);
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool PageBusyByID([In()] int UniqueID) {
            // ID-keyed counterpart of PageBusy.
            return this.pInterface.PageBusyByID(UniqueID);
        }
        
        [System.Security.SecuritySafeCritical]
        public int PageProcTypeByID([In()] int UniqueID, out object StepType) {
            // ID-keyed counterpart of PageProcType, with the same int-plus-out-object shape.
            return this.pInterface.PageProcTypeByID(UniqueID, out StepType);
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseInterface();
            }
            else {
                // Finalize-side release, which also writes strStack.
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Prevents a finalize pass after explicit release.
            System.GC.SuppressFinalize(this);
        }
    }
}
