/*
 * Wraps the native result of a template match, the object that FormTemplateLibrary.Match returns
 * through MatchingFormTemplatesConverter. It forwards count, indexing, enumeration, lookup by
 * UniqueID, the best match and the Info text to IMatchingFormTemplates, and returns each entry as
 * a MatchingFormTemplate wrapper. It exposes no setters and no events, so its only state is the
 * interface, which Dispose releases.
 */
namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Security;

    public class MatchingFormTemplates : IproPlusClass, IDisposable
    {
        /// <summary>
        /// Native interface set by the constructor and nulled on release; every member forwards
        /// through it, so calls after Dispose throw NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal IMatchingFormTemplates pInterface;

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
        /// Casting p to IMatchingFormTemplates makes any other type fail here with
        /// InvalidCastException.
        /// </summary>
        [SecuritySafeCritical]
        internal MatchingFormTemplates(object p)
        {
            base.strStack = null;
            this.pInterface = (IMatchingFormTemplates) p;
            CDebugObjects.Debug(this);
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
                IMatchingFormTemplates pInterface = this.pInterface;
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
        /// Writes any recorded strStack text to debug output before doing the same release.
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
                IMatchingFormTemplates pInterface = this.pInterface;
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
        /// The public GetEnumerator makes foreach usable; MatchingFormTemplateEnumerator wraps the
        /// native enumerator.
        /// </summary>
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            return new MatchingFormTemplateEnumerator(this.pInterface.GetEnumerator());
        }

        /// <summary>
        /// The index goes to the native indexer unchanged, and the entry comes back as a wrapper
        /// through the out parameter.
        /// </summary>
        [SecuritySafeCritical]
        public void GetItem(int Index, out MatchingFormTemplate FormTemplate)
        {
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(this.pInterface[Index]);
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

        /// <summary>
        /// Returns a fresh wrapper for the library that produced this result.
        /// </summary>
        [SecuritySafeCritical]
        public void GetLibrary(out FormTemplateLibrary Library)
        {
            Library = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface.Library);
        }

        /// <summary>
        /// Read-only text that the native result supplies, returned without any change.
        /// </summary>
        public string Info
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.Info;
            }
        }

        /// <summary>
        /// BestMatch is read from the native result and returned as a MatchingFormTemplate wrapper.
        /// </summary>
        [SecuritySafeCritical]
        public void GetBestMatch(out MatchingFormTemplate FormTemplate)
        {
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(this.pInterface.BestMatch);
        }

        [SecuritySafeCritical]
        public void ItemByUniqueID([In] IntPtr ID, out MatchingFormTemplate FormTemplate)
        {
            FormTemplate = MatchingFormTemplateConverter.InterfaceToClass(this.pInterface.ItemByUniqueID(ID));
        }

    /// <summary>
    /// disposing true releases directly; false takes the finalization path with its strStack
    /// output.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseInterface();
        }
        else
        {
            ReleaseInterfaceOnFinalize();
        }
    }

    public void Dispose()
    {
        // Release first, then SuppressFinalize, so the finalization path does not run after an
        // explicit Dispose.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    }
}
