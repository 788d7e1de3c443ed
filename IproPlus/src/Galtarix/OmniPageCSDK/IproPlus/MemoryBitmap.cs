/*
 * Wraps a COM in-memory bitmap object in a managed IDisposable class whose members forward to the
 * interface held in pInterface. GetBitmap and PutBitmap move a bitmap object, a palette and an
 * image description in and out, converting between the ImageInfo class and its interface form.
 * Equality and hashing use the UniqueID the COM object reports. Release follows the same Dispose
 * and finalizer pattern as ImageFile.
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

    public class MemoryBitmap : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Becomes null after release, so members that dereference it throw NullReferenceException
        /// after Dispose.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IMemoryBitmap pInterface;

        [HandleProcessCorruptedStateExceptions, SecuritySafeCritical]
        ~MemoryBitmap()
        {
            this.Dispose(false);
        }

        [SecuritySafeCritical]
        internal MemoryBitmap(object p)
        {
            // With strStack cleared, the finalize path writes nothing unless something sets it
            // later. The cast throws InvalidCastException for an object that does not implement
            // IMemoryBitmap.
            this.strStack = null;
            this.pInterface = (IMemoryBitmap) p;
            CDebugObjects.Debug(this);
        }
        
        /// <summary>
        /// Exceptions from the release are swallowed and the field is set to null in finally, so a
        /// second Dispose does nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnDispose()
        {
            try
            {
                IMemoryBitmap pInterface = this.pInterface;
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
                IMemoryBitmap pInterface = this.pInterface;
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

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.Name;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.Name = value;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
        }



        [SecuritySafeCritical]
        public void GetBitmap(out object Bitmap, out ImageInfo ImgInfo, out object Palette)
        {
            // The image description arrives as an interface in this local and is converted to
            // ImageInfo only after the COM call returns. Bitmap and Palette reach the caller as
            // the untyped objects the COM method produced.
            IImageInfo pInfo;
            this.pInterface.GetBitmap(out Bitmap, out pInfo, out Palette);
            ImgInfo = ImageInfoConverter.InterfaceToClass(pInfo);
        }


        [SecuritySafeCritical]
        public void PutBitmap([In] ImageInfo ImgInfo, [In] object Bitmap, [Optional, In] object Palette)
        {
            // When Palette is omitted, C# passes System.Reflection.Missing.Value for this optional
            // object parameter, and it goes to the COM call unchanged.
            this.pInterface.PutBitmap(ImageInfoUnwrapper.ClassToInterface(ImgInfo), Bitmap, Palette);
        }

        public bool Paletted
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.pInterface.Paletted;
            }
        }

        public int UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.UniqueID;
            }
        }

        /// <summary>
        /// The wrappers are equal when both COM objects report the same UniqueID, for example two
        /// wrappers that each report 12. A null or non-MemoryBitmap argument gives false without
        /// any COM call.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            MemoryBitmap memoryBitmap = obj as MemoryBitmap;
            if (memoryBitmap == null)
            {
                return false;
            }
            return memoryBitmap.UniqueID == this.UniqueID;
        }

        /// <summary>
        /// Matches Equals by returning UniqueID, so a wrapper stored in a hash-based collection
        /// must not be disposed while it is still used there.
        /// </summary>
        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            return this.UniqueID;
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

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
