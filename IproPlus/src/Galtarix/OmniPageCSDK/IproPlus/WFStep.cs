/*
 * Wraps a COM IWFStep, exposing its name, class ID, execution state, parameter array, image stream
 * and named values. Like the other wrappers in this set, it forwards each member to pInterface on
 * every call and keeps no copy. Equality and hashing both use UniqueID. So a step reached through
 * WFSteps.GetItem and one reached through WFInfoTag.GetWFStep compare equal when their IDs agree.
 * Dispose releases only the step's reference and never touches the IStream that Image returned.
 */
#define DEBUG

namespace Galtarix.OmniPageCSDK.IproPlus {
    using System.Runtime.ExceptionServices;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices.ComTypes;
    using System.Diagnostics;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    
    
    public class WFStep : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFStep pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFStep(object p) : 
                base() {
            this.strStack = null;
            // The cast to IWFStep throws here on a wrong type. pInterface is ready before
            // CDebugObjects.Debug runs.
            this.pInterface = ((IWFStep)(p));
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
            // Nulled even if the release threw, so later Dispose calls skip it.
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            if ((null != this.strStack)) {
                // Only the finalizer-side path emits strStack.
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
        
        public string Name {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.Name;
            }
        }
        
        public int UniqueID {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.UniqueID;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj) {
            Galtarix.OmniPageCSDK.IproPlus.WFStep other = obj as Galtarix.OmniPageCSDK.IproPlus.WFStep;
            if ((null == other)) {
                return false;
            }
            // Example: a step reporting UniqueID 3 equals any WFStep wrapper reporting 3, whatever
            // reference each holds.
            return (other.UniqueID == this.UniqueID);
        }
        
        [System.Security.SecuritySafeCritical]
        public override int GetHashCode() {
            // Matches Equals, so equal steps share a hash.
            return this.UniqueID;
        }
        
        public System.Runtime.InteropServices.ComTypes.IStream Image {
            [System.Security.SecuritySafeCritical]
            get {
                // Returns the COM IStream reference as given. Dispose on this wrapper does not
                // release it.
                return this.pInterface.Image;
            }
        }
        
        public WFEXEC_STATE State {
            [System.Security.SecuritySafeCritical]
            get {
                // Read fresh each time. It shares the WFEXEC_STATE type with
                // WFProcInfo.WFExecState.
                return this.pInterface.State;
            }
        }
        
        public WFPARAMETER[] Parameters {
            [System.Security.SecuritySafeCritical]
            get {
                // Goes back to COM for the array on each read.
                return this.pInterface.Parameters;
            }
        }
        
        public object this[string Name] {
            [System.Security.SecuritySafeCritical]
            get {
                // The name passes unchanged, and the COM side decides which names are valid.
                return this.pInterface[Name];
            }
            [System.Security.SecuritySafeCritical]
            set {
                // Writes through to COM at once. The value passes as object, so its runtime type
                // must suit that name.
                this.pInterface[Name] = value;
            }
        }
        
        public string ClassID {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.ClassID;
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Both branches release pInterface; the false branch also writes strStack.
            if (disposing) {
                this.ReleaseInterface();
            }
            else {
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Skips finalization after the explicit release.
            System.GC.SuppressFinalize(this);
        }
    }
}
