/*
 * Wraps a COM image-file object in a managed IDisposable class. Each member forwards its call to
 * the single interface reference held in pInterface. Arguments and results that are themselves
 * wrapped objects pass through the converter and unwrapper helpers, and omitted page or format
 * arguments get fixed defaults before forwarding. The interface reference is the only state:
 * Dispose or the finalizer releases it through Marshal.ReleaseComObject and sets it to null, after
 * which every forwarding member fails. Equality and hashing come from the UniqueID the COM object
 * reports, not from the wrapper's own identity.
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

    public class ImageFile : IproPlusClass, IDisposable
    {

        /// <summary>
        /// This is the only link to the underlying COM object. It becomes null after either release
        /// path runs, so it also serves as the released flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IImageFile pInterface;

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization. It
        /// takes the release path that also writes strStack to the debug output.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecuritySafeCritical]
        ~ImageFile()
        {
            this.Dispose(false);
        }

        [SecuritySafeCritical]
        internal ImageFile(object p)
        {
            // Clearing strStack means the finalize path writes nothing unless something sets it
            // after construction. The cast below throws InvalidCastException when p does not
            // implement IImageFile, so no wrapper is built around a mismatched object.
            this.strStack = null;
            this.pInterface = (IImageFile) p;
            CDebugObjects.Debug(this);
        }
        
        /// <summary>
        /// Releases the COM reference on explicit disposal. Any exception from the release is
        /// swallowed so Dispose never throws. The field is set to null in finally either way, so a
        /// second Dispose finds null and does nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnDispose()
        {
            try
            {
                IImageFile pInterface = this.pInterface;
                if (pInterface != null)
                {
                    // ReleaseComObject lowers the reference count of the runtime callable wrapper
                    // through which the runtime reaches this COM object.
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
        /// Performs the same release as ReleaseOnDispose, but first writes strStack to the debug
        /// output when it is set. It runs on the finalizer thread.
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
                IImageFile pInterface = this.pInterface;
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
        /// Every member from here on dereferences pInterface directly, so calling any of them after
        /// Dispose throws NullReferenceException.
        /// </summary>
        public string FileName
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.FileName;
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

        public bool AlwaysOpen
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.pInterface.AlwaysOpen;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.pInterface.AlwaysOpen = value;
            }
        }

        public int PageCount
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.PageCount;
            }
        }

        /// <summary>
        /// An omitted Page becomes 0 in some methods (Format, Info, IsBlank, Deskew and others) and
        /// -1 in others (SaveAs, Clear, Rotate, Transform and others). The value is forwarded
        /// unchanged, and the COM object decides what it means.
        /// </summary>
        [SecuritySafeCritical]
        public IMF_FORMAT Format([Optional, In, DefaultParameterValue(0)] int Page)
        {
            return this.pInterface.Format(Page);
        }

        [SecuritySafeCritical]
        public void Info([Optional, DefaultParameterValue(0), In] int Page, out ImageInfo Info)
        {
            // The COM call returns an interface, which ImageInfoConverter turns into an ImageInfo
            // before it is handed back through the out parameter.
            Info = ImageInfoConverter.InterfaceToClass(this.pInterface.Info(Page));
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Paletted([Optional, In, DefaultParameterValue(0)] int Page)
        {
            return this.pInterface.Paletted(Page);
        }

        [SecuritySafeCritical]
        public object GetPalette([Optional, DefaultParameterValue(0), In] int Page)
        {
            return this.pInterface.GetPalette(Page);
        }


        [SecuritySafeCritical]
        public void SetPalette([In] int Page, [In] object Palette)
        {
            this.pInterface.SetPalette(Page, Palette);
        }



        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
        }


        [SecuritySafeCritical]
        public void SaveAs([In] string FileName, [In] IMF_FORMAT Format, [Optional, DefaultParameterValue(-1), In] int Page)
        {
            this.pInterface.SaveAs(FileName, Format, Page);
        }


        /// <summary>
        /// Rect is passed by reference, so any value the COM method writes into it reaches the
        /// caller's variable. The same holds for the ref IPRORECT and IPROSIZE arguments of the
        /// methods below.
        /// </summary>
        [SecuritySafeCritical]
        public void SaveArea([In] string FileName, [In] IMF_FORMAT Format, [In] int Page, [In] ref IPRORECT Rect)
        {
            this.pInterface.SaveArea(FileName, Format, Page, ref Rect);
        }


        /// <summary>
        /// The MemoryBitmap handed back is IDisposable and releases its own COM reference on
        /// Dispose, so the caller should dispose it separately from this ImageFile.
        /// </summary>
        [SecuritySafeCritical]
        public void CreateMemoryBitmap([Optional, DefaultParameterValue(0), In] int Page, out MemoryBitmap MemoryBitmap)
        {
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(this.pInterface.CreateMemoryBitmap(Page));
        }


        [SecuritySafeCritical]
        public void CreateMemoryBitmapArea([In] int Page, [In] ref IPRORECT Rect, out MemoryBitmap MemoryBitmap)
        {
            MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(this.pInterface.CreateMemoryBitmapArea(Page, ref Rect));
        }


        /// <summary>
        /// Info is unwrapped to its interface before the call. An omitted Page becomes -1 and an
        /// omitted DstFormat becomes IMF_FORMAT value 0x2e, the same DstFormat default used by the
        /// page-building methods below.
        /// </summary>
        [SecuritySafeCritical]
        public void CreatePage([In] ImageInfo Info, [In, Optional, DefaultParameterValue(-1)] int Page, [Optional, DefaultParameterValue((IMF_FORMAT)0x2e), In] IMF_FORMAT DstFormat)
        {
            this.pInterface.CreatePage(ImageInfoUnwrapper.ClassToInterface(Info), Page, DstFormat);
        }


        [SecuritySafeCritical]
        public void CreatePageFromBitmap([In] MemoryBitmap Bitmap, [Optional, DefaultParameterValue(-1), In] int Page, [Optional, In, DefaultParameterValue((IMF_FORMAT)0x2e)] IMF_FORMAT DstFormat)
        {
            this.pInterface.CreatePageFromBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), Page, DstFormat);
        }


        [SecuritySafeCritical]
        public void UpdatePageFromBitmap([In] MemoryBitmap Bitmap, [Optional, DefaultParameterValue(0), In] int Page, [In, Optional, DefaultParameterValue((IMF_FORMAT)0x2e)] IMF_FORMAT DstFormat)
        {
            this.pInterface.UpdatePageFromBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), Page, DstFormat);
        }


        [SecuritySafeCritical]
        public void AppendPage([In] ImageFile SrcImage, [Optional, DefaultParameterValue(-1), In] int SrcPage, [Optional, In, DefaultParameterValue((IMF_FORMAT)0x2e)] IMF_FORMAT DstFormat)
        {
            this.pInterface.AppendPage(ImageFileUnwrapper.ClassToInterface(SrcImage), SrcPage, DstFormat);
        }


        [SecuritySafeCritical]
        public void InsertPage([In] int Page, [In] ImageFile SrcImage, [Optional, DefaultParameterValue(-1), In] int SrcPage, [Optional, In, DefaultParameterValue((IMF_FORMAT)0x2e)] IMF_FORMAT DstFormat)
        {
            this.pInterface.InsertPage(Page, ImageFileUnwrapper.ClassToInterface(SrcImage), SrcPage, DstFormat);
        }


        [SecuritySafeCritical]
        public void UpdatePage([In] int Page, [In] ImageFile SrcImage, [In] int SrcPage, [Optional, In, DefaultParameterValue((IMF_FORMAT)0x2e)] IMF_FORMAT DstFormat)
        {
            this.pInterface.UpdatePage(Page, ImageFileUnwrapper.ClassToInterface(SrcImage), SrcPage, DstFormat);
        }


        [SecuritySafeCritical]
        public void DeletePage([In] int Page)
        {
            this.pInterface.DeletePage(Page);
        }

        [SecuritySafeCritical]
        public void Pack()
        {
            this.pInterface.Pack();
        }

        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsBlank([Optional, DefaultParameterValue(0), In] int Page)
        {
            return this.pInterface.IsBlank(Page);
        }


        [SecuritySafeCritical]
        public void Clear([In] ref IPRORECT Rect, [Optional, In, DefaultParameterValue(-1)] int Page)
        {
            this.pInterface.Clear(ref Rect, Page);
        }


        [SecuritySafeCritical]
        public void Invert([In] ref IPRORECT Rect, [In, Optional, DefaultParameterValue(-1)] int Page)
        {
            this.pInterface.Invert(ref Rect, Page);
        }


        [SecuritySafeCritical]
        public void Rotate([In] IMG_ROTATE Rotation, [Optional, In, DefaultParameterValue(-1)] int Page)
        {
            this.pInterface.Rotate(Rotation, Page);
        }


        [SecuritySafeCritical]
        public void Transform([In] int BitsPerPixel, [In] ref IPROSIZE Size, [Optional, DefaultParameterValue(-1), In] int Page)
        {
            this.pInterface.Transform(BitsPerPixel, ref Size, Page);
        }


        [SecuritySafeCritical]
        public void TransformPalette([In] ref IPROSIZE Size, [Optional, In, DefaultParameterValue(-1)] int Page)
        {
            this.pInterface.TransformPalette(ref Size, Page);
        }


        [SecuritySafeCritical]
        public void TransformByPoints([In] object Original, [In] object Transformed, [In] ref IPROSIZE Size, [Optional, DefaultParameterValue(0), In] int Page)
        {
            this.pInterface.TransformByPoints(Original, Transformed, ref Size, Page);
        }


        /// <summary>
        /// The eight coefficients are forwarded in the order M00, M01, M02, M10, M11, M12, M20,
        /// M21. No M22 is taken, and Size goes by reference.
        /// </summary>
        [SecuritySafeCritical]
        public void TransformByMatrix([In] double M00, [In] double M01, [In] double M02, [In] double M10, [In] double M11, [In] double M12, [In] double M20, [In] double M21, [In] ref IPROSIZE Size, [Optional, DefaultParameterValue(0), In] int Page)
        {
            this.pInterface.TransformByMatrix(M00, M01, M02, M10, M11, M12, M20, M21, ref Size, Page);
        }


        /// <summary>
        /// Omitted arguments become Brightness 50, Threshold 0x7f (127), ResolEnh IMG_RESOL_NO and
        /// Page -1.
        /// </summary>
        [SecuritySafeCritical]
        public void Convert2BW([In] IMG_CONVERSION Conversion, [Optional, DefaultParameterValue(50), In] int Brightness, [Optional, DefaultParameterValue(0x7f), In] int Threshold, [Optional, DefaultParameterValue(IMG_RESENH.IMG_RESOL_NO), In] IMG_RESENH ResolEnh, [Optional, DefaultParameterValue(-1), In] int Page)
        {
            this.pInterface.Convert2BW(Conversion, Brightness, Threshold, ResolEnh, Page);
        }

        [SecuritySafeCritical]
        public IMG_ROTATE DetectSkew(out int Slope, [Optional, DefaultParameterValue(0), In] int Page)
        {
            return this.pInterface.DetectSkew(out Slope, Page);
        }


        [SecuritySafeCritical]
        public void Deskew([In] int Slope, [Optional, DefaultParameterValue(0), In] int Page)
        {
            this.pInterface.Deskew(Slope, Page);
        }


        [SecuritySafeCritical]
        public void Deskew3D([Optional, In, DefaultParameterValue(-1)] int Page)
        {
            this.pInterface.Deskew3D(Page);
        }


        [SecuritySafeCritical]
        public void Despeckle([Optional, DefaultParameterValue(0), In] int Page)
        {
            this.pInterface.Despeckle(Page);
        }


        [SecuritySafeCritical]
        public void RemoveLines([In] ref IPRORECT Rect, [Optional, DefaultParameterValue(0), In] int Page, out RemovedLines RemovedLines)
        {
            RemovedLines = RemovedLinesConverter.InterfaceToClass(this.pInterface.RemoveLines(ref Rect, Page));
        }



        /// <summary>
        /// Gives other code in the assembly the raw interface through the base class. It returns
        /// null once the wrapper has been released.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface;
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
        /// Two wrappers are equal when their COM objects report the same UniqueID: for example,
        /// separate ImageFile instances that both report 7 compare equal. A null or non-ImageFile
        /// argument returns false before any COM call, and both wrappers must still hold their
        /// interfaces.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            ImageFile file = obj as ImageFile;
            if (file == null)
            {
                return false;
            }
            return file.UniqueID == this.UniqueID;
        }

        /// <summary>
        /// Returns the same UniqueID that Equals compares, so equal wrappers hash alike. Hashing
        /// therefore also requires a wrapper that has not been disposed.
        /// </summary>
        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            return this.UniqueID;
        }

        /// <summary>
        /// The disposing flag selects the release path: true comes from Dispose, false from the
        /// finalizer, which adds the strStack debug write.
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

        /// <summary>
        /// Releases the reference now and suppresses the finalizer, so the COM reference is
        /// released once and the finalize-path debug write is skipped.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
