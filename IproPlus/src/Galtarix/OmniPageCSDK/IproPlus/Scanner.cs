/*
 * Wraps a native scanner interface in a .NET class. Almost every property and method forwards one
 * call to pInterface, and Engine, Scanner and SettingManager values pass through their converter
 * classes. Event subscription is counted by reference: each add accessor stores its delegate and
 * calls Advise, which makes the single native connection-point subscription on the first count and
 * only raises the count after that. Each remove that actually detaches a delegate calls Unadvise,
 * which disconnects when the count is one. The nested sink receives the native callbacks and hands
 * them to the stored delegates. Dispose closes the subscription and then releases the native
 * reference, while the finalizer path only releases it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using System.Threading;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// Wraps one native scanner object and bridges its connection-point events to .NET events. All
	/// four events share one native subscription, tracked by a single cookie and a reference count.
	/// </summary>
	public class Scanner : IproPlusClass, IDisposable
	{
		/// <summary>
		/// Cookie returned by the connection point's Advise and shared by all four events; it stays
		/// zero while no native subscription exists.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIScannerEvents;

		/// <summary>
		/// Count of counted adds across all four events. It goes up in Advise and down in Unadvise,
		/// both under the lock on this object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIScannerEventsRefCount;

		/// <summary>
		/// Sink object handed to the connection point; it reads the handler fields below through
		/// its back reference to this wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Scanner.IScannerEventsClass pIScannerEventsClass;

		/// <summary>
		/// Owned native reference. It is null after release, and from then on every forwarding
		/// member throws NullReferenceException.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal IScanner pInterface;

		/// <summary>
		/// These four fields hold the combined delegates behind the four events. The sink reads
		/// them when a native callback arrives, and a null field means that event has no handler.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal Scanner.ScanInitFinishedHandler pScanInitFinishedHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Scanner.ScanFinishedHandler pScanFinishedHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal Scanner.ScanContinueHandler pScanContinueHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Scanner.ScanProgressHandler pScanProgressHandler;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal override object IproPlusInterface
		{
			[SecuritySafeCritical]
			get
			{
				// Returns the raw native object, or null once it has been released.
				return pInterface;
			}
		}

		[SecuritySafeCritical]
		internal Scanner(object p)
		{
		    strStack = null;
			// An object that does not implement IScanner throws InvalidCastException here, before
			// the wrapper is registered with CDebugObjects; null passes the cast.
			pInterface = (IScanner)p;
			CDebugObjects.Debug(this);
			// A cookie of zero means "not subscribed"; Advise and Unadvise both depend on that
			// meaning.
			iCookieIScannerEvents = 0;
			iCookieIScannerEventsRefCount = 0;
			pScanInitFinishedHandler = null;
			pScanFinishedHandler = null;
			pScanContinueHandler = null;
			pScanProgressHandler = null;
			// The sink is created eagerly, but nothing is subscribed until the first handler is
			// added.
			pIScannerEventsClass = new Scanner.IScannerEventsClass(this);
		}

		[SecuritySafeCritical]
		private void ReleaseInterface()
		{
	        try
	        {
	          // Local copy, so the null check and the release act on the same reference.
	          IScanner pLocal = pInterface;
	          if (pLocal != null)
	          {
	            Marshal.ReleaseComObject(pLocal);
	          }
	        }
	        catch (Exception)
	 		{
	 		}
	        // Cleared even when the release threw, so a repeated call finds null and does nothing.
	        pInterface = null;
	    }

		[SecuritySafeCritical]
		private void ReleaseInterfaceOnFinalize()
		{
		    // The finalizer path writes the stored stack trace, if any, to the debug output before
		    // releasing.
		    if (strStack != null)
		    {
		      Debug.Write(strStack);
		    }
		    try
		    {
		      IScanner pLocal = pInterface;
		      if (pLocal != null)
		      {
		        Marshal.ReleaseComObject(pLocal);
		      }
		    }
		    catch (Exception)
		    {
		    }
		    pInterface = null;
	    }

	    /// <summary>
	    /// Each property below reads or writes the native object on every access; the wrapper
	    /// caches nothing.
	    /// </summary>
	    public string Name
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Name;
	      }
	    }

	    public string Version
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Version;
	      }
	    }

	    public bool Initialized
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.Initialized;
	      }
	    }

	    public bool Scanning
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.Scanning;
	      }
	    }

	    /// <summary>
	    /// The Available* values are flag sets. For example, AvailableResolutions with RSDRS_300
	    /// and RSDRS_600 set is 16 + 64 = 80.
	    /// </summary>
	    public RSDST AvailableUIModes
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableUIModes;
	      }
	    }

	    public RSDPS AvailablePaperSources
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailablePaperSources;
	      }
	    }

	    public RSDPS PaperSource
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.PaperSource;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.PaperSource = value;
	      }
	    }

	    public RSDPS AvailableADFModes
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableADFModes;
	      }
	    }

	    public RSDPS ADFMode
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.ADFMode;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.ADFMode = value;
	      }
	    }

	    public RSDDX AvailableDuplexModes
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableDuplexModes;
	      }
	    }

	    public RSDDX DuplexMode
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.DuplexMode;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.DuplexMode = value;
	      }
	    }

	    public RSDRS AvailableResolutions
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableResolutions;
	      }
	    }

	    /// <summary>
	    /// Resolution is a plain int, not an RSDRS flag, and goes to the native side unchanged.
	    /// </summary>
	    public int Resolution
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Resolution;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.Resolution = value;
	      }
	    }

	    public RSDOR AvailableOrientations
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableOrientations;
	      }
	    }

	    public RSDOR Orientation
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Orientation;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.Orientation = value;
	      }
	    }

	    public bool AvailableAutoBrightness
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.AvailableAutoBrightness;
	      }
	    }

	    public int BrightnessMax
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.BrightnessMax;
	      }
	    }

	    public int BrightnessDefault
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.BrightnessDefault;
	      }
	    }

	    /// <summary>
	    /// Percent is forwarded as given and is false when the caller omits it.
	    /// </summary>
	    [SecuritySafeCritical]
	    public int GetBrightness([MarshalAs(UnmanagedType.U1)] [In] [Optional] [DefaultParameterValue(false)] bool Percent)
		{
	      return pInterface.GetBrightness(Percent);
	    }

	    [SecuritySafeCritical]
	    public void SetBrightness([In] [MarshalAs(UnmanagedType.U1)] bool Percent, [In] int Brightness)
		{
	      // Both arguments are forwarded with no range check against BrightnessMax in this
	      // wrapper.
	      pInterface.SetBrightness(Percent, Brightness);
	    }

	    public int ContrastMax
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.ContrastMax;
	      }
	    }

   		public int ContrastDefault
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.ContrastDefault;
	      }
	    }

		[SecuritySafeCritical]
	    public int GetContrast([In] [MarshalAs(UnmanagedType.U1)] [Optional] [DefaultParameterValue(false)] bool Percent)
		{
	      return pInterface.GetContrast(Percent);
	    }

	    [SecuritySafeCritical]
	    public void SetContrast([In] [MarshalAs(UnmanagedType.U1)] bool Percent, [In] int Contrast)
		{
	      // As with SetBrightness, no check against ContrastMax is made here.
	      pInterface.SetContrast(Percent, Contrast);
	    }

	    public RSDII AvailableColorModes
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableColorModes;
	      }
	    }

	    public RSDII ColorMode
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.ColorMode;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.ColorMode = value;
	      }
	    }

	    public RSDLC AvailableDropouts
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.AvailableDropouts;
	      }
	    }

	    public RSDLC Dropout
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.Dropout;
	      }
	      [SecuritySafeCritical]
	      set
	      {
	        pInterface.Dropout = value;
	      }
	    }

	    public RSDAS ADFStatus
		{
	      [SecuritySafeCritical]
	      get
	      {
	        return pInterface.ADFStatus;
	      }
	    }

	    [SecuritySafeCritical]
		public void GetEngine(out Engine Engine)
		{
	      // The native Engine interface is wrapped through EngineConverter into the out parameter.
	      Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	    }

	    [SecuritySafeCritical]
	    public void Init([MarshalAs(UnmanagedType.U1)] [In] bool Asynchronously, [In] [Optional] [DefaultParameterValue("")] string FileName)
		{
	      // FileName is an empty string when the caller omits it; both arguments are forwarded
	      // unchanged.
	      pInterface.Init(Asynchronously, FileName);
	    }

	    [SecuritySafeCritical]
	    public void SetDefaults()
		{
	      pInterface.SetDefaults();
	    }

	    [SecuritySafeCritical]
	    public void SaveSettings([In] string FileName)
		{
	      pInterface.SaveSettings(FileName);
	    }

	    [SecuritySafeCritical]
	    public void LoadSettings([In] string FileName)
		{
	      pInterface.LoadSettings(FileName);
	    }

	    [SecuritySafeCritical]
	    public void ResetScanner()
		{
	      pInterface.ResetScanner();
	    }

	    [SecuritySafeCritical]
	    public void ReserveScanner()
		{
	      pInterface.ReserveScanner();
	    }

	    [SecuritySafeCritical]
	    public void ReleaseScanner()
		{
	      pInterface.ReleaseScanner();
	    }

	    [SecuritySafeCritical]
	    public RSDST GetUIMode(out bool Keep)
		{
	      // Keep is filled in by the native call along with the returned mode.
	      return pInterface.GetUIMode(out Keep);
	    }

	    [SecuritySafeCritical]
	    public void SetUIMode([In] RSDST UIMode, [MarshalAs(UnmanagedType.U1)] [In] [Optional] [DefaultParameterValue(false)] bool Keep)
		{
	      pInterface.SetUIMode(UIMode, Keep);
	    }

	    [SecuritySafeCritical]
	    public void GetScannerSize(out int Width, out int Height)
		{
	      pInterface.GetScannerSize(out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void GetFlatbedSize(out int Width, out int Height)
		{
	      pInterface.GetFlatbedSize(out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void GetADFSize(out int Width, out int Height)
		{
	      pInterface.GetADFSize(out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void GetTransparencySize(out int Width, out int Height)
		{
	      pInterface.GetTransparencySize(out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    [return: MarshalAs(UnmanagedType.U1)]
	    public bool IsPaperSizeSupported([In] RSDPP PaperSize, [MarshalAs(UnmanagedType.U1)] [In] bool Portrait, [In] RSDPS PaperSource)
		{
	      return pInterface.IsPaperSizeSupported(PaperSize, Portrait, PaperSource);
	    }

	    [SecuritySafeCritical]
	    public void SetPaperSize([In] int Width, [In] int Height)
		{
	      pInterface.SetPaperSize(Width, Height);
	    }

	    [SecuritySafeCritical]
	    public void GetPaperSize(out int Width, out int Height)
		{
	      pInterface.GetPaperSize(out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void SetScanArea([In] int left, [In] int top, [In] int Width, [In] int Height)
		{
	      pInterface.SetScanArea(left, top, Width, Height);
	    }

	    [SecuritySafeCritical]
	    public void GetScanArea(out int left, out int top, out int Width, out int Height)
		{
	      pInterface.GetScanArea(out left, out top, out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void PreloadADF()
		{
	      pInterface.PreloadADF();
	    }

	    [SecuritySafeCritical]
	    public void UnloadADF()
		{
	      pInterface.UnloadADF();
	    }

	    [SecuritySafeCritical]
	    public void ReloadADF()
		{
	      pInterface.ReloadADF();
	    }

	    [SecuritySafeCritical]
	    public void ScanPages([In] string FileName, [In] IMF_FORMAT Format, [MarshalAs(UnmanagedType.U1)] [In] bool Asynchronously, [MarshalAs(UnmanagedType.U1)] [In] [Optional] [DefaultParameterValue(false)] bool Append)
		{
	      // Append is false when omitted; all four arguments go to the native call as given.
	      pInterface.ScanPages(FileName, Format, Asynchronously, Append);
	    }

	    public bool PaperSizeAdjustable
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.PaperSizeAdjustable;
	      }
	    }

	    public bool MarginsAdjustable
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.MarginsAdjustable;
	      }
	    }

	    [SecuritySafeCritical]
	    public void GetStandardPaperSize([In] RSDPP PaperSize, out int Width, out int Height)
		{
	      pInterface.GetStandardPaperSize(PaperSize, out Width, out Height);
	    }

	    [SecuritySafeCritical]
	    public void CloneAt([In] SettingManager SettingManager, out Scanner Scanner)
		{
	      // The clone comes back from the native side as a new interface and is wrapped as a
	      // separate Scanner that owns its own reference.
	      Scanner = ScannerConverter.InterfaceToClass(pInterface.CloneAt(SettingManagerUnwrapper.ClassToInterface(SettingManager)));
	    }

	    [SecuritySafeCritical]
	    public void CopyTo([In] SettingManager SettingManager)
		{
	      // The SettingManager wrapper is turned back into its native interface before the call,
	      // as in CopyFrom and CloneAt.
	      pInterface.CopyTo(SettingManagerUnwrapper.ClassToInterface(SettingManager));
	    }

	    [SecuritySafeCritical]
	    public void CopyFrom([In] SettingManager SettingManager)
		{
	      pInterface.CopyFrom(SettingManagerUnwrapper.ClassToInterface(SettingManager));
	    }

	    [SecuritySafeCritical]
	    public void Select()
		{
	      pInterface.Select();
	    }

	    public bool Selected
		{
	      [SecuritySafeCritical]
	      [return: MarshalAs(UnmanagedType.U1)]
	      get
	      {
	        return pInterface.Selected;
	      }
	    }

	    [SecuritySafeCritical]
	    public RSDSUPPORTEDPAPER[] SupportedPapers([In] RSDPS PaperSource)
		{
	      // Returns the array from the native call as it is.
	      return pInterface.SupportedPapers(PaperSource);
	    }

	    [SecuritySafeCritical]
	    public void Unselect()
		{
	      pInterface.Unselect();
	    }

	    public event Scanner.ScanInitFinishedHandler OnScanInitFinished
		{
	      [SecuritySafeCritical]
	      add
	      {
	        // The handler is stored before subscribing, so a callback that arrives during Advise
	        // already finds it.
	        pScanInitFinishedHandler += value;
	        // Every add, for any of the four events, adds one to the shared reference count. Two
	        // handlers on OnScanFinished plus one on OnScanProgress give a count of 3 with one
	        // cookie.
	        Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
	      }
	      [SecuritySafeCritical]
	      remove
	      {
	        // A remove takes one from the shared count only when the delegate was actually
	        // attached.
	        if (pScanInitFinishedHandler != (pScanInitFinishedHandler -= value))
	          Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
	      }
	    }

	    public event Scanner.ScanFinishedHandler OnScanFinished
		{
	      [SecuritySafeCritical]
	      add
	      {
	        // Same pattern as OnScanInitFinished: the handler is stored first, then the shared
	        // count is raised through Advise.
	        pScanFinishedHandler += value;
	        Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
	      }
	      [SecuritySafeCritical]
	      remove
	      {
	        // The left operand is read before the -= assignment runs, so the old and new values
	        // are compared. Removing a delegate that was never added leaves the field equal and
	        // skips Unadvise.
	        if (pScanFinishedHandler != (pScanFinishedHandler -= value))
	          Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
	      }
	    }

	    public event Scanner.ScanContinueHandler OnScanContinue
		{
	      [SecuritySafeCritical]
	      add
	      {
	        pScanContinueHandler += value;
	        Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
	      }
	      [SecuritySafeCritical]
	      remove
	      {
	        if (pScanContinueHandler != (pScanContinueHandler -= value))
	          Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
	      }
	    }

	    public event Scanner.ScanProgressHandler OnScanProgress
		{
	      [SecuritySafeCritical]
	      add
	      {
	        pScanProgressHandler += value;
	        Advise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount, pIScannerEventsClass);
	      }
	      [SecuritySafeCritical]
	      remove
	      {
	        if (pScanProgressHandler != (pScanProgressHandler -= value))
	          Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
	      }
	    }

	    [EditorBrowsable(EditorBrowsableState.Never)]
	    [SecuritySafeCritical]
	    internal void Advise(Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
	      // Locks on the wrapper, so cookie and count changes from concurrent adds and removes do
	      // not interleave.
	      Monitor.Enter(this);
	      try
	      {
	        // The native subscription is made only on the first advise. Later calls just raise the
	        // count.
	        if (iCookie == 0)
	        {
	          IConnectionPoint connectionPoint = null;
	          // After Dispose, pInterface is null, so the cast gives null and FindConnectionPoint
	          // throws NullReferenceException. The exception reaches the caller after the handler
	          // has already been stored.
	          IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
	          Guid riid = type.GUID;
	          // The cast fails if the native object does not expose IConnectionPointContainer.
	          // FindConnectionPoint fails if the GUID of the event interface is not offered.
	          container.FindConnectionPoint(ref riid, out connectionPoint);
	          // The sink is registered under the event interface's GUID, and the cookie is written
	          // straight into the caller's ref field.
	          connectionPoint.Advise(pEvents, out iCookie);
	          // The connection point is released right away because the cookie alone is enough for
	          // Unadvise, which looks the connection point up again.
	          if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
	          // If the native side returns a zero cookie, the count is left unchanged and the next
	          // add tries to subscribe again.
	          if (iCookie != 0)
	          {
	            ++iRefCount;
	          }
	        }
	        else
	        {
	          // Already subscribed; for example, a nonzero cookie with a count of 2 simply becomes
	          // a count of 3.
	          ++iRefCount;
	        }
	      }
	      finally
	      {
	        // Released in finally, so a throwing native call does not leave the lock held.
	        Monitor.Exit(this);
	      }
	    }

	    [SecuritySafeCritical]
		[EditorBrowsable(EditorBrowsableState.Never)]
	    internal void Unadvise(Type type, ref int iCookie, ref int iRefCount)
		{
	      Monitor.Enter(this);
	      try
	      {
	        // The native subscription is torn down only when the last counted user leaves. For
	        // example, with a count of 3, the first two removes just lower it to 1.
	        if (iCookie != 0 && iRefCount == 1)
	        {
	          IConnectionPoint connectionPoint = null;
	          IConnectionPointContainer container = (IConnectionPointContainer)pInterface;
	          Guid riid = type.GUID;
	          container.FindConnectionPoint(ref riid, out connectionPoint);
	          // The cookie saved by Advise identifies which subscription to end.
	          connectionPoint.Unadvise(iCookie);
	          if (Marshal.IsComObject(connectionPoint)) Marshal.ReleaseComObject(connectionPoint);
	          // Reset to zero, so the next Advise subscribes again instead of only counting.
	          iCookie = 0;
	        }
	        // The count is lowered on every call, including the one that unsubscribes, so it
	        // returns to zero together with the cookie; the remove accessors call this only for
	        // a delegate that was attached.
	        --iRefCount;
	      }
	      finally
	      {
	        Monitor.Exit(this);
	      }
	    }

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The same split as in VerticalDictionary. An explicit Dispose first closes the native
			// event subscription.
			if (disposing)
			{
				// Unadvise disconnects at a count of one, whatever number of handlers is still
				// attached.
				iCookieIScannerEventsRefCount = 1;
				// Example: with a nonzero cookie and a count of 3, the count is forced to 1, the
				// native subscription ends, and both fields become 0. If nothing was ever
				// subscribed, the cookie is 0, so no native call is made and the count goes from 1
				// to 0.
				Unadvise(typeof(IScannerEvents), ref iCookieIScannerEvents, ref iCookieIScannerEventsRefCount);
				// Released after Unadvise, because Unadvise needs pInterface to look up the
				// connection point again.
				ReleaseInterface();
			}
			else
			{
				// The finalizer path makes no Unadvise call and only releases the native
				// reference.
				ReleaseInterfaceOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Finalization is suppressed once the explicit release has run.
			GC.SuppressFinalize(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IScannerEventsClass : CEventClass, IScannerEvents
		{
			/// <summary>
			/// Strong reference back to the wrapper; the handler fields are read through it at each
			/// callback.
			/// </summary>
			public Scanner pParent;
			[SecuritySafeCritical]
			public IScannerEventsClass(Scanner pparent)
			{
				pParent = pparent;
			}

			[SecuritySafeCritical]
			public virtual void FireScanInitFinished(IScanner Scanner, int ErrorCode)
			{
				// The field is read again with ?. below, so if it turns null between the two
				// reads, the loop gets an empty array.
				if (pParent.pScanInitFinishedHandler != null)
				{
					// The invocation list is taken as a snapshot, so handlers added or removed
					// during dispatch do not change this round.
					Delegate[] handlers = pParent.pScanInitFinishedHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; ++i)
					{
						Delegate handler = handlers[i];
						if (handler != null)
						{
							// Each handler is invoked on its own and gets the result of a separate
							// InterfaceToClass call on AddRef of the argument. Exceptions are
							// swallowed, so later handlers still run and nothing propagates into
							// the native caller.
							try
							{
								((ScanInitFinishedHandler)handler).Invoke(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ErrorCode);
							}
							catch (Exception)
					 		{
					 		}
						}
					}
				}
				// This releases the reference passed in by the native call, once per callback,
				// whether or not any handler ran.
				Release(Scanner);
			}

			[SecuritySafeCritical]
			public virtual void FireScanFinished(IScanner Scanner, int ErrorCode)
			{
				if (pParent.pScanFinishedHandler != null)
				{
					// Same snapshot-and-dispatch steps as FireScanInitFinished, with the error
					// code passed to every handler unchanged.
					Delegate[] handlers = pParent.pScanFinishedHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; ++i)
					{
						Delegate handler = handlers[i];
						if (handler != null)
						{
							try
							{
								((ScanFinishedHandler)handler).Invoke(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ErrorCode);
							}
							catch (Exception)
					 		{
					 		}
						}
					}
				}
				Release(Scanner);
			}

			[SecuritySafeCritical]
			public virtual void FireScanContinue(IScanner Scanner, ref bool Continue)
			{
				if (pParent.pScanContinueHandler != null)
				{
					Delegate[] handlers = pParent.pScanContinueHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; ++i)
					{
						Delegate handler = handlers[i];
						if (handler != null)
						{
							// Continue is passed by ref through every handler in order, so each
							// sees the previous handler's value and the last one decides what goes
							// back to the native side. If the first sets false and the second sets
							// true, the native side sees true.
							try
							{
								((ScanContinueHandler)handler).Invoke(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), ref Continue);
							}
							catch (Exception)
					 		{
					 		}
						}
					}
				}
				Release(Scanner);
			}

			[SecuritySafeCritical]
			public virtual void FireScanProgress(IScanner Scanner, int Percent, ref bool Continue)
			{
				if (pParent.pScanProgressHandler != null)
				{
					Delegate[] handlers = pParent.pScanProgressHandler?.GetInvocationList() ?? new Delegate[0];
					for (int i = 0; i < handlers.Length; ++i)
					{
						Delegate handler = handlers[i];
						if (handler != null)
						{
							// Percent is the same value for every handler; Continue is chained
							// across handlers as in FireScanContinue.
							try
							{
								((ScanProgressHandler)handler).Invoke(ScannerConverter.InterfaceToClass(AddRef(Scanner) as IScanner), Percent, ref Continue);
							}
							catch (Exception)
					 		{
					 		}
						}
					}
				}
				// Runs even when no handler is attached, so the callback's argument is always
				// passed to Release exactly once.
				Release(Scanner);
			}
		}

		/// <summary>
		/// The ref Continue parameters in these signatures let handlers pass a value back through
		/// the sink to the native caller.
		/// </summary>
		public delegate void ScanContinueHandler(Scanner Scanner, ref bool Continue);
		public delegate void ScanFinishedHandler(Scanner Scanner, int ErrorCode);
		public delegate void ScanInitFinishedHandler(Scanner Scanner, int ErrorCode);
		public delegate void ScanProgressHandler(Scanner Scanner, int Percent, ref bool Continue);
	}
}
