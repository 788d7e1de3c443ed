/*
 * Wraps the engine's COM collection of document classifier projects, turning each returned
 * interface into a DocumentClassifierProject wrapper and unwrapping wrapper arguments before they
 * reach COM. All three managed events share one COM connection point: the first subscription
 * advises a nested sink object, later ones only raise a shared count, and removals lower it until
 * the last counted one disconnects. The sink receives the engine's callbacks and wraps the project
 * interface separately for each subscriber. Dispose drops the connection before releasing the
 * collection interface. The DEBUG define keeps the Debug.Write call in ReleaseInterfaceOnFinalize
 * compiled in.
 */
#define DEBUG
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
using System.Security.Permissions;
using System.Threading;
using Galtarix.OmniPageCSDK;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    public class DocumentClassifierProjects : IproPlusClass, IDisposable
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int iCookieIDocumentClassifierProjectsEvents;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal int iCookieIDocumentClassifierProjectsEventsRefCount;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocumentClassifierProjectsEventsClass pIDocumentClassifierProjectsEventsClass;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDocumentClassifierProjects pInterface;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ProjectAddedHandler pProjectAddedHandler;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ProjectRemovedHandler pProjectRemovedHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal ProjectNameChangedHandler pProjectNameChangedHandler;

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get { return pInterface; }
        }

        [SecuritySafeCritical]
        internal DocumentClassifierProjects(object p)
        {
            // Nothing here assigns strStack; ReleaseInterfaceOnFinalize writes it to the debug output only when it has
            // been set elsewhere.
            strStack = null;
            // The cast throws InvalidCastException if p does not implement
            // IDocumentClassifierProjects; a null p is stored as null.
            pInterface = (IDocumentClassifierProjects)p;
            CDebugObjects.Debug(this);
            iCookieIDocumentClassifierProjectsEvents = 0;
            iCookieIDocumentClassifierProjectsEventsRefCount = 0;
            pProjectAddedHandler = null;
            pProjectRemovedHandler = null;
            pProjectNameChangedHandler = null;
            // Built before any subscription is possible, so Advise always has a sink object to
            // register.
            pIDocumentClassifierProjectsEventsClass = new IDocumentClassifierProjectsEventsClass(this);
        }

        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            // Any exception from ReleaseComObject, such as for an object that is not a COM object,
            // is swallowed so the field is still cleared.
            try { if (pInterface != null) Marshal.ReleaseComObject(pInterface); }
            catch (Exception) { }
            pInterface = null;
        }

        [SecuritySafeCritical]
        private void ReleaseInterfaceOnFinalize()
        {
            if (strStack != null)
                Debug.Write(strStack);
            // Same release as ReleaseInterface; the only difference is the optional debug output
            // before it.
            try { if (pInterface != null) Marshal.ReleaseComObject(pInterface); }
            catch (Exception) { }
            pInterface = null;
        }

        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Each enumerated item passes through DocumentClassifierProjectEnumerator, so callers see wrapper objects rather than
            // raw COM interfaces.
            return new DocumentClassifierProjectEnumerator(pInterface.GetEnumerator());
        }

        [SecuritySafeCritical]
        public void GetItem(int Index, out DocumentClassifierProject DocumentClassifierProject)
        {
            // Uses the COM collection's indexer, so the valid index range and any out-of-range
            // error come from the engine; a null item gives a null out value.
            DocumentClassifierProject = DocumentClassifierProjectConverter.InterfaceToClass(pInterface[Index]);
        }
        public int Count
        {
            [SecuritySafeCritical]
            get { return pInterface.Count; }
        }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            // Builds a new Engine wrapper on every call, over the engine interface the collection
            // reports.
            Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
        }
        [SecuritySafeCritical]
        public void Add([In] string Name, [In, Optional, DefaultParameterValue(null)] SettingManager SettingManager, out DocumentClassifierProject DocumentClassifierProject)
        {
            // An omitted SettingManager is unwrapped to null, so the engine then receives a null
            // interface.
            DocumentClassifierProject = DocumentClassifierProjectConverter.InterfaceToClass(pInterface.Add(Name, SettingManagerUnwrapper.ClassToInterface(SettingManager)));
        }

        [SecuritySafeCritical]
        public void Remove([In] object Item)
        {
            // Item is passed through DocumentClassifierProjectUnwrapper.ObjectToObject before reaching COM.
            pInterface.Remove(DocumentClassifierProjectUnwrapper.ObjectToObject(Item));
        }

        [SecuritySafeCritical]
        public void RemoveAll()
        {
            pInterface.RemoveAll();
        }

        [SecuritySafeCritical]
        public void Open([In] string Project, [In, Optional, DefaultParameterValue(null)] Document EmbeddingDocument, [In, Optional, DefaultParameterValue(null)] SettingManager SettingManager, [In, Optional, MarshalAs(UnmanagedType.U1), DefaultParameterValue(false)] bool Editable, out DocumentClassifierProject DocumentClassifierProject)
        {
            // Both optional wrappers are unwrapped with null passed through, and Editable is false
            // unless given.
            DocumentClassifierProject = DocumentClassifierProjectConverter.InterfaceToClass(pInterface.Open(Project, DocumentUnwrapper.ClassToInterface(EmbeddingDocument), SettingManagerUnwrapper.ClassToInterface(SettingManager), Editable));
        }

        [SecuritySafeCritical]
        public void ItemByUniqueID([In] IntPtr ID, out DocumentClassifierProject DocumentClassifierProject)
        {
            // The ID is handed to the engine as a raw IntPtr value, and a null result gives a null
            // out value.
            DocumentClassifierProject = DocumentClassifierProjectConverter.InterfaceToClass(pInterface.ItemByUniqueID(ID));
        }

        public event ProjectAddedHandler OnProjectAdded
        {
            [SecuritySafeCritical]
            add
            {
                pProjectAddedHandler += value;
                // The handler is stored before Advise, so a callback arriving as soon as the
                // connection is made already finds it.
                Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                // Unadvise lowers the count only when the delegate was subscribed, so an unmatched
                // remove cannot drop the connection while other handlers remain.
                if (pProjectAddedHandler != (pProjectAddedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
            }
        }

        public event ProjectRemovedHandler OnProjectRemoved
        {
            [SecuritySafeCritical]
            add
            {
                pProjectRemovedHandler += value;
                // Same order as OnProjectAdded: store the handler, then count it against the
                // shared connection.
                Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pProjectRemovedHandler != (pProjectRemovedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
            }
        }

        public event ProjectNameChangedHandler OnProjectNameChanged
        {
            [SecuritySafeCritical]
            add
            {
                pProjectNameChangedHandler += value;
                // Same order as the other events, sharing the one cookie and count.
                Advise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount, pIDocumentClassifierProjectsEventsClass);
            }
            [SecuritySafeCritical]
            remove
            {
                if (pProjectNameChangedHandler != (pProjectNameChangedHandler -= value))
                    Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never), SecuritySafeCritical]
        internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
        {
            // Locking on the instance keeps the cookie check and the count update together when
            // events are subscribed from several threads.
            Monitor.Enter(this);
            try
            {
                // Only the first subscription talks to COM; with a cookie already held the call
                // just increments the count, e.g. 2 becomes 3.
                if (iCookie == 0)
                {
                    IConnectionPoint pConnectionPoint = null;
                    // The event interface's GUID selects which connection point the collection
                    // returns.
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer)pInterface).FindConnectionPoint(ref guid, out pConnectionPoint);
                    // Registers the sink; the cookie is written back through the ref parameter
                    // into the caller's field.
                    pConnectionPoint.Advise(pEvents, out iCookie);
                    // The connection point is released at once; Unadvise looks it up again and
                    // needs only the cookie.
                    if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
                    // A zero cookie leaves the count unchanged, so the next add tries to connect
                    // again.
                    if (iCookie != 0)
                        iRefCount++;
                }
                else
                    iRefCount++;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        [SecuritySafeCritical, EditorBrowsable(EditorBrowsableState.Never)]
        internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
        {
            Monitor.Enter(this);
            try
            {
                // Disconnects only on the last counted removal, e.g. with three handlers removed
                // one by one the count reads 1 on the third removal and the connection is dropped.
                if ((iCookie != 0) && (iRefCount == 1))
                {
                    IConnectionPoint pConnectionPoint = null;
                    Guid guid = type.GUID;
                    ((IConnectionPointContainer)pInterface).FindConnectionPoint(ref guid, out pConnectionPoint);
                    pConnectionPoint.Unadvise(iCookie);
                    if (Marshal.IsComObject(pConnectionPoint)) Marshal.ReleaseComObject(pConnectionPoint);
                    // Clearing the cookie lets a later Advise connect afresh.
                    iCookie = 0;
                }
                // Decrements on each removal of an attached handler, even with no cookie held.
                iRefCount += -1;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing path also ends the event connection; the other path only releases the
            // interface.
            if (disposing)
            {
                // Unadvise disconnects at a count of one, whatever number of handlers is still
                // attached.
                iCookieIDocumentClassifierProjectsEventsRefCount = 1;
                Unadvise(typeof(IDocumentClassifierProjectsEvents), ref iCookieIDocumentClassifierProjectsEvents, ref iCookieIDocumentClassifierProjectsEventsRefCount);
                // Released after Unadvise, which still needs pInterface to find the connection
                // point.
                ReleaseInterface();
            }
            else
                ReleaseInterfaceOnFinalize();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal class IDocumentClassifierProjectsEventsClass : CEventClass, IDocumentClassifierProjectsEvents
        {
            public DocumentClassifierProjects pParent;
            [SecuritySafeCritical]
            public IDocumentClassifierProjectsEventsClass(DocumentClassifierProjects pparent)
            {
                // Kept so that each callback reads the parent's delegate fields as they stand at
                // event time.
                pParent = pparent;
            }
            [SecuritySafeCritical]
            public virtual void FireProjectAdded(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID)
            {
                if (pParent.pProjectAddedHandler != null)
                {
                    // Taking the invocation list once means handlers added or removed during the
                    // callback do not change who is called this time.
                    Delegate[] invokeList = pParent.pProjectAddedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invokeList.Length; i++)
                    {
                        Delegate handler = invokeList[i];
                        if (handler != null)
                        {
                            // Each handler gets its own wrapper, built from AddRef's result, and
                            // an exception from one handler is swallowed so the remaining handlers
                            // still run.
                            try
                            {
                                ((ProjectAddedHandler)handler)(DocumentClassifierProjectConverter.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                // Called once per callback after all handlers have returned, whether or not any
                // handler is attached.
                Release(DocumentClassifierProject);
            }
            [SecuritySafeCritical]
            public virtual void FireProjectRemoved(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID)
            {
                if (pParent.pProjectRemovedHandler != null)
                {
                    Delegate[] invokeList = pParent.pProjectRemovedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invokeList.Length; i++)
                    {
                        Delegate handler = invokeList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((ProjectRemovedHandler)handler)(DocumentClassifierProjectConverter.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                Release(DocumentClassifierProject);
            }
            [SecuritySafeCritical]
            public virtual void FireProjectNameChanged(IDocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID, string Name)
            {
                if (pParent.pProjectNameChangedHandler != null)
                {
                    Delegate[] invokeList = pParent.pProjectNameChangedHandler?.GetInvocationList() ?? new Delegate[0];
                    for (int i = 0; i < invokeList.Length; i++)
                    {
                        Delegate handler = invokeList[i];
                        if (handler != null)
                        {
                            try
                            {
                                ((ProjectNameChangedHandler)handler)(DocumentClassifierProjectConverter.InterfaceToClass(AddRef(DocumentClassifierProject) as IDocumentClassifierProject), UniqueID, Name);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                Release(DocumentClassifierProject);
            }
        }

        /// <summary>
        /// Each of the three event signatures receives a project wrapper built for that handler
        /// alone, plus the engine's unique ID.
        /// </summary>
        public delegate void ProjectAddedHandler(DocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID);

        public delegate void ProjectNameChangedHandler(DocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID, string Name);

        public delegate void ProjectRemovedHandler(DocumentClassifierProject DocumentClassifierProject, IntPtr UniqueID);
    }
}
