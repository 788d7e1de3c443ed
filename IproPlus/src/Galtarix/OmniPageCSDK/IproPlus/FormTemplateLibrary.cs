/*
 * Wraps a native form template library: it lists, adds, removes, finds, matches and saves
 * templates by forwarding each call to IFormTemplateLibrary, and returns linked objects as
 * wrappers built by their converters. It also exposes five library events through one COM
 * connection point. Each event accessor updates its own delegate field and then calls Advise or
 * Unadvise, which share a single cookie and reference count under a lock on this. The nested sink
 * is registered on that connection point, and the native side calls its Fire methods, which
 * forward to the handlers stored on the parent. Dispose first disconnects the sink and then
 * releases the interface.
 */
namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Security;
    using System.Threading;

    public class FormTemplateLibrary : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Connection point cookie shared by all five events; zero means no sink is connected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIFormTemplateLibraryEvents;
        /// <summary>
        /// Running count of handler adds that took place while a connection was open, shared by all
        /// five events; the connection closes when a remove finds it at one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIFormTemplateLibraryEventsRefCount;
        /// <summary>
        /// The single sink object passed to the connection point; it reads the handler fields below
        /// through its back reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IFormTemplateLibraryEventsClass pIFormTemplateLibraryEventsClass;
        /// <summary>
        /// Native interface; every member forwards through it, and Advise and Unadvise cast it to
        /// IConnectionPointContainer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IFormTemplateLibrary pInterface;
        /// <summary>
        /// One multicast delegate per event; the sink's Fire methods read these fields when the
        /// native side raises an event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal TemplateAddedHandler pTemplateAddedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal TemplateRemovedHandler pTemplateRemovedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal TemplateNameChangedHandler pTemplateNameChangedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal TemplateFolderChangedHandler pTemplateFolderChangedHandler;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TemplatePageChangedHandler pTemplatePageChangedHandler;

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
        /// Casting p to IFormTemplateLibrary makes any other type fail with InvalidCastException.
        /// The sink is built last, but nothing connects it until the first handler is added.
        /// </summary>
        [SecuritySafeCritical]
        internal FormTemplateLibrary(object p)
        {
            base.strStack = null;
            this.pInterface = (IFormTemplateLibrary) p;
            CDebugObjects.Debug(this);
            this.iCookieIFormTemplateLibraryEvents = 0;
            this.iCookieIFormTemplateLibraryEventsRefCount = 0;
            this.pTemplateAddedHandler = null;
            this.pTemplateRemovedHandler = null;
            this.pTemplateNameChangedHandler = null;
            this.pTemplateFolderChangedHandler = null;
            this.pTemplatePageChangedHandler = null;
            this.pIFormTemplateLibraryEventsClass = new IFormTemplateLibraryEventsClass(this);
        }

        /// <summary>
        /// Releases the interface, swallows any exception and always nulls the field, so repeated
        /// calls do nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IFormTemplateLibrary pInterface = this.pInterface;
                if (pInterface != null)
                {
                    // Release failures are swallowed; Dispose has already unadvised the sink.
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        /// <summary>
        /// Writes any recorded strStack text to debug output and then releases the interface in the
        /// same way as ReleaseInterface, but leaves the event connection in place.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (base.strStack != null)
            {
                Debug.Write(base.strStack);
            }
            try
            {
                IFormTemplateLibrary pInterface = this.pInterface;
                if (pInterface != null)
                {
                    Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception)
            {
            }
            this.pInterface = null;
        }

        /// <summary>
        /// The public GetEnumerator lets foreach run over the library; FormTemplateEnumerator wraps
        /// the native enumerator, and the element type seen by foreach is object.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            return new FormTemplateEnumerator(this.pInterface.GetEnumerator());
        }

        /// <summary>
        /// The index goes unchanged to the native indexer, and the result comes back as a
        /// FormTemplate wrapper through the out parameter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out FormTemplate FormTemplate)
        {
            FormTemplate = FormTemplateConverter.InterfaceToClass(this.pInterface[Index]);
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

        public IntPtr UniqueID
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.UniqueID;
            }
        }

        /// <summary>
        /// Equality rests on the native UniqueID, so separate wrappers around the same library
        /// compare equal; null or another type gives false.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            FormTemplateLibrary library = obj as FormTemplateLibrary;
            if (library == null)
            {
                return false;
            }
            IntPtr uniqueID = this.UniqueID;
            return (library.UniqueID == uniqueID);
        }

        [SecuritySafeCritical]
        public override int GetHashCode()
        {
            return this.UniqueID.GetHashCode();
        }

        public bool Editable
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.pInterface.Editable;
            }
        }

        public bool Dirty
        {
            [SecuritySafeCritical]
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.pInterface.Dirty;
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

        /// <summary>
        /// Both optional arguments default to null and go through their unwrappers before the
        /// native Save receives them along with the Library string.
        /// </summary>
        [SecuritySafeCritical]
        public void Save([In] string Library, [In, Optional, DefaultParameterValue(null)] Document EmbeddingDocument, [In, Optional, DefaultParameterValue(null)] SettingManager SettingManager)
        {
            this.pInterface.Save(Library, DocumentUnwrapper.ClassToInterface(EmbeddingDocument), SettingManagerUnwrapper.ClassToInterface(SettingManager));
        }

        /// <summary>
        /// PageOrTemplateFile passes through PageUnwrapper.ObjectToObject before the native call;
        /// the Folder default of "0" is passed on as given, and the new entry comes back as a
        /// FormTemplate wrapper.
        /// </summary>
        [SecuritySafeCritical]
        public void Add([In] object PageOrTemplateFile, [Optional, DefaultParameterValue("0"), In] string Folder, out FormTemplate FormTemplate)
        {
            FormTemplate = FormTemplateConverter.InterfaceToClass(this.pInterface.Add(PageUnwrapper.ObjectToObject(PageOrTemplateFile), Folder));
        }

        /// <summary>
        /// IndexOrFormTemplate passes through FormTemplateUnwrapper.ObjectToObject before the
        /// native Remove receives it.
        /// </summary>
        [SecuritySafeCritical]
        public void Remove([In] object IndexOrFormTemplate)
        {
            this.pInterface.Remove(FormTemplateUnwrapper.ObjectToObject(IndexOrFormTemplate));
        }

        [SecuritySafeCritical]
        public void ItemByUniqueID([In] IntPtr ID, out FormTemplate FormTemplate)
        {
            FormTemplate = FormTemplateConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
        }

        /// <summary>
        /// The Page is unwrapped, the optional Folder, Name, FirstPage and LastPage values are
        /// passed unchanged, and the native result is wrapped as MatchingFormTemplates.
        /// </summary>
        [SecuritySafeCritical]
        public void Match([In] Page Page, [Optional, DefaultParameterValue("0"), In] string Folder, [Optional, DefaultParameterValue("0"), In] string Name, [Optional, DefaultParameterValue(-1), In] int FirstPage, [Optional, DefaultParameterValue(-1), In] int LastPage, out MatchingFormTemplates FormTemplates)
        {
            FormTemplates = MatchingFormTemplatesConverter.InterfaceToClass(this.pInterface.Match(PageUnwrapper.ClassToInterface(Page), Folder, Name, FirstPage, LastPage));
        }

        public event TemplateAddedHandler OnTemplateAdded
        {
            [SecuritySafeCritical]
            add
            {
                // The delegate is combined before Advise, so a connection that opens here already
                // finds the handler. Every add calls Advise, which raises the shared count once a
                // cookie exists.
                this.pTemplateAddedHandler += value;
                this.Advise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount, this.pIFormTemplateLibraryEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // Unadvise below lowers the count only when value was added and is removed from
                // the delegate. It disconnects only when this is the last handler across all five
                // events.
                if (this.pTemplateAddedHandler != (this.pTemplateAddedHandler -= value))
                    this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            }
        }

        /// <summary>
        /// Same add and remove pattern as OnTemplateAdded, on its own delegate field but with the
        /// shared cookie and count.
        /// </summary>
        public event TemplateRemovedHandler OnTemplateRemoved
        {
            [SecuritySafeCritical]
            add
            {
                this.pTemplateRemovedHandler += value;
                this.Advise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount, this.pIFormTemplateLibraryEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (this.pTemplateRemovedHandler != (this.pTemplateRemovedHandler -= value))
                    this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            }
        }

        /// <summary>
        /// Same pattern again; the Name argument of the event reaches handlers unchanged.
        /// </summary>
        public event TemplateNameChangedHandler OnTemplateNameChanged
        {
            [SecuritySafeCritical]
            add
            {
                this.pTemplateNameChangedHandler += value;
                this.Advise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount, this.pIFormTemplateLibraryEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (this.pTemplateNameChangedHandler != (this.pTemplateNameChangedHandler -= value))
                    this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            }
        }

        /// <summary>
        /// Same pattern again; the Folder argument of the event reaches handlers unchanged.
        /// </summary>
        public event TemplateFolderChangedHandler OnTemplateFolderChanged
        {
            [SecuritySafeCritical]
            add
            {
                this.pTemplateFolderChangedHandler += value;
                this.Advise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount, this.pIFormTemplateLibraryEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (this.pTemplateFolderChangedHandler != (this.pTemplateFolderChangedHandler -= value))
                    this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            }
        }

        /// <summary>
        /// Same pattern again; the Page argument of the event reaches handlers unchanged.
        /// </summary>
        public event TemplatePageChangedHandler OnTemplatePageChanged
        {
            [SecuritySafeCritical]
            add
            {
                this.pTemplatePageChangedHandler += value;
                this.Advise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount, this.pIFormTemplateLibraryEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (this.pTemplatePageChangedHandler != (this.pTemplatePageChangedHandler -= value))
                    this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            }
        }

        /// <summary>
        /// Adds run under a lock on this, so the check and set of the cookie are done as one step.
        /// Example: adding handlers to OnTemplateAdded and then OnTemplateRemoved opens the
        /// connection on the first add (count 1) and only raises the count on the second (count 2).
        /// </summary>
        [SecuritySafeCritical, EditorBrowsable(EditorBrowsableState.Never)]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            Monitor.Enter(this);
            try
            {
                // A zero cookie means no connection yet, so this is the only place the sink gets
                // registered.
                if (iCookie == 0)
                {
                    IConnectionPoint ppCP = null;
                    // The connection point is looked up by the GUID of the events interface passed
                    // in, which is always IFormTemplateLibraryEvents.
                    Guid riid = type.GUID;
                    ((IConnectionPointContainer) this.pInterface).FindConnectionPoint(ref riid, out ppCP);
                    // The native side fills iCookie; the connection point is released right after,
                    // because only the cookie is needed to disconnect later.
                    ppCP.Advise(pEvents, out iCookie);
                    if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                    // The count rises only when a real cookie came back, so a failed connect
                    // leaves both values at zero.
                    if (iCookie != 0)
                    {
                        iRefCount++;
                    }
                }
                else
                {
                    // Connection already open: just count one more handler.
                    iRefCount++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Continuing the example: the first remove finds count 2, so it only lowers the count to
        /// 1; the second finds count 1, disconnects, clears the cookie and ends at 0.
        /// </summary>
        [SecuritySafeCritical, EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                // Disconnects only when a connection exists and this is the last counted handler.
                if ((iCookie != 0) && (iRefCount == 1))
                {
                    IConnectionPoint ppCP = null;
                    Guid riid = type.GUID;
                    ((IConnectionPointContainer) this.pInterface).FindConnectionPoint(ref riid, out ppCP);
                    // The stored cookie identifies this sink's connection to the native side.
                    ppCP.Unadvise(iCookie);
                    if (Marshal.IsComObject(ppCP)) Marshal.ReleaseComObject(ppCP);
                    // Clearing the cookie lets the next add open a fresh connection.
                    iCookie = 0;
                }
                // Lowered on each remove of an added handler, even when no connection exists.
                iRefCount--;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

    /// <summary>
    /// Disconnecting comes before releasing, because Unadvise needs pInterface as its connection
    /// point container; the finalization path skips disconnecting.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // Unadvise disconnects at a count of one, whatever number of handlers is still
            // attached.
            this.iCookieIFormTemplateLibraryEventsRefCount = 1;
            // The count ends at 0 after this call; with no connection (cookie 0) it only lowers
            // the count.
            this.Unadvise(typeof(IFormTemplateLibraryEvents), ref this.iCookieIFormTemplateLibraryEvents, ref this.iCookieIFormTemplateLibraryEventsRefCount);
            ReleaseInterface();
        }
        else
        {
            ReleaseInterfaceOnFinalize();
        }
    }

    /// <summary>
    /// Runs the full disconnect and release, then stops finalization from running the release path
    /// a second time.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

        /// <summary>
        /// Handler shapes for the five events: each receives the template wrapper and its UniqueID,
        /// and three also receive the changed value.
        /// </summary>
        public delegate void TemplateAddedHandler(FormTemplate FormTemplate, IntPtr UniqueID);

        public delegate void TemplateFolderChangedHandler(FormTemplate FormTemplate, IntPtr UniqueID, string Folder);

        public delegate void TemplateNameChangedHandler(FormTemplate FormTemplate, IntPtr UniqueID, string Name);

        public delegate void TemplatePageChangedHandler(FormTemplate FormTemplate, IntPtr UniqueID, int Page);

        public delegate void TemplateRemovedHandler(FormTemplate FormTemplate, IntPtr UniqueID);

        /// <summary>
        /// The sink registered by Advise; the native library calls its Fire methods, and each one
        /// forwards to the matching delegate field on the parent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IFormTemplateLibraryEventsClass : CEventClass, IFormTemplateLibraryEvents
        {
            /// <summary>
            /// Back reference to the owning library, so the handler fields are read at the time
            /// each event fires.
            /// </summary>
            public FormTemplateLibrary pParent;

            [SecuritySafeCritical]
            public IFormTemplateLibraryEventsClass(FormTemplateLibrary pparent)
            {
                this.pParent = pparent;
            }

            /// <summary>
            /// Each handler gets its own FormTemplate wrapper built from CEventClass.AddRef on the
            /// incoming interface, and the UniqueID is passed through unchanged.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireTemplateAdded(IFormTemplate FormTemplate, IntPtr UniqueID)
            {
                // The handler field is read on each use, so a handler removed between the null
                // check and the walk can still be called once from the copied invocation list,
                // and an empty list is walked when the last one was removed there.
                if (this.pParent.pTemplateAddedHandler != null)
                {
                    // Walking a copied invocation list instead of invoking the delegate lets each
                    // handler run in its own try block.
                    Delegate[] invocationList = this.pParent.pTemplateAddedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate handler = invocationList[i];
                        if (handler != null)
                        {
                            // Exceptions from a handler are swallowed, so the later handlers still
                            // run and nothing reaches the native caller.
                            try
                            {
                                ((TemplateAddedHandler)handler)(FormTemplateConverter.InterfaceToClass(CEventClass.AddRef(FormTemplate) as IFormTemplate), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // Runs after the loop whether or not any handler was attached.
                CEventClass.Release(FormTemplate);
            }

            /// <summary>
            /// Same flow as FireTemplateAdded, for the removed delegate.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireTemplateRemoved(IFormTemplate FormTemplate, IntPtr UniqueID)
            {
                if (this.pParent.pTemplateRemovedHandler != null)
                {
                    Delegate[] invocationList = this.pParent.pTemplateRemovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate handler = invocationList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((TemplateRemovedHandler)handler)(FormTemplateConverter.InterfaceToClass(CEventClass.AddRef(FormTemplate) as IFormTemplate), UniqueID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(FormTemplate);
            }

            /// <summary>
            /// Same flow as FireTemplateAdded; Name is passed on to each handler.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireTemplateNameChanged(IFormTemplate FormTemplate, IntPtr UniqueID, string Name)
            {
                if (this.pParent.pTemplateNameChangedHandler != null)
                {
                    Delegate[] invocationList = this.pParent.pTemplateNameChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate handler = invocationList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((TemplateNameChangedHandler)handler)(FormTemplateConverter.InterfaceToClass(CEventClass.AddRef(FormTemplate) as IFormTemplate), UniqueID, Name);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(FormTemplate);
            }

            /// <summary>
            /// Same flow as FireTemplateAdded; Folder is passed on to each handler.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireTemplateFolderChanged(IFormTemplate FormTemplate, IntPtr UniqueID, string Folder)
            {
                if (this.pParent.pTemplateFolderChangedHandler != null)
                {
                    Delegate[] invocationList = this.pParent.pTemplateFolderChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate handler = invocationList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((TemplateFolderChangedHandler)handler)(FormTemplateConverter.InterfaceToClass(CEventClass.AddRef(FormTemplate) as IFormTemplate), UniqueID, Folder);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(FormTemplate);
            }

            /// <summary>
            /// Same flow as FireTemplateAdded; Page is passed on to each handler.
            /// </summary>
            [SecuritySafeCritical]
            public virtual void FireTemplatePageChanged(IFormTemplate FormTemplate, IntPtr UniqueID, int Page)
            {
                if (this.pParent.pTemplatePageChangedHandler != null)
                {
                    Delegate[] invocationList = this.pParent.pTemplatePageChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invocationList.Length; i++)
                    {
                        Delegate handler = invocationList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((TemplatePageChangedHandler)handler)(FormTemplateConverter.InterfaceToClass(CEventClass.AddRef(FormTemplate) as IFormTemplate), UniqueID, Page);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                CEventClass.Release(FormTemplate);
            }
        }
    }
}
