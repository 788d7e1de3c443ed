/*
 * CINTERFACE mirrors a C-style COM object whose first field points at a vtable, and IVTable sets
 * its seven IUnknown and IDispatch slots.
 */
using System;

namespace Galtarix.OmniPageCSDK.IproPlus
{
	internal struct CINTERFACE
	{
		public IntPtr pVTable;
	}

	internal interface IVTable
	{
		void SetQueryInterface(IntPtr ptr);
		void SetAddRef(IntPtr ptr);
		void SetRelease(IntPtr ptr);
		void SetGetTypeInfoCount(IntPtr ptr);
		void SetGetTypeInfo(IntPtr ptr);
		void SetGetIDsOfNames(IntPtr ptr);
		void SetInvoke(IntPtr ptr);
	}
}
