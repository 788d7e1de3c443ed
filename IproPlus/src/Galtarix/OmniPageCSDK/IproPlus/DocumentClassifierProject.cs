/*
 * Wraps a COM document classifier project held in pInterface: properties and methods forward to
 * it, and interface pointers it returns become wrapper classes through the Converter and Unwrapper
 * helpers. The six events are stored as multicast delegate fields. Adding a handler calls Advise,
 * which connects one shared sink object to the COM connection point on first use and counts every
 * later subscription. Removing a handler calls Unadvise, which disconnects when the count drops
 * from one. The nested sink receives COM callbacks and calls each subscribed delegate in turn;
 * Dispose disconnects and releases the COM object, while the finalizer only releases it.
 */
using System;
using System.CodeDom.Compiler;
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
    public class DocumentClassifierProject : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Connection cookie from IConnectionPoint.Advise. Zero means no connection is active;
        /// Advise tests it to decide whether to connect, and Unadvise tests it to decide whether to
        /// disconnect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIDocumentClassifierProjectEvents;

        /// <summary>
        /// Number of subscriptions across all six events, which share one connection. Advise raises
        /// it and Unadvise lowers it. Example: two OnProgress handlers and one OnProjectTrained
        /// handler give a count of three over a single cookie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIDocumentClassifierProjectEventsRefCount;
        /// <summary>
        /// The one sink instance passed to every Advise call, created in the constructor. Because
        /// all events route through it, a single connection point registration serves all six
        /// events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClassifierProject.IDocumentClassifierProjectEventsClass pIDocumentClassifierProjectEventsClass;

        /// <summary>
        /// The wrapped COM object that every member forwards to. Release sets it to null, so a
        /// member used after Dispose meets a null reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocumentClassifierProject pInterface;

        /// <summary>
        /// Invocation list for OnClassAdded. The sink reads it through pParent when COM fires, so
        /// changes made by add or remove are seen on the next callback.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal DocumentClassifierProject.ClassAddedHandler pClassAddedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal DocumentClassifierProject.ClassRemovedHandler pClassRemovedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal DocumentClassifierProject.ClassNameChangedHandler pClassNameChangedHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal DocumentClassifierProject.ProjectTrainedHandler pProjectTrainedHandler;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DocumentClassifierProject.ProgressHandler pProgressHandler;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal DocumentClassifierProject.ClassificationReadyHandler pClassificationReadyHandler;

        /// <summary>
        /// Hands the raw COM object to base-class code. It returns null once the interface has been
        /// released.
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
        /// The cast of p to IDocumentClassifierProject throws InvalidCastException before any field
        /// is set when p is not that interface. No connection is made here; it is deferred until
        /// the first event subscription.
        /// </summary>
        [SecuritySafeCritical]
        internal DocumentClassifierProject(object p) : base()
        {
            // Null here means the finalizer path writes nothing to debug output unless something
            // sets strStack later.
            strStack = null;
            pInterface = (IDocumentClassifierProject)p;
            CDebugObjects.Debug(this);
            iCookieIDocumentClassifierProjectEvents = 0;
            iCookieIDocumentClassifierProjectEventsRefCount = 0;
            pClassAddedHandler = null;
            pClassRemovedHandler = null;
            pClassNameChangedHandler = null;
            pProjectTrainedHandler = null;
            pProgressHandler = null;
            pClassificationReadyHandler = null;
            // The sink is created last and keeps a back-reference to this wrapper, so it can reach
            // the handler fields set just above.
            pIDocumentClassifierProjectEventsClass = new DocumentClassifierProject.IDocumentClassifierProjectEventsClass(this);
        }

        /// <summary>
        /// The finalizer takes the false branch of Dispose, which releases the COM reference but
        /// never touches the connection point.
        /// </summary>
        ~DocumentClassifierProject()
        {
            Dispose(false);
        }

        /// <summary>
        /// Wraps the COM enumerator in DocumentClassifierClassEnumerator. The class does not
        /// implement IEnumerable, but foreach still works because C# binds to a public
        /// GetEnumerator by pattern.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            return new DocumentClassifierClassEnumerator(pInterface.GetEnumerator());
        }

        /// <summary>
        /// NameOrIndex goes to the COM indexer unchanged, so the accepted kinds of key and the
        /// index base are decided by the COM object. The returned interface is wrapped before being
        /// assigned to the out parameter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(object NameOrIndex, out DocumentClassifierClass Class)
        {
            Class = DocumentClassifierClassConverter.InterfaceToClass(pInterface[NameOrIndex]);
        }
        
        public int Count
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Count;
            }
        }

        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
        }

        /// <summary>
        /// Identity handle reported by the COM object. Equals and GetHashCode depend only on this
        /// value, so two separately created wrappers can compare equal.
        /// </summary>
        public IntPtr UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.UniqueID;
            }
        }

        /// <summary>
        /// Returns false for null or for any other type. Otherwise the result rests solely on
        /// whether the two wrappers' COM objects report the same UniqueID.
        /// </summary>
        [SecuritySafeCritical]
        public override bool Equals(object obj)
        {
            DocumentClassifierProject other = obj as DocumentClassifierProject;
            if (other == null)
            {
                return false;
            }
            return UniqueID == other.UniqueID;
        }

        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            // The hash is taken from the same UniqueID that Equals compares, so equal wrappers
            // always hash the same. IntPtr's own hash narrows a 64-bit value without the overflow
            // check of its explicit conversion to int.
            return UniqueID.GetHashCode();
        }

        public bool Editable
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Editable;
            }
        }

        public bool Dirty
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Dirty;
            }
        }

        public string Name
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Name;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Name = value;
            }
        }

        public bool Trained
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Trained;
            }
        }

        public string[] Warnings
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Warnings;
            }
        }

        public int ConfidenceThreshold
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.ConfidenceThreshold;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.ConfidenceThreshold = value;
            }
        }

        [SecuritySafeCritical]
        public void GetSettingManager(out SettingManager SettingManager)
        {
            SettingManager = SettingManagerConverter.InterfaceToClass(pInterface.SettingManager);
        }

        [SecuritySafeCritical]
        public void GetAlienClass(out DocumentClassifierClass Class)
        {
            Class = DocumentClassifierClassConverter.InterfaceToClass(pInterface.AlienClass);
        }

        public DOCCLASSIFIER Classifier
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Classifier;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Classifier = value;
            }
        }

        /// <summary>
        /// Write-only. Reading the cache state is not exposed here, and ClearCache is a separate
        /// forwarded call.
        /// </summary>
        public bool Cache
        {
            [SecuritySafeCritical]
            set
            {
                pInterface.Cache = value;
            }
        }

        public DCProjectType Type
        {
            [SecuritySafeCritical]
            get
            {
                return pInterface.Type;
            }
            [SecuritySafeCritical]
            set
            {
                pInterface.Type = value;
            }
        }

        /// <summary>
        /// GetMetaWords, SetMetaWords and the stop-word calls pass their language and arrays
        /// through unchanged, with no copying or validation in this wrapper.
        /// </summary>
        [SecuritySafeCritical]
        public DCMETAWORD[] GetMetaWords(LANGUAGES Language)
        {
            return pInterface.GetMetaWords(Language);
        }

        [SecuritySafeCritical]
        public void SetMetaWords(LANGUAGES Language, DCMETAWORD[] MetaWords)
        {
            pInterface.SetMetaWords(Language, MetaWords);
        }

        [SecuritySafeCritical]
        public DCMETAWORD[] GetDefaultMetaWords(LANGUAGES Language)
        {
            return pInterface.GetDefaultMetaWords(Language);
        }

        [SecuritySafeCritical]
        public string[] GetStopWords(LANGUAGES Language)
        {
            return pInterface.GetStopWords(Language);
        }

        [SecuritySafeCritical]
        public void SetStopWords(LANGUAGES Language, string[] StopWords)
        {
            pInterface.SetStopWords(Language, StopWords);
        }

        [SecuritySafeCritical]
        public string[] GetDefaultStopWords(LANGUAGES Language)
        {
            return pInterface.GetDefaultStopWords(Language);
        }

        /// <summary>
        /// The optional EmbeddingDocument wrapper is turned into its COM interface by
        /// DocumentUnwrapper before the call. What a null argument becomes is left to that helper.
        /// </summary>
        [SecuritySafeCritical]
        public void Save(string Project, Document EmbeddingDocument = null)
        {
            pInterface.Save(Project, DocumentUnwrapper.ClassToInterface(EmbeddingDocument));
        }

        [SecuritySafeCritical]
        public void Add(string Name, out DocumentClassifierClass DocumentClassifierClass)
        {
            DocumentClassifierClass = DocumentClassifierClassConverter.InterfaceToClass(pInterface.Add(Name));
        }

        /// <summary>
        /// IndexOrClass passes through DocumentClassifierClassUnwrapper.ObjectToObject before the
        /// COM call, so the wrapper itself does not distinguish an index from a class.
        /// </summary>
        [SecuritySafeCritical]
        public void Remove(object IndexOrClass)
        {
            pInterface.Remove(DocumentClassifierClassUnwrapper.ObjectToObject(IndexOrClass));
        }

        [SecuritySafeCritical]
        public void ItemByUniqueID(IntPtr ID, out DocumentClassifierClass Class)
        {
            Class = DocumentClassifierClassConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
        }

        [SecuritySafeCritical]
        public string[] Check()
        {
            return pInterface.Check();
        }

        [SecuritySafeCritical]
        public int CalculateBestConfidence(double MisClassified, double FalseNegative, double FalsePositive)
        {
            return pInterface.CalculateBestConfidence(MisClassified, FalseNegative, FalsePositive);
        }

        /// <summary>
        /// Async is forwarded as given, with false as the default. WaitForTrained and
        /// CancelAsynchronousCall are the separate forwarded calls that take no training input.
        /// </summary>
        [SecuritySafeCritical]
        public void Train(bool Async = false)
        {
            pInterface.Train(Async);
        }

        [SecuritySafeCritical]
        public void CancelAsynchronousCall()
        {
            pInterface.CancelAsynchronousCall();
        }

        /// <summary>
        /// The timeout defaults to -1 and goes to COM unchanged; the bool result is whatever COM
        /// returns.
        /// </summary>
        [SecuritySafeCritical]
        public bool WaitForTrained(int Milliseconds = -1)
        {
            return pInterface.WaitForTrained(Milliseconds);
        }

        [SecuritySafeCritical]
        public void ClearCache()
        {
            pInterface.ClearCache();
        }

        /// <summary>
        /// Both class wrappers are unwrapped to interfaces first. Treshold and ProjectType are
        /// marked Optional and are passed on exactly as received, so their defaults are settled by
        /// the COM side.
        /// </summary>
        [SecuritySafeCritical]
        public DCMatchDecision GetDecision(DocumentClassifierClass PredictedClass, DocumentClassifierClass TargetClass, int Confidence, [Optional] object Treshold, [Optional] object ProjectType)
        {
            return pInterface.GetDecision(DocumentClassifierClassUnwrapper.ClassToInterface(PredictedClass), DocumentClassifierClassUnwrapper.ClassToInterface(TargetClass), Confidence, Treshold, ProjectType);
        }

        [SecuritySafeCritical]
        public DCMatchDecision GetDecisionByName(string PredictedClass, string TargetClass, int Confidence, [Optional] object Treshold, [Optional] object ProjectType)
        {
            return pInterface.GetDecisionByName(PredictedClass, TargetClass, Confidence, Treshold, ProjectType);
        }

        /// <summary>
        /// The page wrapper is unwrapped, and COM writes the confidence, result array and Confident
        /// flag straight into the caller's out parameters. Only the predicted class needs a
        /// conversion step afterwards.
        /// </summary>
        [SecuritySafeCritical]
        public void ClassifyPage(Page Page, out DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async = false)
        {
            // A local of interface type is needed because the COM method's out parameter cannot
            // bind directly to a wrapper-typed out parameter.
            IDocumentClassifierClass pClass;
            pInterface.ClassifyPage(PageUnwrapper.ClassToInterface(Page), out pClass, out ConfidenceLevel, out Result, out Confident, Async);
            PredictedClass = DocumentClassifierClassConverter.InterfaceToClass(pClass);
        }

        [SecuritySafeCritical]
        public void ClassifyText(string Text, out DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async = false)
        {
            IDocumentClassifierClass pClass;
            pInterface.ClassifyText(Text, out pClass, out ConfidenceLevel, out Result, out Confident, Async);
            PredictedClass = DocumentClassifierClassConverter.InterfaceToClass(pClass);
        }

        /// <summary>
        /// File and Page are forwarded unchanged; this wrapper does not check page bounds or
        /// whether the file exists.
        /// </summary>
        [SecuritySafeCritical]
        public void ClassifyFile(string File, int Page, out DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async = false)
        {
            IDocumentClassifierClass pClass;
            pInterface.ClassifyFile(File, Page, out pClass, out ConfidenceLevel, out Result, out Confident, Async);
            PredictedClass = DocumentClassifierClassConverter.InterfaceToClass(pClass);
        }

        [SecuritySafeCritical]
        public void ClassifyImage(ImageFile Image, int Page, out DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async = false)
        {
            IDocumentClassifierClass pClass;
            pInterface.ClassifyImage(ImageFileUnwrapper.ClassToInterface(Image), Page, out pClass, out ConfidenceLevel, out Result, out Confident, Async);
            PredictedClass = DocumentClassifierClassConverter.InterfaceToClass(pClass);
        }

        /// <summary>
        /// The predicted class is converted whether the wait reports true or false, so
        /// PredictedClass is always assigned from whatever COM wrote.
        /// </summary>
        [SecuritySafeCritical]
        public bool WaitForClassification(out DocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, int Milliseconds = -1)
        {
            bool result;
            IDocumentClassifierClass pClass;
            result = pInterface.WaitForClassification(out pClass, out ConfidenceLevel, out Result, out Confident, Milliseconds);
            PredictedClass = DocumentClassifierClassConverter.InterfaceToClass(pClass);
            return result;
        }

        /// <summary>
        /// Every add calls Advise, including adds of the same delegate again. Adding a delegate
        /// twice yields two list entries and two counts, and one remove takes away one of each.
        /// </summary>
        public event ClassAddedHandler OnClassAdded
        {
            [SecuritySafeCritical]
            add
            {
                pClassAddedHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // The handler is removed before Unadvise is called, and Unadvise runs only when it
                // was in the list. If Unadvise throws, the handler is already gone but the count is
                // not decremented.
                if (pClassAddedHandler != (pClassAddedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        public event ClassRemovedHandler OnClassRemoved
        {
            [SecuritySafeCritical]
            add
            {
                pClassRemovedHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // The left operand is read before the compound assignment runs. Delegate
                // inequality compares invocation lists, so Unadvise runs only when the remove
                // actually dropped an entry.
                if (pClassRemovedHandler != (pClassRemovedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        public event ClassNameChangedHandler OnClassNameChanged
        {
            [SecuritySafeCritical]
            add
            {
                pClassNameChangedHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pClassNameChangedHandler != (pClassNameChangedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        public event ProjectTrainedHandler OnProjectTrained
        {
            [SecuritySafeCritical]
            add
            {
                pProjectTrainedHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pProjectTrainedHandler != (pProjectTrainedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        public event ProgressHandler OnProgress
        {
            [SecuritySafeCritical]
            add
            {
                pProgressHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pProgressHandler != (pProgressHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        public event ClassificationReadyHandler OnClassificationReady
        {
            [SecuritySafeCritical]
            add
            {
                pClassificationReadyHandler += value;
                Advise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount, pIDocumentClassifierProjectEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pClassificationReadyHandler != (pClassificationReadyHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
            }
        }

        /// <summary>
        /// Under a lock on this wrapper: when no connection exists, it finds the connection point
        /// for type.GUID, advises pEvents, and writes the cookie straight into the caller's field
        /// through ref. The count rises only if a nonzero cookie came back. Example: three adds
        /// leave one connection and a count of three.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            // Locking on the public instance also serialises against any outside code that locks
            // on the same wrapper. Add and remove never interleave their count updates.
            Monitor.Enter(this);
            try
            {
                if (iCookie == 0)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
                    Guid riid = type.GUID;
                    // A failure here or in Advise skips the count increment, and the finally block
                    // still releases the lock.
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    connectionPoint.Advise(pEvents, out iCookie);
                    // The connection point reference is released at once. The live connection is
                    // identified only by the cookie, and Unadvise looks the point up again.
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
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
        /// Disconnects only when a cookie exists and this remove is the last counted one. Example:
        /// a count of three goes 3 to 2, then 2 to 1, and the third remove finds 1, disconnects,
        /// and ends at 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SecuritySafeCritical]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                if (iCookie != 0 && iRefCount == 1)
                {
                    IConnectionPoint connectionPoint = null;
                    IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
                    Guid riid = type.GUID;
                    container.FindConnectionPoint(ref riid, out connectionPoint);
                    connectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
                    // Resetting the cookie makes the next Advise reconnect instead of just
                    // counting.
                    iCookie = 0;
                }
                // The count is decremented on every remove of an attached handler, even when no
                // connection exists.
                iRefCount--;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The disposing branch disconnects and then releases. If Unadvise throws, ReleaseInterface
        /// is not reached in that call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unadvise disconnects at a count of one, whatever number of handlers is still
                // attached.
                iCookieIDocumentClassifierProjectEventsRefCount = 1;
                // Unadvise must run before ReleaseInterface, because it casts pInterface to
                // IConnectionPointContainer and pInterface is null after release. A second Dispose
                // finds a zero cookie, skips the disconnect, and sets the count to 0.
                Unadvise(typeof(IDocumentClassifierProjectEvents), ref iCookieIDocumentClassifierProjectEvents, ref iCookieIDocumentClassifierProjectEventsRefCount);
                ReleaseInterface();
            }
            else
            {
                // During finalization only the COM reference is released; no connection point call
                // is made.
                ReleaseInterfaceFromFinalizer();
            }
        }

        /// <summary>
        /// Works on a local copy and swallows any exception from ReleaseComObject. The field is
        /// nulled either way, so a repeated call finds null and does nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IDocumentClassifierProject pLocal = pInterface;
                if (pLocal != null)
                {
                    Marshal.ReleaseComObject(pLocal);
                }
            }
            catch
            {
            }
            pInterface = null;
        }

        /// <summary>
        /// Same release as ReleaseInterface, except that a non-null strStack is first written to
        /// debug output.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceFromFinalizer()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                IDocumentClassifierProject pLocal = pInterface;
                if (pLocal != null)
                {
                    Marshal.ReleaseComObject(pLocal);
                }
            }
            catch
            {
            }
            pInterface = null;
        }

        public void Dispose()
        {
            // Runs the full cleanup before suppressing finalization, so the finalizer does not
            // release the COM object a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The sink handed to COM. COM calls its Fire methods, which read the parent's delegate
        /// fields through pParent and call each handler in turn.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentClassifierProjectEventsClass : CEventClass, IDocumentClassifierProjectEvents
        {
            public DocumentClassifierProject pParent;

            [SecuritySafeCritical]
            public IDocumentClassifierProjectEventsClass(DocumentClassifierProject pparent) : base()
            {
                pParent = pparent;
            }

            /// <summary>
            /// For each handler, a fresh wrapper is built from AddRef(Class). An exception from one
            /// handler is swallowed, so the remaining handlers still run and no exception returns
            /// to the COM caller.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireClassAdded(IDocumentClassifierClass Class, IntPtr UniqueID)
            {
                if (pParent.pClassAddedHandler != null)
                {
                    // GetInvocationList gives an array snapshot, so handlers added or removed
                    // during dispatch do not change the current loop. The ?? supplies an empty
                    // array if the field became null after the check above.
                    foreach (MulticastDelegate handler in pParent.pClassAddedHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ClassAddedHandler)handler)(DocumentClassifierClassConverter.InterfaceToClass(AddRef(Class) as IDocumentClassifierClass), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Called once per callback after the loop, including when no handler is attached,
                // paired with the AddRef calls made for each handler.
                CEventClass.Release(Class);
            }

            /// <summary>
            /// Same per-handler AddRef, conversion and swallowed exceptions as FireClassAdded, with
            /// UniqueID forwarded unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireClassRemoved(IDocumentClassifierClass Class, IntPtr UniqueID)
            {
                if (pParent.pClassRemovedHandler != null)
                {
                    foreach (MulticastDelegate handler in pParent.pClassRemovedHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ClassRemovedHandler)handler)(DocumentClassifierClassConverter.InterfaceToClass(AddRef(Class) as IDocumentClassifierClass), UniqueID);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Class);
            }

            /// <summary>
            /// Like FireClassRemoved, and also passes the Name string through unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireClassNameChanged(IDocumentClassifierClass Class, IntPtr UniqueID, string Name)
            {
                if (pParent.pClassNameChangedHandler != null)
                {
                    foreach (MulticastDelegate handler in pParent.pClassNameChangedHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ClassNameChangedHandler)handler)(DocumentClassifierClassConverter.InterfaceToClass(AddRef(Class) as IDocumentClassifierClass), UniqueID, Name);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(Class);
            }

            /// <summary>
            /// No interface argument is involved, so there is no AddRef or Release here; Success
            /// goes to each handler as received.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireProjectTrained(bool Success)
            {
                if (pParent.pProjectTrainedHandler != null)
                {
                    foreach (MulticastDelegate handler in pParent.pProjectTrainedHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ProjectTrainedHandler)handler)(Success);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// All four progress values pass unchanged to each handler, and a handler that throws
            /// does not stop the others.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireProgress(int OverallPercent, int Percent, string File, int Page)
            {
                if (pParent.pProgressHandler != null)
                {
                    foreach (MulticastDelegate handler in pParent.pProgressHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ProgressHandler)handler)(OverallPercent, Percent, File, Page);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same dispatch as FireProjectTrained, for the classification-ready callback.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireClassificationReady(bool Success)
            {
                if (pParent.pClassificationReadyHandler != null)
                {
                    foreach (MulticastDelegate handler in pParent.pClassificationReadyHandler?.GetInvocationList() ?? new Delegate[0])
                    {
                        if (handler != null)
                        {
                            try
                            {
                                ((ClassificationReadyHandler)handler)(Success);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The class-related handler types take the converted wrapper plus the UniqueID given by
        /// COM in the callback.
        /// </summary>
        public delegate void ClassAddedHandler(DocumentClassifierClass Class, IntPtr UniqueID);
        public delegate void ClassNameChangedHandler(DocumentClassifierClass Class, IntPtr UniqueID, string Name);
        public delegate void ClassRemovedHandler(DocumentClassifierClass Class, IntPtr UniqueID);
        public delegate void ClassificationReadyHandler(bool Success);
        public delegate void ProgressHandler(int OverallPercent, int Percent, string File, int Page);
        public delegate void ProjectTrainedHandler(bool Success);
    }
}
