/*
 * Wraps a COM image-information object that exposes Width, Height, DPIX, DPIY, BytesPerLine and
 * BitsPerPixel. The public constructor creates a new COM instance inside an activation context,
 * while the internal one wraps an object obtained elsewhere. In either case every property
 * forwards straight to pInterface until Dispose releases it and sets the field to null.
 */
namespace Galtarix.OmniPageCSDK.IproPlus {
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Versioning;
using System.Security;

public class ImageInfo : IproPlusClass, System.IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal IImageInfo pInterface;
	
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
	public ImageInfo()
	{
		CActivationContext activationContext = new CActivationContext();
		try
		{
			int hr;
			Object instance;
			strStack = null;
			instance = null;
			Guid clsid = new Guid("1716BF98-D89E-45B4-9AF6-53E0CCD35141");
			// The interface ID comes from the IImageInfo type itself, so it matches the interface
			// the result is cast to.
			Guid iid = typeof(IImageInfo).GUID;
			hr = CActivationContext.CoCreateInstance(ref clsid, null, 1u, ref iid, out instance);
			IImageInfo imageInfo = (IImageInfo) instance;
			pInterface = imageInfo;
			if (imageInfo == null)
			{
				throw new COMException("Omnipage SDK directory was not found.", hr);
			}

			CDebugObjects.Debug(this);
		}
		finally
			{
				activationContext.Dispose();
			}

	}

	[SecuritySafeCritical]
	internal ImageInfo(Object p)
	{
		strStack = null;
		pInterface = (IImageInfo) p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			IImageInfo pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReleaseInterfaceWithTrace()
	{
		
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IImageInfo pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}

	public int Width
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Width;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.Width = value;
		}
	}

	public int Height
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Height;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.Height = value;
		}
	}

	public int DPIX
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.DPIX;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.DPIX = value;
		}
	}

	public int DPIY
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.DPIY;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.DPIY = value;
		}
	}

	/// <summary>
	/// No setter is exposed, so this value can only be read through the wrapper.
	/// </summary>
	public int BytesPerLine
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.BytesPerLine;
		}
	}
	public int BitsPerPixel
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.BitsPerPixel;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.BitsPerPixel = value;
		}
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
		}
		else
		{
			ReleaseInterfaceWithTrace();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}

}
