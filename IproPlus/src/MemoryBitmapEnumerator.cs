using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Enumerates items, converting each one through MemoryBitmapConverter.
/// </summary>
internal class MemoryBitmapEnumerator : IEnumerator, IDisposable
{
	private IEnumerator pEnum;

	/// <summary>
	/// Creates the enumerator over the given underlying enumerator.
	/// </summary>
	/// <param name="pEnumerator">The enumerator to read from.</param>
	[SecuritySafeCritical]
	public MemoryBitmapEnumerator(IEnumerator pEnumerator)
	{
		pEnum = pEnumerator;
	}

	/// <summary>
	/// The current element, converted.
	/// </summary>
	public virtual object Current
	{
		[SecuritySafeCritical]
		get
		{
			// The conversion runs on each read, so Current is recomputed rather than cached for
			// the current position.
			return MemoryBitmapConverter.ObjectToObject(pEnum.Current);
		}
	}

	[SecuritySafeCritical]
	public virtual void Reset()
	{
		pEnum.Reset();
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool MoveNext()
	{
		return pEnum.MoveNext();
	}

	[SecuritySafeCritical]
	private void ReleaseUnderlyingObject()
	{
		ICustomAdapter adapter = pEnum as ICustomAdapter;
		if (adapter != null)
		{
			// Only an ICustomAdapter exposes the native enumerator to release; any other
			// enumerator is left untouched here.
			Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// With no finalizer, the native enumerator is released only when Dispose is called
		// explicitly.
		if (disposing)
		{
			ReleaseUnderlyingObject();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
