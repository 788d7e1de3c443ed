/*
 * Wraps a COM IWFObjects collection, letting callers count it, walk it and fetch members by
 * position or by an int ID. Each result comes back as a WFObject wrapper. Every call reads the COM
 * collection through pInterface, so nothing here can go stale. Disposing the collection releases
 * only its own reference; item wrappers obtained from it need their own Dispose.
 */
#define DEBUG

namespace Galtarix.OmniPageCSDK.IproPlus {
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections;
    using System.Diagnostics;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    
    
    public class WFObjects : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFObjects pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFObjects(object p) : 
                base() {
            this.strStack = null;
            // Casting here makes a wrong object type fail in the constructor.
            this.pInterface = ((IWFObjects)(p));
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
            // Nulled after the swallowed-exception release, so later calls see null and skip it.
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            if ((null != this.strStack)) {
                // strStack is written only on this finalize path.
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
        public System.Collections.IEnumerator GetEnumerator() {
            // Pattern-based foreach uses this public method. Elements arrive as object from
            // WFObjectEnumerator, so a typed loop variable casts them.
            return new WFObjectEnumerator(this.pInterface.GetEnumerator());
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetItem(int Index, out WFObject WFObject) {
            // Position-based lookup: the index reaches the COM indexer unchanged, and that side
            // defines the range.
            WFObject = WFObjectConverter.InterfaceToClass(this.pInterface[Index]);
        }
        
        public int Count {
            [System.Security.SecuritySafeCritical]
            get {
                // Fetched from COM on each access rather than stored.
                return this.pInterface.Count;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        public void ItemByUniqueID([In()] int ID, out WFObject WFObject) {
            // Lookup by ID instead of position. The ID is forwarded as-is, and whatever COM
            // returns goes through WFObjectConverter.InterfaceToClass.
            WFObject = WFObjectConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseInterface();
            }
            else {
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Finalization is suppressed because the reference is already released.
            System.GC.SuppressFinalize(this);
        }
    }
}
