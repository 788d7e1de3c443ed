/*
 * Wraps a COM collection of image files in a managed IDisposable class. Each member forwards to
 * the one interface held in pInterface, turning returned image-file interfaces into ImageFile
 * wrappers and unwrapping ImageFile or MemoryBitmap arguments first. The public GetEnumerator
 * method lets foreach iterate the collection through ImageFileEnumerator. The three IPROSIZE
 * properties are read and written directly on the COM object. Release follows the same Dispose and
 * finalizer pattern as ImageFile, after which every forwarding member fails.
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

    public class ImageFiles : IproPlusClass, IDisposable
    {

        /// <summary>
        /// Becomes null after release. Every forwarding member dereferences it directly, so each
        /// throws NullReferenceException after Dispose.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IImageFiles pInterface;

        [HandleProcessCorruptedStateExceptions, SecuritySafeCritical]
        ~ImageFiles()
        {
            this.Dispose(false);
        }

        [SecuritySafeCritical]
        internal ImageFiles(object p)
        {
            // With strStack cleared, the finalize path writes nothing unless something sets it
            // later. The cast throws InvalidCastException for an object that does not implement
            // IImageFiles.
            this.strStack = null;
            this.pInterface = (IImageFiles) p;
            CDebugObjects.Debug(this);
        }
        
        /// <summary>
        /// Any exception from the release is swallowed and the field is set to null regardless, so
        /// repeated Dispose calls are harmless.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnDispose()
        {
            try
            {
                IImageFiles pInterface = this.pInterface;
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
        /// Releases on the finalizer thread, writing strStack to the debug output first when it is
        /// set.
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
                IImageFiles pInterface = this.pInterface;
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

        [SecuritySafeCritical]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Each enumeration gets a fresh COM enumerator wrapped in ImageFileEnumerator. A
            // foreach over ImageFiles binds to this public method.
            return new ImageFileEnumerator(this.pInterface.GetEnumerator());
        }

        [SecuritySafeCritical]
        public void GetItem(int Index, out ImageFile ImageFile)
        {
            // Index goes unchanged to the COM indexer, which decides the valid range and whether
            // counting starts at 0 or 1.
            ImageFile = ImageFileWrapper.InterfaceToClass(this.pInterface[Index]);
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
        public void Add([In] string FileName, out ImageFile ImageFile)
        {
            // The new entry comes back as an ImageFile wrapper. It is IDisposable, so the caller
            // should dispose it.
            ImageFile = ImageFileWrapper.InterfaceToClass(this.pInterface.Add(FileName));
        }


        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            this.pInterface.Remove(ImageFileUnwrapper.ObjectToObject(Item));
        }


        [SecuritySafeCritical]
        public void RemoveAll()
        {
            this.pInterface.RemoveAll();
        }


        [SecuritySafeCritical]
        public void CreateImageFromBitmap([In] string FileName, [In] IMF_FORMAT Format, [In] MemoryBitmap Bitmap, out ImageFile NewImage)
        {
            NewImage = ImageFileWrapper.InterfaceToClass(this.pInterface.CreateImageFromBitmap(FileName, Format, MemoryBitmapUnwrapper.ClassToInterface(Bitmap)));
        }


        [SecuritySafeCritical]
        public void CreateImageFromPage([In] string FileName, [In] IMF_FORMAT Format, [In] ImageFile Image, [Optional, DefaultParameterValue(0), In] int Page, out ImageFile NewImage)
        {
            // Image is unwrapped to its interface before the call, and an omitted Page becomes 0.
            NewImage = ImageFileWrapper.InterfaceToClass(this.pInterface.CreateImageFromPage(FileName, Format, ImageFileUnwrapper.ClassToInterface(Image), Page));
        }


        public IPROSIZE MaxPix
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.MaxPix;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.MaxPix = value;
            }
        }

        public IPROSIZE MaxInch
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.MaxInch;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.MaxInch = value;
            }
        }

        public IPROSIZE MinPix
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.MinPix;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.MinPix = value;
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

        /// <summary>
        /// True comes from Dispose, false from the finalizer, which adds the strStack debug write.
        /// </summary>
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
