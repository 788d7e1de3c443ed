namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Threading;

    /// <summary>
    /// Document wrapper class that implements Document logic.
    /// Documents are the main objects of iProPlus. They contain all images and results. 
    /// Use the Engine object to create Documents and call Document.Open to fill an empty document with data.
    /// </summary>
    public class Document : IproPlusClass, IDisposable
    {
        /// <summary>
        /// IDocumentEvents client callback cookie. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 iCookieIDocumentEvents;
        /// <summary>
        /// IDocumentEvents client callback cookie reference count. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 iCookieIDocumentEventsRefCount;
        /// <summary>
        /// IDocumentEvents client callback class. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocumentEventsClass pIDocumentEventsClass;
        /// <summary>
        /// IDocumentCheckEvents client callback cookie. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 iCookieIDocumentCheckEvents;
        /// <summary>
        /// IDocumentCheckEvents client callback cookie reference count. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 iCookieIDocumentCheckEventsRefCount;
        /// <summary>
        /// IDocumentCheckEvents client callback class. (Connection point).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocumentCheckEventsClass pIDocumentCheckEventsClass;
        /// <summary>
        /// This is for internal use only. The wrapped COM object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocument pInterface;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentLoadedHandler pDocumentLoadedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentSavedHandler pDocumentSavedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClosedHandler pDocumentClosedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ThumbnailsChangedHandler pThumbnailsChangedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StatisticsChangedHandler pStatisticsChangedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TitleChangedHandler pTitleChangedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ZoningSettingsChangedHandler pZoningSettingsChangedHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CanContinueHandler pCanContinueHandler;
        /// <summary>
        /// Real event handler holder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CheckHandler pCheckHandler;

        /// <summary>
        /// This is for internal use only. The wrapped COM object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        /// <summary>
        /// This is used by the mechanisms of the encapsulating module internally. You are not supposed to call this method.
        /// </summary>
        [SecuritySafeCritical]
        internal Document( object p )
        {
            // The stack text is only written out if the wrapper is finalized without being
            // disposed. Clearing it here means nothing is written unless it is set elsewhere.
            strStack = null;
            // The cast throws InvalidCastException if the object does not implement IDocument, so
            // no wrapper is created around the wrong interface.
            pInterface = (IDocument)p;
            CDebugObjects.Debug( this );
            iCookieIDocumentEvents = 0;
            iCookieIDocumentEventsRefCount = 0;
            pDocumentLoadedHandler = null;
            pDocumentSavedHandler = null;
            pDocumentClosedHandler = null;
            pThumbnailsChangedHandler = null;
            pStatisticsChangedHandler = null;
            pTitleChangedHandler = null;
            pZoningSettingsChangedHandler = null;
            pCanContinueHandler = null;
            // Both event sinks are created up front but are connected only on the first
            // subscription, so a document with no listeners holds no connection point.
            pIDocumentEventsClass = new IDocumentEventsClass( this );
            iCookieIDocumentCheckEvents = 0;
            iCookieIDocumentCheckEventsRefCount = 0;
            pCheckHandler = null;
            pIDocumentCheckEventsClass = new IDocumentCheckEventsClass( this );
        }

        /// <summary>
        /// Frees the COM reference.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseComReference()
        {
            try
            {
                IDocument pLocal = pInterface;
                // ReleaseComObject drops the wrapper's reference to the engine document. Any
                // failure is ignored and the field is cleared anyway. After this, every member
                // that uses pInterface throws NullReferenceException.
                if (pLocal != null) Marshal.ReleaseComObject(pLocal);
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Frees the COM reference.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseComReferenceOnFinalize()
        {
            // On the finalizer path, the stack recorded for this object is written to debug output
            // before release, so an undisposed wrapper can be traced back to its creation.
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IDocument pLocal = pInterface;
                if (pLocal != null) Marshal.ReleaseComObject(pLocal);
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        #region Properties

        /// <summary>
        /// Retrieves the Engine object. This is a read-only property and the returned object is always the same object holding the iProPlus engine that created the Document object.
        /// </summary>
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
        }

        /// <summary>
        /// Specifies the file name of the document's file or sets the file name that should be used. This is a read-only property.
        /// </summary>
        public string FileName
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.FileName;
            }
        }

        /// <summary>
        /// Specifies whether the document has been modified or not. This is a read-only property.
        /// </summary>
        public bool Modified
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.Modified;
            }
        }

        /// <summary>
        /// Specifies the collection of pages in the document. This is a read-only property.
        /// </summary>
        [SecuritySafeCritical]
        public void GetPages(out Pages Pages)
        {
            Pages = PagesConverter.InterfaceToClass(pInterface.Pages);
        }

        /// <summary>
        /// Retrieves the page that is currently active in the document.
        /// </summary>
        [SecuritySafeCritical]
        public void GetActivePage(out Page ActivePage)
        {
            ActivePage = PageConverter.InterfaceToClass(pInterface.ActivePage);
        }

        /// <summary>
        /// Specifies the collection of all recognition languages. This is a read-only property.
        /// </summary>
        [SecuritySafeCritical]
        public void GetRecognitionLanguages(out RecognitionLanguages RecognitionLanguages)
        {
            RecognitionLanguages = RecognitionLanguagesConverter.InterfaceToClass(pInterface.RecognitionLanguages);
        }

        /// <summary>
        /// Retrieves the Barcode type object. 
        /// </summary>
        [SecuritySafeCritical]
        public void GetBarcodeTypes(out BarcodeTypes BarcodeTypes)
        {
            BarcodeTypes = BarcodeTypesConverter.InterfaceToClass(pInterface.BarcodeTypes);
        }

        /// <summary>
        /// Specifies the collection of all vertical dictionaries. This is a read-only property.
        /// </summary>
        [SecuritySafeCritical]
        public void GetVerticalDictionaries(out VerticalDictionaries VerticalDictionaries)
        {
            VerticalDictionaries = VerticalDictionariesConverter.InterfaceToClass(pInterface.VerticalDictionaries);
        }

        /// <summary>
        /// Specifies the workflow handler currently in use. This is a read-only property.
        /// </summary>
        [SecuritySafeCritical]
        public void GetWFHandler(out WFHandler WFHandler)
        {
            WFHandler = WFHandlerConverter.InterfaceToClass(pInterface.WFHandler);
        }

        /// <summary>
        /// Specifies the conversion mode used: binary or color.
        /// </summary>
        public IMG_CONVERSION Conversion
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Conversion;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Conversion = value;
            }
        }

        /// <summary>
        /// Specifies the brightness when importing image data.
        /// </summary>
        public int Brightness
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Brightness;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Brightness = value;
            }
        }

        /// <summary>
        /// Specifies the brightness threshold when importing image data. If brightness enhancement is enabled with (<see cref="IMG_ENHANCE.IENH_BRIGHTNESS"/>), 
        /// striped images (e.g. faxes which have been recorded with wide unexposed stripes) are corrected. 
        /// The brightness threshold can be used to neglect stripes with a certain width which contain only little unexposed stripes.
        /// </summary>
        public int BrightnessThreshold
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.BrightnessThreshold;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.BrightnessThreshold = value;
            }
        }

        /// <summary>
        /// Specifies the binarization mode when importing image data.
        /// </summary>
        public IMG_CONVERSION Binarization
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Binarization;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Binarization = value;
            }
        }

        /// <summary>
        /// Specifies the invert mode when importing image data.
        /// </summary>
        public IMG_INVERT Inversion
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Inversion;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Inversion = value;
            }
        }

        /// <summary>
        /// Specifies the resolution enhancement mode when importing image data. This only takes effect if a fax is loaded and the Fax Correction functionality is turned on.
        /// </summary>
        public IMG_RESENH ResEnhancement
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.ResEnhancement;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.ResEnhancement = value;
            }
        }

        /// <summary>
        /// Specifies whether fax correction shall be used when importing image data.
        /// </summary>
        public bool FaxCorrection
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.FaxCorrection;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.FaxCorrection = value;
            }
        }

        /// <summary>
        /// Specifies whether color images shall be down-sampled to grayscale when importing image data.
        /// </summary>
        public bool DownSample
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.DownSample;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.DownSample = value;
            }
        }

        /// <summary>
        /// Specifies the correction of the text orientation shall be used when importing image data.
        /// </summary>
        public IMG_ROTATE Rotation
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Rotation;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Rotation = value;
            }
        }

        /// <summary>
        /// Specifies whether speckle removal shall be used when importing image data.
        /// </summary>
        public bool DespeckleMode
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.DespeckleMode;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.DespeckleMode = value;
            }
        }

        /// <summary>
        /// Specifies the deskew method used when importing image data.
        /// </summary>
        public IMG_DESKEW Deskew
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Deskew;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Deskew = value;
            }
        }

        /// <summary>
        /// Specifies the slope up-to which text shall be corrected which has been scanned with a wrong skew when importing image data. The slope value is an internal value and may vary depending on the deskew mode.
        /// </summary>
        public int Slope
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Slope;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Slope = value;
            }
        }

        /// <summary>
        /// Specifies whether the result of an internal image decompression work as a result for the image data or whether the image shall be tested for text first before it shall be decompressed. It is assumed that the user knows what compression was used for the images.
        /// </summary>
        public IMG_DECOMP DecompMethod
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.DecompMethod;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.DecompMethod = value;
            }
        }

        /// <summary>
        /// Specifies whether shall be searched for non-gridded text also if a table has been found when using automatic page segmentation. Please note that the recognition time will be longer. See also <see cref="OmniPageCtlLib.ZONESELECTOR.TABLE_NONGRIDDED"/>.
        /// </summary>
        public bool NongriddedTableDetect
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.NongriddedTableDetect;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.NongriddedTableDetect = value;
            }
        }

        /// <summary>
        /// Specifies the column size threshold for automatic page segmentation. See also <see cref="OmniPageCtlLib.ZONESELECTOR.COLUMN_THRESH"/>.
        /// </summary>
        public int AutoZoning_Column
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.AutoZoning_Column;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.AutoZoning_Column = value;
            }
        }

        /// <summary>
        /// Specifies the table size threshold for automatic page segmentation. See also <see cref="OmniPageCtlLib.ZONESELECTOR.TABLE_THRESH"/>.
        /// </summary>
        public int AutoZoning_Table
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.AutoZoning_Table;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.AutoZoning_Table = value;
            }
        }

        /// <summary>
        /// Specifies the graphics size threshold for automatic page segmentation. See also <see cref="OmniPageCtlLib.ZONESELECTOR.GRAPHIC_THRESH"/>.
        /// </summary>
        public int AutoZoning_Graphics
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.AutoZoning_Graphics;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.AutoZoning_Graphics = value;
            }
        }

        /// <summary>
        /// Specifies whether form recognition shall be enabled when using automatic page segmentation. See also <see cref="OmniPageCtlLib.ZONESELECTOR.FORM_ON"/>.
        /// </summary>
        public bool AutoZoning_Form
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.AutoZoning_Form;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.AutoZoning_Form = value;
            }
        }

        /// <summary>
        /// Specifies whether the special fax recognition mode shall be enabled which will improve the recognition quality when double-scanned faxes will be recognized.
        /// </summary>
        public bool MORFax
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.MORFax;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.MORFax = value;
            }
        }

        /// <summary>
        /// Specifies the default filling strategy which will be used when filling zones that aren't already associated with a filling method.
        /// </summary>
        public FILLINGMETHOD DefaultFillingMethod
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.DefaultFillingMethod;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.DefaultFillingMethod = value;
            }
        }

        /// <summary>
        /// Specifies a language for the OCR-Filtering. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetRecogDict"/>.
        /// </summary>
        public string LanguagePlus
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.LanguagePlus;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.LanguagePlus = value;
            }
        }

        /// <summary>
        /// Specifies the FET type to be used fro filtering the recognized text.
        /// </summary>
        public CHR_FILTER Filter
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Filter;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Filter = value;
            }
        }

        /// <summary>
        /// Specifies additional information for the filters. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetRecogFilter"/>.
        /// </summary>
        public string FilterPlus
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.FilterPlus;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.FilterPlus = value;
            }
        }

        /// <summary>
        /// Specifies the current HNR mode. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetHNRSettings"/>.
        /// </summary>
        public HNR_STYLE HNRStyle
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.HNRStyle;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.HNRStyle = value;
            }
        }

        /// <summary>
        /// Specifies the box height of the HNR mode. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetHNRSettings"/>.
        /// </summary>
        public int HNRBoxHeight
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.HNRBoxHeight;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.HNRBoxHeight = value;
            }
        }

        /// <summary>
        /// Specifies the box width of the HNR mode. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetHNRSettings"/>.
        /// </summary>
        public int HNRBoxWidth
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.HNRBoxWidth;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.HNRBoxWidth = value;
            }
        }

        /// <summary>
        /// Specifies the box space of the HNR mode. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetHNRSettings"/>.
        /// </summary>
        public int HNRBoxSpace
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.HNRBoxSpace;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.HNRBoxSpace = value;
            }
        }

        /// <summary>
        /// Specifies whether the space characters blong to the HNR box. see <see cref="OmniPageCtlLib.OCRAUTOMATION.SetHNRSettings"/>.
        /// </summary>
        public bool HNRSpaceIncluded
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.HNRSpaceIncluded;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.HNRSpaceIncluded = value;
            }
        }

        /// <summary>
        /// Specifies the rm tradeoff. see <see cref="OmniPageCtlLib.OMRAUTOMATION.TradeOff"/>.
        /// </summary>
        public RMTRADEOFF TradeOff
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.TradeOff;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.TradeOff = value;
            }
        }

        /// <summary>
        /// Specifies the omr fill mode. see <see cref="OmniPageCtlLib.OMRAUTOMATION.Fill"/>.
        /// </summary>
        public bool OMRFill
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.OMRFill;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.OMRFill = value;
            }
        }

        /// <summary>
        /// Specifies the omr frame mode. see <see cref="OmniPageCtlLib.OMRAUTOMATION.Frame"/>.
        /// </summary>
        public OMR_FRAME OMRFrame
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.OMRFrame;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.OMRFrame = value;
            }
        }

        /// <summary>
        /// Specifies the omr sensitivity mode. see <see cref="OmniPageCtlLib.OMRAUTOMATION.Sensitivity"/>.
        /// </summary>
        public OMR_SENSE OMRSensitivity
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.OMRSensitivity;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.OMRSensitivity = value;
            }
        }

        /// <summary>
        /// Specifies whether shall be a spellcheck started when handling the HNR. See also section Spell Checking.
        /// </summary>
        public bool Check
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.Check;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.Check = value;
            }
        }

        /// <summary>
        /// Specifies whether the spellcheck shall perform autocorrection or not.
        /// </summary>
        public bool Correction
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.Correction;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.Correction = value;
            }
        }

        /// <summary>
        /// Specifies the current language used by the spellcheck and the correction interface.
        /// </summary>
        public LANGUAGES SpellLanguage
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.SpellLanguage;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.SpellLanguage = value;
            }
        }

        /// <summary>
        /// Specifies which OCR engine is used by default for OCR.
        /// </summary>
        public RECOGNITIONMODULE DefaultRecognitionModule
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.DefaultRecognitionModule;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.DefaultRecognitionModule = value;
            }
        }

        /// <summary>
        /// Specifies what is used in the OCR when a character was missing. Depracated, use ZoneProperties instead.
        /// </summary>
        public string MissingSymbol
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.MissingSymbol;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.MissingSymbol = value;
            }
        }

        /// <summary>
        /// Specifies what is used in the OCR when a character was rejected. Depracated, use ZoneProperties instead.
        /// </summary>
        public string RejectionSymbol
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.RejectionSymbol;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.RejectionSymbol = value;
            }
        }

        /// <summary>
        /// Specifies the window handle that is used to signal cancellation. The handle can be used to assign some client window which handles window messages. In response to the WM_REQUEST_CANCEL message the client may return 1 to stop the recognition. This is an alternative solution to using a thread for the recognition and use Engine.Shutdown in the parent thread to stop the recognition process. Methods of OmniPage which begin a lengthy operation will wait for a certain amount of time for messages and respond with WM_REQUEST_CANCEL if there's a client window for that document.
        /// </summary>
        public IntPtr WindowHandle
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.WindowHandle;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.WindowHandle = value;
            }
        }

        /// <summary>
        /// Specifies whether to look for header and footer zones when using automatic page segmentation.
        /// </summary>
        public bool LookForHeaderFooter
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.LookForHeaderFooter;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.LookForHeaderFooter = value;
            }
        }

        /// <summary>
        /// Specifies whether to look for hyperlink zones when using automatic page segmentation.
        /// </summary>
        public bool LookForHyperlinks
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.LookForHyperlinks;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.LookForHyperlinks = value;
            }
        }

        /// <summary>
        /// Specifies whether to keep the original image. Depracated, use ZoneProperties instead. see <see cref="OmniPageCtlLib.OCRAUTOMATION.KeepOriginalImage"/>.
        /// </summary>
        public bool KeepOriginalImage
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.KeepOriginalImage;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.KeepOriginalImage = value;
            }
        }

        /// <summary>
        /// Specifies the number of threads that are used for OCR on dual-core processors and multi-processor systems. Note that this property is a global setting and therefore affects all currently open documents. see <see cref="OmniPageCtlLib.OCRAUTOMATION.OCRThreadCount"/>.
        /// </summary>
        public int OCRThreadCount
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.OCRThreadCount;
            }
            [SecuritySafeCritical]
            set
            {
                // This value is global to the engine, so setting it through one document changes
                // the thread count for every open document.
                pInterface.OCRThreadCount = value;
            }
        }

        /// <summary>
        /// Specify whether or not you want the OCR engine to retain colors.
        /// </summary>
        public RETAINCOLOR RetainColors
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.RetainColors;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.RetainColors = value;
            }
        }

        /// <summary>
        /// Specifies whether to keep the internally created OCR image.
        /// </summary>
        public bool KeepOCRImage
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.KeepOCRImage;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.KeepOCRImage = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens a new document and loads image and result data. Either the extension of DocName or the DataType property determines the type of the file.
        /// A file with a valid OmniPage extension will cause all image and all result data to be loaded, other files will load the image only.
        /// </summary>
        [SecuritySafeCritical]
        public void Open([In]string DocName)
        {
            pInterface.Open(DocName);
        }

        /// <summary>
        /// Shuts the document down and frees the memory from image and result data. The document object is invalid after calling close and cannot be used anymore.
        /// </summary>
        [SecuritySafeCritical]
        public void Close()
        {
            // Close ends the engine document but does not release the COM reference or clear
            // pInterface. Call Dispose afterwards; members that reach the engine after Close may
            // fail there.
            pInterface.Close();
        }

        /// <summary>
        /// Saves the document.
        /// </summary>
        [SecuritySafeCritical]
        public void Save([In, Optional, MarshalAs(UnmanagedType.Struct)]object DocName)
        {
            pInterface.Save(DocName);
        }

        /// <summary>
        /// Resets the document's settings to their defaults.
        /// </summary>
        [SecuritySafeCritical]
        public void SetDefaults()
        {
            pInterface.SetDefaults();
        }

        /// <summary>
        /// Loads settings from a file. All settings that have been stored in an .opx file can be loaded or retrieved from the registry with this method. Loading only settings doesn't load any image or result data.
        /// </summary>
        [SecuritySafeCritical]
        public void LoadSettings([In]string SettingFile)
        {
            pInterface.LoadSettings(SettingFile);
        }

        /// <summary>
        /// Saves settings to a file. All settings that are stored in an .opx file can be saved or transferred to the registry with this method. Saving only settings doesn't save any image or result data.
        /// </summary>
        [SecuritySafeCritical]
        public void SaveSettings([In]string SettingFile)
        {
            pInterface.SaveSettings(SettingFile);
        }

        /// <summary>
        /// Clears all modification flags of the document and all pages.
        /// </summary>
        [SecuritySafeCritical]
        public void ClearModified()
        {
            pInterface.ClearModified();
        }

        /// <summary>
        /// Places an image to the end of the document. For zoning templates that contain an image preprocessing step, the preprocessing function will apply automatically.
        /// </summary>
        [SecuritySafeCritical]
        public void LoadImage([In, Optional, DefaultParameterValue("")]string FileName, [In, Optional, DefaultParameterValue(-1)]int InsertPos, [In, Optional, DefaultParameterValue(-1)]int IMAGEINDEX, out Page FirstPage)
        {
            // InsertPos and IMAGEINDEX default to -1 and FileName defaults to an empty string;
            // these values go to the engine unchanged. Only the first page added is returned.
            FirstPage = PageConverter.InterfaceToClass(pInterface.LoadImage(FileName, InsertPos, IMAGEINDEX));
        }

        /// <summary>
        /// Scans an image with the given scanner and inserts it into the document.
        /// </summary>
        [SecuritySafeCritical]
        public void ScanImage([In]Scanner UsedScanner, [In, Optional, DefaultParameterValue(-1)]int InsertPos, out Page FirstPage)
        {
            // The scanner wrapper is unwrapped to its COM interface before the call. What comes
            // back is the first page inserted.
            FirstPage = PageConverter.InterfaceToClass(pInterface.ScanImage(ScannerUnwrapper.ClassToInterface(UsedScanner), InsertPos));
        }

        /// <summary>
        /// Places a MemoryBitmap to the end of the document. Using this method the recognition engine can get images that are not loaded from a file or a scanner, e.g.images from digital cameras, temporary storages or memory buffers within an application. For zoning templates that contain an image preprocessing step, the preprocessing function will apply automatically.
        /// </summary>
        [SecuritySafeCritical]
        public void LoadBitmap([In]MemoryBitmap Bitmap, [In, Optional, DefaultParameterValue(-1)]int InsertPos, out Page Page)
        {
            Page = PageConverter.InterfaceToClass(pInterface.LoadBitmap(MemoryBitmapUnwrapper.ClassToInterface(Bitmap), InsertPos));
        }

        /// <summary>
        /// Saves the document's images to a new file.
        /// </summary>
        [SecuritySafeCritical]
        public void SaveImages([In]string FileName, [In]IMF_FORMAT Format, [In, Optional, MarshalAs(UnmanagedType.Struct)]object MultiPage, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Range, [In, Optional, MarshalAs(UnmanagedType.Struct)]object NumberingBase, [In, Optional, MarshalAs(UnmanagedType.Struct)]object NumberingDigits, [In, Optional, MarshalAs(UnmanagedType.Struct)]object IMAGEINDEX)
        {
            pInterface.SaveImages(FileName, Format, MultiPage, Range, NumberingBase, NumberingDigits, IMAGEINDEX);
        }

        /// <summary>
        /// Processes the pages (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void ImagePreprocess([In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.ImagePreprocess(Pages);
        }

        /// <summary>
        /// Specifies the preprocessing template (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void SetPreprocessTemplate([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded)
        {
            pInterface.SetPreprocessTemplate(Name, Embedded);
        }

        /// <summary>
        /// Gets the preprocessing template (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void GetPreprocessTemplate(out string Name, out bool Embedded)
        {
            pInterface.GetPreprocessTemplate(out Name, out Embedded);
        }

        /// <summary>
        /// Applies the preprocessing template to the supplied pages (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void ApplyPreprocessTemplate([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.ApplyPreprocessTemplate(Name, Embedded, Pages);
        }

        /// <summary>
        /// Locates the zones of the supplied pages using automatic page segmentation.
        /// </summary>
        [SecuritySafeCritical]
        public void LocateZones([In, Optional, DefaultParameterValue(0)]int Flags, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.LocateZones(Flags, Pages);
        }

        /// <summary>
        /// Imports from a binary stream the object stored in FileName. If results are imported, namespace CUSTOM_DATA is used (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void CDImport([In]CD_TYPE Type, [In]string Name, [In]string FileName)
        {
            pInterface.CDImport(Type, Name, FileName);
        }

        /// <summary>
        /// Exports the object stored in Type and Name into a binary stream. If results are exported, namespace CUSTOM_DATA is used (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void CDExport([In]CD_TYPE Type, [In]string Name, [In]string FileName)
        {
            pInterface.CDExport(Type, Name, FileName);
        }

        /// <summary>
        /// Removes the object stored in Type and Name from memory (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void CDRemove([In]CD_TYPE Type, [In]string Name)
        {
            pInterface.CDRemove(Type, Name);
        }

        /// <summary>
        /// Retrieves the number of objects stored in Type, passing a specified count of objects (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public int CDCount([In]CD_TYPE Type)
        {
            return pInterface.CDCount(Type);
        }

        /// <summary>
        /// Retrieves the name by a specified index (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public string CDName([In]CD_TYPE Type, [In]int Index)
        {
            return pInterface.CDName(Type, Index);
        }

        /// <summary>
        /// Saves object as Name. Allocates memory if necessary (legacy).
        /// If results are saved, namespace CUSTOM_DATA is used.
        /// </summary>
        [SecuritySafeCritical]
        public void CDSetData([In]CD_TYPE Type, [In]string Name, [In]object Data)
        {
            pInterface.CDSetData(Type, Name, Data);
        }

        /// <summary>
        /// Retrieves the object from memory as Name (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public object CDGetData([In]CD_TYPE Type, [In]string Name)
        {
            return pInterface.CDGetData(Type, Name);
        }

        /// <summary>
        /// Applies Zones to all or specified pages.
        /// </summary>
        [SecuritySafeCritical]
        public void ApplyZoneTemplate([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.ApplyZoneTemplate(Name, Embedded, Pages);
        }

        /// <summary>
        /// Applies a form template to all or specified pages.
        /// </summary>
        [SecuritySafeCritical]
        public void ApplyFormTemplate([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.ApplyFormTemplate(Name, Embedded, Pages);
        }

        /// <summary>
        /// Specifies a training data file for OCR.
        /// </summary>
        [SecuritySafeCritical]
        public void SetTrainingData([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded)
        {
            pInterface.SetTrainingData(Name, Embedded);
        }

        /// <summary>
        /// Retrieves the training data file used for OCR.
        /// </summary>
        [SecuritySafeCritical]
        public void GetTrainingData(out string Name, out bool Embedded)
        {
            pInterface.GetTrainingData(out Name, out Embedded);
        }

        /// <summary>
        /// Retrieves the last user dictionary used for recognition. SectionName is the section identifier of the user dictionary, i.e. path or ini file.
        /// </summary>
        [SecuritySafeCritical]
        public void GetUserDictionary(out string Name, out bool Embedded, [Optional]out object SectionName)
        {
            pInterface.GetUserDictionary(out Name, out Embedded, out SectionName);
        }

        /// <summary>
        /// Specifies the user dictionary file for recognition. SectionName is the section identifier of the user dictionary, i.e. path or ini file for a dictionary wrapper. This will only work with vertical dictionaries! The end-user can always overwrite the selection in the customized dictionary selection dialog. The section name can contain any information for the dictionary wrapper. For the default OmniPage dictionary wrapper this is a path to the dictionary folder or directory. For dictionary wrappers for directory service applications this may also be a region string for example.
        /// </summary>
        [SecuritySafeCritical]
        public void SetUserDictionary([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded, [In, Optional, MarshalAs(UnmanagedType.Struct)]object SectionName)
        {
            pInterface.SetUserDictionary(Name, Embedded, SectionName);
        }

        /// <summary>
        /// Recognizes the specified pages.
        /// </summary>
        [SecuritySafeCritical]
        public void Recognize([In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            pInterface.Recognize(Pages);
        }

        /// <summary>
        /// Converts OCR results into the target file format using a converter.
        /// </summary>
        [SecuritySafeCritical]
        public void ConvertResults([In, Optional, DefaultParameterValue("")]string FileName, [In, Optional, DefaultParameterValue(null)]Converter Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Pages)
        {
            // FileName defaults to an empty string and Converter to null; both are unwrapped and
            // passed to the engine as given.
            pInterface.ConvertResults(FileName, ConverterUnwrapper.ClassToInterface(Converter), Pages);
        }

        /// <summary>
        /// Executes a workflow (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void ExecuteWorkflow([In]string FileName)
        {
            pInterface.ExecuteWorkflow(FileName);
        }

        /// <summary>
        /// Specifies the dropout weights that are used to compute the brightness of a color during color dropout. The function must be called only when DCOLOR_OTHER is selected.
        /// </summary>
        [SecuritySafeCritical]
        public void SetDropoutColorWeights([In]int Red, [In]int Green, [In]int Blue)
        {
            pInterface.SetDropoutColorWeights(Red, Green, Blue);
        }

        /// <summary>
        /// Retrieves the dropout weights used to compute the brightness of a color while filtering the dropout color.
        /// </summary>
        [SecuritySafeCritical]
        public void GetDropoutColorWeights(out int Red, out int Green, out int Blue)
        {
            pInterface.GetDropoutColorWeights(out Red, out Green, out Blue);
        }

        /// <summary>
        /// Specifies the image used by the generic thumbnail provider. This function must be called before calling <see cref="IThumbnails.SetProvider"/>.
        /// </summary>
        [SecuritySafeCritical]
        public void SetThumbnailImgInfo([In]ImageInfo Info, [In]uint Color)
        {
            pInterface.SetThumbnailImgInfo(ImageInfoUnwrapper.ClassToInterface(Info), Color);
        }

        /// <summary>
        /// Retrieves the image used by the generic thumbnail provider.
        /// </summary>
        [SecuritySafeCritical]
        public void GetThumbnailImgInfo(out ImageInfo Info, out uint Color)
        {
            // The engine fills the raw interface first; it is wrapped only afterwards, so Info is
            // the managed wrapper and never the bare COM interface.
            IImageInfo pInfo;
            pInterface.GetThumbnailImgInfo(out pInfo, out Color);
            Info = ImageInfoConverter.InterfaceToClass(pInfo);
        }

        /// <summary>
        /// Evaluates the pictures.
        /// </summary>
        [SecuritySafeCritical]
        public void ProcessPages([In, Optional, MarshalAs(UnmanagedType.Struct)]object Images, [In, Optional, DefaultParameterValue("")]string OutputFileName, [In, Optional, DefaultParameterValue(null)]Converter Converter)
        {
            pInterface.ProcessPages(Images, OutputFileName, ConverterUnwrapper.ClassToInterface(Converter));
        }

        /// <summary>
        /// Specifies the zone template (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void SetZoneTemplate([In]string Name, [In, MarshalAs(UnmanagedType.U1)]bool Embedded)
        {
            pInterface.SetZoneTemplate(Name, Embedded);
        }

        /// <summary>
        /// Gets the zone template (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void GetZoneTemplate(out string Name, out bool Embedded)
        {
            pInterface.GetZoneTemplate(out Name, out Embedded);
        }

        /// <summary>
        /// Specifies the name of the temporary file that the document has been preprocessed into. Preprocessing is automatically carried out when a document is loaded and a template is given as an argument. This is a read-only property.
        /// </summary>
        public string WorkingFileName
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.WorkingFileName;
            }
        }

        /// <summary>
        /// Returns the name of the object stored by iProPlus of the given type and index in the arrays for object names and path and file names of loaded custom data objects (legacy).
        /// </summary>
        [SecuritySafeCritical]
        public void CDNameEx([In]CD_TYPE Type, [In]int Index, out string Name, out string FullPath)
        {
            pInterface.CDNameEx(Type, Index, out Name, out FullPath);
        }

        /// <summary>
        /// This property's setter is supposed to change the title of the document. The property might change again the next time a batch from KDMBatch.dll is being imported.
        /// </summary>
        public string Title
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Title;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Title = value;
            }
        }

        /// <summary>
        /// Specifies whether UI elements shall be used during recognition or not. These UI elements include dialogs when zoning or zones are invalid.
        /// </summary>
        [SecuritySafeCritical]
        public void EnableUIMode([In, MarshalAs(UnmanagedType.U1)]bool Enable)
        {
            pInterface.EnableUIMode(Enable);
        }

        /// <summary>
        /// This read/write property is for internal use only.
        /// </summary>
        public bool Active
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.Active;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.Active = value;
            }
        }

        /// <summary>
        /// Retrieves an object that supports saving, getting and deleting settings.
        /// </summary>
        [SecuritySafeCritical]
        public void GetSettingManager(out SettingManager SettingManager)
        {
            SettingManager = SettingManagerConverter.InterfaceToClass(pInterface.SettingManager);
        }

        /// <summary>
        /// Retrieves the unique, internal ID of the document. Can be used to tell documents apart.
        /// </summary>
        public int UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.UniqueID;
            }
        }

        /// <summary>
        /// Compares this document with another document and compares their UniqueID's.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // Two wrappers count as equal when their engine documents report the same UniqueID.
            // Both UniqueID reads go to the engine, so comparing a disposed wrapper throws.
            Document other = obj as Document;
            if (other == null) return false;
            return other.UniqueID == UniqueID;
        }

        /// <summary>
        /// Generates a hash code for the document.
        /// </summary>
        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            // The hash is UniqueID, so it matches Equals. It also makes a call into the engine and
            // fails once the wrapper is disposed.
            return UniqueID;
        }

        /// <summary>
        /// Specifies the current UI language used.
        /// </summary>
        public LANGUAGES UILang
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.UILang;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.UILang = value;
            }
        }

        /// <summary>
        /// Retrieves an object holding document statistics.
        /// </summary>
        [SecuritySafeCritical]
        public void GetStatistics(out Statistics Statistics)
        {
            Statistics = StatisticsConverter.InterfaceToClass(pInterface.Statistics);
        }

        /// <summary>
        /// Retrieves an object with machting search results.
        /// </summary>
        [SecuritySafeCritical]
        public void GetFindText([In]int Page, [In]int Position, [In]object WordList, [In]FINDTEXTFLAG Flags, [In]int WordEnvLen, out SearchText SearchText)
        {
            SearchText = SearchTextConverter.InterfaceToClass(pInterface.GetFindText(Page, Position, WordList, Flags, WordEnvLen));
        }

        /// <summary>
        /// Retrieves the document properties of the currently loaded image format.
        /// </summary>
        [SecuritySafeCritical]
        public string GetDocumentProperty([In]DOCUMENT_PROPERTY Type)
        {
            return pInterface.GetDocumentProperty(Type);
        }

        /// <summary>
        /// Sets the document properties of the currently loaded image format.
        /// </summary>
        [SecuritySafeCritical]
        public void SetDocumentProperty([In]DOCUMENT_PROPERTY Type, [In]string Value)
        {
            pInterface.SetDocumentProperty(Type, Value);
        }

        /// <summary>
        /// Specifies the internal zoning flags.
        /// </summary>
        public int ZoningFlags
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.ZoningFlags;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.ZoningFlags = value;
            }
        }

        /// <summary>
        /// Specifies whether to use legal pleading when zoning.
        /// </summary>
        public bool LegalPleading
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.LegalPleading;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.LegalPleading = value;
            }
        }

        /// <summary>
        /// Specifies whether to use single language detection when zoning.
        /// </summary>
        public bool SingleLanguageDetection
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.SingleLanguageDetection;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.SingleLanguageDetection = value;
            }
        }

        /// <summary>
        /// Cleans all buffers within the OCR engine. Be aware that use of this function could impact negatively the OCR performance.
        /// </summary>
        [SecuritySafeCritical]
        public void CleanBuffers()
        {
            pInterface.CleanBuffers();
        }

        /// <summary>
        /// Specifies whether to find bar zones when zoning.
        /// </summary>
        public bool FindBarZones
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.FindBarZones;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.FindBarZones = value;
            }
        }

        /// <summary>
        /// Specifies whether to find free form zones when zoning.
        /// </summary>
        public bool AutoZoning_FreeForm
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.AutoZoning_FreeForm;
            }
            [SecuritySafeCritical]
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                pInterface.AutoZoning_FreeForm = value;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs after all or only some pages of the document have been loaded and converted.
        /// </summary>
        public event DocumentLoadedHandler OnDocumentLoaded
        {
            [SecuritySafeCritical]
            add
            {
                // The delegate is updated before the sink is connected. Any event the engine fires
                // as soon as Advise returns therefore already sees this handler.
                pDocumentLoadedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // Unadvise lowers the shared count only when the handler was present and is
                // trimmed from the delegate.
                if (pDocumentLoadedHandler != (pDocumentLoadedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs after the document has been saved.
        /// </summary>
        public event DocumentSavedHandler OnDocumentSaved
        {
            [SecuritySafeCritical]
            add
            {
                pDocumentSavedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pDocumentSavedHandler != (pDocumentSavedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when a document has been closed.
        /// </summary>
        public event DocumentClosedHandler OnDocumentClosed
        {
            [SecuritySafeCritical]
            add
            {
                pDocumentClosedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pDocumentClosedHandler != (pDocumentClosedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when thumbnails of pages have been selected to be drawn with a generic thumbnail provider by the control.
        /// </summary>
        public event ThumbnailsChangedHandler OnThumbnailsChanged
        {
            [SecuritySafeCritical]
            add
            {
                pThumbnailsChangedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pThumbnailsChangedHandler != (pThumbnailsChangedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when the statistics of the document have changed.
        /// </summary>
        public event StatisticsChangedHandler OnStatisticsChanged
        {
            [SecuritySafeCritical]
            add
            {
                pStatisticsChangedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pStatisticsChangedHandler != (pStatisticsChangedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when the title of the document has changed.
        /// </summary>
        public event TitleChangedHandler OnTitleChanged
        {
            [SecuritySafeCritical]
            add
            {
                pTitleChangedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pTitleChangedHandler != (pTitleChangedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs when any of the zoning settings has changed.
        /// </summary>
        public event ZoningSettingsChangedHandler OnZoningSettingsChanged
        {
            [SecuritySafeCritical]
            add
            {
                pZoningSettingsChangedHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pZoningSettingsChangedHandler != (pZoningSettingsChangedHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs before recognition is about to start.
        /// </summary>
        public event CanContinueHandler OnCanContinue
        {
            [SecuritySafeCritical]
            add
            {
                pCanContinueHandler += value;
                Advise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount, pIDocumentEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pCanContinueHandler != (pCanContinueHandler -= value))
                    Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
            }
        }
        /// <summary>
        /// Occurs before iProPlus uses a word for HNR.
        /// </summary>
        public event CheckHandler OnCheck
        {
            [SecuritySafeCritical]
            add
            {
                // OnCheck is the only event on IDocumentCheckEvents, so it keeps its own cookie
                // and count, separate from the document events.
                pCheckHandler += value;
                Advise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount, pIDocumentCheckEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pCheckHandler != (pCheckHandler -= value))
                    Unadvise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount);
            }
        }
        #endregion

        #region Private Methods

        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref Int32 iCookie, ref Int32 iRefCount, object pEvents)
        {
            // Both Advise and Unadvise lock this same instance, so a subscribe racing an
            // unsubscribe on another thread cannot both see a zero cookie and connect the sink
            // twice, or disconnect it while a count is still held.
            Monitor.Enter(this);
            try
            {
                // One connection point cookie serves every event of one interface. The first
                // subscriber connects the sink and later subscribers only raise the count, so the
                // engine calls each sink once however many events are hooked.
                if (iCookie == 0)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
                    Guid riid = type.GUID;
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    // If Advise returns a zero cookie, the count stays unchanged and the next
                    // subscriber tries to connect again. If FindConnectionPoint or Advise throws,
                    // the exception leaves this method after the handler has already been added to
                    // its delegate, so that handler is held but never called.
                    connectionPoint.Advise(pEvents, out iCookie);
                    // The connection point is only needed to connect. Releasing it here drops the
                    // runtime callable wrapper's reference at once instead of waiting for
                    // finalization; the cookie alone is enough to disconnect later.
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    if (iCookie != 0) iRefCount = iRefCount + 1;
                }
                else
                    iRefCount = iRefCount + 1;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical]
        internal void Unadvise(Type type, ref Int32 iCookie, ref Int32 iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                // The sink is disconnected only when the last counted subscriber leaves. With a
                // count of 2, the first removal lowers it to 1 and the sink stays connected; the
                // second removal disconnects it and clears the cookie.
                if ((iCookie != 0) && (iRefCount == 1))
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
                    Guid riid = type.GUID;
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    connectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    // A zero cookie is what tells Advise to connect again, so the next
                    // subscription after the last removal reconnects the sink.
                    iCookie = 0;
                }
                // The count drops on every remove of a handler that was attached, so it returns
                // to zero together with the cookie.
                iRefCount = iRefCount - 1;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// When disposing is true, the caller's thread releases the reference; otherwise the
        /// finalizer path runs. Both clear pInterface. An explicit Dispose first unadvises the
        /// event sinks that are still connected.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Unadvise disconnects at a count of one, whatever number of handlers is still
                // attached.
                iCookieIDocumentEventsRefCount = iCookieIDocumentCheckEventsRefCount = 1;
                Unadvise(typeof(IDocumentEvents), ref iCookieIDocumentEvents, ref iCookieIDocumentEventsRefCount);
                Unadvise(typeof(IDocumentCheckEvents), ref iCookieIDocumentCheckEvents, ref iCookieIDocumentCheckEventsRefCount);
                ReleaseComReference();
            }
            else
            {
                ReleaseComReferenceOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The reference is already released, so finalization is suppressed to avoid a second
            // pass through the finalizer path.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Real event handler that has to handle all external events on this object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentEventsClass : CEventClass, IDocumentEvents
        {
            public Document pParent;

            [SecuritySafeCritical]
            public IDocumentEventsClass( Document pparent )
            {
                pParent = pparent;
            }

            [SecuritySafeCritical]
            public virtual void FireDocumentLoaded([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID)
            {
                // The delegate field is read again for each event, and GetInvocationList takes a
                // snapshot. Handlers added or removed while the loop runs do not change this pass.
                if ((pParent.pDocumentLoadedHandler != null))
                {
                    foreach (DocumentLoadedHandler handler in pParent.pDocumentLoadedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                // Every handler gets its own AddRef on the engine's document and
                                // its own wrapper. Each call to InterfaceToClass can therefore
                                // return a separate Document object for the same engine document;
                                // Equals and GetHashCode compare by UniqueID for that reason.
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID);
                            }
                            catch (Exception)
                            {
                                // An exception from one handler is swallowed, so it never reaches
                                // the engine through the COM call and the remaining handlers still
                                // run.
                            }
                }
                // This balances the reference the engine passed in with the event. It runs even
                // when there are no subscribers, so it must stay outside the handler check.
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireDocumentSaved([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID)
            {
                if ((pParent.pDocumentSavedHandler != null))
                {
                    foreach (DocumentSavedHandler handler in pParent.pDocumentSavedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireDocumentClosed([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID)
            {
                if ((pParent.pDocumentClosedHandler != null))
                {
                    foreach (DocumentClosedHandler handler in pParent.pDocumentClosedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireThumbnailsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In] Int32 Width, [In] Int32 Height, [In] UInt32 BackColor)
            {
                if ((pParent.pThumbnailsChangedHandler != null))
                {
                    foreach (ThumbnailsChangedHandler handler in pParent.pThumbnailsChangedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID, Width, Height, BackColor);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireStatisticsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID)
            {
                if ((pParent.pStatisticsChangedHandler != null))
                {
                    foreach (StatisticsChangedHandler handler in pParent.pStatisticsChangedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireTitleChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In] string Title)
            {
                if ((pParent.pTitleChangedHandler != null))
                {
                    foreach (TitleChangedHandler handler in pParent.pTitleChangedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID, Title);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireZoningSettingsChanged([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID)
            {
                if ((pParent.pZoningSettingsChangedHandler != null))
                {
                    foreach (ZoningSettingsChangedHandler handler in pParent.pZoningSettingsChangedHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
            [SecuritySafeCritical]
            public virtual void FireCanContinue([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 UniqueID, [In, Out, MarshalAs( UnmanagedType.Bool )] ref bool CanContinue)
            {
                if ((pParent.pCanContinueHandler != null))
                {
                    foreach (CanContinueHandler handler in pParent.pCanContinueHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                // CanContinue is passed by ref through every handler in order, so
                                // the last handler to write it decides the value returned to the
                                // engine. A handler that throws still leaves any value it wrote
                                // before throwing.
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), UniqueID, ref CanContinue);
                            }
                            catch (Exception)
                            {
                            }
                }
                // Like the other events, this releases the engine's document reference once,
                // whatever number of handlers ran.
                Release( Document );
            }
        
        }

        /// <summary>
        /// Real event handler that has to handle all external events on this object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentCheckEventsClass : CEventClass, IDocumentCheckEvents
        {
            public Document pParent;

            [SecuritySafeCritical]
            public IDocumentCheckEventsClass( Document pparent )
            {
                pParent = pparent;
            }

            [SecuritySafeCritical]
            public virtual void FireCheck([In, MarshalAs( UnmanagedType.Interface )] IDocument Document, [In] Int32 Page, [In] Int32 Zone, [In, Out] string Word, [In, Out] ref CHECKWORDRETURNCODE Opinion)
            {
                if ((pParent.pCheckHandler != null))
                {
                    foreach (CheckHandler handler in pParent.pCheckHandler?.GetInvocationList() ?? new Delegate[0])
                        if (handler != null)
                            try
                            {
                                // Opinion is shared by ref the same way, so the last handler that
                                // sets it wins. Word is passed by value to the handlers, so
                                // changing it inside a handler is not sent back to the engine.
                                handler(DocumentConverter.InterfaceToClass(AddRef(Document) as IDocument), Page, Zone, Word, ref Opinion);
                            }
                            catch (Exception)
                            {
                            }
                }
                Release( Document );
            }
        
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Handler for the <see cref="OnCanContinue"/> event.
        /// </summary>
        public delegate void CanContinueHandler(Document Document, int UniqueID, ref bool CanContinue);

        /// <summary>
        /// Handler for the <see cref="OnCheck"/> event.
        /// </summary>
        public delegate void CheckHandler(Document Document, int Page, int Zone, string Word, ref CHECKWORDRETURNCODE Opinion);

        /// <summary>
        /// Handler for the <see cref="OnDocumentClosed"/> event.
        /// </summary>
        public delegate void DocumentClosedHandler(Document Document, int UniqueID);

        /// <summary>
        /// Handler for the <see cref="OnDocumentLoaded"/> event.
        /// </summary>
        public delegate void DocumentLoadedHandler(Document Document, int UniqueID);

        /// <summary>
        /// Handler for the <see cref="OnDocumentSaved"/> event.
        /// </summary>
        public delegate void DocumentSavedHandler(Document Document, int UniqueID);

        /// <summary>
        /// Handler for the <see cref="OnStatisticsChanged"/> event.
        /// </summary>
        public delegate void StatisticsChangedHandler(Document Document, int UniqueID);

        /// <summary>
        /// Handler for the <see cref="OnThumbnailsChanged"/> event.
        /// </summary>
        public delegate void ThumbnailsChangedHandler(Document Document, int UniqueID, int Width, int Height, uint BackColor);

        /// <summary>
        /// Handler for the <see cref="OnTitleChanged"/> event.
        /// </summary>
        public delegate void TitleChangedHandler(Document Document, int UniqueID, string Title);

        /// <summary>
        /// Handler for the <see cref="OnZoningSettingsChanged"/> event.
        /// </summary>
        public delegate void ZoningSettingsChangedHandler(Document Document, int UniqueID);

        #endregion
    }
}
