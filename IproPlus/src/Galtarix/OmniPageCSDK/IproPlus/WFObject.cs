/*
 * Wraps a COM IWFObject, forwarding its name, class ID, hidden flag, parameter array and named
 * values. Reads and writes pass straight through pInterface with nothing cached, so the named
 * indexer's setter changes the COM object at once. Equality and hashing use UniqueID, so separate
 * wrappers reporting one ID match in dictionaries and sets. After Dispose pInterface is null, and
 * members that reach COM throw NullReferenceException.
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
    
    
    public class WFObject : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFObject pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFObject(object p) : 
                base() {
            this.strStack = null;
            // The IWFObject cast is checked here, and pInterface is set before CDebugObjects.Debug
            // sees the instance.
            this.pInterface = ((IWFObject)(p));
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
            // Cleared regardless of whether ReleaseComObject threw, which makes Dispose
            // repeatable.
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            if ((null != this.strStack)) {
                // Only the finalize path emits strStack before releasing.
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
            Galtarix.OmniPageCSDK.IproPlus.WFObject other = obj as Galtarix.OmniPageCSDK.IproPlus.WFObject;
            if ((null == other)) {
                return false;
            }
            // A null or non-WFObject argument returns false before any COM call. Example:
            // UniqueIDs 5 and 5 compare equal; 5 and 6 do not.
            return (other.UniqueID == this.UniqueID);
        }
        
        [System.Security.SecuritySafeCritical]
        public override int GetHashCode() {
            // Returning UniqueID keeps hashing consistent with Equals, since equal wrappers share
            // the ID and therefore the hash.
            return this.UniqueID;
        }
        
        public bool Hidden {
            [System.Security.SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return this.pInterface.Hidden;
            }
        }
        
        public WFPARAMETER[] Parameters {
            [System.Security.SecuritySafeCritical]
            get {
                // Each read goes back to COM for the array; this getter keeps no copy.
                return this.pInterface.Parameters;
            }
        }
        
        public object this[string Name] {
            [System.Security.SecuritySafeCritical]
            get {
                // Name is passed unchanged. Which names exist, and what an unknown one does, is
                // decided on the COM side.
                return this.pInterface[Name];
            }
            [System.Security.SecuritySafeCritical]
            set {
                // The value passes as object, so its runtime type must suit what the COM object
                // accepts for that name.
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
            // Skips finalization once the COM reference has been released explicitly.
            System.GC.SuppressFinalize(this);
        }
    }
}
