/*
 * Page is a thin managed proxy over one IPage COM object held in pInterface, which is the only
 * state it keeps. Getters, setters and actions pass straight through to the engine. COM objects
 * that come back go through the matching converter, and Document and Converter arguments go
 * through their unwrappers first. Equality and hashing read the engine's UniqueID, so two wrappers
 * over the same page compare equal. Dispose releases the COM reference and nulls the field, after
 * which every member throws a NullReferenceException.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Versioning;
using System.Security;
using __CA = System.Diagnostics.CodeAnalysis;

namespace Galtarix.OmniPageCSDK.IproPlus {
   /// <summary>
   /// Wraps one page of a document. Each member is forwarded to the IPage COM object, and the COM
   /// results are wrapped in managed classes.
   /// </summary>
   public class Page : IproPlusClass, IDisposable {
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IPage pInterface;
      [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
      internal override object IproPlusInterface {
         [SecuritySafeCritical]
         get {
            return this.pInterface;
         }
      }
      [SecuritySafeCritical]
      internal Page(object p) {
         // strStack starts as null. The finalize-time release writes it to debug output only if
         // something assigns it later.
         this.strStack = null;
         // The cast throws InvalidCastException at once if p does not implement IPage, so a wrong
         // object fails here rather than on the first member call.
         this.pInterface = (IPage)p;
         CDebugObjects.Debug(this);
      }
      [SecuritySafeCritical]
      private void ReleaseInterface() {
         try {
            // The field is read into a local before the null check, so the check and the release
            // act on the same reference.
            IPage iPage = this.pInterface;
            if (iPage != null) {
               Marshal.ReleaseComObject(iPage);
            }
         }
         catch (Exception) {
         }
         // The field is cleared even when ReleaseComObject threw and the exception was swallowed.
         // A second Dispose then finds null and does nothing.
         this.pInterface = null;
      }

      [SecuritySafeCritical]
      private void ReleaseInterfaceOnFinalize() {
         // The debug write happens before the release, so the recorded text is emitted even if the
         // release fails.
         if (this.strStack != null) {
            Debug.Write(this.strStack);
         }
         try {
            IPage iPage = this.pInterface;
            if (iPage != null) {
               Marshal.ReleaseComObject(iPage);
            }
         }
         catch (Exception) {
         }
         this.pInterface = null;
      }
      public int PageNumber {
         [SecuritySafeCritical]
         get {
            return this.pInterface.PageNumber;
         }
      }
      public bool Active {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.Active;
         }
      }
      public bool Preprocessed {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.Preprocessed;
         }
      }
      public bool Recognized {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.Recognized;
         }
      }
      [SecuritySafeCritical]
      public void GetImage(out Image Image) {
         // The engine's image object is not returned raw. It comes back through ImageConverter,
         // and the other Get methods below use their own converters the same way.
         Image = ImageConverter.InterfaceToClass(this.pInterface.Image);
      }
      [SecuritySafeCritical]
      public void GetUserZones(out UserZones UserZones) {
         UserZones = UserZonesConverter.InterfaceToClass(this.pInterface.UserZones);
      }
      [SecuritySafeCritical]
      public void GetOCRZones(out OCRZones OCRZones) {
         OCRZones = OCRZonesConverter.InterfaceToClass(this.pInterface.OCRZones);
      }
      [SecuritySafeCritical]
      public void GetStatistics(out Statistics Statistics) {
         Statistics = StatisticsConverter.InterfaceToClass(this.pInterface.Statistics);
      }
      [SecuritySafeCritical]
      public void GetEngine(out Engine Engine) {
         Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
      }
      [SecuritySafeCritical]
      public void GetDocument(out Document Document) {
         Document = DocumentConverter.InterfaceToClass(this.pInterface.Document);
      }
      public int FrameCount {
         [SecuritySafeCritical]
         get {
            return this.pInterface.FrameCount;
         }
      }
      [SecuritySafeCritical]
      public void Characters([In, Optional] object OCRZoneIndex, [In, Optional] object CellNumber, out Characters Characters) {
         Characters = CharactersConverter.InterfaceToClass(this.pInterface.Characters(OCRZoneIndex, CellNumber));
      }
      [SecuritySafeCritical]
      public IPROCHARACTER[] CharacterArray([In, Optional] object OCRZoneIndex, [In, Optional] object CellNumber) {
         // Unlike Characters, this returns the engine's IPROCHARACTER array directly, with no
         // wrapper class around the result.
         return this.pInterface.CharacterArray(OCRZoneIndex, CellNumber);
      }
      public bool Selected {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.Selected;
         }
         [SecuritySafeCritical]
         [param: MarshalAs(UnmanagedType.U1)]
         set {
            this.pInterface.Selected = value;
         }
      }
      public string Note {
         [SecuritySafeCritical]
         get {
            return this.pInterface.Note;
         }
         [SecuritySafeCritical]
         set {
            this.pInterface.Note = value;
         }
      }
      public bool FindAdditionalZones {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.FindAdditionalZones;
         }
         [SecuritySafeCritical]
         [param: MarshalAs(UnmanagedType.U1)]
         set {
            this.pInterface.FindAdditionalZones = value;
         }
      }
      [SecuritySafeCritical]
      public void SaveImage([In] string FileName, [In] IMF_FORMAT Format, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX IMAGEINDEX, [In, Optional, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Append) {
         // An omitted IMAGEINDEX is sent as (IMAGEINDEX)2 and an omitted Append as false. The
         // engine receives all four values as given.
         this.pInterface.SaveImage(FileName, Format, IMAGEINDEX, Append);
      }
      [SecuritySafeCritical]
      public void SaveImageArea([In] string FileName, [In] IMF_FORMAT Format, [In] ref IPRORECT Rect, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX IMAGEINDEX, [In, Optional, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Append) {
         // Rect is passed by ref with the same defaults as SaveImage. The engine reads the area to
         // save from it.
         this.pInterface.SaveImageArea(FileName, Format, ref Rect, IMAGEINDEX, Append);
      }
      [SecuritySafeCritical]
      public void RemoveLines(out RemovedLines RemovedLines) {
         // The engine's result is wrapped through RemovedLinesConverter before it is returned
         // through the out parameter.
         RemovedLines = RemovedLinesConverter.InterfaceToClass(this.pInterface.RemoveLines());
      }
      [SecuritySafeCritical]
      public void ImagePreprocess() {
         this.pInterface.ImagePreprocess();
      }
      [SecuritySafeCritical]
      public void ApplyPreprocessTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded) {
         this.pInterface.ApplyPreprocessTemplate(Name, Embedded);
      }
      [SecuritySafeCritical]
      public void ApplyZoneTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded) {
         this.pInterface.ApplyZoneTemplate(Name, Embedded);
      }
      [SecuritySafeCritical]
      public void ApplyFormTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded) {
         this.pInterface.ApplyFormTemplate(Name, Embedded);
      }
      [SecuritySafeCritical]
      public void SaveFormTemplate([In] string Name, [In, MarshalAs(UnmanagedType.U1)] bool Embedded) {
         this.pInterface.SaveFormTemplate(Name, Embedded);
      }
      [SecuritySafeCritical]
      public ZONETYPE RecommendUserZone([In] int x, [In] int y, out IPRORECT Rect) {
         // The zone type is the return value. The suggested rectangle for the point (x, y) comes
         // back through the out Rect.
         return this.pInterface.RecommendUserZone(x, y, out Rect);
      }
      [SecuritySafeCritical]
      public void LocateZones([In, Optional, DefaultParameterValue(0)] int Flags) {
         // An omitted Flags is sent as 0, and any other value is passed through unchanged.
         this.pInterface.LocateZones(Flags);
      }
      [SecuritySafeCritical]
      public void CreateFormTemplate() {
         this.pInterface.CreateFormTemplate();
      }
      [SecuritySafeCritical]
      public void Recognize() {
         this.pInterface.Recognize();
      }
      [SecuritySafeCritical]
      public void ConvertResults([In, Optional, DefaultParameterValue("")] string FileName, [In, Optional, DefaultParameterValue(null)] Converter Converter) {
         // FileName defaults to an empty string and Converter to null. The Converter wrapper is
         // unwrapped to its COM interface before the call.
         this.pInterface.ConvertResults(FileName, ConverterUnwrapper.ClassToInterface(Converter));
      }
      [SecuritySafeCritical]
      public void CDRemove([In] CD_TYPE Type, [In] string Name) {
         // The CD methods key stored data by a CD_TYPE and a name. CDCount and CDName let a caller
         // walk the names of one type by index.
         this.pInterface.CDRemove(Type, Name);
      }
      [SecuritySafeCritical]
      public int CDCount([In] CD_TYPE Type) {
         return this.pInterface.CDCount(Type);
      }
      [SecuritySafeCritical]
      public string CDName([In] CD_TYPE Type, [In] int Index) {
         return this.pInterface.CDName(Type, Index);
      }
      /// <summary>
      /// Data is passed as an object with no conversion, and CDGetData returns whatever object the
      /// engine hands back.
      /// </summary>
      [SecuritySafeCritical]
      public void CDSetData([In] CD_TYPE Type, [In] string Name, [In] object Data) {
         this.pInterface.CDSetData(Type, Name, Data);
      }
      [SecuritySafeCritical]
      public object CDGetData([In] CD_TYPE Type, [In] string Name) {
         return this.pInterface.CDGetData(Type, Name);
      }
      [SecuritySafeCritical]
      public void CopyPage([In] Document Document, [In, Optional] object PageIndex) {
         // The target Document wrapper is unwrapped to its interface. PageIndex is optional and
         // passed through, so the engine chooses the position when it is omitted.
         this.pInterface.CopyPage(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
      }
      [SecuritySafeCritical]
      public void MovePage([In] Document Document, [In, Optional] object PageIndex) {
         // MovePage uses the same unwrapping and optional PageIndex as CopyPage.
         this.pInterface.MovePage(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
      }
      [SecuritySafeCritical]
      public void DetectFillingMethod() {
         this.pInterface.DetectFillingMethod();
      }
      [SecuritySafeCritical]
      public void DetectDropoutColorWeights(out int WRed, out int WGreen, out int WBlue, [In] ref IPRORECT Rect, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX CSImgIndex) {
         // The three colour weights come back through the out parameters. Rect is passed by ref,
         // and CSImgIndex defaults to (IMAGEINDEX)2.
         this.pInterface.DetectDropoutColorWeights(out WRed, out WGreen, out WBlue, ref Rect, CSImgIndex);
      }
      [SecuritySafeCritical]
      public IPROFRAME GetFrameInfo([In] int Index, [In, Optional, DefaultParameterValue((IMAGEINDEX)2)] IMAGEINDEX Image) {
         // The frame is chosen by Index, and Image selects which image to read, with the same
         // (IMAGEINDEX)2 default as the other image methods.
         return this.pInterface.GetFrameInfo(Index, Image);
      }
      [SecuritySafeCritical]
      public void ConvertToDirectTXT([In] string FileName, [In] DTXTOUTPUTFORMATS Format) {
         this.pInterface.ConvertToDirectTXT(FileName, Format);
      }
      public bool KeepZoneOrder {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.KeepZoneOrder;
         }
         [SecuritySafeCritical]
         [param: MarshalAs(UnmanagedType.U1)]
         set {
            this.pInterface.KeepZoneOrder = value;
         }
      }
      public bool Bookmarked {
         [SecuritySafeCritical]
         [return: MarshalAs(UnmanagedType.U1)]
         get {
            return this.pInterface.Bookmarked;
         }
         [SecuritySafeCritical]
         [param: MarshalAs(UnmanagedType.U1)]
         set {
            this.pInterface.Bookmarked = value;
         }
      }
      public int State {
         [SecuritySafeCritical]
         get {
            // State is returned as a plain int, straight from the engine.
            return this.pInterface.State;
         }
      }
      public int UniqueID {
         [SecuritySafeCritical]
         get {
            return this.pInterface.UniqueID;
         }
      }
      [SecuritySafeCritical]
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool Equals(object obj) {
         // A null or a non-Page object gives false. Otherwise UniqueID is read through COM on both
         // wrappers. For example, two wrappers that both report UniqueID 7 compare equal. If
         // either wrapper has been disposed, the read throws.
         return !(obj is Page) ? false : ((Page)obj).UniqueID == this.UniqueID;
      }
      [SecuritySafeCritical]
      public override int GetHashCode() {
         // Hashing by UniqueID keeps the hash consistent with Equals. Each call asks the engine
         // again, so it throws once the wrapper is disposed.
         return this.UniqueID;
      }
      [SecuritySafeCritical]
      public void GetBackgroundZones(out BackgroundZones BackgroundZones) {
         // The background zones come back through BackgroundZonesConverter, in the same way as the
         // other zone collections.
         BackgroundZones = BackgroundZonesConverter.InterfaceToClass(this.pInterface.BackgroundZones);
      }
      public PREPROCINFO PreprocessInfo {
         [SecuritySafeCritical]
         get {
            return this.pInterface.PreprocessInfo;
         }
      }
      public LANGUAGES[] Language {
         [SecuritySafeCritical]
         get {
            return this.pInterface.Language;
         }
      }
      [SecuritySafeCritical]
      public string CheckFormTemplate() {
         return this.pInterface.CheckFormTemplate();
      }
      public DOCCLASSIFICATIONINFO[] ClassificationInfo {
         [SecuritySafeCritical]
         get {
            return this.pInterface.ClassificationInfo;
         }
      }
      [SecuritySafeCritical]
      public string GetClassificationProject(out int Confidence, out int ClassCount) {
         // The project name is the return value, and the confidence and class count come back
         // through the out parameters.
         return this.pInterface.GetClassificationProject(out Confidence, out ClassCount);
      }
      [SecuritySafeCritical]
      public string GetAppliedTemplate(out int Confidence, out int PageNumber) {
         // The template name is the return value. Confidence and the template's page number come
         // back through the out parameters.
         return this.pInterface.GetAppliedTemplate(out Confidence, out PageNumber);
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
         // With disposing true, only the COM reference is released. With false, the debug text is
         // written first and then the same release runs.
         if (disposing) {
            this.ReleaseInterface();
         }
         else {
            this.ReleaseInterfaceOnFinalize();
         }
      }
      public void Dispose() {
         // Finalization is suppressed because the COM reference has already been released.
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
