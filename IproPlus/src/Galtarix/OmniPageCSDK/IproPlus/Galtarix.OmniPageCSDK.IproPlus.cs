namespace Galtarix.OmniPageCSDK.IproPlus {
        using System;
        using System.Collections;
        using System.Collections.Generic;
        using System.ComponentModel;
        using System.Diagnostics;
        using System.Diagnostics.CodeAnalysis;
        using System.Runtime.CompilerServices;
        using System.Runtime.ExceptionServices;
        using System.Runtime.InteropServices;
        using System.Security;

        /// <summary>
        /// Represents individual background zones in the Document.
        /// </summary>
        /// <remarks>
        /// Use <see cref="Document.BackgroundZones"/> to get <see cref="BackgroundZones"/> object.
        ///
        /// Background zones are colored zones located near or within <see cref="Zone"/> objects for the purpose of indicating different levels of recognition confidence:
        /// HighQuality - colored green
        /// RejectedChars - colored yellow
        /// NoTextLines - colored green
        ///
        /// If background zone intersects with <see cref="Zone"/>, it will be located within <see cref="Zone"/> object, i.e. outside it.
        /// If there is not enough space between the border of <see cref="Zone"/> and another <see cref="Zone"/>, the background zone will be placed near <see cref="Zone"/> object.
        ///
        /// Number of background zones is recognition result dependable. If there are no "bad" words or symbols, <see cref="BackgroundZones"/> object will not have any <see cref="BackgroundZone"/> objects and <see cref="Document.HasBackgrounds"/> will return false.
        ///
        /// UniqueID is the unique ID of <see cref="BackgroundZone"/> across the whole document. All background zones have unique IDs.
        /// Own IDs are assigned to background zones based on their parents ID and their position inside parent <see cref="Zone"/>, so zones retain their IDs after document has been re-recognized.
        /// If document has only one page, IDs are the same for same background zones in the document.
        /// If document has several pages, zones on different pages have same IDs exclusively if they are located on the same spot and belong to their parent zones.
        ///
        /// Reference of background zones in <see cref="BackgroundZones"/> object is done by passing its index. Indexing starts from 1.
        /// </remarks>
        public class BackgroundZones : IproPlusClass, IDisposable {
            /// <summary>
            /// Holds the only reference this wrapper keeps to the COM collection. It is internal so
            /// other wrappers in the library can reach it, and it is hidden from the editor and
            /// debugger so callers go through the typed members instead.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IBackgroundZones pInterface;
            /// <summary>
            /// Gives the shared base class untyped access to the same reference. It returns null
            /// once the interface has been released, so any base-class code that reads it must
            /// allow for a disposed wrapper.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws InvalidCastException if the object passed in does not implement
            /// IBackgroundZones, so no wrapper is built around the wrong interface. strStack starts
            /// as null, so the finalizer path writes nothing unless something else sets it. The new
            /// instance is handed to CDebugObjects.Debug only after pInterface is assigned.
            /// </summary>
            [SecuritySafeCritical]
            internal BackgroundZones(Object p) { strStack = null; pInterface = (IBackgroundZones)p; CDebugObjects.Debug(this); }

         /// <summary>
         /// Releases the COM reference on the explicit Dispose path. It can be called more than
         /// once: after the first call pInterface is null and nothing more is released.
         /// </summary>
         [SecuritySafeCritical] private void ReleaseInterface() {
                // Any exception from the release is swallowed so that Dispose never throws. The
                // field is still cleared after a failed release.
                try {
                    // Reads the field once into a local so that the null check and the release act
                    // on the same reference.
                    IBackgroundZones pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Clearing the field makes later member calls fail with NullReferenceException
                // instead of calling a released runtime callable wrapper. It also makes a second
                // release a no-op.
                pInterface = null;
            }

            /// <summary>
            /// Release path used when Dispose is called with false. It does the same work as
            /// ReleaseInterface, but first writes any recorded strStack text to the debug output.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // strStack is only written when something has set it. The constructor sets it to
                // null, so by default this writes nothing.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are swallowed so this path never throws, which matters when it runs
                // without a caller able to handle them.
                try {
                    // A single read keeps the check and the release on the same reference.
                    IBackgroundZones pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a repeated Dispose, or a later access, does not touch the
                // released reference.
                pInterface = null;
            }

            /// <summary>
            /// Gets enumerator object for entire object or current selection.
            /// </summary>
            /// <returns>Enumerator object</returns>
            /// <remarks>
            /// This method used for <c>For...Each</c> statement of Visual Basic language.
            /// </remarks>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")
            ]
            public IEnumerator GetEnumerator() { return new BackgroundZoneEnumerator(pInterface.GetEnumerator()); }

            /// <summary>
            /// Returns the item you specify.
            /// </summary>
            /// <param name="Index">
            /// Either the integer index of the BackgroundZone to be retrieved in the
            /// BackgroundZones collection, or an index number of the BackgroundZone object
            /// to be retrieved in the BackgroundZones collection.
            /// For a collection whose Count property returns N, valid index numbers are 1 through N. 
            /// </param>
            /// <param name="BackgroundZone">Returns a BackgroundZone object corresponding to specified Index.</param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")
            ]
            public void GetItem(Int32 Index, [Out] out BackgroundZone BackgroundZone) { BackgroundZone = BackgroundZoneConverter.InterfaceToClass(pInterface[Index]); }

            /// <summary>
            /// Gets a count of items in the collection.
            /// </summary>
            public Int32 Count { [SecuritySafeCritical] get { return pInterface.Count; } }

            /// <summary>
            /// Gets the Engine object.
            /// </summary>
            /// <param name="Engine">
            /// Returns an Engine object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// Returns the Document object that contains backgrounds in question.
            /// </summary>
            /// <param name="Document">
            /// Returns a Document object that contains specified backgrounds.
            /// </param>
            [SecuritySafeCritical]
            public void GetDocument([Out] out Document Document) { Document = DocumentConverter.InterfaceToClass(pInterface.Document); }

            /// <summary>
            /// Retrieves BackgroundZone object based on Unique (persistent) ID
            /// </summary>
            /// <param name="ID">Unique (persistent) identifier of background area</param>
            /// <param name="BackgroundZone">Returns a BackgroundZone object with specified Unique ID</param>
            /// <example>
            /// <para>
            /// The following code takes current page and displays locations of all underlying background strings in the form of title of message box:
            /// </para>
            ///
            /// <code escaped="false" lang="VisualBasic">
            /// 'Take a reference to Page
            ///     Dim Page As IproPlus.Page
            ///     Set Page = Document.Pages.Current
            ///
            ///     Dim aZone As IproPlus.Zone
            ///     Dim Str As String
            ///
            /// 'Enumerate through zones collection
            ///     For Each aZone In Pages.Current.Zones
            ///
            ///         If aZone.BackgroundAreas.Count &lt;&gt; 0 Then    'If there are background areas
            ///             Str = "Background string exists at: " &amp; aZone.BackgroundAreas.UniqueID   'Its UniqueID is read
            ///             MsgBox Str       'The string is displayed in MessageBox, though it may be put everywhere
            ///         End If
            ///     Next
            /// </code>
            /// </example>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void ItemByUniqueID([In] Int32 ID, [Out] out BackgroundZone BackgroundZone) { BackgroundZone = BackgroundZoneConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID)); }

            /// <summary>
            /// The flag picks the release path. true comes from the public Dispose; false takes the
            /// finalizer-style path that also writes strStack. Derived classes that override this
            /// should still end up calling one of the two release methods, or the COM reference is
            /// kept.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference and differ only in the debug write.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releasing explicitly frees the engine object as soon as the caller is done, rather
            /// than when the garbage collector runs. Calling it again is harmless because the field
            /// is already null.
            /// </summary>
            public void Dispose() {
                // The release has to run before finalization is suppressed, so the reference is
                // always freed on this path.
                this.Dispose(true);
                // Tells the runtime not to finalize this instance, since the COM reference has
                // already been released.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Exposes properties and methods that manipulate with Images of base components of IproPlus SDK.
        /// </summary>
        /// <remarks>
        /// Instances of <see cref="Image"/> cannot be created by a user, it can be gained only as a result of retrieval of a <see cref="Page"/> object property or as a result of a method execution.
        /// Example:
        /// - get a scanner image, uploaded during the OCR-processing start, as a result of retrieval of a <see cref="Page.ScannedImage"/> object property;
        /// - get an image of special format, constructed for OCR-processing input, as a result of execution of a <see cref="Page.GetConvertedImage"/> method.
        /// Instances of <see cref="Image"/> are to be treated always as a constant for a user.
        /// </remarks>
        public class Image : IproPlusClass, IDisposable {
            /// <summary>
            /// The only COM reference this image wrapper holds. Every image operation below is
            /// forwarded through it, and it is null after disposal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal IImage pInterface;
            /// <summary>
            /// Untyped view of pInterface for the base class. It returns null once the wrapper is
            /// disposed.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IImage. strStack starts as null,
            /// so the finalizer-style path writes nothing by default.
            /// </summary>
            [SecuritySafeCritical]
            internal Image(Object p) { strStack = null; pInterface = (IImage)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release of the image's COM reference. It is idempotent because the field is
            /// cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release failures are ignored so that disposal cannot throw. The field is cleared
                // either way.
                try {
                    // The field is read once so that the checked reference is the one released.
                    IImage pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // After this, any image operation fails with NullReferenceException instead of
                // reaching a released object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes the recorded strStack text, if
            /// there is any, before releasing the reference.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // Writes only when strStack is non-null. It is null unless something sets it after
                // construction.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are swallowed so that this path never throws.
                try {
                    // A single read keeps the check and the release consistent.
                    IImage pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a repeated call does not release the reference twice.
                pInterface = null;
            }

            /// <summary>
            /// Returns information about the selected image.
            /// </summary>
            /// <remarks>
            /// This property can return values associated with images of types <see cref="IMAGEINDEX.IMG_ORIGINALIMAGE"/> and <see cref="IMAGEINDEX.IMG_CONVERTED"/>; it raises an exception if errors occur while accessing other types of images.
            /// </remarks>
            /// <param name="Image">
            /// <para>
            /// One of <c>IMAGEINDEX</c> enumeration constants specifying which image to return information about. It can return values associated with
            /// Images of types <see cref="IMAGEINDEX.IMG_ORIGINALIMAGE"/> and <see cref="IMAGEINDEX.IMG_CONVERTED"/> and raises
            /// an exception if errors occur while accessing other types of images.
            /// Optional parameter; if omitted, information about the original image is returned.
            /// </para>
            /// </param>
            /// <param name="ImageInfo">
            /// Returns a reference to an <see cref="ImageInfo"/> object with the available information about the image.
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void ImageInfo([In] [Optional] [DefaultParameterValue(IMAGEINDEX.IMG_ORIGINALIMAGE)] IMAGEINDEX Image, [Out] out ImageInfo ImageInfo) { ImageInfo = ImageInfoConverter.InterfaceToClass(pInterface.ImageInfo(Image)); }

            /// <summary>
            /// Returns whether the specified image is paletted.
            /// </summary>
            /// <returns>
            /// <para>
            /// Returns true if the image is paletted, otherwise false. If errors occur, the method raises an exception.
            /// </para>
            /// </returns>
            /// <param name="Image">
            /// <para>
            /// One of <see cref="IMAGEINDEX"/> enumeration constants specifying the image to return information about. If errors occur while accessing the images, the method raises an exception.
            /// </para>
            /// </param>
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            public Boolean Paletted([In] [Optional] [DefaultParameterValue(IMAGEINDEX.IMG_ORIGINALIMAGE)] IMAGEINDEX Image) { 
                // The result is passed straight through from the COM call. Any failure in the
                // engine call surfaces as an exception here; it is not turned into false.
                return pInterface.Paletted(Image);
            }

            /// <summary>
            /// Returns reference to the palette of the image.
            /// </summary>
            /// <remarks>
            /// In .NET applications this member is hidden because of the unmanaged result type.
            /// </remarks>
            /// <returns>
            /// <para>
            /// Unmanaged pointer to the palette of the image, if the image is paletted, or zero if the image is not paletted or errors prevent the palette from being retrieved.
            /// </para>
            /// </returns>
            /// <param name="Image">
            /// <para>
            /// One of <see cref="IMAGEINDEX"/> enumeration constants specifying for which image to return the palette.
            /// </para>
            /// </param>
            [SecuritySafeCritical]
            public Object Palette([In] [Optional] [DefaultParameterValue(IMAGEINDEX.IMG_ORIGINALIMAGE)] IMAGEINDEX Image) { 
                // Returned untyped, as the COM layer gives it. The documented zero value for
                // images without a palette comes from the engine, not from this wrapper.
                return pInterface.Palette(Image);
            }

            /// <summary>
            /// Gets Engine object representing the IproPlus Application.
            /// </summary>
            /// <param name="Engine">
            /// Returns an Engine object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// Returns reference to the Document object that contains the pages with the image in question.
            /// </summary>
            /// <param name="Document">
            /// Returns a Document object that contains specified images.
            /// </param>
            [SecuritySafeCritical]
            public void GetDocument([Out] out Document Document) { Document = DocumentConverter.InterfaceToClass(pInterface.Document); }

            /// <summary>
            /// Sets resolution of an image.
            /// </summary>
            /// <remarks>
            /// This property is <c>Put</c> for setting value.
            /// Resolution can be set only for original image.
            /// </remarks>
            /// <returns>
            /// Returns a <see cref="IPROSIZE"/> structure specifying the current resolution of an image.
            /// </returns>
            /// <param name="Resolution">
            /// A <see cref="IPROSIZE"/> structure specifying resolution in pixels per inch.
            /// </param>
            public IPROSIZE Resolution { [SecuritySafeCritical] set { pInterface.Resolution = value; } }

            /// <summary>
            /// Determines whether the image in question matches specified file format constant.
            /// </summary>
            /// <remarks>
            /// This method can be used to determine whether a file that should be saved in a particular format has changed.
            /// </remarks>
            /// <returns>
            /// <para>True if the image has not been modified since the last time it was loaded or saved to the specified file format, false otherwise.</para>
            /// </returns>
            /// <param name="ImgFileFormat">
            /// <para>A constant of <see cref="IMF_FORMAT"/> type specifying the file format.</para>
            /// </param>
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            public Boolean MatchFileFormat([In] IMF_FORMAT ImgFileFormat) { 
                // Passed through unchanged. The engine decides whether the image still matches the
                // stored format.
                return pInterface.MatchFileFormat(ImgFileFormat);
            }

            /// <summary>
            /// Gets a part of a image, specified by rectangle, into <see cref="MemoryBitmap"/> object.
            /// </summary>
            /// <remarks>
            /// If image has gray scale or RGB palette, <see cref="GetToMemory"/> method will convert the palette to gray scale or RGB palette of another type, because Microsoft&#174; Windows&#174; bitmaps do not support gray scale palettes.
            /// If <see cref="IMG_RGBORDER"/> parameter is set to <see cref="IMG_RGBORDER.IMG_RGBO_RGB"/>, resulting image is stored in bottom-top order. That means the points from first line of matrix are the points of the bottom of GDI image.
            /// </remarks>
            /// <returns>
            /// Returns a reference to a <see cref="MemoryBitmap"/> object that points to a fragment of an image in memory in the form of a segment of memory or Microsoft&#174; Windows&#174; bitmap.
            /// </returns>
            /// <param name="Image">
            /// <para>Specifies an image of <see cref="IMAGEINDEX"/> type.</para>
            /// </param>
            /// <param name="Rect">
            /// <para>Specifies area of image that will be gotten.</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void GetToMemory([In] IMAGEINDEX Image, [In] ref IPRORECT Rect, [Out] out MemoryBitmap MemoryBitmap) { MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.GetToMemory(Image, ref Rect)); }

            /// <summary>
            /// Transforms the source point of source image to the corresponding point (X,Y) on target image.
            /// </summary>
            /// <returns>
            /// Returns a <see cref="IPROPOINT"/> structure containing transformed point.
            /// </returns>
            /// <param name="SrcImage">
            /// <para>Source image. One of <see cref="IMAGEINDEX"/> enumeration constants.</para>
            /// </param>
            /// <param name="Point">
            /// <para>
            /// Source point of source image. Source point is in the coordinates of source image.
            /// This source point will be transformed to target coordinates.
            /// </para>
            /// </param>
            /// <param name="DstImage">
            /// <para>Target image. One of <see cref="IMAGEINDEX"/> enumeration constants.</para>
            /// </param>
            [SecuritySafeCritical]
            public IPROPOINT TransformCoordinates([In] IMAGEINDEX SrcImage, [In] ref IPROPOINT Point, [In] IMAGEINDEX DstImage) { 
                // Point is passed by reference, so the caller's structure goes to the COM call as
                // is. The transformed point is what this method returns.
                return pInterface.TransformCoordinates(SrcImage, ref Point, DstImage);
            }

            /// <summary>
            /// Determines whether the selected image is blank.
            /// </summary>
            /// <returns>Returns true if the selected image is blank, false otherwise.</returns>
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            public Boolean IsBlank() { 
                // Passed straight through. Exceptions from the engine propagate to the caller.
                return pInterface.IsBlank();
            }

            /// <summary>
            /// Analyzes the selected image for skew and determines the amount of rotation required to correct that skew.
            /// </summary>
            /// <remarks>
            /// If the function fails, it returns <see cref="IMG_ROTATE.IMG_ANGLE_0"/> and the <c>Slope</c> parameter, if specified, is not modified.
            /// </remarks>
            /// <returns>
            /// Returns a value of type <see cref="IMG_ROTATE"/> indicating whether the image needs to be rotated and, if so, by what amount. If the function fails, it returns <see cref="IMG_ROTATE.IMG_ANGLE_0"/>.
            /// </returns>
            /// <param name="Slope">
            /// Returns the angle in ten thousands of degree. Optional.
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public IMG_ROTATE DetectSkew([Out] out Int32 Slope) { 
                // Slope is an out parameter, so C# needs it assigned. The value comes from the COM
                // call, in ten-thousandths of a degree: for example, 12500 means 1.25 degrees.
                return pInterface.DetectSkew(out Slope);
            }

            /// <summary>
            /// Deskews an image at any arbitrary angle.
            /// </summary>
            /// <param name="Slope">
            /// Angle to correct image skew in ten thousands of degree.
            /// </param>
            [SecuritySafeCritical]
            public void Deskew([In] Int32 Slope) { pInterface.Deskew(Slope); }

            /// <summary>
            /// Removes speckles (little black dirt spots) from a image.
            /// </summary>
            /// <remarks>
            /// Only binary images are accepted. If image is not binary, exception is generated.
            /// </remarks>
            [SecuritySafeCritical]
            public void Despeckle() { pInterface.Despeckle(); }

            /// <summary>
            /// Inverts a specified rectangle (or any rectangle within it) in a image.
            /// </summary>
            /// <remarks>
            /// Only white rectangles can be inverted. Exception is generated if a black or colored rectangle is passed.
            /// </remarks>
            /// <param name="Rect">
            /// <para>Required. A <see cref="IPRORECT"/> structure to be inverted or a part of it</para>
            /// </param>
            [SecuritySafeCritical]
            public void Invert([In] ref IPRORECT Rect) { pInterface.Invert(ref Rect); }

            /// <summary>
            /// Performs rotation of a image by 90 degree.
            /// </summary>
            /// <param name="Rotation">
            /// <para>One of <see cref="IMG_ROTATE"/> enumeration constants that specifies the direction to rotate the image.</para>
            /// </param>
            [SecuritySafeCritical]
            public void Rotate([In] IMG_ROTATE Rotation) { pInterface.Rotate(Rotation); }

            /// <summary>
            /// Converts a grayscale image to a black-and-white image.
            /// </summary>
            /// <remarks>
            /// Conversion of a color image to a black-and-white one using self-adapting binarization algorithm, increases the rate of further OCR-recognition. It also decreases the file size of the image.
            /// </remarks>
            /// <param name="Conversion">
            /// <para>One of <see cref="IMG_CONVERSION"/> enumeration constants that specifies the method to convert the grayscale image.</para>
            /// </param>
            /// <param name="Brightness">
            /// <para>Specifies a brightness level intended for binarization of a grayscale image and should be within the range 1 and 100 inclusive. 1 is darkest, 100 is brightest. The method raises an error if this parameter is not specified.</para>
            /// <para>Optional.</para>
            /// </param>
            /// <param name="Threshold">
            /// <para>This parameter is used only for the <see cref="IMG_CONVERSION.IMG_CONVBW_THRESHOLD"/> and <see cref="IMG_CONVERSION.IMG_CONVBW_FIXED"/> methods</para>
            /// <para>and is ignored for other methods.</para>
            /// </param>
            /// <param name="ResolEnh">
            /// <para>This parameter specifies optional resolution enhancement from higher to lower.</para>
            /// <para>Optional.</para>
            /// </param>
            [SecuritySafeCritical]
            public void Convert2BW([In] IMG_CONVERSION Conversion, [In] [Optional] [DefaultParameterValue(50)] Int32 Brightness, [In] [Optional] [DefaultParameterValue(127)] Int32 Threshold, [In] [Optional] [DefaultParameterValue(IMG_RESENH.IMG_RESOL_NO)] IMG_RESENH ResolEnh) { pInterface.Convert2BW(Conversion, Brightness, Threshold, ResolEnh); }

            /// <summary>
            /// Displays the specified image or part of it to device content.
            /// </summary>
            /// <remarks>
            /// This method performs transformation * of image resolution. Device Context Thus size of SourceRect rectangle and size of DestRect rectangle can be different. The method can be used only for displaying image, for example it is very helpful for displaying the image in viewer window or editor. The method can be used, for example, to render the image to application window source image is rendered to memory bitmap (device independent) and then this memory bitmap is rendered to window.
            ///
            /// Device Context is first width color adapted to Device Context.
            /// </remarks>
            /// <param name="DC">
            /// <para>Handle of device content.</para>
            /// </param>
            /// <param name="SourceRect">
            /// <para>Rectangular area in image to be displayed.</para>
            /// </param>
            /// <param name="DestRect">
            /// <para>Target area (on the device context) where the image is to be displayed.</para>
            /// </param>
            /// <param name="Image">
            /// <para>One of the <see cref="IMAGEINDEX"/> enumeration constants that Specifies the image to be displayed.</para>
            /// <para>Optional.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference"),
              SuppressMessage("Microsoft.Interoperability", "CA1403:AutoDualInterfaceMembersMustBeDualVisible"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void Render([In] IntPtr DC, [In] IPRORECT SourceRect, [In] IPRORECT DestRect, [In] [Optional] [DefaultParameterValue(IMAGEINDEX.IMG_ORIGINALIMAGE)] IMAGEINDEX Image) { pInterface.Render(DC, SourceRect, DestRect, Image); }

            /// <summary>
            /// Renders source (original or converted) image to memory bitmap (device independent) with specified transformation.
            /// </summary>
            /// <remarks>
            /// This method performs transformation of image resolution. Thus size of <c>SourceRect</c> rectangle and size of <c>DestSize</c> rectangle can be different. The method can be used only for displaying image, for example it is very helpful for displaying the image in viewer window or editor.
            ///
            /// If <see cref="IMG_STRETCHMODE"/> parameter is set to <see cref="IMG_STRETCHMODE.IMG_STRETCH"/> and <see cref="IMG_LINEORDER"/> parameter is set to <see cref="IMG_LINEORDER.IMG_LO_UPBOTTOM"/>, resulting image strictly meets criteria of Microsoft&#174; Windows&#174; image: 4-byte align of each line and bottom-up line order. All other parameter combination (to provide more user-friendly behavior) produce resulting image, whose line order is always top-down.
            ///
            /// If image is rendered to device context, it is much more convenient and faster to use <see cref="Render"/> method. But the above mentioned features can be useful in other situations. For example, if association with device context is not needed, the method allows eliminating device context creation and releasing time.
            ///
            /// If image from the scanner is 2048 width dots, than during displaying it to device content or windows must be resized to window or device context size. Thus this function is usefull for working with images in windows applications.
            ///
            /// If image is rendered to memory bitmap with <see cref="IMG_STRETCHMODE.IMG_STRETCH"/>, it is much more convenient and faster to use <see cref="GetToMemory"/> method.
            /// </remarks>
            /// <returns>
            /// Returns a reference to a <see cref="MemoryBitmap"/> object containing the image in the form of segment of memory or Microsoft&#174; Windows&#174; bitmap.
            /// </returns>
            /// <param name="SourceRect">
            /// <para>Rectangle to be rendered.</para>
            /// </param>
            /// <param name="DestSize">
            /// <para>Size of rendered image to be place to buffer.</para>
            /// </param>
            /// <param name="Image">
            /// <para>Specifies the image to be displayed. One of the <see cref="IMAGEINDEX"/> enumeration constants.</para>
            /// <para>Optional.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void RenderToMemory([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In] [Optional] [DefaultParameterValue(IMAGEINDEX.IMG_ORIGINALIMAGE)] IMAGEINDEX Image, [Out] out MemoryBitmap MemoryBitmap) { MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.RenderToMemory(SourceRect, DestSize, Image)); }

            /// <summary>
            /// Retrieves the original source and the page number of the original image.
            /// </summary>
            /// <remarks>
            /// This method is applied only for original image.
            ///
            /// If image was uploaded directly by user (<see cref="LoadPictureFromFile"/> or <see cref="LoadPictureFromDC"/>), for it, the user can set the path/name of the image source and the page number.
            ///
            /// If image is given by scanner, it is normal situation for it to have empty source <c>Source</c>, i.e. if source equals to empty string after executing this method, this means that corresponding image comes from scanner.
            ///
            /// If image is given by page of document, page number <c>PageNamber</c> equals to <c>0</c>. If user loads image to document with page number different from <c>0</c>,
            /// this image becomes one of document's pages and after executing this method corresponding page number is returned..
            /// </remarks>
            /// <param name="Source">
            /// <para>Specified image source (full path/name of file). It can be empty string.</para>
            /// </param>
            /// <param name="PageNamber">
            /// <para>Specified page number in original image source file. For scanned image it is always 0. </para>
            /// </param>
            [SecuritySafeCritical]
            public void GetOrigin([Out] out String Source, [Out] out Int32 PageNamber) { pInterface.GetOrigin(out Source, out PageNamber); }

            /// <summary>
            /// Performs despeckling of image.
            /// </summary>
            /// <remarks>
            /// Direct call of this function causes image in memeory changing. Thus image cannot be saved before calling of this function.
            ///
            /// For conjunction with output documents it's necessary to execute this function before conversion of output document into an image, in opposite case only saving of edited image is possible.
            ///
            /// Executing of this function during recognition process doesn't change image in memory.
            /// </remarks>
            /// <param name="Rect">
            /// <para>Rect to be processed or Nothing for all image</para>
            /// </param>
            /// <param name="Method">
            /// <para>Despeckle method to use when despeckling. One of the <see cref="DESPECKLE_METHOD"/> enumeration constants.</para>
            /// </param>
            /// <param name="Level">
            /// <para>
            /// Despeckle strength. If <c>Method</c> parameter is set to <see cref="DESPECKLE_METHOD.DMM_SMALLSPECKLES"/>,
            /// this parameter sets the threshold below which all connected components will be erased. <c>Level</c> parameter belong to [0;1].
            /// </para>
            /// <para>
            /// If <c>Method</c> parameter is set to <see cref="DESPECKLE_METHOD.DMM_EREASEDOTS"/>, speckle size is also taken into account.
            /// </para>
            /// <para>
            /// If <c>Method</c> parameter is set to <see cref="DESPECKLE_METHOD.DMM_NPIXELS"/>, <c>Level</c> parameter indicates maximum number of pixels,
            /// below which all pixels will be deleted. More pixels may NOT be erased.
            /// </para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void DespeckleByMethod([In] ref IPRORECT Rect, [In] DESPECKLE_METHOD Method, [In] Int32 Level) { pInterface.DespeckleByMethod(ref Rect, Method, Level); }

            /// <summary>
            /// Detects and returns the regions of image that contain punch holes.
            /// </summary>
            /// <returns>
            /// Array of <see cref="IPRORECT"/> structures that contains coordinates of areas of image containing punch holes.
            /// </returns>
            /// <param name="ROIs">
            /// <para>Regions of image in which the holes should be looked for.</para>
            /// </param>
            /// <param name="MinDiameter">
            /// <para>Required. Specifies minimum punch hole diameter, in dpi.</para>
            /// </param>
            /// <param name="MaxDiameter">
            /// <para>Specifies maximum punch hole diameter, in dpi.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public IPRORECT[] DetectPunchHoles([In] IPRORECT[] ROIs, [In] Int32 MinDiameter, [In] Int32 MaxDiameter) { 
                // Returns the engine's array unchanged. Its length depends on how many holes the
                // engine finds, and it can be zero.
                return pInterface.DetectPunchHoles(ROIs, MinDiameter, MaxDiameter);
            }

            /// <summary>
            /// Performs removal of specified punch holes.
            /// </summary>
            /// <param name="Holes">
            /// <para>Array of <see cref="IPRORECT"/> structures containing rectangles of the holes to be removed.</para>
            /// </param>
            [SecuritySafeCritical]
            public void RemovePunchHoles([In] IPRORECT[] Holes) { pInterface.RemovePunchHoles(Holes); }

            /// <summary>
            /// Removes all black borders detected on the edges of image.
            /// </summary>
            /// <remarks>
            /// If your application needs to use both <see cref="RemovePunchHoles"/> and <see cref="RemoveBorders"/>, you should call the RemoveBorders method first and the RemovePunchHoles method second.
            /// </remarks>
            /// <param name="MaxWidth">
            /// <para>
            /// This parameter ignored by <see cref="RemoveBorders"/> method. (Use 0 for this ignored value and for compatibility with
            /// possible future changes of this method).<br></br><br></br>
            /// The <see cref="RemoveBorders"/> method determines automatically, how far the border extends into the image from each
            /// edge. If this distance in any direction is less than MaxWidth dpi, the border is removed.
            /// </para>
            /// </param>
            [SecuritySafeCritical]
            public void RemoveBorders([In] Int32 MaxWidth) { pInterface.RemoveBorders(MaxWidth); }

            /// <summary>
            /// Automatically cuts image with specified margins around white area.
            /// </summary>
            /// <remarks>
            /// In order to save result of this method, you must manually save processed image using available saving method (<see cref="Document.Save"/> or <see cref="Page.Save"/>), because exceutiuon of this method does not automatically change image saved in document.
            /// </remarks>
            /// <param name="LeftRightMargin">
            /// <para>The number of pixels that will not be cut on the left and on the right relatively to white area.</para>
            /// </param>
            /// <param name="TopBottomMargin">
            /// <para>The number of pixels that will not be cut on the top and on the bottom relatively to white area.</para>
            /// </param>
            /// <param name="Flags">
            /// <para>Zero or more of the predefined <c>AUTOCROP_FLAGS</c> flags.</para>
            /// </param>
            [SecuritySafeCritical]
            public void AutoCrop([In] Int32 LeftRightMargin, [In] Int32 TopBottomMargin, [In] Int32 Flags) { pInterface.AutoCrop(LeftRightMargin, TopBottomMargin, Flags); }

            /// <summary>
            /// Performs "black" erosion on image.
            /// </summary>
            /// <remarks>
            /// Erosion process - "narrowing" of black connected components; "black" erosion - changing of black color on white.
            ///
            /// When erosion on image is called, direct image is changed in memory. Images cannot be saved before executing of this function.
            ///
            /// To perform erosion without changing of direct image array you should use Render() and call above methods for output document (<c>RenderSource</c> is <c>Document</c>).
            /// </remarks>
            /// <param name="Type">
            /// <para>Erosion type. One of the <see cref="ERO_DIL_TYPE"/> enumeration constants</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            public void Erode([In] ERO_DIL_TYPE Type) { pInterface.Erode(Type); }

            /// <summary>
            /// Performs "black" dilation on image.
            /// </summary>
            /// <remarks>
            /// Dilation process - "thickening" of black connected components; "black" dilation - changing of white color on black.
            ///
            /// When dilation on image is called, direct image is changed in memory. Images cannot be saved before executing of this function.
            ///
            /// To perform dilation without changing of direct image array you should use Render() and call above methods for output document (<c>RenderSource</c> is <c>Document</c>).
            /// </remarks>
            /// <param name="Type">
            /// <para>Dilation type. One of the <see cref="ERO_DIL_TYPE"/> enumeration constants</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            public void Dilate([In] ERO_DIL_TYPE Type) { pInterface.Dilate(Type); }

            /// <summary>
            /// Converts image in memeory to other indexed/RGB format.
            /// </summary>
            /// <remarks>
            /// Selected image changes its format to specified one. All area out of additional alignment to multiple of 4 bytes is discarded.
            /// </remarks>
            /// <param name="BitsPerPixel">
            /// <para>New number of bits per pixel.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="Flags">
            /// <para>Zero or more <c>CONVERT_FLAGS</c> flags to specify how to convert the image.</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            public void Convert([In] Int32 BitsPerPixel, [In] Int32 Flags) { pInterface.Convert(BitsPerPixel, Flags); }

            /// <summary>
            /// Performs filling (with given color) of image area, closed by black border.
            /// </summary>
            /// <remarks>
            /// Currently, the method works with only indexed color images.
            ///
            /// The method does not raise errors, but won't be able to find a closed border if it is not black.
            /// </remarks>
            /// <param name="Rect">
            /// <para>Rectangle, whose area will serve as a limit for filling algorithm.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="Color">
            /// <para>Color to be used for filling in closed area.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="Flags">
            /// <para>Zero or more <c>FILLAREA_FLAGS</c> flag that specifies zone border and background colors.</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void Fill([In] ref IPRORECT Rect, [In] UInt32 Color, [In] FILLAREA_FLAGS Flags) { pInterface.Fill(ref Rect, Color, Flags); }

            /// <summary>
            /// Renders source (original or converted) image to memory bitmap with specified transformation.
            /// </summary>
            /// <returns>
            /// Returns a reference to a <see cref="MemoryBitmap"/> object containing the image in the form of segment of memory or Microsoft&#174; Windows&#174; bitmap.
            /// </returns>
            /// <param name="SourceRect">
            /// <para>Rectangle to be rendered.</para>
            /// </param>
            /// <param name="DestSize">
            /// <para>Size of rendered image to be place to buffer.</para>
            /// </param>
            /// <param name="Image">
            /// <para>Specifies the image to be displayed. One of the <see cref="IMAGEINDEX"/> enumeration constants.</para>
            /// </param>
            /// <param name="StretchMode">
            /// <para>Image stretch mode. One of the <see cref="IMG_STRETCHMODE"/> enumeration constants.</para>
            /// </param>
            /// <param name="LineOrder">
            /// <para>Target image scan direction. One of the <see cref="IMG_LINEORDER"/> enumeration constants.</para>
            /// </param>
            /// <param name="RGBOrder">
            /// <para>Target image RGB-order. One of the <see cref="IMG_RGBORDER"/> enumeration constants.</para>
            /// </param>
            /// <param name="Strict">
            /// <para>The resulting bitmap is strictly Windows bitmap format(bottom up). Used only for unpalettised bitmaps.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void RenderToMemoryByParams([In] IPRORECT SourceRect, [In] IPROSIZE DestSize, [In] IMAGEINDEX Image, [In] IMG_STRETCHMODE StretchMode, [In] IMG_LINEORDER LineOrder, [In] IMG_RGBORDER RGBOrder, [In] [MarshalAs(UnmanagedType.U1)] Boolean Strict, [Out] out MemoryBitmap MemoryBitmap) { MemoryBitmap = MemoryBitmapConverter.InterfaceToClass(pInterface.RenderToMemoryByParams(SourceRect, DestSize, Image, StretchMode, LineOrder, RGBOrder, Strict)); }

            /// <summary>
            /// Copies a rectangular block from source image to target image.
            /// </summary>
            /// <remarks>
            /// Does not raise errors if source and destination images have different sizes or resolutions.
            /// </remarks>
            /// <param name="RectTarget">
            /// <para>Rectangle in target image to be replaced.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="ImageSource">
            /// <para>Source image</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="RectSource">
            /// <para>Rectangle in source image to be overlayed.</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void Copy([In] ref IPRORECT RectTarget, [In] Image ImageSource, [In] ref IPRORECT RectSource) { pInterface.Copy(ref RectTarget, ImageUnwrapper.ClassToInterface(ImageSource), ref RectSource); }

            /// <summary>
            /// Copies a rectangular block from source image to target image, combining images using the specified logical operation.
            /// </summary>
            /// <remarks>
            /// Does not raise errors if images have different sizes or resolutions.
            /// Supported only for indexed type images.
            /// </remarks>
            /// <param name="RectTarget">
            /// <para>Target rectangle in target image.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="ImageSource">
            /// <para>Source image</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="RectSource">
            /// <para>Source rectangle in source image.</para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="Color">
            /// <para>Merge color</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")
            ]
            public void Merge([In] ref IPRORECT RectTarget, [In] Image ImageSource, [In] ref IPRORECT RectSource, [In] UInt32 Color) { pInterface.Merge(ref RectTarget, ImageUnwrapper.ClassToInterface(ImageSource), ref RectSource, Color); }

            /// <summary>
            /// Removes all horizontal and vertical lines in the specified rectangle and returns information aboud the lines.
            /// </summary>
            /// <remarks>
            /// When this method is called, the regions of image corresponding to horizontal and vertical lines are erased. The method accepts rectangle to look for a line in that rectangle. If no rectangle is specified, the lines are searched all over the image.
            ///
            /// Execution of this method changes image in memory. Thus after removing of lines the image cannot be saved. Besides images can not be saved if was executed <see cref="Despeckle"/>, <see cref="AutoCrop"/> or <see cref="RemoveBorders"/> over this image. If necessary to save modified image, you should save it before any mentioned method.
            ///
            /// It is particularly useful for deleting of IDC-like tables, when the columns "float" due to occasional table detection process errors. <see cref="RemoveLines"/> method allows preparing source image for conversion in this case.
            /// </remarks>
            /// <param name="Rect">
            /// <para>Rectangle bounding the zone for search or Nothing for all image</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void RemoveLines([In] ref IPRORECT Rect, [Out] out RemovedLines RemovedLines) { RemovedLines = RemovedLinesConverter.InterfaceToClass(pInterface.RemoveLines(ref Rect)); }

            /// <summary>
            /// Returns coordinates of preprinted zones of form.
            /// </summary>
            /// <returns>
            /// Returns an array of rectangles specifying coordinates of zones.
            /// </returns>
            /// <param name="Rect">
            /// <para>Optional parameter. A <see cref="IPRORECT"/> structure specifying page area where zones will be found. If not specified, whole image is searched for zones.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public IPRORECT[] LocateHandWriting([In] ref IPRORECT Rect) { 
                // Returns the array of rectangles exactly as the engine produced it.
                return pInterface.LocateHandWriting(ref Rect);
            }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack. An
            /// override must still reach one of the release methods, or the image reference is
            /// kept.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same COM reference and differ only in the debug write.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Frees the image's COM reference right away. Images can be large, so this avoids
            /// waiting for garbage collection. A repeat call is a no-op.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization, so the reference is freed on this
                // path.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released here.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Exposes properties and methods that manipulate Page statistics.
        /// </summary>
        /// <remarks>
        /// Statistics object is project dependable and <see cref="ImageLoadTime"/>, <see cref="RecognitionTime"/>, <see cref="FullRecognitionTime"/>, <see cref="PreprocTime"/> and <see cref="DecompTime"/> are not included in result, if they are not specified in output formatting. Statistics are applied only to input pages. This means that the statistics of pages that are “virtual” in terms of instance of (for example, pages of conversion to TXT output represented as RichTextFileOutputFile) is always 0.
        /// Time is measured in milliseconds. Resolution is about Timer.
        /// Statistics sums up time of OCR-recognition and working with files only. I.e. it does not include times needed for visualization (for example, time need for "Analyze" option) in its counting.
        /// Statistics are applied to previously recognized pages. That is if document was recognized and then changes of PagePaths are perfomed, the statistics will be the same. The same situation is with OutputFormattings. Therefore it is highly advisable to get statistics from document and page as soon as conversion/recognition is finished. Otherwise zero values of some statistics parameters ImageLoadTime, RecognitionTime, FullRecognitionTime, PreprocTime and DecompTime may not be included in results and if statistics is calculated later, new information with non zero values will be added to it. It may results in incorrect statistics values.
        /// Values of all statistics properties are returned cumulatively as an output of of all document recognition including recognition during pause and in manual mode. That means partial execution of instance of <see cref="Document.ToASCII"/> with statistics (e.g. in manual mode) will generate the same results as full execution of instance of <see cref="Document.ToASCII"/>.
        /// </remarks>
        public class Statistics : IproPlusClass, IDisposable {
            /// <summary>
            /// The only COM reference for the statistics object. Every counter and time getter
            /// reads through it live; nothing is cached in the wrapper.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal IStatistics pInterface;
            /// <summary>
            /// Untyped view for the base class. It is null after disposal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IStatistics. strStack starts as
            /// null.
            /// </summary>
            [SecuritySafeCritical]
            internal Statistics(Object p) { strStack = null; pInterface = (IStatistics)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release. It is idempotent because the field is cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release errors are swallowed so that disposal cannot throw.
                try {
                    // A single read of the field for the check and the release.
                    IStatistics pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // After this, reading any statistic throws NullReferenceException instead of
                // calling a released object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes strStack first if it has been set.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // By default strStack is null, so nothing is written.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are suppressed so that this path never throws.
                try {
                    // The checked reference and the released reference are the same.
                    IStatistics pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a second call does not release twice.
                pInterface = null;
            }

            /// <summary>
            /// Returns the total number of recognized characters.
            /// </summary>
            /// <remarks>
            /// This claculates c.a. the same number that returns instance of <see cref="Document.TotalCharCount"/> property
            /// </remarks>
            public Int32 CharNum { [SecuritySafeCritical] get { return pInterface.CharNum; } }

            /// <summary>
            /// Returns the total number ofrecognized words.
            /// </summary>
            /// <remarks>
            /// This calculates c.a. the same number that returns instance of <see cref="Document.TotalWordCount"/> property
            /// </remarks>
            public Int32 WordNum { [SecuritySafeCritical] get { return pInterface.WordNum; } }

            /// <summary>
            /// Returns the total number unrecognized characters.
            /// </summary>
            /// <remarks>
            /// This claculates c.a. the same number that returns instance of <see cref="Document.TotalBadCharCount"/> property
            /// </remarks>
            public Int32 RejectedCharNum { [SecuritySafeCritical] get { return pInterface.RejectedCharNum; } }

            /// <summary>
            /// Returns the total number of suspect words.
            /// </summary>
            /// <remarks>
            /// A suspect word is a word whose confidence level is too low, that is, it may contain incorrectly recognized characters. This calculates c.a. the same number that returns instance of <see cref="Document.TotalBadWordCount"/> property
            /// </remarks>
            public Int32 SuspectWordNum { [SecuritySafeCritical] get { return pInterface.SuspectWordNum; } }

            /// <summary>
            /// Returns the total number of recognized zones.
            /// </summary>
            /// <remarks>
            /// This calculates c.a. the same number that returns instance of <see cref="Document.TotalZoneCount"/> property
            /// </remarks>
            public Int32 ZoneNum { [SecuritySafeCritical] get { return pInterface.ZoneNum; } }

            /// <summary>
            /// Returns the total number of recognized forms tables.
            /// </summary>
            /// <remarks>
            /// This property returns a nonzero value only if the <see cref="Document"/> properties and methods or anything else didn't access the table zones.
            /// </remarks>
            public Int32 TableNum { [SecuritySafeCritical] get { return pInterface.TableNum; } }

            /// <summary>
            /// Returns the total number of graphics in the OCR-processed document.
            /// </summary>
            public Int32 GraphicsNum { [SecuritySafeCritical] get { return pInterface.GraphicsNum; } }

            /// <summary>
            /// Returns the time of recognition of a page.
            /// </summary>
            public Int32 RecognitionTime { [SecuritySafeCritical] get { return pInterface.RecognitionTime; } }

            /// <summary>
            /// Returns the time of loading a <see cref="Page"/> from a file.
            /// </summary>
            public Int32 ImageLoadTime { [SecuritySafeCritical] get { return pInterface.ImageLoadTime; } }

            /// <summary>
            /// Returns the time of overall <see cref="Page"/> recognition process.
            /// </summary>
            public Int32 FullRecognitionTime { [SecuritySafeCritical] get { return pInterface.FullRecognitionTime; } }

            /// <summary>
            /// Returns the time of treating the <see cref="Page"/> quality (by the PreProcessor).
            /// </summary>
            public Int32 PreprocTime { [SecuritySafeCritical] get { return pInterface.PreprocTime; } }

            /// <summary>
            /// Returns the time of structural adjustment (Page decomposition).
            /// </summary>
            public Int32 DecompTime { [SecuritySafeCritical] get { return pInterface.DecompTime; } }

            /// <summary>
            /// Returns reference to the <see cref="Engine"/> object.
            /// </summary>
            /// <param name="Engine">
            /// Returns a reference to the <see cref="Engine"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// Returns reference to the <see cref="Document"/> object.
            /// </summary>
            /// <param name="Document">
            /// Returns a reference to the <see cref="Document"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetDocument([Out] out Document Document) { Document = DocumentConverter.InterfaceToClass(pInterface.Document); }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releases the statistics COM reference now. It is safe to call more than once.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Represents a collection of UDItem objects.
        ///
        /// Scope: Document
        /// </summary>
        public class UDItems : IproPlusClass, IDisposable {
            /// <summary>
            /// COM reference for the item collection. Add, Remove and RemoveAll change the
            /// engine-side collection directly through it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal IUDItems pInterface;
            /// <summary>
            /// Untyped view for the base class. It is null after disposal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IUDItems. strStack starts as null.
            /// </summary>
            [SecuritySafeCritical]
            internal UDItems(Object p) { strStack = null; pInterface = (IUDItems)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release. It is idempotent because the field is cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release failures are ignored so that Dispose never throws.
                try {
                    // A single read of the field for the check and the release.
                    IUDItems pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Later calls on the collection fail with NullReferenceException instead of
                // reaching a released object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes strStack first when it is set.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // Writes nothing unless strStack has been set after construction.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are swallowed on this path.
                try {
                    // A single read keeps the check and the release on one reference.
                    IUDItems pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a second release cannot happen.
                pInterface = null;
            }

            /// <summary>
            /// Gets an enumerator for the <see cref="UDItems"/> collection.
            /// </summary>
            /// <returns>
            /// Enumerator object
            /// </returns>
            /// <example>
            /// <para>Here is an example that enumerates <see cref="UDItems"/> object using generic enumeration statement(For Each).</para>
            /// List all user-defined items and their attributes in console window:
            /// <code lang="VBScript">
            /// Dim items UDItems, item UDItem
            /// 
            ///     Set items = Document.Sections(0).UDItems
            /// 
            ///    For Each item In items
            ///      let msg = "Attribute:" &amp; item.Attribute &amp; " Value:" &amp; item.Value
            ///     WScript.Echo msg
            ///   Next
            /// </code>
            /// </example>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Names", "CA1716:IdentifiersShouldNotMatchKeywords"),
              SuppressMessage("Microsoft.Interoperability", "CA1402:AvoidOverloadsInComVisibleInterfaces"),
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")
            ]
            public IEnumerator GetEnumerator() { return new UDItemEnumerator(pInterface.GetEnumerator()); }

            /// <summary>
            /// Returns reference to the <see cref="UDItem"/> object that has the specified index from the <see cref="UDItems"/> object.
            /// </summary>
            /// <param name="Index">
            /// <para>An index of the user-defined item.</para>
            /// <para>For a collection whose Count property returns N, valid index numbers are 1 through N. Index can also take zero value representing zero user-defined item. In this case resulting UDItem object will be empty.</para> 
            /// </param>
            /// <param name="Item">
            /// Returns a reference to a <see cref="UDItem"/> object.
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")
            ]
            public void GetItem(Int32 Index, [Out] out UDItem Item) { Item = UDItemWrapper.InterfaceToClass(pInterface[Index]); }

            /// <summary>
            /// Gets a count of items in the <see cref="UDItems"/> collection. Read-only.
            /// </summary>
            public Int32 Count { [SecuritySafeCritical] get { return pInterface.Count; } }

            /// <summary>
            /// Returns a reference to the <see cref="Engine"/> object that was used to produce the collection.
            /// </summary>
            /// <param name="Engine">
            /// Returns a reference to an <see cref="Engine"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// Gets a value indicating new user-defined item index.
            /// </summary>
            public Int32 NewIndex { [SecuritySafeCritical] get { return pInterface.NewIndex; } }

            /// <summary>
            /// Adds new user-defined item to the <see cref="UDItems"/> collection.
            /// </summary>
            /// <returns>
            /// Returns the <see cref="UDItem"/> object in the collection.
            /// </returns>
            /// <param name="Item">
            /// <para>
            /// Name of an user-defined item.
            /// </para>
            /// <para>Required.</para>
            /// </param>
            /// <param name="Flag">
            /// <para>
            /// One of the <see cref="ITEMATTRIBUTE"/> enumeration constants that specifies
            /// whether item is confidential information.
            /// </para>
            /// <para>Optional.</para>
            /// </param>
            /// <example>
            /// The following code produces new user-defined item in <c>Document</c> which contains the pages with resulting image, and adds it to resulting item list.
            /// At the end of recognition it assigns document's user-defined list to the value of resulting item list.
            /// <code lang="VBScript">
            ///   Dim Items UDItems, item UDItem
            ///   
            ///   Set Items = Document.Sections(0).UDItems
            ///   Set item = Items.Add("1")We put "1".
            /// 
            ///   'After recognition:
            ///   Document.Sections(0).UDItems.RemoveAll
            ///   
            ///    For Each item In Items
            ///   	Document.Sections(0).UDItems.Add(item.Value)
            ///    Next
            /// </code></example>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void Add([In] String Item, [In] ITEMATTRIBUTE Flag, [Out] out UDItem UDItem) { UDItem = UDItemWrapper.InterfaceToClass(pInterface.Add(Item, Flag)); }

            /// <summary>
            /// Removes a user-defined item from the <see cref="UDItems"/> collection.
            /// </summary>
            /// <remarks>
            /// The collection is renumbered after removal.
            /// </remarks>
            /// <param name="Item">
            /// <para>
            /// The user-defined item or its index within the <see cref="UDItems"/> collection of the user-defined item to remove from the collection.
            /// </para>
            /// <para>For a collection whose Count property returns N, valid index numbers are 1 through N. </para>
            /// </param>
            /// <param name="Attribute">
            /// <para>
            /// One of the <see cref="ITEMATTRIBUTE"/> enumeration constants that specifies
            /// whether item is to be removed only if it has the same attribute.
            /// </para>
            /// <para>
            /// <see cref="ITEMATTRIBUTE.ITA_CONFIDENT"/> or <see cref="ITEMATTRIBUTE.ITA_NOTCONFIDENT"/> for removing item with the specified attribute only.
            /// </para>
            /// <para>Optional.</para>
            /// </param>
            /// <example>
            /// The following code removes information from those user-defined items that are not confidential and from the sorting items:
            /// <code lang="VBScript">
            /// Dim UDSection Section
            ///   Dim uditems UDItems
            ///   Dim uditem UDItem
            ///   For Each Section In ResultingDocument.Sections
            ///   	Set uditems = Section.UDItems
            ///   	For Each uditem In uditems
            ///   		uditems.Remove(uditem.Value)
            ///   	Next
            ///   	For Each uditem In uditems
            ///   		uditems.Remove(uditem.Value, ITA_NOTCONFIDENT)
            ///   	Next
            ///   Next
            /// </code></example>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Interoperability", "CA1403:AutoDualInterfaceMembersMustBeDualVisible"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void Remove([In] Object Item, [In] [Optional] [DefaultParameterValue(ITEMATTRIBUTE.ITA_NONE)] ITEMATTRIBUTE Attribute) { pInterface.Remove(UDItemUnwrapper.ObjectToObject(Item), Attribute); }

            /// <summary>
            /// Removes all items from the <see cref="UDItems"/> collection.
            /// </summary>
            /// <remarks>
            /// If there are no items in the collection, error will not be reported and method will complete successfully.
            /// </remarks>
            /// <example>
            /// The following code removes all user-defined items from resulting document and assigns to it user-defined items from current item list:
            /// <code lang="VBScript">
            /// Dim Items UDItems, item UDItem
            ///   
            ///   Set Items = ResultingDocument.Sections(0).UDItems
            ///   
            ///    ResultingDocument.Sections(0).UDItems.RemoveAll
            ///   
            ///    For Each item In Items
            ///   	ResultingDocument.Sections(0).UDItems.Add(item.Value)
            ///   Next
            /// </code>
            /// </example>
            [SecuritySafeCritical]
            public void RemoveAll() { pInterface.RemoveAll(); }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releases the collection's COM reference. Items already taken from it are separate
            /// wrappers, each with its own reference, and still need their own Dispose.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Represents a user-defined item object.
        /// </summary>
        public class UDItem : IproPlusClass, IDisposable {
            /// <summary>
            /// COM reference for a single item. Value and Attribute are read through it on every
            /// access.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IUDItem pInterface;
            /// <summary>
            /// Untyped view for the base class. It is null after disposal.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IUDItem. strStack starts as null.
            /// </summary>
            [SecuritySafeCritical]
            internal UDItem(Object p) { strStack = null; pInterface = (IUDItem)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release. It is idempotent because the field is cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release errors are swallowed so that disposal cannot throw.
                try {
                    // A single read of the field.
                    IUDItem pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // After this, Value and Attribute throw NullReferenceException instead of calling
                // a released object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes strStack first when it is set.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // Null by default, so nothing is written unless strStack is set.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are suppressed on this path.
                try {
                    // The checked reference is the one released.
                    IUDItem pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a second release cannot happen.
                pInterface = null;
            }

            /// <summary>
            /// Gets the user-defined item. Read-only.
            /// </summary>
            public String Value { [SecuritySafeCritical] get { return pInterface.Value; } }

            /// <summary>
            /// Gets the confidentiality data.
            /// </summary>
            /// <remarks>
            /// When the <see cref="Value"/> property is set, the new user-defined item is automatically created with the default ITA_NOTCONFIDENT attribute.
            ///
            /// From the user-defined item of another type you can get types <c>USERDEFEDINFO_TYPE.UIT_SORT</c> and <c>USERDEFEDINFO_TYPE.UIT_MEMO</c>.
            /// </remarks>
            public ITEMATTRIBUTE Attribute { [SecuritySafeCritical] get { return pInterface.Attribute; } }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releases the item's COM reference. It is safe to call more than once.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Represents a collection of UDSection objects.
        ///
        /// Scope: Document
        /// </summary>
        public class UDSections : IproPlusClass, IDisposable {
            /// <summary>
            /// COM reference for the section collection. Sections can be looked up by number or by
            /// name through it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal IUDSections pInterface;
            /// <summary>
            /// Untyped view for the base class. It is null after disposal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IUDSections. strStack starts as
            /// null.
            /// </summary>
            [SecuritySafeCritical]
            internal UDSections(Object p) { strStack = null; pInterface = (IUDSections)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release. It is idempotent because the field is cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release failures are ignored so that Dispose never throws.
                try {
                    // A single read of the field.
                    IUDSections pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Later calls fail with NullReferenceException instead of reaching a released
                // object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes strStack first when it is set.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // Nothing is written unless strStack has been set.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are swallowed on this path.
                try {
                    // The checked reference is the one released.
                    IUDSections pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a second release cannot happen.
                pInterface = null;
            }

            /// <summary>
            /// Gets an enumerator for the <see cref="UDSections"/> collection.
            /// </summary>
            /// <returns>
            /// Enumerator object
            /// </returns>
            /// <example>
            /// List all sections in console window:
            /// <code lang="VBScript">
            /// Dim Section UDSection
            /// For Each Section In ResultingDocument.Sections
            ///   WScript.Echo Section.Name
            ///   Next
            /// </code></example>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Names", "CA1716:IdentifiersShouldNotMatchKeywords"),
              SuppressMessage("Microsoft.Interoperability", "CA1402:AvoidOverloadsInComVisibleInterfaces"),
              SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")
            ]
            public IEnumerator GetEnumerator() { return new UDSectionEnumerator(pInterface.GetEnumerator()); }

            /// <summary>
            /// Returns reference to the <see cref="UDSection"/> object that has the specified index from the <see cref="UDSections"/> collection.
            /// </summary>
            /// <param name="Item">
            /// An index of the section. Index can be number or the name of the section.
            /// </param>
            /// <param name="Section">
            /// Returns a reference to a <see cref="UDSection"/> object.
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Interoperability", "CA1403:AutoDualInterfaceMembersMustBeDualVisible"),
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void GetItem(Object Item, [Out] out UDSection Section) { Section = UDSectionWrapper.InterfaceToClass(pInterface[Item]); }

            /// <summary>
            /// Gets a count of items in the <see cref="UDSections"/> collection.
            /// </summary>
            public Int32 Count { [SecuritySafeCritical] get { return pInterface.Count; } }

            /// <summary>
            /// Returns a reference to an object that represents the Engine.
            /// </summary>
            /// <param name="Engine">
            /// Returns an <see cref="Engine"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// Adds new section to the document.
            /// </summary>
            /// <returns>
            /// Returns the new <see cref="UDSection"/> object in the collection.
            /// </returns>
            /// <param name="NewSection">
            /// <para>The name of new section.</para>
            /// <para>Required.</para>
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")
            ]
            public void Add([In] String NewSection, [Out] out UDSection Section) { Section = UDSectionWrapper.InterfaceToClass(pInterface.Add(NewSection)); }

            /// <summary>
            /// Removes a user defined item from the <see cref="UDSections"/> collection.
            /// </summary>
            ///
            /// <param name="Item">
            /// <para>
            /// The user-defined item, its index, or its name within the <see cref="UDSections"/> collection of the user-defined item to remove from the collection.
            /// </para>
            /// <para>For a collection whose Count property returns N, valid index numbers are 1 through N. Index can also take zero value representing zero user-defined item. In this case resulting UDItem object will be empty.</para> 
            /// </param>
            [SecuritySafeCritical]
            [
              SuppressMessage("Microsoft.Interoperability", "CA1403:AutoDualInterfaceMembersMustBeDualVisible")
            ]
            public void Remove([In] Object Item) { pInterface.Remove(UDSectionUnwrapper.ObjectToObject(Item)); }

            /// <summary>
            /// Removes all sections from the <see cref="UDSections"/> collection.
            /// </summary>
            [SecuritySafeCritical]
            public void RemoveAll() { pInterface.RemoveAll(); }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releases the collection's reference. Sections already taken from it keep their own
            /// references and need their own Dispose.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// UDSection object corresponds to a section of verified form, i.e. a form, having special document sections defined by verification program. A section is an area of a form that can be significant or not from the point of view of user information (for example, it can be a barcode
        ///
        /// <see cref="Document"/> or <see cref="UDSections"/> collection.
        /// </summary>
        public class UDSection : IproPlusClass, IDisposable {
            /// <summary>
            /// COM reference for one section. Name is read through it on each access, and
            /// GetUDItems returns a new wrapper each time it is called.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            internal IUDSection pInterface;
            /// <summary>
            /// Untyped view for the base class. It is null after disposal.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal override Object IproPlusInterface { [SecuritySafeCritical] get { return pInterface; } }
            /// <summary>
            /// The cast throws if the object passed in is not an IUDSection. strStack starts as
            /// null.
            /// </summary>
            [SecuritySafeCritical]
            internal UDSection(Object p) { strStack = null; pInterface = (IUDSection)p; CDebugObjects.Debug(this); }

            /// <summary>
            /// Explicit release. It is idempotent because the field is cleared afterwards.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterface() {
                // Release errors are swallowed so that disposal cannot throw.
                try {
                    // A single read of the field.
                    IUDSection pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // After this, Name and the getters throw NullReferenceException instead of calling
                // a released object.
                pInterface = null;
            }

            /// <summary>
            /// Used when Dispose is called with false. It writes strStack first when it is set.
            /// </summary>
            [SecuritySafeCritical]
            private void ReleaseInterfaceOnFinalize() {
                // Null by default, so nothing is written unless strStack is set.
                if (strStack != null)
                    Debug.Write(strStack);

                // Exceptions are suppressed on this path.
                try {
                    // The checked reference is the one released.
                    IUDSection pLocal = pInterface;
                    if (pLocal != null)
                        Marshal.ReleaseComObject(pLocal);
                } catch (Exception) { }
                // Cleared so that a second release cannot happen.
                pInterface = null;
            }

            /// <summary>
            /// Gets the name of a section.
            /// </summary>
            public String Name { [SecuritySafeCritical] get { return pInterface.Name; } }

            /// <summary>
            /// Returns the collection of user-defined items.
            /// </summary>
            /// <param name="UDItems">
            /// Returns a reference to a <see cref="UDItems"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetUDItems([Out] out UDItems UDItems) { UDItems = UDItemsWrapper.InterfaceToClass(pInterface.UDItems); }

            /// <summary>
            /// Returns reference to the <see cref="Engine"/> object that is one level above the collection in the object model hierarchy.
            /// </summary>
            /// <param name="Engine">
            /// Returns an <see cref="Engine"/> object.
            /// </param>
            [SecuritySafeCritical]
            public void GetEngine([Out] out Engine Engine) { Engine = EngineConverter.InterfaceToClass(pInterface.Engine); }

            /// <summary>
            /// true means an explicit Dispose; false takes the path that also writes strStack.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing) {
                // Both branches release the same reference.
                if (disposing)
                    ReleaseInterface();
                else
                    ReleaseInterfaceOnFinalize();
            }

            /// <summary>
            /// Releases the section's reference. A UDItems wrapper returned from GetUDItems is not
            /// released by this call and needs its own Dispose.
            /// </summary>
            public void Dispose() {
                // Releases before suppressing finalization.
                this.Dispose(true);
                // Finalization is skipped because the reference has already been released.
                GC.SuppressFinalize(this);
            }
        }
}
