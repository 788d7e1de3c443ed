/*
 * Owns one CActivationContext, created in the constructor and disposed when this object is
 * disposed. Only Dispose(true) reaches the context; Dispose(false) does nothing, and the class
 * declares no finalizer.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Galtarix.OmniPageCSDK;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    public class IproPlusContext : IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal CActivationContext pContext;

        [SecuritySafeCritical]
        public IproPlusContext()
        {
            pContext = new CActivationContext();
        }

        [System.Security.SecuritySafeCritical]
        private void ReleaseContext()
        {
            // The field is read into a local and checked for null before disposing; it is not
            // cleared afterwards, so every Dispose call hands the same context to its Dispose.
            var context = pContext;
            if (context != null)
                context.Dispose();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                ReleaseContext();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
