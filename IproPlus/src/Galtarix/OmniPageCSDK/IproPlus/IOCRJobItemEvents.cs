/*
 * Declares a callback interface through which a native job item calls into managed code to report
 * events and ask for data. It is IUnknown-based rather than dual, so its slots follow directly
 * after QueryInterface, AddRef and Release in declaration order, and members must keep their
 * order. The parameterless methods carry no data. The Need methods and DecryptText hand back
 * strings or a DelegateJobItem through out parameters, which custom marshalers convert to native
 * BSTRs or objects.
 */
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers;
using Galtarix.OmniPageCSDK.IproPlus;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("F363611E-2CBB-40FB-AC99-ABD4B00A2B53")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IOCRJobItemEvents
{
	void Done();
	void NewObject();
	void Progress();
	/// <summary>
	/// Given a job item ID, the implementer fills Result, and NativeBstrMarshaler turns that
	/// managed string into a BSTR for the native caller.
	/// </summary>
	void NeedResult([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemID, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Result);
	void NeedParent([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemID, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string ParentJobItemID);
	/// <summary>
	/// The lookup key is a class ID string, and DelegateJobItemMarshaler converts the returned
	/// DelegateJobItem to its native form.
	/// </summary>
	void NeedDelegate([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string JobItemCLSID, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.DelegateJobItemMarshaler")] out DelegateJobItem JobItem);
	void DecryptText([In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] string Text, [Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Result);
	/// <summary>
	/// Takes no input and returns only a profile string as a BSTR.
	/// </summary>
	void NeedProfile([Out, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers.NativeBstrMarshaler, Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers, Version=22.1.0.0, Culture=neutral, PublicKeyToken=60828db85fc49b42")] out string Profile);
};
