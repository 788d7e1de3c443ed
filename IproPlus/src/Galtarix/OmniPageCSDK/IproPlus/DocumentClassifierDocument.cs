#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>Provides access to the OCFdocclassifierDocument object.</summary>
	/// <remarks>
	/// <para>
	/// Document Classifier represents each page in the document in the project as a separate document and generates a list
	/// of documents. In the classification results, the document IDs are displayed as [document]_[page number]. For example,
	/// 1_2 represents document 1, page 2. Because each document holds only one page; the terms document and page are interchangeable.
	/// </para>
	/// </remarks>
	public class DocumentClassifierDocument : IproPlusClass, IDisposable
	{
		/// <summary>
		/// This wrapper owns one reference to the engine document. Dispose releases it and sets the
		/// field to null, after which any member that reads the interface will fail.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IDocumentClassifierDocument pInterface;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object IproPlusInterface
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		internal DocumentClassifierDocument(object p)
		{
			// strStack is only written out on the finalizer path, and only when it is non-null.
			strStack = null;
			pInterface = (IDocumentClassifierDocument)p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
			// Release exceptions are swallowed so Dispose never throws. The field is cleared
			// whatever the outcome.
			try
			{
				IDocumentClassifierDocument pInterface = this.pInterface;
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

		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
			// Finalization writes out the recorded stack, if there is one, before releasing the
			// interface.
			if (strStack != null)
			{
				Debug.Write(strStack);
			}
			try
			{
				IDocumentClassifierDocument pInterface = this.pInterface;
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
		/// <para>Returns the Recognition Engine object.</para>
		/// </summary>
		/// <param name="Engine">
		/// <para>Returns the recognition Engine object.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
			Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
		}

		/// <summary>
		/// <para>Returns the Document Classifier project object.</para>
		/// </summary>
		/// <param name="Project">
		/// <para>The Document Classifier project that contains the document.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetProject(out DocumentClassifierProject Project)
		{
			Project = DocumentClassifierProjectConverter.InterfaceToClass(pInterface.Project);
		}

		/// <summary>
		/// <para>Returns the class in which the document was placed.</para>
		/// </summary>
		/// <param name="Class">
		/// <para>Returns the document class.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetClass(out DocumentClassifierClass Class)
		{
			Class = DocumentClassifierClassConverter.InterfaceToClass(pInterface.Class);
		}

		/// <summary>
		/// <para>Returns the unique identifier for the document.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the unique identifier for the document.</para>
		/// </returns>
		public IntPtr UniqueID
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.UniqueID;
			}
		}

		/// <summary>
		/// <para>Determines whether the objects are equal.</para>
		/// </summary>
		/// <returns>Returns the method result as True if the documents are equal.</returns>
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			// Equality uses the engine's unique ID, not reference identity, so two wrappers around
			// the same document compare equal.
			if (!(obj is DocumentClassifierDocument documentClassifierDocument))
			{
				return false;
			}
			// Each call reads UniqueID from the engine on both objects, so comparing two disposed
			// wrappers fails instead of returning false.
			return documentClassifierDocument.UniqueID == UniqueID;
		}

		/// <summary>
		/// <para>Gets the hash code for the object.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the hash code for the object.</para>
		/// </returns>
		[SecuritySafeCritical]
		public override int GetHashCode()
		{
			// The hash comes from the same unique ID that Equals uses, which keeps the two
			// consistent for dictionary keys.
			return UniqueID.GetHashCode();
		}

		/// <summary>
		/// <para>Get or set the hidden state of a document. A value of true means the document is hidden.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the hidden state of a document. A value of true means the document is hidden.</para>
		/// </returns>
		public bool Hidden
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.Hidden;
			}
			[SecuritySafeCritical]
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				pInterface.Hidden = value;
			}
		}

		/// <summary>
		/// <para>Returns the calculated document attributes that include ID, Location, or TotalPage.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the document attributes array.</para>
		/// </returns>
		public DCATTRIBUTE[] Attributes
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Attributes;
			}
		}

		/// <summary>
		/// <para>Returns the edit state of the document.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the edit state of the document.</para>
		/// </returns>
		public bool Editable
		{
			[SecuritySafeCritical]
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return pInterface.Editable;
			}
		}

		/// <summary>
		/// <para>Returns the warnings compiled by Document Classifier during classification.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns the warnings compiled by Document Classifier during classification.</para>
		/// </returns>
		public string[] Warnings
		{
			[SecuritySafeCritical]
			get
			{
				return pInterface.Warnings;
			}
		}

		/// <summary>
		/// <para>Returns the image object for the document.</para>
		/// </summary>
		/// <param name="Image">
		/// <para>An Image object of the document.</para>
		/// </param>
		[SecuritySafeCritical]
		public void GetImage(out Image Image)
		{
			Image = ImageConverter.InterfaceToClass(pInterface.Image);
		}

		/// <summary>
		/// <para>Returns the document attributes extracted by Document Classifier.</para>
		/// </summary>
		/// <param name="Key">
		/// <para>The name of the attribute to get.</para>
		/// <para>You can call Document.GetAttributeKeys, to get a list of all the key values that are set in the document.</para>
		/// </param>
		/// <returns>
		/// <para>Returns the attribute value for the specified key.</para>
		/// </returns>
		[SecuritySafeCritical]
		public string GetAttribute([In] string Key)
		{
			// This returns the engine's value for Key without checking it. Keys set through
			// SetAttribute can be read back here.
			return pInterface.GetAttribute(Key);
		}

		/// <summary>
		/// <para>Sets an attribute on the document. You can use this method to set temporary external metadata on documents.</para>
		/// </summary>
		/// <param name="Key">
		/// <para>The attribute key, or name, of the attribute. The key cannot have a number as its first character,
		/// and cannot have one or more underscores (_) in it.</para>
		/// </param>
		/// <param name="Value">
		/// <para>The attribute value corresponding to the key.</para>
		/// </param>
		[SecuritySafeCritical]
		public void SetAttribute([In] string Key, [In] string Value)
		{
			// The engine, not this wrapper, enforces the key rules: no leading digit and no
			// underscores.
			pInterface.SetAttribute(Key, Value);
		}

		/// <summary>
		/// <para>Returns the path of the original document develop by Document Classifier.
		/// Path encoded documents are developed by splitting a multi-page document into single-page documents.</para>
		/// </summary>
		/// <param name="Path">
		/// <para>If the document is path encoded, this retrieves the original full path of the document. If the
		/// document is the original document then this method returns an empty string.</para>
		/// </param>
		/// <returns>
		/// <para>Returns an integer for the length of the original path name.</para>
		/// </returns>
		[SecuritySafeCritical]
		public int GetOriginalPath(out string Path)
		{
			// The return value is the length of the original path. For a document that was not
			// split from a larger file, Path is empty.
			return pInterface.GetOriginalPath(out Path);
		}

		/// <summary>
		/// <para>Sets the class for the document.</para>
		/// </summary>
		/// <param name="Class">
		/// <para>The class to which the document belongs.</para>
		/// </param>
		[SecuritySafeCritical]
		public void SetClass([In] DocumentClassifierClass Class)
		{
			// The class wrapper is converted back into its underlying interface before it is
			// passed to the engine.
			pInterface.SetClass(DocumentClassifierClassUnwrapper.ClassToInterface(Class));
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The disposing branch releases quietly. The finalizer branch also writes out strStack
			// when it is set.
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
			Dispose(disposing: true);
			// The interface has already been released, so finalization is suppressed to avoid
			// releasing it again.
			GC.SuppressFinalize(this);
		}
	}
}
