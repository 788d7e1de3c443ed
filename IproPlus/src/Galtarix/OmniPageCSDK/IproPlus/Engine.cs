/*
 * Wraps the engine's root COM object, which is either created from its ProgID or taken from an
 * object passed in. Each Get method reads one collection property of the interface on every call
 * and wraps it through the matching converter, so repeated calls return distinct wrappers. Dispose
 * or the finalizer releases the COM reference and clears the field. When a creation stack was
 * recorded under a debugger, an engine that is finalized without Dispose writes that stack to the
 * debug output.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualBasic;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// The engine: the root from which documents, converters, settings and the other collections
	/// are reached. It owns its COM reference.
	/// </summary>
	public class Engine : IproPlusClass, IDisposable
	{
		/// <summary>
		/// Set by either constructor and set to null by ReleaseInterface; once it is null, every
		/// Get method throws NullReferenceException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IEngine pInterface;
		/// <summary>
		/// Gives the IproPlusClass base the same reference as an object; it is null after Dispose.
		/// </summary>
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
		/// Creates the engine object by its ProgID.
		/// </summary>
		[SecuritySafeCritical]
		public Engine()
		{
			// Cleared first, so that without an attached debugger CDebugObjects.Debug leaves it
			// null and the finalizer writes nothing.
			strStack = null;
			// The cast throws InvalidCastException if the created object does not implement
			// IEngine.
			pInterface = (IEngine) Interaction.CreateObject("IproPlus.Engine");
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		internal Engine(object p)
		{
			strStack = null;
			// The object is cast, not copied; this wrapper's Dispose later releases it.
			pInterface = (IEngine) p;
			CDebugObjects.Debug(this);
		}

		[SecuritySafeCritical]
		public void GetDocuments(out Documents Documents)
		{
			// The property is read anew and wrapped on each call; the getters below work the same
			// way.
			Documents = DocumentsConverter.InterfaceToClass(pInterface.Documents);
		}

		[SecuritySafeCritical]
		public void GetConverters(out Converters Converters)
		{
			Converters = ConvertersCollectionConverter.InterfaceToClass(pInterface.Converters);
		}

		[SecuritySafeCritical]
		public void GetSettingManager(out SettingManager SettingManager)
		{
			SettingManager = SettingManagerConverter.InterfaceToClass(pInterface.SettingManager);
		}

		[SecuritySafeCritical]
		public void GetScanners(out Scanners Scanners)
		{
			Scanners = ScannersConverter.InterfaceToClass(pInterface.Scanners);
		}

		[SecuritySafeCritical]
		public void GetImageFiles(out ImageFiles ImageFiles)
		{
			ImageFiles = ImageFilesConverter.InterfaceToClass(pInterface.ImageFiles);
		}

		[SecuritySafeCritical]
		public void GetMemoryBitmaps(out MemoryBitmaps MemoryBitmaps)
		{
			MemoryBitmaps = MemoryBitmapsConverter.InterfaceToClass(pInterface.MemoryBitmaps);
		}

		[SecuritySafeCritical]
		public void GetUDManager(out UDManager UDManager)
		{
			UDManager = UDManagerConverter.InterfaceToClass(pInterface.UDManager);
		}

		[SecuritySafeCritical]
		public void GetLinks(out Links Links)
		{
			Links = LinksConverter.InterfaceToClass(pInterface.Links);
		}

		[SecuritySafeCritical]
		public void GetSpellLanguages(out SpellLanguages SpellLanguages)
		{
			SpellLanguages = SpellLanguagesConverter.InterfaceToClass(pInterface.SpellLanguages);
		}

		[SecuritySafeCritical]
		public void GetUILanguages(out UILanguages UILanguages)
		{
			UILanguages = UILanguagesConverter.InterfaceToClass(pInterface.UILanguages);
		}

		[SecuritySafeCritical]
		public void GetModuleInfos(out ModuleInfos ModuleInfos)
		{
			ModuleInfos = ModuleInfosConverter.InterfaceToClass(pInterface.ModuleInfos);
		}

		[SecuritySafeCritical]
		public void GetFormTemplateLibraries(out FormTemplateLibraries FormTemplateLibraries)
		{
			FormTemplateLibraries = FormTemplateLibrariesConverter.InterfaceToClass(pInterface.FormTemplateLibraries);
		}

		[SecuritySafeCritical]
		public void GetDocumentClassifierProjects(out DocumentClassifierProjects DocumentClassifierProjects)
		{
			DocumentClassifierProjects = DocumentClassifierProjectsConverter.InterfaceToClass(pInterface.DocumentClassifierProjects);
		}

		/// <summary>
		/// Returns the description of an error code; ErrorName receives its symbolic name.
		/// </summary>
		[SecuritySafeCritical]
		public string GetErrorInfo(int ErrorCode, out string ErrorName)
		{
			return pInterface.GetErrorInfo(ErrorCode, out ErrorName);
		}

		[SecuritySafeCritical]
		void ReleaseInterface()
		{
			// An exception thrown by the release is swallowed, so Dispose and the finalizer still
			// finish and the field is still cleared.
			try
			{
				if (pInterface != null)
					Marshal.ReleaseComObject(pInterface);
			}
			catch (Exception) {}
			// With the field null, a second Dispose skips the release.
			pInterface = null;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only the finalizer path (disposing false) writes the stack, which marks an engine
			// dropped without Dispose.
			if (!disposing && strStack != null)
				Debug.Write(strStack);
			ReleaseInterface();
		}

		public void Dispose()
		{
			Dispose(true);
			// The reference is already released, so suppressing the finalizer also keeps it from
			// writing the debug stack.
			GC.SuppressFinalize(this);
		}

		~Engine()
		{
			// Runs only for an engine that was never disposed, and it still releases the COM
			// reference.
			Dispose(false);
		}
	}
}
