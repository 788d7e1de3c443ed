/*
 * Wraps a native IPages COM collection as a managed class. Its methods forward to that interface
 * and pass page and document arguments and results through converter and unwrapper helpers. Ten
 * .NET events are bridged to the native IPagesEvents connection point through one nested sink
 * object and one connection cookie. A single count of attached handlers, shared by all ten events,
 * decides when Advise connects and when Unadvise disconnects, and both run under a lock on the
 * instance. Native callbacks reach the sink, which calls the handlers stored in this instance's
 * delegate fields. Dispose disconnects the events first and then releases the COM reference.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    /// <summary>
    /// Holds one native IPages reference and the event plumbing around it. Advise and Unadvise lock
    /// on the instance itself, so any outside code that locks a Pages object shares that same lock.
    /// </summary>
    public class Pages : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Connection-point cookie for IPagesEvents. Zero means no connection is held, and Advise
        /// only tries to connect while it is zero.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIPagesEvents;

        /// <summary>
        /// Counts handlers attached across all ten events together, not per event. Unadvise
        /// disconnects only when it is one, and Dispose forces it to one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIPagesEventsRefCount;

        /// <summary>
        /// The one sink registered with the connection point, shared by every event. The
        /// constructor creates it, so it exists before any handler can be added.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.IPagesEventsClass pIPagesEventsClass;

        /// <summary>
        /// The native collection that every member forwards to. It is set to null after
        /// ReleaseOnDispose or ReleaseOnFinalize, and from then on any member that uses it throws
        /// NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal IPages pInterface;

        /// <summary>
        /// Multicast delegate behind OnPageStateChanged. It is null when no handler is attached,
        /// and the sink reads it on each callback.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.PageStateChangedHandler pPageStateChangedHandler;

        /// <summary>
        /// Like the other handler fields that follow, this is the only storage for its event's
        /// handlers. The sink reads these fields directly through its parent reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Pages.ActivePageChangedHandler pActivePageChangedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.StatisticsChangedHandler pStatisticsChangedHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Pages.PageInsertedHandler pPageInsertedHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Pages.PageRemovedHandler pPageRemovedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.PagesRemovedHandler pPagesRemovedHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Pages.PageMovedHandler pPageMovedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.PagesMovedHandler pPagesMovedHandler;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Pages.ImageChangedHandler pImageChangedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Pages.PagesReorderedHandler pPagesReorderedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface;
            }
        }

        /// <summary>
        /// A null p passes the cast and leaves pInterface null. Any other object that does not
        /// implement IPages throws InvalidCastException before the sink is created.
        /// </summary>
        [SecuritySafeCritical]
        internal Pages(object p)
        {
            {
                strStack = null;
                pInterface = (IPages)p;
                CDebugObjects.Debug(this);
                // Both counters start at zero, so the first handler added to any event makes the
                // real native Advise call.
                iCookieIPagesEvents = 0;
                iCookieIPagesEventsRefCount = 0;
                pPageStateChangedHandler = null;
                pActivePageChangedHandler = null;
                pStatisticsChangedHandler = null;
                pPageInsertedHandler = null;
                pPageRemovedHandler = null;
                pPagesRemovedHandler = null;
                pPageMovedHandler = null;
                pPagesMovedHandler = null;
                pImageChangedHandler = null;
                pPagesReorderedHandler = null;
                // The sink keeps a back reference to this instance so its Fire methods can read
                // the handler fields above.
                pIPagesEventsClass = new IPagesEventsClass(this);
                return;
            }
        }

        /// <summary>
        /// Runs from Dispose(true) after the events are disconnected. Any exception from
        /// ReleaseComObject is swallowed, so this step never throws, and pInterface is cleared
        /// either way.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnDispose()
        {
            try
            {
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// The Dispose(false) path. It first writes strStack to debug output when the base has set
        /// it, then releases the reference the same way as ReleaseOnDispose, without touching the
        /// event connection.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseOnFinalize()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            pInterface = null;
        }

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Enumeration goes through the native enumerator, and each item comes back through
            // PageEnumerator rather than as a raw COM object.
            return new PageEnumerator(pInterface.GetEnumerator());
        }

        /// <summary>
        /// Index goes straight to the native indexer. PageConverter.InterfaceToClass turns the
        /// returned interface into the Page wrapper assigned to the out parameter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out Page Page)
        {
            Page = PageConverter.InterfaceToClass(pInterface[Index]);
        }

        /// <summary>
        /// Read from the native object on each access, with nothing cached here.
        /// </summary>
        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Count;
            }
        }

        /// <summary>
        /// GetEngine and GetDocument wrap the native Engine and Document through their converters,
        /// the same way GetItem wraps pages.
        /// </summary>
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
        }

        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentConverter.InterfaceToClass(pInterface.Document);
        }

        /// <summary>
        /// Forwards in both directions to the native property. ActivePageID below reaches the
        /// active page by ID instead of by position.
        /// </summary>
        public int ActivePageIndex
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.ActivePageIndex;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.ActivePageIndex = value;
            }
        }

        /// <summary>
        /// Item goes through PageUnwrapper.ObjectToObject before the native call, the same
        /// conversion MoveAt applies to each of its positions.
        /// </summary>
        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            pInterface.Remove(PageUnwrapper.ObjectToObject(Item));
        }

        [SecuritySafeCritical]
        public void MoveAt([In] object OldPosition, [In] object NewPosition)
        {
            // Each position is converted separately, OldPosition first, and both results go to one
            // native MoveAt call.
            pInterface.MoveAt(PageUnwrapper.ObjectToObject(OldPosition), PageUnwrapper.ObjectToObject(NewPosition));
        }

        [SecuritySafeCritical]
        public void SelectAll()
        {
            pInterface.SelectAll();
        }

        [SecuritySafeCritical]
        public void DeselectAll()
        {
            pInterface.DeselectAll();
        }

        /// <summary>
        /// The target Document wrapper is unwrapped to its native interface by DocumentUnwrapper,
        /// and PageIndex is passed on unchanged. A C# caller that omits PageIndex passes
        /// Type.Missing, which COM interop sends as an omitted optional argument.
        /// </summary>
        [SecuritySafeCritical]
        public void CopyPages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask, [In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.CopyPages(PageFlags, Mask, DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        /// <summary>
        /// Argument handling is the same as CopyPages, but the native MovePages is called.
        /// </summary>
        [SecuritySafeCritical]
        public void MovePages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask, [In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.MovePages(PageFlags, Mask, DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        /// <summary>
        /// Takes only the PageFlags and Mask pair, with no target document.
        /// </summary>
        [SecuritySafeCritical]
        public void RemovePages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
        {
            pInterface.RemovePages(PageFlags, Mask);
        }

        [SecuritySafeCritical]
        public void RemoveAllPages()
        {
            pInterface.RemoveAllPages();
        }

        /// <summary>
        /// CopyAllPages and MoveAllPages take no state filter. Document and PageIndex are handled
        /// as in CopyPages.
        /// </summary>
        [SecuritySafeCritical]
        public void CopyAllPages([In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.CopyAllPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        [SecuritySafeCritical]
        public void MoveAllPages([In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.MoveAllPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        /// <summary>
        /// ID goes to the native lookup, and the result is wrapped the same way GetItem wraps
        /// pages.
        /// </summary>
        [SecuritySafeCritical]
        public void ItemByUniqueID([In] int ID, out Page Page)
        {
            Page = PageConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
        }

        /// <summary>
        /// Takes the same PageFlags and Mask pair as Indices, UniqueIDs and SelectPages. The count
        /// comes back from the native side as is.
        /// </summary>
        [SecuritySafeCritical]
        public int CountByState([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
        {
            return pInterface.CountByState(PageFlags, Mask);
        }

        /// <summary>
        /// Returns positions as plain ints. Getting a Page wrapper for one of them goes through
        /// GetItem.
        /// </summary>
        [SecuritySafeCritical]
        public int[] Indices([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
        {
            return pInterface.Indices(PageFlags, Mask);
        }

        /// <summary>
        /// Returns IDs as plain ints. ItemByUniqueID turns one into a Page wrapper, and
        /// ActivePageID accepts one.
        /// </summary>
        [SecuritySafeCritical]
        public int[] UniqueIDs([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
        {
            return pInterface.UniqueIDs(PageFlags, Mask);
        }

        [SecuritySafeCritical]
        public void SelectPages([In] PAGESTATE PageFlags, [In] PAGESTATE Mask)
        {
            pInterface.SelectPages(PageFlags, Mask);
        }

        /// <summary>
        /// Takes no filter arguments, so which pages are removed is decided entirely on the native
        /// side.
        /// </summary>
        [SecuritySafeCritical]
        public void RemoveSelectedPages()
        {
            pInterface.RemoveSelectedPages();
        }

        /// <summary>
        /// Document and PageIndex are handled as in CopyPages. CopySelectedPages and
        /// MoveSelectedPages differ only in the native call they make.
        /// </summary>
        [SecuritySafeCritical]
        public void CopySelectedPages([In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.CopySelectedPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        [SecuritySafeCritical]
        public void MoveSelectedPages([In] Document Document, [In][Optional] object PageIndex)
        {
            pInterface.MoveSelectedPages(DocumentUnwrapper.ClassToInterface(Document), PageIndex);
        }

        public int ActivePageID
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.ActivePageID;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.ActivePageID = value;
            }
        }

        /// <summary>
        /// CanUndo and CanRedo are both read from the native object on every access, with no undo
        /// state kept in this class.
        /// </summary>
        public bool CanUndo
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.CanUndo;
            }
        }

        public bool CanRedo
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return pInterface.CanRedo;
            }
        }

        /// <summary>
        /// Undo and Redo forward without checking CanUndo or CanRedo first, so the native side
        /// decides what happens when there is nothing to undo or redo.
        /// </summary>
        [SecuritySafeCritical]
        public void Undo()
        {
            pInterface.Undo();
        }

        [SecuritySafeCritical]
        public void Redo()
        {
            pInterface.Redo();
        }

        /// <summary>
        /// Every event shares one connection, one cookie and one count. For example, adding a
        /// handler to OnPageInserted connects and sets the count to 1, and adding one to
        /// OnPageRemoved raises it to 2. Removing the first lowers it to 1, and removing the second
        /// disconnects and returns it to 0.
        /// </summary>
        public event PageStateChangedHandler OnPageStateChanged
        {
            [SecuritySafeCritical]
            add
            {
                // The handler is stored before Advise connects, so a callback that arrives as soon
                // as the connection is made already finds it.
                pPageStateChangedHandler += value;
                // Advise runs on every add, whether or not the handler was already attached, and
                // each call raises the shared count once a cookie is held.
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // The left operand is read before the subtraction assigns, so the test is true
                // only when value was really in the list. Removing a handler that was never added,
                // or removing null, leaves the count untouched.
                if (pPageStateChangedHandler != (pPageStateChangedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FireActivePageChanged invokes these handlers with the old and new page ID and index. Add
        /// and remove follow the shared-count pattern of OnPageStateChanged.
        /// </summary>
        public event ActivePageChangedHandler OnActivePageChanged
        {
            [SecuritySafeCritical]
            add
            {
                pActivePageChangedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pActivePageChangedHandler != (pActivePageChangedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FireStatisticsChanged invokes these handlers with one page's ID and index, using the
        /// same shared connection.
        /// </summary>
        public event StatisticsChangedHandler OnStatisticsChanged
        {
            [SecuritySafeCritical]
            add
            {
                pStatisticsChangedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pStatisticsChangedHandler != (pStatisticsChangedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePageInserted invokes these handlers with the inserted page's ID and index.
        /// </summary>
        public event PageInsertedHandler OnPageInserted
        {
            [SecuritySafeCritical]
            add
            {
                pPageInsertedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPageInsertedHandler != (pPageInsertedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePageRemoved invokes these handlers for a single page. Batch removals arrive through
        /// OnPagesRemoved, whose handlers take arrays.
        /// </summary>
        public event PageRemovedHandler OnPageRemoved
        {
            [SecuritySafeCritical]
            add
            {
                pPageRemovedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPageRemovedHandler != (pPageRemovedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePagesRemoved passes matching ID and index arrays through to handlers exactly as
        /// received from the native callback.
        /// </summary>
        public event PagesRemovedHandler OnPagesRemoved
        {
            [SecuritySafeCritical]
            add
            {
                pPagesRemovedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPagesRemovedHandler != (pPagesRemovedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePageMoved invokes these handlers with one page ID plus its old and new index.
        /// </summary>
        public event PageMovedHandler OnPageMoved
        {
            [SecuritySafeCritical]
            add
            {
                pPageMovedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPageMovedHandler != (pPageMovedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePagesMoved passes three parallel arrays through, one entry per moved page.
        /// </summary>
        public event PagesMovedHandler OnPagesMoved
        {
            [SecuritySafeCritical]
            add
            {
                pPagesMovedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPagesMovedHandler != (pPagesMovedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FireImageChanged invokes these handlers with the affected page's ID and index.
        /// </summary>
        public event ImageChangedHandler OnImageChanged
        {
            [SecuritySafeCritical]
            add
            {
                pImageChangedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pImageChangedHandler != (pImageChangedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// FirePagesReordered invokes these handlers with the sender wrapper only, with no page
        /// details.
        /// </summary>
        public event PagesReorderedHandler OnPagesReordered
        {
            [SecuritySafeCritical]
            add
            {
                pPagesReorderedHandler += value;
                Advise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount, pIPagesEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pPagesReorderedHandler != (pPagesReorderedHandler -= value))
                    Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            }
        }

        /// <summary>
        /// Connects the sink the first time any handler is counted, and after that only raises the
        /// count. The type's GUID selects the connection point, so the same Type must be passed to
        /// Unadvise.
        /// </summary>
        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            // Locking on the instance serialises Advise and Unadvise across threads, so two first
            // handlers added at once cannot both connect.
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    ComTypes.IConnectionPoint connectionPoint = null;
                    Guid guid = type.GUID;
                    ((ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref guid, out connectionPoint);
                    connectionPoint.Advise(pEvents, out iCookie);
                    // Only the connection-point RCW is released here. The advise connection itself
                    // stays registered under the cookie until Unadvise.
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    // If the native side returned a zero cookie, the count stays unchanged, so the
                    // next add tries to connect again.
                    if (iCookie != 0)
                    {
                        iRefCount++;
                    }
                }
                else
                {
                    iRefCount++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Disconnects only when the last counted handler goes. With a count of 2, it only lowers
        /// the count to 1. With a count of 1 and a cookie held, it disconnects, zeroes the cookie,
        /// and lowers the count to 0.
        /// </summary>
        [SecuritySafeCritical]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie != 0 && iRefCount == 1)
                {
                    ComTypes.IConnectionPoint connectionPoint = null;
                    Guid guid = type.GUID;
                    ((ComTypes.IConnectionPointContainer)pInterface).FindConnectionPoint(ref guid, out connectionPoint);
                    connectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    // Zeroing the cookie makes the next Advise connect again instead of just
                    // counting.
                    iCookie = 0;
                }
                // The count is lowered on every remove of a handler that was attached, even when
                // no cookie is held.
                iRefCount--;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The false branch only releases the COM reference and never looks up the connection
            // point.
            if (!disposing)
            {
                ReleaseOnFinalize();
                return;
            }
            // Unadvise disconnects at a count of one, whatever number of handlers is still
            // attached.
            iCookieIPagesEventsRefCount = 1;
            // This must run before ReleaseOnDispose, because it casts pInterface to the
            // connection-point container. When no cookie is held, it only lowers the forced count
            // to 0.
            Unadvise(typeof(IPagesEvents), ref iCookieIPagesEvents, ref iCookieIPagesEventsRefCount);
            ReleaseOnDispose();
        }

        /// <summary>
        /// A second call finds the cookie at zero and pInterface null, so it only resets the count
        /// and returns.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The object registered with the native connection point. The native side calls its Fire
        /// methods, which turn each callback into calls on the parent's handler fields.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IPagesEventsClass : CEventClass, IPagesEvents
        {
            /// <summary>
            /// Set once in the constructor. Every Fire method reads handler fields through it at
            /// the time of the callback.
            /// </summary>
            public Pages pParent;

            [SecuritySafeCritical]
            public IPagesEventsClass(Pages pparent)
            {
                pParent = pparent;
            }

            /// <summary>
            /// With no handler attached, the loop is skipped but Release(Pages) still runs once.
            /// AddRef runs once for each handler invoked, and Release runs once after the loop.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePageStateChanged(IPages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState)
            {
                if (pParent.pPageStateChangedHandler != null)
                {
                    // The null-conditional reads the field once more, so if every handler was
                    // removed after the check above, the loop gets an empty array instead of a
                    // null reference.
                    Delegate[] handlers = pParent.pPageStateChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        // Each handler runs in its own try with an empty catch, so a throwing
                        // handler neither stops the remaining handlers nor sends the exception
                        // back to the native caller.
                        try
                        {
                            ((PageStateChangedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex, OldPageState, NewPageState);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch as FirePageStateChanged: a per-handler wrapper and try, and a single
            /// Release at the end.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireActivePageChanged(IPages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex)
            {
                if (pParent.pActivePageChangedHandler != null)
                {
                    Delegate[] handlers = pParent.pActivePageChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((ActivePageChangedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), OldPageUniqueID, NewPageUniqueID, OldPageIndex, NewPageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch pattern, passing one page's ID and index.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireStatisticsChanged(IPages Pages, int PageUniqueID, int PageIndex)
            {
                if (pParent.pStatisticsChangedHandler != null)
                {
                    Delegate[] handlers = pParent.pStatisticsChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((StatisticsChangedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch pattern. The ID and index are passed through as received.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePageInserted(IPages Pages, int PageUniqueID, int PageIndex)
            {
                if (pParent.pPageInsertedHandler != null)
                {
                    Delegate[] handlers = pParent.pPageInsertedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PageInsertedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch pattern as FirePageInserted, reading the PageRemoved field instead.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePageRemoved(IPages Pages, int PageUniqueID, int PageIndex)
            {
                if (pParent.pPageRemovedHandler != null)
                {
                    Delegate[] handlers = pParent.pPageRemovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PageRemovedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// The arrays are handed to every handler as the same objects, so a change one handler
            /// makes to them is seen by the handlers that run after it.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePagesRemoved(IPages Pages, int[] PageUniqueIDs, int[] PageIndices)
            {
                if (pParent.pPagesRemovedHandler != null)
                {
                    Delegate[] handlers = pParent.pPagesRemovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PagesRemovedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueIDs, PageIndices);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch pattern, passing the old and new index as received.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePageMoved(IPages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex)
            {
                if (pParent.pPageMovedHandler != null)
                {
                    Delegate[] handlers = pParent.pPageMovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PageMovedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, OldPageIndex, NewPageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// As in FirePagesRemoved, all handlers share the same three array objects.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePagesMoved(IPages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices)
            {
                if (pParent.pPagesMovedHandler != null)
                {
                    Delegate[] handlers = pParent.pPagesMovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PagesMovedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueIDs, OldPageIndices, NewPageIndices);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// Same dispatch pattern, passing one page's ID and index.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireImageChanged(IPages Pages, int PageUniqueID, int PageIndex)
            {
                if (pParent.pImageChangedHandler != null)
                {
                    Delegate[] handlers = pParent.pImageChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((ImageChangedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages), PageUniqueID, PageIndex);
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }

            /// <summary>
            /// The sender wrapper is the only argument. Release still runs once after the loop.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FirePagesReordered(IPages Pages)
            {
                if (pParent.pPagesReorderedHandler != null)
                {
                    Delegate[] handlers = pParent.pPagesReorderedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        Delegate handler = handlers[i];
                        if (handler == null)
                        {
                            continue;
                        }
                        try
                        {
                            ((PagesReorderedHandler)handler)(PagesConverter.InterfaceToClass(AddRef(Pages) as IPages));
                        }
                        catch
                        {
                        }
                    }
                }
                Release(Pages);
            }
        }

        /// <summary>
        /// The Pages argument of each delegate below is built by PagesConverter.InterfaceToClass
        /// from the native sender for that call.
        /// </summary>
        public delegate void ActivePageChangedHandler(Pages Pages, int OldPageUniqueID, int NewPageUniqueID, int OldPageIndex, int NewPageIndex);

        /// <summary>
        /// Receives the page's unique ID and its index at the time of the callback.
        /// </summary>
        public delegate void ImageChangedHandler(Pages Pages, int PageUniqueID, int PageIndex);

        /// <summary>
        /// PageIndex is the position the inserted page was given.
        /// </summary>
        public delegate void PageInsertedHandler(Pages Pages, int PageUniqueID, int PageIndex);

        /// <summary>
        /// PageUniqueID identifies the moved page. The two indices are its position before and
        /// after the move.
        /// </summary>
        public delegate void PageMovedHandler(Pages Pages, int PageUniqueID, int OldPageIndex, int NewPageIndex);

        /// <summary>
        /// Receives the removed page's ID and the index it had.
        /// </summary>
        public delegate void PageRemovedHandler(Pages Pages, int PageUniqueID, int PageIndex);

        /// <summary>
        /// OldPageState and NewPageState are passed through as the PAGESTATE flag values the native
        /// side reported.
        /// </summary>
        public delegate void PageStateChangedHandler(Pages Pages, int PageUniqueID, int PageIndex, PAGESTATE OldPageState, PAGESTATE NewPageState);

        /// <summary>
        /// The three arrays are parallel, with entry i of each describing the same page.
        /// </summary>
        public delegate void PagesMovedHandler(Pages Pages, int[] PageUniqueIDs, int[] OldPageIndices, int[] NewPageIndices);

        /// <summary>
        /// The two arrays are parallel, pairing each removed ID with its index.
        /// </summary>
        public delegate void PagesRemovedHandler(Pages Pages, int[] PageUniqueIDs, int[] PageIndices);

        /// <summary>
        /// Carries only the sender, so handlers must query the collection to learn the new order.
        /// </summary>
        public delegate void PagesReorderedHandler(Pages Pages);

        /// <summary>
        /// Receives the affected page's ID and index.
        /// </summary>
        public delegate void StatisticsChangedHandler(Pages Pages, int PageUniqueID, int PageIndex);
    }
}
