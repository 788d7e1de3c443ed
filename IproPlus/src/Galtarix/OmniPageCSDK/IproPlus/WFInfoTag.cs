/*
 * Wraps one COM IWFInfoTag object, forwarding its text, token, code, severity and unique ID, and
 * wrapping the related WFObject and WFStep as .NET objects. Each getter reads through pInterface
 * on every call and stores nothing itself. Equals and GetHashCode both use UniqueID. Dispose
 * releases the COM reference and nulls pInterface, after which members that reach COM throw
 * NullReferenceException. The #define DEBUG keeps Debug.Write compiled in, whatever the build
 * configuration.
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
    
    
    public class WFInfoTag : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFInfoTag pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFInfoTag(object p) : 
                base() {
            this.strStack = null;
            // The cast throws InvalidCastException here if p is not an IWFInfoTag, rather than on
            // first use. This runs before the instance is passed to CDebugObjects.Debug.
            this.pInterface = ((IWFInfoTag)(p));
            CDebugObjects.Debug(this);
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterface() {
            // Decrements the runtime callable wrapper's count. Any exception is swallowed and
            // pInterface is nulled anyway, so a second Dispose skips the release.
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
        private void ReleaseInterfaceOnFinalize() {
            // Same release as ReleaseInterface, but first writes any strStack text to debug
            // output.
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
        
        public string InfoText {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.InfoText;
            }
        }
        
        public string InfoToken {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.InfoToken;
            }
        }
        
        public int Code {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.Code;
            }
        }
        
        public WFSEVERITY Severity {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface.Severity;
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
            Galtarix.OmniPageCSDK.IproPlus.WFInfoTag other = obj as Galtarix.OmniPageCSDK.IproPlus.WFInfoTag;
            if ((null == other)) {
                return false;
            }
            // Both UniqueID reads go to COM. Example: wrappers reporting 12 and 12 are equal even
            // when they hold different references, and both hash to 12.
            return (other.UniqueID == this.UniqueID);
        }
        
        [System.Security.SecuritySafeCritical]
        public override int GetHashCode() {
            return this.UniqueID;
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetWFObject(out WFObject WFObject) {
            // The COM property value goes through WFObjectConverter.InterfaceToClass, and the
            // resulting WFObject is itself IDisposable.
            WFObject = WFObjectConverter.InterfaceToClass(this.pInterface.WFObject);
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetWFStep(out WFStep WFStep) {
            WFStep = WFStepConverter.InterfaceToClass(this.pInterface.WFStep);
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Within this class, true comes from the public Dispose. The false branch is the path
            // that also emits strStack.
            if (disposing) {
                this.ReleaseInterface();
            }
            else {
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Tells the GC not to finalize this object, since the COM reference is already
            // released.
            System.GC.SuppressFinalize(this);
        }
    }
}
