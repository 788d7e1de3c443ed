/*
 * Wraps a COM IDocuments collection. Members forward to pInterface; returned interfaces become
 * Document and Engine wrappers through converter classes, and Remove converts its argument before
 * passing it on. All nine events share one connection-point subscription and one count. Each add
 * stores the handler in its delegate field and calls Advise, which connects the nested
 * IDocumentsEventsClass sink on the first call and otherwise raises the count. Each remove that
 * changes a list calls Unadvise, which disconnects on the last subscription. Dispose closes any
 * open subscription before it releases the COM object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;

namespace Galtarix.OmniPageCSDK.IproPlus
{
  /// <summary>
  /// Owns pInterface: after Dispose, pInterface is null and Marshal.ReleaseComObject has been
  /// called on its wrapper.
  /// </summary>
  public class Documents : IproPlusClass, IDisposable
  {
    /// <summary>
    /// Cookie returned by IConnectionPoint.Advise for the IDocumentsEvents connection. A value of 0
    /// means no connection is open, and both Advise and Unadvise test for it before using the
    /// connection point.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal int iCookieIDocumentsEvents;
    /// <summary>
    /// Counts subscriptions across all nine events together, not per event: one handler on
    /// OnDocumentAdded plus one on OnDocumentClosed gives 2. Advise raises it, Unadvise lowers it,
    /// and Unadvise disconnects only when it is 1.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int iCookieIDocumentsEventsRefCount;
    /// <summary>
    /// The single sink object, built in the constructor, that Advise hands to the connection point.
    /// Its Fire methods read the handler fields below through pParent.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.IDocumentsEventsClass pIDocumentsEventsClass;
    /// <summary>
    /// The wrapped COM collection. Every public member goes through it, and both release helpers
    /// set it to null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IDocuments pInterface;
    /// <summary>
    /// Multicast delegates behind the events. Each stays null while no handler is attached, and
    /// that null is what each Fire method tests first.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal Documents.DocumentAddedHandler pDocumentAddedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.DocumentRemovedHandler pDocumentRemovedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.DocumentClosedHandler pDocumentClosedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.WaitForUIModeHandler pWaitForUIModeHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.EnterUIModeHandler pEnterUIModeHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.LeaveUIModeHandler pLeaveUIModeHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.DocumentActivatedHandler pDocumentActivatedHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal Documents.DocumentTitleChangedHandler pDocumentTitleChangedHandler;
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Documents.DocumentChangedHandler pDocumentChangedHandler;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal override object IproPlusInterface
    {
      [SecuritySafeCritical] get { return this.pInterface; }
    }

    /// <summary>
    /// The cast to IDocuments throws InvalidCastException when p does not implement it, while a
    /// null p just gives a null pInterface. Cookie and count start at 0, so the first event add
    /// performs the connect.
    /// </summary>
    [SecuritySafeCritical]
    internal Documents(object p)
    {
      this.strStack = null;
      this.pInterface = (IDocuments) p;
      CDebugObjects.Debug(this);
      this.iCookieIDocumentsEvents = 0;
      this.iCookieIDocumentsEventsRefCount = 0;
      this.pDocumentAddedHandler = null;
      this.pDocumentRemovedHandler = null;
      this.pDocumentClosedHandler = null;
      this.pWaitForUIModeHandler = null;
      this.pEnterUIModeHandler = null;
      this.pLeaveUIModeHandler = null;
      this.pDocumentActivatedHandler = null;
      this.pDocumentTitleChangedHandler = null;
      this.pDocumentChangedHandler = null;
      // Made once here, so every Advise call passes the same sink and its pParent always points at
      // this instance.
      this.pIDocumentsEventsClass = new Documents.IDocumentsEventsClass(this);
    }

    /// <summary>
    /// Used by Dispose(true). It calls Marshal.ReleaseComObject, ignores any exception from it,
    /// then clears pInterface. If pInterface is already null it returns at once, so a second call
    /// does nothing.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterface()
    {
      try
      {
        IDocuments interfacePtr = this.pInterface;
        if (interfacePtr == null)
          return;
        Marshal.ReleaseComObject(interfacePtr);
      }
      catch (Exception)
      {
      }
      this.pInterface = null;
    }

    /// <summary>
    /// Does the same release as ReleaseInterface and is used on the non-disposing path. It first
    /// writes strStack to debug output when strStack is set; the constructor clears it. It does not
    /// unadvise the event connection.
    /// </summary>
    [SecuritySafeCritical]
    private void ReleaseInterfaceOnFinalize()
    {
      if (this.strStack != null)
        Debug.Write(this.strStack);
      try
      {
        IDocuments interfacePtr = this.pInterface;
        if (interfacePtr == null)
          return;
        Marshal.ReleaseComObject(interfacePtr);
      }
      catch (Exception)
      {
      }
      this.pInterface = null;
    }

    /// <summary>
    /// Each call asks the COM collection for a new enumerator and wraps it in DocumentEnumerator.
    /// </summary>
    [SecuritySafeCritical]
    public IEnumerator GetEnumerator()
    {
      return (IEnumerator) new DocumentEnumerator(this.pInterface.GetEnumerator());
    }

    /// <summary>
    /// Index goes unchanged to the COM indexer, which decides what range is valid; the result comes
    /// back through DocumentConverter.
    /// </summary>
    [SecuritySafeCritical]
    public void GetItem(int Index, out Document Document)
    {
      Document = DocumentConverter.InterfaceToClass(this.pInterface[Index]);
    }

    public int Count
    {
      // Read from the COM object on every access; nothing is cached here.
      [SecuritySafeCritical] get { return this.pInterface.Count; }
    }

    /// <summary>
    /// The new document comes back through the out parameter as a wrapper that DocumentConverter
    /// builds from the COM result.
    /// </summary>
    [SecuritySafeCritical]
    public void Add(out Document Document)
    {
      Document = DocumentConverter.InterfaceToClass(this.pInterface.Add());
    }

    [SecuritySafeCritical]
    public void Remove([In] object Item)
    {
      // Item is converted by DocumentUnwrapper.ObjectToObject before the COM call receives it.
      this.pInterface.Remove(DocumentUnwrapper.ObjectToObject(Item));
    }

    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
      Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
    }

    public ACTIVEDOCMODE ActiveDocumentMode
    {
      [SecuritySafeCritical] get { return this.pInterface.ActiveDocumentMode; }
      [SecuritySafeCritical] set { this.pInterface.ActiveDocumentMode = value; }
    }

    /// <summary>
    /// Looks the document up by the ID given, not by position; the COM result is wrapped the same
    /// way as in GetItem.
    /// </summary>
    [SecuritySafeCritical]
    public void ItemByUniqueID([In] int UniqueID, out Document Document)
    {
      Document = DocumentConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(UniqueID));
    }

    /// <summary>
    /// Every add, even of a handler already in the list or of null, raises the shared count through
    /// Advise. Trace: two adds on any of the events give count 2. Removing one leaves the count at
    /// 1 with the connection open. Removing the other disconnects and sets the cookie back to 0.
    /// </summary>
    public event Documents.DocumentAddedHandler OnDocumentAdded
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentAddedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        // The handler is taken out before Unadvise runs. A remove for a handler that was never
        // added leaves the list as it was and the shared count alone.
        if (this.pDocumentAddedHandler != (this.pDocumentAddedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    public event Documents.DocumentRemovedHandler OnDocumentRemoved
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentRemovedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        // Same pattern as OnDocumentAdded. The left operand of != is read before the -=
        // assignment, so the test compares the list before removal with the list after it.
        if (this.pDocumentRemovedHandler != (this.pDocumentRemovedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pDocumentClosedHandler and the shared cookie and
    /// count.
    /// </summary>
    public event Documents.DocumentClosedHandler OnDocumentClosed
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentClosedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pDocumentClosedHandler != (this.pDocumentClosedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pWaitForUIModeHandler.
    /// </summary>
    public event Documents.WaitForUIModeHandler OnWaitForUIMode
    {
      [SecuritySafeCritical]
      add
      {
        this.pWaitForUIModeHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pWaitForUIModeHandler != (this.pWaitForUIModeHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Handlers receive Stop by reference; FireEnterUIMode passes the one variable to them in turn.
    /// </summary>
    public event Documents.EnterUIModeHandler OnEnterUIMode
    {
      [SecuritySafeCritical]
      add
      {
        this.pEnterUIModeHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pEnterUIModeHandler != (this.pEnterUIModeHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pLeaveUIModeHandler.
    /// </summary>
    public event Documents.LeaveUIModeHandler OnLeaveUIMode
    {
      [SecuritySafeCritical]
      add
      {
        this.pLeaveUIModeHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pLeaveUIModeHandler != (this.pLeaveUIModeHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pDocumentActivatedHandler.
    /// </summary>
    public event Documents.DocumentActivatedHandler OnDocumentActivated
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentActivatedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pDocumentActivatedHandler != (this.pDocumentActivatedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pDocumentTitleChangedHandler.
    /// </summary>
    public event Documents.DocumentTitleChangedHandler OnDocumentTitleChanged
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentTitleChangedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pDocumentTitleChangedHandler != (this.pDocumentTitleChangedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Same add and remove pattern, backed by pDocumentChangedHandler.
    /// </summary>
    public event Documents.DocumentChangedHandler OnDocumentChanged
    {
      [SecuritySafeCritical]
      add
      {
        this.pDocumentChangedHandler += value;
        this.Advise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount, this.pIDocumentsEventsClass);
      }
      [SecuritySafeCritical]
      remove
      {
        if (this.pDocumentChangedHandler != (this.pDocumentChangedHandler -= value))
          this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
      }
    }

    /// <summary>
    /// Runs under a lock on this instance, so its cookie test and count update cannot interleave
    /// with Unadvise. Only a call that finds the cookie at 0 looks up the connection point by the
    /// GUID of type and connects pEvents. Later calls only raise iRefCount.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SecuritySafeCritical]
    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
    {
      Monitor.Enter(this);
      try
      {
        if (iCookie == 0)
        {
          IConnectionPoint ppCP = null;
          // The cast throws if pInterface is not a connection point container, and
          // FindConnectionPoint is keyed by the interface GUID taken from type.
          IConnectionPointContainer pointContainer = (IConnectionPointContainer) this.pInterface;
          Guid riid = type.GUID;
          pointContainer.FindConnectionPoint(ref riid, out ppCP);
          ppCP.Advise(pEvents, out iCookie);
          // The connection point wrapper is released right after use. Only the cookie is kept, and
          // Unadvise looks the point up again.
          if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
          // If Advise hands back 0, the count stays where it was and the next add tries to connect
          // again.
          if (iCookie != 0)
            ++iRefCount;
        }
        else
          ++iRefCount;
      }
      finally
      {
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Takes the same lock as Advise. It lowers iRefCount on every call, including calls made while
    /// no connection is open.
    /// </summary>
    [SecuritySafeCritical]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
    {
      Monitor.Enter(this);
      try
      {
        // The connection point is unadvised only when the last subscription goes, so removing one
        // handler of several keeps the engine sending events. The remove accessors call this only
        // for a handler that was in the list, so the count matches the handlers attached.
        if (iCookie != 0 && iRefCount == 1)
        {
          IConnectionPoint ppCP = null;
          IConnectionPointContainer pointContainer = (IConnectionPointContainer) this.pInterface;
          Guid riid = type.GUID;
          // Fetches the connection point again by GUID, because Advise kept only the cookie.
          pointContainer.FindConnectionPoint(ref riid, out ppCP);
          ppCP.Unadvise(iCookie);
          if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
          // Resetting the cookie lets a later Advise connect afresh.
          iCookie = 0;
        }
        --iRefCount;
      }
      finally
      {
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The disposing flag picks which release helper runs. An explicit Dispose first unadvises the
    /// event subscription that is still open.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unadvise disconnects at a count of one, whatever number of handlers is still attached.
        this.iCookieIDocumentsEventsRefCount = 1;
        this.Unadvise(typeof (IDocumentsEvents), ref this.iCookieIDocumentsEvents, ref this.iCookieIDocumentsEventsRefCount);
        // The release comes after Unadvise, because Unadvise still casts pInterface to a
        // connection point container.
        this.ReleaseInterface();
      }
      else
      {
        // The non-disposing path only releases the interface; the cookie and count stay as they
        // are.
        this.ReleaseInterfaceOnFinalize();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      // Once Dispose(true) has unadvised and released, the finalizer call is suppressed, so the
      // non-disposing path does not run again for this object.
      GC.SuppressFinalize(this);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IDocumentsEventsClass : CEventClass, IDocumentsEvents
    {
      /// <summary>
      /// Set once in the constructor. The Fire methods read the handler fields through it at call
      /// time, so handlers added after the connection opened are seen.
      /// </summary>
      public Documents pParent;

      [SecuritySafeCritical]
      public IDocumentsEventsClass(Documents pparent)
      {
        this.pParent = pparent;
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentAdded(IDocument Document, int UniqueID)
      {
        if (this.pParent.pDocumentAddedHandler != null)
        {
          // The field is read again here. If it turned null after the check above, ?? supplies an
          // empty array and the loop runs zero times.
          Delegate[] invocationList = this.pParent.pDocumentAddedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            Delegate handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentAddedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            // checked would throw on overflow, but index never passes invocationList.Length.
            checked { ++index; }
          }
        }
        // CEventClass.Release runs on Document once per call, after the loop, and also when no
        // handler is attached.
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentRemoved(IDocument Document, int UniqueID)
      {
        if (this.pParent.pDocumentRemovedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pDocumentRemovedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentRemovedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentClosed(IDocument Document, int UniqueID)
      {
        if (this.pParent.pDocumentClosedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pDocumentClosedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentClosedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireWaitForUIMode(IDocument Document, int UniqueID)
      {
        if (this.pParent.pWaitForUIModeHandler != null)
        {
          Delegate[] invocationList = this.pParent.pWaitForUIModeHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.WaitForUIModeHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireEnterUIMode(IDocument Document, int UniqueID, ref bool Stop)
      {
        if (this.pParent.pEnterUIModeHandler != null)
        {
          Delegate[] invocationList = this.pParent.pEnterUIModeHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.EnterUIModeHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID, ref Stop);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireLeaveUIMode(IDocument Document, int UniqueID)
      {
        if (this.pParent.pLeaveUIModeHandler != null)
        {
          Delegate[] invocationList = this.pParent.pLeaveUIModeHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.LeaveUIModeHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentActivated(IDocument Document, int UniqueID)
      {
        if (this.pParent.pDocumentActivatedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pDocumentActivatedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentActivatedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentTitleChanged(IDocument Document, int UniqueID, string Title)
      {
        if (this.pParent.pDocumentTitleChangedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pDocumentTitleChangedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentTitleChangedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID, Title);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }

      [SecuritySafeCritical]
      public virtual void FireDocumentChanged(IDocument Document, int UniqueID, string OldWorkingFile, string NewWorkingFile)
      {
        if (this.pParent.pDocumentChangedHandler != null)
        {
          Delegate[] invocationList = this.pParent.pDocumentChangedHandler?.GetInvocationList() ?? new Delegate[0];
          int index = 0;
          while (index < invocationList.Length)
          {
            var handler = invocationList[index];
            if (handler != null)
            {
              try
              {
                ((Documents.DocumentChangedHandler) handler)(DocumentConverter.InterfaceToClass(CEventClass.AddRef(Document) as IDocument), UniqueID, OldWorkingFile, NewWorkingFile);
              }
              catch (Exception)
              {
              }
            }
            checked { ++index; }
          }
        }
        CEventClass.Release(Document);
      }
    }

    /// <summary>
    /// Each handler gets a fresh Document wrapper built by the Fire method, plus the UniqueID from
    /// the event.
    /// </summary>
    public delegate void DocumentAddedHandler(Document Document, int UniqueID);

    public delegate void DocumentRemovedHandler(Document Document, int UniqueID);

    public delegate void DocumentClosedHandler(Document Document, int UniqueID);

    public delegate void WaitForUIModeHandler(Document Document, int UniqueID);

    /// <summary>
    /// Stop is by reference, so handlers can change the value FireEnterUIMode hands back to its
    /// caller.
    /// </summary>
    public delegate void EnterUIModeHandler(Document Document, int UniqueID, ref bool Stop);

    public delegate void LeaveUIModeHandler(Document Document, int UniqueID);

    public delegate void DocumentActivatedHandler(Document Document, int UniqueID);

    /// <summary>
    /// Title carries the string from FireDocumentTitleChanged as received.
    /// </summary>
    public delegate void DocumentTitleChangedHandler(Document Document, int UniqueID, string Title);

    /// <summary>
    /// OldWorkingFile and NewWorkingFile keep the order in which FireDocumentChanged received them.
    /// </summary>
    public delegate void DocumentChangedHandler(Document Document, int UniqueID, string OldWorkingFile, string NewWorkingFile);
  }
}
