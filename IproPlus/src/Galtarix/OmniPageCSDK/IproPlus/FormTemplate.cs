/*
 * Wraps a native form template object behind managed members that forward each call to the
 * IFormTemplate interface held in pInterface. Values such as Name, Folder and Page go straight
 * through, and linked objects such as Engine, Library and UserZones are handed back as wrappers
 * built by the matching converter. Page and Document arguments are unwrapped to their interfaces
 * before each native call. Identity follows the native UniqueID, and Dispose releases the
 * interface, after which every forwarding member would hit a null field.
 */
namespace Galtarix.OmniPageCSDK.IproPlus
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Security;

    public class FormTemplate : IproPlusClass, IDisposable
    {
        /// <summary>
        /// The only state: the native interface, set once by the constructor and nulled by either
        /// release path, so members called after Dispose throw NullReferenceException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IFormTemplate pInterface;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object IproPlusInterface
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface;
            }
        }

        /// <summary>
        /// Casting p to IFormTemplate makes an object of any other type fail here with
        /// InvalidCastException.
        /// </summary>
        [SecuritySafeCritical]
        internal FormTemplate(object p)
        {
            // strStack starts null; the finalization path writes it to debug output only if it
            // holds text by then.
            base.strStack = null;
            this.pInterface = (IFormTemplate) p;
            CDebugObjects.Debug(this);
        }

        /// <summary>
        /// Works on a local copy, releases it and swallows any exception; the field is nulled in
        /// every case, so a second call finds null and does nothing.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                IFormTemplate pInterface = this.pInterface;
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
        /// Same release as ReleaseInterface, preceded by writing any recorded strStack text to the
        /// debug output.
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
                IFormTemplate pInterface = this.pInterface;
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
        /// Results come back through out parameters; EngineConverter turns the native engine
        /// interface into an Engine wrapper.
        /// </summary>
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
        /// Equality rests on the native UniqueID, so two separate wrappers around the same template
        /// compare equal; null or any other type gives false.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            FormTemplate template = obj as FormTemplate;
            if (template == null)
            {
                return false;
            }
            IntPtr uniqueID = this.UniqueID;
            return (template.UniqueID == uniqueID);
        }

        /// <summary>
        /// Hashes the same UniqueID that Equals compares, so equal wrappers always share a hash
        /// code.
        /// </summary>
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

        public string Folder
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.Folder;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.Folder = value;
            }
        }

        public int Page
        {
            [SecuritySafeCritical]
            get
            {
                return this.pInterface.Page;
            }
            [SecuritySafeCritical]
            set
            {
                this.pInterface.Page = value;
            }
        }

        [SecuritySafeCritical]
        public void GetLibrary(out FormTemplateLibrary Library)
        {
            Library = FormTemplateLibraryConverter.InterfaceToClass(this.pInterface.Library);
        }

        [SecuritySafeCritical]
        public void GetUserZones(out UserZones UserZones)
        {
            UserZones = UserZonesConverter.InterfaceToClass(this.pInterface.UserZones);
        }

        /// <summary>
        /// Apply, SaveToPage and LoadFromPage each pass the Page through
        /// PageUnwrapper.ClassToInterface before the native call.
        /// </summary>
        [SecuritySafeCritical]
        public void Apply([In] Page Page)
        {
            this.pInterface.Apply(PageUnwrapper.ClassToInterface(Page));
        }

        /// <summary>
        /// EmbeddingDocument defaults to null and is unwrapped the same way before being passed on
        /// together with the Template string.
        /// </summary>
        [SecuritySafeCritical]
        public void Save([In] string Template, [In, Optional, DefaultParameterValue(null)] Document EmbeddingDocument)
        {
            this.pInterface.Save(Template, DocumentUnwrapper.ClassToInterface(EmbeddingDocument));
        }

        [SecuritySafeCritical]
        public void SaveToPage([In] Page Page)
        {
            this.pInterface.SaveToPage(PageUnwrapper.ClassToInterface(Page));
        }

        [SecuritySafeCritical]
        public void LoadFromPage([In] Page Page)
        {
            this.pInterface.LoadFromPage(PageUnwrapper.ClassToInterface(Page));
        }

    /// <summary>
    /// disposing true releases the interface directly; false takes the finalization path, which
    /// also writes strStack.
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
        // Release comes first; SuppressFinalize then keeps the finalization path from running
        // again on an interface that is already gone.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    }
}
