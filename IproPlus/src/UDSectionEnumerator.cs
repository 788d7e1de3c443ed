using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Enumerates user dictionary sections, handing out each one as a UDSection.
/// </summary>
internal class UDSectionEnumerator : IEnumerator, IDisposable
{
	private IEnumerator pEnum;

	/// <summary>
	/// Creates the enumerator over the given underlying enumerator.
	/// </summary>
	/// <param name="pEnumerator">The enumerator to read from.</param>
	[SecuritySafeCritical]
	public UDSectionEnumerator(IEnumerator pEnumerator)
	{
		// The enumerator is stored as given; a null here only fails later, on the first MoveNext,
		// Reset or Current.
		pEnum = pEnumerator;
	}

	/// <summary>
	/// The current element, wrapped.
	/// </summary>
	public virtual object Current
	{
		[SecuritySafeCritical]
		get
		{
			// Each read wraps afresh, so reading Current twice at one position yields two
			// different UDSection objects.
			return UDSectionWrapper.ObjectToObject(pEnum.Current);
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
			// Only adapters expose the native enumerator; a plain managed enumerator is left alone
			// and nothing is released.
			Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Release happens only on explicit disposal; with no finalizer, an enumerator that is
		// never disposed keeps its native object alive.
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
