/*
 * Exposes the engine's scanner collection COM object as a managed class: most members forward
 * straight to the IScanners interface, and results that are COM objects come back wrapped by the
 * converter classes. Scanner events arrive through a connection point on that interface and land
 * on the nested sink class. The sink reads the handler fields of its parent and calls each
 * attached handler. Advise and Unadvise share a cookie and a handler count, so one subscription
 * serves all three events. Dispose must run while pInterface is still set, because unadvising
 * needs it to find the connection point.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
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
using System.Threading;
using __CA = System.Diagnostics.CodeAnalysis;

namespace Galtarix.OmniPageCSDK.IproPlus {
   /// <summary>
   /// Wraps the engine's scanner collection COM object and forwards each member to it. All three
   /// events share one connection-point subscription, which is advised once and kept while any
   /// handler is attached.
   /// </summary>
   public class Scanners : IproPlusClass, IDisposable {
      /// <summary>
      /// Handlers get the collection built by ScannersConverter from the event's COM argument.
      /// </summary>
      public delegate void SettingsLoadedHandler(Scanners Scanners);
      /// <summary>
      /// ErrorCode is the value the COM event supplied, passed on unchanged.
      /// </summary>
      public delegate void ScanWizardFinishedHandler(Scanners Scanners, int ErrorCode);
      public delegate void SelectionChangedHandler(Scanners Scanners, Scanner Scanner);
      /// <summary>
      /// Cookie returned by the connection point for IScannersEvents. Zero means no subscription is
      /// active.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
      internal int iCookieIScannersEvents;
      /// <summary>
      /// Number of event handlers attached across all three events. The subscription is dropped
      /// only when this falls from one.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
      internal int iCookieIScannersEventsRefCount;
      /// <summary>
      /// The sink object is created once in the constructor, and that same instance is passed to
      /// every Advise call.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IScannersEventsClass pIScannersEventsClass;
      /// <summary>
      /// Set in the constructor and cleared on release, so after Dispose every forwarding member
      /// dereferences null and throws NullReferenceException.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IScanners pInterface;
      /// <summary>
      /// Each handler field holds the multicast delegate the sink reads when its event fires, and
      /// is null while no handler is attached.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ScanWizardFinishedHandler pScanWizardFinishedHandler;
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SettingsLoadedHandler pSettingsLoadedHandler;
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SelectionChangedHandler pSelectionChangedHandler;
      [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal override object IproPlusInterface {
         [SecuritySafeCritical]
         get {
            return this.pInterface;
         }
      }
      /// <summary>
      /// The cast throws InvalidCastException if p does not implement IScanners. No subscription is
      /// made here; the first handler added triggers Advise.
      /// </summary>
      [SecuritySafeCritical]
      internal Scanners(object p) {
         this.strStack = null;
         this.pInterface = (IScanners)p;
         CDebugObjects.Debug(this);
         this.iCookieIScannersEvents = 0;
         this.iCookieIScannersEventsRefCount = 0;
         this.pScanWizardFinishedHandler = null;
         this.pSettingsLoadedHandler = null;
         this.pSelectionChangedHandler = null;
         // The sink keeps a reference to this instance, so its fire methods see handlers added
         // after construction.
         this.pIScannersEventsClass = new IScannersEventsClass(this);
      }
      /// <summary>
      /// Any exception from the release is swallowed and the field is cleared, so a second call
      /// finds nothing to release.
      /// </summary>
      [SecuritySafeCritical]
      private void ReleaseInterface() {
         try {
            IScanners iScanners = this.pInterface;
            if (iScanners != null) {
               Marshal.ReleaseComObject(iScanners);
            }
         }
         catch (Exception) {
         }
         this.pInterface = null;
      }

      [SecuritySafeCritical]
      private void ReleaseInterfaceOnFinalize() {
         // The stored stack text is written to debug output only on the finalizer path.
         if (this.strStack != null) {
            Debug.Write(this.strStack);
         }
         try {
            IScanners iScanners = this.pInterface;
            if (iScanners != null) {
               Marshal.ReleaseComObject(iScanners);
            }
         }
         catch (Exception) {
         }
         this.pInterface = null;
      }
      [SecuritySafeCritical]
      public IEnumerator GetEnumerator() {
         // The enumerator wraps the native enumerator, so every item is produced as a managed
         // Scanner.
         return new ScannerEnumerator(this.pInterface.GetEnumerator());
      }
      /// <summary>
      /// A null wrapper comes back only if InterfaceToClass returns one; a bad index or name fails
      /// inside the COM call.
      /// </summary>
      [SecuritySafeCritical]
      public void GetItem(object Item, out Scanner Scanner) {
         // Item is passed through untyped, so the COM side decides whether it is an index or a
         // name.
         Scanner = ScannerConverter.InterfaceToClass(this.pInterface[Item]);
      }
      public int Count {
         [SecuritySafeCritical]
         get {
            return this.pInterface.Count;
         }
      }
      public SCCFG_LOC ConfigFileLocation {
         [SecuritySafeCritical]
         get {
            return this.pInterface.ConfigFileLocation;
         }
         [SecuritySafeCritical]
         set {
            this.pInterface.ConfigFileLocation = value;
         }
      }
      [SecuritySafeCritical]
      public void GetEngine(out Engine Engine) {
         Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
      }
      /// <summary>
      /// Callers that omit arguments get the given application name, an hWnd of IntPtr.Zero and a
      /// synchronous run; Asynchronously crosses to COM as a one-byte boolean.
      /// </summary>
      [SecuritySafeCritical]
      public void ScannerWizard([In, Optional, DefaultParameterValue("IproPlus v16.0")] string ApplicationName, [In, Optional] IntPtr hWnd, [In, Optional, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Asynchronously) {
         this.pInterface.ScannerWizard(ApplicationName, hWnd, Asynchronously);
      }
      [SecuritySafeCritical]
      public void LoadSettings([In] string FileName) {
         this.pInterface.LoadSettings(FileName);
      }
      [SecuritySafeCritical]
      public void SaveSettings([In] string FileName) {
         this.pInterface.SaveSettings(FileName);
      }
      /// <summary>
      /// Width and Height are filled by the COM call for the given paper format.
      /// </summary>
      [SecuritySafeCritical]
      public void GetPaperSize([In] RSDPP PaperFormat, out int Width, out int Height) {
         this.pInterface.GetPaperSize(PaperFormat, out Width, out Height);
      }
      [SecuritySafeCritical]
      public void Selected([In, Optional, DefaultParameterValue(null)] SettingManager Setting, out Scanner Scanner) {
         // A null Setting is unwrapped and passed on as is, and the COM side picks what that
         // means.
         Scanner = ScannerConverter.InterfaceToClass(this.pInterface.Selected(SettingManagerUnwrapper.ClassToInterface(Setting)));
      }
      /// <summary>
      /// The property is write-only; the value is only ever sent to the COM object.
      /// </summary>
      public string CustomerID {
         [SecuritySafeCritical]
         set {
            this.pInterface.CustomerID = value;
         }
      }
      /// <summary>
      /// Each add and remove also counts the shared subscription. Removing a handler that was never
      /// added leaves the count alone.
      /// </summary>
      public event ScanWizardFinishedHandler OnScanWizardFinished {
         [SecuritySafeCritical]
         add {
            // Adding the same handler twice raises the count twice, so it takes two removals
            // before the count drops for it. For example, with two OnSettingsLoaded handlers and
            // one OnSelectionChanged handler the count is 3.
            this.pScanWizardFinishedHandler += value;
            this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
         }
         [SecuritySafeCritical]
         remove {
            // Removing the last handler leaves the field null, which differs from the old
            // delegate, so that removal is counted too.
            if (this.pScanWizardFinishedHandler != (this.pScanWizardFinishedHandler -= value))
               this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
         }
      }
      public event SettingsLoadedHandler OnSettingsLoaded {
         [SecuritySafeCritical]
         add {
            this.pSettingsLoadedHandler += value;
            this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
         }
         [SecuritySafeCritical]
         remove {
            if (this.pSettingsLoadedHandler != (this.pSettingsLoadedHandler -= value))
               this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
         }
      }
      public event SelectionChangedHandler OnSelectionChanged {
         [SecuritySafeCritical]
         add {
            this.pSelectionChangedHandler += value;
            this.Advise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount, this.pIScannersEventsClass);
         }
         [SecuritySafeCritical]
         remove {
            if (this.pSelectionChangedHandler != (this.pSelectionChangedHandler -= value))
               this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
         }
      }
      [SecuritySafeCritical, EditorBrowsable(EditorBrowsableState.Never)]
      internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents) {
         // Locking on this instance makes Advise and Unadvise run one at a time, so the cookie and
         // count change together.
         Monitor.Enter(this);
         try {
            // Only the first counted add looks up the connection point by the event interface's
            // GUID and subscribes; later adds only raise the count.
            if (iCookie == 0) {
               IConnectionPoint ptCP = null;
               Guid riid = type.GUID;
               ((IConnectionPointContainer)this.pInterface).FindConnectionPoint(ref riid, out ptCP);
               // The connection point is released right after advising, because the cookie alone
               // is enough to unadvise later.
               ptCP.Advise(pEvents, out iCookie);
               if (Marshal.IsComObject(ptCP)) Marshal.ReleaseComObject(ptCP);
               // The count rises only when a nonzero cookie came back. A zero cookie leaves the
               // state unchanged, and the next add tries to subscribe again.
               if (iCookie != 0) {
                  iRefCount++;
               }
            }
            else {
               iRefCount++;
            }
         }
         finally {
            Monitor.Exit(this);
         }
      }
      [SecuritySafeCritical, EditorBrowsable(EditorBrowsableState.Never)]
      internal void Unadvise(Type type, ref int iCookie, ref int iRefCount) {
         Monitor.Enter(this);
         try {
            // Only the last counted handler disconnects. From a count of 3, two removals just
            // lower it to 2 and then 1, and the third unadvises before the count reaches 0.
            if ((iCookie != 0) && (iRefCount == 1)) {
               IConnectionPoint ptCP = null;
               Guid riid = type.GUID;
               ((IConnectionPointContainer)this.pInterface).FindConnectionPoint(ref riid, out ptCP);
               ptCP.Unadvise(iCookie);
               if (Marshal.IsComObject(ptCP)) Marshal.ReleaseComObject(ptCP);
               // Resetting the cookie lets the next Advise subscribe again.
               iCookie = 0;
            }
            // The count is lowered on both paths, including the one that disconnected.
            iRefCount--;
         }
         finally {
            Monitor.Exit(this);
         }
      }
      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
         if (disposing) {
            // Unadvise disconnects at a count of one, whatever number of handlers is still attached.
            this.iCookieIScannersEventsRefCount = 1;
            this.Unadvise(typeof(IScannersEvents), ref this.iCookieIScannersEvents, ref this.iCookieIScannersEventsRefCount);
            // The interface is released only after unadvising, since Unadvise needs pInterface to
            // reach the connection point.
            this.ReleaseInterface();
         }
         else {
            // The finalizer path releases the interface without unadvising, and it leaves the
            // cookie and count as they are.
            this.ReleaseInterfaceOnFinalize();
         }
      }
      public void Dispose() {
         this.Dispose(true);
         // After an explicit dispose the finalizer has no work left, so it is suppressed.
         GC.SuppressFinalize(this);
      }
      /// <summary>
      /// The sink passed to the connection point; the engine calls its Fire methods, which turn the
      /// COM arguments into managed wrappers for the handlers.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      internal class IScannersEventsClass : CEventClass, IScannersEvents {
         public Scanners pParent;
         [SecuritySafeCritical]
         public IScannersEventsClass(Scanners pparent) {
            this.pParent = pparent;
         }
         [SecuritySafeCritical]
         public virtual void FireScanWizardFinished(IScanners Scanners, int ErrorCode) {
            if (this.pParent.pScanWizardFinishedHandler != null) {
               // Invokes each handler separately and swallows its exceptions. A failing handler
               // therefore skips none of the others and sends no exception back into the COM
               // caller.
               Delegate[] invocationList = this.pParent.pScanWizardFinishedHandler?.GetInvocationList() ?? new Delegate[0];
               for (int i = 0; i < invocationList.Length; i++) {
                  Delegate handler = invocationList[i];
                  if (handler != null) {
                     try {
                        ((ScanWizardFinishedHandler)handler)(ScannersConverter.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners), ErrorCode);
                     }
                     catch (Exception) {
                     }
                  }
               }
            }
            // Releases the reference held for the incoming argument. This runs even when no
            // handler is attached.
            CEventClass.Release(Scanners);
         }
         [SecuritySafeCritical]
         public virtual void FireSettingsLoaded(IScanners Scanners) {
            if (this.pParent.pSettingsLoadedHandler != null) {
               // The invocation list is copied once, so handlers added or removed during this call
               // do not change the current round.
               Delegate[] invocationList = this.pParent.pSettingsLoadedHandler?.GetInvocationList() ?? new Delegate[0];
               for (int i = 0; i < invocationList.Length; i++) {
                  Delegate handler = invocationList[i];
                  if (handler != null) {
                     try {
                        ((SettingsLoadedHandler)handler)(ScannersConverter.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners));
                     }
                     catch (Exception) {
                     }
                  }
               }
            }
            // The incoming COM argument is released even when no handler is attached.
            CEventClass.Release(Scanners);
         }
         [SecuritySafeCritical]
         public virtual void FireSelectionChanged(IScanners Scanners, IScanner Scanner) {
            if (this.pParent.pSelectionChangedHandler != null) {
               // Each handler is called on its own, with its exceptions swallowed, in the same way
               // as in FireScanWizardFinished.
               Delegate[] invocationList = this.pParent.pSelectionChangedHandler?.GetInvocationList() ?? new Delegate[0];
               for (int i = 0; i < invocationList.Length; i++) {
                  Delegate handler = invocationList[i];
                  if (handler != null) {
                     try {
                        ((SelectionChangedHandler)handler)(ScannersConverter.InterfaceToClass(CEventClass.AddRef(Scanners) as IScanners), ScannerConverter.InterfaceToClass(CEventClass.AddRef(Scanner) as IScanner));
                     }
                     catch (Exception) {
                     }
                  }
               }
            }
            // Both incoming COM arguments are released after the handlers have run.
            CEventClass.Release(Scanners);
            // The Scanner argument is released even when no handler ran or a handler threw.
            CEventClass.Release(Scanner);
         }
      }
   }
}
