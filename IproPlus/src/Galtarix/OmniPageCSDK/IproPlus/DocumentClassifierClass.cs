/*
 * Wraps a COM document-classifier collection held in pInterface, forwarding each property and
 * method to it and converting between wrapper classes and COM interfaces through the Converter and
 * Unwrapper helpers. Documents can be read by index, by unique ID or through an enumerator, and
 * added from a file, an image or a page. The OnDocumentAdded and OnDocumentRemoved events share
 * one COM connection-point subscription. Advise and Unadvise keep its cookie and a reference count
 * under a lock on this instance, and the nested sink class receives the COM callbacks and raises
 * the managed handlers. Dispose disconnects that subscription before releasing the COM object, and
 * once either release path has run, pInterface is null and any further member call throws
 * NullReferenceException.
 */
#pragma warning disable 1591

namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.Diagnostics;
    using System.Runtime;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    
    
    /// <summary>
    /// Each public member reads pInterface directly, with no check for null or for an earlier
    /// Dispose.
    /// </summary>
    public class DocumentClassifierClass : global::Galtarix.OmniPageCSDK.IproPlus.IproPlusClass, System.IDisposable
    {
        
        /// <summary>
        /// Connection-point cookie from IConnectionPoint.Advise, where zero means no subscription
        /// is active. Both events use it because both sink the same events interface.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIDocumentClassifierClassEvents;
        
        /// <summary>
        /// Subscriptions counted by Advise and Unadvise across both events; a removal that finds it
        /// at one tears the COM connection down.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIDocumentClassifierClassEventsRefCount;
        
        /// <summary>
        /// Sink passed to the connection point. It is created once in the constructor and reused by
        /// every Advise, so both events share it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClassifierClass.IDocumentClassifierClassEventsClass pIDocumentClassifierClassEventsClass;
        
        /// <summary>
        /// The wrapped COM object. The constructor's cast throws InvalidCastException if p does not
        /// implement IDocumentClassifierClass, and both release paths set it to null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClass pInterface;
        
        /// <summary>
        /// Delegate chain for OnDocumentAdded, read by the sink each time COM fires the event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClassifierClass.DocumentAddedHandler pDocumentAddedHandler;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClassifierClass.DocumentRemovedHandler pDocumentRemovedHandler;
        
        /// <summary>
        /// Gives the base class and other wrappers the raw COM interface; returns null after
        /// release.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface;
            }
        }
        
        /// <summary>
        /// Builds the wrapper without subscribing to events; the COM connection is made only when
        /// the first handler is added to either event.
        /// </summary>
        [SecuritySafeCritical()]
        internal DocumentClassifierClass(object p)
        {
            // Cleared so that the finalizer-side release writes nothing to debug output unless
            // strStack is set later.
            this.strStack = null;
            this.pInterface = ((global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClass)(p));
			Galtarix.OmniPageCSDK.IproPlus.CDebugObjects.Debug(this);
            this.iCookieIDocumentClassifierClassEvents = 0;
            this.iCookieIDocumentClassifierClassEventsRefCount = 0;
            this.pDocumentAddedHandler = null;
            this.pDocumentRemovedHandler = null;
            // The sink keeps a reference back to this wrapper so its callbacks read the current
            // handler fields rather than a copy taken here.
            this.pIDocumentClassifierClassEventsClass = new DocumentClassifierClass.IDocumentClassifierClassEventsClass(this);
        }
        
        /// <summary>
        /// Drops this wrapper's reference through Marshal.ReleaseComObject. Any exception from that
        /// call is swallowed, so disposal still ends with pInterface cleared.
        /// </summary>
        [SecuritySafeCritical()]
        private void ReleaseInterface()
        {
            try
            {
                // Copied to a local so the null check and the release act on the same reference.
                IDocumentClassifierClass pLocal = this.pInterface;
                if ((pLocal != null))
                {
                    Marshal.ReleaseComObject(pLocal);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }
        
        /// <summary>
        /// Release path for Dispose(false). It matches ReleaseInterface except that it first writes
        /// strStack to debug output when strStack is set.
        /// </summary>
        [SecuritySafeCritical()]
        private void ReleaseInterfaceFromFinalizer()
        {
            if ((this.strStack != null))
            {
                System.Diagnostics.Debug.Write(this.strStack);
            }
            try
            {
                IDocumentClassifierClass pLocal = this.pInterface;
                if ((pLocal != null))
                {
                    Marshal.ReleaseComObject(pLocal);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }
        
        /// <summary>
        /// Each call asks COM for a new enumerator and wraps it, so every foreach starts from the
        /// beginning.
        /// </summary>
        [SecuritySafeCritical()]
        public IEnumerator GetEnumerator()
        {
            return new DocumentClassifierDocumentEnumerator(this.pInterface.GetEnumerator());
        }
        
        /// <summary>
        /// Index goes straight to the COM indexer, which decides the valid range and the error for
        /// a value outside it.
        /// </summary>
        [SecuritySafeCritical()]
        public void GetItem(int Index, out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document)
        {
            Document = DocumentClassifierDocumentConverter.InterfaceToClass(this.pInterface[Index]);
        }
        
        public int Count
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Count;
            }
        }
        
        [SecuritySafeCritical()]
        public void GetEngine(out global::Galtarix.OmniPageCSDK.IproPlus.Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(this.pInterface.Engine);
        }
        
        [SecuritySafeCritical()]
        public void GetProject(out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierProject Project)
        {
            Project = DocumentClassifierProjectConverter.InterfaceToClass(this.pInterface.Project);
        }
        
        public bool Editable
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Editable;
            }
        }
        
        public global::System.IntPtr UniqueID
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.UniqueID;
            }
        }
        
        /// <summary>
        /// Two wrappers are equal when COM reports the same UniqueID, even if they are separate
        /// managed instances. A null argument or one of another type gives false. If either wrapper
        /// has been released, reading UniqueID throws.
        /// </summary>
        [SecuritySafeCritical()]
        public override bool Equals(object obj)
        {
            DocumentClassifierClass other = (obj as DocumentClassifierClass);
            if ((other == null))
            {
                return false;
            }
            return UniqueID == other.UniqueID;
        }
        
        [SecuritySafeCritical()]
        public override int GetHashCode()
        {
            // IntPtr's own hash narrows the pointer to int without an overflow check. On 64-bit
            // processes, distinct IDs can collide, which is allowed for hash codes.
            return UniqueID.GetHashCode();
        }
        
        public string Name
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Name;
            }
            [SecuritySafeCritical()]
            set
            {
                this.pInterface.Name = value;
            }
        }
        
        public bool Hidden
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Hidden;
            }
            [SecuritySafeCritical()]
            set
            {
                this.pInterface.Hidden = value;
            }
        }
        
        public global::Galtarix.OmniPageCSDK.IproPlus.DCATTRIBUTE[] Attributes
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Attributes;
            }
        }
        
        public string[] Warnings
        {
            [SecuritySafeCritical()]
            get
            {
                return this.pInterface.Warnings;
            }
        }
        
        [SecuritySafeCritical()]
        public global::Galtarix.OmniPageCSDK.IproPlus.DCNGRAM[] GetNGrams([In()] global::Galtarix.OmniPageCSDK.IproPlus.LANGUAGES Language)
        {
            return this.pInterface.GetNGrams(Language);
        }
        
        [SecuritySafeCritical()]
        public void SetNGrams([In()] global::Galtarix.OmniPageCSDK.IproPlus.LANGUAGES Language, [In()] global::Galtarix.OmniPageCSDK.IproPlus.DCNGRAM[] NGrams)
        {
            this.pInterface.SetNGrams(Language, NGrams);
        }
        
        [SecuritySafeCritical()]
        public string GetAttribute([In()] string Key)
        {
            return this.pInterface.GetAttribute(Key);
        }
        
        [SecuritySafeCritical()]
        public void SetAttribute([In()] string Key, [In()] string Value)
        {
            this.pInterface.SetAttribute(Key, Value);
        }
        
        /// <summary>
        /// IndexOrDocument may be an index or a document wrapper; it is passed through
        /// DocumentClassifierDocumentUnwrapper.ObjectToObject before the COM call.
        /// </summary>
        [SecuritySafeCritical()]
        public void Remove([In()] object IndexOrDocument)
        {
            this.pInterface.Remove(DocumentClassifierDocumentUnwrapper.ObjectToObject(IndexOrDocument));
        }
        
        [SecuritySafeCritical()]
        public void ItemByUniqueID([In()] global::System.IntPtr ID, out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document)
        {
            Document = DocumentClassifierDocumentConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
        }
        
        /// <summary>
        /// File and Page go to COM unchanged, and the document COM returns comes back wrapped.
        /// </summary>
        [SecuritySafeCritical()]
        public void AddFile([In()] string File, [In()] int Page, out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document)
        {
            Document = DocumentClassifierDocumentConverter.InterfaceToClass(this.pInterface.AddFile(File, Page));
        }
        
        /// <summary>
        /// The ImageFile wrapper is unwrapped to its COM interface before the call.
        /// </summary>
        [SecuritySafeCritical()]
        public void AddImage([In()] global::Galtarix.OmniPageCSDK.IproPlus.ImageFile File, [In()] int Page, out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document)
        {
            Document = DocumentClassifierDocumentConverter.InterfaceToClass(this.pInterface.AddImage(ImageFileUnwrapper.ClassToInterface(File), Page));
        }
        
        /// <summary>
        /// The Page wrapper is unwrapped to its COM interface before the call.
        /// </summary>
        [SecuritySafeCritical()]
        public void AddPage([In()] global::Galtarix.OmniPageCSDK.IproPlus.Page Page, out global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document)
        {
            Document = DocumentClassifierDocumentConverter.InterfaceToClass(this.pInterface.AddPage(PageUnwrapper.ClassToInterface(Page)));
        }
        
        /// <summary>
        /// The first add to either event subscribes to COM through Advise. Later adds only raise
        /// the shared count.
        /// </summary>
        public event DocumentClassifierClass.DocumentAddedHandler OnDocumentAdded
        {
            [SecuritySafeCritical()]
            add
            {
                this.pDocumentAddedHandler = ((DocumentClassifierClass.DocumentAddedHandler)(global::System.Delegate.Combine(this.pDocumentAddedHandler, value)));
                // Advise runs on every add, even when value is null and the chain does not change,
                // so each add counts once. Example: after adding one OnDocumentAdded and one
                // OnDocumentRemoved handler, the cookie is set and the count is 2.
                Advise(typeof(global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents), ref this.iCookieIDocumentClassifierClassEvents, ref this.iCookieIDocumentClassifierClassEventsRefCount, this.pIDocumentClassifierClassEventsClass);
            }
            [SecuritySafeCritical()]
            remove
            {
                // Delegate.Remove leaves the chain unchanged if the handler was never added, and
                // Unadvise then does not run, so the shared count stays.
                if (this.pDocumentAddedHandler != (this.pDocumentAddedHandler = ((DocumentClassifierClass.DocumentAddedHandler)(global::System.Delegate.Remove(this.pDocumentAddedHandler, value)))))
                    Unadvise(typeof(global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents), ref this.iCookieIDocumentClassifierClassEvents, ref this.iCookieIDocumentClassifierClassEventsRefCount);
            }
        }
        
        public event DocumentClassifierClass.DocumentRemovedHandler OnDocumentRemoved
        {
            [SecuritySafeCritical()]
            add
            {
                this.pDocumentRemovedHandler = ((DocumentClassifierClass.DocumentRemovedHandler)(global::System.Delegate.Combine(this.pDocumentRemovedHandler, value)));
                Advise(typeof(global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents), ref this.iCookieIDocumentClassifierClassEvents, ref this.iCookieIDocumentClassifierClassEventsRefCount, this.pIDocumentClassifierClassEventsClass);
            }
            // The left operand of the comparison is read before the assignment, so it compares the
            // old chain with the new one, and only a real change reaches Unadvise.
            [SecuritySafeCritical()]
            remove
            {
                if (this.pDocumentRemovedHandler != (this.pDocumentRemovedHandler = ((DocumentClassifierClass.DocumentRemovedHandler)(global::System.Delegate.Remove(this.pDocumentRemovedHandler, value)))))
                    Unadvise(typeof(global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents), ref this.iCookieIDocumentClassifierClassEvents, ref this.iCookieIDocumentClassifierClassEventsRefCount);
            }
        }

        /// <summary>
        /// Locks on this instance so that two concurrent adds cannot both see a zero cookie and
        /// subscribe twice. With a zero cookie it finds the connection point for type's GUID,
        /// subscribes pEvents and stores the returned cookie. Otherwise it only raises the count.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical()]
        internal void Advise(global::System.Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter(this);
            try
            {
                if ((iCookie == 0))
                {
                    global::System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
                    global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer container = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.pInterface));
                    global::System.Guid riid = type.GUID;
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    // If FindConnectionPoint or Advise throws, the exception propagates once the
                    // lock is released and the count is unchanged, while the handler combined
                    // before this call stays in the chain.
                    connectionPoint.Advise(pEvents, out iCookie);
                    // Only the connection point is released here. The container is the same
                    // runtime wrapper as pInterface, so releasing it would release the wrapped
                    // object.
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    // A zero cookie is taken as no subscription, so the count rises only when
                    // Advise returned a real cookie.
                    if ((iCookie != 0))
                    {
                        iRefCount = (iRefCount + 1);
                    }
                }
                else
                {
                    iRefCount = (iRefCount + 1);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Counterpart of Advise under the same lock. It disconnects only when a cookie is set and
        /// the count is one, then lowers the count in every case. Example: at count 2 a removal
        /// leaves 1 and keeps the connection, and the next removal disconnects, clears the cookie
        /// and leaves 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical()]
        internal void Unadvise(global::System.Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                if (((iCookie != 0) 
                            && (iRefCount == 1)))
                {
                    global::System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
                    global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer container = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.pInterface));
                    global::System.Guid riid = type.GUID;
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    connectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    iCookie = 0;
                }
                // Runs in both branches, so a count of 1 with no cookie also drops to 0.
                iRefCount = (iRefCount + -1);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// With disposing true it disconnects events and then releases the COM object. With false
        /// it takes the finalizer-side path, which touches no other managed object.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Unadvise disconnects at a count of one, whatever number of handlers is still
                // attached.
                this.iCookieIDocumentClassifierClassEventsRefCount = 1;
                // This must come before ReleaseInterface, because Unadvise casts pInterface to
                // find the connection point and would throw once it is null. With a zero cookie
                // this only lowers the forced count to 0.
                Unadvise(typeof(global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents), ref this.iCookieIDocumentClassifierClassEvents, ref this.iCookieIDocumentClassifierClassEventsRefCount);
                this.ReleaseInterface();
            }
            else
            {
                this.ReleaseInterfaceFromFinalizer();
            }
        }
        
        /// <summary>
        /// A second call does nothing to COM. The forced count drops back to 0 because the cookie
        /// is zero, and ReleaseInterface finds pInterface null.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The COM reference is already released here, so finalization is suppressed.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The COM sink handed to the connection point. Each Fire method is a callback from the COM
        /// object and raises the matching managed event on pParent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentClassifierClassEventsClass : global::Galtarix.OmniPageCSDK.IproPlus.CEventClass, global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierClassEvents
        {
            
            public DocumentClassifierClass pParent;
            
            [SecuritySafeCritical()]
            public IDocumentClassifierClassEventsClass(DocumentClassifierClass pparent)
            {
                this.pParent = pparent;
            }
            
            /// <summary>
            /// Handlers run one by one from a snapshot of the invocation list, so adds or removes
            /// during the loop do not change this firing. Each handler gets its own wrapper built
            /// after a fresh AddRef of Document. An exception from one handler is swallowed so that
            /// the rest still run.
            /// </summary>
            [SecuritySafeCritical()]
            public virtual void FireDocumentAdded([In()] global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierDocument Document, [In()] global::System.IntPtr UniqueID)
            {
                if ((this.pParent.pDocumentAddedHandler != null))
                {
                    // The ?. and ?? cover a removal on another thread clearing the field after the
                    // null check, in which case the loop runs zero times.
                    global::System.Delegate[] handlers = this.pParent.pDocumentAddedHandler?.GetInvocationList() ?? new Delegate[0];
                    int i = 0;
                    for (; (i < handlers.Length); i = (i + 1))
                    {
                        Delegate handler = handlers[i];
                        // Entries in an invocation list are not null, so this check always passes
                        // for a list taken from a delegate.
                        if ((handler != null))
                        {
                            try
                            {
                                ((global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierClass.DocumentAddedHandler)(handler)).Invoke(DocumentClassifierDocumentConverter.InterfaceToClass((CEventClass.AddRef(Document) as IDocumentClassifierDocument)), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // Called once after the loop, whether or not any handler ran.
                CEventClass.Release(Document);
            }
            
            /// <summary>
            /// Same snapshot, per-handler AddRef and swallowed-exception pattern as
            /// FireDocumentAdded, driven by pDocumentRemovedHandler.
            /// </summary>
            [SecuritySafeCritical()]
            public virtual void FireDocumentRemoved([In()] global::Galtarix.OmniPageCSDK.IproPlus.IDocumentClassifierDocument Document, [In()] global::System.IntPtr UniqueID)
            {
                if ((this.pParent.pDocumentRemovedHandler != null))
                {
                    global::System.Delegate[] handlers = this.pParent.pDocumentRemovedHandler?.GetInvocationList() ?? new Delegate[0];
                    int i = 0;
                    for (; (i < handlers.Length); i = (i + 1))
                    {
                        Delegate handler = handlers[i];
                        if ((handler != null))
                        {
                            try
                            {
                                ((global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierClass.DocumentRemovedHandler)(handler)).Invoke(DocumentClassifierDocumentConverter.InterfaceToClass((CEventClass.AddRef(Document) as IDocumentClassifierDocument)), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Document);
            }
        }
        
        /// <summary>
        /// Handlers receive a new wrapper for the document and the UniqueID exactly as COM passed
        /// it.
        /// </summary>
        public delegate void DocumentAddedHandler(global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document, System.IntPtr UniqueID);
        
        public delegate void DocumentRemovedHandler(global::Galtarix.OmniPageCSDK.IproPlus.DocumentClassifierDocument Document, System.IntPtr UniqueID);
    }
}
#pragma warning restore 1591
