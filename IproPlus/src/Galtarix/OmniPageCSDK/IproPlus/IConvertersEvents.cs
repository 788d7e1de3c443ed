/*
 * Declares an IDispatch-only COM interface of two calls, each carrying a converter's name as a
 * string.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("38877DC9-E518-49F5-B50F-6D17FBEE6862")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface IConvertersEvents
{
	void FireConverterAdded(String ConverterName);
	void FireConverterRemoved(String ConverterName);
}
