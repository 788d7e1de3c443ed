/*
 * Wraps a COM IWFSteps collection, exposing its count, positional items and an enumerator, with
 * items returned as WFStep wrappers. Each member reads the live COM collection through pInterface.
 * Dispose releases only this collection's reference, so WFStep wrappers taken from it are disposed
 * separately.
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
    
    
    public class WFSteps : IproPlusClass, System.IDisposable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IWFSteps pInterface;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface {
            [System.Security.SecuritySafeCritical]
            get {
                return this.pInterface;
            }
        }
        
        [System.Security.SecuritySafeCritical]
        internal WFSteps(object p) : 
                base() {
            this.strStack = null;
            // Fails immediately if p is not an IWFSteps.
            this.pInterface = ((IWFSteps)(p));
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
            // Cleared even after a swallowed exception, so a second Dispose does nothing.
            this.pInterface = null;
        }
        
        [System.Security.SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize() {
            if ((null != this.strStack)) {
                // Written only on the finalize path, before releasing.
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
            // Foreach binds to this public method by pattern. Current is object, so a typed loop
            // variable casts each step.
            return new WFStepEnumerator(this.pInterface.GetEnumerator());
        }
        
        [System.Security.SecuritySafeCritical]
        public void GetItem(int Index, out WFStep WFStep) {
            // Index goes unchanged to the COM indexer, whose rules decide the valid range.
            WFStep = WFStepConverter.InterfaceToClass(this.pInterface[Index]);
        }
        
        public int Count {
            [System.Security.SecuritySafeCritical]
            get {
                // Fetched from COM on every access, not stored.
                return this.pInterface.Count;
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                // The explicit path releases without writing strStack.
                this.ReleaseInterface();
            }
            else {
                this.ReleaseInterfaceOnFinalize();
            }
        }
        
        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
