/*
 * Wraps a COM collection of memory bitmaps in a managed IDisposable class, forwarding each member
 * to the interface in pInterface. Items come back as MemoryBitmap wrappers from GetItem and Add.
 * Add takes an ImageInfo that is unwrapped to its interface before the call. Release follows the
 * same Dispose and finalizer pattern as the other wrappers.
 */
namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public class MemoryBitmaps : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Becomes null after release, so members that dereference it throw NullReferenceException
        /// after Dispose.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IMemoryBitmaps pInterface;

        [HandleProcessCorruptedStateExceptions, SecuritySafeCritical]
        ~MemoryBitmaps()
        {
            this.Dispose(false);
        }

        [SecuritySafeCritical]
        internal MemoryBitmaps(object p)
        {
            // The finalize path writes nothing unless strStack is set later. The cast throws
            // InvalidCastException for an object that does not implement IMemoryBitmaps.
            this.strStack = null;
            this.pInterface = (IMemoryBitmaps) p;
            CDebugObjects.Debug(this);
        }
        
        /// <summary>
        /// Exceptions from the release are swallowed and the field is set to null regardless, so
        /// repeated Dispose calls are harmless.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnDispose()
        {
            try
            {
                IMemoryBitmaps pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.pInterface = null;
            }
        }
        
        /// <summary>
        /// This is the finalizer-thread variant, which writes strStack to the debug output before
        /// releasing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnFinalize()
        {
            if (this.strStack != null)
            {
                Debug.Write(this.strStack);
            }
            try
            {
                IMemoryBitmaps pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.pInterface = null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface;
            }
        }

        [SecuritySafeCritical]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Each call wraps a fresh COM enumerator, and a foreach over MemoryBitmaps binds to
            // this public method.
            return new MemoryBitmapEnumerator(this.pInterface.GetEnumerator());
        }

        [SecuritySafeCritical]
        public void GetItem(int Index, out MemoryBitmap MemoryBitmap)
        {
            // Index goes unchanged to the COM indexer, which defines the valid range.
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(this.pInterface[Index]);
        }

        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.Count;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
        }

        [SecuritySafeCritical]
        public void Add([In] ImageInfo ImgInfo, [In] object Bitmap, [Optional, In] object Palette, out MemoryBitmap MemoryBitmap)
        {
            // An omitted Palette arrives as System.Reflection.Missing.Value and is forwarded as
            // is. The returned MemoryBitmap is IDisposable, so the caller should dispose it.
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(this.pInterface.Add(ImageInfoUnwrapper.ClassToInterface(ImgInfo), Bitmap, Palette));
        }


        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            this.pInterface.Remove(MemoryBitmapUnwrapper.ObjectToObject(Item));
        }


        [SecuritySafeCritical]
        public void RemoveAll()
        {
            this.pInterface.RemoveAll();
        }


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseOnDispose();
            }
            else
            {
                this.ReleaseOnFinalize();
            }
        }

        /// <summary>
        /// Releases the reference once and suppresses finalization, so the finalize-path debug
        /// write is skipped.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
